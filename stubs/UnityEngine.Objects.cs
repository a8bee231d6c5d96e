/*
 * Stand-in for the Unity engine's object model: Object (with Unity's "== null" after Destroy),
 * GameObject, Component, Behaviour, MonoBehaviour (messages found by reflection, Invoke,
 * coroutines), Transform (2D: rotation about z) and RectTransform. EngineHost drives the life cycle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objName = string.Empty;

		public virtual string name { get { return objName; } set { objName = value; } }

		internal virtual bool IsAlive { get { return !destroyed; } }

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || !x.IsAlive;
			bool yNull = ReferenceEquals(y, null) || !y.IsAlive;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && o.IsAlive; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static void Destroy(Object o) { EngineHost.ScheduleDestroy(o, 0f); }
		public static void Destroy(Object o, float t) { EngineHost.ScheduleDestroy(o, t); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			// DontDestroyOnLoad here marks the root of the hierarchy even when it is passed a
			// child object. Unity applies it only to root GameObjects, or to components on them,
			// and warns otherwise.
			if (go != null)
				go.transform.root.gameObject.keep = true;
		}

		/// <summary>
		/// The argument is cast to GameObject, so passing a Component throws InvalidCastException
		/// here. Unity accepts any Object and clones a component along with its GameObject.
		/// </summary>
		public static Object Instantiate(Object original) { return EngineHost.InstantiatePrefab((GameObject)original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static Object FindObjectOfType(Type t)
		{
			foreach (GameObject go in EngineHost.objects)
				if (go.IsAlive && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c.IsAlive && t.IsInstanceOfType(c))
							return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keep;
		internal Func<GameObject> prefabFactory;
		Transform tr;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			bool rect = Array.IndexOf(types, typeof(RectTransform)) >= 0;
			tr = (Transform)AddComponent(rect ? typeof(RectTransform) : typeof(Transform));
			foreach (Type t in types)
				if (!typeof(Transform).IsAssignableFrom(t))
					AddComponent(t);
			EngineHost.objects.Add(this);
		}
		internal GameObject(Func<GameObject> factory) { prefabFactory = factory; tr = new Transform(); }

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy
		{
			get { return activeSelfFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value)
				return;
			activeSelfFlag = value;
			EngineHost.RefreshHierarchy(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			if (c is MonoBehaviour)
				EngineHost.InitSerializedFields(c);
			components.Add(c);
			EngineHost.Added(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t)
		{
			foreach (Component c in components)
				if (c.IsAlive && t.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			List<T> found = new List<T>();
			foreach (Component c in components)
				if (c.IsAlive && c is T)
					found.Add((T)(object)c);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return (T)(object)FindInChildren(this, typeof(T)); }
		static Component FindInChildren(GameObject go, Type t)
		{
			if (!go.activeInHierarchy)
				return null;
			Component c = go.GetComponent(t);
			if (c != null)
				return c;
			foreach (Transform child in go.transform.children)
			{
				c = FindInChildren(child.gameObject, t);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInParent<T>()
		{
			for (Transform p = tr; p != null; p = p.parent)
			{
				if (!p.gameObject.activeInHierarchy)
					continue;
				Component c = p.gameObject.GetComponent(typeof(T));
				if (c != null)
					return (T)(object)c;
			}
			return default(T);
		}

		public void SendMessage(string method) { EngineHost.Send(this, method, false, null); }
		public void SendMessage(string method, object value) { EngineHost.Send(this, method, true, value); }

		/// <summary>The first active object of that name.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.objects)
				if (go.IsAlive && go.name == name && go.activeInHierarchy)
					return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		internal override bool IsAlive { get { return !destroyed && go != null && !go.destroyed; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }
		public void SendMessage(string method) { go.SendMessage(method); }
		public void SendMessage(string method, object value) { go.SendMessage(method, value); }
	}

	public class Behaviour : Component
	{
		bool enabledFlag = true;
		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value)
					return;
				enabledFlag = value;
				EngineHost.Refresh(this);
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, live, pendingWake;

		public void Invoke(string methodName, float time) { EngineHost.AddInvoke(this, methodName, time); }

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }));
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTr;
		Vector3 localPos;
		float localAngle;
		Vector3 localScl = Vector3.one;

		public Transform parent { get { return parentTr; } set { SetParent(value, true); } }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			float angle = WorldAngle;
			if (parentTr != null)
				parentTr.children.Remove(this);
			parentTr = p;
			if (p != null)
				p.children.Add(this);
			// Only world position and z angle are kept when reparenting; localScale is left
			// unchanged. In Unity, worldPositionStays also adjusts local scale so that lossyScale
			// is kept.
			if (worldPositionStays)
			{
				position = pos;
				localAngle = angle - (p == null ? 0f : p.WorldAngle);
			}
			EngineHost.RefreshHierarchy(gameObject);
		}

		public Transform root { get { return parentTr == null ? this : parentTr.root; } }

		float WorldAngle { get { return localAngle + (parentTr == null ? 0f : parentTr.WorldAngle); } }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 position
		{
			get { return parentTr == null ? localPos : parentTr.position + Quaternion.Euler(0f, 0f, parentTr.WorldAngle) * Vector3.Scale(localPos, parentTr.lossyScale); }
			set
			{
				if (parentTr == null) { localPos = value; return; }
				Vector3 d = Quaternion.Euler(0f, 0f, -parentTr.WorldAngle) * (value - parentTr.position);
				Vector3 s = parentTr.lossyScale;
				localPos = new Vector3(s.x == 0f ? 0f : d.x / s.x, s.y == 0f ? 0f : d.y / s.y, s.z == 0f ? 0f : d.z / s.z);
			}
		}

		public Quaternion localRotation { get { return Quaternion.Euler(0f, 0f, localAngle); } set { localAngle = value.eulerAngles.z; } }
		public Quaternion rotation
		{
			get { return Quaternion.Euler(0f, 0f, WorldAngle); }
			set { localAngle = value.eulerAngles.z - (parentTr == null ? 0f : parentTr.WorldAngle); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }

		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 lossyScale { get { return parentTr == null ? localScl : Vector3.Scale(parentTr.lossyScale, localScl); } }

		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Vector2 sizeDelta { get; set; }
	}
}
