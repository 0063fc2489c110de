using UnityEngine;
using Xunit;

public class Stage08Tests
{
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
		Assert.Contains ("sounds: play btn_tap, play st08_door", p.Do ("press tap"));
		p.Do ("press back", "call GetBook", "press back", "press close");
		Assert.False (m.st08_all.activeSelf);
		p.Do ("call GetBattery", "press back", "press close");
		Assert.True (m.st08_all.activeSelf);
		p.Do ("call GetKey01", "press back", "press close", "call UseKey_01");
		Assert.True (p.Saw ("close-up: St08_Shelf_03"));
		p.Do ("press back", "press close", "tap St08_Shelf_Close_03");
		Assert.True (m.st08_shelf_03_open [0].activeSelf);
		p.Do ("call GetCase", "press back", "press close", "call InputAction01 1", "call InputAction01 2", "call InputAction01 3");
		Assert.True (Lit ("St08_Btn_Input_01_02"));
		p.Do ("call InputAction01 4");
		Assert.True (p.Saw ("text: (Stage #3) "));
		Assert.False (Lit ("St08_Btn_Input_01_02"));
		p.Do ("press back", "call InputAction01 2", "call InputAction01 5", "call InputAction01 8", "call InputAction01 0");
		Assert.True (p.Saw ("close-up: item_case_02"));
		p.Do ("press back", "press close", "tap St08_Case_Close", "call GetPaper", "press back", "press close");
		Assert.True (p.Saw ("items: item_book_01, item_battery_01, item_paper_02"));
		p.Do ("call St08_MoveTowel 1", "call St08_MoveTowel 2", "call St08_MoveTowel 3", "tap St08_Towel", "press back", "press close");
		p.Do ("call GetRemocon", "press back", "press close", "call UseBattery", "press back", "press close", "call UseRemocon");
		Assert.True (p.Saw ("close-up: item_key_05"));
		p.Do ("press back", "press close", "call InputAction02 2", "call InputAction02 5", "call InputAction02 8", "call InputAction02 0");
		p.Do ("press back", "press close", "tap St08_Drawer_Close_02");
		Assert.True (m.st08_drawer_open [2].activeSelf);
		p.Do ("call UseKey_02", "press back", "press close", "tap St08_Drawer_Close_01");
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back", "press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage8"));
	}
}
