// Stand-in for Unity's GameObject: plain, for running the scripts outside the engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool _active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			var t = new Transform();
			t.gameObject = this;
			components.Add(t);
			EngineHost.Register(this);
		}

		public Transform transform
		{
			get
			{
				if (destroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
				return (Transform)components[0];
			}
		}
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is taken as a tag in this stub, unlike Unity, which throws when the tag is
		/// not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (Transform t = transform; t != null; t = t.parent)
					if (!t.gameObject._active) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (destroyed || _active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			bool now = activeInHierarchy;
			if (was != now) EngineHost.HierarchyActiveChanged(this, now);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (var c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			Collect(transform, includeInactive, list);
			return list.Count > 0 ? list[0] : default(T);
		}

		static void Collect<T>(Transform t, bool includeInactive, List<T> list)
		{
			if (!includeInactive && !t.gameObject.activeInHierarchy) return;
			foreach (var c in t.gameObject.components)
				if (c is T x) list.Add(x);
			foreach (var child in t.children.ToArray())
				Collect(child, includeInactive, list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (destroyed) throw new InvalidOperationException("AddComponent on a destroyed GameObject");
			if (type == typeof(Transform)) return transform;
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			Serialization.FillDefaults(c);
			components.Add(c);
			EngineHost.ComponentAdded(c);
			return c;
		}

		/// <summary>
		/// A message that no behaviour declares is silently dropped here, unlike Unity's
		/// SendMessage, which by default logs an error that it has no receiver.
		/// </summary>
		public void SendMessage(string methodName) { EngineHost.SendToObject(this, methodName, null); }

		public static GameObject Find(string name) { return EngineHost.FindObject(name, false); }
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}
}
