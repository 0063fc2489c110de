// Stand-in for Unity's Object and ScriptableObject: plain, for running the scripts outside the engine.
using System;

namespace UnityEngine
{
	public class Object
	{
		string _name = "";
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal static bool IsAlive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static implicit operator bool(Object o) { return IsAlive(o); }

		public static bool operator ==(Object a, Object b)
		{
			bool aliveA = IsAlive(a), aliveB = IsAlive(b);
			if (!aliveA || !aliveB) return aliveA == aliveB && (ReferenceEquals(a, b) || !aliveA);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return base.Equals(other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>
		/// Unlike Unity, which holds destruction back until the end of the current frame, an Object
		/// that is neither a GameObject nor a Component is marked destroyed here at once.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (!IsAlive(obj)) return;
			if (obj is GameObject go) EngineHost.DestroyObject(go);
			else if (obj is Component c) EngineHost.DestroyComponent(c);
			else obj.destroyed = true;
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		public static ScriptableObject CreateInstance(Type type)
		{
			var so = (ScriptableObject)Activator.CreateInstance(type, true);
			Serialization.FillDefaults(so);
			return so;
		}
	}
}
