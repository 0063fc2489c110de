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

/// <summary>
/// Builds one scene at a time from the tables below, all through static state: cell, Puzzles,
/// PartLines and PartEvents belong to the most recent Build and are reset when the next one starts.
/// </summary>
public static class SceneBuilder
{
	/// <summary>
	/// The only scenes Build is asked for, by Player and Program. A "StageNN" name relies on
	/// ManagerType turning it into "ManagerNN".
	/// </summary>
	public static readonly string[] SceneNames = {"Prologue", "Stage00", "Stage01", "Stage02", "Stage03", "Stage04", "Stage05",
		"Stage06", "Stage07", "Stage08", "Stage09", "Stage10", "Stage11", "Stage12", "Stage13", "Stage14", "Epilogue", "StageSelect", "Parts"};

	/// <summary>
	/// One screen object is made for each entry, named Screen00 to Screen20 in this order. The
	/// index is the screen number used by StartLocations, the last column of Pairs and the
	/// "ScreenNN" places.
	/// </summary>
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

	// The screen a scene starts on (GameManager.start_location), where it is not 0.
	static readonly Dictionary<string, int> StartLocations = new Dictionary<string, int> {{"Stage11", 11}, {"Stage13", 14}};

	// Puzzle events whose handler is not Input{Clear,Faild}{_}NN of the field's number.
	static readonly Dictionary<string, string> Handlers = new Dictionary<string, string> {
		{"st10_input_01.clear2", "InputClear_02"},
		{"st10_input_02.clear", "InputClear_03"},
		{"st09_input_02_obj.clear", "InputClear_02"}, {"st09_input_04_obj.clear", "InputClear_04"}, {"st09_keyboard.clear", "KeyboardClear"}, {"st09_keyboard.faild", "KeyboardFaild"},
		{"st06_input_02_obj.clear", "InputClear02"}, {"st07_input_01_obj.clear", "InputClear01"}, {"st07_input_03_obj.clear", "InputClear03"},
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
		{"st08_book_open_00", "St08_Book_Open"}, {"st08_book_open_01", "St08_Book_Close"}, {"st08_book_01", "St08_Get_Book"},
		{"st08_battery_01", "St08_Get_Battery"}, {"st08_key_01", "St08_Get_Key_01"}, {"st08_box_01", "St08_Get_Case"}, {"st08_remocon", "St08_Get_Remocon"},
		{"st08_keyhole_01_00", "St08_UseKey_02"}, {"st08_keyhole_02_00", "St08_UseKey_01"}, {"st08_aircon_open_00", "St08_Up_Aircon"},
		{"st08_move_00", "St08_Move_01"}, {"st08_move_01", "St08_Move_02"}, {"st08_move_02", "St08_Move_03"}, {"st08_back_00", "St08_Back_01"}, {"st08_back_01", "St08_Back_02"},
		{"st09_cable_00", "St09_Cable"}, {"st09_cable_01", "St09_Cable"}, {"st09_set_cable_00", "St09_Set_Cable"}, {"st09_set_cable_01", "St09_Set_Cable"},
		{"st09_compo_open_00", "St09_Compo_Open"}, {"st09_compo_open_01", "St09_Compo_Close"},
		{"st06_door_base", "Up_DoorBase"}, {"st07_door_base", "Up_DoorBase"},
		{"st10_book_00", "St10_Book"}, {"st10_book_01", "St10_Book"}, {"st10_book_open_00", "St10_Book_Open"}, {"st10_book_open_01", "St10_Book_Close"},
		{"st10_piano_01_open_00", "St10_Piano_01_Open"}, {"st10_piano_01_open_01", "St10_Piano_01_Close"}, {"st10_piano_02_open_00", "St10_Piano_02_Open"},
		{"st10_piano_02_open_01", "St10_Piano_02_Close"}, {"st10_set_piano_01_03", "St10_SetPiano"}, {"st10_keyhole", "St10_KeyHole"}, {"st10_keyhole_02", "St10_KeyHole_02"},
		{"st10_removescore", "St10_ScoreRemove"}, {"st10_up_hintscore_00", "St10_Up_HintScore_01"}, {"st10_up_hintscore_01", "St10_Up_HintScore_02"},
		{"st10_teaset_moved_01", "St10_Teaset_Moved"},
		{"st11_up_winebottle", "UP_WineBottle_01"}, {"st11_key_02_00", "St11_Key_02"}, {"st11_box_open_00", "St11_Box_Open"}, {"st11_box_open_01", "St11_Box_Close"},
		{"st11_novelbook_open_00", "St11_NovelBook_Open"}, {"st11_novelbook_open_01", "St11_NovelBook_Close"}, {"st11_memo_open_00", "St11_Memo_Open"}, {"st11_memo_open_01", "St11_Memo_Close"},
	};

	// Objects (a field's, all of an array's, or one element "field_NN") the scene holds hidden, "locked" (not yet tappable),
	// or "clear" (faded out until its tween plays) at the start.
	static readonly Dictionary<string, string> Initial = new Dictionary<string, string> {
		{"st08_all", "hidden"}, {"st08_towel", "hidden"},
		{"st08_drawer_open_00", "hidden"}, {"st08_drawer_open_02", "hidden"}, {"st08_shelf_03_open_00", "hidden"}, {"st08_case_opem_00", "hidden"},
		{"st09_input_03_obj", "hidden"}, {"st09_keyboard", "hidden"}, {"st09_paper_text", "hidden"},
		{"st10_set_piano_01_03", "hidden"}, {"st10_set_piano_02", "hidden"}, {"st10_open_piano_01", "hidden"}, {"st10_open_piano_02", "hidden"},
		{"st10_piano_02", "locked"},
		{"st11_key", "locked"}, {"result_base", "hidden"}, {"result_frame", "hidden"},
		{"st03_case_open_00", "hidden"}, {"st03_case_open_01", "locked"},
		{"text_num", "hidden"}, {"text_title", "hidden"}, {"text_subtitle", "hidden"},
		{"FireEffect", "hidden"}, {"title_obj", "hidden"}, {"title_logo", "clear"}, {"btn_start", "clear"},
		{"letter", "hidden"}, {"btn_letter_tap", "hidden"}, {"btn_letter_close", "hidden"},
		{"tutorial_obj", "hidden"}, {"marker", "hidden"}, {"yuuyake", "hidden"},
		{"st08_drawer_open_01", "locked"}, {"st08_drawer_open_03", "locked"}, {"st08_shelf_03_open_01", "locked"}, {"st08_case_opem_01", "locked"},
		{"st08_book_open_00", "hidden"}, {"st08_back_01", "locked"}, {"st08_back_02", "hidden"}, {"st08_move_01", "locked"}, {"st08_move_02", "locked"},
		{"st08_move_03", "hidden"}, {"st08_moved", "hidden"}, {"st08_kira", "hidden"},
		{"st09_compo_open_00", "hidden"}, {"st09_compo_open_01", "locked"}, {"st09_compo_screen", "hidden"}, {"st09_suitcase_open", "hidden"},
		{"Sc06_Drawer_Close_01", "locked"}, {"Sc06_Drawer_Close_03", "locked"}, {"Sc07_ShelfDoor_Close_01", "locked"},
		{"Sc01_Drawer_Close_01", "locked"}, {"Sc00_Drawer_Close", "locked"},
		{"Sc01_Drawer_Close_03", "locked"}, {"Sc02_Drawer_Close_03", "locked"}, {"st07_get_coin", "hidden"}, {"st07_open_clock_dummy", "hidden"},
		{"st07_pull_01", "hidden"}, {"st07_pull_02", "hidden"}, {"st07_set_coin_00", "hidden"}, {"st07_set_coin_02", "hidden"}, {"st07_set_coin_03", "hidden"},
		{"st07_btn_input_03", "hidden"},
		{"st10_book_open_00", "hidden"}, {"st10_piano_01_open_00", "hidden"}, {"st10_piano_02_open_00", "hidden"}, {"st10_teaset_moved", "hidden"}, {"st10_mat_revers", "hidden"},
		{"Sc09_Drawer_Close_01", "locked"}, {"Sc09_Drawer_Close_03", "locked"}, {"Sc09_Piano_Close", "locked"}, {"Sc09_Stage", "hidden"}, {"St10_HintScore_01", "hidden"},
		{"St10_HintScore_02", "hidden"},
		{"st11_screw_00", "hidden"}, {"st11_magnet_00", "hidden"}, {"st11_bottle_00", "hidden"}, {"st11_bottle_01", "hidden"}, {"st11_use_screw", "hidden"},
		{"Sc11_WineShelf_Close", "locked"}, {"Sc11_Drawer_Close_03", "locked"}, {"st11_up_box_01", "hidden"}, {"st11_up_box_02", "hidden"},
		{"st11_box_open_00", "hidden"}, {"st11_novelbook_open_00", "hidden"}, {"St11_NovelBook_Open", "locked"}, {"st11_memo_open_00", "hidden"},
		{"st11_input_obj_03", "hidden"}, {"st11_input_check", "locked"}, {"st11_safe_dummy", "hidden"}, {"st11_open_safe", "hidden"},
		{"st13_use_key", "hidden"}, {"st13_sprinkler", "hidden"}, {"st13_set_handle_00", "hidden"}, {"st13_safe_open_00", "hidden"}, {"st13_safe_open_01", "locked"},
	};

	// Objects no field holds, or a field's object put in its place: "where/object", where is a close-up (made with the
	// object that opens it), a screen ("Screen01"), or the path of an object that it lies on, shown and hidden with it
	// ("Sc06_Cabinet/Sc06_Drawer_Open_01": in an open drawer; "Stage/St08_All" on the stage); a plain "object" lies
	// on the stage. An object already there (a common drawer) takes its start state. "" holds the common ones.
	static readonly Dictionary<string, string[]> Places = new Dictionary<string, string[]> {
		{"", new[] {"Screen01/Sc01_Picture"}},
		{"Stage06", new[] {"St06_MajorDoll/St06_Up_MajorDoll", "St06_MajorDoll/Up_Doll_01", "St06_Door_01/Up_DoorBase",
			"St06_Door_02/Up_DoorBase_02", "St06_Door_03/Up_DoorBase_03", "Sc00_BottleShip/St06_Use_Pinset", "Sc00_BottleShip/St06_Doll",
			"Sc00_BottleShip/St06_Up_Dummy", "Sc01_Cabinet/St06_Up_SetCoin", "Sc01_Cabinet/St06_Input_01_Obj", "Sc01_Cabinet/Sc01_Drawer_Close_01",
			"Sc01_Cabinet/Sc01_Drawer_Open_01/St06_Pinset", "Sc00_Drawer/St06_Input_02_Obj", "Sc00_Drawer/Sc00_Drawer_Close", "Sc00_Drawer/Sc00_Drawer_Open/St06_RoomKey"}},
		{"Stage07", new[] {"St07_Door_01/Up_DoorBase", "Sc02_Clock/Sc02_Get_Coin", "St07_Door_03/Up_DoorBase_03", "Sc07_Shelf_01/St07_Up_Dummy",
			"item_bottole_01/St07_Up_Bottle", "item_bottole_01/St07_BottleTop", "item_bottole_01/St07_Pull_01", "item_bottole_01/St07_Pull_02",
			"item_bottole_01/St07_Pull_03", "Sc02_Clock/St07_Input_02_Obj", "Sc02_Cabinet/St07_Input_01_Obj", "Sc02_Cabinet/Sc02_Drawer_Close_03",
			"Sc01_Cabinet/St07_Set_Coin_00", "Sc01_Cabinet/St07_SetCoin_01", "Sc01_Cabinet/St07_Set_Coin_02", "Sc01_Cabinet/St07_Set_Coin_03",
			"Sc01_Cabinet/St07_Input_03_Obj", "Sc01_Cabinet/Sc01_Drawer_Close_03", "Sc01_Cabinet/Sc01_Drawer_Open_03/St07_RoomKey"}},
		{"Stage09", new[] {"item_soap_01/Up_Soap_01", "item_sponge_01/Up_Sponge_01", "item_paper_01/St09_PageSelect",
			"Sc06_Compo/St09_Set_Cable", "Sc06_Compo/St09_Set_Cable", "Sc06_Compo/St09_Input_03_Obj", "Sc06_Compo/St09_Input_03_Obj/St09_Input_03",
			"Sc06_Compo/St09_Compo_Open", "Sc06_Compo/St09_Compo_Close", "Sc06_Compo/St09_Compo_Screen",
			"Sc07_Shelf_01/Sc07_ShelfDoor_Close_01", "Sc07_Shelf_01/St09_Input_01_Obj", "Sc07_Shelf_01/St09_Input_01_Obj/St09_Input_01",
			"St09_Suitcase/St09_Input_02_Obj", "St09_Suitcase/St09_Suitcase_Open_00", "St09_Suitcase/St09_Suitcase_Open_00/St09_Key",
			"Sc06_Cabinet/Sc06_Drawer_Close_01", "Sc06_Cabinet/Sc06_Drawer_Close_03", "Sc06_Cabinet/St09_Keyhole", "Sc06_Cabinet/St09_Keyhole/St09_Use_Key",
			"Sc06_Cabinet/St09_Input_04_Obj", "Sc06_Cabinet/Sc06_Drawer_Open_01/St09_Paper", "Sc06_Cabinet/Sc06_Drawer_Open_02/St09_Up_Dummy"}},
		{"Stage11", new[] {"St11_Door_03/Up_DoorBase", "Screen12/Sc12_Get_Screw", "Screen13/Sc13_Get_Magnet",
			"Sc11_WineShelf/St11_Use_Key", "Sc11_WineShelf/St11_Key_Hole", "Sc11_WineShelf/Sc11_WineShelf_Close", "Sc11_WineShelf/Sc11_WineShelf_Open/Sc11_Get_Wine_Open",
			"Sc11_Cabinet/St11_Input_Obj_01", "Sc11_Cabinet/Sc11_Drawer_Close_03", "Sc11_Cabinet/Sc11_Drawer_Open_03/Sc11_Get_Box",
			"item_winebottle_01/UP_WineBottle_01", "item_winebottle_01/St11_Use_Screw", "item_winebottle_02/St11_Scroll", "item_scroll_01/Up_Scroll_01",
			"St11_BoxFront/St11_Input_Obj_02", "St11_BoxFront/St11_Up_Box_00", "St11_BoxFront/St11_Up_Box_01", "St11_BoxFront/St11_Up_Box_02",
			"item_box_01/St11_BoxFront", "item_box_02/St11_Box_Open", "item_box_02/St11_Box_Close", "item_box_02/St11_Box_Open/St11_Memo",
			"item_memo_01/Up_Memo_01", "item_memo_02/St11_Memo_Open", "item_memo_02/St11_Memo_Close",
			"item_novelbook_01/St11_NovelBook_Open", "item_novelbook_01/St11_NovelBook_Close",
			"St11_Panel/St11_Set_Brooch", "St11_Panel/St11_Input_Obj_03", "St11_Panel/St11_Input_Obj_03/St11_Input_03", "St11_Panel/St11_Input_Check",
			"St11_Panel/St11_Safe_Obj", "St11_Panel/St11_Open_Safe_01", "St11_Panel/St11_Open_Safe_01/St11_Key_02"}},
		{"Stage03", new[] {"item_case_01/Up_Case_01 _Open", "item_case_01/Up_Case_01 _Close", "item_case_01/St03_Screw", "item_case_01/St03_Case_Lock", "item_case_01/Up_Case_01 _Open/St03_Key"}},
		{"Stage08", new[] {"St08_Shelf_03/St08_Shelf_Open_03", "St08_Shelf_03/St08_Shelf_Close_03", "St08_Shelf_03/St08_UseKey_02", "St08_Shelf_03/St08_Shelf_Open_03/St08_Get_Case",
			"St08_Shelf_01/St08_Drawer_Open_01", "St08_Shelf_01/St08_Drawer_Close_01", "St08_Shelf_01/St08_Drawer_Open_02", "St08_Shelf_01/St08_Drawer_Close_02",
			"St08_Shelf_01/St08_UseKey_01", "St08_Shelf_01/St08_Input_02", "item_case_02/St08_Input_01", "item_case_02/St08_Case_Open", "item_case_02/St08_Case_Close",
			"item_case_02/St08_Case_Open/St08_Paper", "item_book_01/St08_Book_Open", "item_book_01/St08_Book_Close", "item_remocon_01/St08_Back_01",
			"item_remocon_01/St08_Back_02", "item_remocon_01/St08_Remocon_Back", "Stage/St08_All/St08_Get_Key_01", "St08_Up_Dummy", "St08_Hint"}},
		// Stage10: the theater room is screen 9; the dial 1 and the piano part slot in the theater's close-up; the close-ups only the code opens have their openers hidden (Initial).
		{"Stage10", new[] {"Screen09/Sc09_Floor", "Screen09/St10_Natural_01", "Screen09/St10_Piano_02", "St10_Dummy",
			"Sc09_Cabinet/Sc09_Drawer_Close_01", "Sc09_Cabinet/Sc09_Drawer_Close_03", "Sc09_Cabinet/St10_KeyHole", "Sc09_Cabinet/St10_Input_02", "Sc09_Cabinet/St10_Input_02_Obj",
			"Sc09_Piano/Sc09_Piano_Close", "Sc09_Piano/St10_KeyHole_02", "Sc09_Theater/St10_SetPiano", "Sc09_Theater/St10_Input_01", "Sc09_Theater/St10_Input_Ok", "Screen09/Sc09_Theater",
			"Sc09_Stage/St10_Open_Piano_01", "Sc09_Stage/St10_Open_Piano_02", "Sc09_Stage/St10_Up_Dummy", "item_book_01/St10_Book_Open", "item_book_01/St10_Book_Close",
			"item_natural_01/Up_Natural_01", "item_natural_02/Up_Natural_02", "item_score_01/Up_Score_01", "item_score_02/St10_ScoreRemove", "item_score_02/St10_Line",
			"item_score_02/St10_Hint_02", "St10_HintScore_01/St10_Up_HintScore_01", "St10_HintScore_02/St10_Up_HintScore_02", "St10_HintNatural_01/St10_HintNatural_01",
			"Sc09_Stage", "St10_HintScore_01", "St10_HintScore_02",
			"Sc09_Stage/St10_Open_Piano_01/St10_Piano_01_Open", "Sc09_Stage/St10_Open_Piano_01/St10_Piano_01_Close", "Sc09_Stage/St10_Open_Piano_01/St10_Piano_01_Open/St10_Key_01",
			"Sc09_Stage/St10_Open_Piano_02/St10_Piano_02_Open", "Sc09_Stage/St10_Open_Piano_02/St10_Piano_02_Close", "Sc09_Stage/St10_Open_Piano_02/St10_Piano_02_Open/St10_Score_01",
			"Sc09_Cabinet/Sc09_Drawer_Open_01/St10_Eraser", "Sc09_Cabinet/Sc09_Drawer_Open_02/St10_Book", "Sc09_Cabinet/Sc09_Drawer_Open_03/St10_Natural_02"}},
		{"Stage13", new[] {"St13_Safe/St13_Up_SafeBox", "St13_Safe/St13_Use_Key", "St13_Safe/St13_Safe_Open", "St13_Safe/St13_Safe_Close",
			"St13_Safe/St13_Safe_Open/St13_Handle", "Screen12/St13_Set_Handle", "Screen12/St13_Set_Handle_00", "Screen15/St13_Remove_Fire"}},
	};

	// Puzzles that no field holds as one: the field's (or placed) object carries the component.
	static readonly Dictionary<string, Type> Components = new Dictionary<string, Type> {
		{"st09_input_02_obj", typeof (Gimmic_ToggleObject)}, {"st09_input_04_obj", typeof (St09_Input_04)}, {"st09_keyboard", typeof (Gimmic_Keyboard)},
		{"st06_input_02_obj", typeof (St06_Input_02)}, {"st07_input_01_obj", typeof (Gimmic_ToggleObject)}, {"st07_input_03_obj", typeof (Gimmic_Tenkey)},
		{"st11_get_line", typeof (Gimmic_DragObject)},
	};

	// Puzzles checked by their own check button, not as soon as the code is complete.
	static readonly HashSet<string> CheckButton = new HashSet<string> {"st11_input_03",
		"st10_input_01"};

	/// <summary>
	/// Its length sets how many toggle parts Puzzle makes (4), and it is set as answer_text.
	/// </summary>
	public const string ToggleAnswer = "2101";
	/// <summary>
	/// Its length sets input_max for each tenkey puzzle and the number of display dots on the parts
	/// keypad.
	/// </summary>
	public const string TenkeyAnswer = "2580";
	/// <summary>
	/// Given as the single accepted entry of every text-input puzzle.
	/// </summary>
	public const string KeyboardAnswer = "KEY";

	// Printed by the start: each puzzle and how to solve it.
	public static readonly List<string> Puzzles = new List<string> ();

	/// <summary>
	/// Counts the Props made in this build. Prop places each one at its own grid point, so no two
	/// tappable objects share a collider centre, which is the point ScreenPoint taps.
	/// </summary>
	static float cell;

	/// <summary>
	/// Named scenes map directly. Any other name drops its five-letter prefix, so "Stage11" gives
	/// the type "Manager11".
	/// </summary>
	public static Type ManagerType (string scene)
	{
		switch (scene) {
		case "Prologue": return typeof (Prologue);
		case "Epilogue": return typeof (Epilogue);
		case "StageSelect": return typeof (SelectManager);
		case "Parts": return typeof (GameManager);
		case "Stage08": return typeof (Manager08);
		}
		return typeof (GameManager).Assembly.GetType ("Manager" + scene.Substring (5));
	}

	/// <summary>
	/// The order matters. The engine is reset first so no object of the old scene remains. The UI
	/// comes before the items, whose slots sit under the top toolbar. The screens come before the
	/// close-ups, which hang their openers on screen objects. The fields come after both, since
	/// places use screens and close-ups, and the parts come last.
	/// </summary>
	public static GameManager Build (string scene)
	{
		EngineHost.Reset ();
		AudioController.Clear ();
		SceneManager.SetActiveSceneName (scene);
		Puzzles.Clear ();
		cell = 0f;

		// The tag lets Camera.main find this camera, which ScreenPoint uses for 3D colliders.
		Make ("Main Camera", null, new Vector3 (0, 0, -10), typeof (Camera)).tag = "MainCamera";
		// The UI camera sits at x 100, where UIObj puts every UI object, so they are in its view.
		GameObject ui_camera = Make ("UI Camera", null, new Vector3 (100, 0, -10), typeof (Camera), typeof (UICamera));
		Make ("AudioController", null, Vector3.zero, typeof (AudioController));
		Make ("AdManager", null, Vector3.zero, typeof (AdManager));

		// The manager is the component of the scene's own manager type.
		GameManager manager = (GameManager)Make ("Manager", null, Vector3.zero).AddComponent (ManagerType (scene));
		manager.ui_camera = ui_camera;
		// For a scene missing from the table, TryGetValue leaves start_location at 0.
		StartLocations.TryGetValue (scene, out manager.start_location);
		manager.ui = BuildUI (manager);
		manager.screen = BuildScreens ();
		manager.up_screen = BuildUpscreen (manager.screen);
		manager.item = BuildItems (manager.ui);
		manager.btn = Make ("Buttons", null, Vector3.zero).AddComponent<BtnManager> ();
		manager.btn.manager = manager;
		manager.ui.clear.btn = manager.btn;
		manager.clear = Make ("Clear", null, Vector3.zero).AddComponent<ClearManager> ();
		BuildFields (manager, scene);
		BuildParts (manager, scene);
		return manager;
	}

	/// <summary>
	/// The parent is set before the position, so pos is a world position whatever the parent.
	/// </summary>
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
		// Twenty cells per row, 0.5 apart: cell 0 is at (-5, -9), cell 21 at (-4.5, -8.5).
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

	/// <summary>
	/// Builds the NGUI tree. Parenting decides visibility, since Visible walks up the parents: the
	/// menu, hint, map button and item slots all hang under the top toolbar and vanish when it
	/// fades.
	/// </summary>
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
		// Both bars' tweens go from 0 to 1 and start disabled.
		foreach (GameObject bar in new[] {ui.tool.top.obj, ui.tool.bottom.obj}) {
			TweenAlpha tween = bar.GetComponent<TweenAlpha> ();
			tween.from = 0f;
			tween.to = 1f;
			tween.enabled = false;
		}
		// The text frame's shake moves it 0.1 along x, three times at speed 0.1. When it ends it
		// calls the manager's ShakeEnd, if the manager has one.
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
		// Ten map places. "press place N" indexes them from 0, so place 0 is BtnPlace_Entrance and
		// place 9 is BtnPlace_Basement.
		string[] places = {"Entrance", "Stairs", "Kitchen", "Dining", "Hall", "Control", "Master", "Mezzanine", "Guest", "Basement"};
		ui.map.move_btns = new GameObject[places.Length];
		for (int i = 0; i < places.Length; i++) {
			// Each place button has a 2D collider, which Press checks, and two sprites.
			GameObject place = UIObj ("BtnPlace_" + places [i], ui.map.obj.transform, typeof (NGUISpriteController), typeof (BoxCollider2D));
			place.GetComponent<NGUISpriteController> ().sprites = Sprites (place.name, 2);
			ui.map.move_btns [i] = place;
		}

		ui.menu = UI<UI_Menu> ("Menu", root);
		ui.menu.obj = UIObj ("MenuWindow", root);
		ui.menu.close = UIObj ("MenuClose", ui.menu.obj.transform);
		ui.joint = UI<UI_Joint> ("Joint", root);
		ui.joint.obj = UIObj ("JointWindow", root);
		// The menu and joint windows have fields of the same names, so one reflective loop fills
		// both. Each window's labels and parts hang under its obj.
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
		// Sixteen character slots, unnamed placeholders at first; entries 13 to 15 are then given
		// a name, a tag and a named sprite.
		ui.chara.setting = new UI_Character.Character[16];
		for (int i = 0; i < 16; i++) ui.chara.setting [i] = new UI_Character.Character { name = "", tag = "", sprite = new Sprite { name = "chara_" + i } };
		ui.chara.setting [13] = new UI_Character.Character { name = "サトル", tag = "Satoru", sprite = new Sprite { name = "Satoru" } };
		ui.chara.setting [14] = new UI_Character.Character { name = "？？？", tag = "Jin", sprite = new Sprite { name = "Jin" } };
		ui.chara.setting [15] = new UI_Character.Character { name = "？？？", tag = "Ayane", sprite = new Sprite { name = "Ayane" } };
		return ui;
	}

	/// <summary>
	/// Screen objects are named with two digits ("Screen07"), matching the "ScreenNN" places that
	/// BuildFields parses.
	/// </summary>
	static ScreenManager BuildScreens ()
	{
		ScreenManager screen = Make ("Screens", null, Vector3.zero).AddComponent<ScreenManager> ();
		screen.screens = new GameObject[ScreenNames.Length];
		for (int i = 0; i < ScreenNames.Length; i++) screen.screens [i] = Make ("Screen" + i.ToString ("00"), screen.transform, Vector3.zero);
		screen.screen_name = ScreenNames;
		// The blocker is a 1000-wide 3D collider at z -9, between the main camera at -10 and scene
		// objects at 0 or -3. Only objects nearer the camera, such as the parts at -9.5, lie in
		// front of it.
		screen.blocker = Make ("Blocker", null, new Vector3 (0, 0, -9));
		screen.blocker.AddComponent<BoxCollider> ().size = new Vector3 (1000f, 1000f, 0.1f);
		screen.sc07_steam = Make ("Sc07_Steam", screen.screens [7].transform, Vector3.zero);
		screen.sc07_water = Make ("Sc07_Water", screen.screens [7].transform, Vector3.zero);
		return screen;
	}

	/// <summary>
	/// The close-up root sits at z -2 with its own large collider, and its objects at -3, in front
	/// of it.
	/// </summary>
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
				// Objects come in open/close pairs per number. The Sc01_Drawer row (first 1, six
				// objects) gives _Open_01, _Close_01, _Open_02, _Close_02, _Open_03, _Close_03. A
				// first number of 0 gives just "Sc00_Drawer_Open" and "Sc00_Drawer_Close".
				string number = first == 0 ? "" : "_" + (first + i / 2).ToString ("00");
				objs [i] = Prop ((string)pair [1] + (i % 2 == 0 ? "_Open" : "_Close") + number, view.transform, -3f);
				// The close objects start shown and the open ones hidden.
				objs [i].SetActive (i % 2 == 1);
			}
			// The array goes into the UpscreenManager field named in the row's first column.
			typeof (UpscreenManager).GetField ((string)pair [0]).SetValue (up, objs);
		}
		// The shower close-up comes from its Pairs row; its handle dummies, water and steam hang
		// under it.
		GameObject shower = up.objects.Find (o => o.name == "Sc07_Shower");
		up.sc07_handle_dummy = new[] {Prop ("Sc07_Handle_Dummy_01", shower.transform, -3f), Prop ("Sc07_Handle_Dummy_02", shower.transform, -3f)};
		up.sc07_water = Make ("Up_Sc07_Water", shower.transform, Vector3.zero);
		up.sc07_steam = Make ("Up_Sc07_Steam", shower.transform, Vector3.zero);
		return up;
	}

	// The close-up of that name, made with the object that opens it (GameManager.Gimmic) where it is not there yet;
	// an item's close-up opens from the item bar.
	static GameObject Closeup (UpscreenManager up, string name, Transform opener_parent)
	{
		GameObject view = up.objects.Find (o => o.name == name);
		if (view != null) return view;
		view = Make (name, up.obj.transform, new Vector3 (0, 0, -2));
		up.objects.Add (view);
		if (!name.StartsWith ("item_")) Prop (name, opener_parent);
		return view;
	}

	/// <summary>
	/// Eight slots under the top toolbar, so "press item N" takes N from 0 to 7.
	/// </summary>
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
		// The table wins over the rule. Otherwise each underscore-separated part is capitalized:
		// "st10_input_02" becomes "St10_Input_02", and empty parts stay empty.
		if (ObjectNames.ContainsKey (field)) return ObjectNames [field];
		return string.Join ("_", field.Split ('_').Select (s => s.Length == 0 ? s : char.ToUpper (s [0]) + s.Substring (1)));
	}

	static void BuildFields (GameManager manager, string scene)
	{
		Transform parent = Make ("Stage", null, Vector3.zero).transform;
		// Walks from the scene's manager type up to, but not including, GameManager. DeclaredOnly
		// reads each level's own fields once, private ones included.
		for (Type type = manager.GetType (); type != typeof (GameManager); type = type.BaseType) {
			foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
				// Only fields the editor would fill: public ones, or ones marked SerializeField.
				if (!field.IsPublic && field.GetCustomAttribute<SerializeField> () == null) continue;
				object value = FieldValue (field.FieldType, field.Name, parent, manager);
				// A null value, such as a list of non-object elements, leaves the field as it was.
				if (value != null) field.SetValue (manager, value);
				// A list of objects yields its elements, a single object itself, and a component
				// its object; anything else yields nothing.
				IList<GameObject> objs = value as IList<GameObject> ?? (value is GameObject ? new[] {(GameObject)value}
					: value is Component ? new[] {((Component)value).gameObject} : new GameObject[0]);
				for (int i = 0; i < objs.Count; i++) {
					// The field's own key applies to every element; an element without one tries
					// its numbered key. For array element 0, "st08_drawer_open" has no entry, so
					// "st08_drawer_open_00" (hidden) applies.
					if (!Start (objs [i], field.Name)) Start (objs [i], field.Name + "_" + i.ToString ("00"));
				}
			}
		}
		if (scene == "StageSelect") {
			// NGUI buttons: a click on one selects its stage; its labels lie on it (SelectManager.SetBtnSelect).
			SelectManager select = (SelectManager)manager;
			for (int i = 0; i < select.btn_select.Length; i++) {
				GameObject button = select.btn_select [i];
				// Buttons are renamed BtnSelect_01 onward, so they can be addressed by name.
				button.name = "BtnSelect_" + (i + 1).ToString ("00");
				// Both colliders start disabled; a click is passed on through the UIButton, which
				// selects this button's stage.
				button.GetComponent<BoxCollider> ().enabled = button.GetComponent<BoxCollider2D> ().enabled = false;
				button.AddComponent<UIButton> ().onClick.AddListener (() => select.BtnSelect (button));
				select.text_num [i].name = "NumLabel";
				select.text_title [i].name = "TitleLabel";
				select.text_subtitle [i].name = "SubTitleLabel";
				// Each button's labels move under it, so hiding or fading the button takes its
				// labels along.
				foreach (List<GameObject> labels in new[] {select.text_num, select.text_title, select.text_subtitle}) labels [i].transform.SetParent (button.transform);
			}
			// The home button is reached through its 2D collider and UIButton, which calls the
			// manager's BtnHome.
			select.btn_home.GetComponent<BoxCollider> ().enabled = false;
			select.btn_home.GetComponent<BoxCollider2D> ().enabled = true;
			Wire (select.btn_home.AddComponent<UIButton> (), "onClick", manager, "BtnHome");
		}
		// Stage 06's black fade starts fully opaque.
		if (scene == "Stage06") ((Manager06)manager).black_fade.start_alpha = 1f;
		// The common places come first, then the scene's own.
		foreach (string entry in Places [""].Concat (Places.ContainsKey (scene) ? Places [scene] : new string[0])) {
			// "Sc01_Cabinet/Sc01_Drawer_Open_01/St06_Pinset" gives the name "St06_Pinset" and the
			// place "Sc01_Cabinet/Sc01_Drawer_Open_01".
			string name = entry.Split ('/').Last (), where = entry.Contains ("/") ? entry.Substring (0, entry.LastIndexOf ('/')) : "";
			// No place means the stage. "Screen12" means screen 12. A path with a slash is found
			// by EngineHost.Find. Any other name is a close-up, made with its opener on the stage
			// if it does not exist yet.
			Transform place = where == "" ? parent : where.StartsWith ("Screen") ? manager.screen.screens [int.Parse (where.Substring (6))].transform
				: where.Contains ("/") ? EngineHost.Find (where).transform : Closeup (manager.up_screen, where, parent).transform;
			// Objects on the stage or a screen are at z 0, objects under a path take their
			// parent's depth, and objects in a close-up sit at -3, in front of its backdrop.
			float z = where == "" || where.StartsWith ("Screen") ? 0f : where.Contains ("/") ? place.position.z : -3f;
			// Every object of that name on the stage goes there; one already in its place (a common drawer) stays as it is.
			List<Transform> held = parent.Cast<Transform> ().Where (t => t.name == name).ToList ();
			// When none is on the stage, a child of that name already in the place, such as a
			// drawer from Pairs, is reused; otherwise a new prop is made.
			if (held.Count == 0) held.Add (place.Find (name) ?? Prop (name, place).transform);
			foreach (Transform obj in held) {
				obj.SetParent (place);
				obj.position = new Vector3 (obj.position.x, obj.position.y, z);
				// Start state is looked up by the object's name, as in the Initial entries like
				// "Sc06_Drawer_Close_01".
				Start (obj.gameObject, name);
			}
			Type type;
			// A placed object whose name is a Components key gets that puzzle component, set up by
			// Puzzle.
			if (Components.TryGetValue (name, out type)) Puzzle (held [0].gameObject.AddComponent (type), name, parent, manager);
		}
		if (scene == "Stage11") {
			// The key, freed by the magnet, is picked up by dragging it onto the line.
			Gimmic_DragObject line = ((Manager11)manager).st11_get_line.GetComponent<Gimmic_DragObject> ();
			line.drag_obj = new[] {((Manager11)manager).st11_key};
			Draggable (line);
		}
	}

	// The drag puzzle's slots tell by their trigger what lies on them and pull it in with their magnet; its pieces move
	// with the pointer, their press and release going to the puzzle.
	static void Draggable (Gimmic_DragObject puzzle)
	{
		foreach (GameObject slot in puzzle.set_space) {
			// The slot's collider becomes a trigger, so pieces pass into it and are reported
			// rather than stopped.
			slot.GetComponent<Collider> ().isTrigger = true;
			slot.AddComponent<UnityPhysicsTrigger> ();
			slot.AddComponent<DragMagnet> ();
		}
		foreach (GameObject item in puzzle.drag_obj) {
			DragMoveObject move = item.AddComponent<DragMoveObject> ();
			UnityEvent press = new UnityEvent (), release = new UnityEvent ();
			// The foreach variable is fresh on each pass, so each piece's press reports that
			// piece.
			press.AddListener (() => puzzle.Event_ObjectPress (item));
			release.AddListener (puzzle.Event_ObjectRelease);
			// Set finds the fields even where they are private, through Field's walk up the base
			// types.
			Set (move, "press", press);
			Set (move, "release", release);
		}
	}

	// Puts the object in its start state from the Initial table; false where it has none.
	static bool Start (GameObject obj, string key)
	{
		string initial;
		if (!Initial.TryGetValue (key, out initial)) return false;
		if (initial == "hidden") obj.SetActive (false);
		else if (initial == "clear") obj.GetComponent<TweenAlpha> ().tweenFactor = 0f;
		else obj.GetComponent<Collider> ().enabled = false;
		return true;
	}

	static object FieldValue (Type type, string name, Transform parent, GameManager manager)
	{
		Type puzzle;
		// A GameObject field naming a puzzle is built as that puzzle component, so Puzzle wires
		// it, and the field gets the component's object.
		if (type == typeof (GameObject) && Components.TryGetValue (name, out puzzle)) return ((Component)FieldValue (puzzle, name, parent, manager)).gameObject;
		if (type == typeof (GameObject)) return Prop (ObjectName (name), parent);
		// Arrays and List<T> of engine objects get sixteen elements, each built under its name
		// plus "_NN". Element 0 of st07_pull becomes "st07_pull_00", named St07_Pull_01 by the
		// table.
		if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition () == typeof (List<>))) {
			Type element = type.IsArray ? type.GetElementType () : type.GetGenericArguments () [0];
			// A collection of non-engine elements is left unbuilt (null).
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
		// A component the prop already has, such as its SpriteRenderer, is reused rather than
		// added twice.
		Component component = obj.GetComponent (type) ?? obj.AddComponent (type);
		if (component is UI_Fade) obj.AddComponent<UI2DSprite> ();
		// A tutorial marker gets three separate target props.
		if (component is TutorialMarker) ((TutorialMarker)component).target = new[] {Prop ("Target_0", parent).transform, Prop ("Target_1", parent).transform, Prop ("Target_2", parent).transform};
		// Every built component is offered to Puzzle, which returns at once unless the type has an
		// answer_text field.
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
			// One part per answer digit, four in all, named like "St07_Input_01_Obj_Obj_0" after
			// the object's name.
			for (int i = 0; i < objs.Length; i++) objs [i] = Prop (ObjectName (name) + "_Obj_" + i, parent);
			Set (puzzle, "input_objs", objs);
			Set (puzzle, "change_sprt", objs.Select (o => o.GetComponent<SpriteController> ()).ToArray ());
			// Three positions and three colours match input_max 3.
			Set (puzzle, "change_transform", Enumerable.Range (0, 3).Select (i => new Vector3 (0, i, 0)).ToArray ());
			Set (puzzle, "change_color", new[] {Color.white, Color.red, Color.blue});
			Set (puzzle, "input_max", 3);
			Set (puzzle, "answer_text", ToggleAnswer);
			Set (puzzle, "answer_text_02", "1020");
			// The "then 1020" hint is printed only for puzzles that have a clear2 event.
			Puzzles.Add (name + ": answer " + ToggleAnswer + (Has (puzzle, "clear2") ? ", then 1020" : "") + " (call " + name + ".ToggleInput i to turn part i; 100 checks)");
		} else if (Has (puzzle, "tenkey_obj")) {
			// Twelve keys, numbered 0 to 11, and six display objects.
			Set (puzzle, "tenkey_obj", Enumerable.Range (0, 12).Select (i => Prop (ObjectName (name) + "_Key_" + i, parent)).ToArray ());
			Set (puzzle, "display_num", Enumerable.Range (0, 6).Select (i => Prop (ObjectName (name) + "_Display_" + i, parent)).ToArray ());
			Set (puzzle, "input_max", TenkeyAnswer.Length);
			// answer_text is a one-element array or a plain string, depending on how the puzzle
			// declares it.
			Set (puzzle, "answer_text", type.GetField ("answer_text").FieldType == typeof (string[]) ? (object)new[] {TenkeyAnswer} : TenkeyAnswer);
			Puzzles.Add (name + ": answer " + TenkeyAnswer + " (call " + name + ".TenkeyInput d for each digit; 100 checks, 101 resets)");
		} else if (Has (puzzle, "input")) {
			// The text puzzle's label and input are added to its own object.
			Set (puzzle, "input_label", puzzle.gameObject.AddComponent<UILabel> ());
			Set (puzzle, "input", puzzle.gameObject.AddComponent<UIInput> ());
			Set (puzzle, "answer_text", new[] {KeyboardAnswer});
			Puzzles.Add (name + ": answer " + KeyboardAnswer + " (call " + name + ".TextInput word, then " + name + ".TextCheck)");
		} else if (Has (puzzle, "set_space")) {
			// A drag puzzle on its slot (its pieces are made Draggable where the scene names them).
			Set (puzzle, "set_space", new[] {puzzle.gameObject});
			// A drag puzzle made here has its own object as its only slot and "0" as its answer.
			Set (puzzle, "answer_text", "0");
			Puzzles.Add (name + ": drag the piece onto " + puzzle.name);
		} else {
			return;
		}
		// Puzzles in CheckButton wait for their check key; all others check on their own.
		Set (puzzle, "autocheck", !CheckButton.Contains (name));
		// The trailing digits of the name: "st10_input_01" gives "01", while "st09_keyboard" gives
		// "", which is why such names have entries in Handlers.
		string number = new string (name.Reverse ().TakeWhile (char.IsDigit).Reverse ().ToArray ());
		foreach (string ev in new[] {"clear", "clear2", "faild"}) {
			string handler;
			if (!Handlers.TryGetValue (name + "." + ev, out handler)) {
				string kind = ev == "faild" ? "InputFaild" : "InputClear";
				// Without a table entry, "InputClear01" is used if the manager has that public
				// method, otherwise "InputClear_01". That second name is not checked; Wire leaves
				// the event without a listener when it does not exist.
				handler = manager.GetType ().GetMethod (kind + number) != null ? kind + number : kind + "_" + number;
			}
			// Only events the puzzle type declares are wired.
			if (Has (puzzle, ev)) Wire (puzzle, ev, manager, handler);
		}
	}

	static bool Has (object target, string field)
	{
		return Field (target.GetType (), field) != null;
	}

	/// <summary>
	/// Walks the base types as well, because GetField with NonPublic does not return private fields
	/// declared in a base class.
	/// </summary>
	static FieldInfo Field (Type type, string field)
	{
		for (; type != null; type = type.BaseType) {
			FieldInfo info = type.GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (info != null) return info;
		}
		return null;
	}

	/// <summary>
	/// Does nothing when the type has no such field.
	/// </summary>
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

	// ---- Parts: the library parts no scene of this folder holds, in one short example scene ----

	// What each part shows, a line each (printed when it changes), and what its events fired and the parts logged since.
	public static readonly List<KeyValuePair<string, Func<string>>> PartLines = new List<KeyValuePair<string, Func<string>>> ();
	/// <summary>
	/// Filled by the log sink and the part events, and drained into the output by Player.Settle
	/// after each command.
	/// </summary>
	public static readonly List<string> PartEvents = new List<string> ();

	// The parts' objects: name, x, y, box size. x near 100 lies in the UI camera's view (NGUI), below the screen's middle;
	// the others above it, at z -9.5, in front of the screen's blocker, which the plain manager leaves on (no stage
	// opens); the swipe markers a little behind the pad.
	static readonly object[][] PartPlaces = {
		new object[] {"Item_A", -3f, 6.5f, 0.8f}, new object[] {"Item_B", -1f, 6.5f, 0.8f},
		new object[] {"Slot_0", -3f, 8.8f, 0.8f}, new object[] {"Slot_1", 0f, 8.8f, 0.8f}, new object[] {"Slot_2", 3f, 8.8f, 0.8f},
		new object[] {"Dial", -3.5f, 3f, 3f},
		new object[] {"SwipePad", 2.2f, 3f, 5f},
		new object[] {"Swipe_Up", 2.2f, 5.3f, 0.4f}, new object[] {"Swipe_Down", 2.2f, 0.7f, 0.4f},
		new object[] {"Swipe_Left", -0.1f, 3f, 0.4f}, new object[] {"Swipe_Right", 4.5f, 3f, 0.4f},
		new object[] {"Knob", 97f, -2f, 0.6f},
		new object[] {"Keypad", 101f, -1f, 0f}, new object[] {"Trophy", 97f, -4f, 0f}, new object[] {"ActPackage", 98f, -7f, 0f},
	};

	// The parts' warnings and errors printed (the log lines holding one of these).
	static readonly string[] PartLogs = {"jsoncheck.php", "ActPackage", "ActAd"};

	// The parts' events printed when fired.
	static readonly Dictionary<string, string[]> PartEventNames = new Dictionary<string, string[]> {
		{"DragPuzzle", new[] {"clear", "faild"}}, {"Keypad", new[] {"clear", "faild"}},
		{"SwipePad", new[] {"swipe_up", "swipe_down", "swipe_left", "swipe_right"}},
	};

	/// <summary>
	/// The Puzzles line pairs this answer with Item_A on Slot_0 and Item_B on Slot_2.
	/// </summary>
	public const string DragAnswer = "02";
	/// <summary>
	/// Four turns of the knob, 90 degrees apart.
	/// </summary>
	static readonly Vector3[] KnobAngles = {Vector3.zero, new Vector3 (0, 0, 90), new Vector3 (0, 0, 180), new Vector3 (0, 0, 270)};
	/// <summary>
	/// Their count sets how many trophies are made.
	/// </summary>
	static readonly string[] TrophyTitles = {"First step", "Half way", "All cleared"};

	/// <summary>
	/// The part lines and events are cleared on every build, so a stage scene shows none; only the
	/// "Parts" scene fills them.
	/// </summary>
	static void BuildParts (GameManager manager, string scene)
	{
		PartLines.Clear ();
		PartEvents.Clear ();
		if (scene != "Parts") return;
		// Only warnings and errors that mention one of PartLogs are kept, with line breaks turned
		// to spaces so each stays on one output line.
		Debug.Sink = line => {
			if ((line.StartsWith ("Warning: ") || line.StartsWith ("Error: ")) && PartLogs.Any (line.Contains)) PartEvents.Add ("log: " + line.Replace ("\n", " "));
		};
		Transform root = Make ("Parts", null, Vector3.zero).transform;
		Func<string, GameObject> part = name => PartObj (name, root);
		Action<string, Func<string>> show = (key, value) => PartLines.Add (new KeyValuePair<string, Func<string>> (key, value));

		// Items dragged onto slots: each slot's trigger tells what lies in it, its magnet pulls it on.
		Gimmic_DragObject drag = Make ("DragPuzzle", root, Vector3.zero).AddComponent<Gimmic_DragObject> ();
		// Slots and items come from PartPlaces; Draggable needs both arrays filled first.
		drag.set_space = new[] {"Slot_0", "Slot_1", "Slot_2"}.Select (part).ToArray ();
		drag.drag_obj = new[] {"Item_A", "Item_B"}.Select (part).ToArray ();
		Draggable (drag);
		drag.answer_text = DragAnswer;
		drag.autocheck = true;
		Puzzles.Add ("DragPuzzle: answer " + DragAnswer + ", the filled slots (drag Item_A Slot_0, drag Item_B Slot_2)");
		// Each slot with the name its trigger reports, or "-" for none, such as "Slot_0 Item_A
		// Slot_1 - Slot_2 -".
		show ("DragPuzzle", () => string.Join (" ", drag.set_space.Select (s => s.name + " " + (s.GetComponent<UnityPhysicsTrigger> ().object_name == "" ? "-" : s.GetComponent<UnityPhysicsTrigger> ().object_name))));

		// A dial turned round its axis by a drag from it.
		GameObject dial = part ("Dial");
		// The axis is an inactive child at the dial's centre, handed to the rotation part.
		GameObject axis = Make ("Dial_Axis", dial.transform, dial.transform.position);
		axis.SetActive (false);
		Set (dial.AddComponent<DragRotationObject> (), "axis", axis);
		// The angle is rounded first, so 359.6 becomes 360 and prints as 0°.
		show ("Dial", () => Math.Round (dial.transform.localEulerAngles.z) % 360 + "°");

		// A swipe pad with a marker inside it for each direction.
		Swipe swipe = part ("SwipePad").AddComponent<Swipe> ();
		// The pad's 5-wide box centred at (2.2, 3) spans x -0.3 to 4.7 and y 0.5 to 5.5. Each
		// marker lies inside it, 0.2 farther from the camera than the pad, so tapping a marker
		// presses on the pad near that edge.
		foreach (string marker in new[] {"Swipe_Up", "Swipe_Down", "Swipe_Left", "Swipe_Right"}) part (marker).transform.position += new Vector3 (0, 0, 0.2f);

		// An NGUI button that turns to its next angle on each click.
		GameObject knob = part ("Knob");
		// Being a UI part (x 97), the knob already has a 2D collider from PartObj; this adds a 3D
		// one as well, while ScreenPoint still aims through the 2D collider first.
		knob.AddComponent<BoxCollider> ();
		TweenRotation tween = knob.AddComponent<TweenRotation> ();
		tween.duration = 0.5f; // left on: it plays once from 0° to 0° at the start
		ToggleRotation_Anime anime = knob.AddComponent<ToggleRotation_Anime> ();
		anime.target_object = knob;
		Set (anime, "change_rotation", KnobAngles);
		// Each click calls Change_Rotation directly.
		knob.AddComponent<UIButton> ().onClick.AddListener (anime.Change_Rotation);
		show ("Knob", () => Math.Round (knob.transform.localEulerAngles.z) % 360 + "°");

		// Stage 08's keypad: NGUI keys 0-9, check (100) and reset (101), a dot lit for each digit.
		St08_Input_01 keypad = part ("Keypad").AddComponent<St08_Input_01> ();
		keypad.tenkey_obj = new GameObject[12];
		for (int i = 0; i < 12; i++) {
			// Keys 0 to 9 send their own digit; key 10 sends 100 (check) and key 11 sends 101
			// (reset).
			int num = i < 10 ? i : 90 + i;
			GameObject key = UIObj (i < 10 ? "Key_" + i : i == 10 ? "Key_Check" : "Key_Reset", keypad.transform, typeof (BoxCollider2D), typeof (UIButton));
			// Three columns 0.7 apart, starting 1 below the pad. Key 4 is at x +0.7, y -1.7; key
			// 11 is at x +1.4, y -3.1.
			key.transform.position = keypad.transform.position + new Vector3 (i % 3 * 0.7f, -1f - i / 3 * 0.7f, 0f);
			key.GetComponent<BoxCollider2D> ().size = new Vector2 (0.6f, 0.6f);
			key.GetComponent<UIButton> ().onClick.AddListener (() => keypad.TenkeyInput (num));
			keypad.tenkey_obj [i] = key;
		}
		// One dot per answer digit, all at the pad's position and hidden; the part line shows "*"
		// for each lit dot and "-" for the rest.
		keypad.display_num = Enumerable.Range (0, TenkeyAnswer.Length).Select (i => Make ("Keypad_Display_" + i, keypad.transform, keypad.transform.position, typeof (SpriteRenderer))).ToArray ();
		foreach (GameObject dot in keypad.display_num) dot.GetComponent<SpriteRenderer> ().enabled = false;
		keypad.input_max = TenkeyAnswer.Length;
		keypad.answer_text = TenkeyAnswer;
		keypad.autocheck = true;
		Puzzles.Add ("Keypad: answer " + TenkeyAnswer + " (tap Key_2, Key_5, Key_8, Key_0; Key_Check checks, Key_Reset resets)");
		show ("Keypad", () => string.Concat (keypad.display_num.Select (d => d.GetComponent<SpriteRenderer> ().enabled ? "*" : "-")));

		// The trophies: a mark and a title each, marked from the saved keys at the start.
		UI_Trophy trophy = part ("Trophy").AddComponent<UI_Trophy> ();
		trophy.obj = trophy.gameObject;
		trophy.trophy = new GameObject[TrophyTitles.Length];
		for (int i = 0; i < TrophyTitles.Length; i++) {
			trophy.trophy [i] = UIObj ("Trophy_" + i, trophy.transform);
			// Each mark starts black, and the part line counts it as marked only when it is white.
			UI<UISprite> ("Trophy_Mark", trophy.trophy [i].transform).color = Color.black;
			UI<UILabel> ("Trophy_Title", trophy.trophy [i].transform).text = "?";
		}
		trophy.param = TrophyTitles.Select (t => new UI_Trophy.Parameter {title = t}).ToArray ();
		show ("Trophy", () => string.Join (", ", trophy.trophy.Select (t => t.transform.Find ("Trophy_Title").GetComponent<UILabel> ().text
			+ (t.transform.Find ("Trophy_Mark").GetComponent<UISprite> ().color == Color.white ? " (marked)" : ""))));

		// The maker's page in a web view over a banner (built inactive: Awake reads its frame and sprite).
		GameObject act_obj = part ("ActPackage");
		act_obj.SetActive (false);
		NGUIActPackage act = act_obj.AddComponent<NGUIActPackage> ();
		GameObject banner = UIObj ("ActBanner", act_obj.transform, typeof (BoxCollider2D));
		banner.transform.position = act_obj.transform.position;
		banner.GetComponent<BoxCollider2D> ().size = new Vector2 (2f, 1f);
		Set (act, "frame", UIObj ("ActFrame", act_obj.transform));
		Set (act, "sprite", banner.GetComponent<UI2DSprite> ());
		// Activated only after frame and sprite are set.
		act_obj.SetActive (true);
		WebViewObject web = act_obj.GetComponent<WebViewObject> ();
		show ("ActPackage", () => act.ViewStat ? "page shown" : "page hidden");
		// An empty URL prints as "none".
		show ("ActPackage web view", () => "margins " + string.Join (" ", web.Margins) + ", url " + (string.IsNullOrEmpty (web.Url) ? "none" : web.Url));

		// The ad list, fetched at the scene's start as its caller would (no scene of this folder does).
		manager.StartCoroutine (JsonCheck.IRequestWWW ());
		show ("JsonCheck", () => "ads " + (JsonCheck.Data.Count == 0 ? "none" : string.Join (", ", JsonCheck.Data)) + ", IsError " + JsonCheck.IsError);

		// Events are looked up by the object's name (DragPuzzle, SwipePad, Keypad), which must
		// match the PartEventNames keys. Set skips any event the type lacks.
		foreach (Component owner in new Component[] {drag, swipe, keypad}) {
			foreach (string ev in PartEventNames [owner.name]) {
				UnityEvent unity_event = new UnityEvent ();
				// Built once per event, so each listener adds its own line, such as "event
				// Keypad.clear".
				string line = "event " + owner.name + "." + ev;
				unity_event.AddListener (() => PartEvents.Add (line));
				Set (owner, ev, unity_event);
			}
		}
	}

	// A part's object from the PartPlaces table, with a box collider of its size (2D in the UI camera's view).
	static GameObject PartObj (string name, Transform root)
	{
		object[] place = PartPlaces.First (p => (string)p [0] == name);
		float x = (float)place [1], y = (float)place [2], size = (float)place [3];
		bool ui = x > 50f;
		GameObject obj = ui ? UIObj (name, root) : Make (name, root, Vector3.zero, typeof (SpriteRenderer));
		obj.transform.position = new Vector3 (x, y, ui ? 0f : -9.5f);
		if (size <= 0f) return obj;
		if (ui) obj.AddComponent<BoxCollider2D> ().size = new Vector2 (size, size);
		else obj.AddComponent<BoxCollider> ().size = new Vector3 (size, size, 0.1f);
		return obj;
	}
}
