/*
 * Runs the garage screen, where the player picks and buys upgrades in five categories (speed,
 * texture, steer, repair, tyre), each with four slots. Awake fills default unlock flags and then
 * loads saved state, or saves the defaults on first launch. Start finds the UI panels, hides the
 * buy prompt and redraws all five panels. Clicking a category opens its panel. Clicking a slot
 * either selects it, if unlocked, or records an item code and opens the buy prompt at that slot's
 * price. Clicked_Buy charges the saved coin total, unlocks the slot, saves and closes the prompt,
 * while the shared currentScene value tells Deactivate and Activate which screen's colliders to
 * switch.
 */
using UnityEngine;

/// <summary>
/// MonoBehaviour for the garage scene. The public car and rotSpeed fields are set in the inspector,
/// and the public Clicked_ methods are the entry points for the UI buttons.
/// </summary>
public class Controller_Garage : MonoBehaviour
{
	
	 #region VARIABLES

    //Macro Definitions for Scenes

    private const byte MAIN_SCREEN = 1;
    private const byte TOP_SPEED_OPTIONS = 2;
    private const byte TEXTURE_OPTIONS = 3;
    private const byte STEER_OPTIONS = 4;
    private const byte REPAIR_OPTIONS = 5;
    private const byte TYRE_OPTIONS = 6;
    /// <summary>
    /// NONE is the starting value of both currentScene and itemToBuy, and it matches no case in
    /// Deactivate, Activate or Clicked_Buy, so those calls do nothing while it is set.
    /// </summary>
    private const byte NONE = 99;

    //Macro Definitions for Item List
    private const byte CAT_SPEED_ITEM_0  				= 1;
    /// <summary>
    /// Item codes run from 1 to 20 in blocks of four, one block per category in the order speed,
    /// texture, steer, repair, tyre. Clicked_Buy relies on this layout to route a code to the right
    /// Buy method and slot.
    /// </summary>
    private const byte CAT_SPEED_ITEM_1  				= 2;
    private const byte CAT_SPEED_ITEM_2  				= 3;
    private const byte CAT_SPEED_ITEM_3  				= 4;

    private const byte CAT_TEXTURE_ITEM_0 				= 5;
    private const byte CAT_TEXTURE_ITEM_1 				= 6;
    private const byte CAT_TEXTURE_ITEM_2 				= 7;
    private const byte CAT_TEXTURE_ITEM_3 				= 8;

    private const byte CAT_STEER_ITEM_0 				= 9;
    private const byte CAT_STEER_ITEM_1 				= 10;
    private const byte CAT_STEER_ITEM_2 				= 11;
    private const byte CAT_STEER_ITEM_3 				= 12;

    private const byte CAT_REPAIR_ITEM_0 				= 13;
    private const byte CAT_REPAIR_ITEM_1 				= 14;
    private const byte CAT_REPAIR_ITEM_2 				= 15;
    private const byte CAT_REPAIR_ITEM_3 				= 16;

    private const byte CAT_TYRE_ITEM_0 					= 17;
    private const byte CAT_TYRE_ITEM_1 					= 18;
    private const byte CAT_TYRE_ITEM_2 					= 19;
    private const byte CAT_TYRE_ITEM_3 					= 20;


    //Control Variables

    private byte			currentScene				        = NONE;

    //Lock / UnLock Variables

    int[] 		speed_TotalUnlocked 		= new int[4];
    /// <summary>
    /// As with the speed array above, each array holds one flag per slot, where 1 means unlocked
    /// and 0 means locked. Awake fills the defaults, GetPrefs may swap in whole saved arrays, and
    /// the Buy methods only ever set flags to 1.
    /// </summary>
    int[] 		texture_TotalUnlocked 		= new int[4];
    int[] 		steer_TotalUnlocked 		= new int[4];
    int[] 		repair_TotalUnlocked 		= new int[4];
    int[] 		tyre_TotalUnlocked 			= new int[4];

	/// <summary>
	/// Each selected index is a slot number from 0 to 3. The int default of 0 is kept until
	/// GetPrefs loads a saved value, and SetInitial_ uses the index to choose which button shows
	/// IsSelected.
	/// </summary>
	int			speed_CurrentSelected;
	int			texture_CurrentSelected;
	int			steer_CurrentSelected;
	int			repair_CurrentSelected;
	int			tyre_CurrentSelected;


	
	//Purchases
	byte		itemToBuy								= NONE;
	/// <summary>
	/// Clicked_Buy reloads inAccount from the saved "Total_Coins" before comparing, so its starting
	/// value is not used for the check. SetBuyPrompt sets currentCost to the price of the slot
	/// being offered.
	/// </summary>
	int			inAccount								= 1000;
	int			currentCost								= 1000;

    //Other Gameobjects

    GameObject          Options_TopSpeed;
    /// <summary>
    /// Start fills these by path. The option panels are used to play their in and out animations,
    /// and Prompt_Buy is shown and hidden around each purchase.
    /// </summary>
    GameObject          Options_Textures;
    GameObject          Options_Steer;
    GameObject          Options_Repair;
    GameObject          Options_Tyre;
    GameObject          Prompt_Buy;

    /// <summary>
    /// Update dereferences car every frame, so it must be assigned in the inspector.
    /// </summary>
    public GameObject   car;
	public float        rotSpeed;

	bool 			    isClick;
    #endregion

    #region SET UP

     void Awake ()
    {

        // The time scale is reset so the preview spin, which scales by Time.deltaTime, does not
        // stay frozen if an earlier scene left time paused.
        Time.timeScale = 1;
        // Awake writes these two codes into the shared static fields of Controller_StaticValues
        // before anything else in this scene runs.
        Controller_StaticValues.currentLoadedScene = 2;
        Controller_StaticValues.currentGameState = 5;

        //Set Static Values

        speed_TotalUnlocked[0] = 1;
        speed_TotalUnlocked[1] = 0;
        speed_TotalUnlocked[2] = 0;
        speed_TotalUnlocked[3] = 0;

        // Like speed above, every category starts with slot 0 unlocked and slots 1 to 3 locked. On
        // later launches GetPrefs overwrites these arrays with the saved ones.
        texture_TotalUnlocked[0] = 1;
        texture_TotalUnlocked[1] = 0;
        texture_TotalUnlocked[2] = 0;
        texture_TotalUnlocked[3] = 0;

        steer_TotalUnlocked[0] = 1;
        steer_TotalUnlocked[1] = 0;
        steer_TotalUnlocked[2] = 0;
        steer_TotalUnlocked[3] = 0;

        repair_TotalUnlocked[0] = 1;
        repair_TotalUnlocked[1] = 0;
        repair_TotalUnlocked[2] = 0;
        repair_TotalUnlocked[3] = 0;

        tyre_TotalUnlocked[0] = 1;
        tyre_TotalUnlocked[1] = 0;
        tyre_TotalUnlocked[2] = 0;
        tyre_TotalUnlocked[3] = 0;


        // Loading runs in Awake so the saved unlocks and selections are in place before Start
        // calls SetInitials to draw them.
        GetPrefs();
    } 

	/// <summary>
	/// Writes all five unlock arrays and all five selected slots in one pass. GetPrefs calls it
	/// when no saved selection exists. The SetPref_ methods further down each write a single key
	/// instead.
	/// </summary>
	void SetPrefs ()
	{
        PlayerPrefsX.SetIntArray("speed_TotalUnlocked", speed_TotalUnlocked);
        PlayerPrefsX.SetIntArray("texture_TotalUnlocked", texture_TotalUnlocked);
        PlayerPrefsX.SetIntArray("steer_TotalUnlocked", steer_TotalUnlocked);
        PlayerPrefsX.SetIntArray("repair_TotalUnlocked", repair_TotalUnlocked);
        PlayerPrefsX.SetIntArray("tyre_TotalUnlocked", tyre_TotalUnlocked);

        PlayerPrefs.SetInt("speed_CurrentSelected", speed_CurrentSelected);
        PlayerPrefs.SetInt("texture_CurrentSelected", texture_CurrentSelected);
        PlayerPrefs.SetInt("steer_CurrentSelected", steer_CurrentSelected);
        PlayerPrefs.SetInt("repair_CurrentSelected", repair_CurrentSelected);
        PlayerPrefs.SetInt("tyre_CurrentSelected", tyre_CurrentSelected);
	}

    void GetPrefs ()
    {
        // Only the speed selection key is used to tell whether any garage data has been saved. The
        // unlock arrays and the other selections are assumed to have been written at the same
        // moment by SetPrefs.
        if (PlayerPrefs.HasKey ("speed_CurrentSelected"))
        {
            // The loaded arrays replace the four-slot defaults from Awake. The SetInitial loops
            // walk the loaded length, but the Activate and Deactivate loops and the buy paths
            // assume exactly four slots.
            speed_TotalUnlocked = PlayerPrefsX.GetIntArray("speed_TotalUnlocked");
            texture_TotalUnlocked = PlayerPrefsX.GetIntArray("texture_TotalUnlocked");
            steer_TotalUnlocked = PlayerPrefsX.GetIntArray("steer_TotalUnlocked");
            repair_TotalUnlocked = PlayerPrefsX.GetIntArray("repair_TotalUnlocked");
            tyre_TotalUnlocked = PlayerPrefsX.GetIntArray("tyre_TotalUnlocked");

            // PlayerPrefs.GetInt returns 0 for a missing key, so any selection that was never
            // saved falls back to slot 0.
            speed_CurrentSelected = PlayerPrefs.GetInt("speed_CurrentSelected");
            texture_CurrentSelected = PlayerPrefs.GetInt("texture_CurrentSelected");
            steer_CurrentSelected = PlayerPrefs.GetInt("steer_CurrentSelected");
            repair_CurrentSelected = PlayerPrefs.GetInt("repair_CurrentSelected");
            tyre_CurrentSelected = PlayerPrefs.GetInt("tyre_CurrentSelected");
        }
        else
        {
            // On first launch the defaults are stored: slot 0 of each category unlocked, every
            // selection 0. From then on HasKey takes the load branch.
            SetPrefs(); 
        }
    }
    #endregion

    /// <summary>
    /// Runs after Awake, so the saved state is already loaded when SetInitials draws it.
    /// </summary>
    void Start ()
    {
		isClick = false;
        // These are found while the objects are still active. GameObject.Find does not return
        // inactive objects, so Prompt_Buy is looked up before it is hidden on the next line.
        Prompt_Buy = GameObject.Find("UI Root/Prompt_Buy");
        Options_TopSpeed = GameObject.Find("UI Root/Options_TopSpeed");
        Options_Textures = GameObject.Find("UI Root/Options_Textures");
        Options_Steer = GameObject.Find("UI Root/Options_Steer");
        Options_Repair = GameObject.Find("UI Root/Options_Repair");
        Options_Tyre = GameObject.Find("UI Root/Options_Tyre");

        NGUITools.SetActive(Prompt_Buy, false);
        // currentScene has to be MAIN_SCREEN before any option panel opens, because Deactivate
        // uses it to choose which colliders to switch off.
        currentScene = MAIN_SCREEN;
        // Drawing all five panels here also writes the mirrored keys currentSpeed, currentTexture,
        // currentBoostValue and currentTire, and it puts the saved body and tyre textures on the
        // car. These take effect even if the player never opens a panel.
        SetInitials();

        // The Android activity class and its static "ctx" field must both exist. The using blocks
        // release the Java references once the call returns.
        using (AndroidJavaClass activity = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
        {
            using (AndroidJavaObject mainActivity = activity.GetStatic<AndroidJavaObject>("ctx"))
            {
                //Boolean val : true(hide-ads), false (show-ads)
                mainActivity.Call("hideAds", true);
            }
        }
    }

	void Update() 
	{
		// The spin is framerate independent, so rotSpeed is in degrees per second; for example, 30
		// with deltaTime 0.02 turns the car 0.6 degrees this frame.
		car.transform.Rotate (Vector3.up * rotSpeed * Time.deltaTime);

        // On Android the back button arrives as KeyCode.Escape. Leaving for menuScene saves
        // nothing extra, because each purchase and selection was already stored with PlayerPrefs
        // when it was made.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Application.LoadLevel("menuScene");
        }
	}

    /// <summary>
    /// Each call redraws its own panel and touches its own keys and objects, so the order of the
    /// five calls does not change the result.
    /// </summary>
    void SetInitials() 
    {
		SetInitial_Speed();
		SetInitial_Texture();
		SetInitial_Steer();
		SetInitial_Repair();
		SetInitial_Tyre();
	}

    #region INITIALS

    /// <summary>
    /// Redraws the speed panel from the saved state. Unlocked slots lose their lock icon and only
    /// the selected slot shows IsSelected. Locks are only ever removed here, never added back.
    /// </summary>
    void SetInitial_Speed()
    {
        // The panel is looked up by path on every call. GameObject.Find returns null for an
        // inactive object, so the panel must be active whenever this runs or the .transform access
        // throws.
        Transform rootReference = GameObject.Find("UI Root/Options_TopSpeed").transform;

        for (int i = 0; i < speed_TotalUnlocked.Length; i++)
        {
            if(speed_TotalUnlocked[i] == 1)
            {
                // Slot i maps to the child Button_Option_(i+1), so slot 0 is Button_Option_1 and
                // slot 3 is Button_Option_4.
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsLocked").gameObject, false);
            }

            // If the selected index lies outside the array's range, no slot shows IsSelected, the
            // meter keeps its old fill and currentSpeed is not written.
            if(speed_CurrentSelected == i)
            {
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, true);
                // The selected slot is mirrored under "currentSpeed", which is a separate key from
                // the garage's own "speed_CurrentSelected".
                PlayerPrefs.SetInt("currentSpeed", i);
            
		        // The meter fills in quarters per slot: slot 0 shows 0.25 and slot 3 shows 1.0.
		        GameObject.Find("UI Root/Background/Button_HandleTopSpeed/CurrentValue/Meter").transform.GetComponent<UISprite>().fillAmount = 0.25f*(i+1);
            }
            else
            {
                 NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, false);
            }

        }
    }

    /// <summary>
    /// Follows the same pattern as SetInitial_Speed. For the selected slot it also mirrors the
    /// index under "currentTexture", fills the texture meter and puts the matching body texture on
    /// the car.
    /// </summary>
    void SetInitial_Texture() 
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Textures").transform;

        for (int i = 0; i < texture_TotalUnlocked.Length; i++)
        {
            if(texture_TotalUnlocked[i] == 1)
            {
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsLocked").gameObject, false);
            }

            if(texture_CurrentSelected == i)
            {
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, true);
                PlayerPrefs.SetInt("currentTexture", i);
			
		        GameObject.Find("UI Root/Background/Button_HandleTexture/CurrentValue/Meter").transform.GetComponent<UISprite>().fillAmount = 0.25f*(i+1);
				// Textures are named from 1, so slot i loads images/carBody_Mode(i+1). Changing
				// sharedMaterial affects every renderer that shares the material.
				Texture 	carBody_tex 	 							= Resources.Load ("images/carBody_Mode" + (i+1)) as Texture;
				// Resources.Load returns null when no asset exists at the path, and the as-cast
				// yields null for an asset that is not a Texture, so the value passed to
				// SetTexture can be null.
				GameObject.Find("BigFoot/Graphics/body/bug").transform.renderer.sharedMaterial.SetTexture ("_MainTex", carBody_tex);
            }
            else
            {
                 NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, false);
            }

        }

    }
    /// <summary>
    /// Follows the same pattern as SetInitial_Speed but changes nothing on the car. The only side
    /// effects are the mirrored key and the steer meter.
    /// </summary>
    void SetInitial_Steer()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Steer").transform;

        for (int i = 0; i < steer_TotalUnlocked.Length; i++)
        {
            if(steer_TotalUnlocked[i] == 1)
            {
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsLocked").gameObject, false);
            }

            if(steer_CurrentSelected == i)
            {
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, true);
				// The steer selection is stored under "currentBoostValue".
				PlayerPrefs.SetInt("currentBoostValue", i);
			
		        // For example, selected slot 2 fills the steer meter to 0.25 × 3 = 0.75.
		        GameObject.Find("UI Root/Background/Button_HandleSteer/CurrentValue/Meter").transform.GetComponent<UISprite>().fillAmount = 0.25f*(i+1);
			

            }
            else
            {
                 NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, false);
            }

        }

    }
    /// <summary>
    /// Unlike the other four categories, repair writes no mirrored PlayerPrefs key here. Its
    /// selection is kept only under "repair_CurrentSelected".
    /// </summary>
    void SetInitial_Repair()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Repair").transform;

        for (int i = 0; i < repair_TotalUnlocked.Length; i++)
        {
            if(repair_TotalUnlocked[i] == 1)
            {
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsLocked").gameObject, false);
            }

            if(repair_CurrentSelected == i)
            {
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, true);
     
		        GameObject.Find("UI Root/Background/Button_HandleRepair/CurrentValue/Meter").transform.GetComponent<UISprite>().fillAmount = 0.25f*(i+1);

            }
            else
            {
                 NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, false);
            }

        }

    }
    /// <summary>
    /// Follows the same pattern as the other SetInitial_ methods. Here "currentTire" is written
    /// before the IsSelected marker is shown, which makes no difference to the result.
    /// </summary>
    void SetInitial_Tyre()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Tyre").transform;

        for (int i = 0; i < tyre_TotalUnlocked.Length; i++)
        {
            if(tyre_TotalUnlocked[i] == 1)
            {
                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsLocked").gameObject, false);
            }

            if(tyre_CurrentSelected == i)
            {
                PlayerPrefs.SetInt("currentTire", i);

                NGUITools.SetActive(rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, true);
     
		        // For example, selected slot 1 fills the tyre meter to 0.5 and loads
		        // images/carTyres_Mode2.
		        GameObject.Find("UI Root/Background/Button_HandleTyre/CurrentValue/Meter").transform.GetComponent<UISprite>().fillAmount = 0.25f*(i+1);
				// Tyre slot i loads images/carTyres_Mode(i+1), and only the rear wheel object's
				// shared material is set.
				Texture 	carTyre_tex 	 							= Resources.Load ("images/carTyres_Mode" + (i+1)) as Texture;
				GameObject.Find("BigFoot/Back Wheel_Suspension/Back Wheel/wh1").transform.renderer.sharedMaterial.SetTexture ("_MainTex", carTyre_tex);

            }
            else
            {
                 NGUITools.SetActive(  rootReference.FindChild("Button_Option_" + (i+1)).transform.Find("IsSelected").gameObject, false);
            }

        }

    }


    #endregion

    /// <summary>
    /// Shows the price and the current coin balance, then switches off input on the panel behind
    /// the prompt. currentScene must already name that panel when this is called.
    /// </summary>
    void SetBuyPrompt (int cost)
    {

        NGUITools.SetActive(Prompt_Buy, true);
        // Clicked_Buy compares against and deducts this same field, so the price shown on the
        // prompt is the price charged.
        currentCost = cost;

        Prompt_Buy.transform.FindChild("itemCost/Label").transform.GetComponent<UILabel>().text = currentCost.ToString();
        // The displayed balance is read fresh from the saved coins, not taken from inAccount.
        Prompt_Buy.transform.FindChild("inAccount/Label").transform.GetComponent<UILabel>().text = PlayerPrefs.GetInt("Total_Coins").ToString();

        // Each locked-slot handler sets currentScene to its own panel just before calling here, so
        // Deactivate switches off that panel's four option buttons.
        Deactivate();
    }

	/// <summary>
	/// Switches off the colliders of whichever screen currentScene names, so that only the
	/// foreground UI takes clicks. NONE matches no case and does nothing.
	/// </summary>
	void Deactivate()
	{

	// Every case here has a matching case in Activate. A new screen needs both, or its colliders
	// are switched off and never switched back on.
	switch (currentScene)
		{
			
			case TOP_SPEED_OPTIONS:
				Deactivate_TopSpeed ();
				break;
			case MAIN_SCREEN:
				Deactivate_MainScreen ();
				break;
			case TEXTURE_OPTIONS:
				Deactivate_Texture ();
				break;
			case STEER_OPTIONS:
				Deactivate_Steer ();
				break;
			case REPAIR_OPTIONS:
				Deactivate_Repair ();
				break;
			case TYRE_OPTIONS:
				Deactivate_Tyre ();
				break;
				
				
		}
	}

	/// <summary>
	/// The reverse of Deactivate, which switches the colliders of the screen named by currentScene
	/// back on. HideBuyPrompt and the Clicked_Ok_ handlers call it, and NONE does nothing.
	/// </summary>
	void Activate()
	{
		switch (currentScene) 
		{
			
		case TOP_SPEED_OPTIONS:
			Activate_TopSpeed ();
			break;
		case MAIN_SCREEN:
			Activate_MainScreen ();
			break;
		case TEXTURE_OPTIONS:
			Activate_Texture ();
			break;
		case STEER_OPTIONS:
			Activate_Steer ();
			break;
		case REPAIR_OPTIONS:
			Activate_Repair ();
			break;
		case TYRE_OPTIONS:
			Activate_Tyre ();
			break;
			
			
		}
	}

    /// <summary>
    /// The slot index is in 0-3. Speed purchases also adjust the shared totalCarValue: slot 0
    /// resets it to 1 and the other slots add 1.
    /// </summary>
    void BuySpeed (int item)
    {
        // An item outside 0 to 3 matches no case, so nothing is unlocked or saved, but the panel
        // is still redrawn and the prompt closed.
        switch (item)
        {

            case 0:
            // For example, from a starting value of 1, buying slots 1, 2 and 3 in turn raises
            // totalCarValue to 2, 3 and then 4. Buying slot 0 would set it back to 1.
            Controller_StaticValues.totalCarValue = 1;
            speed_TotalUnlocked[0] = 1;
            // Only the unlock array is saved. A purchase does not change speed_CurrentSelected, so
            // the player must click the new slot again to select it.
            SetPref_Speed();
                break;
        
            case 1:
            Controller_StaticValues.totalCarValue++;
            speed_TotalUnlocked[1] = 1;
            SetPref_Speed();
                break;
        
            case 2:
            speed_TotalUnlocked[2] = 1;
            Controller_StaticValues.totalCarValue++;
            SetPref_Speed();
                break;
        
            case 3:
            speed_TotalUnlocked[3] = 1;
            Controller_StaticValues.totalCarValue++;
            SetPref_Speed();
                break;
        
        }

        // Redraws the panel so the new lock state shows, then closes the prompt and switches input
        // back on for currentScene.
        SetInitial_Speed();
        HideBuyPrompt();
    }

    /// <summary>
    /// Unlocks the slot, saves the texture array, redraws and closes the prompt. Unlike BuySpeed it
    /// changes no shared static value, and it leaves the selected texture unchanged.
    /// </summary>
    void BuyTexture(int item)
    {
        switch (item)
        {

            case 0:
            texture_TotalUnlocked[0] = 1;
            SetPref_Texture();
                break;
        
            case 1:
            texture_TotalUnlocked[1] = 1;
            SetPref_Texture();
                break;
        
            case 2:
            texture_TotalUnlocked[2] = 1;
            SetPref_Texture();
                break;
        
            case 3:
            texture_TotalUnlocked[3] = 1;
            SetPref_Texture();
                break;
        
        }
        
        SetInitial_Texture();
        HideBuyPrompt();
    }

    /// <summary>
    /// Same steps as BuyTexture for the steer category: unlock, save the array, redraw, close the
    /// prompt. The selection is left as it was.
    /// </summary>
    void BuySteer(int item)
    {
        switch (item)
        {

            case 0:
            steer_TotalUnlocked[0] = 1;
            SetPref_Steer();
                break;
        
            case 1:
            steer_TotalUnlocked[1] = 1;
            SetPref_Steer();
                break;
        
            case 2:
            steer_TotalUnlocked[2] = 1;
            SetPref_Steer();
                break;
        
            case 3:
            steer_TotalUnlocked[3] = 1;
            SetPref_Steer();
                break;
        
        }

        SetInitial_Steer();
        HideBuyPrompt();
    }

    /// <summary>
    /// Same steps as BuyTexture for the repair category. The selection is left as it was.
    /// </summary>
    void BuyRepair(int item)
    {
        switch (item)
        {

            case 0:
            repair_TotalUnlocked[0] = 1;
            SetPref_Repair();
                break;
        
            case 1:
            repair_TotalUnlocked[1] = 1;
            SetPref_Repair();
                break;
        
            case 2:
            repair_TotalUnlocked[2] = 1;
            SetPref_Repair();
                break;
        
            case 3:
            repair_TotalUnlocked[3] = 1;
            SetPref_Repair();
                break;
        
        }
        SetInitial_Repair();
        HideBuyPrompt();
    }

    /// <summary>
    /// Same steps as BuyTexture for the tyre category. The car's tyre texture changes only once the
    /// new slot is clicked and selected.
    /// </summary>
    void BuyTyre(int item)
    {
        switch (item)
        {

            case 0:
            tyre_TotalUnlocked[0] = 1;
            SetPref_Tyre();
                break;
        
            case 1:
            tyre_TotalUnlocked[1] = 1;
            SetPref_Tyre();
                break;
        
            case 2:
            tyre_TotalUnlocked[2] = 1;
            SetPref_Tyre();
                break;
        
            case 3:
            tyre_TotalUnlocked[3] = 1;
            SetPref_Tyre();
                break;
        
        }

        SetInitial_Tyre();
        HideBuyPrompt();
    }

    /// <summary>
    /// Activate relies on currentScene still naming the panel the prompt was opened over.
    /// </summary>
    void HideBuyPrompt()
    {
        // The prompt is hidden before Activate so the panel behind it takes clicks again as soon
        // as its colliders come back.
        NGUITools.SetActive(Prompt_Buy, false);
        Activate();
    }

    #region CLICK EVENTS

    public void Clicked_GetSpeedOptions ()
    {
        // Deactivate runs while currentScene is still the old screen, and only then is the new
        // panel made current.
        Deactivate();
        // Redrawing before the slide-in makes the panel show the latest unlocks. Play looks up the
        // legacy Animation clip by name, so every option panel needs clips named Options_In and
        // Options_Out.
        SetInitial_Speed();
        Options_TopSpeed.animation.Play("Options_In");
		currentScene = TOP_SPEED_OPTIONS;
    }

    /// <summary>
    /// Same order as Clicked_GetSpeedOptions: switch off the old screen's colliders, redraw,
    /// animate in, and only then set currentScene. The steer, repair and tyre handlers below follow
    /// it too.
    /// </summary>
    public void Clicked_GetTextureOptions ()
    {
        Deactivate();
        SetInitial_Texture();
        Options_Textures.animation.Play("Options_In");
        currentScene = TEXTURE_OPTIONS;
    }

    public void Clicked_GetSteerOptions ()
    {
        Deactivate();
        SetInitial_Steer();
        Options_Steer.animation.Play("Options_In");
        currentScene = STEER_OPTIONS;
    }

    public void Clicked_GetRepairOptions ()
    {
        Deactivate();
        SetInitial_Repair();
        Options_Repair.animation.Play("Options_In");
        currentScene = REPAIR_OPTIONS;
    }

    public void Clicked_GetTyreOptions ()
    {
        Deactivate();
        SetInitial_Tyre();
        Options_Tyre.animation.Play("Options_In");
        currentScene = TYRE_OPTIONS;
    }

//*****************************************************************************************

    public void Clicked_Speed_0 ()
    {
        // Slot 0 has no buy branch because it is always unlocked by default. When locked, it only
        // redraws.
        if(speed_TotalUnlocked[0] == 1)
        {
            speed_CurrentSelected = 0;
            SetPref_CurrentSelectedSpeed();
        }

        SetInitial_Speed();
    }
    /// <summary>
    /// If unlocked, the slot is selected, saved and redrawn. If the flag is 0, item code 2 is
    /// recorded and the prompt opens over the speed panel at 3000 coins. Any other flag value does
    /// nothing.
    /// </summary>
    public void Clicked_Speed_1 ()
    {
        if(speed_TotalUnlocked[1] == 1)
        {
            speed_CurrentSelected = 1;SetPref_CurrentSelectedSpeed();
            SetInitial_Speed();
        }
        else if(speed_TotalUnlocked[1] == 0)
        {
            itemToBuy = CAT_SPEED_ITEM_1;
            // currentScene is set again so that the Deactivate inside SetBuyPrompt, and the
            // Activate in HideBuyPrompt afterwards, both target the speed panel.
            currentScene = TOP_SPEED_OPTIONS;
            SetBuyPrompt(3000);

        }

    }

     /// <summary>
     /// Slots 2 and 3 use a plain else, so any flag other than 1 counts as locked here. Slot 1
     /// needs exactly 0.
     /// </summary>
     public void Clicked_Speed_2 ()
    {
        if(speed_TotalUnlocked[2] == 1)
        {
            speed_CurrentSelected = 2;SetPref_CurrentSelectedSpeed();
            SetInitial_Speed();
        }
        else
        {
            itemToBuy = CAT_SPEED_ITEM_2;
            currentScene = TOP_SPEED_OPTIONS;
            SetBuyPrompt(8000);

        }

    }

     /// <summary>
     /// The top speed slot costs 16000 coins, twice the price of slot 2.
     /// </summary>
     public void Clicked_Speed_3 ()
    {
        if(speed_TotalUnlocked[3] == 1)
        {
            speed_CurrentSelected = 3;
            SetPref_CurrentSelectedSpeed();
            SetInitial_Speed();
        }
        else
        {
            itemToBuy = CAT_SPEED_ITEM_3;
            currentScene = TOP_SPEED_OPTIONS;
            SetBuyPrompt(16000);

        }

    }

//*****************************************************************************************
    public void Clicked_Texture_0 ()
    {
        // Slot 0 follows the same pattern as Clicked_Speed_0: it selects only when unlocked and
        // never opens the prompt.
        if(texture_TotalUnlocked[0] == 1)
        {
            texture_CurrentSelected = 0;
            SetPref_CurrentSelectedTexture();
        }

        SetInitial_Texture();
    }
    /// <summary>
    /// Texture prices rise by slot: 1000, 6000 and 10000 coins for slots 1, 2 and 3.
    /// </summary>
    public void Clicked_Texture_1 ()
    {
        if(texture_TotalUnlocked[1] == 1)
        {
            texture_CurrentSelected = 1;SetPref_CurrentSelectedTexture();
            SetInitial_Texture();
        }
        else if(texture_TotalUnlocked[1] == 0)
        {
            itemToBuy = CAT_TEXTURE_ITEM_1;
            currentScene =TEXTURE_OPTIONS;
            SetBuyPrompt(1000);
        }

    }

     /// <summary>
     /// Selecting an unlocked texture redraws the panel, and the redraw applies the new body
     /// texture to the car at once.
     /// </summary>
     public void Clicked_Texture_2 ()
    {
        if(texture_TotalUnlocked[2] == 1)
        {
            texture_CurrentSelected = 2; 
            SetPref_CurrentSelectedTexture();
            SetInitial_Texture();
        }
        else
        {
            itemToBuy = CAT_TEXTURE_ITEM_2;
            currentScene =TEXTURE_OPTIONS;
            SetBuyPrompt(6000);

        }

    }

     public void Clicked_Texture_3 ()
    {
        if(texture_TotalUnlocked[3] == 1)
        {
            texture_CurrentSelected = 3; 
            SetPref_CurrentSelectedTexture();
            SetInitial_Texture();
        }
        else
        {
            itemToBuy = CAT_TEXTURE_ITEM_3;
            currentScene =TEXTURE_OPTIONS;
            SetBuyPrompt(10000);
        }

    }

 //*****************************************************************************************
     public void Clicked_Steer_0 ()
    {
        if(steer_TotalUnlocked[0] == 1)
        {
            steer_CurrentSelected = 0;
            SetPref_CurrentSelectedSteer();
        }

        SetInitial_Steer();
    }
    /// <summary>
    /// Steer prices rise by slot: 2000, 6000 and 15000 coins for slots 1, 2 and 3.
    /// </summary>
    public void Clicked_Steer_1 ()
    {
        if(steer_TotalUnlocked[1] == 1)
        {
            steer_CurrentSelected = 1;SetPref_CurrentSelectedSteer();
            SetInitial_Steer();
        }
        else if(steer_TotalUnlocked[1] == 0)
        {
            itemToBuy = CAT_STEER_ITEM_1;
            currentScene = STEER_OPTIONS;
            SetBuyPrompt(2000);
        }

    }

     /// <summary>
     /// Selecting an unlocked steer slot saves the index, and the redraw mirrors it under
     /// "currentBoostValue".
     /// </summary>
     public void Clicked_Steer_2 ()
    {
        if(steer_TotalUnlocked[2] == 1)
        {
            steer_CurrentSelected = 2; 
            SetPref_CurrentSelectedSteer();
            SetInitial_Steer();
        }
        else
        {
            itemToBuy = CAT_STEER_ITEM_2;
            currentScene = STEER_OPTIONS;
            SetBuyPrompt(6000);

        }

    }

     public void Clicked_Steer_3 ()
    {
        if(steer_TotalUnlocked[3] == 1)
        {
            steer_CurrentSelected = 3; 
            SetPref_CurrentSelectedSteer();
            SetInitial_Steer();
        }
        else
        {
            itemToBuy = CAT_STEER_ITEM_3;
            currentScene = STEER_OPTIONS;
            SetBuyPrompt(15000);
        }

    }

 //*****************************************************************************************

      public void Clicked_Repair_0 ()
    {
        // A repair selection is saved only under its own key, because SetInitial_Repair writes no
        // mirrored key.
        if(repair_TotalUnlocked[0] == 1)
        {
            repair_CurrentSelected = 0; 
            SetPref_CurrentSelectedRepair();
        }

        SetInitial_Repair();
    }

    /// <summary>
    /// Slot 1 opens the prompt only when the flag is exactly 0, while slots 2 and 3 treat any other
    /// value as locked.
    /// </summary>
    public void Clicked_Repair_1 ()
    {
        if(repair_TotalUnlocked[1] == 1)
        {
            repair_CurrentSelected = 1; 
            SetPref_CurrentSelectedRepair();
            SetInitial_Repair();
        }
        else if(repair_TotalUnlocked[1] == 0)
        {
            itemToBuy = CAT_REPAIR_ITEM_1;
            currentScene = REPAIR_OPTIONS;
            // All three paid repair slots cost 200.
            SetBuyPrompt(200);
        }

    }

     public void Clicked_Repair_2 ()
    {
        if(repair_TotalUnlocked[2] == 1)
        {
            repair_CurrentSelected = 2; 
            SetPref_CurrentSelectedRepair();
            SetInitial_Repair();
        }
        else
        {
            itemToBuy = CAT_REPAIR_ITEM_2;
            currentScene = REPAIR_OPTIONS;
            SetBuyPrompt(200);

        }

    }

     public void Clicked_Repair_3 ()
    {
        if(repair_TotalUnlocked[3] == 1)
        {
            repair_CurrentSelected = 3; 
            SetPref_CurrentSelectedRepair();
            SetInitial_Repair();
        }
        else
        {
            itemToBuy = CAT_REPAIR_ITEM_3;
            currentScene = REPAIR_OPTIONS;
            SetBuyPrompt(200);

        }

    }
 //*****************************************************************************************

    public void Clicked_Tyre_0 ()
    {
        if(tyre_TotalUnlocked[0] == 1)
        {
            tyre_CurrentSelected = 0;
            SetPref_CurrentSelectedTyre();
        }

        SetInitial_Tyre();
    }

    /// <summary>
    /// Tyre prices rise by slot: 1000, 3000 and 5000 coins for slots 1, 2 and 3.
    /// </summary>
    public void Clicked_Tyre_1 ()
    {
        if(tyre_TotalUnlocked[1] == 1)
        {
            tyre_CurrentSelected = 1; 
            SetPref_CurrentSelectedTyre();
            SetInitial_Tyre();
        }
        else if(tyre_TotalUnlocked[1] == 0)
        {
            itemToBuy = CAT_TYRE_ITEM_1;
            currentScene = TYRE_OPTIONS;
            SetBuyPrompt(1000);
        }

    }

     /// <summary>
     /// Selecting an unlocked tyre redraws the panel, and the redraw loads the matching texture
     /// onto the rear wheel.
     /// </summary>
     public void Clicked_Tyre_2 ()
    {
        if(tyre_TotalUnlocked[2] == 1)
        {
            tyre_CurrentSelected = 2; 
            SetPref_CurrentSelectedTyre();
            SetInitial_Tyre();
        }
        else
        {
            itemToBuy = CAT_TYRE_ITEM_2;
            currentScene = TYRE_OPTIONS;
            SetBuyPrompt(3000);
        }

    }

     public void Clicked_Tyre_3 ()
    {
        if(tyre_TotalUnlocked[3] == 1)
        {
            tyre_CurrentSelected = 3; 
            SetPref_CurrentSelectedTyre();
            SetInitial_Tyre();
        }
        else
        {
            itemToBuy = CAT_TYRE_ITEM_3;
            currentScene = TYRE_OPTIONS;
            SetBuyPrompt(5000);
        }

    }
//*****************************************************************************************

    public void Clicked_Exit ()
    {
        // Sets the static SoundHandler.isButtonClick flag before loading gameScene. Unsaved state
        // does not matter here, because purchases and selections were stored as they happened.
        SoundHandler.isButtonClick = true;
        Application.LoadLevel("gameScene");
    }

    /// <summary>
    /// Loads gameScene like Clicked_Exit does, but without setting the SoundHandler flag.
    /// </summary>
    void LaunchGameScene()
    {
        Application.LoadLevel("gameScene");

    }

 //*****************************************************************************************

    public void Clicked_Ok_TopSpeed ()
    {

        // currentScene is reset before Activate so that the main screen buttons are switched back
        // on, then the panel animates out.
        currentScene = MAIN_SCREEN;
        Activate();
        Options_TopSpeed.animation.Play("Options_Out");
    }

    /// <summary>
    /// Same steps as Clicked_Ok_TopSpeed for the texture panel. Only the main screen's colliders
    /// are switched, and the texture option buttons keep their current collider state as the panel
    /// slides out.
    /// </summary>
    public void Clicked_Ok_Texture ()
    {
        currentScene = MAIN_SCREEN;
        Activate();
        Options_Textures.animation.Play("Options_Out");
    }

    /// <summary>
    /// Same steps as Clicked_Ok_TopSpeed for the steer panel.
    /// </summary>
    public void Clicked_Ok_Steer ()
    {
        currentScene = MAIN_SCREEN;
        Activate();
        Options_Steer.animation.Play("Options_Out");
    }

    public void Clicked_Ok_Repair ()
    {
        currentScene = MAIN_SCREEN;
        Activate();
        Options_Repair.animation.Play("Options_Out");
    }

    public void Clicked_Ok_Tyre ()
    {
        currentScene = MAIN_SCREEN;
        Activate();
        Options_Tyre.animation.Play("Options_Out");
    }
 //*****************************************************************************************

    public void Clicked_Buy()
    {
        // The saved total is read on every click, so coins gained or spent in other scenes, such
        // as StoreScene, are counted.
        inAccount = PlayerPrefs.GetInt("Total_Coins");
     
     
        // The purchase goes through only when the saved coin total covers currentCost, which is
        // the price last passed to SetBuyPrompt. When coins are short, nothing changes and the
        // prompt stays open, so Cancel or More Coins is the way out.
        if(inAccount >= currentCost)
        {
            // Coins are deducted and saved before the item is unlocked. If itemToBuy matches no
            // case, the coins are still spent and the prompt stays open.
            inAccount -= currentCost;
            // The new balance is stored right away. For example, 5000 coins minus a 3000 price
            // saves 2000.
            PlayerPrefs.SetInt("Total_Coins", inAccount);
            // itemToBuy maps one to one onto a category and slot. Codes 1-4 are speed, 5-8
            // texture, 9-12 steer, 13-16 repair and 17-20 tyre, and the slot is (code - 1) % 4;
            // for example, 14 becomes repair slot 1.
            switch (itemToBuy)
            {

                // Each Buy method unlocks its slot, saves, redraws, and then calls HideBuyPrompt,
                // which switches back on the panel named by currentScene.
                case CAT_SPEED_ITEM_0:
                    BuySpeed(0);
                    break;
                case CAT_SPEED_ITEM_1:
                    BuySpeed(1);
                    break;
                case CAT_SPEED_ITEM_2:
                    BuySpeed(2);
                    break;
                case CAT_SPEED_ITEM_3:
                    BuySpeed(3);
                    break;
                case CAT_TEXTURE_ITEM_0:
                    BuyTexture(0);
                    break;
                case CAT_TEXTURE_ITEM_1:
                    BuyTexture(1);
                    break;
                case CAT_TEXTURE_ITEM_2:
                    BuyTexture(2);
                    break;
                case CAT_TEXTURE_ITEM_3:
                    BuyTexture(3);
                    break;
                case CAT_STEER_ITEM_0:
                    BuySteer(0);
                    break;
                case CAT_STEER_ITEM_1:
                    BuySteer(1);
                    break;
                case CAT_STEER_ITEM_2:
                    BuySteer(2);
                    break;
                case CAT_STEER_ITEM_3:
                    BuySteer(3);
                    break;
                case CAT_REPAIR_ITEM_0:
                    BuyRepair(0);
                    break;
                case CAT_REPAIR_ITEM_1:
                    BuyRepair(1);
                    break;
                case CAT_REPAIR_ITEM_2:
                    BuyRepair(2);
                    break;
                case CAT_REPAIR_ITEM_3:
                    BuyRepair(3);
                    break;
                case CAT_TYRE_ITEM_0:
                    BuyTyre(0);
                    break;
                case CAT_TYRE_ITEM_1:
                    BuyTyre(1);
                    break;
                case CAT_TYRE_ITEM_2:
                    BuyTyre(2);
                    break;
                case CAT_TYRE_ITEM_3:
                    BuyTyre(3);
                    break;
            }
        
        }


    }

    /// <summary>
    /// Leaves the scene with the prompt still open. itemToBuy is lost when the scene unloads, so
    /// the purchase must be started again after returning.
    /// </summary>
    public void Clicked_MoreCoins()
    {
        Application.LoadLevel("StoreScene");
    }
    /// <summary>
    /// Closes the prompt and switches the panel behind it back on. Coins, unlocks and itemToBuy are
    /// left as they were.
    /// </summary>
    public void Clicked_Cancel()
    {
        HideBuyPrompt();
    }
#endregion

    #region ACTIVATE AND DEACTIVATE

    /// <summary>
    /// Switches off the exit button and the five category handles, so clicks reach only the panel
    /// or prompt in front. A missing path makes Find return null, and the collider access then
    /// throws.
    /// </summary>
    void Deactivate_MainScreen ()
    {
        GameObject.Find("UI Root/Background/Button_Exit").transform.collider.enabled  = false;
        GameObject.Find("UI Root/Background/Button_HandleRepair").transform.collider.enabled  = false;
        GameObject.Find("UI Root/Background/Button_HandleSteer").transform.collider.enabled  = false;
        GameObject.Find("UI Root/Background/Button_HandleTexture").transform.collider.enabled  = false;
        GameObject.Find("UI Root/Background/Button_HandleTopSpeed").transform.collider.enabled  = false;
        GameObject.Find("UI Root/Background/Button_HandleTyre").transform.collider.enabled  = false;

    }

     /// <summary>
     /// The exact reverse of Deactivate_MainScreen. The two button lists must stay in step, or a
     /// button stays disabled after a panel closes.
     /// </summary>
     void Activate_MainScreen ()
    {
        GameObject.Find("UI Root/Background/Button_Exit").transform.collider.enabled  = true;
        GameObject.Find("UI Root/Background/Button_HandleRepair").transform.collider.enabled  = true;
        GameObject.Find("UI Root/Background/Button_HandleSteer").transform.collider.enabled  = true;
        GameObject.Find("UI Root/Background/Button_HandleTexture").transform.collider.enabled  = true;
        GameObject.Find("UI Root/Background/Button_HandleTopSpeed").transform.collider.enabled  = true;
        GameObject.Find("UI Root/Background/Button_HandleTyre").transform.collider.enabled  = true;
    }

    void Deactivate_TopSpeed ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_TopSpeed").transform;

        // Option panels are assumed to have exactly the children Button_Option_1 to
        // Button_Option_4. A missing child makes FindChild return null and this throws.
        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = false;
        }

    }

     /// <summary>
     /// Switches the four speed option buttons back on. It is reached through Activate when
     /// HideBuyPrompt closes a prompt that was opened over this panel.
     /// </summary>
     void Activate_TopSpeed ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_TopSpeed").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = true;
        }

    }

    /// <summary>
    /// Same as Deactivate_TopSpeed, for the texture panel's four option buttons.
    /// </summary>
    void Deactivate_Texture ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Textures").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = false;
        }

    }

     /// <summary>
     /// Same as Activate_TopSpeed, for the texture panel.
     /// </summary>
     void Activate_Texture ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Textures").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = true;
        }

    }
    /// <summary>
    /// Same as Deactivate_TopSpeed, for the steer panel's four option buttons.
    /// </summary>
    void Deactivate_Steer ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Steer").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = false;
        }

    }

     void Activate_Steer ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Steer").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = true;
        }

    }
    /// <summary>
    /// Same as Deactivate_TopSpeed, for the repair panel's four option buttons.
    /// </summary>
    void Deactivate_Repair ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Repair").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = false;
        }

    }

     void Activate_Repair ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Repair").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = true;
        }

    }
    /// <summary>
    /// Same as Deactivate_TopSpeed, for the tyre panel's four option buttons.
    /// </summary>
    void Deactivate_Tyre ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Tyre").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = false;
        }

    }

     void Activate_Tyre ()
    {
        Transform rootReference = GameObject.Find("UI Root/Options_Tyre").transform;

        for (int i = 0; i < 4; i++)
        {

            rootReference.FindChild("Button_Option_" + (i+1) ).transform.collider.enabled  = true;
        }

    }

#endregion

    #region SET PREFABS
    /// <summary>
    /// Each SetPrefab writes one key, so a purchase or selection is saved straight away without
    /// rewriting the other categories.
    /// </summary>
    void SetPref_Speed()
    {
        PlayerPrefsX.SetIntArray("speed_TotalUnlocked", speed_TotalUnlocked);
    }
    void SetPref_Texture()
    {
        PlayerPrefsX.SetIntArray("texture_TotalUnlocked", texture_TotalUnlocked);
    }
    void SetPref_Steer()
    {
        PlayerPrefsX.SetIntArray("steer_TotalUnlocked", steer_TotalUnlocked);
    }
    void SetPref_Repair()
    {
        PlayerPrefsX.SetIntArray("repair_TotalUnlocked", repair_TotalUnlocked);
    }
    void SetPref_Tyre()
    {
        PlayerPrefsX.SetIntArray("tyre_TotalUnlocked", tyre_TotalUnlocked);
    }
	
    /// <summary>
    /// Saves only the selection index. The mirrored keys such as "currentSpeed" are written by the
    /// SetInitial_ method that each click handler calls right after this.
    /// </summary>
    void SetPref_CurrentSelectedSpeed()
    {
        PlayerPrefs.SetInt("speed_CurrentSelected", speed_CurrentSelected);
    }
    void SetPref_CurrentSelectedTexture()
    {
        PlayerPrefs.SetInt("texture_CurrentSelected", texture_CurrentSelected);
    }
    void SetPref_CurrentSelectedSteer()
    {
        // Stored under "steer_CurrentSelected". SetInitial_Steer then mirrors the same index under
        // "currentBoostValue".
        PlayerPrefs.SetInt("steer_CurrentSelected", steer_CurrentSelected);
    }
    void SetPref_CurrentSelectedRepair()
    {
        // Besides SetPrefs, this is the only place the repair selection is written, since repair
        // has no mirrored key.
        PlayerPrefs.SetInt("repair_CurrentSelected", repair_CurrentSelected);
    }
    void SetPref_CurrentSelectedTyre()
    {
        PlayerPrefs.SetInt("tyre_CurrentSelected", tyre_CurrentSelected);
    }
    #endregion
}
