/*
 * Runs the main menu scene. It switches between the home, help, mode-select and privacy-policy
 * panels, stores which of four game modes are unlocked, and loads the garage or store scene. Start
 * must run before any other handler because it looks up every panel by name and loads ModeArray
 * from PlayerPrefs, writing the default on first launch. Ads and the plus-one button are switched
 * on the Android side through a static activity context, fetched again on every call. Update
 * consumes a flag on gamelogic_engine to restore the home panel, and sends the Escape key to
 * whichever panel is active.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
    private GameObject obj_home;
    private GameObject obj_help;
    private GameObject obj_mode;

	private GameObject obj_mode2Prompt;
	private GameObject obj_mode3Prompt;
	private GameObject obj_mode4Prompt;

    private GameObject obj_expand_pallete;

    private GameObject obj_btn_Expand,obj_btn_Help,obj_btn_Share, obj_btn_Sound, obj_btn_About,obj_btn_Winner;

	private GameObject sprite_mode2;
	private GameObject sprite_mode3;
	private GameObject sprite_mode4;

	/// <summary>
	/// One flag per mode: index 0 is mode 1 and index 3 is mode 4. A value of 1 means unlocked. On
	/// a fresh install only mode 1 is unlocked.
	/// </summary>
	public static int[] ModeArray;

	public UILabel label_1;
	public UILabel label_2;
	public UILabel label_3;

	/// <summary>
	/// Set true when Escape leaves the home panel and false when the menu flag restores it. This
	/// class only writes it.
	/// </summary>
	private bool advt_Screen;

    int High_Score;
	bool is_login;

    public GameObject PrivacyPolicy_Prompt;
    public UIScrollBar ScrollBar;

	/// <summary>
	/// Keeps mode1 from loading the garage scene twice on repeated taps. Start resets it each time
	/// the menu loads.
	/// </summary>
	public static bool isClick;

	void Start ()
	{
        High_Score = PlayerPrefs.GetInt("Old_Score");

		// Each Android call opens the Java class and its context object in using blocks, so both
		// are disposed right after the call.
		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
		{
			jo.Call("hideAds", false);
		}

		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
		{
			jo.Call("setAdLayout", 1, 0);
		}

		isClick = false;

		// Keeps the screen awake while the menu is shown.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		obj_home = GameObject.Find ("homePage");
		obj_help = GameObject.Find ("helpPage");
		obj_mode = GameObject.Find ("modePage");

		obj_mode2Prompt = GameObject.Find ("mode2Prompt");
		obj_mode3Prompt = GameObject.Find ("mode3Prompt");
		obj_mode4Prompt = GameObject.Find ("mode4Prompt");

		sprite_mode2 = GameObject.Find ("mode_2");
		sprite_mode3 = GameObject.Find ("mode_3");
		sprite_mode4 = GameObject.Find ("mode_4");

        obj_expand_pallete = GameObject.Find("expand_pallete");
        obj_btn_Expand = GameObject.Find("btn_Expand");
        obj_btn_Help = GameObject.Find("btn_help");
        obj_btn_Share = GameObject.Find("btn_Share");
        obj_btn_Sound = GameObject.Find("btn_Sound");
        obj_btn_Winner = GameObject.Find("btn_Winner");

		// This is the default, used only when no saved array exists yet. Otherwise it is replaced
		// just below.
		ModeArray = new int[]{1,0,0,0};

        NGUITools.SetActive (obj_help, false);
		NGUITools.SetActive (obj_mode, false);
		NGUITools.SetActive (obj_mode2Prompt, false);
		NGUITools.SetActive (obj_mode3Prompt, false);
		NGUITools.SetActive (obj_mode4Prompt, false);
        PrivacyPolicy_Prompt.SetActive(false);

        // Creates the coin collector only if none exists, so coming back to the menu does not make
        // duplicates. The name is set so this Find matches it next time.
        if (GameObject.Find ("collectingCoins") == null) {
			
			GameObject obj_collectingCoin = Instantiate (Resources.Load ("Prefabs/collectingCoins"), Vector3.zero, Quaternion.identity) as GameObject;
			obj_collectingCoin.name = "collectingCoins";
		}

		// The index checks below assume the stored array has at least four entries.
		if (!PlayerPrefs.HasKey ("ModeArray")) {
			PlayerPrefsX.SetIntArray ("ModeArray", ModeArray);
		}
		else{
			ModeArray = PlayerPrefsX.GetIntArray ("ModeArray");
		}

		// Each unlocked mode swaps to its unlocked sprite and starts its TweenHeight.
		if (ModeArray [1] == 1) {
			sprite_mode2.GetComponent<UISprite>().spriteName = "Unlock_Mode2";
			sprite_mode2.GetComponent<TweenHeight>().enabled = true;	
		}
		if (ModeArray [2] == 1) {
			sprite_mode3.GetComponent<UISprite>().spriteName = "Unlock_Mode3";
			sprite_mode3.GetComponent<TweenHeight>().enabled = true;	
		}
		if (ModeArray [3] == 1) {
			sprite_mode4.GetComponent<UISprite>().spriteName = "Unlock_Mode4";
			sprite_mode4.GetComponent<TweenHeight>().enabled = true;	
		}

		// Only 1 shows the sound-on icon. A missing key reads as 0, so a fresh install shows sound
		// off.
		if (PlayerPrefs.GetInt ("muzic") == 1) {
			obj_btn_Sound.GetComponent<UISprite>().spriteName = "hil_sound_on";
		}
		else{
			obj_btn_Sound.GetComponent<UISprite>().spriteName = "hil_sound_off";
		}

		GPluseTrue ();
	}
	
	void Update ()
	{
		// The flag is cleared at once, so the ad call and the return to home happen in a single
		// frame.
		if (gamelogic_engine.is_active_menu) {
						using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
						using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
						{
							jo.Call("hideAds", false);
						}

						gamelogic_engine.is_active_menu = false;
						NGUITools.SetActive (obj_home, true);
						advt_Screen = false;
				}

		// The Escape checks are separate ifs run in order. The home check comes first, so a later
		// branch that turns home back on in the same frame does not also trigger this exit path.
		if (Input.GetKeyDown (KeyCode.Escape) && NGUITools.GetActive (obj_home)) {
			using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
			{
				jo.Call("hideAds", true);
			}

			// Sets the shared prompt flag on gamelogic_engine, asks Android to hide ads, and hides
			// the home panel.
			gamelogic_engine.is_show_prompt = true;
			advt_Screen = true;
			NGUITools.SetActive (obj_home,false);
			}
			
		if (Input.GetKeyDown (KeyCode.Escape) && NGUITools.GetActive (obj_help)) {
			GPluseTrue ();
			NGUITools.SetActive (obj_home, true);
			NGUITools.SetActive (obj_help, false);
			NGUITools.SetActive (obj_mode, false);
		}

        if (Input.GetKeyDown(KeyCode.Escape) && NGUITools.GetActive(PrivacyPolicy_Prompt))
        {
            NGUITools.SetActive(obj_home, true);
            NGUITools.SetActive(PrivacyPolicy_Prompt, false);
        }

		// Leaving the mode page with Escape also closes any open unlock prompt.
		if (Input.GetKeyDown (KeyCode.Escape) && NGUITools.GetActive (obj_mode)) {
			GPluseTrue ();
			NGUITools.SetActive (obj_home, true);
			NGUITools.SetActive (obj_help, false);
			NGUITools.SetActive (obj_mode, false);
			NGUITools.SetActive (obj_mode2Prompt, false);
			NGUITools.SetActive (obj_mode3Prompt, false);
			NGUITools.SetActive (obj_mode4Prompt, false);
		}
	}
    void Policy_Btn()
    {
        NGUITools.SetActive(PrivacyPolicy_Prompt, true);
        // Scrolls the policy text back to the top each time it opens.
        ScrollBar.value = 0f;
        NGUITools.SetActive(obj_home, false);
    }
    void Policy_Close()
    {
        NGUITools.SetActive(PrivacyPolicy_Prompt, false);
        NGUITools.SetActive(obj_home, true);
    }
	/// <summary>
	/// Hides the plus-one button, stores showTut as 1, and shows the mode page in place of home.
	/// </summary>
	void play ()
	{		
		SoundHandler.isButtonClick = true;

		GPluseFalse ();
		PlayerPrefs.SetInt ("showTut",1);

        NGUITools.SetActive(obj_home, false);
        NGUITools.SetActive(obj_help, false);
        NGUITools.SetActive(obj_mode, true);
	}
	
	/// <summary>
	/// Builds the share message with gamelogic_engine.AppID appended. The string returned by the
	/// call is not used.
	/// </summary>
	void share()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
		{
			jo.Call<string> ("ShareOption"," check it out 'Mad Evil Monster Car' -http://www.studio.example/links/friendlink.aspx?id="+gamelogic_engine.AppID);
		}
	}

	/// <summary>
	/// Asks Android whether the player is signed in. If not, it starts sign-in; otherwise it opens
	/// the leaderboards.
	/// </summary>
	void winner()
	{
		SoundHandler.isButtonClick = true;
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
		{
			is_login = jo.Call<bool>("isLogin");
		}

		if (!is_login)
		{
			using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
			{
				jo.Call("onSignInButtonClicked");
			}
		}
		else{	
			using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
			{
				jo.Call("onShowLeaderboardsRequested");
			}
		}
	}

	
	/// <summary>
	/// Passes false to hideplusOneButton. It is called whenever home becomes visible, and
	/// GPluseFalse passes true when home is left.
	/// </summary>
	void GPluseTrue()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
		{
			jo.Call("hideplusOneButton", false);
		}
	}

	void GPluseFalse()
	{
		using (AndroidJavaClass jc = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("ctx"))
		{
			jo.Call("hideplusOneButton", true);
		}
	}

	void help ()
	{
		 SoundHandler.isButtonClick = true;

		 GPluseFalse ();

		NGUITools.SetActive (obj_home, false);
		NGUITools.SetActive (obj_help, true);
		NGUITools.SetActive (obj_mode, false);		
	}

	/// <summary>
	/// Mode 1 has no unlock check. isClick stays true until the next Start, so only the first tap
	/// loads the scene.
	/// </summary>
	void mode1()
	{
		if(isClick == false)
		{
			Vehicle2D.gameMode = 1;

			SoundHandler.isButtonClick = true;

			GPluseFalse ();

			Application.LoadLevel ("Scene_Garage");
			isClick = true;
		}
	}

	/// <summary>
	/// gameMode is set even when the mode is locked, so a later buyMode2 opens the garage with mode
	/// 2 already chosen. The prompt opens only when no other mode prompt is open, so at most one is
	/// shown.
	/// </summary>
	void mode2()
	{	
		Vehicle2D.gameMode = 2;

		label_1.text = "You need 1000 coins to open this mode.";
		
		if (ModeArray [1] == 1) {

			SoundHandler.isButtonClick = true;
			Application.LoadLevel ("Scene_Garage");
		}
		else{
			if(NGUITools.GetActive(obj_mode3Prompt) == false && NGUITools.GetActive(obj_mode4Prompt) == false)
				NGUITools.SetActive (obj_mode2Prompt, true);
		}
	}

	/// <summary>
	/// Same flow as mode2, using index 2 and the 2000-coin prompt.
	/// </summary>
	void mode3()
	{
		Vehicle2D.gameMode = 3;

		label_2.text = "You need 2000 coins to open this mode.";
		
		if (ModeArray [2] == 1) {
			
			SoundHandler.isButtonClick = true;
			Application.LoadLevel ("Scene_Garage");
		}
		else{
			if(NGUITools.GetActive(obj_mode2Prompt) == false && NGUITools.GetActive(obj_mode4Prompt) == false)
				NGUITools.SetActive (obj_mode3Prompt, true);
		}
	}

	/// <summary>
	/// Same flow as mode2, using index 3 and the 4000-coin prompt.
	/// </summary>
	void mode4()
	{
		Vehicle2D.gameMode = 4;

		label_3.text = "You need 4000 coins to open this mode.";
		
		if (ModeArray [3] == 1) {
			
			SoundHandler.isButtonClick = true;
			Application.LoadLevel ("Scene_Garage");
		}
		else{
			if(NGUITools.GetActive(obj_mode3Prompt) == false && NGUITools.GetActive(obj_mode2Prompt) == false)
				NGUITools.SetActive (obj_mode4Prompt, true);
		}
	}

	/// <summary>
	/// Shows the balance, then unlocks only if it covers the price. For example, 1500 coins saves
	/// 500, sets ModeArray[1] to 1, saves the array and loads the garage. With 999 coins only the
	/// label changes. Coins are written before the mode array.
	/// </summary>
	void buyMode2()
	{
		int total_coins = PlayerPrefs.GetInt ("Total_Coins");
		label_1.text = "You need 1000 coins to open this mode. \n You Have " + total_coins + " Coins.";
		if (total_coins >= 1000) 
		{
			total_coins -= 1000;
			PlayerPrefs.SetInt ("Total_Coins" , total_coins);
			ModeArray [1] = 1;
			PlayerPrefsX.SetIntArray ("ModeArray", ModeArray);
			
			Application.LoadLevel ("Scene_Garage");
		}
	}

	/// <summary>
	/// Same as buyMode2 at 2000 coins: 2500 leaves 500 and sets ModeArray[2].
	/// </summary>
	void buyMode3()
	{
		int total_coins = PlayerPrefs.GetInt ("Total_Coins");
		label_2.text = "You need 2000 coins to open this mode. \n You Have " + total_coins + " Coins.";
		if (total_coins >= 2000) 
		{
			total_coins -= 2000;
			PlayerPrefs.SetInt ("Total_Coins" , total_coins);
			ModeArray [2] = 1;
			PlayerPrefsX.SetIntArray ("ModeArray", ModeArray);
			
			Application.LoadLevel ("Scene_Garage");
		}
	}

	/// <summary>
	/// Same as buyMode2 at 4000 coins: 4000 leaves 0 and sets ModeArray[3].
	/// </summary>
	void buyMode4()
	{
		int total_coins = PlayerPrefs.GetInt ("Total_Coins");
		label_3.text = "You need 4000 coins to open this mode. \n You Have " + total_coins + " Coins.";
		if (total_coins >= 4000) 
		{
			total_coins -= 4000;
			PlayerPrefs.SetInt ("Total_Coins" , total_coins);
			ModeArray [3] = 1;
			PlayerPrefsX.SetIntArray ("ModeArray", ModeArray);
			
			Application.LoadLevel ("Scene_Garage");
		}
	}
	
	/// <summary>
	/// Closes the first open prompt, checking 2, then 3, then 4. Because the mode handlers allow
	/// only one prompt at a time, that is the one showing.
	/// </summary>
	void cancel ()
	{
		SoundHandler.isButtonClick = true;

		if(NGUITools.GetActive(obj_mode2Prompt))
			NGUITools.SetActive (obj_mode2Prompt, false);
		else if(NGUITools.GetActive(obj_mode3Prompt))
			NGUITools.SetActive (obj_mode3Prompt, false);
		else if(NGUITools.GetActive(obj_mode4Prompt))
			NGUITools.SetActive (obj_mode4Prompt, false);
	}

	/// <summary>
	/// Leaves the mode page only when no unlock prompt is open, so the player must cancel a prompt
	/// before going back.
	/// </summary>
	void back ()
	{
		SoundHandler.isButtonClick = true;

		if (NGUITools.GetActive (obj_help)) {
			NGUITools.SetActive (obj_help, false);
			NGUITools.SetActive (obj_home, true);
		} 
		else 
			if (NGUITools.GetActive (obj_mode) && NGUITools.GetActive (obj_mode2Prompt) == false && NGUITools.GetActive (obj_mode3Prompt) == false && NGUITools.GetActive (obj_mode4Prompt) == false) {
				NGUITools.SetActive (obj_mode, false);
				NGUITools.SetActive (obj_home, true);			
			}
	}

    /// <summary>
    /// 0 means the button palette is collapsed and 1 means expanded. expand plays the matching
    /// animation set and flips it.
    /// </summary>
    int count = 0;

    void expand()
    {
        if (count == 0)
        {
            SoundHandler.isButtonClick = true;
            
            obj_expand_pallete.animation.Play("Anim_expandPallete");
            obj_btn_Expand.animation.Play("Anim_Btn_Expand");
            obj_btn_Help.animation.Play("Anim_HelpButton");
            obj_btn_Share.animation.Play("Anim_Btn_Share");
            obj_btn_Sound.animation.Play("Anim_Btn_Sound");
            obj_btn_Winner.animation.Play("Anim_Btn_Winner");
            count = 1;
        }
        else
        {
            SoundHandler.isButtonClick = true;
            
            obj_expand_pallete.animation.Play("Anim_expandPallete2");
            obj_btn_Expand.animation.Play("Anim_Btn_Expand 1");
            obj_btn_Help.animation.Play("Anim_HelpButton 1");
            obj_btn_Share.animation.Play("Anim_Btn_Share 1");
            obj_btn_Sound.animation.Play("Anim_Btn_Sound 1");
            obj_btn_Winner.animation.Play("Anim_Btn_Winner 1");
            count = 0;
        }            
    }

	/// <summary>
	/// Flips the stored setting between 0 and 1 and keeps the icon and gamelogic_engine._CheckSound
	/// in step. Any other stored value changes nothing.
	/// </summary>
	void soundONOFF()
	{
		int soundSetting = PlayerPrefs.GetInt ("muzic");

		if (soundSetting == 0) {

			PlayerPrefs.SetInt ("muzic", 1);
			obj_btn_Sound.GetComponent<UISprite>().spriteName = "hil_sound_on";
			gamelogic_engine._CheckSound = 1;

		} else if (soundSetting == 1) {
			
			PlayerPrefs.SetInt ("muzic", 0);
			obj_btn_Sound.GetComponent<UISprite>().spriteName = "hil_sound_off";

			gamelogic_engine._CheckSound = 0;
		}

	}

	/// <summary>
	/// Loads the store scene without touching the ad or plus-one state.
	/// </summary>
	void moreCoins()
	{
		Application.LoadLevel ("StoreScene");
	}

}
