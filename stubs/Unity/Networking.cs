// Stand-in for Unity's UnityWebRequest: real HTTP through System.Net.Http, for running the scripts
// outside the engine. Requests for the maker's host (any host ending in ".example") go to the game server stand-in
// named by the environment variable GAME_SERVER_URL (e.g. "http://127.0.0.1:8765/"), keeping path and query;
// without it they fail as a network error ("no game server set") and nothing is sent.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
	public class DownloadHandler
	{
		internal byte[] data;
		public string text { get { return data == null ? null : Encoding.UTF8.GetString(data); } }
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient client = new HttpClient();

		UnityWebRequestAsyncOperation operation;

		public string url { get; set; }
		public string method { get; set; }
		public int timeout { get; set; }
		public DownloadHandler downloadHandler { get; set; } = new DownloadHandler();
		public long responseCode { get; private set; }
		public string error { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isError { get { return isNetworkError; } }

		public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET"); }

		public UnityWebRequestAsyncOperation Send()
		{
			if (operation != null) throw new InvalidOperationException("UnityWebRequest has already been sent");
			operation = new UnityWebRequestAsyncOperation { webRequest = this };
			string target = Redirect(url, out string why);
			if (target == null)
			{
				Fail(why);
				operation.Complete();
				return operation;
			}
			var op = operation;
			op.work = Task.Run(async () =>
			{
				try { await Exchange(target); }
				catch (Exception e) { Fail(e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host: " + e.Message); }
				finally { op.Complete(); }
			});
			return operation;
		}

		async Task Exchange(string target)
		{
			using (var msg = new HttpRequestMessage(new HttpMethod(method), target))
			{
				using (var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(timeout > 0 ? timeout : 30)))
				using (var reply = await client.SendAsync(msg, cts.Token))
				{
					byte[] data = await reply.Content.ReadAsByteArrayAsync();
					responseCode = (long)reply.StatusCode;
					if (downloadHandler != null) downloadHandler.data = data;
					if (responseCode >= 400) error = "HTTP/1.1 " + responseCode + " " + reply.ReasonPhrase;
				}
			}
		}

		void Fail(string why)
		{
			isNetworkError = true;
			responseCode = 0;
			error = why;
		}

		// Where the request really goes: the maker's host (*.example) is swapped for GAME_SERVER_URL.
		static string Redirect(string url, out string why)
		{
			why = null;
			if (!Uri.TryCreate(url, UriKind.Absolute, out Uri uri)) { why = "Malformed URL"; return null; }
			if (!uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase)) return url;
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server)) { why = "no game server set"; return null; }
			return server.TrimEnd('/') + uri.PathAndQuery;
		}

		public void Dispose() { }
	}
}
