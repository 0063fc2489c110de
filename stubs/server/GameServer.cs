// Stand-in for the game server (ad list, hint texts, clear send): a plain loopback HTTP server
// that serves the files under www/ by the request's path and prints each request it gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;

public class GameServer
{
	readonly HttpListener listener = new HttpListener ();
	readonly string root;
	public readonly List<string> Requests = new List<string> ();
	public string Url { get; private set; }

	public GameServer (string root, int port)
	{
		this.root = root;
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add (Url);
	}

	public void Start ()
	{
		listener.Start ();
		new Thread (Serve) { IsBackground = true }.Start ();
	}

	public void Stop ()
	{
		listener.Close ();
	}

	void Serve ()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try { context = listener.GetContext (); } catch (Exception) { return; }
			string line = context.Request.HttpMethod + " " + context.Request.Url.PathAndQuery;
			lock (Requests) Requests.Add (line);
			string file = Path.Combine (root, context.Request.Url.AbsolutePath.TrimStart ('/'));
			byte[] body = File.Exists (file) ? File.ReadAllBytes (file) : Encoding.UTF8.GetBytes ("not found");
			context.Response.StatusCode = File.Exists (file) ? 200 : 404;
			Console.WriteLine ("[server] " + line + " -> " + context.Response.StatusCode);
			context.Response.OutputStream.Write (body, 0, body.Length);
			context.Response.Close ();
		}
	}

	static void Main (string[] args)
	{
		int port = args.Length > 0 ? int.Parse (args [0]) : 8765;
		GameServer server = new GameServer (Path.Combine (AppContext.BaseDirectory, "www"), port);
		server.Start ();
		Console.WriteLine ("[server] serving www/ at " + server.Url + " (set GAME_SERVER_URL to it)");
		Thread.Sleep (Timeout.Infinite);
	}
}
