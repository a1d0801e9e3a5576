/*
 * Drives the game scene through the static Game helpers, pressing buttons by message name and
 * stepping frames or seconds. It asserts on PlayerPrefs, UI state, the static Vehicle2D fields and
 * the recorded Calls and Reports lists. Several tests end a run with Die and then check a revive,
 * a restart or a shop trip.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class GameFlowTests
{
	/// <summary>Health under 10% ends the run; smoke, the blast two seconds later, the result 1.2 s after.</summary>
	static void Die()
	{
		// 0.05 is under the 10% cutoff. Waiting 3.4 s covers the 2 s to the blast and the 1.2 s to
		// the result, with 0.2 s to spare.
		Find("HealthMeter").GetComponent<UISprite>().fillAmount = 0.05f;
		Wait(3.4f);
		Assert.Equal(Vehicle2D.PAUSE, Vehicle2D.gamestate);
	}

	[Fact]
	public void a_booster_fills_the_meter_boosts_drains_and_ends()
	{
		Drive();
		// The first buy spends one booster from the saved count, leaving 4, and fills the meter.
		// The second buy, made while the meter is still full, must spend nothing.
		Tap("BigFoot", "buyBoost");
		Assert.Equal(4, Int("totalBoost"));
		Assert.Equal("4", Text("UI Root/GamePlay/Label"));
		Assert.Equal(1, Fill("BoostMeter"));
		Assert.True(Vehicle2D.isBoostUp);
		Tap("BigFoot", "buyBoost");
		Assert.Equal(4, Int("totalBoost"));

		Tap("BigFoot", "boostUp");
		Assert.Equal("boost_select", Sprite("btn_boost"));
		Assert.Equal(0.4f, Script<ParticleSystem>("BigFoot/CFX_LightWall(Clone)").startSize);
		Wheel2D wheel = Script<Wheel2D>("Back Wheel");
		// While boosting, torque, the car's angular-velocity cap, the back wheel's cap and its
		// tenacity take the boost values. The check after the boost ends expects the caps and
		// tenacity back at 2, 30 and 0.4.
		Assert.Equal(new[] { 200f, 12, 50, 3 }, new[] { Vehicle2D._currentTorgue, Car.maxAngularVelocity, wheel.physics.maxAngularVelocity, wheel.tenacity });
		float fill = Fill("BoostMeter");
		Frame();
		// One frame drains 0.006 of the meter, compared to four decimals. At that rate a full
		// meter lasts about 167 frames, so the 300-frame cap on the next loop only guards against
		// a boost that never ends.
		Assert.Equal(fill - 0.006f, Fill("BoostMeter"), 4);

		for (int i = 0; i < 300 && Vehicle2D.isBoost; i++) Frame();
		Assert.False(Vehicle2D.isBoost || Vehicle2D.isBoostUp);
		Assert.Equal("boost_unselect", Sprite("btn_boost"));
		Assert.Equal(new[] { 2f, 30, 0.4f }, new[] { Car.maxAngularVelocity, wheel.physics.maxAngularVelocity, wheel.tenacity });

		PlayerPrefs.SetInt("totalBoost", 0);
		Tap("BigFoot", "buyBoost");
		// With no boosters left, buying pauses time and opens the prompt instead of filling the
		// meter.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(" You have 0 Booster Left, Get Booster", Text("label_BoostCoins"));
		Assert.True(Shown("BuyBoostPrompt"));
	}

	[Fact]
	public void pause_replay_page_continue_restart_end_and_background()
	{
		Drive();
		Tap("BigFoot", "gasOn");
		Wait(1);
		Tap("BigFoot", "pauseGame");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("hil_play_pause", Sprite("btn_Pause"));
		// The position is sampled after pausing, and a second of waiting must not move the car
		// while timeScale is 0.
		float x = Car.transform.position.x;
		Wait(1);
		Assert.Equal(x, Car.transform.position.x);
		// The coins are changed while paused, so resuming can be seen to reload the label from
		// PlayerPrefs.
		PlayerPrefs.SetInt("Total_Coins", 42);
		Tap("BigFoot", "pauseGame");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("hil_pause_play", Sprite("btn_Pause"));
		Assert.Equal("42", Text("lbl_coins"));

		Key(KeyCode.Escape);
		Assert.True(Shown("replayPage"));
		Assert.Equal(Vehicle2D.PAUSE, Vehicle2D.gamestate);
		Car.transform.eulerAngles = new Vector3(0, 0, 40);
		Vector3 at = Car.transform.position;
		// continueGame is expected to lift the car 1 unit, move it 0.5 along x and clear the 40
		// degree tilt set just before. The replay page only hides after the next frame.
		Find("BigFoot").SendMessage("continueGame", null);
		Assert.Equal(new Vector3(at.x + 0.5f, at.y + 1, at.z), Car.transform.position);
		Assert.Equal(0, Car.transform.eulerAngles.z);
		Frame();
		Assert.False(Shown("replayPage"));
		Assert.Equal(1, Time.timeScale);

		Engine.Background(true);
		Frame();
		Assert.Equal(0, Time.timeScale);
		Tap("BigFoot", "pauseGame");
		Assert.Equal(1, Time.timeScale);

		Tap("BigFoot", "reStart");
		// One gameScene load came before the restart, so the restart brings the count to 2.
		Assert.Equal(2, Reports.Count(r => r == "scene: gameScene"));
		Tap("BigFoot", "endGame");
		Assert.Equal("menuScene", Application.loadedLevelName);
	}

	[Fact]
	public void a_first_pause_press_out_of_play_only_counts_and_the_next_resumes()
	{
		Menu();
		Tap("UI Root", "play");
		Tap("UI Root", "mode1");
		Tap("UI Root", "Clicked_Exit");
		// Entering play from the mode page leaves the state at PAUSE. The first pause press is
		// absorbed, and only the second switches to PLAY.
		Assert.Equal(Vehicle2D.PAUSE, Vehicle2D.gamestate);
		Tap("BigFoot", "pauseGame");
		Assert.Equal(Vehicle2D.PAUSE, Vehicle2D.gamestate);
		Tap("BigFoot", "pauseGame");
		Assert.Equal(Vehicle2D.PLAY, Vehicle2D.gamestate);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void a_flip_ends_the_run_and_hearts_revive_it()
	{
		Drive();
		Tap("BigFoot", "gasOn");
		Wait(1.5f);
		Tap("BigFoot", "gasOff");
		Tap("BigFoot", "frontBrakeOn");
		// Front brake with no gas tips the car. Up to 600 frames are stepped until OVER, and the
		// angle range around 180 degrees shows the car ended upside down.
		for (int i = 0; i < 600 && Vehicle2D.gamestate != Vehicle2D.OVER; i++) Frame();
		Assert.InRange(Car.transform.eulerAngles.z, 157, 225);
		Frame();
		Assert.Equal(2, Find("BigFoot").transform.Find("CFX_SmokeTrail(Clone)").parent.children.Count(c => c.name == "CFX_SmokeTrail(Clone)"));
		Wait(2);
		Assert.Contains("sound: PlayerDeath", Reports);
		Assert.True(Shown("CFX_Explosion+Text(Clone)"));
		Assert.False(Shown("BigFoot/Graphics") || Shown("Forward Wheel") || Shown("Back Wheel"));
		Wait(1.25f);
		Assert.Equal(0, Time.timeScale);
		int score = Vehicle2D.score;
		Assert.True(score > 0);
		Assert.Equal(score, Int("Old_Score"));
		// The run beat the saved best, so its score is stored and submitted, and the submit board
		// opens before the game over page.
		Assert.Contains("submitScoreOnGBoard(" + score + ", Best Score)", Calls);
		Tap("Panel - SubmitBoard", "closeButtonClick");
		Assert.True(Shown("gameOverPage"));

		int hearts = Int("Total_Hearts");
		Tap("BigFoot", "saveYes");
		// A revive costs two hearts and refills health.
		Assert.Equal(hearts - 2, Int("Total_Hearts"));
		Assert.Equal(1, Fill("HealthMeter"));
		Assert.True(Shown("BigFoot/Graphics") && Shown("Forward Wheel") && Shown("Back Wheel"));
		Assert.False(Shown("gameOverPage"));
		Assert.Equal(Vehicle2D.PLAY, Vehicle2D.gamestate);

		Tap("BigFoot", "frontBrakeOff");
		Die();
		Assert.True(Shown("gameOverPage"));
		Assert.False(Shown("Panel - SubmitBoard"));
		// The second death does not beat the stored best, so no board opens and Old_Score stays
		// the same.
		Assert.Equal(score, Int("Old_Score"));
	}

	[Fact]
	public void five_dangers_end_the_run_and_too_few_hearts_open_the_heart_prompt()
	{
		Drive(1, "int Total_Coins = 0\nint Total_Hearts = 1\nint Old_Score = 500\n");
		GameObject danger = Find("danger");
		for (int i = 0; i < 5; i++)
		{
			danger.SetActive(true);
			danger.transform.position = Car.transform.position;
			Wait(0.05f);
		}
		Assert.True(Fill("HealthMeter") < 0.1f);
		Assert.Equal(Vehicle2D.OVER, Vehicle2D.gamestate);
		Wait(3.4f);
		Assert.True(Shown("gameOverPage"));

		Tap("BigFoot", "saveYes");
		Assert.False(Shown("gameOverPage"));
		// One heart is fewer than the two a revive costs, so the heart prompt opens and no heart
		// is spent.
		Assert.True(Shown("BuyHeartPrompt"));
		Assert.Equal(1, Int("Total_Hearts"));
	}

	[Fact]
	public void the_tutorial_pages_after_play_and_not_again()
	{
		Menu();
		Tap("UI Root", "play");
		Tap("UI Root", "mode1");
		Tap("UI Root", "Clicked_Exit");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("tutParent/tut_1"));
		Assert.False(Shown("tutParent/Back"));
		for (int i = 0; i < 5; i++) Tap("BigFoot", "Clicked_Next");
		Assert.True(Shown("tut_6") && Shown("tutParent/Back"));
		Assert.False(Shown("tutParent/Next") || Shown("tut_5"));
		Tap("BigFoot", "Clicked_Back");
		Assert.True(Shown("tut_5") && Shown("tutParent/Next"));
		Tap("BigFoot", "Clicked_Skip");
		Frame();
		Assert.False(Shown("tutParent"));
		Assert.Equal(1, Time.timeScale);

		Tap("BigFoot", "reStart");
		Assert.False(Shown("tutParent"));
		Assert.Equal(Vehicle2D.PLAY, Vehicle2D.gamestate);
	}

	[Fact]
	public void the_shop_from_the_prompts_fills_the_meter_or_revives_on_the_way_back()
	{
		Drive(1, "int Total_Coins = 1000\nint totalBoost = 0\nint Total_Hearts = 1\nint Old_Score = 500\n");
		Tap("BigFoot", "buyBoost");
		Tap("UI Root", "moreCoinsClick");
		Tap("UI Root", "PlusButtonClick", "Plus_1");
		Tap("UI Root", "OnBackbuttonClick");
		Tap("UI Root", "moreCoinsClick");
		Assert.Equal("1000", Text("TotalCoinStatusPrice"));
		Tap("UI Root", "PlusButtonClick", "Plus_0");
		Tap("UI Root", "BuyButtonClick", "Buy_0");
		Assert.Equal(1, Int("totalBoost"));
		Tap("UI Root", "OnBackbuttonClick");
		Assert.False(Shown("Panel_StoreScreen") || Shown("BuyBoostPrompt"));
		Assert.Equal(1, Fill("BoostMeter"));
		// Coming back from the shop with a booster bought uses it at once: the meter fills and the
		// count returns to 0.
		Assert.Equal(0, Int("totalBoost"));
		Assert.Equal(Vehicle2D.PLAY, Vehicle2D.gamestate);

		Die();
		Tap("BigFoot", "saveYes");
		Tap("UI Root", "moreCoinsClick");
		Tap("UI Root", "PlusButtonClick", "Plus_1");
		Tap("UI Root", "BuyButtonClick", "Buy_1");
		Assert.Equal(2, Int("Total_Hearts"));
		// 1000 coins, less 100 for the booster and 200 for the heart, leaves 700. Going back then
		// spends both hearts on the revive.
		Assert.Equal(700, Int("Total_Coins"));
		Tap("UI Root", "OnBackbuttonClick");
		Assert.Equal(0, Int("Total_Hearts"));
		Assert.False(Shown("BuyHeartPrompt"));
		Assert.True(Shown("BigFoot/Graphics"));
		Assert.Equal(Vehicle2D.PLAY, Vehicle2D.gamestate);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void interstitials_follow_the_interval_of_game_over_pages()
	{
		Start("int PolicyAccepted = 1\nint Old_Score = 100000\n");
		Wait(0.9f);
		// getInterval is expected between 0.9 s and 1.05 s after start.
		Assert.DoesNotContain("getInterval()", Calls);
		Wait(0.15f);
		Assert.Contains("getInterval()", Calls);
		Tap("UI Root", "mode1");
		Tap("UI Root", "Clicked_Exit");
		string[] ads = new string[4];
		for (int run = 0; run < 4; run++)
		{
			Die();
			Frame();
			ads[run] = string.Join(" ", Calls.Where(c => c.StartsWith("loadInterstital")));
			Tap("BigFoot", "reStart");
		}
		// No interstitial load is expected by the first game over, a False load by the second and
		// third, and a True load by the fourth.
		Assert.Equal(new[] { "", "loadInterstital(False)", "loadInterstital(False)", "loadInterstital(False) loadInterstital(True)" }, ads);
	}
}
