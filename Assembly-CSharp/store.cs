using UnityEngine;

/// <summary>
/// Persists across scenes and seeds the saved defaults on first run.
/// </summary>
public class store : MonoBehaviour {
	public static int coin ;
	public static int currentTexture = 0;
	public static int heart = 4;
	public static int currentTire;
	public static int currentBoostValue;
	public static int currentSpeed = 0;
	public static int totalBoost;
	// Use this for initialization
	void Start () {
		// Defaults are written only while Total_Coins is absent, so a saved game is never reset.
		// New players start with 5 boosts and 4 hearts.
		if (!PlayerPrefs.HasKey("Total_Coins")) {
			PlayerPrefs.SetInt("Total_Coins", store.coin);	
			PlayerPrefs.SetInt("currentTexture", 0);	// current texture
			PlayerPrefs.SetInt("currentTire", 0);    // current tire
			PlayerPrefs.SetInt("currentBoostValue", 0);    // current boost
			PlayerPrefs.SetInt("currentSpeed", 0);    // current speed
			PlayerPrefs.SetInt("totalBoost", 5);    // total boost items
			PlayerPrefs.SetInt("Total_Hearts", store.heart);
		}
	}
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);	        
	}
	
	// Update is called once per frame
	void Update () {
	}
}
