/*
 * Plays Stage11 end to end with a stubbed BookEvent script, checking the magnet and drag pickup of
 * the key, the wine shelf, the dial and keypad locks, the book event at the entrance, the box, the
 * memo and the safe, with the clear flag set only after the return to the hall.
 */
using UnityEngine;
using Xunit;

public class Stage11Tests
{
	[Fact]
	public void Stage11_PlaysFromStartToClear ()
	{
		// The script stub is the second constructor argument, passed by position here instead of
		// by the texts name.
		Play p = new Play ("Stage11", () => Play.Text ("BookEvent", "-", "Satoru: a book", "Satoru: this one {ShowBook}", "Satoru: open {OpenBook}", "Satoru: shut {CloseBook}", "-"));
		Manager11 m = (Manager11)p.M;
		// Four back presses run the opening through the hospital screen to the passage.
		p.Do ("press back", "press back", "press back", "press back");
		Assert.True (p.Saw ("screen: 16 Hospital"));
		Assert.True (p.Saw ("screen: 11 Passage"));
		p.Do ("press right", "tap Sc12_Get_Screw", "press back", "press close", "press right", "tap Sc13_Get_Magnet", "press back", "press close");
		// The key's collider stays disabled until the magnet is used on it.
		Assert.False (m.st11_key.GetComponent<Collider> ().enabled);
		// The magnet frees the key; a tap leaves it there, dragging it onto the line picks it up.
		p.Do ("tap St11_Use_Magnet", "press back", "tap St11_Key");
		Assert.DoesNotContain ("item_key_07", m.item.item_state);
		p.Do ("drag St11_Key St11_Get_Line");
		Assert.True (p.Saw ("items: item_screw_01, item_key_07"));
		// The wine shelf stays shut until its key turns.
		p.Do ("press back", "press close", "press left", "press left", "tap Sc11_WineShelf");
		Assert.Contains ("no Sc11_WineShelf_Close to tap here", p.Player.Do ("tap Sc11_WineShelf_Close"));
		p.Do ("tap St11_Use_Key", "press back", "tap Sc11_WineShelf_Close", "tap Sc11_Get_Wine_Open", "tap UP_WineBottle_01", "press back", "tap St11_Scroll", "press back", "tap Up_Scroll_01");
		Assert.True (p.Saw ("items: item_winebottle_03, item_scroll_02"));
		// Drawer 3, the box in it, stays shut until the dial lock is solved.
		p.Do ("press back", "press close", "tap Sc11_Cabinet");
		Assert.Contains ("no Sc11_Drawer_Close_03 to tap here", p.Player.Do ("tap Sc11_Drawer_Close_03"));
		Assert.False (m.up_screen.sc11_cabinet_open [4].activeSelf);
		p.Do ("call st11_input_01.ToggleInput 0", "call st11_input_01.ToggleInput 0", "call st11_input_01.ToggleInput 1", "call st11_input_01.ToggleInput 3");
		// The box taken, the book event waits at the entrance (the map reached from the passage).
		p.Do ("tap Sc11_Drawer_Close_03", "tap Sc11_Get_Box", "press back", "press close", "press map", "press place 0");
		// The book event's first spoken line is matched only by its prefix and ending, leaving the
		// label and speaker out of the match.
		Assert.Contains (p.Output, l => l.StartsWith ("text: (") && l.EndsWith (": a book"));
		p.Do ("press tap");
		// The next tap brings up the entrance letter's close-up and adds the novel book to the
		// items.
		Assert.True (p.Saw ("close-up: Sc00_Letter"));
		Assert.Contains ("item_novelbook_01", m.item.item_state);
		// Two more taps run through the open and shut lines; the novel book then shows in close-up
		// and its copy in the scene is hidden.
		p.Do ("press tap", "press tap");
		Assert.True (p.Saw ("close-up: item_novelbook_01"));
		Assert.False (m.st11_novelbook [0].activeSelf);
		p.Do ("press back", "press item 2", "press item 2", "tap St11_BoxFront");
		// The box's keypad takes 2580 and opens into the box's close-up.
		p.Do ("call st11_input_02.TenkeyInput 2", "call st11_input_02.TenkeyInput 5", "call st11_input_02.TenkeyInput 8", "call st11_input_02.TenkeyInput 0");
		Assert.True (p.Saw ("close-up: item_box_02"));
		p.Do ("tap St11_Box_Close", "tap St11_Memo", "press back");
		Assert.True (p.Saw ("close-up: item_brooch_01"));
		p.Do ("press back", "press item 3", "press item 3", "tap Up_Memo_01", "press back", "tap St11_Memo_Close", "press close");
		Assert.True (m.st11_memo_open [0].activeSelf);
		p.Do ("tap St11_Panel", "tap St11_Set_Brooch", "press back", "tap St11_Input_03");
		// Keypad 03 waits for its check button; a wrong code is reset with the failure text.
		p.Do ("call st11_input_03.TenkeyInput 1", "call st11_input_03.TenkeyInput 2", "call st11_input_03.TenkeyInput 3", "call st11_input_03.TenkeyInput 4");
		// Four digits alone do not trigger the check, so no failure text has appeared yet.
		Assert.False (p.Saw ("text: (Stage #3) "));
		p.Do ("call st11_input_03.TenkeyInput 100");
		Assert.True (p.Saw ("text: (Stage #3) "));
		// After the failed check the keypad's entered count is back at zero, ready for a new code.
		Assert.Equal (0, m.st11_input_03.input_cnt);
		// The code 2580 followed by the check opens the safe.
		p.Do ("press back", "call st11_input_03.TenkeyInput 2", "call st11_input_03.TenkeyInput 5", "call st11_input_03.TenkeyInput 8", "call st11_input_03.TenkeyInput 0", "call st11_input_03.TenkeyInput 100");
		Assert.True (m.st11_open_safe [1].activeSelf);
		p.Do ("press back", "tap St11_Key_02", "press back", "press close", "tap St11_Door_03", "tap Up_DoorBase");
		Assert.True (p.Saw ("screen: 14 Hall"));
		p.Do ("press back");
		// Back in the hall the flag is still 0; only the next back press sets it to 1.
		Assert.Equal (0, PlayerPrefs.GetInt ("ClearStage11"));
		p.Do ("press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage11"));
	}
}
