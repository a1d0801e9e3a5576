/*
 * Sits on the same object as Vehicle2D. Button handlers set click flags, and Update ramps throttle
 * and tilt toward their targets over time, then passes throttle to SetTorque; FixedUpdate passes
 * the tilts to SetTilt. Engine pitch, the brake sound and a particle effect follow the throttle
 * and brake state, and they are muted unless the "muzic" preference is 1. Collision callbacks
 * maintain the static IsGrounded flag, which gates jumping, the brake sound and the particles.
 * gasClick is also static, so every instance shares both flags.
 */
using UnityEngine;


/// <summary>
/// Turns the on-screen button state into vehicle torque and tilt, and keeps engine and brake sounds
/// in step with it.
/// </summary>
public class V2DInputController : MonoBehaviour
{
	private float h;

	private float v;

	/// <summary>
	/// Ranges from 0 to 1 under gas, is pinned at 1 during boost, and is set to -1 while braking.
	/// </summary>
	private float throttle;

	private float frontTilt;

	private float backTilt;

	private Vehicle2D _vehicle;

	private bool brakeClick;


	private bool jumpClick;

	private bool backBrakeClick = false;
	private bool frontBrakeClick = false;

	public static bool gasClick = false;

	public static bool IsGrounded = false;

	private GameObject obj_btn_FwdForce;

	private GameObject obj_btn_BackForce;


	private GameObject obj_backWheel;

	private GameObject obj_frontWheel;
    private GameObject obj_btnJump;

	public ParticleSystem bang;

	private AudioSource accelSound;
	private AudioSource brakeSound;

	/// <summary>
	/// True once the brake sound has started; with gas released it keeps the particle effect
	/// running.
	/// </summary>
	private bool  isBrakeSoundPlay = false;

	private float currentPos;

	private float backLimit;

	private void Start()
	{
		
		obj_btn_FwdForce = GameObject.Find("btn_Gas");
		obj_btn_BackForce = GameObject.Find("btn_brake");
		obj_backWheel = GameObject.Find("btn_backWheelBrake");
		obj_frontWheel = GameObject.Find("btn_FrontWheelBrake");
        obj_btnJump = GameObject.Find("btn_Jump");
		bang.Stop();
		// Both child objects must exist with AudioSources, or Start throws here.
		accelSound = base.transform.FindChild("CarEngineSound").transform.GetComponent<AudioSource>();
		brakeSound = base.transform.FindChild("CarBrakeSound").transform.GetComponent<AudioSource>();
		// GetInt returns 0 for a missing key, so the engine stays muted unless "muzic" exists and
		// is 1.
		if (PlayerPrefs.GetInt("muzic") == 1)
			accelSound.volume = 1f;
		else
			accelSound.volume = 0f;
	}


	/// <summary>
	/// Mathf.Sign returns 1 for zero. For example, velocity 3 and throttle 0.5 give true, and
	/// velocity 0 with throttle -1 gives 1 vs -1, so false.
	/// </summary>
	private bool HaveTheSameSign(float first, float second)
	{
		if (Mathf.Sign(first) == Mathf.Sign(second))
		{
			return true;
		}
		return false;
	}

	private void Update()
	{
		if (currentPos < backLimit)
		{
			brakeClick = false;
		}

		if (gasClick)
		{
			// The particles start when torque is within 1 of Max_Torque, speed is at most 5 and
			// the vehicle is grounded. They stop once either torque or speed leaves that range.
			if (Vehicle2D.Max_Torque - Vehicle2D._currentTorgue < 1f && Vehicle2D._speed <= 5f)
			{
				if (!bang.isPlaying && IsGrounded)
				bang.Play();
			}
			else {
				if (bang.isPlaying)
					bang.Stop();
			}
		}
		else {
			// With gas released, the particles follow the brake sound.
			if(!isBrakeSoundPlay)
				bang.Stop();
			else if (!bang.isPlaying && IsGrounded)
				bang.Play();
		}

		// Boost pins throttle at 1 and skips all gas and brake handling below, including stopping
		// the brake sound.
		if (Vehicle2D.isBoost)
		{
			throttle = 1f;
		}else{
		if (gasClick == true && Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			this.brakeSound.Stop();
			isBrakeSoundPlay = false;
			
			// Rises 1 per second: from 0, holding gas for 0.5 s gives 0.5, and the value is capped
			// at 1.
			throttle += Time.deltaTime;
			if (throttle > 1f)
			{
				throttle = 1f;
			}

			if (PlayerPrefs.GetInt("muzic") == 1)
			{
				accelSound.volume = 1f;
				// Pitch moves 1 unit per second toward 1.5 while accelerating and toward 0 while
				// coasting.
				accelSound.pitch = Mathf.MoveTowards(accelSound.pitch, 1.5f, Time.deltaTime);
			}
			else
				accelSound.volume = 0f;
		}
		else
		{
			throttle -= Time.deltaTime;
			if (throttle < 0f)
			{
				throttle = 0f;
			}

			if (brakeClick == false)
			{
				if (PlayerPrefs.GetInt("muzic") == 1)
				{
					accelSound.volume = 1f;
					accelSound.pitch = Mathf.MoveTowards(accelSound.pitch, 0, Time.deltaTime);
				}
				else
					accelSound.volume = 0f;
			}
		}
		// Runs after the gas branch, so when gas and brake are both held the brake result wins.
		if (brakeClick)
		{
			// Same sign means the vehicle moves in the throttle's direction, which plays the brake
			// sound; opposite signs raise the engine pitch instead.
			if (this.HaveTheSameSign(base.rigidbody.velocity.x, this.throttle))
			{
				if (!this.brakeSound.isPlaying && IsGrounded)
				{
					
					
					if (PlayerPrefs.GetInt("muzic") == 1)
					{
						accelSound.volume = 1f;
						this.brakeSound.Play();
					}
					else
						accelSound.volume = 0f;
					
					isBrakeSoundPlay = true;
				}
				else if (PlayerPrefs.GetInt("muzic") == 1)
				{
					accelSound.volume = 1f;
					
					accelSound.pitch = Mathf.MoveTowards(accelSound.pitch, 0, Time.deltaTime);
				}
				else
					accelSound.volume = 0f;
			}
			else
			{
				
				if (PlayerPrefs.GetInt("muzic") == 1)
				{
					accelSound.volume = 1f;
					accelSound.pitch = Mathf.MoveTowards(accelSound.pitch, 1.5f, Time.deltaTime);
				}
				else
					accelSound.volume = 0f;
				this.brakeSound.Stop();
				isBrakeSoundPlay = false;
			}

			// While braking, throttle ends up at -1 or below.
			this.throttle -= Time.deltaTime;
			// For example, 0.3 minus 0.016 is 0.284, which is above -1, so throttle is set to -1.
			if (this.throttle > -1f)
			{
				this.throttle = -1f;
			}
			
		}
		else
		{
			this.brakeSound.Stop();
			isBrakeSoundPlay = false;
		}
		}
		if (this.backBrakeClick)
		{
			// Both tilts change at 2 per second, so holding the button reaches full tilt in 0.5 s;
			// after 0.125 s the value is 0.25.
			this.backTilt += Time.deltaTime * 2f;
			if (this.backTilt > 1f)
			{
				this.backTilt = 1f;
			}
		}
		else
		{
			this.backTilt -= Time.deltaTime * 2f;
			if (this.backTilt < 0f)
			{
				this.backTilt = 0f;
			}
		}
		if (this.frontBrakeClick)
		{
			this.frontTilt -= Time.deltaTime * 2f;
			if (this.frontTilt < -1f)
			{
				this.frontTilt = -1f;
			}
		}
		else
		{
			this.frontTilt += Time.deltaTime * 2f;
			if (this.frontTilt > 0f)
			{
				this.frontTilt = 0f;
			}
		}
		this.v = Input.GetAxis("Vertical");
		this.h = Input.GetAxis("Horizontal");
		// Sent every frame, so Vehicle2D receives the ramped value rather than the raw button
		// state.
		this.vehicle.SetTorque(this.throttle);
		if (Input.GetKeyDown(KeyCode.Space))
		{
			this.vehicle.StepOnBrake();
		}
		if (Input.GetKeyUp(KeyCode.Space))
		{
			this.vehicle.ReleaseWheels();
		}
	}

	private void FixedUpdate()
	{
		// SetTilt is called twice per physics step, once for each direction; frontTilt is 0 to -1
		// and backTilt is 0 to 1.
		this.vehicle.SetTilt(this.frontTilt);
		this.vehicle.SetTilt(this.backTilt);
	}


	public Vehicle2D vehicle
	{
		get
		{
			// The component is looked up on first use and then cached.
			if (this._vehicle == null)
			{
				this._vehicle = base.GetComponent<Vehicle2D>();
			}
			return this._vehicle;
		}
	}

	private void brakeOn()
	{
		// The button handlers that check the game state ignore presses unless it is PLAY, so their
		// sprites also stay unchanged outside play.
		if (Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			this.brakeClick = true;
			this.obj_btn_BackForce.GetComponent<UISprite>().spriteName = "gas";
		}
	}

	private void brakeOff()
	{
		if (Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			this.brakeClick = false;
			this.obj_btn_BackForce.GetComponent<UISprite>().spriteName = "gas1";
		}
	}

	private void backBrakeOn()
	{
		if (Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			// The tilt buttons request the carFlip sound through SoundHandler's flag.
			SoundHandler.iscarFlip =true;
			this.backBrakeClick = true;
			this.obj_backWheel.GetComponent<UISprite>().spriteName = "hil_right_select";
		}
	}

	private void backBrakeOff()
	{
		if (Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			this.backBrakeClick = false;
			this.obj_backWheel.GetComponent<UISprite>().spriteName = "hil_right_unselect";
		}
	}

	private void frontBrakeOn()
	{
		if (Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			SoundHandler.iscarFlip =true;
			this.frontBrakeClick = true;
			this.obj_frontWheel.GetComponent<UISprite>().spriteName = "hil_left_brake_select";
		}
	}

	private void frontBrakeOff()
	{
				this.frontBrakeClick = false;
				this.obj_frontWheel.GetComponent<UISprite>().spriteName = "hil_left_unselect";
	}

	private void gasOn()
	{
		if (Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			gasClick = true;
			this.obj_btn_FwdForce.GetComponent<UISprite>().spriteName = "race";
		}
	}

	private void gasOff()
	{
		if (Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			gasClick = false;
			this.obj_btn_FwdForce.GetComponent<UISprite>().spriteName = "race_1";
			// Pitch resets to 1 on release; coasting in Update then lowers it toward 0.
			accelSound.pitch = 1f;
		}
	}

	private void jumpOn()
	{
		// A jump applies a force of 7000 along the vehicle's up axis at the Service/CenterOfMass
		// child's position, and only while grounded in PLAY.
		if (IsGrounded && Vehicle2D.gamestate == Vehicle2D.PLAY)
		{
			SoundHandler.isJump =true;
				this.obj_btnJump.GetComponent<UISprite>().spriteName = "hil_jump_select";
				base.rigidbody.AddForceAtPosition(base.transform.up * 7000f, base.transform.FindChild("Service/CenterOfMass").transform.position);
		}
	}

	private void jumpOff()
	{
		this.obj_btnJump.GetComponent<UISprite>().spriteName = "hil_jump_unselect";
	}

	/// <summary>
	/// Unity calls OnCollisionStay every physics step while the vehicle touches any collider. After
	/// an exit from one contact while another remains, IsGrounded becomes true again on the next
	/// step.
	/// </summary>
	private void OnCollisionStay(Collision collisionInfo)
	{
		IsGrounded = true;
	}
	
	private void OnCollisionExit(Collision collisionInfo)
	{
		IsGrounded = false;
	}
	
}
