/*
 * Tests that play gameScene through Game's helpers: Drive enters a mode from the menu and garage,
 * Tap sends a button's message and runs one frame, and Wait or DriveTo advance time. Each test
 * starts from a fresh Game.Start, so statics and the prefs file never carry over from an earlier
 * test. Assertions read the truck's Rigidbody, the camera, label text, sprite names, PlayerPrefs
 * and Engine's report list, such as the sounds played.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class DrivingTests
{
	/// <summary>
	/// Loads the named material from Resources under Materials and returns its _MainTex texture,
	/// whose name shows the mode's theme.
	/// </summary>
	static Texture Texture(string material) { return ((Material)Resources.Load("Materials/" + material)).textures["_MainTex"]; }

	static void DriveTo(float x)
	{
		// The 1200-frame cap ends the loop when the truck stalls, so the assert below fails
		// instead of the test hanging.
		for (int i = 0; i < 1200 && Car.transform.position.x < x; i++) Frame();
		Assert.True(Car.transform.position.x >= x);
	}

	[Fact]
	public void gas_drives_the_truck_the_camera_follows_and_the_score_counts()
	{
		Drive();
		Tap("BigFoot", "gasOn");
		Assert.Equal("race", Sprite("btn_Gas"));
		Wait(3);
		Vector3 at = Car.transform.position;
		Assert.True(at.x > 5 && Car.velocity.x > 3);
		// The camera keeps 3 units ahead of the truck; the third argument is the number of decimal
		// places compared.
		Assert.Equal(at.x + 3, Camera.main.transform.position.x, 3);
		Assert.Equal(((int)Script<Vehicle2D>("BigFoot").distance).ToString(), Text("lbl_test"));
		// The label shows the distance cut to a whole number, e.g. x = 7.6 allows 6 or 7.
		Assert.InRange(int.Parse(Text("lbl_test")), (int)at.x - 1, (int)at.x);
		Assert.InRange(Script<AudioSource>("CarEngineSound").pitch, 1.4f, 1.5f);
		// Sent without a frame, so the sprite and pitch checks below must already hold once gasOff
		// returns.
		Find("BigFoot").SendMessage("gasOff", null);
		Assert.Equal("race_1", Sprite("btn_Gas"));
		Assert.Equal(1, Script<AudioSource>("CarEngineSound").pitch);
	}

	[Fact]
	public void modes_put_their_theme_on_the_materials_and_particles()
	{
		Drive(1);
		Assert.Equal(new[] { "hil_green", "rock_forest", "grass_forest", "tree1_forest", "tree2_forest" },
			new[] { "Backgrounds", "Rocks", "Grass", "Tree 1", "Tree 2" }.Select(m => Texture(m).name));
		Assert.False(Shown("Particle_Snow") || Shown("Particle_Mars"));

		// Modes 3 and 4 are entered with a ModeArray pref of four ones written to the test's prefs
		// file.
		Drive(3, "string ModeArray = 1,1,1,1\n");
		Assert.Equal("Hil_ice", Texture("Backgrounds").name);
		Assert.Equal("tree2_ice", Texture("Tree 2").name);
		Assert.False(Shown("Particle_Mars"));
		ParticleSystem snow = Script<ParticleSystem>("Particle_Snow");
		Assert.Same(Resources.Load("Materials/snow"), snow.renderer.material);
		Assert.Equal(new[] { 2, 1.5f }, new[] { snow.gravityModifier, snow.startSize });
		Assert.True(snow.enableEmission);

		Drive(4, "string ModeArray = 1,1,1,1\n");
		Assert.Equal("rock_mars", Texture("Rocks").name);
		Assert.False(Shown("Particle_Snow"));
		Assert.Equal(2.5f, Script<ParticleSystem>("Particle_Mars").gravityModifier);
	}

	static float GroundCovered(int level)
	{
		Menu();
		Tap("UI Root", "mode1");
		PlayerPrefs.SetInt("currentSpeed", level);
		Tap("UI Root", "Clicked_Exit");
		Wheel2D wheel = Script<Wheel2D>("Forward Wheel");
		// Each array is indexed by speed level; e.g. level 2 expects torque 110, tenacity 1.2,
		// wheel limit 36 and truck limit 6.
		Assert.Equal(new[] { 50f, 80, 110, 150 }[level], Vehicle2D.Max_Torque);
		Assert.Equal(new[] { 0.4f, 0.8f, 1.2f, 1.6f }[level], wheel.tenacity);
		Assert.Equal(new[] { 30f, 33, 36, 40 }[level], wheel.physics.maxAngularVelocity);
		Assert.Equal(new[] { 2f, 4, 6, 8 }[level], Car.maxAngularVelocity);
		Tap("BigFoot", "gasOn");
		Wait(3);
		// The truck's speed must stay between 0 and its wheel's rim speed, max angular velocity
		// times radius, with 10% slack.
		Assert.InRange(Car.velocity.x, 0, wheel.physics.maxAngularVelocity * wheel.radius * 1.1f);
		return Car.transform.position.x;
	}

	[Fact]
	public void each_speed_level_has_its_torque_and_limits_and_covers_more_ground()
	{
		// Each level reruns Menu, which restarts the game, so only the currentSpeed pref differs
		// between runs.
		float[] ground = Enumerable.Range(0, 4).Select(GroundCovered).ToArray();
		Assert.True(ground[0] < ground[1] && ground[1] < ground[2] && ground[2] < ground[3]);
	}

	[Fact]
	public void brake_slows_then_backs_and_the_tilts_turn_the_truck_opposite_ways()
	{
		Drive();
		Tap("BigFoot", "gasOn");
		Wait(2);
		Tap("BigFoot", "gasOff");
		float speed = Car.velocity.x;
		Tap("BigFoot", "brakeOn");
		Assert.Equal("gas", Sprite("btn_brake"));
		Wait(0.5f);
		// Half a second of brake must cut at least 1 from the speed while still leaving the truck
		// moving forward.
		Assert.InRange(Car.velocity.x, 0.01f, speed - 1);
		Wait(3);
		Assert.True(Car.velocity.x < 0);
		Tap("BigFoot", "brakeOff");
		Assert.Equal("gas1", Sprite("btn_brake"));

		Tap("BigFoot", "frontBrakeOn");
		Wait(0.3f);
		Assert.True(Car.angularVelocity.z > 0);
		Assert.Equal("hil_left_brake_select", Sprite("btn_FrontWheelBrake"));
		Tap("BigFoot", "frontBrakeOff");
		Tap("BigFoot", "backBrakeOn");
		Wait(0.6f);
		Assert.True(Car.angularVelocity.z < 0);
		// Each tilt plays carFlip once, two in all.
		Assert.Equal(2, Reports.Count(r => r == "sound: carFlip"));
	}

	[Fact]
	public void a_jump_lifts_the_truck_from_the_floor_only()
	{
		Drive();
		Tap("BigFoot", "jumpOn");
		Assert.Equal("hil_jump_select", Sprite("btn_Jump"));
		Wait(0.2f);
		Assert.True(Car.transform.position.y > 0.5f);
		Assert.False(V2DInputController.IsGrounded);
		float rising = Car.velocity.y;
		Tap("BigFoot", "jumpOn");
		// A second jumpOn in the air adds no lift, so gravity keeps lowering the vertical speed.
		Assert.True(Car.velocity.y < rising);
		Wait(2);
		Assert.Equal(0, Car.transform.position.y);
		Assert.True(V2DInputController.IsGrounded);
		Assert.Equal(1, Reports.Count(r => r == "sound: Jump"));
	}

	[Fact]
	public void space_locks_the_wheels_until_it_is_released()
	{
		Drive();
		Key(KeyCode.Space);
		Tap("BigFoot", "gasOn");
		Wait(2);
		// With the wheels locked the truck must not creep at all, so exact zeros are checked.
		Assert.Equal(0, Car.velocity.x);
		Assert.Equal(0, Script<Wheel2D>("Back Wheel").physics.angularVelocity.z);
		Key(KeyCode.Space, false);
		Wait(1);
		Assert.True(Car.velocity.x > 1);
	}

	[Fact]
	public void pickups_and_obstacles_along_the_track()
	{
		Drive();
		Tap("BigFoot", "gasOn");
		DriveTo(13);
		Assert.Equal(3, Int("Total_Coins"));
		Assert.Equal("3", Text("lbl_coins"));
		Assert.Equal(3, Reports.Count(r => r == "sound: Coin"));
		GameObject coin = Find("coin_1");
		Assert.True(coin.animation.IsPlaying("CoinGoUp"));
		Assert.False(coin.GetComponent<Collider>().enabled);
		Assert.InRange(coin.GetComponent<Renderer>().material.color.a, 0, 0.9f);

		DriveTo(17);
		Assert.Equal(0.8f, Fill("HealthMeter"), 4);
		Assert.False(Shown("danger"));
		Assert.True(Shown("CFX_Virus(Clone)") && Shown("CFX_ElectricityBolt(Clone)"));
		DriveTo(21);
		Assert.Equal(5, Int("Total_Hearts"));
		Assert.Equal("5", Text("lbl_heart"));
		Assert.True(Shown("CFX_MagicPoof(Clone)"));
		DriveTo(25);
		Assert.Equal(6, Int("totalBoost"));
		Assert.Equal("6", Text("UI Root/GamePlay/Label"));
		Assert.True(Shown("btn_boost") && Shown("BoostBar"));
		Assert.Equal("boost_unselect", Sprite("btn_boost"));

		DriveTo(31);
		Assert.True(Script<Rigidbody>("barrel").velocity.z > 0);
		Assert.True(Shown("CFX_Hit_A Red+RandomText(Clone)"));
		Wait(0.75f);
		Assert.False(Shown("CFX_Hit_A Red+RandomText(Clone)"));
		DriveTo(37);
		Assert.True(Script<Rigidbody>("barrel2").velocity.z < 0);
		DriveTo(43);
		Assert.True(Script<Rigidbody>("Vlc").velocity.z > 0);
		Assert.True(Reports.Contains("sound: hitBarrels") && Reports.Contains("sound: hitVlc"));
		// The background scrolls 0.4 texture units per second, e.g. 4 at time 10.
		Assert.Equal(Time.time * 0.4f, Script<Renderer>("Background").material.mainTextureOffset.x, 4);
	}

	[Fact]
	public void a_collected_coin_is_not_counted_twice()
	{
		Drive();
		Tap("BigFoot", "gasOn");
		DriveTo(8.5f);
		Key(KeyCode.Space);
		// The wheels are locked and the speed cleared so the truck stays put while coin_1 is moved
		// back onto it.
		Car.velocity = Vector3.zero;
		Assert.Equal(1, Int("Total_Coins"));
		Find("coin_1").transform.position = Car.transform.position;
		Wait(0.5f);
		Assert.Equal(1, Int("Total_Coins"));
	}
}
