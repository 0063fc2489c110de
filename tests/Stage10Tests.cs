/*
 * Plays Stage10 around a theater dial whose answers open two pianos: a shared helper reaches the
 * first key, the main test sets the piano part, collects the score and the last key and reaches
 * the clear, and a second test enters the longer answer without setting that part.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage10Tests
{
	// Turns dial 1's parts (a turn checks nothing), then checks the code as its OK button does.
	static List<string> Dial (Play p, string check, params int[] parts)
	{
		// Each part index becomes one ToggleInput call, in order; the check step's output is
		// returned so callers can inspect the sounds it logged.
		p.Do (parts.Select (i => "call st10_input_01.ToggleInput " + i).ToArray ());
		return p.Do (check);
	}

	// In the theater (screen 9) drawer 1 stays shut before its key; part 01 sits in its slot: the first answer opens
	// piano 01, whose case holds the key; the back after the key rewinds the phantom and takes part 01 off.
	static Play ToKey ()
	{
		Play p = new Play ("Stage10");
		Manager10 m = (Manager10)p.M;
		p.Do ("press back", "press map", "press place 6", "press right", "tap Sc09_Cabinet");
		Assert.Contains ("no Sc09_Drawer_Close_01 to tap here", p.Player.Do ("tap Sc09_Drawer_Close_01"));
		Assert.False (m.up_screen.sc09_cabinet_open [0].activeSelf);
		p.Do ("tap Sc09_Drawer_Close_02", "tap St10_Book", "press back", "press close", "tap Sc09_Theater");
		// ToggleInput 100 is the dial's check, and the short answer 0, 0, 1, 3 opens piano 01 and
		// plays its sound.
		Assert.Contains ("play st10_piano_01", string.Join (", ", Dial (p, "call st10_input_01.ToggleInput 100", 0, 0, 1, 3)));
		Assert.True (m.st10_open_piano_01.activeSelf);
		p.Do ("press back", "tap St10_Piano_01_Close", "tap St10_Key_01", "press back");
		Assert.True (p.Saw ("text: (Stage #15) "));
		Assert.False (m.st10_open_piano_01.activeSelf);
		p.Do ("press back", "press close");
		return p;
	}

	[Fact]
	public void Stage10_PlaysFromStartToClear ()
	{
		Play p = ToKey ();
		Manager10 m = (Manager10)p.M;
		// Piano 02 has nothing to tap until the cabinet and drawer steps that follow.
		Assert.Contains ("no St10_Piano_02 to tap here", p.Player.Do ("tap St10_Piano_02"));
		p.Do ("tap Sc09_Cabinet", "tap St10_KeyHole", "press back", "tap Sc09_Drawer_Close_01", "tap St10_Eraser", "press back", "press close");
		p.Do ("tap St10_Natural_01", "press back", "press close", "tap St10_Piano_02", "press back", "press close", "tap Sc09_Theater", "tap St10_SetPiano", "press back");
		// With the part set in the theater, the longer answer 0, 0, 1, 1, 2, 2, 3, 3 opens piano
		// 02.
		Dial (p, "call st10_input_01.ToggleInput 100", 0, 0, 1, 1, 2, 2, 3, 3);
		Assert.True (m.st10_open_piano_02.activeSelf);
		p.Do ("press back", "tap St10_Piano_02_Close", "tap St10_Score_01", "press back", "tap Up_Score_01", "press back", "tap St10_ScoreRemove", "press back", "press close");
		// Taking the score off the piano leaves item_score_03 among the held items.
		Assert.Contains ("item_score_03", m.item.item_state);
		// Lock 02 in the cabinet takes 0, 0, 1, 3 and hides its input once solved.
		p.Do ("tap Sc09_Cabinet", "call st10_input_02.ToggleInput 0", "call st10_input_02.ToggleInput 0", "call st10_input_02.ToggleInput 1", "call st10_input_02.ToggleInput 3");
		Assert.False (m.st10_input_02_obj.activeSelf);
		p.Do ("press back", "tap Sc09_Drawer_Close_03", "tap St10_Natural_02", "press back", "tap Up_Natural_02");
		Assert.True (p.Saw ("close-up: item_key_04"));
		p.Do ("press back", "press close", "tap Sc09_Piano", "tap St10_KeyHole_02");
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back", "press back");
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage10"));
	}

	[Fact]
	public void Stage10_LadyRewindsWithoutPart02 ()
	{
		Play p = ToKey ();
		p.Do ("tap Sc09_Theater");
		// Here the check goes through InputCheck_01 directly; with the part not set, the right
		// answer only shows the Stage #19 text and piano 02 stays shut.
		Dial (p, "call InputCheck_01", 0, 0, 1, 1, 2, 2, 3, 3);
		Assert.True (p.Saw ("text: (Stage #19) "));
		Assert.False (((Manager10)p.M).st10_open_piano_02.activeSelf);
	}
}
