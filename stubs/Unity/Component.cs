// Stand-in for Unity's Component, Behaviour and MonoBehaviour: plain, for running the scripts outside the engine.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject _gameObject;

		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject?.transform; } }
		public override string name { get { return _gameObject?.name; } set { if (_gameObject != null) _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb) EngineHost.EnabledChanged(mb, value);
			}
		}

		public bool isActiveAndEnabled { get { return _enabled && _gameObject != null && _gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// A null routine is reported and gives null in this stub, unlike Unity, which throws.
			if (routine == null) { EngineHost.Report(new ArgumentNullException("routine")); return null; }
			if (destroyed || !gameObject.activeInHierarchy)
			{
				EngineHost.Report(new InvalidOperationException("Coroutine couldn't be started because the game object '" + name + "' is inactive!"));
				return null;
			}
			return Coroutine.Begin(this, routine);
		}

		public void StopCoroutine(IEnumerator routine) { Coroutine.StopRoutine(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null && ReferenceEquals(routine.owner, this)) routine.Kill(); }
		public void StopAllCoroutines() { Coroutine.StopAll(this); }
	}
}
