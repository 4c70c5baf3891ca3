// Stand-in of the Unity engine API (not Unity): Object, yield instructions, attributes, exceptions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		readonly int m_Id = ++s_NextId;
		string m_Name = "";
		internal bool m_Destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value; }

		public int GetInstanceID() { return m_Id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object o)
		{
			Object ob = o as Object;
			if (o != null && ReferenceEquals(ob, null)) return false;
			return this == ob;
		}

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) StandIn.s_PendingDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { StandIn.DestroyNow(obj); }

		public static Object Instantiate(Object original) { return StandIn.Clone(original, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return StandIn.Clone(original, true, position, rotation); }

		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in StandIn.Objects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}

		internal static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

		internal Object CloneShallow()
		{
			Object copy = (Object)MemberwiseClone();
			System.Reflection.FieldInfo id = typeof(Object).GetField("m_Id", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			id.SetValue(copy, ++s_NextId);
			return copy;
		}
	}

	public class YieldInstruction { }

	public abstract class CustomYieldInstruction : System.Collections.IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<System.Collections.IEnumerator> m_Stack = new Stack<System.Collections.IEnumerator>();
		internal object m_Wait;
		internal bool m_Done;
		internal int m_Frame;
	}

	public class AsyncOperation : YieldInstruction
	{
		internal bool m_Done;
		public bool isDone { get { return m_Done; } }
	}

	public class TrackedReference
	{
		public static bool operator ==(TrackedReference a, TrackedReference b) { return ReferenceEquals(a, b); }
		public static bool operator !=(TrackedReference a, TrackedReference b) { return !ReferenceEquals(a, b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class UnityException : Exception
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
