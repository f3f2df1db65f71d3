// Stand-in for Unity's device and platform classes: Application, Screen, Time, Input (fed by the host), Debug,
// PlayerPrefs (kept in memory, saved to a file in persistentDataPath), Resources (over the host's asset table),
// SystemInfo, Handheld, WWW and the Android bridge (each Call recorded; nothing answers).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's platform classes for a host that reports an Android device with a fixed
	/// screen and a fixed frame step.
	/// </summary>
	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Application
	{
		static string dataPath = Path.Combine (Directory.GetCurrentDirectory (), "save");

		/// <summary>
		/// Always Android in this stub, where Unity reports the platform that is actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName { get; internal set; } = "";

		public static string persistentDataPath
		{
			get { return dataPath; }
			set { dataPath = value; Directory.CreateDirectory (value); PlayerPrefs.Reload (); }
		}

		public static void LoadLevel (string name) { Engine.LoadLevelLater (name); }

		/// <summary>
		/// Only prints the URL here, while Unity opens it in the browser or in the app that handles
		/// it.
		/// </summary>
		public static void OpenURL (string url) { Engine.Print ("[url] " + url); }

		// The player writes the saved values when the application quits.
		public static void Quit ()
		{
			PlayerPrefs.Save ();
			Engine.Print ("[quit]");
			Engine.QuitRequested = true;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 800 by 1280 in this stub, where Unity reports the current resolution.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 1280; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Time
	{
		public const float Step = 1f / 30f;
		static float scale = 1;
		internal static bool fixedStep;
		static float now;
		// Unity refuses Time in a script's constructor or field initializer: what is read there stays 0.
		[ThreadStatic] internal static bool constructing;

		public static float time { get { return constructing ? 0 : now; } }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		/// <summary>
		/// Always 1/30 of a second times timeScale here, and realtimeSinceStartup also gains 1/30
		/// each frame, while Unity measures real elapsed time for both.
		/// </summary>
		public static float deltaTime { get { return Step * scale; } }
		public static float fixedDeltaTime { get { return Step; } }
		public static float timeScale { get { return scale; } set { scale = value; } }

		internal static void NextFrame ()
		{
			frameCount++;
			now += deltaTime;
			realtimeSinceStartup += Step;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		Menu = 319, Mouse0 = 323
	}

	public static class Input
	{
		static Touch[] touchList = new Touch[0], nextTouches = new Touch[0];
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode> (), nextDown = new HashSet<KeyCode> ();
		static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int> ();
		static float tilt;
		static bool reset;
		static Vector2? nextTap;

		internal static void Clear ()
		{
			touchList = nextTouches = new Touch[0];
			down.Clear (); nextDown.Clear (); held.Clear ();
			tilt = 0;
			nextTap = null;
		}

		internal static void NextFrame ()
		{
			touchList = nextTouches;
			nextTouches = new Touch[0];
			down.Clear ();
			down.UnionWith (nextDown);
			nextDown.Clear ();
			foreach (KeyCode k in new List<KeyCode> (held.Keys))
				if (held[k]-- <= 0) held.Remove (k);
			GUI.tap = nextTap;
			mousePosition = nextTap == null ? mousePosition : new Vector3 (nextTap.Value.x, Screen.height - nextTap.Value.y, 0);
			nextTap = null;
			reset = false;
		}

		// Feeds for the next frame, in GUI coordinates (y down); touches report Unity's y up.
		internal static void FeedTap (float x, float y)
		{
			nextTap = new Vector2 (x, y);
			nextTouches = new[] { new Touch { position = new Vector2 (x, Screen.height - y), phase = TouchPhase.Ended, tapCount = 1, deltaTime = Time.Step } };
		}

		internal static void FeedDrag (float x, float y, float dx, float dy)
		{
			nextTouches = new[] { new Touch { position = new Vector2 (x + dx, Screen.height - y - dy), deltaPosition = new Vector2 (dx, -dy), phase = TouchPhase.Moved, deltaTime = Time.Step } };
		}

		internal static void FeedKey (KeyCode key, int frames)
		{
			nextDown.Add (key);
			held[key] = frames;
		}

		internal static void FeedTilt (float x) { tilt = x; }

		public static Vector3 mousePosition { get; private set; }
		public static Touch[] touches { get { return reset ? new Touch[0] : (Touch[])touchList.Clone (); } }
		public static int touchCount { get { return reset ? 0 : touchList.Length; } }
		public static Touch GetTouch (int index) { return touchList[index]; }
		public static bool GetMouseButtonDown (int button) { return button == 0 && GUI.tap != null && !reset; }
		public static bool GetKeyDown (KeyCode key) { return down.Contains (key) && !reset; }
		public static bool GetKey (KeyCode key) { return held.ContainsKey (key) && !reset; }
		public static Vector3 acceleration { get { return new Vector3 (tilt, 0, 0); } }
		public static float GetAxis (string axisName) { return axisName == "Horizontal" && !reset ? tilt : 0; }
		public static void ResetInputAxes () { reset = true; }
	}

	public static class Debug
	{
		public static void Log (object message) { Engine.Print (message == null ? "Null" : message.ToString ()); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static readonly object gate = new object ();

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "playerprefs.txt"); } }

		internal static void Reload () { lock (gate) values = null; }

		static Dictionary<string, object> Values ()
		{
			if (values != null) return values;
			values = new Dictionary<string, object> ();
			if (!File.Exists (FilePath)) return values;
			foreach (string line in File.ReadAllLines (FilePath))
			{
				string[] p = line.Split (new[] { '\t' }, 3);
				if (p.Length < 3) continue;
				string v = Uri.UnescapeDataString (p[2]);
				values[Uri.UnescapeDataString (p[0])] = p[1] == "i" ? (object)int.Parse (v) : p[1] == "f" ? (object)float.Parse (v, CultureInfo.InvariantCulture) : v;
			}
			return values;
		}

		static T Get<T> (string key, T def)
		{
			lock (gate)
			{
				object v;
				return Values ().TryGetValue (key, out v) && v is T ? (T)v : def;
			}
		}

		internal static SortedDictionary<string, object> All ()
		{
			lock (gate) return new SortedDictionary<string, object> (Values (), StringComparer.Ordinal);
		}

		static void Set (string key, object value) { lock (gate) Values ()[key] = value; }

		public static int GetInt (string key) { return Get (key, 0); }
		public static int GetInt (string key, int defaultValue) { return Get (key, defaultValue); }
		public static float GetFloat (string key) { return Get (key, 0f); }
		public static float GetFloat (string key, float defaultValue) { return Get (key, defaultValue); }
		public static string GetString (string key) { return Get (key, ""); }
		public static string GetString (string key, string defaultValue) { return Get (key, defaultValue); }
		public static void SetInt (string key, int value) { Set (key, value); }
		public static void SetFloat (string key, float value) { Set (key, value); }
		public static void SetString (string key, string value) { Set (key, value ?? ""); }
		public static bool HasKey (string key) { lock (gate) return Values ().ContainsKey (key); }

		public static void Save ()
		{
			lock (gate)
			{
				List<string> lines = new List<string> ();
				foreach (KeyValuePair<string, object> kv in Values ())
				{
					string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
					string v = kv.Value is float ? ((float)kv.Value).ToString ("R", CultureInfo.InvariantCulture) : kv.Value.ToString ();
					lines.Add (Uri.EscapeDataString (kv.Key) + "\t" + type + "\t" + Uri.EscapeDataString (v));
				}
				Directory.CreateDirectory (Application.persistentDataPath);
				File.WriteAllLines (FilePath, lines);
			}
		}
	}

	public static class Resources
	{
		public static Object Load (string path) { return Engine.LoadAsset (path); }

		public static Object Load (string path, Type type)
		{
			Object o = Engine.LoadAsset (path);
			return type.IsInstanceOfType (o) ? o : null;
		}

		public static Object[] LoadAll (string path) { return Engine.LoadFolder (path); }

		/// <summary>
		/// Does nothing and returns nothing here, while Unity's version frees unreferenced assets
		/// and returns an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets () { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier
		{
			get
			{
				uint h = 2166136261;
				// An FNV-1a hash of the host's machine name, so the value repeats across runs on
				// one machine, while Unity derives it from the device.
				foreach (char c in Environment.MachineName) h = (h ^ c) * 16777619;
				return "device" + h.ToString ("x8");
			}
		}
	}

	public static class Handheld
	{
		public static void Vibrate () { Engine.Print ("[vibrate]"); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	// Fetches the URL at once (http, or a file path).
	public class WWW
	{
		public readonly string url;
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; }
		public string text { get { return bytes == null ? "" : System.Text.Encoding.UTF8.GetString (bytes); } }

		public WWW (string url)
		{
			this.url = url;
			try
			{
				if (url.StartsWith ("http"))
					using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (12) })
						bytes = client.GetByteArrayAsync (url).Result;
				else bytes = File.ReadAllBytes (url.StartsWith ("file://") ? url.Substring (7) : url);
			}
			catch (Exception e) { error = e.GetBaseException ().Message; }
			isDone = true;
		}
	}

	public class AndroidJavaObject
	{
		protected readonly string className;

		/// <summary>Every call made on an Android object, as "method(arg, arg)", for tests and the host.</summary>
		public static readonly List<string> Calls = new List<string> ();

		/// <summary>
		/// The arguments are dropped and no Java object is created, unlike Unity, which constructs
		/// one.
		/// </summary>
		public AndroidJavaObject (string className, params object[] args) { this.className = className; }

		public void Call (string methodName, params object[] args)
		{
			string line = methodName + "(" + string.Join (", ", Array.ConvertAll (args ?? new object[0], a => a == null ? "null" : a.ToString ())) + ")";
			lock (Calls) Calls.Add (line);
			Engine.Print ("[activity] " + line);
		}

		public T Call<T> (string methodName, params object[] args)
		{
			Call (methodName, args);
			return default (T);
		}

		public T GetStatic<T> (string fieldName)
		{
			// Any type other than AndroidJavaObject gives default(T) here, while Unity reads the
			// Java static field.
			if (typeof (T) == typeof (AndroidJavaObject)) return (T)(object)new AndroidJavaObject (className + "." + fieldName);
			return default (T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
