// Base of the tests: starts the game as the host does (the host's scene table, the game server stand-in, a fresh
// save folder), then drives frames and taps. Each test sets the saved values and Config fields it relies on.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	/// <summary>
	/// There is one server and one scene table for the whole run, and tests run one at a time.
	/// Users and scores saved on the server outlast each test, so every new user gets a fresh
	/// device id.
	/// </summary>
	static GameServer.Server server;
	/// <summary>
	/// xUnit makes a new instance for each test, so each test gets its own empty save folder.
	/// </summary>
	readonly string saveFolder = Path.Combine (Path.GetTempPath (), "game-tests-" + Guid.NewGuid ().ToString ("N"));

	protected static GameServer.Server Server { get { return server; } }

	protected GameTest ()
	{
		if (server == null)
		{
			server = new GameServer.Server ();
			Scenes.Register ();
		}
		// These are reset on every test, since tests point HighScoreService.URL at their own
		// servers or at a closed port.
		HighScoreService.URL = server.Url;
		GUIHomePage.shareXmlUrl = server.ShareXmlUrl;
		Engine.Output = null;
		Engine.Clear ();
		Application.persistentDataPath = saveFolder;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Time.timeScale = 1;
		lock (AndroidJavaObject.Calls) AndroidJavaObject.Calls.Clear ();
		AudioSource.Played.Clear ();
	}

	public void Dispose ()
	{
		Engine.Clear ();
		if (Directory.Exists (saveFolder)) Directory.Delete (saveFolder, true);
	}

	protected static void Load (string scene) { Engine.LoadLevel (scene); }

	// The address of a port on this machine where nothing listens.
	protected static string ClosedPort ()
	{
		// Port 0 lets the system pick a free port. Once the listener stops, nothing listens there.
		TcpListener l = new TcpListener (IPAddress.Loopback, 0);
		l.Start ();
		int port = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop ();
		return "http://127.0.0.1:" + port + "/";
	}

	// A server of the test's own on this machine: each request (method, path and query, body) gets what answer returns.
	protected static string Serve (Func<string, string, string, string> answer)
	{
		string url = ClosedPort ();
		HttpListener listener = new HttpListener ();
		listener.Prefixes.Add (url);
		listener.Start ();
		// A background thread never keeps the process alive. Each request runs on the pool, so a
		// slow answer does not hold up the next one.
		new Thread (() => {
			while (true)
			{
				HttpListenerContext c = listener.GetContext ();
				ThreadPool.QueueUserWorkItem (_ => {
					try
					{
						string body = new StreamReader (c.Request.InputStream).ReadToEnd ();
						// RawUrl starts with '/', which is dropped so answers see paths such as
						// "Social/userLogin...".
						byte[] reply = Encoding.UTF8.GetBytes (answer (c.Request.HttpMethod, c.Request.RawUrl.Substring (1), body));
						c.Response.OutputStream.Write (reply, 0, reply.Length);
						c.Response.Close ();
					}
					catch (Exception) { }
				});
			}
		}) { IsBackground = true }.Start ();
		return url;
	}

	protected static void Frames (int n) { Engine.Frames (n); }

	protected static void Press (string name, int k = 1) { Assert.True (Engine.Press (name, k), "the last frame drew no button " + name); }

	protected static bool Drawn (string name)
	{
		foreach (DrawItem d in GUI.LastFrame) if (d.Named (name)) return true;
		return false;
	}

	// Runs frames until the condition holds (the game's threads answer in real time), at most for a few seconds.
	protected static bool Until (Func<bool> condition, int seconds = 10)
	{
		DateTime end = DateTime.Now.AddSeconds (seconds);
		while (!condition ())
		{
			if (DateTime.Now > end) return false;
			Engine.Frame ();
			// The pause lets the game's threads run between frames.
			Thread.Sleep (5);
		}
		return true;
	}
}
