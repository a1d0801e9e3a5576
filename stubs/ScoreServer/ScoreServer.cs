// Stand-in for the game's score server: on loopback, it answers a POST to
// /unity/games/savescore.aspx with 200, prints the form's fields and keeps them in Forms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;

public sealed class ScoreServer : IDisposable
{
	readonly HttpListener listener = new HttpListener();
	public readonly List<Dictionary<string, string>> Forms = new List<Dictionary<string, string>>();

	public ScoreServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext call;
			try { call = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			if (call.Request.HttpMethod == "POST" && call.Request.Url.AbsolutePath == "/unity/games/savescore.aspx")
			{
				string body = new StreamReader(call.Request.InputStream).ReadToEnd();
				Dictionary<string, string> form = body.Split('&').Select(f => f.Split('='))
					.ToDictionary(f => WebUtility.UrlDecode(f[0]), f => WebUtility.UrlDecode(f.Length > 1 ? f[1] : ""));
				lock (Forms) Forms.Add(form);
				Engine.Report("score server: " + string.Join(" ", form.Select(f => f.Key + "=" + f.Value)));
			}
			else call.Response.StatusCode = 404;
			call.Response.Close();
		}
	}

	public void Dispose() { listener.Close(); }
}
