// The host's part of Unity's player: builds a scene as the engine would load it from the editor's
// scene file, which is not here. Common parts, the scene's manager, one object for each of the
// manager's object fields (named after the field), puzzles with an answer and their events wired.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public static class SceneBuilder
{
	public static readonly string[] SceneNames = {"Prologue", "Stage00", "Stage01", "Stage02", "Stage03", "Stage04", "Stage05",
		"Stage06", "Stage07", "Stage08", "Stage09", "Stage10", "Stage11", "Stage12", "Stage13", "Stage14", "Epilogue", "StageSelect"};

	public static readonly string[] ScreenNames = {"1F Entrance", "Top", "Stairs", "Dining", "Kitchen", "Mezzanine", "Guest Room",
		"Bathroom", "Master Room", "Shower Room", "Control Room", "Passage", "Basement", "Service Corridor", "Hall", "Front Stairs",
		"Hospital", "Stage", "Mansion", "Sakura", "Old Entrance"};

	// The common open/close pairs: array, name of its objects, first number (0: none), objects, close-up, screen.
	static readonly object[][] Pairs = {
		new object[] {"sc00_drawer_open", "Sc00_Drawer", 0, 2, "Sc00_Drawer", 0},
		new object[] {"sc01_drawer_open", "Sc01_Drawer", 1, 6, "Sc01_Cabinet", 1},
		new object[] {"sc02_drawer_open", "Sc02_Drawer", 1, 6, "Sc02_Cabinet", 2},
		new object[] {"sc06_bed_open", "Sc06_Bed", 0, 2, "Sc06_Bed", 6},
		new object[] {"sc06_cabinet_open", "Sc06_Drawer", 1, 6, "Sc06_Cabinet", 6},
		new object[] {"sc06_pillow_open", "Sc06_Pillow", 1, 4, "Sc06_Pillow", 6},
		new object[] {"sc07_shelf_01_open", "Sc07_ShelfDoor", 1, 4, "Sc07_Shelf_01", 7},
		new object[] {"sc07_shelf_02_open", "Sc07_ShelfDoor", 3, 2, "Sc07_Shelf_02", 7},
		new object[] {"sc07_shower_open", "Sc07_Handle", 1, 4, "Sc07_Shower", 7},
		new object[] {"sc08_pillow_open", "Sc08_Pillow", 0, 2, "Sc08_Pillow", 8},
		new object[] {"sc08_bed_open", "Sc08_Bed", 0, 2, "Sc08_Bed", 8},
		new object[] {"sc09_piano_open", "Sc09_Piano", 0, 2, "Sc09_Piano", 9},
		new object[] {"sc09_cabinet_open", "Sc09_Drawer", 1, 6, "Sc09_Cabinet", 9},
		new object[] {"sc11_wineshelf_open", "Sc11_WineShelf", 0, 2, "Sc11_WineShelf", 11},
		new object[] {"sc11_cabinet_open", "Sc11_Drawer", 1, 6, "Sc11_Cabinet", 11},
	};

	// Puzzle events whose handler is not Input{Clear,Faild}{_}NN of the field's number.
	static readonly Dictionary<string, string> Handlers = new Dictionary<string, string> {
		{"st10_input_01.clear2", "InputClear_02"},
		{"st10_input_02.clear", "InputClear_03"},
		{"st11_get_line.clear", "GetKey"},
	};

	// Objects the scene names otherwise than the field in TitleCase (array elements as "field_NN").
	static readonly Dictionary<string, string> ObjectNames = new Dictionary<string, string> {
		{"st06_roomkey", "St06_RoomKey"}, {"st07_roomkey", "St07_RoomKey"}, {"st07_get_coin", "Sc02_Get_Coin"},
		{"st07_set_coin_01", "St07_SetCoin_01"},
		{"st07_pull_00", "St07_Pull_01"}, {"st07_pull_01", "St07_Pull_02"}, {"st07_pull_02", "St07_Pull_03"},
		{"st08_drawer_open_00", "St08_Drawer_Open_01"}, {"st08_drawer_open_01", "St08_Drawer_Close_01"},
		{"st08_drawer_open_02", "St08_Drawer_Open_02"}, {"st08_drawer_open_03", "St08_Drawer_Close_02"},
		{"st08_shelf_03_open_00", "St08_Shelf_Open_03"}, {"st08_shelf_03_open_01", "St08_Shelf_Close_03"},
		{"st08_case_opem_00", "St08_Case_Open"}, {"st08_case_opem_01", "St08_Case_Close"},
		{"st11_screw_01", "Sc12_Get_Screw"}, {"st11_magnet_01", "Sc13_Get_Magnet"}, {"st11_bottle_02", "Sc11_Get_Wine_Open"},
		{"st11_get_box", "Sc11_Get_Box"}, {"st11_door_base", "Up_DoorBase"},
		{"st13_maglight", "St13_MagLight"}, {"st13_up_safebox", "St13_Up_SafeBox"}, {"st13_set_handle_01", "St13_Set_Handle"},
		{"st13_safe_open_00", "St13_Safe_Open"}, {"st13_safe_open_01", "St13_Safe_Close"},
		{"st03_case_open_00", "Up_Case_01 _Open"}, {"st03_case_open_01", "Up_Case_01 _Close"},
		{"st11_up_winebottle", "UP_WineBottle_01"}, {"st11_key_02_00", "St11_Key_02"}, {"st11_box_open_00", "St11_Box_Open"}, {"st11_box_open_01", "St11_Box_Close"},
		{"st11_novelbook_open_00", "St11_NovelBook_Open"}, {"st11_novelbook_open_01", "St11_NovelBook_Close"}, {"st11_memo_open_00", "St11_Memo_Open"}, {"st11_memo_open_01", "St11_Memo_Close"},
	};

	// Objects (a field's, all of an array's, or one element "field_NN") the scene holds hidden, or "locked" (not yet tappable), at the start.
	static readonly Dictionary<string, string> Initial = new Dictionary<string, string> {
		{"st08_all", "hidden"}, {"st08_towel", "hidden"},
		{"st08_drawer_open_00", "hidden"}, {"st08_drawer_open_02", "hidden"}, {"st08_shelf_03_open_00", "hidden"}, {"st08_case_opem_00", "hidden"},
		{"st09_input_03_obj", "hidden"}, {"st09_keyboard", "hidden"}, {"st09_paper_text", "hidden"},
		{"st10_set_piano_01", "hidden"}, {"st10_set_piano_02", "hidden"}, {"st10_open_piano_01", "hidden"}, {"st10_open_piano_02", "hidden"},
		{"st10_piano_02", "locked"},
		{"st11_key", "locked"}, {"result_base", "hidden"}, {"result_frame", "hidden"},
		{"st03_case_open_00", "hidden"}, {"st03_case_open_01", "locked"},
		{"text_num", "hidden"}, {"text_title", "hidden"}, {"text_subtitle", "hidden"},
		{"st11_screw_00", "hidden"}, {"st11_magnet_00", "hidden"}, {"st11_bottle_00", "hidden"}, {"st11_bottle_01", "hidden"}, {"st11_use_screw", "hidden"},
		{"Sc11_WineShelf_Close", "locked"}, {"Sc11_Drawer_Close_03", "locked"}, {"st11_up_box_01", "hidden"}, {"st11_up_box_02", "hidden"},
		{"st11_box_open_00", "hidden"}, {"st11_novelbook_open_00", "hidden"}, {"St11_NovelBook_Open", "locked"}, {"st11_memo_open_00", "hidden"},
		{"st11_input_obj_03", "hidden"}, {"st11_input_check", "locked"}, {"st11_safe_dummy", "hidden"}, {"st11_open_safe", "hidden"},
		{"item_winebottle_01", "hidden"}, {"item_winebottle_02", "hidden"}, {"item_scroll_01", "hidden"}, {"item_box_01", "hidden"},
		{"item_box_02", "hidden"}, {"item_memo_01", "hidden"}, {"item_memo_02", "hidden"}, {"item_novelbook_01", "hidden"},
		{"st13_use_key", "hidden"}, {"st13_sprinkler", "hidden"}, {"st13_set_handle_00", "hidden"}, {"st13_safe_open_00", "hidden"}, {"st13_safe_open_01", "locked"},
	};

	// Objects no field holds, or a field's object put in its place: "where/object", where is a close-up (made with the
	// object that opens it) or a screen ("Screen01"); a plain "object" lies on the stage. "" holds the common ones.
	// A where that names an object already in a close-up (an open drawer, a safe's inside) puts the object in it.
	static readonly Dictionary<string, string[]> Places = new Dictionary<string, string[]> {
		{"", new[] {"Screen01/Sc01_Picture"}},
		{"Stage06", new[] {"St06_MajorDoll/St06_Up_MajorDoll", "St06_MajorDoll/Up_Doll_01", "St06_Door_01/Up_DoorBase"}},
		{"Stage07", new[] {"St07_Door_01/Up_DoorBase", "Sc02_Clock/Sc02_Get_Coin"}},
		{"Stage09", new[] {"item_soap_01/Up_Soap_01", "item_sponge_01/Up_Sponge_01", "item_paper_01/St09_PageSelect"}},
		{"Stage11", new[] {"St11_Door_03/Up_DoorBase", "Screen12/Sc12_Get_Screw", "Screen13/Sc13_Get_Magnet",
			"Sc11_WineShelf/St11_Use_Key", "Sc11_WineShelf/St11_Key_Hole", "Sc11_WineShelf/Sc11_WineShelf_Close", "Sc11_WineShelf_Open/Sc11_Get_Wine_Open",
			"Sc11_Cabinet/St11_Input_Obj_01", "Sc11_Cabinet/Sc11_Drawer_Close_03", "Sc11_Drawer_Open_03/Sc11_Get_Box",
			"item_winebottle_01/UP_WineBottle_01", "item_winebottle_01/St11_Use_Screw", "item_winebottle_02/St11_Scroll", "item_scroll_01/Up_Scroll_01",
			"St11_BoxFront/St11_Input_Obj_02", "St11_BoxFront/St11_Up_Box_00", "St11_BoxFront/St11_Up_Box_01", "St11_BoxFront/St11_Up_Box_02",
			"item_box_01/St11_BoxFront", "item_box_02/St11_Box_Open", "item_box_02/St11_Box_Close", "St11_Box_Open/St11_Memo",
			"item_memo_01/Up_Memo_01", "item_memo_02/St11_Memo_Open", "item_memo_02/St11_Memo_Close",
			"item_novelbook_01/St11_NovelBook_Open", "item_novelbook_01/St11_NovelBook_Close",
			"St11_Panel/St11_Set_Brooch", "St11_Panel/St11_Input_Obj_03", "St11_Input_Obj_03/St11_Input_03", "St11_Panel/St11_Input_Check",
			"St11_Panel/St11_Safe_Obj", "St11_Panel/St11_Open_Safe_01", "St11_Open_Safe_01/St11_Key_02",
			// item views open from the item bar only: no opener on the stage
			"item_winebottle_01", "item_winebottle_02", "item_scroll_01", "item_box_01", "item_box_02", "item_memo_01", "item_memo_02", "item_novelbook_01"}},
		{"Stage03", new[] {"item_case_01/Up_Case_01 _Open", "item_case_01/Up_Case_01 _Close", "item_case_01/St03_Screw", "item_case_01/St03_Case_Lock", "item_case_01/St03_Key"}},
		{"Stage13", new[] {"St13_Safe/St13_Up_SafeBox", "St13_Safe/St13_Use_Key", "St13_Safe/St13_Safe_Open", "St13_Safe/St13_Safe_Close",
			"St13_Safe_Open/St13_Handle", "Screen12/St13_Set_Handle", "Screen12/St13_Set_Handle_00", "Screen15/St13_Remove_Fire"}},
	};

	// Puzzles that no field holds as one: the field's (or placed) object carries the component.
	static readonly Dictionary<string, Type> Components = new Dictionary<string, Type> {
		{"st11_get_line", typeof (Gimmic_DragObject)},
	};

	// Puzzles checked by their own check button, not as soon as the code is complete.
	static readonly HashSet<string> CheckButton = new HashSet<string> {"st11_input_03"};

	public const string ToggleAnswer = "2101";
	public const string TenkeyAnswer = "2580";
	public const string KeyboardAnswer = "KEY";

	// Printed by the start: each puzzle and how to solve it.
	public static readonly List<string> Puzzles = new List<string> ();

	static float cell;

	public static Type ManagerType (string scene)
	{
		switch (scene) {
		case "Prologue": return typeof (Prologue);
		case "Epilogue": return typeof (Epilogue);
		case "StageSelect": return typeof (SelectManager);
		case "Stage08": return typeof (Manager08);
		}
		return typeof (GameManager).Assembly.GetType ("Manager" + scene.Substring (5));
	}

	public static GameManager Build (string scene)
	{
		EngineHost.Reset ();
		AudioController.Clear ();
		SceneManager.SetActiveSceneName (scene);
		Puzzles.Clear ();
		cell = 0f;

		Make ("Main Camera", null, new Vector3 (0, 0, -10), typeof (Camera)).tag = "MainCamera";
		GameObject ui_camera = Make ("UI Camera", null, new Vector3 (100, 0, -10), typeof (Camera), typeof (UICamera));
		Make ("AudioController", null, Vector3.zero, typeof (AudioController));
		Make ("AdManager", null, Vector3.zero, typeof (AdManager));

		GameManager manager = (GameManager)Make ("Manager", null, Vector3.zero).AddComponent (ManagerType (scene));
		manager.ui_camera = ui_camera;
		manager.ui = BuildUI (manager);
		manager.screen = BuildScreens ();
		manager.up_screen = BuildUpscreen (manager.screen);
		manager.item = BuildItems (manager.ui);
		manager.btn = Make ("Buttons", null, Vector3.zero).AddComponent<BtnManager> ();
		manager.btn.manager = manager;
		manager.ui.clear.btn = manager.btn;
		manager.clear = Make ("Clear", null, Vector3.zero).AddComponent<ClearManager> ();
		BuildFields (manager, scene);
		return manager;
	}

	static GameObject Make (string name, Transform parent, Vector3 pos, params Type[] components)
	{
		GameObject obj = new GameObject (name);
		if (parent != null) obj.transform.SetParent (parent);
		obj.transform.position = pos;
		foreach (Type type in components) obj.AddComponent (type);
		return obj;
	}

	// A tappable scene object in its own place on the screen.
	static GameObject Prop (string name, Transform parent, float z = 0f)
	{
		Vector3 pos = new Vector3 (-5f + (cell % 20f) * 0.5f, -9f + Mathf.Floor (cell / 20f) * 0.5f, z);
		cell++;
		GameObject obj = Make (name, parent, pos, typeof (SpriteRenderer), typeof (SpriteController));
		obj.AddComponent<BoxCollider> ().size = new Vector3 (0.4f, 0.4f, 0.1f);
		BoxCollider2D col2d = obj.AddComponent<BoxCollider2D> ();
		col2d.size = new Vector2 (0.4f, 0.4f);
		col2d.enabled = false;
		obj.GetComponent<SpriteController> ().sprites = Sprites (name, 6);
		foreach (Type type in new[] {typeof (TweenAlpha), typeof (TweenPosition), typeof (TweenRotation), typeof (TweenScale)}) {
			((Behaviour)obj.AddComponent (type)).enabled = false;
		}
		obj.GetComponent<TweenAlpha> ().from = 0f;
		obj.GetComponent<TweenAlpha> ().to = 1f;
		return obj;
	}

	static Sprite[] Sprites (string name, int count)
	{
		Sprite[] sprites = new Sprite[count];
		for (int i = 0; i < count; i++) sprites [i] = new Sprite { name = name + "_" + i };
		return sprites;
	}

	// A UI button: a 2D collider in the UI camera's view.
	static GameObject UIObj (string name, Transform parent, params Type[] components)
	{
		GameObject obj = Make (name, parent, new Vector3 (100f, 0f, 0f), components);
		if (obj.GetComponent<UIWidget> () == null) obj.AddComponent<UI2DSprite> ();
		return obj;
	}

	static T UI<T> (string name, Transform parent) where T : Component
	{
		return UIObj (name, parent, typeof (T)).GetComponent<T> ();
	}

	static UIManager BuildUI (GameManager manager)
	{
		Transform root = Make ("UI Root", null, new Vector3 (100, 0, 0)).transform;
		UIManager ui = UI<UIManager> ("UI", root);
		ui.text_dl = ui.gameObject.AddComponent<TextDownload> ();

		ui.tool = UI<UI_Toolbar> ("Toolbar", root);
		ui.tool.obj = ui.tool.gameObject;
		ui.tool.top.obj = UIObj ("TopToolbar", ui.tool.transform, typeof (UI2DSprite), typeof (UI_Fade), typeof (TweenAlpha));
		ui.tool.top.menu = UIObj ("BtnMenu", ui.tool.top.obj.transform);
		ui.tool.top.event_menu = UIObj ("EventMenu", ui.tool.top.obj.transform);
		ui.tool.top.hint = UIObj ("BtnHint", ui.tool.top.obj.transform);
		ui.tool.top.location_frame = UIObj ("LocationFrame", ui.tool.top.obj.transform);
		ui.tool.top.location_label = UI<UILabel> ("LocationLabel", ui.tool.top.location_frame.transform);
		ui.tool.bottom.obj = UIObj ("BottomToolbar", ui.tool.transform, typeof (UI2DSprite), typeof (UI_Fade), typeof (TweenAlpha));
		Transform bottom = ui.tool.bottom.obj.transform;
		ui.tool.bottom.text_frame = UIObj ("TextFrame", bottom, typeof (TweenPosition), typeof (ShakeScreen));
		ui.tool.bottom.chara_frame = UIObj ("CharaFrame", ui.tool.bottom.text_frame.transform);
		ui.tool.move.obj = UIObj ("MoveBtns", bottom, typeof (UI2DSprite));
		ui.tool.move.btn_left = UIObj ("BtnLeft", ui.tool.move.obj.transform);
		ui.tool.move.btn_right = UIObj ("BtnRight", ui.tool.move.obj.transform);
		ui.tool.move.btn_center = UIObj ("BtnCenter", ui.tool.move.obj.transform);
		ui.tool.action.obj = UIObj ("ActionBtns", bottom, typeof (UI2DSprite));
		ui.tool.action.btn_tap = UIObj ("BtnTap", ui.tool.action.obj.transform);
		ui.tool.action.btn_back = UIObj ("BtnBack", ui.tool.action.obj.transform);
		ui.tool.action.btn_close = UIObj ("BtnClose", ui.tool.action.obj.transform);
		foreach (GameObject bar in new[] {ui.tool.top.obj, ui.tool.bottom.obj}) {
			TweenAlpha tween = bar.GetComponent<TweenAlpha> ();
			tween.from = 0f;
			tween.to = 1f;
			tween.enabled = false;
		}
		ShakeScreen shake = ui.tool.bottom.text_frame.GetComponent<ShakeScreen> ();
		shake.tween = ui.tool.bottom.text_frame.GetComponent<TweenPosition> ();
		shake.tween.enabled = false;
		shake.tween.to = new Vector3 (0.1f, 0f, 0f);
		shake.shake_cnt = 3;
		shake.shake_speed = 0.1f;
		Wire (shake, "shake_event", manager, "ShakeEnd");

		ui.text = UI<UI_Text> ("Text", ui.tool.bottom.text_frame.transform);
		ui.text.text_labels = UI<UILabel> ("TextLabel", ui.text.transform);

		ui.fade = UI<UI_Fade> ("Fade", root);
		ui.fade.start_alpha = 1f;

		ui.map = UI<UI_Map> ("Map", root);
		ui.map.obj = UIObj ("MapPanel", root, typeof (TweenPosition));
		TweenPosition slide = ui.map.obj.GetComponent<TweenPosition> ();
		slide.from = new Vector3 (0f, -20f, 0f);
		slide.to = Vector3.zero;
		slide.duration = 0.5f;
		ui.map.btn_map = UIObj ("BtnMap", ui.tool.top.obj.transform);
		string[] places = {"Entrance", "Stairs", "Kitchen", "Dining", "Hall", "Control", "Master", "Mezzanine", "Guest", "Basement"};
		ui.map.move_btns = new GameObject[places.Length];
		for (int i = 0; i < places.Length; i++) {
			GameObject place = UIObj ("BtnPlace_" + places [i], ui.map.obj.transform, typeof (NGUISpriteController), typeof (BoxCollider2D));
			place.GetComponent<NGUISpriteController> ().sprites = Sprites (place.name, 2);
			ui.map.move_btns [i] = place;
		}

		ui.menu = UI<UI_Menu> ("Menu", root);
		ui.menu.obj = UIObj ("MenuWindow", root);
		ui.menu.close = UIObj ("MenuClose", ui.menu.obj.transform);
		ui.joint = UI<UI_Joint> ("Joint", root);
		ui.joint.obj = UIObj ("JointWindow", root);
		foreach (Component window in new Component[] {ui.menu, ui.joint}) {
			Transform parent = ((GameObject)window.GetType ().GetField ("obj").GetValue (window)).transform;
			foreach (string label in new[] {"st_num", "title_label", "subtitle_label"}) {
				window.GetType ().GetField (label).SetValue (window, UI<UILabel> (label, parent));
			}
			foreach (string part in new[] {"before_rect", "after_rect", "iap_banner", "and_btns", "ios_btns"}) {
				window.GetType ().GetField (part).SetValue (window, UIObj (part, parent));
			}
		}
		ui.hint = UI<UI_Hint> ("Hint", root);
		ui.hint.obj = UIObj ("HintWindow", root);
		ui.hint.hint_label = UI<UILabel> ("HintLabel", ui.hint.obj.transform);
		ui.hint.answer_label = UI<UILabel> ("AnswerLabel", ui.hint.obj.transform);
		ui.hint.hint2_label = UI<UILabel> ("Hint2Label", ui.hint.obj.transform);
		ui.clear = UI<UI_Clear> ("Clear", root);
		ui.clear.obj = UIObj ("ClearWindow", root);
		ui.clear.label = UI<UILabel> ("ClearLabel", ui.clear.obj.transform);
		ui.clear.joint = ui.joint;

		ui.chara = UI<UI_Character> ("Character", root);
		ui.chara.name_label = UI<UILabel> ("NameLabel", ui.tool.bottom.chara_frame.transform);
		ui.chara.left = UI<UI2DSprite> ("CharaLeft", root);
		ui.chara.right = UI<UI2DSprite> ("CharaRight", root);
		ui.chara.setting = new UI_Character.Character[16];
		for (int i = 0; i < 16; i++) ui.chara.setting [i] = new UI_Character.Character { name = "", tag = "", sprite = new Sprite { name = "chara_" + i } };
		ui.chara.setting [13] = new UI_Character.Character { name = "サトル", tag = "Satoru", sprite = new Sprite { name = "Satoru" } };
		ui.chara.setting [14] = new UI_Character.Character { name = "？？？", tag = "Jin", sprite = new Sprite { name = "Jin" } };
		ui.chara.setting [15] = new UI_Character.Character { name = "？？？", tag = "Ayane", sprite = new Sprite { name = "Ayane" } };
		return ui;
	}

	static ScreenManager BuildScreens ()
	{
		ScreenManager screen = Make ("Screens", null, Vector3.zero).AddComponent<ScreenManager> ();
		screen.screens = new GameObject[ScreenNames.Length];
		for (int i = 0; i < ScreenNames.Length; i++) screen.screens [i] = Make ("Screen" + i.ToString ("00"), screen.transform, Vector3.zero);
		screen.screen_name = ScreenNames;
		screen.blocker = Make ("Blocker", null, new Vector3 (0, 0, -9));
		screen.blocker.AddComponent<BoxCollider> ().size = new Vector3 (1000f, 1000f, 0.1f);
		screen.sc07_steam = Make ("Sc07_Steam", screen.screens [7].transform, Vector3.zero);
		screen.sc07_water = Make ("Sc07_Water", screen.screens [7].transform, Vector3.zero);
		return screen;
	}

	static UpscreenManager BuildUpscreen (ScreenManager screens)
	{
		UpscreenManager up = Make ("Upscreen", null, Vector3.zero).AddComponent<UpscreenManager> ();
		// The close-up's backdrop lies in front of the screen, its objects in front of it.
		up.obj = Make ("UpscreenRoot", null, new Vector3 (0, 0, -2));
		up.obj.AddComponent<BoxCollider> ().size = new Vector3 (1000f, 1000f, 0.1f);
		up.item_view = Make ("ItemView", up.obj.transform, new Vector3 (100, 0, 0), typeof (UI2DSprite));
		up.objects.Add (Make ("TextUp", up.obj.transform, new Vector3 (0, 0, -2)));
		up.objects.Add (Make ("MapView", up.obj.transform, new Vector3 (0, 0, -2)));
		foreach (object[] pair in Pairs) {
			GameObject view = Closeup (up, (string)pair [4], screens.screens [(int)pair [5]].transform);
			int first = (int)pair [2];
			GameObject[] objs = new GameObject[(int)pair [3]];
			for (int i = 0; i < objs.Length; i++) {
				string number = first == 0 ? "" : "_" + (first + i / 2).ToString ("00");
				objs [i] = Prop ((string)pair [1] + (i % 2 == 0 ? "_Open" : "_Close") + number, view.transform, -3f);
				objs [i].SetActive (i % 2 == 1);
			}
			typeof (UpscreenManager).GetField ((string)pair [0]).SetValue (up, objs);
		}
		GameObject shower = up.objects.Find (o => o.name == "Sc07_Shower");
		up.sc07_handle_dummy = new[] {Prop ("Sc07_Handle_Dummy_01", shower.transform, -3f), Prop ("Sc07_Handle_Dummy_02", shower.transform, -3f)};
		up.sc07_water = Make ("Up_Sc07_Water", shower.transform, Vector3.zero);
		up.sc07_steam = Make ("Up_Sc07_Steam", shower.transform, Vector3.zero);
		return up;
	}

	// The close-up of that name, made with the object that opens it (GameManager.Gimmic) where it is not there yet.
	static GameObject Closeup (UpscreenManager up, string name, Transform opener_parent)
	{
		GameObject view = up.objects.Find (o => o.name == name);
		if (view != null) return view;
		view = Make (name, up.obj.transform, new Vector3 (0, 0, -2));
		up.objects.Add (view);
		Prop (name, opener_parent);
		return view;
	}

	static ItemManager BuildItems (UIManager ui)
	{
		ItemManager item = Make ("Items", null, Vector3.zero).AddComponent<ItemManager> ();
		item.slots = new GameObject[8];
		for (int i = 0; i < 8; i++) item.slots [i] = UIObj ("ItemSlot" + i, ui.tool.top.obj.transform);
		item.select_frame = UIObj ("ItemSelect", ui.tool.top.obj.transform);
		return item;
	}

	// "st07_bottle" is named "St07_Bottle".
	public static string ObjectName (string field)
	{
		if (ObjectNames.ContainsKey (field)) return ObjectNames [field];
		return string.Join ("_", field.Split ('_').Select (s => s.Length == 0 ? s : char.ToUpper (s [0]) + s.Substring (1)));
	}

	static void BuildFields (GameManager manager, string scene)
	{
		Transform parent = Make ("Stage", null, Vector3.zero).transform;
		for (Type type = manager.GetType (); type != typeof (GameManager); type = type.BaseType) {
			foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				if (!field.IsPublic && field.GetCustomAttribute<SerializeField> () == null) continue;
				object value = FieldValue (field.FieldType, field.Name, parent, manager);
				if (value != null) field.SetValue (manager, value);
				IList<GameObject> objs = value as IList<GameObject> ?? (value is GameObject ? new[] {(GameObject)value} : new GameObject[0]);
				for (int i = 0; i < objs.Count; i++) {
					if (!Start (objs [i], field.Name)) Start (objs [i], field.Name + "_" + i.ToString ("00"));
				}
			}
		}
		if (scene == "StageSelect") {
			// NGUI buttons: a click on one selects its stage; its labels lie on it (SelectManager.SetBtnSelect).
			SelectManager select = (SelectManager)manager;
			for (int i = 0; i < select.btn_select.Length; i++) {
				GameObject button = select.btn_select [i];
				button.name = "BtnSelect_" + (i + 1).ToString ("00");
				button.GetComponent<BoxCollider> ().enabled = button.GetComponent<BoxCollider2D> ().enabled = false;
				button.AddComponent<UIButton> ().onClick.AddListener (() => select.BtnSelect (button));
				select.text_num [i].name = "NumLabel";
				select.text_title [i].name = "TitleLabel";
				select.text_subtitle [i].name = "SubTitleLabel";
				foreach (List<GameObject> labels in new[] {select.text_num, select.text_title, select.text_subtitle}) labels [i].transform.SetParent (button.transform);
			}
			select.btn_home.GetComponent<BoxCollider> ().enabled = false;
			select.btn_home.GetComponent<BoxCollider2D> ().enabled = true;
			Wire (select.btn_home.AddComponent<UIButton> (), "onClick", manager, "BtnHome");
		}
		if (scene == "Stage06") ((Manager06)manager).black_fade.start_alpha = 1f;
		foreach (string entry in Places [""].Concat (Places.ContainsKey (scene) ? Places [scene] : new string[0])) {
			string name = entry.Split ('/').Last (), where = entry.Contains ("/") ? entry.Split ('/') [0] : "";
			Transform place = where == "" ? parent : where.StartsWith ("Screen") ? manager.screen.screens [int.Parse (where.Substring (6))].transform
				: Inside (manager.up_screen.obj.transform, where) ?? Closeup (manager.up_screen, where, parent).transform;
			float z = where == "" || where.StartsWith ("Screen") ? 0f : -3f;
			Transform held = parent.Find (name) ?? place.Find (name) ?? Prop (name, place).transform;
			held.SetParent (place);
			held.position = new Vector3 (held.position.x, held.position.y, z);
			Start (held.gameObject, name);
			Type type;
			if (Components.TryGetValue (name, out type)) Puzzle (held.gameObject.AddComponent (type), name, parent, manager);
		}
		if (scene == "Stage11") {
			// The key, freed by the magnet, is picked up by dragging it onto the line.
			GameObject key = ((Manager11)manager).st11_key;
			Gimmic_DragObject line = ((Manager11)manager).st11_get_line.GetComponent<Gimmic_DragObject> ();
			line.drag_obj = new[] {key};
			UnityEvent press = new UnityEvent (), release = new UnityEvent ();
			press.AddListener (() => line.Event_ObjectPress (key));
			release.AddListener (line.Event_ObjectRelease);
			DragMoveObject drag = key.AddComponent<DragMoveObject> ();
			Set (drag, "press", press);
			Set (drag, "release", release);
		}
		// Stage03's key lies in the open case.
		if (scene == "Stage03") ((Manager03)manager).st03_key.transform.SetParent (((Manager03)manager).st03_case_open [0].transform);
	}

	// A close-up, or an object already lying in one (an open drawer, a safe's inside), of that name.
	static Transform Inside (Transform root, string name)
	{
		foreach (Transform child in root) if (child.name == name) return child;
		foreach (Transform child in root) {
			Transform found = Inside (child, name);
			if (found != null) return found;
		}
		return null;
	}

	// Puts the object in its start state from the Initial table; false where it has none.
	static bool Start (GameObject obj, string key)
	{
		string initial;
		if (!Initial.TryGetValue (key, out initial)) return false;
		if (initial == "hidden") obj.SetActive (false);
		else obj.GetComponent<Collider> ().enabled = false;
		return true;
	}

	static object FieldValue (Type type, string name, Transform parent, GameManager manager)
	{
		Type puzzle;
		if (type == typeof (GameObject) && Components.TryGetValue (name, out puzzle)) return ((Component)FieldValue (puzzle, name, parent, manager)).gameObject;
		if (type == typeof (GameObject)) return Prop (ObjectName (name), parent);
		if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>))) {
			Type element = type.IsArray ? type.GetElementType () : type.GetGenericArguments () [0];
			if (!typeof (UnityEngine.Object).IsAssignableFrom (element)) return null;
			IList list = type.IsArray ? (IList)Array.CreateInstance (element, 16) : (IList)Activator.CreateInstance (type);
			for (int i = 0; i < 16; i++) {
				object item = FieldValue (element, name + "_" + i.ToString ("00"), parent, manager);
				if (type.IsArray) list [i] = item;
				else list.Add (item);
			}
			return list;
		}
		if (type == typeof (Transform)) return Prop (ObjectName (name), parent).transform;
		if (!typeof (Component).IsAssignableFrom (type)) return null;
		GameObject obj = Prop (ObjectName (name), parent);
		Component component = obj.GetComponent (type) ?? obj.AddComponent (type);
		if (component is UI_Fade) obj.AddComponent<UI2DSprite> ();
		if (component is TutorialMarker) ((TutorialMarker)component).target = new[] {Prop ("Target_0", parent).transform, Prop ("Target_1", parent).transform, Prop ("Target_2", parent).transform};
		Puzzle (component, name, parent, manager);
		return component;
	}

	// Gives a puzzle its parts and answer, and wires its events to the manager's handlers.
	static void Puzzle (Component puzzle, string name, Transform parent, GameManager manager)
	{
		Type type = puzzle.GetType ();
		if (type.GetField ("answer_text") == null) return;
		if (Has (puzzle, "input_objs")) {
			GameObject[] objs = new GameObject[ToggleAnswer.Length];
			for (int i = 0; i < objs.Length; i++) objs [i] = Prop (ObjectName (name) + "_Obj_" + i, parent);
			Set (puzzle, "input_objs", objs);
			Set (puzzle, "change_sprt", objs.Select (o => o.GetComponent<SpriteController> ()).ToArray ());
			Set (puzzle, "change_transform", Enumerable.Range (0, 3).Select (i => new Vector3 (0, i, 0)).ToArray ());
			Set (puzzle, "change_color", new[] {Color.white, Color.red, Color.blue});
			Set (puzzle, "input_max", 3);
			Set (puzzle, "answer_text", ToggleAnswer);
			Set (puzzle, "answer_text_02", "1020");
			Puzzles.Add (name + ": answer " + ToggleAnswer + " (call " + name + ".ToggleInput i to turn part i; 100 checks)");
		} else if (Has (puzzle, "tenkey_obj")) {
			Set (puzzle, "tenkey_obj", Enumerable.Range (0, 12).Select (i => Prop (ObjectName (name) + "_Key_" + i, parent)).ToArray ());
			Set (puzzle, "display_num", Enumerable.Range (0, 6).Select (i => Prop (ObjectName (name) + "_Display_" + i, parent)).ToArray ());
			Set (puzzle, "input_max", TenkeyAnswer.Length);
			Set (puzzle, "answer_text", type.GetField ("answer_text").FieldType == typeof (string[]) ? (object)new[] {TenkeyAnswer} : TenkeyAnswer);
			Puzzles.Add (name + ": answer " + TenkeyAnswer + " (call " + name + ".TenkeyInput d for each digit; 100 checks, 101 resets)");
		} else if (Has (puzzle, "input")) {
			Set (puzzle, "input_label", puzzle.gameObject.AddComponent<UILabel> ());
			Set (puzzle, "input", puzzle.gameObject.AddComponent<UIInput> ());
			Set (puzzle, "answer_text", new[] {KeyboardAnswer});
			Puzzles.Add (name + ": answer " + KeyboardAnswer);
		} else if (Has (puzzle, "set_space")) {
			// A drag puzzle on its slot: the slot's trigger tells what lies on it, its magnet pulls it in.
			puzzle.GetComponent<Collider> ().isTrigger = true;
			puzzle.gameObject.AddComponent<UnityPhysicsTrigger> ();
			puzzle.gameObject.AddComponent<DragMagnet> ();
			Set (puzzle, "set_space", new[] {puzzle.gameObject});
			Set (puzzle, "answer_text", "0");
			Puzzles.Add (name + ": drag the piece onto " + puzzle.name);
		} else {
			return;
		}
		Set (puzzle, "autocheck", !CheckButton.Contains (name));
		string number = new string (name.Reverse ().TakeWhile (char.IsDigit).Reverse ().ToArray ());
		foreach (string ev in new[] {"clear", "clear2", "faild"}) {
			string handler;
			if (!Handlers.TryGetValue (name + "." + ev, out handler)) {
				string kind = ev == "faild" ? "InputFaild" : "InputClear";
				handler = manager.GetType ().GetMethod (kind + number) != null ? kind + number : kind + "_" + number;
			}
			if (Has (puzzle, ev)) Wire (puzzle, ev, manager, handler);
		}
	}

	static bool Has (object target, string field)
	{
		return Field (target.GetType (), field) != null;
	}

	static FieldInfo Field (Type type, string field)
	{
		for (; type != null; type = type.BaseType) {
			FieldInfo info = type.GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) return info;
		}
		return null;
	}

	static void Set (object target, string field, object value)
	{
		FieldInfo info = Field (target.GetType (), field);
		if (info != null) info.SetValue (target, value);
	}

	// Hooks a UnityEvent field to a parameterless method of the manager, as the scene's inspector does.
	static void Wire (object target, string field, GameManager manager, string method)
	{
		MethodInfo handler = manager.GetType ().GetMethod (method, Type.EmptyTypes);
		UnityEvent ev = new UnityEvent ();
		if (handler != null) ev.AddListener (() => handler.Invoke (manager, null));
		Set (target, field, ev);
	}
}
