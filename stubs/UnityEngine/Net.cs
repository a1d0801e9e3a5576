// Stand-in for the Unity engine (not Unity's code): WWW sends its POST for real over HTTP, to the
// host and port that the WWW_HOST setting names (default 127.0.0.1), so no run leaves this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(WebUtility.UrlEncode(fieldName) + "=" + WebUtility.UrlEncode(value)); }
		public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		string _error, _text = "";
		bool done;

		public WWW(string url, byte[] postData)
		{
			var uri = new UriBuilder(url);
			string[] host = (Environment.GetEnvironmentVariable("WWW_HOST") ?? "127.0.0.1").Split(':');
			uri.Host = host[0];
			if (host.Length > 1) uri.Port = int.Parse(host[1]);
			var content = new ByteArrayContent(postData);
			content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
			request = client.PostAsync(uri.Uri, content);
		}

		/// <summary>Waits for the answer; a coroutine that yields this WWW resumes after it.</summary>
		internal void Finish()
		{
			if (done) return;
			try
			{
				HttpResponseMessage answer = request.Result;
				_text = answer.Content.ReadAsStringAsync().Result;
				if (!answer.IsSuccessStatusCode) _error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (AggregateException e) { _error = e.InnerExceptions.First().Message; }
			done = true;
		}

		public bool isDone { get { if (request.IsCompleted) Finish(); return done; } }
		public string error { get { return isDone ? _error : null; } }
		public string text { get { return isDone ? _text : ""; } }
	}
}
