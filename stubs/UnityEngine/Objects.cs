// Stand-in for the Unity engine's object model: Object (with Unity's "destroyed object == null"), GameObject,
// Component, Behaviour, MonoBehaviour and Transform. Only the members the game calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = System.Threading.Interlocked.Increment (ref nextId);
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID () { return id; }

		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public override bool Equals (object other) { return ReferenceEquals (this, other); }

		public override int GetHashCode () { return id; }

		internal static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !IsNull (o); }

		public static void Destroy (Object o) { Destroy (o, 0f); }

		public static void Destroy (Object o, float delay)
		{
			if (!IsNull (o)) Engine.ScheduleDestroy (o, Time.time + delay);
		}

		public static void DontDestroyOnLoad (Object o)
		{
			GameObject go = o as GameObject;
			if (go == null && o is Component) go = ((Component)o).gameObject;
			if (!IsNull (go)) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate (Object original) { return Engine.Clone (original, null, null); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone (original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool activeFlag = true;
		internal bool keepOnLoad;
		internal readonly bool isAsset;
		readonly Transform ownTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name)
		{
			this.name = name;
			isAsset = Engine.buildingAssets > 0;
			ownTransform = new Transform ();
			ownTransform.owner = this;
			components.Add (ownTransform);
			if (!isAsset) Engine.Register (this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return ownTransform; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy
		{
			get { return activeFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive (value); } }

		public void SetActive (bool value)
		{
			bool was = activeInHierarchy;
			activeFlag = value;
			if (!was && activeInHierarchy) Engine.Activated (this);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (string className) { return AddComponent (Engine.FindType (className)); }

		public Component AddComponent (Type type)
		{
			Component c = Engine.Construct (type);
			c.owner = this;
			components.Add (c);
			if ((Engine.loadingScene || isAsset) && c is MonoBehaviour) Engine.FillSerialized (c);
			Engine.ComponentAdded (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return (T)GetComponent (typeof (T)); }

		public Component GetComponent (string className) { return GetComponent (Engine.FindType (className)); }

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType (c)) return c;
			return null;
		}

		public T[] GetComponents<T> () where T : Component
		{
			List<T> found = new List<T> ();
			foreach (Component c in components)
				if (!c.destroyed && c is T) found.Add ((T)c);
			return found.ToArray ();
		}

		public T GetComponentInChildren<T> () where T : Component
		{
			T[] all = GetComponentsInChildren<T> ();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T> () where T : Component { return GetComponentsInChildren<T> (false); }

		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component
		{
			List<T> found = new List<T> ();
			Collect (this, includeInactive, found);
			return found.ToArray ();
		}

		static void Collect<T> (GameObject go, bool includeInactive, List<T> found) where T : Component
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			found.AddRange (go.GetComponents<T> ());
			foreach (Transform child in go.transform.children) Collect (child.gameObject, includeInactive, found);
		}

		public void SendMessage (string methodName) { SendMessage (methodName, null); }

		public void SendMessage (string methodName, object value)
		{
			foreach (Component c in components.ToArray ())
				if (c is MonoBehaviour && !c.destroyed) Engine.Send (c, methodName, value);
		}

		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Collider collider { get { return GetComponent<Collider> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Camera camera { get { return GetComponent<Camera> (); } }
		public Animation animation { get { return GetComponent<Animation> (); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter> (); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }

		/// <summary>
		/// Only whole names are compared in this stub, so a path such as "a/b" matches only an
		/// object literally named that, unlike Unity, which also accepts a hierarchy path.
		/// </summary>
		public static GameObject Find (string name)
		{
			foreach (GameObject go in Engine.SceneObjects ())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			GameObject[] all = FindGameObjectsWithTag (tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// Any tag string is accepted in this stub, and an undefined tag gives an empty array (and
		/// null from FindGameObjectWithTag), unlike Unity, which throws for a tag that is not
		/// defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> found = new List<GameObject> ();
			foreach (GameObject go in Engine.SceneObjects ())
				if (go.tag == tag && go.activeInHierarchy) found.Add (go);
			return found.ToArray ();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () where T : Component { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }
		public Component GetComponent (string className) { return owner.GetComponent (className); }
		public T[] GetComponents<T> () where T : Component { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return owner.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () where T : Component { return owner.GetComponentsInChildren<T> (); }
		public T[] GetComponentsInChildren<T> (bool includeInactive) where T : Component { return owner.GetComponentsInChildren<T> (includeInactive); }
		public void SendMessage (string methodName) { owner.SendMessage (methodName, null); }
		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }

		public Renderer renderer { get { return owner.renderer; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public Camera camera { get { return owner.camera; } }
		public Animation animation { get { return owner.animation; } }
		public ParticleEmitter particleEmitter { get { return owner.particleEmitter; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field in this stub, so setting it runs no OnEnable or OnDisable, unlike Unity's
		/// enabled property.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal readonly Stack<IEnumerator> routines = new Stack<IEnumerator> ();
		internal float waitUntil;
		internal Coroutine waitFor;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>> ();

		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine co = new Coroutine ();
			co.routines.Push (routine);
			coroutines.Add (co);
			Engine.Step (this, co);
			return co;
		}

		public void Invoke (string methodName, float time) { invokes.Add (new KeyValuePair<string, float> (methodName, Time.time + time)); }

		public void CancelInvoke () { invokes.Clear (); }

		public void CancelInvoke (string methodName) { invokes.RemoveAll (i => i.Key == methodName); }

		public static void print (object message) { Debug.Log (message); }
	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get { return localRot; } set { localRot = value.Normalized (); } }

		public Transform parent
		{
			get { return parentTransform; }
			// World position and rotation are kept across the reparent, but localScale is left as
			// it was, unlike Unity, which also adjusts the scale so the world scale stays the
			// same.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null) value.children.Add (this);
				position = p;
				rotation = r;
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value.Normalized (); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (lossyScale, p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 d = Quaternion.Inverse (rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3 (s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
					if (child.name == part && !child.destroyed) { next = child; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild (string name) { return Find (name); }

		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public void Rotate (Vector3 eulers) { Rotate (eulers, Space.Self); }

		public void Rotate (Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler (eulers);
			if (relativeTo == Space.Self) localRotation = localRot * q;
			else rotation = q * rotation;
		}

		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }

		public void Translate (Vector3 translation) { Translate (translation, Space.Self); }

		public void Translate (Vector3 translation, Space relativeTo)
		{
			position += relativeTo == Space.Self ? rotation * translation : translation;
		}

		public void Translate (float x, float y, float z) { Translate (new Vector3 (x, y, z)); }
	}
}
