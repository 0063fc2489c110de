using UnityEngine;
using Xunit;

public class Stage11Tests
{
	[Fact]
	public void Stage11_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage11", () => Play.Text ("BookEvent", "-", "Satoru: a book", "Satoru: this one {ShowBook}", "Satoru: open {OpenBook}", "Satoru: shut {CloseBook}", "-"));
		Manager11 m = (Manager11)p.M;
		p.Do ("press back", "press back", "press back", "press back");
		Assert.True (p.Saw ("screen: 16 Hospital"));
		Assert.True (p.Saw ("screen: 11 Passage"));
		p.Do ("tap Sc12_Get_Screw", "press back", "press close", "tap Sc13_Get_Magnet", "press back", "press close");
		Assert.False (m.st11_key.GetComponent<Collider> ().enabled);
		// The magnet on the line frees the key; dragging it off picks it up.
		p.Do ("tap St11_Use_Magnet", "press back", "drag St11_Key St11_Get_Line");
		Assert.True (p.Saw ("items: item_screw_01, item_key_07"));
		p.Do ("press back", "press close", "tap St11_Use_Key");
		Assert.True (p.Saw ("close-up: Sc11_WineShelf"));
		p.Do ("press back", "tap Sc11_WineShelf_Close", "tap Sc11_Get_Wine_Open", "press back", "press close", "call UseScrew", "press back", "press close");
		Assert.True (p.Saw ("items: item_winebottle_02"));
		p.Do ("tap St11_Scroll", "press back", "press close", "call GetScroll02", "press back", "press close");
		Assert.True (p.Saw ("items: item_winebottle_03, item_scroll_02"));
		// The box taken, the book event waits at the entrance (reached through the basement: the map's entrance is shut at start).
		p.Do ("tap Sc11_Get_Box", "press back", "press close", "press map", "press place 9", "press map", "press place 0");
		Assert.Contains (p.Output, l => l.StartsWith ("text: (") && l.EndsWith (": a book"));
		p.Do ("press tap");
		Assert.True (p.Saw ("close-up: Sc00_Letter"));
		Assert.Contains ("item_novelbook_01", m.item.item_state);
		p.Do ("press tap", "press tap");
		Assert.True (p.Saw ("close-up: item_novelbook_01"));
		Assert.False (m.st11_novelbook [0].activeSelf);
		p.Do ("press back", "call InputAction02 2", "call InputAction02 5", "call InputAction02 8", "call InputAction02 0");
		Assert.True (p.Saw ("close-up: item_box_02"));
		p.Do ("press back", "press close", "tap St11_Memo", "press back");
		Assert.True (p.Saw ("close-up: item_brooch_01"));
		p.Do ("press back", "press close", "tap St11_Set_Brooch", "press back");
		// Keypad 03 waits for its check button; a wrong code is reset with the failure text.
		p.Do ("call InputAction03 1", "call InputAction03 2", "call InputAction03 3", "call InputAction03 4");
		Assert.False (p.Saw ("text: (Stage #3) "));
		p.Do ("call InputCheckAction03");
		Assert.True (p.Saw ("text: (Stage #3) "));
		Assert.Equal (0, m.st11_input_03.input_cnt);
		p.Do ("press back", "call InputAction03 2", "call InputAction03 5", "call InputAction03 8", "call InputAction03 0", "call InputCheckAction03");
		Assert.True (p.Saw ("close-up: St11_Panel"));
		p.Do ("press back", "call GetKey02", "press back", "press close", "tap St11_Door_03", "tap Up_DoorBase");
		Assert.True (p.Saw ("screen: 14 Hall"));
		p.Do ("press back");
		Assert.Equal (0, PlayerPrefs.GetInt ("ClearStage11"));
		p.Do ("press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage11"));
	}
}
