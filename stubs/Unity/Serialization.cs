// Stand-in for what Unity's serializer gives a new component or asset: serialized fields left null get the value
// a scene would load for them (string "", empty array or List, a new UnityEvent or [Serializable] class).
// Object references stay null. Plain, for running the scripts outside the engine.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

#pragma warning disable SYSLIB0050 // [Serializable] / [NonSerialized] are what Unity's serializer reads

namespace UnityEngine
{
	internal static class Serialization
	{
		static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

		internal static void FillDefaults(object o) { Fill(o, 0); }

		static void Fill(object o, int depth)
		{
			foreach (var f in Fields(o.GetType()))
			{
				if (f.GetValue(o) != null) continue;
				object v = Default(f.FieldType, depth);
				if (v != null) f.SetValue(o, v);
			}
		}

		static object Default(Type t, int depth)
		{
			if (t == typeof(string)) return "";
			if (t.IsArray) return t.GetArrayRank() == 1 ? Array.CreateInstance(t.GetElementType(), 0) : null;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
			if (t.IsAbstract || t.IsInterface || typeof(Object).IsAssignableFrom(t) || typeof(Delegate).IsAssignableFrom(t)) return null;
			if (typeof(UnityEventBase).IsAssignableFrom(t)) return Activator.CreateInstance(t);
			if (depth < 7 && t.IsClass && t.IsSerializable && !t.IsGenericType && t.GetConstructor(Type.EmptyTypes) != null
				&& (t.Namespace == null || !t.Namespace.StartsWith("System")))
			{
				object v = Activator.CreateInstance(t);
				Fill(v, depth + 1);
				return v;
			}
			return null;
		}

		// Public or [SerializeField] instance fields, not readonly, not [NonSerialized], of the class and its bases.
		static List<FieldInfo> Fields(Type type)
		{
			if (cache.TryGetValue(type, out var list)) return list;
			list = new List<FieldInfo>();
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(flags))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly && !f.IsNotSerialized)
						list.Add(f);
			cache[type] = list;
			return list;
		}
	}
}
