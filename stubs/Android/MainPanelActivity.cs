// Stand-in for the app's Android activity (ads, sign-in, leaderboard, share, exit). Each call is
// printed as `activity: name(args)` and kept in Calls; nothing else is decided here. isLogin is
// false until onSignInButtonClicked; getInterval answers the AD_INTERVAL setting (default 2).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.games.apps.main
{
	public class MainPanelActivity
	{
		public static MainPanelActivity ctx = new MainPanelActivity();
		public readonly List<string> Calls = new List<string>();
		bool login;

		void Log(string name, params object[] args)
		{
			string call = name + "(" + string.Join(", ", args) + ")";
			Calls.Add(call);
			Engine.Report("activity: " + call);
		}

		public void hideAds(bool hide) { Log("hideAds", hide); }
		public void IntializeIntertital() { Log("IntializeIntertital"); }
		public void setBuildForGplay(string build) { Log("setBuildForGplay", build); }
		public void intailizeGPlusButton(int x, int y, int gravity) { Log("intailizeGPlusButton", x, y, gravity); }
		public void intailizeGPlusText(string color, string text, int size) { Log("intailizeGPlusText", color, text, size); }
		public void hideplusOneButton(bool hide) { Log("hideplusOneButton", hide); }
		public void set_AppId(string appId) { Log("set_AppId", appId); }
		public bool isLogin() { Log("isLogin"); return login; }
		public void onSignInButtonClicked() { Log("onSignInButtonClicked"); login = true; }
		public void hideSplashView() { Log("hideSplashView"); }
		public void exit_Activity() { Log("exit_Activity"); }
		public int getInterval() { Log("getInterval"); return int.Parse(Environment.GetEnvironmentVariable("AD_INTERVAL") ?? "2"); }
		public void loadInterstital(bool alternate) { Log("loadInterstital", alternate); }
		public void setAdLayout(int vertical, int horizontal) { Log("setAdLayout", vertical, horizontal); }
		public string ShareOption(string text) { Log("ShareOption", text); return text; }
		public void onShowLeaderboardsRequested() { Log("onShowLeaderboardsRequested"); }
		public void submitScoreOnGBoard(int score, string board) { Log("submitScoreOnGBoard", score, board); }
	}
}
