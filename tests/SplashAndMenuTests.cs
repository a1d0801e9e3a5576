/*
 * Covers launch, the consent prompt, first-run defaults, the home page's exit prompt, the sound
 * toggle and the menu pages. Calls is used to see which native calls were made and in what order.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class SplashAndMenuTests
{
	[Fact]
	public void first_launch_asks_for_consent_and_a_second_launch_goes_straight_to_the_menu()
	{
		Start();
		// The whole call list at launch must match in this order. The splash is then hidden
		// between 0.45 s and 0.55 s.
		Assert.Equal(new[] { "hideAds(True)", "IntializeIntertital()", "setBuildForGplay(1)", "intailizeGPlusButton(0, 10, 0)",
			"intailizeGPlusText(#00a8e6, Recommend us, 9)", "hideplusOneButton(True)", "set_AppId(YOUR_APP_ID)", "isLogin()", "onSignInButtonClicked()" }, Calls);
		Assert.True(Shown("PrivacyPolicy_Prompt"));
		Wait(0.45f);
		Assert.DoesNotContain("hideSplashView()", Calls);
		Wait(0.1f);
		Assert.Contains("hideSplashView()", Calls);

		Tap("gamelogic_engine", "Privacy_Accept_Btn");
		Assert.Equal("menuScene", Application.loadedLevelName);
		Assert.Equal(1, Int("PolicyAccepted"));

		// Relaunching with the saved prefs, where PolicyAccepted is 1, skips the prompt.
		Start(System.IO.File.ReadAllText(Prefs));
		Assert.Equal("menuScene", Application.loadedLevelName);
		Assert.False(Script<gamelogic_engine>("gamelogic_engine").PrivacyPolicy_Prompt.self);
	}

	[Fact]
	public void the_first_menu_saves_the_defaults_and_holds_one_coin_collector()
	{
		Start();
		Tap("gamelogic_engine", "Privacy_Accept_Btn");
		Frame();
		// First-run defaults are 0 coins, 5 boosters, 4 hearts and every selection at 0.
		Assert.Equal(new[] { 0, 5, 4, 0, 0, 0, 0 }, new[] { "Total_Coins", "totalBoost", "Total_Hearts", "currentTexture", "currentTire", "currentBoostValue", "currentSpeed" }.Select(Int));
		Assert.Single(Engine.objects, o => o.name == "collectingCoins");
	}

	[Fact]
	public void a_saved_game_is_not_reset()
	{
		Menu("int Total_Coins = 70\nint totalBoost = 1\n");
		Assert.Equal(70, Int("Total_Coins"));
		Assert.Equal(1, Int("totalBoost"));
		// Keys already saved stop the reset, so Total_Hearts is not written.
		Assert.False(PlayerPrefs.HasKey("Total_Hearts"));
	}

	[Fact]
	public void escape_on_home_raises_the_exit_prompt_and_its_buttons_work()
	{
		Menu();
		Key(KeyCode.Escape);
		Assert.False(Shown("homePage"));
		// Opening the exit prompt hides ads, and closing it shows them again.
		Assert.Equal("hideAds(True)", Calls.Last());
		Assert.True(gamelogic_engine.is_show_prompt);

		var engine = Script<gamelogic_engine>("gamelogic_engine");
		Frame();
		// The prompt's games image starts as download_games and switches to more_games within half
		// a second.
		Assert.Equal("download_games", engine.games.name);
		Wait(0.5f);
		Assert.Equal("more_games", engine.games.name);

		// Clicks at fixed screen points hit the prompt's buttons. The first two report a url, the
		// third closes the prompt after two frames, and after reopening, the fourth exits.
		Engine.Click(350, 300);
		Frame();
		Assert.Contains("url: https://play.google.com/store/apps/details?id=actiongames.games.memonstercar", Reports);
		Engine.Click(350, 400);
		Frame();
		Assert.Contains("url: https://play.google.com/store/apps/developer?id=Example+Studio", Reports);
		Engine.Click(700, 300);
		Frame();
		Frame();
		Assert.False(gamelogic_engine.is_show_prompt);
		Assert.True(Shown("homePage"));
		Assert.Equal("hideAds(False)", Calls.Last());

		Key(KeyCode.Escape);
		Engine.Click(50, 300);
		Frame();
		Assert.Contains("exit_Activity()", Calls);
	}

	[Fact]
	public void sound_button_mutes_and_unmutes_the_music_and_the_effects()
	{
		Menu();
		Assert.Contains("play: Bg (loop)", Reports);
		AudioSource music = Script<AudioSource>("gamelogic_engine");
		Tap("UI Root", "soundONOFF");
		Frame();
		Assert.Equal(0, Int("muzic"));
		Assert.Equal("hil_sound_off", Sprite("btn_Sound"));
		Assert.Equal(0, music.volume);
		Tap("UI Root", "expand");
		// With sound off, button presses play no click sound.
		Assert.DoesNotContain("sound: ButtonClick", Reports);

		Tap("UI Root", "soundONOFF");
		Frame();
		Assert.Equal(1, Int("muzic"));
		Assert.Equal("hil_sound_on", Sprite("btn_Sound"));
		Assert.Equal(1, music.volume);
		Assert.Contains("sound: ButtonClick", Reports);
	}

	[Fact]
	public void a_stored_sound_setting_other_than_0_or_1_is_left_alone()
	{
		Menu("int muzic = 7\n");
		Tap("UI Root", "soundONOFF");
		// A stored 7 is neither on nor off, so the toggle leaves it alone and the sprite shows
		// off.
		Assert.Equal(7, Int("muzic"));
		Assert.Equal("hil_sound_off", Sprite("btn_Sound"));
	}

	[Fact]
	public void menu_pages_policy_palette_share_and_winner()
	{
		Menu();
		Tap("UI Root", "play");
		Assert.True(Shown("modePage"));
		Assert.False(Shown("homePage"));
		// Opening the mode page saves showTut as 1 and hides the plus-one button. Escape brings
		// back the home page and the button.
		Assert.Equal(1, Int("showTut"));
		Assert.Equal("hideplusOneButton(True)", Calls.Last());
		Key(KeyCode.Escape);
		Assert.True(Shown("homePage"));
		Assert.False(Shown("modePage"));
		Assert.Equal("hideplusOneButton(False)", Calls.Last());

		Tap("UI Root", "help");
		Assert.True(Shown("helpPage"));
		Tap("UI Root", "back");
		Assert.True(Shown("homePage"));

		Script<MainMenu>("UI Root").ScrollBar.value = 0.7f;
		Tap("UI Root", "Policy_Btn");
		// The policy prompt resets its scroll bar to 0 from the 0.7 set before.
		Assert.Equal(0, Script<UIScrollBar>("PrivacyPolicy_Prompt/ScrollBar").value);
		Assert.False(Shown("homePage"));
		Tap("UI Root", "Policy_Close");
		Assert.True(Shown("homePage"));

		Tap("UI Root", "expand");
		Assert.True(Find("expand_pallete").animation.IsPlaying("Anim_expandPallete"));
		Assert.True(Find("btn_Winner").animation.IsPlaying("Anim_Btn_Winner"));
		// A second expand plays the closing animations.
		Tap("UI Root", "expand");
		Assert.True(Find("expand_pallete").animation.IsPlaying("Anim_expandPallete2"));
		Assert.True(Find("btn_Sound").animation.IsPlaying("Anim_Btn_Sound 1"));

		Tap("UI Root", "share");
		Assert.Equal("ShareOption( check it out 'Mad Evil Monster Car' -http://www.studio.example/links/friendlink.aspx?id=YOUR_APP_ID)", Calls.Last());
		Tap("UI Root", "winner");
		// Share and winner each make one native call, checked as the last entry of Calls.
		Assert.Equal("onShowLeaderboardsRequested()", Calls.Last());
	}

	[Fact]
	public void one_escape_closes_only_the_page_that_is_open()
	{
		Menu();
		Tap("UI Root", "help");
		Key(KeyCode.Escape);
		// Escape on the help or policy page returns home without raising the exit prompt.
		Assert.True(Shown("homePage"));
		Assert.False(gamelogic_engine.is_show_prompt);

		Tap("UI Root", "Policy_Btn");
		Key(KeyCode.Escape);
		Assert.True(Shown("homePage"));
		Assert.False(Shown("PrivacyPolicy_Prompt"));
		Assert.False(gamelogic_engine.is_show_prompt);
	}
}
