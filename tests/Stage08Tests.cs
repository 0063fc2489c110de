/*
 * Plays Stage08 end to end with a stubbed Intro script, tracking the room's items, the two keypads
 * and the key drawers up to the clear; a keypad button's lit state is read from its sprite
 * renderer.
 */
using UnityEngine;
using Xunit;

public class Stage08Tests
{
	/// <summary>
	/// Finds a scene object by name and reports whether its sprite renderer is enabled, which is
	/// how a pressed keypad digit shows as lit.
	/// </summary>
	static bool Lit (string name)
	{
		return EngineHost.Find (name).GetComponent<SpriteRenderer> ().enabled;
	}

	[Fact]
	public void Stage08_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage08", texts: () => Play.Text ("Intro", "-", "Satoru: bang", "Satoru: shaking {shake}", "Satoru: a door {SoundDoor}", "-"));
		Manager08 m = (Manager08)p.M;
		Assert.True (p.Saw ("sounds: play st08_door"));
		p.Do ("press tap");
		Assert.True (m.ui.tool.action.obj.activeSelf);
		// This tap logs the button sound and then st08_door again, the sound that already played
		// at the start.
		Assert.Contains ("sounds: play btn_tap, play st08_door", p.Do ("press tap"));
		p.Do ("press back", "tap St08_Get_Book", "press back", "press close");
		Assert.False (m.st08_all.activeSelf);
		p.Do ("tap St08_Get_Battery", "press back", "press close");
		Assert.True (m.st08_all.activeSelf);
		p.Do ("tap St08_Get_Key_01", "press back", "press close", "tap St08_Shelf_03");
		Assert.Contains ("no St08_Shelf_Close_03 to tap here", p.Player.Do ("tap St08_Shelf_Close_03"));
		p.Do ("tap St08_UseKey_02", "tap St08_Shelf_Close_03");
		Assert.True (m.st08_shelf_03_open [0].activeSelf);
		// Item slot 2 is selected by pressing it twice, then digits 1, 2 and 3 go into the first
		// keypad.
		p.Do ("tap St08_Get_Case", "press back", "press close", "press item 2", "press item 2", "call InputAction01 1", "call InputAction01 2", "call InputAction01 3");
		Assert.True (Lit ("St08_Btn_Input_01_02"));
		// The fourth digit completes the wrong code 1234: the failure text shows and the lit digit
		// buttons are switched off.
		p.Do ("call InputAction01 4");
		Assert.True (p.Saw ("text: (Stage #3) "));
		Assert.False (Lit ("St08_Btn_Input_01_02"));
		// The code 2580 solves the first keypad, which then hides its input.
		p.Do ("press back", "call InputAction01 2", "call InputAction01 5", "call InputAction01 8", "call InputAction01 0");
		Assert.False (m.st08_input_01_obj.activeSelf);
		p.Do ("press back", "tap St08_Case_Close", "tap St08_Paper", "press back", "press close");
		Assert.True (p.Saw ("items: item_book_01, item_battery_01, item_paper_02"));
		p.Do ("tap St08_Move_01", "tap St08_Move_02", "tap St08_Move_03", "tap St08_Towel", "press back", "press close");
		p.Do ("tap St08_Get_Remocon", "press back", "press close", "press item 4", "press item 4", "tap St08_Back_01", "tap St08_Back_02");
		p.Do ("press back", "press close", "tap St08_Up_Aircon");
		Assert.True (p.Saw ("close-up: item_key_05"));
		p.Do ("press back", "press close", "tap St08_Shelf_01");
		// The drawer tapped before its key stays shut.
		Assert.Contains ("no St08_Drawer_Close_01 to tap here", p.Player.Do ("tap St08_Drawer_Close_01"));
		Assert.False (m.st08_drawer_open [0].activeSelf);
		// The second keypad takes the same 2580, after which drawer 2 opens and the key from it
		// opens drawer 1 for the clear.
		p.Do ("call InputAction02 2", "call InputAction02 5", "call InputAction02 8", "call InputAction02 0");
		p.Do ("press back", "tap St08_Drawer_Close_02");
		Assert.True (m.st08_drawer_open [2].activeSelf);
		p.Do ("tap St08_UseKey_01", "press back", "tap St08_Drawer_Close_01");
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back", "press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage8"));
	}
}
