// Stand-in for Unity's built-in components and assets: Rigidbody and colliders with a plain physics step
// (velocity moves the transform; axis-aligned boxes raise OnTriggerEnter/OnTriggerExit/OnCollisionEnter),
// Renderer, Material, Camera, AudioSource, AudioClip, Animation, GUITexture, particles, Texture2D (with pixels
// and a real PNG encoder) and Font. No rendering, no audio.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		/// <summary>
		/// In this stub useGravity and drag are stored but Physics.Step never reads them, so a body
		/// moves only by its velocity; Unity also applies gravity and drag.
		/// </summary>
		public bool useGravity = true;
		public bool isKinematic;
		public float drag;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.gameObject.rigidbody;
					if (r != null) return r;
				}
				return null;
			}
		}

		internal virtual void Bounds (out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 half = new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z)) * 0.5f;
			min = transform.position - half;
			max = transform.position + half;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box stays aligned to the world axes whatever the transform's rotation, unlike Unity,
		/// whose box collider turns with its object.
		/// </summary>
		internal override void Bounds (out Vector3 min, out Vector3 max)
		{
			Vector3 s = transform.lossyScale;
			Vector3 c = transform.position + Vector3.Scale (s, center);
			Vector3 half = Vector3.Scale (size, new Vector3 (Math.Abs (s.x), Math.Abs (s.y), Math.Abs (s.z))) * 0.5f;
			min = c - half;
			max = c + half;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	internal static class Physics
	{
		static readonly HashSet<long> touching = new HashSet<long> ();

		internal static void Forget () { touching.Clear (); }

		static long Key (Collider a, Collider b)
		{
			int x = a.GetInstanceID (), y = b.GetInstanceID ();
			return x < y ? ((long)x << 32) | (uint)y : ((long)y << 32) | (uint)x;
		}

		internal static void Step (float dt)
		{
			foreach (Rigidbody r in Engine.SceneComponents<Rigidbody> ())
				if (r.gameObject.activeInHierarchy && !r.isKinematic) r.transform.position += r.velocity * dt;
			List<Collider> all = new List<Collider> ();
			foreach (Collider c in Engine.SceneComponents<Collider> ())
				if (c.enabled && c.gameObject.activeInHierarchy) all.Add (c);
			int n = all.Count;
			Vector3[] min = new Vector3[n], max = new Vector3[n];
			Rigidbody[] body = new Rigidbody[n];
			for (int i = 0; i < n; i++)
			{
				all[i].Bounds (out min[i], out max[i]);
				body[i] = all[i].attachedRigidbody;
			}
			HashSet<long> now = new HashSet<long> ();
			List<Action> events = new List<Action> ();
			for (int i = 0; i < n; i++)
			{
				if (body[i] == null) continue;
				for (int j = 0; j < n; j++)
				{
					if (j == i || (body[j] != null && j < i) || body[j] == body[i]) continue;
					if (min[i].x > max[j].x || min[j].x > max[i].x || min[i].y > max[j].y || min[j].y > max[i].y
						|| min[i].z > max[j].z || min[j].z > max[i].z) continue;
					Collider a = all[i], b = all[j];
					long key = Key (a, b);
					now.Add (key);
					if (touching.Contains (key)) continue;
					// Touching solid colliders get OnCollisionEnter once and are not pushed apart;
					// Unity also separates them and sends OnCollisionStay, OnCollisionExit and
					// OnTriggerStay, which this stub never sends.
					if (a.isTrigger || b.isTrigger)
						events.Add (() => { Tell (a, "OnTriggerEnter", b); Tell (b, "OnTriggerEnter", a); });
					else
						events.Add (() => {
							Tell (a, "OnCollisionEnter", new Collision { collider = b });
							Tell (b, "OnCollisionEnter", new Collision { collider = a });
						});
				}
			}
			foreach (long key in touching)
				if (!now.Contains (key)) events.Add (Exit (key));
			touching.Clear ();
			touching.UnionWith (now);
			foreach (Action e in events) e ();
		}

		static Action Exit (long key)
		{
			return () => {
				Collider a = Find ((int)(key >> 32)), b = Find ((int)(uint)key);
				if (a != null && b != null && (a.isTrigger || b.isTrigger))
				{
					Tell (a, "OnTriggerExit", b);
					Tell (b, "OnTriggerExit", a);
				}
			};
		}

		static Collider Find (int id)
		{
			foreach (Collider c in Engine.SceneComponents<Collider> ())
				if (c.GetInstanceID () == id) return c;
			return null;
		}

		// The message goes to the collider's object and, for a child collider, to its rigidbody's object too.
		static void Tell (Collider self, string message, object arg)
		{
			if (self.destroyed || self.gameObject.destroyed) return;
			self.gameObject.SendMessage (message, arg);
			Rigidbody r = self.attachedRigidbody;
			if (r != null && r.gameObject != self.gameObject) r.gameObject.SendMessage (message, arg);
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;

		public Material () { }
		public Material (Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material () };

		public Material material { get { return materials[0]; } set { materials[0] = value; } }

		internal void CopyMaterials ()
		{
			Material[] copies = new Material[materials.Length];
			for (int i = 0; i < copies.Length; i++) copies[i] = new Material (materials[i]);
			materials = copies;
		}
	}

	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float farClipPlane = 1000;
		public float far { get { return farClipPlane; } set { farClipPlane = value; } }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float startedAt = -1;

		/// <summary>The names of the clips played, in order, for tests and the host.</summary>
		public static readonly List<string> Played = new List<string> ();

		public bool isPlaying
		{
			get { return startedAt >= 0 && (loop || clip == null || Time.realtimeSinceStartup - startedAt < clip.length); }
		}

		public void Play ()
		{
			startedAt = Time.realtimeSinceStartup;
			Played.Add (clip == null ? "(none)" : clip.name);
		}

		public void Stop () { startedAt = -1; }
		public void Pause () { startedAt = -1; }
	}

	public class AnimationClip : Object
	{
		public float length = 1;
	}

	// Plays from Play until its clip's length has passed in game time (a pause holds it), or Stop.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		float startedAt = -1;

		public bool isPlaying { get { return startedAt >= 0 && (clip == null || Time.time - startedAt < clip.length); } }
		public bool Play () { startedAt = Time.time; return true; }
		/// <summary>
		/// The name is ignored and the one clip plays, whereas Unity plays the clip of that name
		/// and returns false when there is none.
		/// </summary>
		public bool Play (string animationName) { return Play (); }
		public void Stop () { startedAt = -1; }
	}

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = Color.gray;
		public Rect pixelInset;
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;
		public bool emit = true;
	}

	public class ParticleAnimator : Component
	{
		public Vector3 force;
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		protected int w = 64, h = 64;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		Color32[] pixels;

		public Texture2D (int width, int height) { w = width; h = height; }
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) : this (width, height) { }

		public Color32[] GetPixels32 ()
		{
			if (pixels == null) pixels = new Color32[w * h];
			return (Color32[])pixels.Clone ();
		}

		public void SetPixels32 (Color32[] colors)
		{
			if (colors.Length != w * h) throw new ArgumentException ("SetPixels32: wrong number of pixels");
			pixels = (Color32[])colors.Clone ();
		}

		public void Apply () { }

		/// <summary>
		/// Only the width and height are read from the PNG header and the pixels are left blank;
		/// Unity decodes the whole image, JPG included.
		/// </summary>
		public bool LoadImage (byte[] data)
		{
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
			h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
			pixels = null;
			return true;
		}

		// A real PNG of the pixels (RGBA, 8 bits); row 0 of the pixels is the bottom row, as in Unity.
		public byte[] EncodeToPNG ()
		{
			Color32[] px = GetPixels32 ();
			MemoryStream raw = new MemoryStream ();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte (0);
				for (int x = 0; x < w; x++)
				{
					Color32 c = px[y * w + x];
					raw.WriteByte (c.r); raw.WriteByte (c.g); raw.WriteByte (c.b); raw.WriteByte (c.a);
				}
			}
			MemoryStream z = new MemoryStream ();
			using (ZLibStream zs = new ZLibStream (z, CompressionLevel.Optimal, true)) raw.WriteTo (zs);
			MemoryStream png = new MemoryStream ();
			png.Write (new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] header = new byte[13];
			Put (header, 0, (uint)w);
			Put (header, 4, (uint)h);
			header[8] = 8;
			header[9] = 6;
			Chunk (png, "IHDR", header);
			Chunk (png, "IDAT", z.ToArray ());
			Chunk (png, "IEND", new byte[0]);
			return png.ToArray ();
		}

		static void Put (byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

		static uint Crc32 (byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			return ~crc;
		}

		static void Chunk (Stream s, string type, byte[] data)
		{
			byte[] len = new byte[4], crc = new byte[4];
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			Array.Copy (data, 0, body, 4, data.Length);
			Put (len, 0, (uint)data.Length);
			Put (crc, 0, Crc32 (body));
			s.Write (len, 0, 4);
			s.Write (body, 0, body.Length);
			s.Write (crc, 0, 4);
		}
	}

	public class Font : Object { }
}
