/*
 * Plays Stage03 end to end: the map, the guest room case, the screwdriver used on the screw, the
 * key taken from the opened case, and the walk back through the dining room and hall before the
 * clear flag is set.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage03Tests
{
	[Fact]
	public void Stage03_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage03", texts: () => {
			// Twenty-one entries come before the door line, which puts it at index 21 and is why
			// it is later expected as Tutorial #21.
			Play.Text ("Tutorial", new[] {"-", "Satoru: the guest room"}.Concat (Enumerable.Repeat ("-", 19))
				.Concat (new[] {"Satoru: the door", "Satoru: it opens {SoundOpen}", "-"}).ToArray ());
		});
		Manager03 m = (Manager03)p.M;
		p.Do ("press back", "call TapMarker");
		Assert.True (p.Saw ("map: open"));
		p.Do ("call TapMarker");
		Assert.True (p.Saw ("screen: 6 Guest Room"));
		p.Do ("press back", "tap St03_Case", "press back");
		Assert.True (p.Saw ("items: item_case_01"));
		Assert.Contains ("text: (Stage #1) ", p.Do ("tap St03_Screw"));
		Assert.True (m.st03_screw.activeSelf);
		// The driver is selected by pressing item slot 0 twice before tapping the screw, the same
		// select-then-use order used across these stages.
		p.Do ("press back", "press close", "tap St03_Driver", "press back", "press close", "press item 0", "press item 0", "tap St03_Screw");
		Assert.False (m.st03_screw.activeSelf);
		Assert.True (p.Saw ("text: (Stage #3) "));
		p.Do ("press back", "tap Up_Case_01 _Close");
		Assert.True (m.st03_case_open [0].activeSelf);
		p.Do ("tap St03_Key");
		Assert.True (p.Saw ("items: item_key_02"));
		Assert.Contains ("text: (Tutorial #21) サトル: the door", p.Do ("press back"));
		Assert.Contains ("items: ", p.Do ("press tap"));
		Assert.Contains ("screen: 3 Dining", p.Do ("press back"));
		Assert.Contains ("screen: 14 Hall", p.Do ("press back"));
		Assert.Contains ("screen: 6 Guest Room", p.Do ("press back"));
		p.Do ("press back", "press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage3"));
		Assert.True (p.Saw ("windows: joint"));
	}
}
