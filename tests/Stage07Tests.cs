using UnityEngine;
using Xunit;

public class Stage07Tests
{
	static readonly string[] Coin1 = {"tap St07_Bottle", "press back", "press close", "tap St07_Openner", "press back", "press close", "tap St07_Pull_01"};
	static readonly string[] Coin2 = {"call InputAction02 0", "call InputAction02 0", "call InputAction02 1", "call InputAction02 3", "press back", "tap Sc02_Get_Coin"};

	[Fact]
	public void Stage07_PlaysFromStartToClear ()
	{
		Play p = new Play ("Stage07");
		p.Do ("press back");
		p.Do (Coin1);
		Assert.True (p.Saw ("items: item_coin_01"));
		p.Do ("press back", "press close");
		p.Do (Coin2);
		Assert.True (p.Saw ("close-up: Sc02_Clock"));
		Assert.True (p.Saw ("items: item_coin_03"));
		p.Do ("press back", "press close", "tap St07_SetCoin_01");
		Assert.True (p.Saw ("text: (Stage #11) "));
		Assert.True (((Manager07)p.M).st07_btn_input_03 [0].activeSelf);
		p.Do ("press back", "call InputClear03");
		Assert.True (p.Saw ("close-up: Sc01_Cabinet"));
		Assert.True (p.M.up_screen.sc01_drawer_open [5].GetComponent<Collider> ().enabled);
		p.Do ("press back", "press close", "call InputClear01");
		Assert.True (p.Saw ("close-up: Sc02_Cabinet"));
		p.Do ("press back", "press close", "tap St07_RoomKey", "press back", "press close", "tap St07_Door_01", "tap Up_DoorBase");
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
		p.Do ("press back", "tap St07_SetCoin_01");
		Assert.True (p.Saw ("text: (Stage #13) "));
		p.Do ("press back");
		p.Do (Coin2);
		Assert.True (p.Saw ("items: item_coin_02"));
		p.Do ("press back", "press close", "tap St07_SetCoin_01");
		Assert.True (p.Saw ("text: (Stage #15) "));
		p.Do ("press back");
		p.Do (Coin1);
		Assert.True (p.Saw ("items: item_coin_03"));
		p.Do ("press back", "press close", "tap St07_SetCoin_01");
		Assert.True (p.Saw ("text: (Stage #11) "));
	}
}
