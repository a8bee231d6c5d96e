/*
 * Stand-in for the Unity engine's built-in components and services the scripts use: input,
 * camera, sprites and textures, audio (silent), the Animator (placeholder clips with an end
 * event), canvas, 2D circle colliders with raycasts and trigger contacts, Resources, scenes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int tapCount;
	}

	public static class Input
	{
		public static int touchCount { get { return EngineHost.touch.HasValue ? 1 : 0; } }
		/// <summary>
		/// The index is ignored and the single touch is returned; with no touch, reading Value
		/// throws InvalidOperationException. Unity instead returns the touch at the given index.
		/// </summary>
		public static Touch GetTouch(int index) { return EngineHost.touch.Value; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && EngineHost.keyDown == key; }
	}

	/// <summary>Fixed 2D camera: world (0,0) at screen (160,284), one world unit a pixel.</summary>
	public class Camera : Behaviour
	{
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x - Screen.width / 2, p.y - Screen.height / 2, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x + Screen.width / 2, p.y + Screen.height / 2, p.z); }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public enum TextureFormat { RGB24, RGBA32, ARGB32 }

	public class Texture2D : Texture
	{
		internal byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		/// <summary>Keeps the encoded image.</summary>
		public bool LoadImage(byte[] bytes)
		{
			// The bytes are kept undecoded: width and height stay as constructed, and any
			// non-empty array counts as success. Unity instead decodes PNG or JPG data, resizes
			// the texture to the image and returns false for data it cannot decode.
			data = bytes;
			return bytes != null && bytes.Length > 0;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		/// <summary>
		/// rect, pivot and pixelsPerUnit are ignored, whereas Unity's sprite uses them for its
		/// area, origin and world size.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture == null ? string.Empty : texture.name }; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot); }
	}

	public class AudioClip : Object { }

	/// <summary>Silent; keeps its playing state and logs what it plays while not muted.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool mute { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Log(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { Log(c); }
		void Log(AudioClip c)
		{
			if (!mute && c != null)
				Debug.Log("audio: " + c.name);
		}
	}

	/// <summary>Plays a placeholder clip of clipLength seconds; where endEvent is set, sends it when the clip ends, and loops.</summary>
	public class Animator : MonoBehaviour
	{
		public float clipLength = 1f;
		public string endEvent;
		float t;
		/// <summary>
		/// The trigger name is ignored and the clip just restarts, whereas Unity sets that trigger
		/// parameter for the state machine's transitions.
		/// </summary>
		public void SetTrigger(string name) { t = 0f; }
		void OnEnable() { t = 0f; }
		void Update()
		{
			t += Time.deltaTime;
			if (t >= clipLength && !string.IsNullOrEmpty(endEvent))
			{
				t = 0f;
				gameObject.SendMessage(endEvent);
			}
		}
	}

	public class Canvas : Behaviour
	{
		public int sortingOrder { get; set; }
	}

	public class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger { get; set; }
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;
		internal float WorldRadius
		{
			get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); }
		}
		internal bool Working { get { return IsAlive && enabled && gameObject.activeInHierarchy && WorldRadius > 0f; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		static readonly Dictionary<long, KeyValuePair<CircleCollider2D, CircleCollider2D>> touching = new Dictionary<long, KeyValuePair<CircleCollider2D, CircleCollider2D>>();

		static List<CircleCollider2D> Colliders()
		{
			List<CircleCollider2D> list = new List<CircleCollider2D>();
			foreach (GameObject go in EngineHost.AllObjects)
				foreach (Component c in go.components)
					if (c is CircleCollider2D && ((CircleCollider2D)c).Working)
						list.Add((CircleCollider2D)c);
			return list;
		}

		/// <summary>The enabled non-trigger collider under the point that is nearest the camera (lowest z).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// direction is never read, so only colliders that contain the origin can be hit. Unity
			// instead casts a ray from the origin along the direction.
			RaycastHit2D hit = new RaycastHit2D();
			float bestZ = float.MaxValue;
			foreach (CircleCollider2D c in Colliders())
			{
				Vector3 p = c.transform.position;
				if (c.isTrigger || ((Vector2)p - origin).magnitude > c.WorldRadius)
					continue;
				if (p.z <= bestZ)
				{
					bestZ = p.z;
					hit.collider = c;
				}
			}
			return hit;
		}

		/// <summary>OnTriggerExit2D, then OnTriggerEnter2D, on both objects as overlaps with a trigger end and start.</summary>
		internal static void Step()
		{
			List<CircleCollider2D> list = Colliders();
			Dictionary<long, KeyValuePair<CircleCollider2D, CircleCollider2D>> now = new Dictionary<long, KeyValuePair<CircleCollider2D, CircleCollider2D>>();
			for (int i = 0; i < list.Count; i++)
				for (int j = i + 1; j < list.Count; j++)
				{
					CircleCollider2D a = list[i], b = list[j];
					if ((a.isTrigger || b.isTrigger) && ((Vector2)a.transform.position - (Vector2)b.transform.position).magnitude < a.WorldRadius + b.WorldRadius)
						now[(long)RuntimeHelpers.GetHashCode(a) << 32 | (uint)RuntimeHelpers.GetHashCode(b)] = new KeyValuePair<CircleCollider2D, CircleCollider2D>(a, b);
				}
			foreach (long key in new List<long>(touching.Keys))
				if (!now.ContainsKey(key))
				{
					KeyValuePair<CircleCollider2D, CircleCollider2D> pair = touching[key];
					touching.Remove(key);
					Contact(pair.Key, pair.Value, "OnTriggerExit2D");
				}
			foreach (KeyValuePair<long, KeyValuePair<CircleCollider2D, CircleCollider2D>> kv in now)
				if (!touching.ContainsKey(kv.Key))
				{
					touching[kv.Key] = kv.Value;
					Contact(kv.Value.Key, kv.Value.Value, "OnTriggerEnter2D");
				}
		}

		static void Contact(CircleCollider2D a, CircleCollider2D b, string message)
		{
			if (a.gameObject.IsAlive)
				EngineHost.SendToObject(a.gameObject, message, b);
			if (b.gameObject.IsAlive)
				EngineHost.SendToObject(b.gameObject, message, a);
		}

		internal static void Reset() { touching.Clear(); }
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>The host's prefabs, blank clips for sounds, and the game's data files under Resources/.</summary>
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (EngineHost.prefabs.TryGetValue(path, out prefab))
				return prefab;
			if (type == typeof(AudioClip) || path.StartsWith("Sounds/"))
				return new AudioClip { name = Path.GetFileName(path) };
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if (Directory.Exists(dir))
				foreach (string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*"))
					return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f) };
			return null;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string name) { EngineHost.LoadScene(name); }
		public static Scene GetActiveScene() { return new Scene { name = EngineHost.ActiveSceneName }; }
	}
}
