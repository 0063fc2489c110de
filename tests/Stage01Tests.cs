/*
 * Plays Stage01 end to end through a Play session: it presses buttons and calls manager methods by
 * name, then checks the logged output lines and the Manager01 fields each step should change,
 * ending with the clear flag and the closing windows and ads.
 */
using UnityEngine;
using Xunit;

public class Stage01Tests
{
	[Fact]
	public void Stage01_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage01");
		Manager01 m = (Manager01)p.M;
		Assert.True (p.Saw ("items: item_suitcase_01, item_key_01"));
		p.Do ("press back");
		Assert.True (m.marker.gameObject.activeSelf);
		// Four marker taps walk the suitcase and key through selection and close-up until the key
		// is replaced by the letter and the marker hides.
		p.Do ("call TapMarker", "call TapMarker", "call TapMarker", "call TapMarker");
		Assert.True (p.Saw ("items: item_suitcase_01, item_key_01 (selected 0)"));
		Assert.True (p.Saw ("close-up: item_suitcase_01"));
		Assert.True (p.Saw ("items: item_suitcase_01, item_key_01 (selected 1)"));
		Assert.True (p.Saw ("items: item_suitcase_01, item_letter_01"));
		Assert.False (m.marker.gameObject.activeSelf);
		p.Do ("press back");
		Assert.Equal (1f, m.letter_text [0].tweenFactor);
		Assert.Equal (0f, m.letter_text [1].tweenFactor);
		// Four letter taps take the letter from its first page, fully tweened in at the start, to
		// its fifth page.
		p.Do ("call BtnLetterTap", "call BtnLetterTap", "call BtnLetterTap", "call BtnLetterTap");
		Assert.Equal (1f, m.letter_text [4].tweenFactor);
		p.Do ("call BtnLetterClose");
		Assert.True (p.Saw ("text: (Letter #1) "));
		p.Do ("press back", "press back", "press back");
		Assert.True (p.Saw ("screen: 17 Stage"));
		Assert.True (p.Saw ("screen: 18 Mansion"));
		Assert.True (p.Saw ("screen: 19 Sakura"));
		Assert.True (m.FireEffect.activeSelf && m.title_obj.activeSelf);
		Assert.True (m.btn_start.GetComponent<Collider2D> ().enabled);
		p.Do ("call BtnTitleStart");
		// Starting from the title sets the ClearStage1 preference to 1.
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage1"));
		Assert.True (p.Saw ("windows: joint"));
		Assert.True (p.Saw ("ads: rectangle"));
	}
}
