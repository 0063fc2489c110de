/*
 * Plays Stage07 through its two coins, two dial locks, the coin slot and a ten-key lock to the
 * clear; a second test checks the coin slot's text with no coin, with the clock coin alone and
 * with both coins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class Stage07Tests
{
	// The bottle looked at in its slot, its string pulled with the opener.
	static string[] Coin1 (int slot) => new[] {"tap St07_Bottle", "press back", "press close", "tap St07_Openner", "press back", "press close", "press item " + slot, "press item " + slot, "tap St07_Pull_01"};

	/// <summary>
	/// Opens the clock, enters 0, 0, 1, 3 on lock 02 and takes the coin; the item then shows as
	/// item_coin_03 if the bottle coin is already held and as item_coin_02 if it is not.
	/// </summary>
	static readonly string[] Coin2 = new[] {"tap Sc02_Clock"}.Concat (new[] {0, 0, 1, 3}.Select (i => "call st07_input_02.ToggleInput " + i)).Concat (new[] {"press back", "tap Sc02_Get_Coin"}).ToArray ();

	[Fact]
	public void Stage07_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage07");
		Manager07 m = (Manager07)p.M;
		p.Do ("press back");
		p.Do (Coin1 (0));
		Assert.True (p.Saw ("items: item_coin_01"));
		Assert.False (m.st07_get_coin.activeSelf);
		p.Do ("press back", "press close");
		p.Do (Coin2);
		Assert.True (p.Saw ("items: item_coin_03"));
		// The stairs cabinet's drawer stays shut before lock 01's code.
		p.Do ("press back", "press close", "press map", "press place 1", "tap Sc02_Cabinet");
		Assert.Contains ("no Sc02_Drawer_Close_03 to tap here", p.Player.Do ("tap Sc02_Drawer_Close_03"));
		// The same 0, 0, 1, 3 sequence on lock 01 opens the stairs cabinet's drawer, which the
		// appended tap then opens.
		p.Do (new[] {0, 0, 1, 3}.Select (i => "call st07_input_01_obj.ToggleInput " + i).Concat (new[] {"tap Sc02_Drawer_Close_03"}).ToArray ());
		Assert.True (p.M.up_screen.sc02_drawer_open [4].activeSelf);
		p.Do ("press close", "press map", "press place 0", "press right", "tap Sc01_Cabinet");
		Assert.False (m.st07_btn_input_03 [0].activeSelf);
		p.Do ("tap St07_SetCoin_01");
		Assert.True (p.Saw ("text: (Stage #11) "));
		Assert.True (m.st07_btn_input_03 [0].activeSelf);
		p.Do ("press back");
		// Each character of 2580 becomes one TenkeyInput call, so the lock receives the digits 2,
		// 5, 8 and 0 in that order.
		p.Do ("2580".Select (d => "call st07_input_03_obj.TenkeyInput " + d).ToArray ());
		// After the code the drawer's collider is enabled, which lets the following tap open it.
		Assert.True (p.M.up_screen.sc01_drawer_open [5].GetComponent<Collider> ().enabled);
		p.Do ("tap Sc01_Drawer_Close_03", "tap St07_RoomKey", "press back", "press close", "tap St07_Door_01", "tap Up_DoorBase");
		Assert.True (p.Saw ("text: (Clear #1) "));
		p.Do ("press back");
		Assert.True (p.Saw ("text: (Clear #5) "));
		p.Do ("press back");
		Assert.True (p.Saw ("windows: joint"));
		Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage7"));
	}

	[Fact]
	public void Stage07_ClockCoinFirstAndTheSlotWithNoneOrOne ()
	{
		Play p = new Play ("Stage07");
		// The slot is tapped with no coin held, which gives the Stage #13 text.
		p.Do ("press back", "press right", "tap Sc01_Cabinet", "tap St07_SetCoin_01");
		Assert.True (p.Saw ("text: (Stage #13) "));
		p.Do ("press back", "press close");
		p.Do (Coin2);
		Assert.True (p.Saw ("items: item_coin_02"));
		p.Do ("press back", "press close", "tap Sc01_Cabinet", "tap St07_SetCoin_01");
		Assert.True (p.Saw ("text: (Stage #15) "));
		p.Do ("press back", "press close");
		p.Do (Coin1 (1));
		Assert.True (p.Saw ("items: item_coin_03"));
		p.Do ("press back", "press close", "tap Sc01_Cabinet", "tap St07_SetCoin_01");
		Assert.True (p.Saw ("text: (Stage #11) "));
	}
}
