using UnityEngine;
using Xunit;

public class Stage14Tests
{
	[Fact]
	public void Stage14_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage14");
		Manager14 m = (Manager14)p.M;
		Assert.True (p.Saw ("text: (Intro #1) "));
		p.Do ("press back");
		Assert.True (p.Saw ("close-up: St14_Hand"));
		p.Do ("press back", "press back", "press back");
		Assert.True (p.Saw ("screen: 16 Hospital"));
		Assert.True (p.Saw ("screen: 17 Stage"));
		Assert.True (p.Saw ("screen: 14 Hall"));
		// Free roam: the hall's own place is shut, so the way out goes round to the front stairs.
		p.Do ("press back", "press map", "press place 1", "press map", "press place 0", "press left");
		Assert.True (p.Saw ("screen: 15 Front Stairs"));
		Assert.True (p.Saw ("text: (Entrance #1) "));
		p.Do ("press back");
		Assert.True (p.Saw ("screen: 18 Mansion"));
		Assert.Equal (1f, m.st14_screen_18.GetComponent<TweenPosition> ().tweenFactor);
		p.Do ("press back");
		Assert.True (p.Saw ("screen: 19 Sakura"));
		// The old entrance: the logo shows over the black (about 16 s in), then the screen opens.
		Assert.Contains ("下段バナー", AdManager.Instance.Shown);
		m.btn.BackBtn ();
		EngineHost.Run (16f);
		Assert.Equal (1f, m.telmerex_logo.tweenFactor);
		p.Do ("wait 1");
		Assert.True (p.Saw ("screen: 20 Old Entrance"));
		Assert.Empty (AdManager.Instance.Shown);
		Assert.True (m.ads_limiter);
		Assert.Equal (0, PlayerPrefs.GetInt ("ClearStage14"));
		p.Do ("press back", "press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage14"));
		Assert.True (p.Saw ("windows: joint"));
	}
}
