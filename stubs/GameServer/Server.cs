// Stand-in for the studio's leaderboard/social server: an HttpListener on 127.0.0.1 (a free port)
// that keeps users and scores in memory and serves the share-link XML the home page reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	public class User
	{
		public int Id;
		public string Device;
		public string Name;
		public string Icon;
		public string Country;

		public User Copy () { return (User)MemberwiseClone (); }
	}

	public partial class Server : IDisposable
	{
		HttpListener listener;
		Thread acceptThread;
		readonly object gate = new object ();
		readonly List<string> requests = new List<string> ();

		// base URL with a trailing slash, what HighScoreService.URL is set to
		public string Url { get; private set; }
		// the share-link XML that GUIHomePage.loadXML reads
		public string ShareXmlUrl { get { return Url + "share.xml"; } }
		// the share link (the address of the element name="129"); the game only passes it on in share texts
		public string ShareUrl { get { return Url + "share"; } }

		// "METHOD path?query body" for each request received, oldest first
		public List<string> Requests {
			get { lock (gate) return new List<string> (requests); }
		}

		// a copy of the users kept, by id
		public Dictionary<int, User> Users {
			get {
				Dictionary<int, User> copy = new Dictionary<int, User> ();
				lock (gate)
					foreach (KeyValuePair<int, User> p in users)
						copy [p.Key] = p.Value.Copy ();
				return copy;
			}
		}

		public Server ()
		{
			for (int attempt = 0; ; attempt++) {
				TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
				probe.Start ();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop ();
				HttpListener l = new HttpListener ();
				l.Prefixes.Add ("http://127.0.0.1:" + port + "/");
				try {
					l.Start ();
				} catch (HttpListenerException) {
					l.Close ();
					if (attempt >= 20)
						throw;
					continue;
				}
				listener = l;
				Url = "http://127.0.0.1:" + port + "/";
				break;
			}
			acceptThread = new Thread (Accept) { IsBackground = true, Name = "GameServer" };
			acceptThread.Start ();
		}

		void Accept ()
		{
			HttpListener l = listener;
			while (true) {
				HttpListenerContext context;
				try {
					context = l.GetContext ();
				} catch (Exception) {
					return;	// stopped
				}
				ThreadPool.QueueUserWorkItem (Handle, context);
			}
		}

		void Handle (object state)
		{
			HttpListenerContext context = (HttpListenerContext)state;
			try {
				HttpListenerRequest request = context.Request;
				string body = string.Empty;
				if (request.HasEntityBody)
					using (StreamReader reader = new StreamReader (request.InputStream, Encoding.UTF8))
						body = reader.ReadToEnd ();
				string path = request.RawUrl.TrimStart ('/');
				int q = path.IndexOf ('?');
				string query = q >= 0 ? path.Substring (q + 1) : string.Empty;
				path = Uri.UnescapeDataString (q >= 0 ? path.Substring (0, q) : path);
				// GET parameters come appended raw (the URL may escape what is not ASCII);
				// POST bodies are k=v&k=v, raw UTF-8, never escaped
				Dictionary<string, string> args = Split (Uri.UnescapeDataString (query));
				if (request.HttpMethod == "POST")
					foreach (KeyValuePair<string, string> p in Split (body))
						args [p.Key] = p.Value;

				string type = "application/json; charset=utf-8";
				string answer;
				lock (gate) {
					requests.Add (request.HttpMethod + " " + Uri.UnescapeDataString (request.RawUrl.TrimStart ('/')) + (body.Length > 0 ? " " + body : string.Empty));
					if (request.HttpMethod == "GET" && path == "share.xml") {
						type = "text/xml; charset=utf-8";
						answer = "<?xml version=\"1.0\" encoding=\"utf-8\"?><aeconfig><item name=\"128\" address=\"" + Url + "\"/><item name=\"129\" address=\"" + ShareUrl + "\"/></aeconfig>";
					} else
						answer = Answer (request.HttpMethod, path, args);
				}
				byte[] data = Encoding.UTF8.GetBytes (answer);
				context.Response.StatusCode = 200;
				context.Response.ContentType = type;
				context.Response.ContentLength64 = data.Length;
				context.Response.OutputStream.Write (data, 0, data.Length);
				context.Response.Close ();
			} catch (Exception) {
				try { context.Response.Abort (); } catch (Exception) { }
			}
		}

		static Dictionary<string, string> Split (string text)
		{
			Dictionary<string, string> args = new Dictionary<string, string> ();
			foreach (string pair in text.Split ('&')) {
				int eq = pair.IndexOf ('=');
				if (eq > 0)
					args [pair.Substring (0, eq)] = pair.Substring (eq + 1);
			}
			return args;
		}

		public void Dispose ()
		{
			HttpListener l = listener;
			listener = null;
			if (l == null)
				return;
			try { l.Close (); } catch (Exception) { }
			acceptThread.Join (2000);
		}
	}
}
