// Stand-in of the Unity engine API (not Unity): StandIn, the player loop and scene manager that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static partial class StandIn
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Object> s_PendingDestroy = new List<Object>();
		internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		internal static string s_PendingLevel;
		internal static AsyncOperation s_PendingOp;
		static string s_DataPath, s_PersistentDataPath;

		internal sealed class InvokeEntry { public MonoBehaviour owner; public string method; public float next, rate; }

		/// <summary>When true, exceptions thrown by scripts' messages propagate instead of being logged.</summary>
		public static bool ThrowExceptions { get; set; }
		public static bool QuitRequested { get; private set; }
		public static string LoadedScene { get; private set; }

		public static string DataPath
		{
			get
			{
				if (s_DataPath == null)
					foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
						for (DirectoryInfo d = new DirectoryInfo(start); d != null && s_DataPath == null; d = d.Parent)
							if (Directory.Exists(Path.Combine(d.FullName, "002_JaltatoRetro", "Assets")))
								s_DataPath = Path.Combine(d.FullName, "002_JaltatoRetro", "Assets");
				return s_DataPath;
			}
			set { s_DataPath = value; Resources.ClearCache(); }
		}

		public static string PersistentDataPath
		{
			get
			{
				if (s_PersistentDataPath == null)
				{
					string env = Environment.GetEnvironmentVariable("JALTATO_DATA");
					s_PersistentDataPath = !string.IsNullOrEmpty(env) ? env
						: Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "JaltatoRetro");
				}
				return s_PersistentDataPath;
			}
			set { s_PersistentDataPath = value; PlayerPrefs.Forget(); }
		}

		public static IEnumerable<GameObject> Objects
		{
			get { foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed) yield return go; }
		}

		// ---- input set by the host; it takes effect at the next Frame() ----
		public static void SetKeys(IEnumerable<KeyCode> held)
		{
			HashSet<KeyCode> mouse = new HashSet<KeyCode>();
			foreach (KeyCode k in Input.s_Next) if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) mouse.Add(k);
			Input.s_Next = new HashSet<KeyCode>(held);
			Input.s_Next.UnionWith(mouse);
		}
		public static void SetMouse(float x, float y, bool left, bool right)
		{
			Input.s_NextMouse = new Vector3(x, y, 0f);
			if (left) Input.s_Next.Add(KeyCode.Mouse0); else Input.s_Next.Remove(KeyCode.Mouse0);
			if (right) Input.s_Next.Add(KeyCode.Mouse1); else Input.s_Next.Remove(KeyCode.Mouse1);
		}
		/// <summary>Overrides Input.GetAxis(name); float.NaN removes the override.</summary>
		public static void SetAxis(string name, float value)
		{
			if (float.IsNaN(value)) Input.s_AxisOverride.Remove(name); else Input.s_AxisOverride[name] = value;
		}
		public static void SetTouches(Touch[] touches) { Input.s_NextTouches = touches ?? new Touch[0]; }
		public static string InputString { get { return Input.s_NextInputString; } set { Input.s_NextInputString = value ?? ""; } }

		// ---- scenes ----
		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }
		public static void LoadScene(string name)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it is not registered");
				return;
			}
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
			LoadedScene = name;
			build();
		}

		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) { go.m_Destroyed = true; foreach (Component c in go.m_Components) c.m_Destroyed = true; }
			s_Objects.Clear();
			s_PendingDestroy.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingLevel = null;
			s_PendingOp = null;
			QuitRequested = false;
			LoadedScene = null;
			Time.s_Time = Time.s_DeltaTime = 0f;
			Time.s_FixedDeltaTime = 0.02f;
			Time.s_FrameCount = 0;
			s_FixedTime = 0f;
			Physics.Clear();
			Input.Clear();
			Resources.ClearCache();
			PlayerPrefs.Forget();
		}

		internal static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			foreach (MonoBehaviour mb in Behaviours()) if (mb.m_Awoken) Send(mb, Msg.OnApplicationQuit);
		}

		// ---- the frame ----
		const float Step = 1f / 60f;
		static float s_FixedTime;

		public static void Frame()
		{
			Time.s_FrameCount++;
			Input.BeginFrame();
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (Runs(mb) && !mb.m_Started) { mb.m_Started = true; Send(mb, Msg.Start); }

			float now = Time.s_FrameCount * Step;
			while (Time.s_FixedDeltaTime > 0f && s_FixedTime + Time.s_FixedDeltaTime <= now + 1e-6f)
			{
				s_FixedTime += Time.s_FixedDeltaTime;
				Time.s_Time = s_FixedTime;
				Time.s_DeltaTime = Time.s_FixedDeltaTime;
				foreach (MonoBehaviour mb in live) if (Runs(mb) && mb.m_Started) Send(mb, Msg.FixedUpdate);
				Physics.Step();
			}
			Time.s_Time = now;
			Time.s_DeltaTime = Step;

			foreach (MonoBehaviour mb in live) if (Runs(mb) && mb.m_Started) Send(mb, Msg.Update);
			RunInvokes();
			RunCoroutines();
			foreach (MonoBehaviour mb in live) if (Runs(mb) && mb.m_Started) Send(mb, Msg.LateUpdate);
			List<MonoBehaviour> gui = Behaviours();
			foreach (Event ev in GuiEvents())
			{
				Event.current = ev;
				foreach (MonoBehaviour mb in gui) if (Runs(mb) && mb.m_Started) Send(mb, Msg.OnGUI);
			}
			Event.current = null;

			Object[] doomed = s_PendingDestroy.ToArray();
			s_PendingDestroy.Clear();
			foreach (Object d in doomed) DestroyNow(d);
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				AsyncOperation op = s_PendingOp;
				s_PendingLevel = null;
				s_PendingOp = null;
				LoadScene(level);
				if (op != null) op.m_Done = true;
			}
		}

		static bool Runs(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Awoken && mb.enabled && mb.m_GameObject.m_InScene && mb.m_GameObject.activeInHierarchy;
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
				if (!go.m_Destroyed)
					foreach (Component c in go.m_Components)
						if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in s_Invokes.ToArray())
			{
				if (e.owner.m_Destroyed) { s_Invokes.Remove(e); continue; }
				if (e.next > Time.s_Time + 1e-6f || !Runs(e.owner)) continue;
				if (e.rate > 0f) e.next += e.rate; else s_Invokes.Remove(e);
				CallByName(e.owner, e.method, null, false);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_Owner = owner, m_Frame = Time.s_FrameCount };
			if (routine == null) { co.m_Done = true; return co; }
			co.m_Stack.Push(routine);
			Advance(co);
			if (!co.m_Done) s_Coroutines.Add(co);
			return co;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				MonoBehaviour o = co.m_Owner;
				if (o.m_Destroyed || !o.m_GameObject.activeInHierarchy) co.m_Done = true;
				else if (co.m_Frame < Time.s_FrameCount && Ready(co.m_Wait)) Advance(co);
				if (co.m_Done) s_Coroutines.Remove(co);
			}
			for (bool again = true; again; )
			{
				again = false;
				foreach (Coroutine co in s_Coroutines.ToArray())
					if (co.m_Wait is Coroutine && ((Coroutine)co.m_Wait).m_Done && !co.m_Owner.m_Destroyed)
					{
						Advance(co);
						again = true;
						if (co.m_Done) s_Coroutines.Remove(co);
					}
			}
		}

		static bool Ready(object wait)
		{
			if (wait == null) return true;
			Coroutine co = wait as Coroutine;
			if (co != null) return co.m_Done;
			AsyncOperation op = wait as AsyncOperation;
			if (op != null) return op.isDone;
			CustomYieldInstruction cy = wait as CustomYieldInstruction;
			if (cy != null) return !cy.keepWaiting;
			return true;
		}

		static void Advance(Coroutine co)
		{
			co.m_Wait = null;
			while (co.m_Stack.Count > 0)
			{
				IEnumerator e = co.m_Stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { co.m_Done = true; Report(ex); return; }
				if (!more) { co.m_Stack.Pop(); continue; }
				object y = e.Current;
				if (y is IEnumerator && !(y is CustomYieldInstruction)) { co.m_Stack.Push((IEnumerator)y); continue; }
				co.m_Wait = y;
				return;
			}
			co.m_Done = true;
		}

		// ---- messages ----
		internal enum Msg { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationQuit }
		static readonly Dictionary<Type, MethodInfo[]> s_MsgTable = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> s_ByName = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			MethodInfo[] found;
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			if (s_ByName.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
						&& !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition() || SameSig(x, m)))
						list.Add(m);
			return s_ByName[key] = list.ToArray();
		}
		static bool SameSig(MethodInfo a, MethodInfo b)
		{
			ParameterInfo[] pa = a.GetParameters(), pb = b.GetParameters();
			return pa.Length == pb.Length && (pa.Length == 0 || pa[0].ParameterType == pb[0].ParameterType);
		}

		internal static void Send(MonoBehaviour mb, Msg msg)
		{
			MethodInfo[] table;
			Type type = mb.GetType();
			if (!s_MsgTable.TryGetValue(type, out table))
			{
				string[] names = Enum.GetNames(typeof(Msg));
				table = new MethodInfo[names.Length];
				for (int i = 0; i < names.Length; i++)
					table[i] = Array.Find(Methods(type, names[i]), m => m.GetParameters().Length == 0);
				s_MsgTable[type] = table;
			}
			MethodInfo method = table[(int)msg];
			if (method != null) Call(mb, method, null);
		}

		internal static bool CallByName(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			MethodInfo pick = null;
			foreach (MethodInfo m in ms)
			{
				ParameterInfo[] ps = m.GetParameters();
				bool fits = ps.Length == 0 ? !hasValue || pick == null
					: value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value);
				if (fits && (pick == null || ps.Length == (hasValue ? 1 : 0))) pick = m;
			}
			if (pick == null) return false;
			Call(mb, pick, pick.GetParameters().Length == 1 ? new[] { value } : null);
			return true;
		}

		static void Call(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			object r;
			try { r = m.Invoke(mb, args); }
			catch (TargetInvocationException ex) { Report(ex.InnerException ?? ex); return; }
			IEnumerator e = r as IEnumerator;
			if (e != null) StartCoroutine(mb, e);
		}

		static void Report(Exception ex)
		{
			if (ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
			Debug.LogError(ex.ToString());
		}

		// ---- components, activation, destruction ----
		internal static Component AddComponent(GameObject go, Type type, bool awaken)
		{
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				Debug.LogError("AddComponent: '" + type + "' is not a component type");
				return null;
			}
			if (type == typeof(Transform)) return go.m_Transform;
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (rc.m_Type0 != null && go.GetComponent(rc.m_Type0) == null) AddComponent(go, rc.m_Type0, awaken);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (awaken && mb != null && go.m_InScene && go.activeInHierarchy) Awaken(mb);
			return c;
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (mb.m_Awoken || mb.m_Destroyed) return;
			mb.m_Awoken = true;
			Send(mb, Msg.Awake);
			if (mb.enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) Send(mb, Msg.OnEnable);
		}

		static List<GameObject> Subtree(GameObject root, bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			Stack<GameObject> todo = new Stack<GameObject>();
			todo.Push(root);
			while (todo.Count > 0)
			{
				GameObject go = todo.Pop();
				if (go != root && activeOnly && !go.m_ActiveSelf) continue;
				list.Add(go);
				for (int i = go.m_Transform.m_Children.Count - 1; i >= 0; i--) todo.Push(go.m_Transform.m_Children[i].m_GameObject);
			}
			return list;
		}

		internal static void ActivationChanged(GameObject root, bool nowActive)
		{
			foreach (GameObject go in Subtree(root, true))
				foreach (Component c in go.m_Components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.m_Destroyed) continue;
					if (nowActive)
					{
						if (!mb.m_Awoken) Awaken(mb);
						else if (mb.enabled) Send(mb, Msg.OnEnable);
					}
					else if (mb.m_Awoken && mb.enabled) Send(mb, Msg.OnDisable);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			if (go == null && comp == null) { obj.m_Destroyed = true; return; }
			if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'"); return; }
			List<Component> comps = new List<Component>();
			List<GameObject> gos = go != null ? Subtree(go, false) : new List<GameObject>();
			if (go != null) foreach (GameObject g in gos) comps.AddRange(g.m_Components);
			else comps.Add(comp);
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken && mb.enabled && !mb.m_Destroyed && mb.m_GameObject.m_InScene && mb.m_GameObject.activeInHierarchy) Send(mb, Msg.OnDisable);
			}
			foreach (Component c in comps)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.m_Awoken && !mb.m_Destroyed && mb.m_GameObject.m_InScene) Send(mb, Msg.OnDestroy);
			}
			foreach (Component c in comps) c.m_Destroyed = true;
			if (go == null) { comp.m_GameObject.m_Components.Remove(comp); return; }
			Transform parent = go.m_Transform.m_Parent;
			if (parent != null) parent.m_Children.Remove(go.m_Transform);
			foreach (GameObject g in gos) { g.m_Destroyed = true; s_Objects.Remove(g); }
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (ReferenceEquals(original, null) || original.m_Destroyed)
				throw new ArgumentException("The Object you want to instantiate is null.");
			Component comp = original as Component;
			GameObject src = comp != null ? comp.m_GameObject : original as GameObject;
			if (src == null)
			{
				Object copy = original.CloneShallow();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
			GameObject clone = CloneTree(src, null, map);
			clone.name = src.name + "(Clone)";
			clone.m_Transform.localPosition = place ? position : src.m_Transform.position;
			clone.m_Transform.localRotation = place ? rotation : src.m_Transform.rotation;
			foreach (KeyValuePair<Object, Object> kv in map)
				if (kv.Key is Component && !(kv.Key is Transform)) CopyFields((Component)kv.Key, (Component)kv.Value, map);
			if (clone.m_ActiveSelf)
				foreach (GameObject g in Subtree(clone, true))
					foreach (Component c in g.m_Components.ToArray())
						if (c is MonoBehaviour) Awaken((MonoBehaviour)c);
			return comp != null ? map[comp] : clone;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, true);
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_ActiveSelf = src.m_ActiveSelf;
			Transform t = go.m_Transform;
			if (parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			t.localPosition = src.m_Transform.localPosition;
			t.localRotation = src.m_Transform.localRotation;
			t.localScale = src.m_Transform.localScale;
			foreach (Component c in src.m_Components)
				if (!(c is Transform) && !c.m_Destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					n.m_GameObject = go;
					go.m_Components.Add(n);
					map[c] = n;
				}
			foreach (Transform child in src.m_Transform.m_Children) CloneTree(child.m_GameObject, t, map);
			return go;
		}

		static readonly HashSet<Type> s_CoreTypes = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			Assembly engine = typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && !s_CoreTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					if (t.Assembly == engine) { f.SetValue(to, CopyValue(f.GetValue(from), map, true, 0)); continue; }
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (!Serializable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, false, 0));
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.Assembly == typeof(Object).Assembly && t.IsValueType) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract && !t.IsGenericType;
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, bool shallow, int depth)
		{
			if (v == null || depth > 7) return null;
			Object uo = v as Object;
			if (!ReferenceEquals(uo, null)) { Object m; return map.TryGetValue(uo, out m) ? m : uo; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || (shallow && !t.IsArray && !(v is IList && t.IsGenericType))) return v;
			Array arr = v as Array;
			if (arr != null)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(CopyValue(arr.GetValue(i), map, shallow, depth + 1), i);
				return copy;
			}
			IList list = v as IList;
			if (list != null && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object o in list) copy.Add(CopyValue(o, map, shallow, depth + 1));
				return copy;
			}
			if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return v;
			object obj = t.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType))
						f.SetValue(obj, CopyValue(f.GetValue(v), map, false, depth + 1));
			return obj;
		}

		sealed class ReferenceComparer : IEqualityComparer<Object>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();
			public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
			public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
		}

		// ---- type lookup by name (AddComponent(string), prefabs) ----
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			Type found;
			if (s_Types.TryGetValue(name, out found)) return found;
			found = typeof(Object).Assembly.GetType("UnityEngine." + name) ?? typeof(Object).Assembly.GetType(name);
			if (found == null || !typeof(Component).IsAssignableFrom(found))
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					found = a.GetType(name);
					if (found != null && typeof(Component).IsAssignableFrom(found)) break;
					found = null;
				}
			if (found == null)
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (a.IsDynamic) continue;
					Type[] types;
					try { types = a.GetTypes(); }
					catch (ReflectionTypeLoadException ex) { types = ex.Types; }
					foreach (Type t in types)
						if (t != null && t.Name == name && typeof(Component).IsAssignableFrom(t)) { found = t; break; }
					if (found != null) break;
				}
			if (found != null) s_Types[name] = found;
			return found;
		}
	}
}
