// The host's loop: takes a player's typed command, passes it on as input, runs the game until it
// waits for the player, and tells what changed on screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Holds the live scene's manager and the last value reported for each line of the view. After
/// every command only new or changed lines are reported.
/// </summary>
public class Player
{
	/// <summary>
	/// Replaced on every Load. Snapshot, Press and Call all read this property, so after a scene
	/// change every later command acts on the new manager.
	/// </summary>
	public GameManager Manager { get; private set; }
	public string Scene { get; private set; }
	/// <summary>
	/// Name of a scene the engine asked to load, recorded by the SceneLoading handler and consumed
	/// by Settle. If two loads are asked for before Settle reads it, only the later name is kept.
	/// </summary>
	string pending;
	/// <summary>
	/// Key to value, as last reported by Settle. Clearing it makes the next Settle print every line
	/// again, which is what "look" and a scene load do.
	/// </summary>
	Dictionary<string, string> shown = new Dictionary<string, string> ();
	// The line the text is on (the engine's own state, read as a debugger would).
	static readonly FieldInfo text_num = typeof (GameEngine).GetField ("text_num", BindingFlags.Instance | BindingFlags.NonPublic);

	public Player (string scene)
	{
		// The handler only records the name; the new scene is built in Settle once the engine is
		// idle. It is subscribed before the first Load, and nothing here removes it.
		EngineHost.SceneLoading += name => pending = name;
		Load (scene);
	}

	void Load (string scene)
	{
		Scene = scene;
		// Build resets the engine and the audio log before building, so objects and sounds of the
		// previous scene do not carry over.
		Manager = SceneBuilder.Build (scene);
	}

	// Runs one command and returns what the player now sees that changed.
	public List<string> Do (string line)
	{
		List<string> output = new List<string> ();
		// Splitting on single spaces and dropping empty entries turns "  tap  Foo " into ["tap",
		// "Foo"]. The tap case rejoins the remaining words with one space each.
		string[] words = line.Trim ().Split (new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
		// A blank line returns nothing and runs no frames: Settle is skipped.
		if (words.Length == 0) return output;
		int arg = 0;
		// arg is the last word read as a number, and only when there are at least two words.
		// "press place 3" gives arg 3. "press tap" leaves arg 0, because a failed TryParse writes
		// 0.
		bool has_arg = words.Length > 1 && int.TryParse (words [words.Length - 1], out arg);
		string error = null;
		// Each handler returns null on success or a message for the player. The message is printed
		// before the lines Settle adds.
		switch (words [0]) {
		case "tap": error = Tap (string.Join (" ", words.Skip (1))); break; // a name may hold a space ("Up_Case_01 _Close")
		// Fewer than two names gives the usage text instead of a drag.
		case "drag": error = words.Length > 2 ? Drag (words [1], words [2]) : "drag <object> <onto object>"; break;
		// With no button name, "" is passed, and Press answers with its "no button" message.
		case "press": error = Press (words.Length > 1 ? words [1] : "", arg); break;
		case "call": error = Call (words.Length > 1 ? words [1] : "", words.Length > 2 ? words [2] : null); break;
		case "menu": error = words.Length > 2 ? Menu (words [1], string.Join (" ", words.Skip (2)), output) : "menu <object or text asset> <item>"; break;
		// "wait" with no number, or with a last word that is not a number, runs one step.
		case "wait": EngineHost.Run (has_arg ? arg : 1); break;
		case "pause": EngineHost.Pause (true); break;
		case "resume": EngineHost.Pause (false); break;
		case "look": shown.Clear (); break;
		// An unknown command still reaches Settle below, so anything the engine did meanwhile is
		// reported.
		default: error = "commands: tap <object>, drag <object> <onto>, press <tap|back|close|left|right|map|place N|item N|hint|menu|next>, call <Method|field.Method|object.Method> [N|word], menu <object|asset> <item>, wait N, pause, resume, look, quit"; break;
		}
		if (error != null) output.Add (error);
		// Settle runs even after an error message, so engine errors, part events and sounds are
		// never held back until the next command.
		Settle (output);
		return output;
	}

	// Runs until nothing is going on; builds the scene a load asked for.
	public void Settle (List<string> output)
	{
		// The first run lets the command's effects finish before any requested scene is built.
		EngineHost.RunUntilIdle ();
		// This is a loop because a newly built scene, once run, may ask for yet another load.
		while (pending != null) {
			string scene = pending;
			// pending is cleared before Load, so a load requested during the following
			// RunUntilIdle is seen on the next pass.
			pending = null;
			output.Add ("scene: " + scene);
			// The title screen is not in the script folder: nothing to build.
			if (Array.IndexOf (SceneBuilder.SceneNames, scene) < 0) continue;
			Load (scene);
			// A fresh scene has nothing reported yet, so every one of its lines is printed.
			shown.Clear ();
			EngineHost.RunUntilIdle ();
		}
		// GetBaseException reports the innermost cause. For example, the TargetInvocationException
		// that MethodInfo.Invoke wraps around a handler's exception is unwrapped to the handler's
		// own message.
		foreach (Exception e in EngineHost.Errors) output.Add ("error: " + e.GetBaseException ().Message);
		// Each error is reported once and then dropped.
		EngineHost.Errors.Clear ();
		output.AddRange (SceneBuilder.PartEvents);
		SceneBuilder.PartEvents.Clear ();
		// Lines come out in Snapshot order. A key that vanishes from the snapshot, such as "hint"
		// when its window closes, is not reported and keeps its old value in shown. If it comes
		// back with the same text, it is not printed again.
		foreach (KeyValuePair<string, string> item in Snapshot ()) {
			string before;
			if (!shown.TryGetValue (item.Key, out before) || before != item.Value) output.Add (item.Key + ": " + item.Value);
			shown [item.Key] = item.Value;
		}
		// The audio log is printed as one line and cleared, so each sound is told once.
		if (AudioController.Log.Count > 0) output.Add ("sounds: " + string.Join (", ", AudioController.Log));
		AudioController.Log.Clear ();
	}

	/// <summary>
	/// Builds the player's view as ordered key/value lines. Most keys are always present; "stages
	/// open", "hint" and the part lines appear only in some scenes or states.
	/// </summary>
	List<KeyValuePair<string, string>> Snapshot ()
	{
		List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>> ();
		Action<string, string> add = (key, value) => list.Add (new KeyValuePair<string, string> (key, value));
		GameManager m = Manager;
		UI_Toolbar tool = m.ui.tool;
		// The screen number followed by its name; on screen 3 this gives "3 Dining", from the
		// names SceneBuilder sets.
		add ("screen", m.screen.now_screen + " " + m.screen.screen_name [m.screen.now_screen]);
		add ("label", tool.top.location_label.text);
		// An empty now_up means no close-up is open.
		add ("close-up", m.up_screen.now_up == "" ? "none" : m.up_screen.now_up);
		// When the text frame is active this gives "(event #n) speaker: text", with the speaker
		// only while the name frame is shown. text_num is read through reflection from the engine
		// object.
		add ("text", tool.bottom.text_frame.activeInHierarchy ? "(" + (m.ui.text.now_event != null ? m.ui.text.now_event.name : "") + " #" + text_num.GetValue (m) + ") "
			+ (tool.bottom.chara_frame.activeSelf ? m.ui.chara.name_label.text + ": " : "") + m.ui.text.text_labels.text : "none");
		// A side is listed only if it is active and has a sprite, as "spritename left" or
		// "spritename right".
		add ("characters", string.Join (", ", new[] {m.ui.chara.left, m.ui.chara.right}.Where (c => c.gameObject.activeInHierarchy && c.sprite2D != null).Select (c => c.sprite2D.name + (c == m.ui.chara.left ? " left" : " right"))));
		// Only buttons that Visible reports as shown are listed, by their Press names.
		add ("buttons", string.Join (" ", Buttons ().Where (b => Visible (b.Value)).Select (b => b.Key)));
		// The item states are joined, and the selected slot is added when select_num is 0 or more;
		// a negative value means none is selected.
		add ("items", string.Join (", ", m.item.item_state) + (m.item.select_num >= 0 ? " (selected " + m.item.select_num + ")" : ""));
		add ("map", m.ui.map.is_open ? "open" : "closed");
		// Only on the stage select. Takes the first 14 buttons and lists the 1-based numbers of
		// those whose 2D collider is enabled; enabled colliders on buttons 0 and 2 give "1 3".
		if (m is SelectManager) add ("stages open", string.Join (" ", ((SelectManager)m).btn_select.Take (14).Select ((b, i) => b.GetComponent<Collider2D> ().enabled ? (i + 1).ToString () : null).Where (n => n != null)));
		add ("windows", string.Join (" ", new[] {"menu", "hint", "joint", "clear"}.Where (w => Window (w).activeInHierarchy)));
		if (m.ui.hint.obj.activeInHierarchy) add ("hint", m.ui.hint.hint_label.text + " | " + m.ui.hint.answer_label.text + " | " + m.ui.hint.hint2_label.text);
		// With no ad manager instance, the list starts empty rather than failing.
		List<string> ads = AdManager.Instance == null ? new List<string> () : AdManager.Instance.Shown.ToList ();
		if (AdInterstitial.Instance.Shown > 0) ads.Add ("interstitials " + AdInterstitial.Instance.Shown);
		add ("ads", string.Join (", ", ads));
		add ("music", AudioController.Music ?? "none");
		// Each part line is computed now, so it shows the part's live state.
		foreach (KeyValuePair<string, Func<string>> part in SceneBuilder.PartLines) add (part.Key, part.Value ());
		// Saved keys are sorted so the order is the same every time. The int value's text is given
		// as the default when the key is read as a string.
		foreach (string key in PlayerPrefs.Keys.OrderBy (k => k)) add ("saved " + key, PlayerPrefs.GetString (key, PlayerPrefs.GetInt (key).ToString ()));
		return list;
	}

	/// <summary>
	/// Any name other than "menu", "hint" or "joint" gives the clear window.
	/// </summary>
	GameObject Window (string name)
	{
		switch (name) {
		case "menu": return Manager.ui.menu.obj;
		case "hint": return Manager.ui.hint.obj;
		case "joint": return Manager.ui.joint.obj;
		}
		return Manager.ui.clear.obj;
	}

	/// <summary>
	/// A new dictionary is built on each call. Its keys are the names Press and the "buttons" line
	/// use; "next" maps to the joint window object itself.
	/// </summary>
	Dictionary<string, GameObject> Buttons ()
	{
		UI_Toolbar tool = Manager.ui.tool;
		return new Dictionary<string, GameObject> {
			{"tap", tool.action.btn_tap}, {"back", tool.action.btn_back}, {"close", tool.action.btn_close},
			{"left", tool.move.btn_left}, {"right", tool.move.btn_right}, {"map", Manager.ui.map.btn_map},
			{"hint", tool.top.hint}, {"menu", tool.top.menu}, {"next", Manager.ui.joint.obj},
		};
	}

	// Shown: active, and no widget above it faded out (NGUI's alpha passes down to the children).
	static bool Visible (GameObject obj)
	{
		// An inactive object, or one with an inactive parent, is hidden whatever its alpha.
		if (!obj.activeInHierarchy) return false;
		for (Transform t = obj.transform; t != null; t = t.parent) {
			UIWidget widget = t.GetComponent<UIWidget> ();
			if (widget != null && widget.alpha <= 0f) return false;
		}
		return true;
	}

	// A pointer press and release on the object, through the engine.
	string Tap (string name)
	{
		Vector3? pos = ScreenPoint (name);
		if (pos == null) return "no " + name + " to tap here";
		EngineHost.PointerDown (pos.Value);
		EngineHost.Frame ();
		EngineHost.PointerUp ();
		EngineHost.Frame ();
		return null;
	}

	/// <summary>
	/// Moves the pointer in ten even steps before releasing. From x 0 to x 10 the moves land at 1,
	/// 2, …, 10, so the last move is exactly on the target.
	/// </summary>
	string Drag (string name, string onto)
	{
		Vector3? from = ScreenPoint (name), to = ScreenPoint (onto);
		// Only the first name that could not be found is reported.
		if (from == null || to == null) return "no " + (from == null ? name : onto) + " here";
		EngineHost.PointerDown (from.Value);
		EngineHost.Frame ();
		for (int i = 1; i <= 10; i++) {
			EngineHost.PointerMove (Vector3.Lerp (from.Value, to.Value, i / 10f));
			EngineHost.Frame ();
		}
		EngineHost.PointerUp ();
		EngineHost.Frame ();
		return null;
	}

	/// <summary>
	/// Returns the screen point of the first active object with this name and an enabled collider.
	/// An object with that name but no enabled collider is skipped, so a later one with the same
	/// name can be chosen.
	/// </summary>
	Vector3? ScreenPoint (string name)
	{
		foreach (GameObject obj in EngineHost.Objects) {
			if (obj.name != name || !obj.activeInHierarchy) continue;
			Collider col3d = obj.GetComponent<Collider> ();
			Collider2D col2d = obj.GetComponent<Collider2D> ();
			// The 2D collider is checked first, through the UI camera. Props keep theirs disabled,
			// so they fall through to the 3D collider and the main camera.
			if (col2d != null && col2d.enabled) return Manager.ui_camera.GetComponent<Camera> ().WorldToScreenPoint (col2d.bounds.center);
			if (col3d != null && col3d.enabled) return Camera.main.WorldToScreenPoint (col3d.bounds.center);
		}
		return null;
	}

	// A UI button, pressed as NGUI passes on a click: only while it is shown.
	string Press (string button, int arg)
	{
		BtnManager btn = Manager.btn;
		GameObject obj = button == "place" ? Manager.ui.map.move_btns [arg] : button == "item" ? Manager.item.slots [arg]
			: Buttons ().ContainsKey (button) ? Buttons () [button] : null;
		if (obj == null) return "no button " + button;
		// A place button also needs its 2D collider enabled, so a place that is shown but not yet
		// open counts as not shown.
		if (!Visible (obj) || (button == "place" && !obj.GetComponent<Collider2D> ().enabled)) return button + " is not shown";
		switch (button) {
		case "tap": btn.TapBtn (); break;
		case "back": btn.BackBtn (); break;
		case "close": btn.CloseBtn (); break;
		// Both arrow buttons go to MoveBtn, which gets the direction's name.
		case "left": case "right": btn.MoveBtn (button); break;
		case "map": btn.MapBtn (); break;
		case "place": btn.PlaceBtn (arg); break;
		case "item": btn.ItemBtn (arg); break;
		case "hint": btn.HintBtn (); break;
		case "menu": btn.MenuBtn (); break;
		case "next": btn.NextBtn (); break;
		}
		return null;
	}

	// A public method of the manager, of the component in one of its fields, or of a component on a named object of
	// the scene, as a scene's button or event calls it; the argument is a number or a word.
	string Call (string target, string arg)
	{
		object obj = Manager;
		string method = target;
		if (target.Contains (".")) {
			// Only the first two dot-separated parts are used: "a.b.c" targets a and calls b.
			string name = target.Split ('.') [0];
			method = target.Split ('.') [1];
			FieldInfo field = Manager.GetType ().GetField (name);
			obj = field != null ? field.GetValue (Manager) : null;
			// An object (a field's, or any of that name): the component on it with that method.
			if (obj == null || obj is GameObject) {
				IEnumerable<GameObject> objs = obj is GameObject ? new[] {(GameObject)obj} : EngineHost.Objects.Where (o => o.name == name);
				obj = objs.SelectMany (o => o.GetComponents<MonoBehaviour> ()).FirstOrDefault (c => Method (c, method, arg) != null);
			}
			// No field and no object of that name carries the method.
			if (obj == null) return "no " + name + " with " + method;
		}
		MethodInfo info = Method (obj, method, arg);
		if (info == null) return "no public method " + target + (arg == null ? "()" : "(" + arg + ")");
		int num;
		// The argument type matches the one Method searched for: "3" is passed as the int 3, "up"
		// as a string, and no word as no arguments.
		object[] args = arg == null ? new object[0] : new[] {int.TryParse (arg, out num) ? (object)num : arg};
		object result = info.Invoke (obj, args);
		// A method that returns an IEnumerator is started as a coroutine on the target if it is a
		// MonoBehaviour, otherwise on the manager, so coroutine methods actually run.
		if (result is System.Collections.IEnumerator) ((MonoBehaviour)(obj is MonoBehaviour ? obj : Manager)).StartCoroutine ((System.Collections.IEnumerator)result);
		return null;
	}

	/// <summary>
	/// Picks the first public method with this name and with no parameter when arg is null, or one
	/// parameter otherwise. That parameter must be int if arg parses as a number and string if not,
	/// so "ToggleInput 2" picks ToggleInput(int) over an overload taking a string.
	/// </summary>
	static MethodInfo Method (object obj, string name, string arg)
	{
		int num;
		Type type = arg == null ? null : int.TryParse (arg, out num) ? typeof (int) : typeof (string);
		return obj.GetType ().GetMethods ().FirstOrDefault (m => m.Name == name && m.GetParameters ().Length == (arg == null ? 0 : 1)
			&& (arg == null || m.GetParameters () [0].ParameterType == type));
	}

	// The editor's context menu: the method marked [ContextMenu(item)] on a component of the named scene object, or on
	// the asset of that path; tells the files it wrote under Application.dataPath and the lists it changed.
	string Menu (string target, string item, List<string> output)
	{
		// A method counts as marked when any of its ContextMenu attributes carries exactly this
		// item text.
		Func<MethodInfo, bool> marked = m => m.GetCustomAttributes<ContextMenu> ().Any (a => a.menuItem == item);
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		GameObject obj = EngineHost.Find (target);
		// The first component on the named object whose type has a marked method, public or not.
		UnityEngine.Object owner = obj == null ? null : obj.GetComponents<MonoBehaviour> ().FirstOrDefault (c => c.GetType ().GetMethods (flags).Any (marked));
		if (owner == null) {
			// If no scene object carries the item, the assembly is searched for a ScriptableObject
			// type with a marked method. The asset is loaded only when no scene object of that
			// name exists at all, so a named object without the item gives the error message
			// rather than an asset.
			Type asset = typeof (GameManager).Assembly.GetTypes ().FirstOrDefault (t => typeof (ScriptableObject).IsAssignableFrom (t) && t.GetMethods (flags).Any (marked));
			owner = asset == null || obj != null ? null : Resources.Load (target, asset);
		}
		if (owner == null) return "no " + target + " with " + item;
		// Write times of the files directly in the data folder (not its subfolders), taken before
		// the call so changes can be found afterwards.
		Dictionary<string, DateTime> files = Directory.GetFiles (Application.dataPath).ToDictionary (f => f, File.GetLastWriteTimeUtc);
		// The item count of every non-null public list field, taken before the call.
		Dictionary<FieldInfo, int> lists = Lists (owner).ToDictionary (f => f, f => ((System.Collections.IList)f.GetValue (owner)).Count);
		// The first marked method is invoked with no arguments.
		owner.GetType ().GetMethods (flags).First (marked).Invoke (owner, null);
		foreach (string file in Directory.GetFiles (Application.dataPath))
			if (!files.ContainsKey (file) || files [file] != File.GetLastWriteTimeUtc (file)) output.Add ("wrote " + file);
		foreach (FieldInfo field in Lists (owner)) {
			int count = ((System.Collections.IList)field.GetValue (owner)).Count;
			// A list whose count changed is reported as "name: before -> after", such as "entries:
			// 3 -> 5".
			if (count != lists [field]) output.Add (field.Name + ": " + lists [field] + " -> " + count);
		}
		return null;
	}

	/// <summary>
	/// Public instance fields whose type is a list and whose current value is not null.
	/// </summary>
	static IEnumerable<FieldInfo> Lists (object owner)
	{
		return owner.GetType ().GetFields ().Where (f => typeof (System.Collections.IList).IsAssignableFrom (f.FieldType) && f.GetValue (owner) != null);
	}
}
