using UnityEngine;
using Xunit;

public class Stage06Tests
{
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
		Assert.DoesNotContain ("item_cloth_01", p.M.item.item_state);
		p.Do ("tap St06_Glass", "press back", "press close", "tap St06_Use_Pinset", "tap Up_Doll_01", "press back", "press close");
		Assert.True (p.Saw ("close-up: St06_Name"));
		p.Do ("call InputAction01 0", "call InputAction01 0", "call InputAction01 1", "call InputAction01 3");
		Assert.True (p.Saw ("close-up: Sc01_Cabinet"));
		p.Do ("tap Sc01_Drawer_Close_01");
		Assert.True (p.M.up_screen.sc01_drawer_open [0].activeSelf);
		p.Do ("press close", "tap St06_Pinset", "press back", "press close");
		p.Do ("tap St06_Use_Pinset", "press back", "press close");
		Assert.True (p.Saw ("items: item_glass_01, item_doll_01"));
		p.Do ("call InputClear02");
		Assert.True (p.M.up_screen.sc00_drawer_open [0].activeSelf);
		p.Do ("press back", "press close", "tap St06_RoomKey", "press back", "press close", "call UpDoor01", "tap Up_DoorBase");
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back");
		Assert.True (p.Saw ("windows: joint"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage6"));
	}

	[Fact]
	public void Stage06_PinsetOnTheDollInItsCloseup ()
	{
		Play p = Intro ();
		p.Do ("tap St06_Pinset", "press back", "press close", "tap St06_MajorDoll", "tap St06_Up_MajorDoll");
		Assert.True (p.Saw ("items: item_doll_01"));
		Assert.False (((Manager06)p.M).st06_doll.activeSelf);
	}
}
