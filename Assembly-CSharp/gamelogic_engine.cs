/*
 * A bootstrap object that stays alive across scenes and drives the Android host activity through
 * JNI calls. Awake sets up ads and a sign-in button. Start sets the app id, then either opens
 * menuScene (if the stored privacy flag is 1) or shows the privacy prompt, and asks for sign-in
 * when the activity reports no login. Each frame, Update compares the shared static
 * show_fulladscounter against an interval fetched by a polling coroutine, requests an interstitial
 * when they match, and mirrors the stored "muzic" flag into the audio volume. While the static
 * is_show_prompt is set, OnGUI draws an exit prompt whose middle image SwipeTexture alternates.
 */
using UnityEngine;
using System.Collections;

public class gamelogic_engine : MonoBehaviour {
	static public int show_fulladscounter = 0;
	public static int full_ads_counter;



	public static GUISkin ads_skin;
	public static string AppID;
	public static bool isShare;
	private bool is_login;
	public static bool is_menu;
	public static bool is_menu_close;
	public static int _CheckSound;
	public GameObject PrivacyPolicy_Prompt;

	public static int fullAds_counter;

	public static bool is_active_menu;
	public static bool is_show_prompt;
	public Texture txt_bg;
	public Texture txt_back;
	public Texture txt_exit;
	public Texture _txt_rateus;
	public Texture txt_exit_text;
	public Texture more_games;
	public Texture download_games;
	public Texture games;
	public Texture game_bg;

	private float _size = 15;
	public static int is_show_sticky;
	private bool is_alternate_ads;
	private int swipeCounter = 0;

	private void Awake() 
	{
		// Keeps this object and its coroutines through Application.LoadLevel, so the ad check in
		// Update keeps running in menuScene.
		DontDestroyOnLoad(this);
		// The prompt stays hidden until Start decides from the stored flag.
		PrivacyPolicy_Prompt.SetActive (false);

		// On first launch this creates the key with 0, which Start reads as not yet accepted.
		if(PlayerPrefs.HasKey("PolicyAccepted") == false)
		{
			PlayerPrefs.SetInt("PolicyAccepted", 0);
		}

		// Every Android call uses this pattern: open the activity class, read its static ctx, call
		// a method, and dispose both through using.
		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("hideAds",true);
			}
		}

		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("IntializeIntertital");
			}
		}	
		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("setBuildForGplay","1");
			}
		}	
		// Fetches the interstitial interval one second from now; see wait_ads_counter.
		StartCoroutine("wait_ads_counter");

		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("intailizeGPlusButton",0,10,0);
			}
		}
		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("intailizeGPlusText","#00a8e6","Recommend us",9);
			}
		}
		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("hideplusOneButton",true);
			}
		}
	}

	private void Start() {

		ads_skin = Resources.Load ("New GUISkin") as GUISkin;
		AppID = "YOUR_APP_ID";

		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("set_AppId",AppID);
			}
		}

		// Only exactly 1 skips the prompt; 0 or any other value shows it.
		if (PlayerPrefs.GetInt ("PolicyAccepted") == 1) {
			Application.LoadLevel ("menuScene");
		}
		else 
		{
			PrivacyPolicy_Prompt.SetActive(true);
		}
		// Runs on both branches, because this object survives the scene change and the coroutine
		// keeps running.
		StartCoroutine("hide_splash");

		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				is_login = activity.Call<bool>("isLogin");
			}
		}
		// Sign-in is requested only when isLogin returns false, once per Start.
		if(!is_login)
		{
			using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
				using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
					activity.Call("onSignInButtonClicked");
				}
			}

		}
	}

	/// <summary>
	/// Stores 1 so that every later Start goes straight to menuScene.
	/// </summary>
	void Privacy_Accept_Btn()
	{
		PlayerPrefs.SetInt("PolicyAccepted",1);
		PrivacyPolicy_Prompt.SetActive (false);
		Application.LoadLevel ("menuScene");
	}

	IEnumerator hide_splash() {
		yield return new WaitForSeconds(0.5f);

		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("hideSplashView");
			}
		}
		StopCoroutine("hide_splash");
	}

	private void Update()
	{
		SwipeTexture();
		// While full_ads_counter is still 0 (not yet fetched) no ad shows. With an interval of 3,
		// reaching show_fulladscounter == 3 resets it to 0 and requests one interstitial.
		if(show_fulladscounter == full_ads_counter && full_ads_counter != 0)
		{
			show_fulladscounter = 0;
			showfullAds();
		}
		// With no stored key the volume is left as it is; 0 mutes, and any other value sets volume
		// and _CheckSound to 1.
		if (PlayerPrefs.HasKey ("muzic")) {
			if (PlayerPrefs.GetInt ("muzic") == 0) {
				_CheckSound = 0;
				audio.volume = 0;
			} else {
				_CheckSound = 1;
				audio.volume = 1;
			}
		}
	}

	private void OnGUI()
	{
		if(is_show_prompt)
		{
			prompt_cp();
		}
	}

	/// <summary>
	/// Layout is designed for 800x480 and scaled by Screen.width/800 and Screen.height/480. For
	/// example, at 1600x960 the exit text's x is 1600*180/800 = 360. Button sizes enlarge the
	/// texture by _size percent (a 100 px texture becomes 115), then scale both width and height by
	/// Screen.width/800, which keeps the texture's aspect ratio.
	/// </summary>
	private void prompt_cp()
	{
		GUI.skin = ads_skin;
		//background

		GUI.DrawTexture(new Rect(0 , 0 , Screen.width , Screen.height), game_bg);
		// Changes only the alpha for the overlay and resets it before the remaining images are
		// drawn.
		GUI.color = new Color(GUI.color.r , GUI.color.g , GUI.color.b , 50);
		GUI.DrawTexture(new Rect(0 , 0 , Screen.width , Screen.height), txt_bg);
		GUI.color = new Color(GUI.color.r , GUI.color.g , GUI.color.b , 255);
		//exit text

		GUI.DrawTexture(new Rect(Screen.width * 180/800 , Screen.height * 20/480 , Screen.width * txt_exit_text.width/800 , Screen.height * txt_exit_text.height/480), txt_exit_text);
		//exit btn

		GUI.DrawTexture(new Rect(Screen.width * 5/800 , Screen.height * 255/480 , Screen.width * (txt_exit.width + _size * txt_exit.width/100)/800 , Screen.width * (txt_exit.height + _size * txt_exit.height/100)/800), txt_exit);
		// An empty-label button over the same rectangle as the drawn texture makes that image
		// clickable.
		if(GUI.Button(new Rect(Screen.width * 5/800 , Screen.height * 255/480 , Screen.width * (txt_exit.width + _size * txt_exit.width/100)/800 , Screen.width * (txt_exit.height + _size * txt_exit.height/100)/800) , ""))
		{
			// Clears the prompt and sets is_active_menu before asking the activity to exit.
			is_show_prompt = false;
			is_active_menu = true;
			using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
				using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
					activity.Call("exit_Activity");
				}
			}
		}
		//rate us

		GUI.DrawTexture(new Rect(Screen.width * 300/800 , Screen.height * 260/480 , Screen.width * (_txt_rateus.width + _size * _txt_rateus.width/100)/800 , Screen.width * (_txt_rateus.height + _size * _txt_rateus.height/100)/800), _txt_rateus);
		if(GUI.Button(new Rect(Screen.width * 300/800 , Screen.height * 260/480 , Screen.width * (_txt_rateus.width + _size * _txt_rateus.width/100)/800 , Screen.width * (_txt_rateus.height + _size * _txt_rateus.height/100)/800) , ""))
		{
			Application.OpenURL ("https://play.google.com/store/apps/details?id=actiongames.games.memonstercar");
		}
		//back

		GUI.DrawTexture(new Rect(Screen.width * 640/800 , Screen.height * 260/480, Screen.width * (txt_back.width + _size * txt_back.width/100)/800 , Screen.width * (txt_back.height + _size * txt_back.height/100)/800), txt_back);
		// Back only hides the prompt and sets is_active_menu; nothing else changes.
		if(GUI.Button(new Rect(Screen.width * 640/800 , Screen.height * 260/480, Screen.width * (txt_back.width + _size * txt_back.width/100)/800 , Screen.width * (txt_back.height + _size * txt_back.height/100)/800) , ""))
		{
			is_show_prompt = false;
			is_active_menu = true;
		}

		//games

		GUI.DrawTexture(new Rect(Screen.width * 290/800 , Screen.height * 360/480 , Screen.width * (games.width + _size * games.width/100)/800 , Screen.width * (games.height + _size * games.height/100)/800), games);
		// Shares its rectangle with the games image, which SwipeTexture swaps.
		if(GUI.Button(new Rect(Screen.width * 290/800 , Screen.height * 360/480 , Screen.width * (games.width + _size * games.width/100)/800 , Screen.width * (games.height + _size * games.height/100)/800) , ""))
		{
			Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
		}


		// Resets the skin so other OnGUI code does not inherit ads_skin.
		GUI.skin = null;
	}

	/// <summary>
	/// Retries once per second until getInterval returns nonzero, restarting itself by name as a
	/// fresh instance that waits again.
	/// </summary>
	IEnumerator wait_ads_counter() {
		yield return new WaitForSeconds(1f);
		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				full_ads_counter = activity.Call<int>("getInterval");
			}
		}
		if(full_ads_counter == 0)
		{
			StopCoroutine("wait_ads_counter");
			StartCoroutine("wait_ads_counter");
		}
	}

	/// <summary>
	/// The flag passed alternates between calls: false first, then true, then false again.
	/// </summary>
	private void showfullAds() {
		using(AndroidJavaClass javaClass = new AndroidJavaClass("com.games.apps.main.MainPanelActivity")) {
			using(AndroidJavaObject activity = javaClass.GetStatic<AndroidJavaObject>("ctx")) {
				activity.Call("loadInterstital",is_alternate_ads);
				is_alternate_ads = !is_alternate_ads;
			}
		}
	}

	/// <summary>
	/// Runs from Update, so games is reassigned before OnGUI draws it in prompt_cp; the counter
	/// advances only while the prompt is shown.
	/// </summary>
	void SwipeTexture()
	{
		if(is_show_prompt)
		{
			// With swipeCounter counted once per frame while the prompt is shown, frames 0 to 29
			// show download_games and 30 to 51 show more_games before it wraps to 0.
			if(swipeCounter >= 30)
			{
				games = more_games;
			}
			else if(swipeCounter < 30)
			{
				games = download_games;
			}
			if(swipeCounter > 50)
			{
				swipeCounter = 0;
			}
			swipeCounter ++;
		}
	}
}
