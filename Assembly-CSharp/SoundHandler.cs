/*
 * Plays the game's sound effects and menu music from one audio source. Other scripts request a
 * sound by setting a static flag. Each frame Update handles the separate button-click request and
 * at most one flag from a fixed priority chain. A clip plays only when the stored "muzic" setting
 * is 1. Menu music is checked once after each scene load: OnLevelWasLoaded clears SoundChange, and
 * the next Update calls checkBackgroundMusic.
 */
using UnityEngine;


public class SoundHandler : MonoBehaviour
{
	public static bool isButtonClip;

	public AudioClip Bg;
	public AudioClip ButtonClip;
	public AudioClip PlayButtonClick;
	public AudioClip ButtonClick;
	public AudioClip Brake;
	public AudioClip carFlip;
	public AudioClip Coin;
	public AudioClip HeartPower;
	public AudioClip DangerPower;
	public AudioClip hitVlc;
	public AudioClip Race;
	public AudioClip Jump;
	public AudioClip PlayerDeath;
	public AudioClip boost;
	public AudioClip hitBarrels;
	public AudioClip boostClick;

	/// <summary>
	/// Request flags: a script sets one to true, and Update clears it when the clip of the same
	/// name plays.
	/// </summary>
	public static bool isButtonClick;
	public static bool isPlayButtonClick;
	public static bool isCoin;
	public static bool isHeartPower;
	public static bool ishitVlc;
	public static bool isRace;
	public static bool isJump;
	public static bool isDangerPower;
	public static bool iscarFlip;
	public static bool isPlayerDeath;
	public static bool isboost;
	public static bool isboostClick;
	public static bool ishitBarrels;
	public static bool isBrake;


	/// <summary>
	/// False means a menu-music check is pending. It starts false, so the first Update also runs
	/// the check.
	/// </summary>
	private bool SoundChange;


	private AudioSource event_Source;
	/// <summary>
	/// 1 means sound is on. Start loads this from PlayerPrefs, but Update and SoundControl read
	/// PlayerPrefs directly rather than this field.
	/// </summary>
	public static int muzic=1;
	// Use this for initialization
	void Start ()
	{
		// On first run the key is written as 1, so the HasKey checks in Update succeed from then
		// on.
		if (!PlayerPrefs.HasKey ("muzic"))
				PlayerPrefs.SetInt ("muzic", 1);
		else
			muzic = PlayerPrefs.GetInt ("muzic");
	}

	// Update is called once per frame
	void Update ()
	{
		// isButtonClip is a one-shot request set elsewhere; it is cleared before playing so each
		// request yields a single click.
		if (isButtonClip) {
						isButtonClip = false;
						SoundControl ();
				}

		if (SoundChange == false) {
						SoundChange = true;
						checkBackgroundMusic ();
				}



		// The order of this chain sets priority. If isJump and isCoin are both set in one frame,
		// the jump plays now and the coin plays on the next frame. A flag is cleared only inside
		// the "muzic" check, so while the setting is off it stays set.
		if (isJump) {


						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isJump = false;
								audio.PlayOneShot (Jump, 1f);
						}
				} else if (isButtonClick) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isButtonClick = false;
								audio.PlayOneShot (ButtonClick, 1f);
						}
				} else if (isPlayButtonClick) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isPlayButtonClick = false;
								audio.PlayOneShot (PlayButtonClick, 1f);
						}
				} else if (isboostClick) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isboostClick = false;
								audio.PlayOneShot (boostClick, 1f);
						}
				} else if (ishitBarrels) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								ishitBarrels = false;
								audio.PlayOneShot (hitBarrels, 1f);
						}
				} else if (isBrake) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isBrake = false;
								audio.PlayOneShot (Brake, 1f);
						}
				} else if (isDangerPower) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isDangerPower = false;
								audio.PlayOneShot (DangerPower, 1f);
						}
				} else if (iscarFlip) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								iscarFlip = false;
								audio.PlayOneShot (carFlip, 1f);
						}
				} else if (isCoin) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isCoin = false;
								audio.PlayOneShot (Coin, 1f);
						}
				} else if (ishitVlc) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								ishitVlc = false;
								audio.PlayOneShot (hitVlc, 1f);
						}
				} else if (isHeartPower) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isHeartPower = false;
								// HeartPower plays at 0.3 volume; every other effect plays at 1.
								audio.PlayOneShot (HeartPower, 0.3f);
						}
				} else if (isRace) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isRace = false;
								audio.PlayOneShot (Race, 1f);
						}
				} else if (isPlayerDeath) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isPlayerDeath = false;
								audio.PlayOneShot (PlayerDeath, 1f);
						}
				} else if (isboost) {
						if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
								isboost = false;
								audio.PlayOneShot (boost, 1f);
						}
				} 
	}

	/// <summary>
	/// Acts only in "menuScene". Comparing the clip first means that returning to the menu with Bg
	/// already assigned does not restart it from the beginning. In other scenes the current clip is
	/// left unchanged.
	/// </summary>
	void checkBackgroundMusic ()
	{
		if (Application.loadedLevelName == "menuScene") {
						if (audio.clip != Bg) {
								audio.clip = Bg;
								audio.loop = true;
								audio.Play ();
						}
				}
	}

	/// <summary>
	/// PlayOneShot layers the click over the looping background clip without replacing it.
	/// </summary>
	void SoundControl ()
	{
		if (PlayerPrefs.HasKey ("muzic") && PlayerPrefs.GetInt ("muzic") == 1) {
						audio.PlayOneShot (ButtonClip);
				}
	}
	
	/// <summary>
	/// Unity calls this after a new scene loads. Resetting SoundChange schedules exactly one
	/// menu-music check in the next Update.
	/// </summary>
	void OnLevelWasLoaded ()
	{
		this.SoundChange = false;
	}

}
