/*
 * Plays Stage02 end to end with a stubbed Tutorial script, checking the portraits, the letter
 * item, the sunset and fade objects, and the clear flag as each back or tap press advances it.
 */
using UnityEngine;
using Xunit;

public class Stage02Tests
{
	[Fact]
	public void Stage02_PlaysFromStartToClear ()
	{
		// The script is indexed from zero, so its second entry is the line logged as Tutorial #1.
		Play p = new Play ("Stage02", texts: () => {
			Play.Text ("Tutorial", "-", "Jin: shaken", "-", "-", "-", "-", "-", "-", "-", "-", "-",
				"Satoru: a letter", "Satoru: look {change_screen}", "-");
		});
		Manager02 m = (Manager02)p.M;
		p.Do ("press back");
		Assert.Equal ("Jin", m.ui.chara.left.sprite2D.name);
		p.Do ("press back");
		Assert.True (p.Saw ("text: (Tutorial #1) ？？？: shaken"));
		Assert.True (m.ui.tool.action.obj.activeSelf);
		p.Do ("press back", "call TapMarker");
		Assert.True (p.Saw ("items: item_letter_01"));
		Assert.False (m.st02_letter.activeSelf);
		Assert.Contains ("close-up: TextUp", p.Do ("press tap"));
		Assert.Equal ("Satoru", m.ui.chara.right.sprite2D.name);
		p.Do ("press back");
		Assert.True (m.yuuyake.activeSelf);
		p.Do ("press back");
		Assert.Equal (1f, m.black_fade.GetComponent<UIWidget> ().alpha);
		p.Do ("press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage2"));
		Assert.True (p.Saw ("windows: joint"));
	}
}
