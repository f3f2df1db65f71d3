// Stand-in for the Unity player loop: the scene's objects, one frame (FixedUpdate and the physics step, Update,
// coroutines and Invoke timers, LateUpdate, OnGUI, pending Destroy and LoadLevel), messages found by name,
// scene builders, the asset table that Resources serves, Instantiate's deep copy, and the log.
// The host and the tests drive it; the game never calls Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> scene = new List<GameObject> ();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>> ();
		static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action> ();
		static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>> ();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object> ();
		static readonly Dictionary<string, List<string>> folders = new Dictionary<string, List<string>> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		static readonly object logLock = new object ();
		static List<MonoBehaviour> awakeQueue;
		static string pendingLevel;
		internal static int buildingAssets;
		internal static bool loadingScene;

		/// <summary>Where log lines, scene loads, activity calls and opened URLs go (the host prints them).</summary>
		public static Action<string> Output = Console.WriteLine;
		/// <summary>Every line written through Output, for tests to read.</summary>
		public static readonly List<string> Log = new List<string> ();
		/// <summary>Exceptions thrown by the game's messages; Unity logs them and goes on with the next script.</summary>
		public static readonly List<Exception> Errors = new List<Exception> ();
		public static bool QuitRequested;

		// As the player does, an error on one of the game's own threads is logged and the game goes on.
		static Engine ()
		{
			System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler (e => { Fail (e); return true; });
		}

		public static void Print (string line)
		{
			lock (logLock)
			{
				Log.Add (line);
				if (Output != null) Output (line);
			}
		}

		// ---- scenes and assets (set up by the host) ----

		public static void AddScene (string name, Action build) { sceneBuilders[name] = build; }

		public static void AddPrefab (string path, Func<GameObject> build) { prefabBuilders[path] = build; }

		public static void AddAsset (string path, Object asset)
		{
			asset.name = path.Substring (path.LastIndexOf ('/') + 1);
			assets[path] = asset;
			int slash = path.LastIndexOf ('/');
			string folder = slash < 0 ? "" : path.Substring (0, slash);
			if (!folders.ContainsKey (folder)) folders[folder] = new List<string> ();
			if (!folders[folder].Contains (path)) folders[folder].Add (path);
		}

		internal static Object LoadAsset (string path)
		{
			Object asset;
			if (assets.TryGetValue (path, out asset)) return asset;
			Func<GameObject> build;
			// A path with no asset or prefab still gives a blank Texture2D or AudioClip here,
			// unlike Unity's Resources.Load, which gives null.
			if (prefabBuilders.TryGetValue (path, out build))
			{
				buildingAssets++;
				try { asset = build (); }
				finally { buildingAssets--; }
			}
			else if (path.StartsWith ("Sound/")) asset = new AudioClip ();
			else asset = new Texture2D (64, 64);
			asset.name = path.Substring (path.LastIndexOf ('/') + 1);
			assets[path] = asset;
			return asset;
		}

		internal static Object[] LoadFolder (string folder)
		{
			List<Object> found = new List<Object> ();
			List<string> paths;
			if (folders.TryGetValue (folder.TrimEnd ('/'), out paths))
				foreach (string p in paths) found.Add (LoadAsset (p));
			return found.ToArray ();
		}

		/// <summary>Builds an object tree as a prefab asset: no Awake, not in the scene, not found by Find.</summary>
		public static GameObject BuildAsset (Func<GameObject> build)
		{
			buildingAssets++;
			try { return build (); }
			finally { buildingAssets--; }
		}

		internal static void LoadLevelLater (string name) { pendingLevel = name; }

		/// <summary>Loads a scene now, as the end of a frame does after Application.LoadLevel.</summary>
		public static void LoadLevel (string name)
		{
			Action build;
			if (!sceneBuilders.TryGetValue (name, out build))
			{
				Print ("[scene] " + name + " is not joined yet");
				return;
			}
			Print ("[scene] " + name);
			foreach (GameObject go in scene.ToArray ())
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow (go);
			Physics.Forget ();
			Application.loadedLevelName = name;
			awakeQueue = new List<MonoBehaviour> ();
			loadingScene = true;
			try { build (); }
			finally
			{
				List<MonoBehaviour> queue = awakeQueue;
				awakeQueue = null;
				loadingScene = false;
				foreach (MonoBehaviour b in queue) Awake (b);
			}
		}

		/// <summary>Destroys every scene object, kept ones too, and forgets the input: a fresh player.</summary>
		public static void Clear ()
		{
			foreach (GameObject go in scene.ToArray ()) DestroyNow (go);
			pendingDestroy.Clear ();
			pendingLevel = null;
			Physics.Forget ();
			Input.Clear ();
			GUI.Clear ();
			QuitRequested = false;
			Errors.Clear ();
			lock (logLock) Log.Clear ();
		}

		// ---- registry ----

		internal static void Register (GameObject go) { scene.Add (go); }

		internal static IEnumerable<GameObject> SceneObjects () { return scene.ToArray (); }

		internal static IEnumerable<T> SceneComponents<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (GameObject go in scene)
				foreach (Component c in go.components)
					if (c is T && !c.destroyed) found.Add ((T)c);
			return found;
		}

		internal static void ComponentAdded (Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (c.owner.isAsset || b == null) return;
			behaviours.Add (b);
			if (awakeQueue != null) awakeQueue.Add (b);
			else if (b.gameObject.activeInHierarchy) Awake (b);
		}

		internal static void Activated (GameObject go)
		{
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour> ())
				if (awakeQueue == null) Awake (b);
		}

		static void Awake (MonoBehaviour b)
		{
			if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
			b.awoken = true;
			Send (b, "Awake", null);
		}

		// As the inspector's data would: each public Texture, Font, AudioClip or GUIStyle field still null gets a
		// blank placeholder named after the field.
		internal static void FillSerialized (Component c)
		{
			// In Unity, a field the inspector leaves empty stays null. Here only null fields are
			// filled, so values from initializers are kept.
			foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.GetValue (c) != null) continue;
				object value = null;
				if (f.FieldType == typeof (GUIStyle)) value = new GUIStyle { name = f.Name };
				else if (f.FieldType == typeof (Texture) || f.FieldType == typeof (Texture2D)) value = new Texture2D (64, 64) { name = f.Name };
				else if (f.FieldType == typeof (Font)) value = new Font { name = f.Name };
				else if (f.FieldType == typeof (AudioClip)) value = new AudioClip { name = f.Name };
				if (value != null) f.SetValue (c, value);
			}
		}

		/// <summary>The saved values (PlayerPrefs), sorted by key.</summary>
		public static SortedDictionary<string, object> SavedValues () { return PlayerPrefs.All (); }

		internal static Type FindType (string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies ())
			{
				Type t = a.GetType (name) ?? a.GetType ("UnityEngine." + name);
				if (t != null) return t;
			}
			throw new ArgumentException ("no class named " + name);
		}

		// ---- messages ----

		static MethodInfo FindMethod (Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			lock (methods)
			{
				if (methods.TryGetValue (key, out found)) return found;
				for (Type t = type; t != null && found == null; t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters ().Length <= 1 && (found == null || m.GetParameters ().Length > 0))
							found = m;
				methods[key] = found;
			}
			return found;
		}

		/// <summary>Sends a message to one component: the method of that name, with or without its one argument.</summary>
		public static void Send (Component c, string name, object value)
		{
			MethodInfo m = FindMethod (c.GetType (), name);
			if (m == null) return;
			object[] args = m.GetParameters ().Length == 0 ? null : new object[] { value };
			try { m.Invoke (c, args); }
			catch (TargetInvocationException e) { Fail (e.InnerException); }
		}

		static void Fail (Exception e)
		{
			lock (logLock) Errors.Add (e);
			Print ("[error] " + e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Sends a message to every active object's scripts, as the player does for OnApplicationPause.</summary>
		public static void Broadcast (string name, object value)
		{
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (!b.destroyed && b.gameObject.activeInHierarchy) Send (b, name, value);
		}

		// ---- input, each followed by its frames ----

		public static void Tap (float x, float y) { Input.FeedTap (x, y); Frame (); }

		/// <summary>Taps the k-th button (1-based) that the last frame drew with this text, texture or style.</summary>
		public static bool Press (string name, int k)
		{
			Vector2? centre = GUI.Press (name, k);
			if (centre == null) return false;
			Input.FeedTap (centre.Value.x, centre.Value.y);
			Frame ();
			return true;
		}

		public static void Drag (float x, float y, float dx, float dy) { Input.FeedDrag (x, y, dx, dy); Frame (); }

		public static void Key (KeyCode key) { Input.FeedKey (key, 1); Frame (); }

		public static void Hold (KeyCode key, int frames) { Input.FeedKey (key, frames); Frames (frames); }

		public static void Tilt (float x) { Input.FeedTilt (x); }

		public static void Type (string text) { GUI.Type (text); }

		// ---- one frame ----

		public static void Frames (int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) Frame ();
		}

		public static void Frame ()
		{
			Time.NextFrame ();
			Input.NextFrame ();
			RunStarts ();
			// Exactly one FixedUpdate and one physics step of the whole deltaTime run per frame
			// here. Unity instead runs as many fixed steps of fixedDeltaTime as the elapsed time
			// needs, possibly none.
			if (Time.timeScale > 0)
			{
				Time.fixedStep = true;
				Call ("FixedUpdate");
				Physics.Step (Time.deltaTime);
				Time.fixedStep = false;
			}
			RunStarts ();
			Call ("Update");
			RunTimers ();
			Call ("LateUpdate");
			GUI.BeginFrame ();
			Call ("OnGUI");
			foreach (GUITexture t in SceneComponents<GUITexture> ())
				if (t.enabled && t.gameObject.activeInHierarchy) GUI.Record ("GUITexture", null, t.texture, null, t.pixelInset);
			GUI.EndFrame ();
			foreach (KeyValuePair<Object, float> d in pendingDestroy.ToArray ())
				if (d.Value <= Time.time)
				{
					pendingDestroy.Remove (d);
					DestroyNow (d.Key);
				}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadLevel (level);
			}
		}

		static bool Live (MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void RunStarts ()
		{
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (!b.started && b.awoken && Live (b))
				{
					b.started = true;
					Send (b, "Start", null);
				}
		}

		static void Call (string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray ())
				if (b.started && Live (b)) Send (b, message, null);
		}

		static void RunTimers ()
		{
			foreach (MonoBehaviour b in behaviours.ToArray ())
			{
				if (b.destroyed || !b.gameObject.activeInHierarchy) continue;
				foreach (KeyValuePair<string, float> i in b.invokes.ToArray ())
					if (i.Value <= Time.time && b.invokes.Remove (i)) Send (b, i.Key, null);
				foreach (Coroutine co in b.coroutines.ToArray ())
					if (co.waitUntil <= Time.time && (co.waitFor == null || co.waitFor.done)) Step (b, co);
			}
		}

		internal static void Step (MonoBehaviour b, Coroutine co)
		{
			co.waitFor = null;
			while (co.routines.Count > 0)
			{
				IEnumerator r = co.routines.Peek ();
				bool more;
				try { more = r.MoveNext (); }
				catch (Exception e) { Fail (e); more = false; co.routines.Clear (); break; }
				if (!more) { co.routines.Pop (); continue; }
				object y = r.Current;
				if (y is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) co.waitFor = (Coroutine)y;
				else if (y is IEnumerator) { co.routines.Push ((IEnumerator)y); continue; }
				return;
			}
			co.done = true;
			b.coroutines.Remove (co);
		}

		// ---- destroy ----

		internal static void ScheduleDestroy (Object o, float when) { pendingDestroy.Add (new KeyValuePair<Object, float> (o, when)); }

		internal static void DestroyNow (Object o)
		{
			if (Object.IsNull (o)) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray ()) DestroyNow (child.gameObject);
				foreach (Component c in go.components) Forget (c);
				if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
				scene.Remove (go);
				go.destroyed = true;
				return;
			}
			Component comp = o as Component;
			// Destroying a Transform does nothing here; Unity also refuses it, but logs an error.
			if (comp is Transform) return;
			if (comp != null)
			{
				Forget (comp);
				comp.owner.components.Remove (comp);
				return;
			}
			o.destroyed = true;
		}

		static void Forget (Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour && behaviours.Remove ((MonoBehaviour)c) && ((MonoBehaviour)c).awoken) Send (c, "OnDestroy", null);
		}

		// ---- Instantiate ----

		internal static Object Clone (Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject;
			Component sourceComponent = original as Component;
			if (sourceComponent != null) source = sourceComponent.gameObject;
			if (source == null) throw new ArgumentException ("Instantiate: not a GameObject or Component");
			Dictionary<object, object> map = new Dictionary<object, object> ();
			List<MonoBehaviour> added = new List<MonoBehaviour> ();
			List<MonoBehaviour> outerQueue = awakeQueue;
			awakeQueue = added;
			GameObject copy;
			try
			{
				copy = CopyTree (source, null, map);
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields ((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { awakeQueue = outerQueue; }
			copy.name = source.name + "(Clone)";
			copy.transform.localScale = source.transform.localScale;
			copy.transform.position = position ?? source.transform.position;
			copy.transform.rotation = rotation ?? source.transform.rotation;
			foreach (MonoBehaviour b in added)
				if (awakeQueue != null) awakeQueue.Add (b);
				else Awake (b);
			return sourceComponent != null ? (Object)map[sourceComponent] : copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject (source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeFlag = source.activeFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			if (parent != null)
			{
				copy.transform.parent = parent;
				copy.transform.localPosition = source.transform.localPosition;
				copy.transform.localRotation = source.transform.localRotation;
				copy.transform.localScale = source.transform.localScale;
			}
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = Construct (c.GetType ());
				cc.owner = copy;
				copy.components.Add (cc);
				map[c] = cc;
				ComponentAdded (cc);
			}
			foreach (Transform child in source.transform.children) CopyTree (child.gameObject, copy.transform, map);
			return copy;
		}

		// A new component: its constructor and field initializers run without Time, as in Unity.
		internal static Component Construct (Type type)
		{
			Time.constructing = true;
			try { return (Component)Activator.CreateInstance (type, true); }
			finally { Time.constructing = false; }
		}

		// The engine's own components copy all their state; the game's scripts copy their public (serialized) fields.
		static void CopyFields (Component from, Component to, Dictionary<object, object> map)
		{
			bool engine = from.GetType ().Assembly == typeof (Engine).Assembly;
			for (Type t = from.GetType (); t != typeof (Component); t = t.BaseType)
			{
				bool own = t.Assembly == typeof (Engine).Assembly;
				if (t == typeof (MonoBehaviour)) continue;
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
				// Non-public fields of the game's scripts are never copied here, even with
				// SerializeField, unlike Unity's Instantiate, which copies every serialized field.
				if (engine || own) flags |= BindingFlags.NonPublic;
				foreach (FieldInfo f in t.GetFields (flags))
				{
					if (f.IsInitOnly) continue;
					f.SetValue (to, Remap (f.GetValue (from), map));
				}
			}
			Renderer r = to as Renderer;
			if (r != null) r.CopyMaterials ();
		}

		static object Remap (object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value != null && !(value is string) && map.TryGetValue (value, out mapped)) return mapped;
			Array array = value as Array;
			if (array != null && array.GetType ().GetElementType () is Type et && typeof (Object).IsAssignableFrom (et))
			{
				Array copy = (Array)array.Clone ();
				for (int i = 0; i < copy.Length; i++) copy.SetValue (Remap (copy.GetValue (i), map), i);
				return copy;
			}
			return value;
		}
	}
}
