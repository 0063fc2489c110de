using System.Linq;
using UnityEngine;
using Xunit;

public class Stage13Tests
{
	static Play Start (int seed)
	{
		Play p = new Play ("Stage13", null, seed);
		// The intro plays in the hall; the entrance's fire waits for the first arrival there.
		Assert.DoesNotContain (p.Output, l => l.Contains ("comm_fire"));
		p.Do ("press back", "press back", "tap St13_MagLight", "press back", "press close", "tap St13_Keys", "press back", "press close", "tap St13_Safe");
		Assert.True (p.Saw ("items: item_maglight_01, item_lastkey_01, item_lastkey_02, item_lastkey_03"));
		return p;
	}

	// The maglight shows the key slot; each try uses the next key. Returns the try that opened the safe.
	static int TryKeys (Play p)
	{
		for (int i = 1; i <= 3; i++) {
			p.Do ("tap St13_Up_SafeBox", "tap St13_Use_Key");
			bool opened = p.Output.Last (l => l.StartsWith ("text:")) == "text: (Stage #9) ";
			p.Do ("press back");
			if (opened) return i;
		}
		return 0;
	}

	[Fact]
	public void Stage13_PlaysFromStartToClear ()
	{
		Play p = Start (0);
		Manager13 m = (Manager13)p.M;
		// The safe's door stays shut, its handle out of reach, until the right key turns.
		Assert.Contains ("no St13_Safe_Close to tap here", p.Player.Do ("tap St13_Safe_Close"));
		Assert.False (m.st13_safe_open [0].activeSelf);
		Assert.Equal (3, TryKeys (p));
		Assert.True (p.Saw ("text: (Stage #7) "));
		p.Do ("tap St13_Up_SafeBox", "tap St13_Safe_Close", "tap St13_Handle");
		Assert.True (p.Saw ("items: item_valve_01"));
		// The valve lies in the basement; the sprinklers put the fire out and the stage ends back there.
		p.Do ("press back", "press close", "press map", "press place 9", "tap St13_Set_Handle");
		Assert.Contains (p.Output, l => l.StartsWith ("sounds:") && l.Contains ("play st13_sprinkler"));
		Assert.False (m.st13_sprinkler [0].activeSelf);
		Assert.True (p.Saw ("screen: 12 Basement"));
		Assert.True (p.Saw ("text: (Stage #17) "));
		p.Do ("press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage13"));
	}

	[Fact]
	public void Stage13_OnlyThePickedKeyOpensTheSafe ()
	{
		Assert.Equal (1, TryKeys (Start (1)));
		Assert.Equal (2, TryKeys (Start (5)));
	}
}
