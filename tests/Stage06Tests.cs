/*
 * Plays Stage06 from a shared intro helper that checks the dark opening and the locked map, then
 * drives the items, the two code locks and the door to the clear; a second test takes the doll by
 * using the pinset in the doll's close-up.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage06Tests
{
	/// <summary>
	/// Builds the steps for a four-part code lock: ToggleInput calls on the named object with parts
	/// 0, 0, 1 and 3, then any follow-up steps, so Code("x", "tap y") gives four calls and one tap.
	/// </summary>
	static string[] Code (string lock_name, params string[] then) => new[] {0, 0, 1, 3}.Select (i => "call " + lock_name + ".ToggleInput " + i).Concat (then).ToArray ();

	// Lock 01 on the top cabinet holds the drawer with the pinset.
	static readonly string[] Pinset = Code ("st06_input_01", "tap Sc01_Drawer_Close_01", "tap St06_Pinset", "press back", "press close");

	// The dark intro and the entrance: four scripted steps, then the stage is free.
	static Play Intro ()
	{
		Play p = new Play ("Stage06");
		UIWidget black = ((Manager06)p.M).black_fade.GetComponent<UIWidget> ();
		Assert.Equal (1f, black.alpha);
		p.Do ("press back");
		Assert.Equal (0f, black.alpha);
		p.Do ("press back", "press back");
		Assert.True (p.Saw ("text: (Entrance #1) "));
		// During the intro the first map move button is still disabled, so the map cannot be used
		// before the scripted steps end.
		Assert.False (p.M.ui.map.move_btns [0].GetComponent<Collider2D> ().enabled);
		p.Do ("press back", "press back");
		Assert.Equal (0f, black.alpha);
		Assert.True (p.Saw ("buttons: left right map hint menu"));
		return p;
	}

	[Fact]
	public void Stage06_PlaysFromStartToClear ()
	{
		Play p = Intro ();
		p.Do ("tap St06_Cloth", "press back", "press close", "tap St06_Dirt", "press back");
		// After being used on the dirt, the cloth is no longer among the held items.
		Assert.DoesNotContain ("item_cloth_01", p.M.item.item_state);
		p.Do ("tap St06_Glass", "press back", "press close", "tap Sc00_BottleShip", "tap St06_Use_Pinset", "tap Up_Doll_01", "press back", "press close");
		Assert.True (p.Saw ("close-up: St06_Name"));
		// Before its code the drawer stays shut.
		p.Do ("press right", "tap Sc01_Cabinet");
		// The raw player reply is checked to show that the shut drawer has nothing to tap yet.
		Assert.Contains ("no Sc01_Drawer_Close_01 to tap here", p.Player.Do ("tap Sc01_Drawer_Close_01"));
		Assert.False (p.M.up_screen.sc01_drawer_open [0].activeSelf);
		p.Do (Pinset);
		Assert.False (((Manager06)p.M).st06_input_01_obj.activeSelf);
		p.Do ("tap Sc00_BottleShip", "tap St06_Use_Pinset", "press back", "press close");
		Assert.True (p.Saw ("items: item_glass_01, item_doll_01"));
		p.Do ("press left", "tap Sc00_Drawer");
		// The bottom drawer's lock takes the same four parts with no follow-up steps; its open
		// state is checked right after.
		p.Do (Code ("St06_Input_02_Obj"));
		Assert.True (p.M.up_screen.sc00_drawer_open [0].activeSelf);
		p.Do ("press back", "press close", "tap Sc00_Drawer", "tap Sc00_Drawer_Close", "tap St06_RoomKey", "press back", "press close");
		p.Do ("tap St06_Door_01", "tap Up_DoorBase");
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back");
		Assert.True (p.Saw ("windows: joint"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage6"));
	}

	[Fact]
	public void Stage06_PinsetOnTheDollInItsCloseup ()
	{
		Play p = Intro ();
		p.Do ("press right", "tap Sc01_Cabinet");
		p.Do (Pinset);
		// With the pinset held, tapping the doll and then the doll in its close-up takes the doll
		// without the bottle-ship steps of the main test.
		p.Do ("tap St06_MajorDoll", "tap St06_Up_MajorDoll");
		Assert.True (p.Saw ("items: item_doll_01"));
		Assert.False (((Manager06)p.M).st06_doll.activeSelf);
	}
}
