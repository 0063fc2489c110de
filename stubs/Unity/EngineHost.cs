// Stand-in for Unity's player loop: the host (the start or a test) calls Frame/Run and passes pointer input;
// plain, for running the scripts outside the engine. Messages (Awake, Start, Update, OnMouseDown,
// OnTriggerEnter, ...) are found by name on the behaviour's class and its bases, private ones too.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Collider2D> colliders2D = new List<Collider2D>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static long frame;
		static bool inFrame;
		static string pendingScene;
		static HashSet<(Component, Component)> touching = new HashSet<(Component, Component)>();

		// Pointer state.
		static bool pointerSeen, downPending, upPending;
		static GameObject pressed, hovered;

		// Exceptions thrown by the scripts inside messages and coroutines (also logged through Debug.LogException).
		public static readonly List<Exception> Errors = new List<Exception>();

		// Raised when a SceneManager.LoadScene is carried out: the old scene's objects are gone, the name is set.
		public static event Action<string> SceneLoading;

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		// Any live object by name or "parent/child" path, inactive ones too (GameObject.Find sees active ones only).
		public static GameObject Find(string name) { return FindObject(name, true); }

		public static bool Busy
		{
			get
			{
				if (Coroutine.live.Count > 0 || pendingScene != null) return true;
				foreach (var b in behaviours)
					if (!b.started && b.awoken && b.isActiveAndEnabled) return true;
				return false;
			}
		}

		public static void Reset()
		{
			foreach (var go in objects)
			{
				go.destroyed = true;
				foreach (var c in go.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			colliders2D.Clear();
			cameras.Clear();
			Coroutine.Clear();
			touching.Clear();
			pointerSeen = downPending = upPending = false;
			Input.held = Input.down = Input.up = false;
			Input.mousePosition = Vector3.zero;
			pressed = hovered = null;
			pendingScene = null;
			Time.now = 0;
			Time.deltaTime = 0f;
			frame = 0;
			Errors.Clear();
		}

		public static void Frame(float dt = 1f / 30f)
		{
			if (inFrame) throw new InvalidOperationException("EngineHost.Frame called from inside a frame");
			inFrame = true;
			try
			{
				frame++;
				Time.deltaTime = dt;
				LoadPendingScene();
				Input.down = downPending;
				Input.up = upPending;
				downPending = upPending = false;
				RunStarts();
				MouseEvents();
				// Only Update is sent each frame in this stub; Unity also sends FixedUpdate and
				// LateUpdate, which nothing here calls.
				foreach (var b in behaviours.ToArray())
					if (b.started && !b.destroyed && b.isActiveAndEnabled) Invoke(b, "Update", null);
				Time.now += dt;
				Coroutine.StepAll();
				// Trigger messages come here, after Update and the coroutines; in Unity the
				// physics step that sends them runs before the input events and Update.
				Triggers();
				Input.down = Input.up = false;
				LoadPendingScene();
			}
			finally { inFrame = false; }
		}

		public static void Run(float seconds, float dt = 1f / 30f)
		{
			double end = Time.now + seconds;
			while (Time.now < end - 1e-6) Frame(dt);
		}

		public static float RunUntilIdle(float max_seconds = 60f)
		{
			double start = Time.now;
			do Frame(); while (Busy && Time.now - start < max_seconds - 1e-6);
			return (float)(Time.now - start);
		}

		public static void PointerDown(Vector3 screen_pos)
		{
			pointerSeen = true;
			Input.mousePosition = screen_pos;
			Input.held = true;
			downPending = true;
		}

		public static void PointerMove(Vector3 screen_pos)
		{
			pointerSeen = true;
			Input.mousePosition = screen_pos;
		}

		public static void PointerUp()
		{
			Input.held = false;
			upPending = true;
		}

		public static void Pause(bool paused)
		{
			foreach (var b in behaviours.ToArray())
				if (!b.destroyed && b.awoken && b.gameObject.activeInHierarchy) Invoke(b, "OnApplicationPause", paused);
		}

		// ---- engine side, called by the other stand-in types ----

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Debug.LogException(e);
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void ComponentAdded(Component c)
		{
			switch (c)
			{
				case Collider col: colliders.Add(col); break;
				case Collider2D col2: colliders2D.Add(col2); break;
				case Camera cam: cameras.Add(cam); break;
			}
			if (c is MonoBehaviour mb)
			{
				behaviours.Add(mb);
				if (mb.gameObject.activeInHierarchy) Wake(mb);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Invoke(mb, "Awake", null);
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Invoke(mb, "OnEnable", null);
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
		{
			if (mb.destroyed || !mb.awoken || !mb.gameObject.activeInHierarchy) return;
			Invoke(mb, enabled ? "OnEnable" : "OnDisable", null);
		}

		// go's activeInHierarchy just changed to now: wake/enable or disable everything below it that follows it.
		internal static void HierarchyActiveChanged(GameObject go, bool now)
		{
			var list = new List<GameObject>();
			Subtree(go, list, true);
			foreach (var o in list)
				foreach (var c in o.components.ToArray())
				{
					if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
					if (now) Wake(mb);
					else
					{
						Coroutine.StopAll(mb);
						if (mb.awoken && mb.enabled) Invoke(mb, "OnDisable", null);
					}
				}
		}

		// go and its descendants (only those whose own active flag is on, when activeOnly).
		static void Subtree(GameObject go, List<GameObject> list, bool activeOnly)
		{
			list.Add(go);
			foreach (var t in go.transform.children.ToArray())
				if (!activeOnly || t.gameObject.activeSelf) Subtree(t.gameObject, list, activeOnly);
		}

		internal static void DestroyObject(GameObject go)
		{
			var list = new List<GameObject>();
			Subtree(go, list, false);
			foreach (var o in list)
				foreach (var c in o.components.ToArray())
					if (c is MonoBehaviour mb && !mb.destroyed) Unhook(mb);
			foreach (var o in list)
			{
				o.destroyed = true;
				foreach (var c in o.components)
				{
					c.destroyed = true;
					Forget(c);
				}
				objects.Remove(o);
			}
			((Transform)go.components[0]).DetachSilently();
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is Transform) { Report(new InvalidOperationException("Can't destroy Transform component of '" + c.name + "'")); return; }
			if (c is MonoBehaviour mb) Unhook(mb);
			c.destroyed = true;
			c.gameObject.components.Remove(c);
			Forget(c);
		}

		// Stops the behaviour's coroutines and sends it OnDisable/OnDestroy before it goes.
		static void Unhook(MonoBehaviour mb)
		{
			Coroutine.StopAll(mb);
			if (!mb.awoken) return;
			if (mb.enabled && mb.gameObject.activeInHierarchy) Invoke(mb, "OnDisable", null);
			Invoke(mb, "OnDestroy", null);
			Coroutine.StopAll(mb);
		}

		static void Forget(Component c)
		{
			switch (c)
			{
				case MonoBehaviour mb: behaviours.Remove(mb); break;
				case Collider col: colliders.Remove(col); break;
				case Collider2D col2: colliders2D.Remove(col2); break;
				case Camera cam: cameras.Remove(cam); break;
			}
		}

		internal static GameObject FindObject(string path, bool includeInactive)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rooted = path.StartsWith("/");
			string[] parts = path.Trim('/').Split('/');
			foreach (var go in objects)
			{
				if (go.destroyed || (!includeInactive && !go.activeInHierarchy)) continue;
				Transform t = go.transform;
				int i = parts.Length - 1;
				while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
				if (i < 0 && (!rooted || t == null)) return go;
			}
			return null;
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found)) return found;
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (var m in t.GetMethods(flags))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) { found = m; break; }
			methods[(type, name)] = found;
			return found;
		}

		// Calls the message if the behaviour declares it; a returned IEnumerator runs as a coroutine.
		internal static void Invoke(MonoBehaviour mb, string name, object arg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			object result;
			try { result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); return; }
			catch (ArgumentException e) { Report(e); return; }
			if (result is IEnumerator routine && !mb.destroyed && mb.gameObject.activeInHierarchy)
				Coroutine.Begin(mb, routine);
		}

		// The message goes to every behaviour of an active object (disabled ones too, as Unity sends them).
		internal static void SendToObject(GameObject go, string name, object arg)
		{
			if (go == null || !go.activeInHierarchy) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.destroyed && mb.awoken && go.activeInHierarchy) Invoke(mb, name, arg);
		}

		// ---- frame steps ----

		static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (var b in behaviours.ToArray())
				{
					if (b.started || b.destroyed || !b.awoken || !b.isActiveAndEnabled) continue;
					b.started = true;
					any = true;
					Invoke(b, "Start", null);
				}
				if (!any) break;
			}
		}

		// The object under the pointer: a 3D collider on Camera.main's ray, else a 2D collider under any camera.
		static GameObject UnderPointer()
		{
			Camera main = Camera.main;
			if (main != null && Physics.Raycast(main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity))
				return hit.collider.gameObject;
			var cams = new List<Camera>();
			if (main != null) cams.Add(main);
			foreach (var c in cameras)
				if (c != main && c.isActiveAndEnabled) cams.Add(c);
			foreach (var cam in cams)
			{
				Collider2D col = Physics2D.OverlapPoint(cam.ScreenToWorldPoint(Input.mousePosition));
				if (col != null) return col.gameObject;
			}
			return null;
		}

		static void MouseEvents()
		{
			if (!pointerSeen) return;
			GameObject hit = UnderPointer();
			if (Input.down)
			{
				pressed = hit;
				if (hit != null) SendToObject(hit, "OnMouseDown", null);
			}
			if (Input.up)
			{
				GameObject was = pressed;
				pressed = null;
				if (was != null) SendToObject(was, "OnMouseUp", null);
			}
			else if (!Input.down && Input.held && pressed != null)
				SendToObject(pressed, "OnMouseDrag", null);

			// OnMouseOver and OnMouseUpAsButton are never sent in this stub; Unity sends
			// OnMouseOver every frame the pointer stays over a collider, and OnMouseUpAsButton on
			// a release over the object that was pressed.
			if (hit != hovered)
			{
				if (hovered != null) SendToObject(hovered, "OnMouseExit", null);
				hovered = hit;
				if (hit != null) SendToObject(hit, "OnMouseEnter", null);
			}
		}

		// Trigger pairs: at least one isTrigger, boxes overlapping (x and y strictly, z touching counts).
		static void Triggers()
		{
			// A pair needs only one trigger here; Unity sends trigger messages only when one of
			// the two colliders has a Rigidbody (or Rigidbody2D), and it also sends OnCollision
			// messages, which this stub never does.
			var now = new HashSet<(Component, Component)>();
			var live3 = colliders.FindAll(c => c.Live);
			if (live3.Exists(c => c.isTrigger))
			{
				var b3 = live3.ConvertAll(c => c.bounds);
				for (int i = 0; i < live3.Count; i++)
					for (int j = i + 1; j < live3.Count; j++)
						if ((live3[i].isTrigger || live3[j].isTrigger) && live3[i].gameObject != live3[j].gameObject && Overlap(b3[i], b3[j], true))
							now.Add((live3[i], live3[j]));
			}
			var live2 = colliders2D.FindAll(c => c.Live);
			if (live2.Exists(c => c.isTrigger))
			{
				var b2 = live2.ConvertAll(c => c.bounds);
				for (int i = 0; i < live2.Count; i++)
					for (int j = i + 1; j < live2.Count; j++)
						if ((live2[i].isTrigger || live2[j].isTrigger) && live2[i].gameObject != live2[j].gameObject && Overlap(b2[i], b2[j], false))
							now.Add((live2[i], live2[j]));
			}
			var before = touching;
			touching = now;
			foreach (var p in now)
				if (!before.Contains(p)) TriggerMessage(p, "Enter");
			// As in PhysX, a 3D collider that is disabled or deactivated leaves its pairs without an exit.
			foreach (var p in before)
				if (!now.Contains(p) && (p.Item1 is Collider2D || (((Collider)p.Item1).Live && ((Collider)p.Item2).Live))) TriggerMessage(p, "Exit");
		}

		static bool Overlap(Bounds a, Bounds b, bool useZ)
		{
			Vector3 a0 = a.min, a1 = a.max, b0 = b.min, b1 = b.max;
			if (!(a0.x < b1.x && a1.x > b0.x && a0.y < b1.y && a1.y > b0.y)) return false;
			return !useZ || (a0.z <= b1.z && a1.z >= b0.z);
		}

		static void TriggerMessage((Component, Component) p, string what)
		{
			string suffix = p.Item1 is Collider2D ? "2D" : "";
			if (!p.Item1.destroyed) SendToObject(p.Item1.gameObject, "OnTrigger" + what + suffix, p.Item2);
			if (!p.Item2.destroyed) SendToObject(p.Item2.gameObject, "OnTrigger" + what + suffix, p.Item1);
		}

		// ---- scenes ----

		internal static void RequestScene(string name) { pendingScene = name; }

		static void LoadPendingScene()
		{
			if (pendingScene == null) return;
			string name = pendingScene;
			pendingScene = null;
			// Every root object is destroyed here, with no exception for the objects that Unity
			// keeps across a scene load through DontDestroyOnLoad.
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) DestroyObject(go);
			SceneManagement.SceneManager.SetActiveSceneName(name);
			try { SceneLoading?.Invoke(name); }
			catch (Exception e) { Report(e); }
		}
	}
}
