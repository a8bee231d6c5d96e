/*
 * Stand-in for the Unity engine's player loop, driven by the host (example/): scenes and prefabs
 * registered as code, the life cycle (Awake, OnEnable, Start, Update, OnDisable, OnDestroy),
 * SendMessage, Invoke, coroutines, 2D trigger contacts, input and the end-of-frame destroy and
 * scene swap. One frame is 1/30 s.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 30f;
		public static TextWriter Out = Console.Out;
		public static TextWriter Err = Console.Error;
		public static bool QuitRequested;
		/// <summary>When set before Reset, Random is seeded with it (repeatable runs).</summary>
		public static int? RandomSeed;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<MonoBehaviour> pendingWake = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<float, Object>> toDestroy = new List<KeyValuePair<float, Object>>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int building;
		static string sceneToLoad;
		internal static Touch? touch;
		internal static KeyCode keyDown;

		class Invocation { public MonoBehaviour target; public string method; public float due; }

		public static string ActiveSceneName { get; private set; } = string.Empty;

		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				foreach (GameObject go in objects.ToArray())
					if (go.IsAlive)
						yield return go;
			}
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components)
					c.destroyed = true;
			}
			objects.Clear(); scenes.Clear(); prefabs.Clear(); pendingWake.Clear(); toDestroy.Clear();
			invokes.Clear(); coroutines.Clear(); Physics2D.Reset();
			building = 0; sceneToLoad = null; touch = null; keyDown = KeyCode.None;
			QuitRequested = false; ActiveSceneName = string.Empty; Time.time = 0f;
			Random.rng = RandomSeed.HasValue ? new System.Random(RandomSeed.Value) : new System.Random();
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void RegisterPrefab(string path, Func<GameObject> make) { prefabs[path] = new GameObject(make); }

		public static void LoadFirstScene(string name) { BuildScene(name); }

		public static void SetTouch(Vector2 position, TouchPhase phase, int tapCount)
		{
			touch = new Touch { position = position, phase = phase, tapCount = tapCount };
		}
		public static void ClearTouch() { touch = null; }
		public static void PressKey(KeyCode key) { keyDown = key; }

		public static void Pause()
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy)
					Call(b, "OnApplicationPause", true, true);
			PlayerPrefs.Save();
		}

		public static void Quit()
		{
			if (Application.platform == RuntimePlatform.Android)   // an Android app that ends passes through pause first
				Pause();
			foreach (MonoBehaviour b in Behaviours())
				if (b.gameObject.activeInHierarchy)
					Call(b, "OnApplicationQuit", false, null);
			PlayerPrefs.Save();
		}

		public static void Frame()
		{
			Time.time += FrameTime;
			RunStarts();
			// Only Update is sent each frame. FixedUpdate and LateUpdate, which Unity also sends,
			// are never called here.
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.live)
					Call(b, "Update", false, null);
			RunInvokes();
			RunCoroutines();
			// Trigger messages come after Update and the coroutines in each frame here, while
			// Unity runs the physics step and its trigger callbacks before Update.
			Physics2D.Step();
			for (int i = toDestroy.Count - 1; i >= 0; i--)
				if (toDestroy[i].Key <= Time.time + 1e-4f)
				{
					Object o = toDestroy[i].Value;
					toDestroy.RemoveAt(i);
					DestroyNow(o);
				}
			keyDown = KeyCode.None;
			if (sceneToLoad != null)
			{
				string name = sceneToLoad;
				sceneToLoad = null;
				foreach (GameObject go in objects.ToArray())
					if (go.IsAlive && go.transform.parent == null && !go.keep)
						DestroyNow(go);
				BuildScene(name);
			}
		}

		internal static void LoadScene(string name) { sceneToLoad = name; }

		/// <summary>Builds the scene and runs its Starts, so that no input or screen reaches it before them.</summary>
		static void BuildScene(string name)
		{
			ActiveSceneName = name;
			Built(scenes[name]);
			RunStarts();
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour b in Behaviours())
					if (!b.started && b.live)
					{
						b.started = true;
						any = true;
						Call(b, "Start", false, null);
					}
				if (!any)
					break;
			}
		}

		static void Built(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0)
			{
				MonoBehaviour[] woken = pendingWake.ToArray();
				pendingWake.Clear();
				foreach (MonoBehaviour b in woken)
				{
					b.pendingWake = false;
					Refresh(b);
				}
			}
		}

		internal static GameObject InstantiatePrefab(GameObject template)
		{
			GameObject made = null;
			Built(() => made = template.prefabFactory());
			return made;
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.IsAlive)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour && c.IsAlive)
							yield return (MonoBehaviour)c;
		}

		// ---- life cycle

		internal static void Added(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null)
				return;
			if (building > 0)
			{
				b.pendingWake = true;
				pendingWake.Add(b);
			}
			else
				Refresh(b);
		}

		/// <summary>Awake on first activation, then OnEnable / OnDisable as "enabled and active" changes.</summary>
		internal static void Refresh(Behaviour behaviour)
		{
			MonoBehaviour b = behaviour as MonoBehaviour;
			if (b == null || b.pendingWake || b.destroyed)
				return;
			bool active = b.gameObject.IsAlive && b.gameObject.activeInHierarchy;
			if (active && !b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", false, null);
			}
			bool live = active && b.enabled && b.IsAlive;
			if (live == b.live)
				return;
			b.live = live;
			Call(b, live ? "OnEnable" : "OnDisable", false, null);
		}

		internal static void RefreshHierarchy(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				Refresh(c as Behaviour);
			foreach (Transform child in go.transform.children.ToArray())
				RefreshHierarchy(child.gameObject);
		}

		internal static void ScheduleDestroy(Object o, float t)
		{
			if (!ReferenceEquals(o, null))
				toDestroy.Add(new KeyValuePair<float, Object>(Time.time + t, o));
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray())
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyNow(c);
				go.destroyed = true;
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			MonoBehaviour b = o as MonoBehaviour;
			// A destroyed behaviour gets OnDisable but not OnDestroy, which Unity sends to an
			// awoken behaviour as it is destroyed.
			if (b != null && b.live)
			{
				b.live = false;
				Call(b, "OnDisable", false, null);
			}
			o.destroyed = true;
			Component comp = o as Component;
			if (comp != null && comp.go != null && !comp.go.destroyed)
				comp.go.components.Remove(comp);
		}

		// ---- serialized fields: strings, lists and arrays start empty, as Unity's serializer leaves them

		internal static void InitSerializedFields(Component c)
		{
			for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null)
						continue;
					if (f.GetValue(c) != null)
						continue;
					Type ft = f.FieldType;
					if (ft == typeof(string))
						f.SetValue(c, string.Empty);
					else if (ft.IsArray)
						f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						f.SetValue(c, Activator.CreateInstance(ft));
				}
		}

		// ---- messages

		internal static MethodInfo FindMethod(Type t, string name)
		{
			string key = t.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type k = t; k != null && m == null; k = k.BaseType)
					foreach (MethodInfo cand in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (cand.Name == name && cand.GetParameters().Length <= 1)
						{
							m = cand;
							break;
						}
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls the named method if the behaviour has it; exceptions are logged, as the engine does.</summary>
		static bool Call(MonoBehaviour b, string method, bool hasArg, object arg)
		{
			MethodInfo m = FindMethod(b.GetType(), method);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object v = hasArg ? arg : null;
				if (v != null && !pt.IsInstanceOfType(v) && v is IConvertible)
					v = Convert.ChangeType(v, pt);
				if (v == null && pt.IsValueType)
					v = Activator.CreateInstance(pt);
				args = new object[] { v };
			}
			try
			{
				object r = m.Invoke(b, args);
				if (r is IEnumerator)
					StartCoroutine(b, (IEnumerator)r);
			}
			catch (TargetInvocationException e)
			{
				Err.WriteLine(e.InnerException);
			}
			return true;
		}

		internal static void Send(GameObject go, string method, bool hasArg, object arg)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && c.IsAlive)
					received |= Call((MonoBehaviour)c, method, hasArg, arg);
			if (!received)
				Err.WriteLine("SendMessage " + method + " has no receiver!");
		}

		internal static void SendToObject(GameObject go, string method, object arg)
		{
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && c.IsAlive)
					Call((MonoBehaviour)c, method, true, arg);
		}

		// ---- Invoke

		internal static void AddInvoke(MonoBehaviour b, string method, float delay)
		{
			invokes.Add(new Invocation { target = b, method = method, due = Time.time + delay });
		}

		static void RunInvokes()
		{
			while (true)
			{
				Invocation next = null;
				foreach (Invocation i in invokes)
					if (i.due <= Time.time + 1e-4f && (next == null || i.due < next.due))
						next = i;
				if (next == null)
					return;
				invokes.Remove(next);
				if (next.target.IsAlive)
					Call(next.target, next.method, false, null);
			}
		}

		// ---- coroutines: `yield return null` waits a frame, a WWW until it is done

		internal static Coroutine StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = b, routine = routine };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done)
					continue;
				if (!co.owner.IsAlive || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					continue;
				}
				// Any yielded value other than null or a WWW, such as a wait for seconds or
				// another coroutine, also resumes after one frame. Unity instead waits for the
				// time to pass or for the other coroutine to end.
				WWW www = co.routine.Current as WWW;
				if (www != null)
					www.WaitDone();
				Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void Step(Coroutine co)
		{
			try { co.done = !co.routine.MoveNext(); }
			catch (Exception e)
			{
				Err.WriteLine(e);
				co.done = true;
			}
		}
	}
}
