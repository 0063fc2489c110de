/*
 * Plays Stage05 with a stubbed Dining script: one tap stops the music and plays the door sound,
 * the next takes the black fade to full, and the stage then moves to the guest room and the clear.
 */
using UnityEngine;
using Xunit;

public class Stage05Tests
{
	[Fact]
	public void Stage05_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage05", texts: () => {
			Play.Text ("Dining", "-", "Satoru: a knock", "Satoru: the door {SoundOpen}", "Satoru: dark {FadeOut}", "-");
		});
		Manager05 m = (Manager05)p.M;
		Assert.True (p.Saw ("music: doubt"));
		Assert.True (p.Saw ("text: (Intro #1) "));
		p.Do ("press back");
		// Only the ending of the text line is matched, leaving the label and the speaker as logged
		// out of the check.
		Assert.Contains (p.Output, l => l.StartsWith ("text:") && l.EndsWith ("サトル: a knock"));
		p.Do ("press tap");
		Assert.True (p.Saw ("sounds: play btn_tap, stop music, play st05_door"));
		Assert.True (p.Saw ("music: none"));
		Assert.Equal (0f, m.black_fade.GetComponent<UIWidget> ().alpha);
		p.Do ("press tap");
		Assert.Equal (1f, m.black_fade.GetComponent<UIWidget> ().alpha);
		p.Do ("press back");
		Assert.True (p.Saw ("screen: 6 Guest Room"));
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back");
		Assert.True (p.Saw ("windows: joint"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage5"));
	}
}
