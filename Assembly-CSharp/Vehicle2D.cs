/*
 * Runs a physics vehicle and the game session around it in a Unity scene. Start finds the UI
 * objects, reads saved upgrade choices from PlayerPrefs, skins the terrain for the static gameMode
 * and applies a speed tier. FixedUpdate pushes the shared static torque to every wheel each
 * physics step. Update checks for flipping or low health, moves the camera and back blocker, turns
 * distance into score and drains the boost meter. The static gamestate (PLAY, OVER, PAUSE) links
 * everything: Update derives Time.timeScale from it, UI callbacks and the carBlast then gameOver
 * coroutines move it between values, and speed or boost changes reach the rigidbodies only through
 * ApplyLimitations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Vehicle2D : MonoBehaviour {
	
	/// <summary>
	/// Page numbers for the six-step tutorial. Clicked_Next and Clicked_Back move currentTutScene
	/// between them, and switchTut shows the page whose number matches.
	/// </summary>
	private const int tutScene_1 = 1;
	private const int tutScene_2 = 2;
	private const int tutScene_3 = 3;
	private const int tutScene_4 = 4;
	private const int tutScene_5 = 5;
	private const int tutScene_6 = 6;

	/// <summary>
	/// One texture per terrain set. Start fills index 0 to 3 and indexes each array with gameMode
	/// minus one.
	/// </summary>
	public static Texture[] bg_Array;
	public static Texture[] rock_Array;
	public static Texture[] grass_Array;
	public static Texture[] tree1_Array;
	public static Texture[] tree2_Array;

	/// <summary>
	/// Read only in Start: values 1 to 4 pick texture index 0 to 3, and any other value leaves the
	/// materials and particles as they were.
	/// </summary>
	public static int gameMode;//1 , 2 ,3 , 4 

	public Transform COM;
	private Rigidbody _physics;
	public Camera playerCamera;
	/// <summary>
	/// Scale for the body torque that SetTilt adds, multiplied by the caller's power.
	/// </summary>
	public float tiltPower;
	//Maximum torgue
	private float torque;
	//	wheels rotation speed in revolutions
	private float maxWheelsRotationSpeed = 30f;
	//	maximum angular velocity of vehicle. in radians
	private float maxAngularVelocity = 2f;
	
	//	Current engine torgue
	public static float _currentTorgue;
	//	Current vehicle horizontal speed
	public static float _speed;
	
	/// <summary>
	/// Filled on first read of parts and reused after that.
	/// </summary>
	protected Vehicle2DParts _parts;
	/// <summary>
	/// After Start, holds only the non-kinematic rigidbodies on this object and its children.
	/// </summary>
	protected Rigidbody[] rigidbodys;
	/// <summary>
	/// Filled on first read of serviceTransfrom, which also creates the child when it is missing.
	/// </summary>
	private Transform _serviceTransfrom;
	
	#region External Properties
	//	class with model stats
	private Vehicle2DModelStats _modelStats;
	
	public GameObject obj_Heart;
	public GameObject obj_Coins;
	public GameObject panel_score;
	public GameObject backBlocker;
	public GameObject obj_lbl_BoostCoins; 
	public GameObject obj_gameOverPage;	
	public GameObject obj_replayPage; 
	public GameObject obj_btn_boost;
	public GameObject obj_BoostMeter;
	public GameObject obj_test;
	public GameObject obj_btn_pause;
	public GameObject obj_Lbl_boost;
	/// <summary>
	/// Update ends the run when its fillAmount falls below 0.1; Start, saveYes and AfterBuy set it
	/// back to 1.
	/// </summary>
	public static GameObject obj_healthBar;
	public static GameObject obj_BuyHeartPrompt;
	public  static  GameObject obj_BuyBoostPage;
	
	private UILabel label_Test;
	private UILabel lbl_BoostCoins;
	private UILabel label_Heart;
	private UILabel label_coins;

	/// <summary>
	/// While true, Update takes boostValue off the boost meter each frame. Set by boostUp, cleared
	/// by boostOff.
	/// </summary>
	public static bool isBoost;
	/// <summary>
	/// Set when a stored charge is loaded into the meter. Update calls boostOff once the meter
	/// reads exactly 0 while this is set.
	/// </summary>
	public static bool isBoostUp;
	
	//game state PLAY , OVER , PAUSE 
	public static int gamestate;
	/// <summary>
	/// Values that gamestate takes. Update sets Time.timeScale to 1 in PLAY and 0 in PAUSE, and
	/// leaves it unchanged in OVER.
	/// </summary>
	public static int PLAY = 1;
	public static int OVER = 2;
	public static int PAUSE = 3; 

	/// <summary>
	/// Max_Torque copies the tier torque set by Car_Speed_N; boostUp raises torque without touching
	/// it.
	/// </summary>
	public static float Max_Speed;
	public static float Max_Torque;
	/// <summary>
	/// Drain per rendered frame, not per second. A full meter lasts about 167 frames at 0.006 and
	/// about 500 frames at 0.002.
	/// </summary>
	public static float boostValue;

	/// <summary>
	/// Grows only on frames where Update pushes the back blocker forward, so ground already covered
	/// adds nothing.
	/// </summary>
	public float distance;
	/// <summary>
	/// Whole-unit copy of distance, rewritten every Update and compared with the stored best in
	/// gameOver.
	/// </summary>
	public static int score;
	/// <summary>
	/// Best score read back from PlayerPrefs in gameOver.
	/// </summary>
	int old_score;

	public GameObject Obj_TutorailPage;
	public GameObject smokeTrail1;
	public GameObject smokeTrail2;
	public GameObject Big_foot_FwdWheel;
	public GameObject Big_foot_BackWheel;
	public GameObject Big_foot_Graphics;
	public GameObject Snow_Particle;
	public GameObject Mars_Particle;
	/// <summary>
	/// Grip value that Car_Speed_N and boostUp copy to every wheel's tenacity.
	/// </summary>
	public static float wheelTenacity;

	private Material obj_bgMaterial;
	private Material obj_rockMaterial;
	private Material obj_grassMaterial;
	private Material obj_stoneMaterial;
	private Material obj_Tree1Material;
	private Material obj_Tree2Material;
	private Material snow;
	private Material mars;

	/// <summary>
	/// Shows the stored boost count; Start, buyBoost and AfterBuy update it whenever that count
	/// changes.
	/// </summary>
	public static UILabel totalBoost_Label;
	public bool isShowTutorial;
	public static int dieCounter;
	public static int stickyCounter;
	/// <summary>
	/// Latch that lets the death sequence start once per run. saveYes and AfterBuy clear it after a
	/// revive.
	/// </summary>
	private bool isgameOver;
	/// <summary>
	/// Pause-toggle count for pauseGame: 1 means paused, and the press that brings it to 2 resumes
	/// play and resets it to 0.
	/// </summary>
	public int counter;
	private bool is_login;
	/// <summary>
	/// Current tutorial page, 1 to 6.
	/// </summary>
	private int currentTutScene;

	public GameObject tutParent;
	public GameObject tut_1;
	public GameObject tut_2;
	public GameObject tut_3;
	public GameObject tut_4;
	public GameObject tut_5;
	public GameObject tut_6;
	public GameObject buttonNxt;
	public GameObject buttonBack;
	
	#endregion
	
	#region Unity Methods

	/// <summary>
	/// Only raises a static flag of Controller_StaticValues; everything else is set up in Start.
	/// </summary>
	public virtual void Awake () 
	{		
		Controller_StaticValues.showAd = true;

	}

	/// <summary>
	/// Order matters here: the UI objects are found before any label or meter is written.
	/// Car_Speed_N needs the wheels in Vehicle2DParts and the COM transform, because it ends in
	/// ApplyLimitations.
	/// </summary>
	public virtual void Start () 
	{		
		// GameObject.Find returns null when nothing matches the path, and reading transform from
		// it then throws, so this hierarchy has to exist in the scene.
		totalBoost_Label = GameObject.Find ("UI Root/GamePlay/Label").transform.GetComponent<UILabel>();

		//Finds........
		obj_gameOverPage = GameObject.Find("gameOverPage");
		obj_replayPage = GameObject.Find ("replayPage");
		obj_BuyBoostPage = GameObject.Find("BuyBoostPrompt");
		obj_BuyHeartPrompt = GameObject.Find("BuyHeartPrompt");
		obj_btn_boost = GameObject.Find("btn_boost");
		obj_healthBar = GameObject.Find("HealthMeter");
		obj_BoostMeter = GameObject.Find ("BoostMeter");
		obj_btn_pause = GameObject.Find ("btn_Pause");
		panel_score = GameObject.Find ("Panel - SubmitBoard");
		
		obj_Heart = GameObject.Find("lbl_heart");
		label_Heart = obj_Heart.GetComponent<UILabel>();
		
		obj_Coins = GameObject.Find("lbl_coins");
		label_coins = obj_Coins.GetComponent<UILabel>();
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first run shows 0 boosts.
		totalBoost_Label.text = PlayerPrefs.GetInt("totalBoost").ToString();
		
		//Background.....
		obj_bgMaterial = Resources.Load ("Materials/Backgrounds", typeof(Material)) as Material;
		//Rock.....
		obj_rockMaterial = Resources.Load ("Materials/Rocks", typeof(Material)) as Material;
		//Grass.....
		obj_grassMaterial = Resources.Load ("Materials/Grass", typeof(Material)) as Material;
		//Tree1.....
		obj_Tree1Material = Resources.Load ("Materials/Tree 1", typeof(Material)) as Material;
		//Tree2.....
		obj_Tree2Material = Resources.Load ("Materials/Tree 2", typeof(Material)) as Material;
		
		//Particles.....
		Snow_Particle = GameObject.Find("Particle_Snow");
		Mars_Particle =GameObject.Find("Particle_Mars");
		
		//Graphiss.....
		Big_foot_Graphics = GameObject.Find("Graphics");
		Big_foot_FwdWheel = GameObject.Find("Forward Wheel");
		Big_foot_BackWheel = GameObject.Find("Back Wheel");
		
		obj_test = GameObject.Find("lbl_test");
		label_Test = obj_test.GetComponent<UILabel>();
		
		obj_lbl_BoostCoins = GameObject.Find("label_BoostCoins");
		lbl_BoostCoins = obj_lbl_BoostCoins.GetComponent<UILabel>();

		// Writes the current coin and heart counts back unchanged; when the keys are missing this
		// stores them as 0.
		PlayerPrefs.SetInt ("Total_Coins",PlayerPrefs.GetInt("Total_Coins"));
		PlayerPrefs.SetInt("Total_Hearts",PlayerPrefs.GetInt("Total_Hearts"));
		
		label_coins.text = ""+ PlayerPrefs.GetInt("Total_Coins");
		label_Heart.text = ""+PlayerPrefs.GetInt("Total_Hearts");
		
		//carBodyTextureSelection
		
		int carBodyTexture = PlayerPrefs.GetInt ("currentTexture") ;
		// The resource name uses the saved index plus one, so a saved 0 loads carBody_Mode1.
		// Resources.Load returns null when no such asset exists.
		Texture carBody_tex = Resources.Load ("images/carBody_Mode" + (carBodyTexture + 1)) as Texture;
		// sharedMaterial edits the material asset itself, so every renderer that shares it changes
		// too.
		GameObject.Find ("BigFoot/Graphics/body/bug").transform.renderer.sharedMaterial.SetTexture ("_MainTex",carBody_tex);
		
		int carTyreTexture = PlayerPrefs.GetInt ("currentTire") ;
		Texture carTyre_tex = Resources.Load ("images/carTyres_Mode" + (carTyreTexture + 1)) as Texture;
		GameObject.Find ("BigFoot/Back Wheel_Suspension/Back Wheel/wh1").transform.renderer.sharedMaterial.SetTexture ("_MainTex",carTyre_tex);
		
		//Boost Value					
		int currentBoost = PlayerPrefs.GetInt ("currentBoostValue");
		// A higher upgrade level drains the meter more slowly. A saved value outside 0 to 3 keeps
		// whatever boostValue already holds; being static, it keeps its value from an earlier
		// scene load and starts at 0.
		if (currentBoost == 0) {
			boostValue = 0.006f;
		} else if (currentBoost == 1) {
			boostValue = 0.005f;
		} else if (currentBoost == 2) {
			boostValue = 0.004f;
		} else if (currentBoost == 3) {
			boostValue = 0.002f;
		}
		
		//Car Speed
		int currentSpeed = PlayerPrefs.GetInt ("currentSpeed") ;
		// Applies the saved speed tier. A value outside 0 to 3 applies none, so torque keeps its
		// field default of 0 and SetTorque then gives no drive.
		if (currentSpeed == 0) {
			Car_Speed_0 ();
		} else if (currentSpeed == 1) {
			Car_Speed_1 ();
		} else if (currentSpeed == 2) {
			Car_Speed_2 ();
		} else if (currentSpeed == 3) {
			Car_Speed_3 ();
		}
		
		//inActive against GameOver & BuyBoosterPage......
		NGUITools.SetActive(obj_gameOverPage,false);
		// Start with every overlay closed; the Escape handler, pauseGame, boostUp and buyBoost
		// read these active flags to decide whether they may act.
		NGUITools.SetActive(obj_BuyBoostPage,false);
		NGUITools.SetActive(obj_BuyHeartPrompt,false);
		NGUITools.SetActive(obj_replayPage,false);
		NGUITools.SetActive(panel_score,false);
		// The meter starts empty, so a charge has to be loaded through buyBoost or AfterBuy before
		// boostUp will run.
		obj_BoostMeter.GetComponent<UISprite>().fillAmount = 0;
		
		
		
		//Game Modes.......
		bg_Array = new Texture[4];
		rock_Array = new Texture[4];
		grass_Array = new Texture[4];
		tree1_Array = new Texture[4];
		tree2_Array = new Texture[4];

		
		//Background........
		bg_Array[0] = Resources.Load("images/hil_green") as Texture2D;
		bg_Array[1] = Resources.Load("images/hil_desert") as Texture2D;
		bg_Array[2] = Resources.Load("images/Hil_ice") as Texture2D;
		bg_Array[3] = Resources.Load("images/HI_mars") as Texture2D;
		
		//Rock......
		rock_Array[0] = Resources.Load("images/rock_forest") as Texture2D;
		rock_Array[1] = Resources.Load("images/rock_desert") as Texture2D;
		rock_Array[2] = Resources.Load("images/rock_ice") as Texture2D;
		rock_Array[3] = Resources.Load("images/rock_mars") as Texture2D;
		
		//Grass......
		grass_Array[0] = Resources.Load("images/grass_forest") as Texture2D;
		grass_Array[1] = Resources.Load("images/grass_desert") as Texture2D;
		grass_Array[2] = Resources.Load("images/grass_ice") as Texture2D;
		grass_Array[3] = Resources.Load("images/grass_mars") as Texture2D;
		
		//Tree1......
		tree1_Array[0] = Resources.Load("images/tree1_forest") as Texture2D;
		tree1_Array[1] = Resources.Load("images/tree1_desert") as Texture2D;
		tree1_Array[2] = Resources.Load("images/tree1_ice") as Texture2D;
		tree1_Array[3] = Resources.Load("images/tree1_mars") as Texture2D;

		
		//Tree2......
		tree2_Array[0] = Resources.Load("images/tree2_forest") as Texture2D;
		tree2_Array[1] = Resources.Load("images/tree2_desert") as Texture2D;
		tree2_Array[2] = Resources.Load("images/tree2_ice") as Texture2D;
		tree2_Array[3] = Resources.Load("images/tree2_mars") as Texture2D;

		//Apply textures of selected game mode
		if (gameMode == 1) {
			// Each mode uses array index gameMode minus one. Modes 3 and 4 also switch on and set
			// up their own particle system, and the other particle system is switched off.
			obj_bgMaterial.SetTexture("_MainTex", bg_Array[0]);
			obj_rockMaterial.SetTexture("_MainTex", rock_Array[0]);
			obj_grassMaterial.SetTexture("_MainTex", grass_Array[0]);
			obj_Tree1Material.SetTexture("_MainTex", tree1_Array[0]);
			obj_Tree2Material.SetTexture("_MainTex", tree2_Array[0]);
			Snow_Particle.SetActive(false);
			Mars_Particle.SetActive(false);
		} else if (gameMode == 2) {
			obj_bgMaterial.SetTexture("_MainTex", bg_Array[1]);
			obj_rockMaterial.SetTexture("_MainTex", rock_Array[1]);
			obj_grassMaterial.SetTexture("_MainTex", grass_Array[1]);
			obj_Tree1Material.SetTexture("_MainTex", tree1_Array[1]);
			obj_Tree2Material.SetTexture("_MainTex", tree2_Array[1]);
			Snow_Particle.SetActive(false);
			Mars_Particle.SetActive(false);
		} else if (gameMode == 3) {
			obj_bgMaterial.SetTexture("_MainTex", bg_Array[2]);
			obj_rockMaterial.SetTexture("_MainTex", rock_Array[2]);
			obj_grassMaterial.SetTexture("_MainTex", grass_Array[2]);
			obj_Tree1Material.SetTexture("_MainTex", tree1_Array[2]);
			obj_Tree2Material.SetTexture("_MainTex", tree2_Array[2]);
			Snow_Particle.SetActive(true);
			Mars_Particle.SetActive(false);
			//RENDERING SNOW PARTICLES......
			snow = Resources.Load("Materials/snow", typeof(Material)) as Material;
			// The snow material is loaded only when mode 3 is chosen, and Mars likewise only in
			// mode 4.
			Snow_Particle.GetComponent<Renderer>().renderer.material = snow;
			Snow_Particle.GetComponent<ParticleSystemRenderer>().renderMode = ParticleSystemRenderMode.Billboard;
			// Gravity 2 pulls the snow down faster; Mars below uses 2.5.
			Snow_Particle.GetComponent<ParticleSystem>().gravityModifier= 2;
			Snow_Particle.GetComponent<ParticleSystem>().enableEmission = true;
			Snow_Particle.GetComponent<ParticleSystem>().startSize = 1.5f;
		} else if (gameMode == 4) {
			obj_bgMaterial.SetTexture("_MainTex", bg_Array[3]);
			obj_rockMaterial.SetTexture("_MainTex", rock_Array[3]);
			obj_grassMaterial.SetTexture("_MainTex", grass_Array[3]);
			obj_Tree1Material.SetTexture("_MainTex", tree1_Array[3]);
			obj_Tree2Material.SetTexture("_MainTex", tree2_Array[3]);
			Snow_Particle.SetActive(false);
			Mars_Particle.SetActive(true);
			//RENDERING MARS PARTICLES......
			mars = Resources.Load("Materials/mars", typeof(Material)) as Material;
			Mars_Particle.GetComponent<Renderer>().renderer.material = mars;
			Mars_Particle.GetComponent<ParticleSystemRenderer>().renderMode = ParticleSystemRenderMode.Billboard;
			Mars_Particle.GetComponent<ParticleSystem>().gravityModifier= 2.5f;
			Mars_Particle.GetComponent<ParticleSystem>().enableEmission = true;
			Mars_Particle.GetComponent<ParticleSystem>().startSize = 1.5f;
			
		}
		//ENDS.....	

		if (playerCamera == null)
		{
			// Falls back to the camera tagged MainCamera when none is assigned in the inspector.
			playerCamera = Camera.main;
		}
		// Perspective mode sorts transparent objects by their distance from the camera position
		// instead of by depth along its view axis.
		playerCamera.transparencySortMode = TransparencySortMode.Perspective;

		
		#region Variable Initialize

			// Play is the default; the tutorial check below may switch it to PAUSE.
			gamestate = PLAY;
		
		
				
			List<Rigidbody> rigidbodyChilds = new List<Rigidbody>();
			// GetComponentsInChildren also returns this object's own Rigidbody. The loop keeps
			// only bodies that physics moves, skipping kinematic ones.
			rigidbodys = GetComponentsInChildren<Rigidbody>();			
			foreach (Rigidbody rg in rigidbodys) 
			{
				if(!rg.isKinematic)
				{
					rigidbodyChilds.Add(rg);					
				}
			}
			
			rigidbodys = rigidbodyChilds.ToArray();
		
		

		#endregion
		
		
		NGUITools.SetActive (tutParent, false);
		
		// The tutorial shows only when the saved flag is exactly 1, and it is reset to 0 right
		// away so the tutorial appears once.
		Obj_TutorailPage = GameObject.Find("TutorialPage");
		// If it is first run than display tutorial
		if(PlayerPrefs.GetInt("showTut") == 1)
		{
			isShowTutorial = true;
			// Will not show again
			PlayerPrefs.SetInt("showTut", 0);
			
		}else {
			isShowTutorial = false;
		}
		
		currentTutScene = tutScene_1;

		
		// Runs even when the tutorial stays hidden, so the page and button states are already set
		// for page 1.
		switchTut ();
		if (isShowTutorial){
			// Update freezes time while this holds, until Clicked_Skip or Clicked_Play sets PLAY.
			gamestate = PAUSE;
			NGUITools.SetActive (tutParent, true);
			NGUITools.SetActive (tut_1, true);
			NGUITools.SetActive (tut_2, false);
			NGUITools.SetActive (tut_3, false);
			NGUITools.SetActive (tut_4, false);
			NGUITools.SetActive (tut_5, false);
			NGUITools.SetActive (tut_6, false);
			
		}
		
		//Health Bar
		obj_healthBar.GetComponent<UISprite>().fillAmount = 1f;
	}
	
	/// <summary>
	/// Torque goes to the wheels on every physics step whatever the game state; only the speed
	/// value depends on PLAY.
	/// </summary>
	public virtual void FixedUpdate () {
		//Apply Power
		foreach (Wheel2D w in parts.wheels) {
			w.SetTorgue (_currentTorgue);
		}
		
		//For Speed Meter....
		if (gamestate == PLAY) {
			// Outside PLAY, _speed keeps its last value.
			_speed = rigidbody.velocity.x;
		}
	}

	/// <summary>
	/// Checks run every frame in a fixed order: flip, camera, distance, death effects, boost drain,
	/// health, pause, score, Escape.
	/// </summary>
	private void Update () 
	{
		//DIE CONDITION BY FLIPING
		if (rigidbody.transform.eulerAngles.z > 157) {
			if (rigidbody.transform.eulerAngles.z < 225) {
				if (V2DInputController.IsGrounded) {
					if (!isgameOver)
					{
							// Only sets OVER; the death-effects block further down in this same
							// Update picks it up.
							gamestate = OVER;
					}
				}
			}
		}

		
		//Main Camera follows car.....
		if(gamestate == PLAY){
			// Restores normal time on each playing frame, undoing the 0 set while paused.
			Time.timeScale = 1f;
			// Camera stays 3 units ahead of and 1 unit above the car and keeps its own depth.
			playerCamera.transform.position = new Vector3(base.transform.position.x + 3, base.transform.position.y+1,
			                                              playerCamera.transform.position.z);

		}
		
		//Distance and BackBlocker Script.....
		
		if (rigidbody.velocity.x > 0)
		{
			// The blocker trails at most 12 units behind. Example: car at x 30, blocker at 17, gap
			// 13, so the blocker moves to 18 and distance grows by this frame's forward speed
			// times deltaTime.
			if ((base.transform.position.x - backBlocker.transform.position.x) > 12)
			{
				backBlocker.transform.position = new Vector3 (base.transform.position.x - 12, backBlocker.transform.position.y, backBlocker.transform.position.z);			
				distance += rigidbody.velocity.x * Time.deltaTime;
			}
		}

		// isgameOver lets this run once per run; without it, new smoke trails and coroutines would
		// start every frame while the state is OVER.
		if (gamestate == OVER && !isgameOver)
		{
			smokeTrail1 = Instantiate(Resources.Load("Prefabs/CFX_SmokeTrail"), base.transform.position, Quaternion.identity) as GameObject;
			smokeTrail2 = Instantiate(Resources.Load("Prefabs/CFX_SmokeTrail"), base.transform.position, Quaternion.identity) as GameObject;
			smokeTrail1.transform.parent = base.transform;
			smokeTrail2.transform.parent = base.transform;
			// Started by name, so StopCoroutine with the same name can end it.
			StartCoroutine ("carBlast");
			isgameOver = true;
		}
		
		if (isBoost)
		{
			// Takes the same fixed amount off each frame, so how long a boost lasts depends on
			// frame rate.
			obj_BoostMeter.GetComponent<UISprite>().fillAmount -= boostValue;
		}
		
		// isBoostUp is cleared first, so boostOff runs only once for each charge.
		if (obj_BoostMeter.GetComponent<UISprite>().fillAmount == 0 && isBoostUp)
		{
			isBoostUp = false;
			boostOff();
		}


		
		// Stopping the body keeps it from rolling on after death; the isgameOver check skips this
		// once the sequence has started.
		if (obj_healthBar.GetComponent<UISprite>().fillAmount < 0.1f && !isgameOver)
		{
			rigidbody.velocity = new Vector3 (0, 0, 0);		
			gamestate = OVER;
		}
		
		// for pause state....
		if (gamestate == PAUSE) {
			// A zero time scale also halts physics and the WaitForSeconds waits in carBlast and
			// gameOver.
			Time.timeScale = 0;
		}
		
		// Casting drops the fraction, so 12.9 units shows as 12.
		score = (int)distance;
		label_Test.text = "" + score;
		
		// Call Back/Escape button functionality
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			// Escape pauses and opens the replay page only when none of the other overlays is
			// open.
			if (!NGUITools.GetActive (obj_BuyBoostPage) && !NGUITools.GetActive (obj_gameOverPage)
			    && !NGUITools.GetActive (obj_BuyHeartPrompt) && !NGUITools.GetActive (panel_score)) {
				gamestate = PAUSE;
				NGUITools.SetActive (obj_replayPage, true);
			} 
		}
		
	}
	
	#endregion
	
	#region Public API

	/*
	 * Set vehicle engine torgue scaled by power
	 * */
	public void SetTorque(float power){

		// Scales the tier torque by the input. Example: power 1 in tier 2 gives 110, which
		// FixedUpdate hands to every wheel on its next step.
		_currentTorgue = power * torque;
	
	}

	/*
	 * Apply tilt torque to vehicle body
	 * */
	public void SetTilt(float power){
		
			// Vector3.back is (0, 0, -1), so positive power turns the body one way about z and
			// negative power the other; the rigidbody's maxAngularVelocity caps the spin.
			rigidbody.AddTorque(Vector3.back * tiltPower * power);
		
	
	}

	/// <summary>
	/// Locks every wheel; ReleaseWheels undoes it.
	/// </summary>
	public void StepOnBrake () {
		foreach (Wheel2D w in parts.wheels) {
			w.Lock ();
		}
	}

	public void ReleaseWheels(){
		foreach (Wheel2D w in parts.wheels) {
			w.Release ();
		}
	}
	#endregion
	
	#region Public Properties
	#region Physics properties
	/*
	 * Rigidbody of vehicle
	 */
	public Rigidbody physics {
		// Cached on first use.
		get {
			if (_physics == null){
				_physics = gameObject.GetComponent<Rigidbody>();
			}
			return _physics;
		}
	}
	/*
	 * Model stats of car
	 */
	public Vehicle2DModelStats modelStats {
		// Built once from this vehicle on first read.
		get {
			if (_modelStats == null){
				_modelStats = new Vehicle2DModelStats(this);
			}
			return _modelStats;
		}
	}
	/*
	 * Mass of vehicle
	 */
	public float mass {
		get {
			return physics.mass;
		}
		set {
			physics.mass = value;
		}
	}
	/*
	 * drag coefficient
	 */
	public float drag {
		get {
			return physics.drag;
		}
		set {
			physics.drag = value;
		}
	}

	/*
	 * Angular drag coefficient
	 */
	public float angularDrag {
		get {
			return physics.angularDrag;
		}
		set {
			physics.angularDrag = value;
		}
	}

	/// <summary>
	/// Only x and y of COM's local position count; the setter keeps COM's z. The rigidbody takes
	/// the new value only when ApplyLimitations next runs.
	/// </summary>
	public Vector2 centerOfMass {
		get {
			return new Vector2(COM.transform.localPosition.x, COM.transform.localPosition.y);
		}
		set {
			Vector3 tmp =  COM.transform.localPosition;
			tmp.y = value.y;
			tmp.x = value.x;
			COM.transform.localPosition = tmp;
		}
	}
	#endregion

	#region Service
	
	/*
	 * All vehicle parts
	 */
	public Vehicle2DParts parts {
		get {
			if (_parts == null){
				_parts = GetComponent<Vehicle2DParts>();
			}
			return _parts;
		}
	}

	/*
	 * Service parts of car
	 */
	public Transform serviceTransfrom {
		get {
			if (_serviceTransfrom == null){
				// Looks for a child named Service and creates one when none exists, parented here
				// at local origin and unit scale.
				_serviceTransfrom = transform.FindChild("Service");
				if (_serviceTransfrom == null) {
					_serviceTransfrom = new GameObject("Service").GetComponent<Transform>();
					_serviceTransfrom.parent = gameObject.transform;
					_serviceTransfrom.localScale = Vector3.one;
					_serviceTransfrom.localPosition = Vector3.zero;

				}

			}
			return _serviceTransfrom;
		}
	}

	/*
	 * State of service object component
	 */
	public bool serviceOjectRenderer {
		// The getter reports COM's renderer, while the setter toggles every renderer under the
		// service transform, that object included.
		get {			
			return COM.renderer.enabled;
		}
		set {
			Renderer[] renderers = serviceTransfrom.GetComponentsInChildren<Renderer>();
			foreach (Renderer rend in renderers) {
				rend.enabled = value;
			}
		}
	}
	#endregion
	#region Physics
	/*
	 * Torgue of vehicle engine
	 * */
	public float currentTorgue {
		// Backed by static fields, so every Vehicle2D instance reads the same values.
		get {
			return _currentTorgue;
		}
	}

	/*
	 * Horizontal speed of car
	 * */
	public float speed
	{
		get {
			return _speed;
		}
	}


	#endregion
	
	#endregion
	
	#region Helpers

	/*
	 * call after correction of all vehicle parameters
	 * */
	protected virtual void ApplyLimitations() {
		
		// Copies COM, the body spin limit and the wheel spin limit into the rigidbodies. Call it
		// after changing any of them, or they have no effect. Torque is not pushed here; it
		// changes only when SetTorque next runs.
		physics.centerOfMass = COM.localPosition;
		
		physics.maxAngularVelocity = maxAngularVelocity;
		
		foreach (Wheel2D w in parts.wheels) {
			
			w.physics.maxAngularVelocity = maxWheelsRotationSpeed;
		}
	}
	
	/// <summary>
	/// Does nothing while a buy, game-over, heart or replay overlay is open.
	/// </summary>
	public void pauseGame () {
		if (!NGUITools.GetActive(obj_BuyBoostPage) && !NGUITools.GetActive(obj_gameOverPage) && !NGUITools.GetActive(obj_BuyHeartPrompt) &&
			!NGUITools.GetActive(obj_replayPage)) 
		{
			// Example: from 0 a press gives 1 and pauses. If that happens outside PLAY, neither
			// branch runs and counter stays 1, so the next press gives 2 and resumes.
			counter = counter + 1;
			if (counter == 1 && gamestate == PLAY) 
			{
				gamestate = PAUSE;
				obj_btn_pause.GetComponent<UISprite>().spriteName = "hil_play_pause";
			} 
			else if (counter == 2) 
			{
				gamestate = PLAY;
				obj_btn_pause.GetComponent<UISprite>().spriteName = "hil_pause_play";
				counter = 0;
				
				
				// Labels are refreshed on resume, since purchases made while paused change the
				// stored totals.
				label_coins.text = "" + PlayerPrefs.GetInt("Total_Coins");
				label_Heart.text = "" + PlayerPrefs.GetInt("Total_Hearts");
			}
		}
	}
	
	//BoostUp Methoud......
	void boostUp () 
	{
		//BOOST
		if (isBoostUp && gamestate == PLAY && !NGUITools.GetActive(obj_BuyBoostPage) && !NGUITools.GetActive(obj_gameOverPage)
		    && !NGUITools.GetActive(obj_BuyHeartPrompt)) 
		{
			// Reached only when a charge is loaded, play is running and no buy or game-over
			// overlay is open. The light effect spawns at the boost_particle object's position and
			// is parented to the car so it moves along.
			SoundHandler.isboostClick = true;

			GameObject boost_Ptcl = GameObject.Find("boost_particle");
			obj_btn_boost.GetComponent<UISprite>().spriteName = "boost_select";
			GameObject Batman_Boost = Instantiate(Resources.Load("Prefabs/CFX_LightWall"), new Vector3(boost_Ptcl.transform.position.x, boost_Ptcl.transform.position.y, boost_Ptcl.transform.position.z), Quaternion.identity) as GameObject;
			Batman_Boost.transform.parent = base.transform;
			Batman_Boost.GetComponent<ParticleSystem>().startSize = 0.4f;


			isBoost = true;
			
			// Boost limits sit above the top tier: wheel spin 50 vs 40, body spin 12 vs 8, torque
			// 200 vs 150, grip 3 vs 1.6.
			maxWheelsRotationSpeed = 50f;
			maxAngularVelocity = 12f;
			torque = 200f;
			wheelTenacity = 3;
			
			foreach (Wheel2D w in parts.wheels) {
				w.tenacity = wheelTenacity;
			}
			
			// Pushes the new spin limits to the rigidbodies; the higher torque reaches the wheels
			// only on the next SetTorque call.
			ApplyLimitations();						
		}
		
	}
	
	/// <summary>
	/// Restores the saved speed tier with the same 0 to 3 mapping as Start; a value outside that
	/// range leaves the boosted limits in place.
	/// </summary>
	void boostOff () {
		obj_btn_boost.GetComponent<UISprite>().spriteName = "boost_unselect";
		
		isBoost = false;		
		
		int currentSpeed = PlayerPrefs.GetInt ("currentSpeed") ;
		if (currentSpeed == 0) {
			Car_Speed_0 ();
		} else if (currentSpeed == 1) {
			Car_Speed_1 ();
		} else if (currentSpeed == 2) {
			Car_Speed_2 ();
		} else if (currentSpeed == 3) {
			Car_Speed_3 ();
		}
		
	}
	
	/// <summary>
	/// Upright rotation and a lift of 0.5 on x and 1 on y put the car back into play where it
	/// stopped; the open overlays are closed.
	/// </summary>
	void continueGame () {
		gamestate = PLAY;
		obj_btn_pause.GetComponent<UISprite>().spriteName = "hil_pause_play";
		counter = 0;
		
		label_coins.text = "" + PlayerPrefs.GetInt("Total_Coins");
		label_Heart.text = "" + PlayerPrefs.GetInt("Total_Hearts");
		
		NGUITools.SetActive(obj_gameOverPage, false);
		rigidbody.transform.eulerAngles = new Vector3(0, 0, 0);
		rigidbody.transform.localPosition = new Vector3(rigidbody.transform.position.x + 0.5f, rigidbody.transform.position.y + 1, rigidbody.transform.position.z);
		if (NGUITools.GetActive(obj_BuyBoostPage))
		{
			NGUITools.SetActive(obj_BuyBoostPage, false);
		}
		if (NGUITools.GetActive(obj_replayPage))
		{
			NGUITools.SetActive(obj_replayPage, false);
		}
	}
	
	/// <summary>
	/// Resumes and closes the boost purchase page without loading a charge.
	/// </summary>
	void continueFromBuy () {
		gamestate = PLAY;
		NGUITools.SetActive(obj_BuyBoostPage, false);
	}
	
	/// <summary>
	/// Reloading runs Start again; the static fields keep their values across the load.
	/// </summary>
	void reStart () {
		Application.LoadLevel("gameScene");
	}
	
	/// <summary>
	/// A revive costs two hearts, so 3 hearts leave 1. It shows the car parts that carBlast hid,
	/// refills health and continues. isgameOver is cleared last, so the next death can start the
	/// sequence again.
	/// </summary>
	void saveYes () {	
		if (PlayerPrefs.GetInt("Total_Hearts") >= 2)
		{

			SoundHandler.isPlayButtonClick = true;

			gamestate = PLAY;
			Big_foot_Graphics.active= true;
			Big_foot_FwdWheel.active= true;
			Big_foot_BackWheel.active= true;

			Instantiate(Resources.Load("Prefabs/CFX_Firework"), base.transform.position, Quaternion.Euler(0, 0, 0));
			PlayerPrefs.SetInt("Total_Hearts", PlayerPrefs.GetInt("Total_Hearts")-2);
			obj_healthBar.GetComponent<UISprite>().fillAmount = 1f;
			NGUITools.SetActive(obj_gameOverPage, false);
			continueGame();
			isgameOver = false;
		}
		else 
		{
			// With fewer than two hearts the heart purchase prompt opens instead; AfterBuy
			// completes the revive once hearts are bought.
			NGUITools.SetActive(obj_gameOverPage, false);
			NGUITools.SetActive(obj_BuyHeartPrompt, true);
			StoreManagerScript.isOnceUpdateValue = true;
		}
	}
	
	/// <summary>
	/// Loads one stored charge into the meter. It does nothing while an overlay is open or play is
	/// not running, and does nothing when the meter is already full and charges remain.
	/// </summary>
	void buyBoost () {
		 int tmpboost = PlayerPrefs.GetInt ("totalBoost");
		if (!NGUITools.GetActive(obj_BuyBoostPage) && !NGUITools.GetActive(obj_gameOverPage)
		    && !NGUITools.GetActive(obj_BuyHeartPrompt) && gamestate == PLAY)
		
		{
			// Example: 3 stored and meter at 0.4 gives 2 stored, a full meter and isBoostUp set.
			// The boost itself starts only through boostUp.
			if (obj_BoostMeter.GetComponent<UISprite>().fillAmount <1 && tmpboost > 0) {
				tmpboost-- ;
			isBoostUp = true;
			obj_BoostMeter.GetComponent<UISprite>().fillAmount =1;
			totalBoost_Label.text = ""+ tmpboost;
			PlayerPrefs.SetInt ("totalBoost",tmpboost); 
		} else if (tmpboost <= 0) {
				// With none stored, play pauses, the pause button shows the paused sprite and the
				// purchase page opens.
				gamestate = PAUSE;
				obj_btn_pause.GetComponent<UISprite>().spriteName = "hil_play_pause";
				lbl_BoostCoins.text = " You have 0 Booster Left, Get Booster";
				NGUITools.SetActive(obj_BuyBoostPage,true);
			StoreManagerScript.isOnceUpdateValue = true;
			
		}
		}
	}
	
	/// <summary>
	/// WaitForSeconds uses scaled time, so a pause during these 2 seconds delays the explosion.
	/// </summary>
	IEnumerator carBlast () {
		yield return new WaitForSeconds(2f);		
		Destroy(smokeTrail1);
		Destroy(smokeTrail2);
		
		SoundHandler.isPlayerDeath = true;

		Instantiate(Resources.Load("Prefabs/CFX_GroundSmokeExplosionAlt"), base.transform.position, Quaternion.identity);
		Instantiate(Resources.Load("Prefabs/CFX_Explosion+Text"), base.transform.position, Quaternion.identity);
		Instantiate(Resources.Load("Prefabs/CFX_GroundSmokeExplosionAlt"), base.transform.position, Quaternion.identity);
		StartCoroutine("gameOver");
		// The body and wheels stay hidden until saveYes or AfterBuy shows them again after a
		// revive.
		Big_foot_Graphics.active= false;
		Big_foot_FwdWheel.active= false;
		Big_foot_BackWheel.active= false;
		StopCoroutine("carBlast");
	}
	
	/// <summary>
	/// Pauses 1.2 seconds after the explosion, then chooses between the score board and the
	/// game-over page.
	/// </summary>
	IEnumerator gameOver () {
		yield return new WaitForSeconds(1.2f);
		gamestate = PAUSE; 
		
		// The first positive score is stored and submitted. After that, only a strictly higher
		// score is. With no key and a score of 0, GetInt returns 0 and 0 > 0 fails, so only the
		// game-over page shows. A new best opens the score board, whose close and OK lead back to
		// that page.
		if (!PlayerPrefs.HasKey("Old_Score") && score > 0)
			{
			PlayerPrefs.SetInt ("Old_Score", score);
			LeaderBoard(score);
			SetSubmitScore_On ();
			}
		else
			{
			old_score = PlayerPrefs.GetInt("Old_Score");
			if (score > old_score) 
				{
				PlayerPrefs.SetInt ("Old_Score", score);
				LeaderBoard(score);
				SetSubmitScore_On ();
				} 
					else 
				{
				SetSubmitScore_Off();
				}	
			}
		
		// Writes the coin and heart totals back unchanged.
		PlayerPrefs.SetInt ("Total_Coins",PlayerPrefs.GetInt("Total_Coins"));
		PlayerPrefs.SetInt("Total_Hearts",PlayerPrefs.GetInt("Total_Hearts"));
		StopCoroutine("gameOver");
	}
	
	/// <summary>
	/// Asks the Android-side activity, through its static ctx field, whether the player is signed
	/// in, and submits the score only then.
	/// </summary>
	private void LeaderBoard(int score) {
		using (AndroidJavaClass plugin = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
			using (AndroidJavaObject context = plugin.GetStatic<AndroidJavaObject>("ctx"))
				is_login = context.Call<bool>("isLogin");
		if(is_login) {
			using (AndroidJavaClass plugin = new AndroidJavaClass("com.games.apps.main.MainPanelActivity"))
				using (AndroidJavaObject context = plugin.GetStatic<AndroidJavaObject>("ctx"))
					context.Call("submitScoreOnGBoard", score, "Best Score");
		}
		
	}
	
	/// <summary>
	/// Writes the totals, refreshes the labels and loads the menu scene.
	/// </summary>
	void endGame () {
		gamestate = PLAY; 
		//Auto Save Coins
		PlayerPrefs.SetInt ("Total_Coins",PlayerPrefs.GetInt("Total_Coins"));
		PlayerPrefs.SetInt("Total_Hearts",PlayerPrefs.GetInt("Total_Hearts"));
		
		label_coins.text = "" + PlayerPrefs.GetInt("Total_Coins");
		label_Heart.text = "" + PlayerPrefs.GetInt("Total_Hearts");
		Application.LoadLevel ("menuScene");
		
	}
	
	/// <summary>
	/// Swaps the game-over page for the score panel and starts that panel.
	/// </summary>
	public void SetSubmitScore_On()
	{
		NGUITools.SetActive(obj_gameOverPage, false);
		NGUITools.SetActive(panel_score, true);
		panel_score.GetComponent<SubmitScoreUI>().SetStart();
	}
	
	public void SetSubmitScore_Off()
	{
		// Counted only on runs that end without a new best score.
		gamelogic_engine.show_fulladscounter +=1;
		
		NGUITools.SetActive(panel_score, false);
		NGUITools.SetActive(obj_gameOverPage, true);
	}
	
	/// <summary>
	/// Speed tiers 0 to 3 set wheel spin 30/33/36/40, body spin 2/4/6/8, torque 50/80/110/150 and
	/// grip 0.4/0.8/1.2/1.6, then apply them through ApplyLimitations.
	/// </summary>
	public void Car_Speed_0 () {
		maxWheelsRotationSpeed = 30f;
		maxAngularVelocity = 2f;
		Max_Torque = torque = 50f;
		wheelTenacity = 0.4f;
		foreach (Wheel2D w in parts.wheels) {
			w.tenacity = wheelTenacity;
		}
		ApplyLimitations();
	}
	public void Car_Speed_1 () {
		
		maxWheelsRotationSpeed = 33f;
		maxAngularVelocity = 4f;
		Max_Torque = torque = 80f;
		wheelTenacity = 0.8f;
		foreach (Wheel2D w in parts.wheels) {
			w.tenacity = wheelTenacity;
		}
		ApplyLimitations();
	}
	public void Car_Speed_2 () {
		maxWheelsRotationSpeed = 36f;
		maxAngularVelocity = 6f;
		Max_Torque = torque = 110f;
		wheelTenacity = 1.2f;
		foreach (Wheel2D w in parts.wheels) {
			w.tenacity = wheelTenacity;
		}
		ApplyLimitations();
	}
	public void Car_Speed_3 () {
		maxWheelsRotationSpeed = 40f;
		maxAngularVelocity = 8f;
		Max_Torque = torque = 150f;
		wheelTenacity = 1.6f;
		foreach (Wheel2D w in parts.wheels) {
			w.tenacity = wheelTenacity;
		}
		ApplyLimitations();
	}
	
	/// <summary>
	/// Runs after a store purchase. First it loads a boost charge if it can, then it revives the
	/// car if the heart prompt is open, and last it writes both totals back.
	/// </summary>
	public void AfterBuy () {
		int totalBoost = PlayerPrefs.GetInt ("totalBoost");
		int heart = PlayerPrefs.GetInt("Total_Hearts");
		// Example: meter 0.5 with 2 stored gives 1 stored, a full meter and PLAY. With a full
		// meter no charge is used, but isBoostUp is still set. With an empty store and a part-full
		// meter neither branch runs.
		if (obj_BoostMeter.GetComponent<UISprite>().fillAmount < 1 && totalBoost > 0)
		{
			totalBoost--;
			obj_BoostMeter.GetComponent<UISprite>().fillAmount = 1;
			isBoostUp = true;
			totalBoost_Label.text = "" + totalBoost;
			PlayerPrefs.SetInt("totalBoost", totalBoost);
			if (NGUITools.GetActive(obj_BuyBoostPage))
			{
				NGUITools.SetActive(obj_BuyBoostPage, false);
			}
			gamestate = PLAY;
		}
		else if (obj_BoostMeter.GetComponent<UISprite>().fillAmount >= 1)
		{
			isBoostUp = true;
			totalBoost_Label.text = "" + totalBoost;
			PlayerPrefs.SetInt("totalBoost", totalBoost);
			if (NGUITools.GetActive(obj_BuyBoostPage))
			{
				NGUITools.SetActive(obj_BuyBoostPage, false);
			}
			gamestate = PLAY;
		}
		// With the prompt open and fewer than two hearts, play stays paused with the prompt still
		// showing.
		if (NGUITools.GetActive(obj_BuyHeartPrompt))
		{
			gamestate = PAUSE;
			// Same revive as saveYes: two hearts, the car parts shown again, health refilled,
			// continueGame, then the latch cleared.
			if (heart >= 2)
			{
				heart -= 2;
				NGUITools.SetActive(obj_BuyHeartPrompt, false);
				PlayerPrefs.SetInt("Total_Hearts",heart);
				label_Heart.text = "" + heart;
				Big_foot_Graphics.active= true;
				Big_foot_FwdWheel.active= true;
				Big_foot_BackWheel.active= true;
				Instantiate(Resources.Load("Prefabs/CFX_Firework"), new Vector3(base.transform.position.x, base.transform.position.y-0.6f, base.transform.position.z+0.5f), Quaternion.Euler(90, 0, 0));
				obj_healthBar.GetComponent<UISprite>().fillAmount = 1f;
				NGUITools.SetActive(obj_gameOverPage, false);
				continueGame();
				isgameOver = false;
				gamestate = PLAY;
			}
		}
	
		// Runs on every path, so labels and stored counts match the local values, even when
		// nothing changed.
		totalBoost_Label.text = "" + totalBoost;
		label_Heart.text = "" + heart;
		PlayerPrefs.SetInt("Total_Hearts", heart);
		PlayerPrefs.SetInt("totalBoost", totalBoost);				
		obj_btn_pause.GetComponent<UISprite>().spriteName = "hil_pause_play";
		
		label_coins.text = "" + PlayerPrefs.GetInt("Total_Coins");
		PlayerPrefs.SetInt ("Total_Coins",PlayerPrefs.GetInt("Total_Coins")); 
	}
	
	/// <summary>
	/// Forces the paused state and sets counter to 1, so the next pauseGame press resumes play.
	/// </summary>
	private void OnApplicationPause () {
		counter = 1;
		gamestate = PAUSE;
		obj_btn_pause.GetComponent<UISprite>().spriteName = "hil_play_pause";
	}
	
	/// <summary>
	/// Same pause as OnApplicationPause, run on each focus message this method receives.
	/// </summary>
	private void OnApplicationFocus () {
		counter = 1;
		gamestate = PAUSE;
		obj_btn_pause.GetComponent<UISprite>().spriteName = "hil_play_pause";
	}

	/// <summary>
	/// Moves one page forward and stays on page 6, then redraws.
	/// </summary>
	public void Clicked_Next(){
		
		switch(currentTutScene) {
			
		case tutScene_1: 
			currentTutScene = tutScene_2;
			break;
			
		case tutScene_2: 
			currentTutScene = tutScene_3;
			break;	
			
		case tutScene_3: 
			currentTutScene = tutScene_4;
			break;	
			
		case tutScene_4: 
			currentTutScene = tutScene_5;
			break;	
			
		case tutScene_5: 
			currentTutScene = tutScene_6;
			break;	
			
		case tutScene_6: 
			break;
		}
		switchTut();
		
	}
	
	/// <summary>
	/// Moves one page back and stays on page 1, then redraws.
	/// </summary>
	public void Clicked_Back(){
		
		switch(currentTutScene) {
			
		case tutScene_1: 
			break;
			
		case tutScene_2: 
			currentTutScene = tutScene_1;
			break;	
			
		case tutScene_3: 
			currentTutScene = tutScene_2;
			break;	
			
		case tutScene_4: 
			currentTutScene = tutScene_3;
			break;	
			
		case tutScene_5: 
			currentTutScene = tutScene_4;
			break;	
			
		case tutScene_6: 
			currentTutScene = tutScene_5;
			break;
		}
		switchTut();
		
	}
	
	/// <summary>
	/// Closes the tutorial and resumes; Update restores the time scale on the next frame.
	/// </summary>
	public void Clicked_Skip(){

		NGUITools.SetActive (tutParent, false);
		gamestate = PLAY;
	}
	
	/// <summary>
	/// Same effect as Clicked_Skip.
	/// </summary>
	public void Clicked_Play(){
		
		NGUITools.SetActive (tutParent, false);
		gamestate = PLAY;
	}
	
	/// <summary>
	/// Hides all six pages, then shows only the current one.
	/// </summary>
	public void switchTut(){
		NGUITools.SetActive (tut_1, false);
		NGUITools.SetActive (tut_2, false);
		NGUITools.SetActive (tut_3, false);
		NGUITools.SetActive (tut_4, false);
		NGUITools.SetActive (tut_5, false);
		NGUITools.SetActive (tut_6, false);
		
		// Back is hidden on page 1 and Next on page 6. A value outside 1 to 6 leaves every page
		// hidden and the buttons as they were.
		switch(currentTutScene) {
		case tutScene_1:
			NGUITools.SetActive (tut_1, true);
			NGUITools.SetActive (buttonBack, false);
			NGUITools.SetActive (buttonNxt, true);
			break;
			
		case tutScene_2:
			NGUITools.SetActive (tut_2, true);
			NGUITools.SetActive (buttonBack, true);
			NGUITools.SetActive (buttonNxt, true);
			break;
			
		case tutScene_3:
			NGUITools.SetActive (tut_3, true);
			NGUITools.SetActive (buttonBack, true);
			NGUITools.SetActive (buttonNxt, true);
			break;
			
		case tutScene_4:
			NGUITools.SetActive (tut_4, true);
			NGUITools.SetActive (buttonBack, true);
			NGUITools.SetActive (buttonNxt, true);
			break;
			
		case tutScene_5:
			NGUITools.SetActive (tut_5, true);
			NGUITools.SetActive (buttonBack, true);
			NGUITools.SetActive (buttonNxt, true);
			break;
			
		case tutScene_6:
				NGUITools.SetActive (tut_6, true);
				NGUITools.SetActive (buttonBack, true);
				NGUITools.SetActive (buttonNxt, false);
			break;
		}
		
	}

	#endregion
}
