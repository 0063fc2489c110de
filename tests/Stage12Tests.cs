/*
 * Plays Stage12's scripted run of texts from under the bed through the hall to the clear, checking
 * that the clear flag stays 0 until the back press after the last Clear text.
 */
using UnityEngine;
using Xunit;

public class Stage12Tests
{
	[Fact]
	public void Stage12_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage12");
		Assert.True (p.Saw ("text: (UnderBed #1) "));
		p.Do ("press back");
		Assert.True (p.Saw ("screen: 14 Hall"));
		Assert.True (p.Saw ("text: (Hall #1) "));
		p.Do ("press back");
		Assert.True (p.Saw ("text: (Hall #99) "));
		p.Do ("press back");
		Assert.True (p.Saw ("text: (Clear #1) "));
		// The first Clear text alone does not set the flag; it is set only once the sequence
		// reaches the end.
		Assert.Equal (0, PlayerPrefs.GetInt ("ClearStage12"));
		p.Do ("press back");
		Assert.True (p.Saw ("text: (Clear #11) "));
		p.Do ("press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage12"));
		Assert.True (p.Saw ("windows: joint"));
	}
}
