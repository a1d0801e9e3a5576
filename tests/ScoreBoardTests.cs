/*
 * Checks the score board that opens after a new best. The game's WWW requests are pointed through
 * the WWW_HOST variable either at a local ScoreServer or at a port with no listener, to see the
 * failure notice.
 */
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Game;

public class ScoreBoardTests
{
	/// <summary>A loopback port that nothing listens on.</summary>
	static int FreePort()
	{
		// Port 0 lets the OS pick a free port, which is read back and released at once, so nothing
		// listens there until a ScoreServer is started on it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	/// <summary>A run that drives a little and ends, with WWW pointed at the port.</summary>
	static void RunAndDie(int port)
	{
		Drive();
		Environment.SetEnvironmentVariable("WWW_HOST", "127.0.0.1:" + port);
		Tap("BigFoot", "gasOn");
		Wait(1.5f);
		// A fill of 0 ends the run, and 3.4 s waits out the death sequence.
		Find("HealthMeter").GetComponent<UISprite>().fillAmount = 0;
		Wait(3.4f);
	}

	[Fact]
	public void a_new_best_opens_the_board_which_posts_the_score()
	{
		int port = FreePort();
		using (var server = new ScoreServer(port))
		{
			RunAndDie(port);
			string score = Vehicle2D.score.ToString();
			Assert.True(Shown("Panel - SubmitBoard"));
			Assert.False(Shown("gameOverPage"));
			Assert.Equal(score, Text("ScoreText"));
			Assert.Equal("Enter Name", Text("NameText"));

			Tap("Panel - SubmitBoard", "character_id", "icon_7");
			Assert.Equal("character_7", Sprite("Character"));
			Tap("Panel - SubmitBoard", "submitButtonClick");
			// The default name posts nothing, but it is still saved along with the score.
			Assert.Empty(server.Forms);
			Assert.Equal("Enter Name", PlayerPrefs.GetString("NameId"));
			Assert.Equal(score, PlayerPrefs.GetString("ScoreId"));

			Script<UILabel>("NameText").text = "Ada";
			Find("Panel - SubmitBoard").SendMessage("submitButtonClick", null);
			Assert.False(Shown("Icon List") || Shown("SubmitButton") || Shown("NameSprite"));
			Assert.Equal("Submitting Score...", Text("NoticeBoardText"));
			Frame();
			var form = server.Forms[0];
			// The posted form carries the game id, the typed name, the score, the chosen icon and
			// the device id, plus a star rating from 1 to 5 and a parseable date.
			Assert.Equal(new[] { "1072", "Ada", score, "7", SystemInfo.deviceUniqueIdentifier },
				new[] { form["gameid"], form["name"], form["score"], form["iconid"], form["uid"] });
			Assert.InRange(int.Parse(form["star"]), 1, 5);
			Assert.True(DateTime.TryParse(form["date"], out _));
			Assert.Equal("Submit Score Successfully!!!", Text("NoticeBoardText"));
			Assert.True(Shown("OkName"));

			Tap("Panel - SubmitBoard", "editButtonClick");
			Assert.True(Shown("NameSprite"));
			Assert.False(Shown("DefaultNameText"));
			Tap("Panel - SubmitBoard", "okButtonClick");
			Assert.True(Shown("gameOverPage"));
			Assert.False(Shown("Panel - SubmitBoard"));
		}
	}

	[Fact]
	public void without_a_score_server_the_board_says_to_try_later()
	{
		RunAndDie(FreePort());
		Script<UILabel>("NameText").text = "Ada";
		Tap("Panel - SubmitBoard", "submitButtonClick");
		// With no listener the request fails and the board asks to try later.
		Assert.Equal("Please try after sometime...", Text("NoticeBoardText"));
		Assert.True(Shown("OkName"));
	}

	[Fact]
	public void a_score_of_0_is_saved_but_not_posted()
	{
		int port = FreePort();
		using (var server = new ScoreServer(port))
		{
			RunAndDie(port);
			Vehicle2D.score = 0;
			// SetStart runs again so the board picks up the score of 0 set just before.
			Script<SubmitScoreUI>("Panel - SubmitBoard").SetStart();
			Script<UILabel>("NameText").text = "Ada";
			Tap("Panel - SubmitBoard", "submitButtonClick");
			Assert.Equal("0", PlayerPrefs.GetString("ScoreId"));
			Assert.Equal("Ada", PlayerPrefs.GetString("NameId"));
			Assert.Empty(server.Forms);
			Assert.True(Shown("SubmitButton"));
		}
	}
}
