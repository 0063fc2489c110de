using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class Stage10Tests
{
	// Turns the dial's parts; each wrong code on the way shows the failure text, which back closes.
	static List<string> Dial (Play p, params int[] parts)
	{
		for (int i = 0; i < parts.Length - 1; i++) p.Do ("call st10_input_01.ToggleInput " + parts [i], "press back");
		return p.Do ("call st10_input_01.ToggleInput " + parts [parts.Length - 1]);
	}

	// Piano part 01 set and the dial's first answer: the phantom plays and piano 01 opens.
	static Play FirstAnswer ()
	{
		Play p = new Play ("Stage10");
		p.Do ("press back", "call GetPiano01", "press back", "press close", "call St10_SetPiano", "press back");
		Assert.Contains ("play st10_piano_01", string.Join (", ", Dial (p, 0, 0, 1, 3)));
		Assert.True (((Manager10)p.M).st10_open_piano_01.activeSelf);
		p.Do ("press back", "press close");
		return p;
	}

	[Fact]
	public void Stage10_PlaysFromStartToClear ()
	{
		Play p = FirstAnswer ();
		Manager10 m = (Manager10)p.M;
		p.Do ("call GetBook", "press back", "press close", "tap St10_Eraser", "press back", "press close");
		Assert.Contains ("no St10_Piano_02 to tap here", p.Player.Do ("tap St10_Piano_02"));
		p.Do ("tap St10_Natural_01", "press back", "press close", "tap St10_Natural_02", "press back", "press close", "call UseNatural01");
		Assert.True (p.Saw ("close-up: item_key_04"));
		p.Do ("press back", "press close", "tap St10_Key_01", "press back");
		Assert.True (p.Saw ("text: (Stage #15) "));
		Assert.False (m.st10_open_piano_01.activeSelf);
		p.Do ("press back", "press close", "tap St10_Piano_02", "press back", "press close", "call St10_SetPiano", "press back");
		Dial (p, 0, 0, 1, 1, 2, 2, 3, 3);
		Assert.True (m.st10_open_piano_02.activeSelf);
		p.Do ("press back", "press close", "tap St10_Score_01", "press back", "press close", "call OpenScore", "press back", "press close", "call UseEraser 0");
		Assert.Contains ("item_score_03", m.item.item_state);
		p.Do ("press back", "call InputAction_03 0", "call InputAction_03 0", "call InputAction_03 1", "call InputAction_03 3");
		Assert.True (m.up_screen.sc09_cabinet_open [5].GetComponent<Collider> ().enabled);
		p.Do ("press back", "press close", "call UseKey", "press back", "call UseKey02");
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back", "press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage10"));
	}

	[Fact]
	public void Stage10_LadyRewindsWithoutPart02 ()
	{
		Play p = FirstAnswer ();
		Dial (p, 0, 0, 1, 1, 2, 2, 3, 3);
		Assert.True (p.Saw ("text: (Stage #19) "));
		Assert.False (((Manager10)p.M).st10_open_piano_02.activeSelf);
	}
}
