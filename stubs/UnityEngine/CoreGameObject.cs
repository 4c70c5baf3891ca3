// Stand-in of the Unity engine API (not Unity): GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_InScene;
		internal bool m_ActiveSelf = true;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object", true) { }
		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			m_InScene = inScene;
			if (inScene) StandIn.s_Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get { return m_Tag; } set { m_Tag = value; } }
		public int layer { get; set; }

		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_Transform; t != null; t = t.m_Parent)
					if (!t.m_GameObject.m_ActiveSelf) return false;
				return true;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (value == m_ActiveSelf) return;
			bool was = activeInHierarchy;
			m_ActiveSelf = value;
			bool now = activeInHierarchy;
			if (was != now && m_InScene) StandIn.ActivationChanged(this, now);
		}
		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in m_Transform.m_Children.ToArray()) child.m_GameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public static GameObject Find(string name)
		{
			if (name == null) return null;
			string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
			foreach (GameObject go in StandIn.Objects)
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				if (name.StartsWith("/") && go.m_Transform.m_Parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = go.m_Transform.Find(parts[1]);
				if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
			}
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType) { return StandIn.AddComponent(this, componentType, true); }
		public Component AddComponent(string className)
		{
			Type t = StandIn.FindType(className);
			if (t == null || !typeof(Component).IsAssignableFrom(t))
			{
				Debug.LogError("AddComponent: class '" + className + "' not found");
				return null;
			}
			return AddComponent(t);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && (c.GetType().Name == type || c.GetType().FullName == type)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
		internal Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
			return found.ToArray();
		}
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		internal Component GetComponentInChildren(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, false, found, true);
			return found.Count > 0 ? found[0] : null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
				internal Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found, false);
			return found.ToArray();
		}
		void Collect(Type type, bool includeInactive, List<Component> found, bool first)
		{
			if (!includeInactive && !activeInHierarchy) return;
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) { found.Add(c); if (first) return; }
			foreach (Transform child in m_Transform.m_Children)
			{
				child.m_GameObject.Collect(type, includeInactive, found, first);
				if (first && found.Count > 0) return;
			}
		}
		static T[] Cast<T>(Component[] cs)
		{
			T[] r = new T[cs.Length];
			for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
			return r;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, false); }
		void SendMessage(string methodName, object value, bool hasValue)
		{
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed) StandIn.CallByName((MonoBehaviour)c, methodName, value, hasValue);
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;

		internal override string GetName() { return m_GameObject != null ? m_GameObject.name : base.GetName(); }
		internal override void SetName(string value) { if (m_GameObject != null) m_GameObject.name = value; else base.SetName(value); }

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (value == m_Enabled) return;
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !m_Destroyed && m_GameObject.m_InScene && m_GameObject.activeInHierarchy)
					StandIn.Send(mb, value ? StandIn.Msg.OnEnable : StandIn.Msg.OnDisable);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken, m_Started;

		public Coroutine StartCoroutine(IEnumerator routine) { return StandIn.StartCoroutine(this, routine); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			StandIn.s_Invokes.Add(new StandIn.InvokeEntry { owner = this, method = methodName, next = Time.time + time, rate = repeatRate });
		}
	}

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

	public sealed class AnimationState : TrackedReference
	{
		internal string m_Name;
		internal float m_Length;
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		internal readonly List<AnimationState> m_States = new List<AnimationState>();
		AnimationState m_Playing;
		float m_Start;

		public WrapMode wrapMode { get; set; }
		public AnimationState this[string name] { get { return m_States.Find(s => s.m_Name == name); } }
		public bool isPlaying
		{
			get { return m_Playing != null && (wrapMode == WrapMode.Loop || Time.time - m_Start < m_Playing.m_Length); }
		}
		public bool Play() { return m_States.Count > 0 && Play(m_States[0].m_Name); }
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			m_Playing = s;
			m_Start = Time.time;
			return true;
		}
		public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }
		internal void SetClips(string clips)
		{
			foreach (string part in clips.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = part.Split(':');
				m_States.Add(new AnimationState { m_Name = kv[0], m_Length = kv.Length > 1 ? float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture) : 1f });
			}
		}
	}
}
