/*
 * Plays Stage09 from a shared soap-and-sponge start: one test combines the two and runs the compo,
 * shelf, suitcase and cabinet locks and the paper's keyboard to the clear; the other checks that
 * combining from the sponge's side gives the same item.
 */
using UnityEngine;
using Xunit;

public class Stage09Tests
{
	/// <summary>
	/// Starts the stage and takes the soap and then the sponge, so the soap sits in item slot 0 and
	/// the sponge in slot 1.
	/// </summary>
	static Play SoapAndSponge ()
	{
		Play p = new Play ("Stage09");
		p.Do ("press back", "tap St09_Soap", "press back", "press close", "tap St09_Sponge", "press back", "press close");
		return p;
	}

	[Fact]
	public void Stage09_PlaysFromStartToClear ()
	{
		Play p = SoapAndSponge ();
		Manager09 m = (Manager09)p.M;
		p.Do ("press item 0", "press item 0", "tap Up_Soap_01");
		Assert.True (p.Saw ("items: item_sponge_02"));
		p.Do ("press back", "press close", "tap St09_Dirt", "press back");
		// The dirt's collider is disabled once it has been cleaned.
		Assert.False (m.st09_dirt.GetComponent<Collider> ().enabled);
		p.Do ("tap St09_Cable", "press back", "press close", "tap Sc06_Compo");
		Assert.Contains ("no St09_Compo_Close to tap here", p.Player.Do ("tap St09_Compo_Close"));
		p.Do ("tap St09_Set_Cable", "tap St09_Input_03");
		Assert.True (m.st09_input_03_obj.activeSelf);
		// The compo's lock takes 0, 0, 1, 3 through InputAction_03, the part sequence the dial
		// locks across these stages use.
		p.Do ("call InputAction_03 0", "call InputAction_03 0", "call InputAction_03 1", "call InputAction_03 3");
		Assert.True (m.st09_compo_open [0].activeSelf);
		p.Do ("press back", "press close", "press map", "press place 8", "press right", "tap Sc07_Shelf_01",
			"call InputAction_01 2", "call InputAction_01 5", "call InputAction_01 8", "call InputAction_01 0");
		Assert.True (p.Saw ("close-up: Sc07_Shelf_01"));
		p.Do ("press back", "tap Sc07_ShelfDoor_Close_01", "press close", "tap St09_Suitcase");
		// The suitcase lock takes the same four parts, one call per part.
		foreach (int part in new[] {0, 0, 1, 3}) p.Do ("call st09_input_02_obj.ToggleInput " + part);
		Assert.True (m.st09_suitcase_open [0].activeSelf);
		p.Do ("press back", "tap St09_Key", "press back", "press close", "press left", "tap Sc06_Cabinet");
		p.Player.Do ("tap Sc06_Drawer_Close_03"); // before its lock is solved: stays shut
		Assert.False (p.M.up_screen.sc06_cabinet_open [4].activeSelf);
		p.Do ("tap St09_Use_Key", "press back", "tap Sc06_Drawer_Close_01", "tap St09_Paper", "press back", "press close",
			"press item 0", "press item 0", "tap St09_PageSelect");
		Assert.True (m.st09_keyboard.activeSelf);
		// The keyboard hides both toolbars: no map over it.
		Assert.Contains ("map is not shown", p.Player.Do ("press map"));
		// LOCK is not the accepted word: the check closes the keyboard but the paper text stays
		// hidden.
		p.Do ("call st09_keyboard.TextInput LOCK", "call st09_keyboard.TextCheck");
		Assert.False (m.st09_keyboard.activeSelf);
		Assert.False (m.st09_paper_text.activeSelf);
		// With KEY the check both closes the keyboard and shows the paper text.
		p.Do ("press back", "press close", "press item 0", "tap St09_PageSelect", "call st09_keyboard.TextInput KEY", "call st09_keyboard.TextCheck");
		Assert.True (m.st09_paper_text.activeSelf);
		// Once the word is solved, selecting the page again skips the keyboard and goes straight
		// to the read close-up.
		p.Do ("press back", "press close", "press item 0", "tap St09_PageSelect");
		Assert.False (m.st09_keyboard.activeSelf);
		Assert.Equal ("St09_PaperRead", p.M.up_screen.now_up);
		p.Do ("press back", "press close", "tap Sc06_Cabinet");
		// The cabinet's last lock also takes 0, 0, 1, 3 before drawer 3 opens to the clear.
		foreach (int part in new[] {0, 0, 1, 3}) p.Do ("call st09_input_04_obj.ToggleInput " + part);
		p.Do ("press back", "tap Sc06_Drawer_Close_03");
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back", "press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage9"));
	}

	[Fact]
	public void Stage09_SpongeJoinsTheSoap ()
	{
		Play p = SoapAndSponge ();
		p.Do ("press item 1", "press item 1", "tap Up_Sponge_01");
		Assert.True (p.Saw ("items: item_sponge_02"));
	}
}
