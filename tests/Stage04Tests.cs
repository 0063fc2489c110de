/*
 * Plays Stage04 end to end, checking that the lights-off and lights-on texts take the black fade
 * to full and back to zero, and that the entrance gives no text until place 8 has been visited.
 */
using UnityEngine;
using Xunit;

public class Stage04Tests
{
	[Fact]
	public void Stage04_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage04");
		Manager04 m = (Manager04)p.M;
		UIWidget dark = m.black_fade.GetComponent<UIWidget> ();
		// The text appears on the press, and the fade is already at full right after it.
		Assert.Contains ("text: (LightOff #1) ", p.Do ("press back"));
		Assert.Equal (1f, dark.alpha);
		Assert.Contains ("text: (LightOn #1) ", p.Do ("press back"));
		Assert.Equal (0f, dark.alpha);
		p.Do ("press back", "press map", "press place 3", "press map");
		// The entrance before the guest room: nothing happens.
		var entrance = p.Do ("press place 0");
		Assert.Contains ("screen: 0 1F Entrance", entrance);
		Assert.DoesNotContain (entrance, l => l.StartsWith ("text:"));
		p.Do ("press map");
		Assert.Contains ("text: (Stage #1) ", p.Do ("press place 8"));
		p.Do ("press back", "press map");
		Assert.Contains ("text: (Stage #3) ", p.Do ("press place 0"));
		Assert.Contains ("screen: 3 Dining", p.Do ("press back"));
		// The dining screen's sprite is checked by name to show that it has switched to its second
		// state.
		Assert.Equal ("Screen_03_2", m.screen_03.GetComponent<SpriteRenderer> ().sprite.name);
		Assert.Contains ("close-up: St04_Knife", p.Do ("press back"));
		p.Do ("press back", "press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage4"));
		Assert.True (p.Saw ("windows: joint"));
	}
}
