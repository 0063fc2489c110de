using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

// GameManager / GameEngine jobs as a scene joins them, played through the start's commands.
public class EngineTests
{
	[Fact]
	public void CloseUps_OpenAndCloseWithSounds_BackClosesSilently ()
	{
		// Stage00 is the start's test scene; the shared mechanics are driven from it through the
		// start's command strings.
		Play p = new Play ("Stage00");
		p.Do ("tap Sc00_Drawer");
		Assert.True (p.Saw ("close-up: Sc00_Drawer"));
		Assert.Contains ("play comm_drawer", p.Do ("tap Sc00_Drawer_Close") [0]);
		Assert.True (p.M.up_screen.sc00_drawer_open [0].activeSelf);
		// After UseTest, the back button swaps the drawer from its first open state to its second
		// instead of leaving the first showing.
		p.Do ("call UseTest");
		Assert.Contains ("sounds: play btn_close", p.Do ("press back"));
		Assert.False (p.M.up_screen.sc00_drawer_open [0].activeSelf);
		Assert.True (p.M.up_screen.sc00_drawer_open [1].activeSelf);
		p.Do ("press close");

		// The shower runs water and steam with its sound; arriving at the guest room turns it off.
		p.M.LocationMove ("7");
		// The shower's water and steam only start from its handle inside the close-up, not from
		// the shower tap alone.
		p.Do ("tap Sc07_Shower", "tap Sc07_Handle_Close_01");
		Assert.True (p.M.screen.sc07_water.activeSelf && p.M.screen.sc07_steam.activeSelf);
		Assert.Contains ("comm_shower", AudioController.Playing);
		// Moving left from the bathroom reaches screen 6; arriving there must turn off the water,
		// steam and shower sound.
		p.Do ("press close", "press left");
		Assert.True (p.Saw ("screen: 6 Guest Room"));
		Assert.False (p.M.screen.sc07_water.activeSelf);
		Assert.DoesNotContain ("comm_shower", AudioController.Playing);
	}

	[Fact]
	public void Moving_ArrowsAndMapFollowTheScreen ()
	{
		Play p = new Play ("Stage00");
		p.Do ("press right");
		Assert.True (p.Saw ("label: Top"));
		Assert.True (p.Saw ("buttons: left map hint menu"));
		p.Do ("press left", "press map");
		Assert.True (p.Saw ("map: open"));
		// The map disables the button of the place you are in, so place 0 is off before the move
		// and place 9 after it.
		Assert.False (p.M.ui.map.move_btns [0].GetComponent<Collider2D> ().enabled);
		p.Do ("press place 9");
		Assert.True (p.Saw ("screen: 12 Basement"));
		// The basement turns BGM down to 0.4; moving elsewhere (place 8) must put it back to 1.
		Assert.Equal (0.4f, AudioController.GetCategoryVolume ("BGM"));
		Assert.True (p.M.ui.map.move_btns [0].GetComponent<Collider2D> ().enabled);
		Assert.False (p.M.ui.map.move_btns [9].GetComponent<Collider2D> ().enabled);
		p.Do ("press map", "press close");
		Assert.False (p.M.ui.map.obj.activeSelf);
		// Closing the map from the close button must also clear now_up, or later back presses
		// would act on a stale close-up.
		Assert.Equal ("", p.M.up_screen.now_up);
		p.Do ("press map", "press place 8");
		Assert.Equal (1f, AudioController.GetCategoryVolume ("BGM"));
		// Every move stops the shower sound, even when it was not playing.
		Assert.Contains (p.Output, l => l.Contains ("stop comm_shower"));
	}

	[Fact]
	public void Text_TypesLinesPassesTagsAndEndsWithBack ()
	{
		TextEvent ev = ScriptableObject.CreateInstance<TextEvent> ();
		// A blank entry opens and closes the event, so the four typed lines are numbered 1 to 4.
		ev.parameters.Add (new TextParameter ());
		ev.parameters.Add (Line (TextParameter.Character.Jin, "a red door", "red", "[ff0000]"));
		ev.parameters.Add (Line (TextParameter.Character.Jin, "slow words", "slow", "[w0.5]"));
		ev.parameters.Add (Line (TextParameter.Character.Jin, "his name", "", "JinName"));
		ev.parameters.Add (Line (TextParameter.Character.Jin, "the [end", "", ""));
		ev.parameters.Add (new TextParameter ());
		Play p = new Play ("Stage13");
		Resources.Register ("Names", ev);
		p.M.TextShow ("Names", 0);
		EngineHost.RunUntilIdle ();
		// A colour tag wraps only its target word and is closed with [-].
		Assert.Equal ("a [ff0000]red[-] door", p.M.ui.text.text_labels.text);
		// The speaker shows as ？？？ until a line with the JinName tag reveals the name.
		Assert.Equal ("？？？", p.M.ui.chara.name_label.text);
		// A device whose locale writes 0,5 waits the same.
		CultureInfo culture = CultureInfo.CurrentCulture;
		// The [w0.5] wait must read as half a second whatever the culture; a comma-decimal culture
		// could read "0.5" as another number and change how far typing gets in 0.7 seconds.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		try {
			p.M.btn.TapBtn ();
			EngineHost.Run (0.7f);
		} finally {
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal ("sl", p.M.ui.text.text_labels.text);
		// A tap while a line is still typing completes it at once instead of moving on.
		p.M.btn.TapBtn ();
		Assert.Equal ("slow words", p.M.ui.text.text_labels.text);
		p.Do ("press tap");
		Assert.Equal ("？？？", p.M.ui.chara.name_label.text);
		p.Do ("press tap");
		Assert.Equal ("仁", p.M.ui.chara.name_label.text);
		// A bracket with no closing one is typed as it is.
		Assert.Equal ("the [end", p.M.ui.text.text_labels.text);
		Assert.True (p.Saw ("buttons: back"));
		p.Do ("press back");
		Assert.True (p.Saw ("screen: 14 Hall"));
	}

	static TextParameter Line (TextParameter.Character who, string text, string target, string code)
	{
		TextParameter line = new TextParameter { character = who, text = text };
		if (code != "") line.tags.Add (new TextParameter.Tag { target = target, tag_code = code });
		return line;
	}

	[Fact]
	public void Items_GotUsedSelectedAndLookedAt ()
	{
		Play p = new Play ("Stage00");
		p.M.ItemGet ("item_a", false);
		p.M.ItemGet ("item_b");
		// ItemGet with false adds the item silently, so only item_b's pickup sound is logged.
		Assert.Equal (new[] {"play item_get"}, AudioController.Log);
		p.Do ("press item 1");
		Assert.Equal (1, p.M.item.select_num);
		// Pressing the selected item again opens its close-up.
		p.Do ("press item 1");
		Assert.True (p.Saw ("close-up: item_b"));
		p.M.ItemUse ("item_b");
		p.Do ("press close");
		// With item_limiter set, pressing an item leaves none selected.
		p.M.btn.item_limiter = true;
		p.Do ("press item 0");
		Assert.Equal (-1, p.M.item.select_num);
		Assert.Equal (new[] {"item_a"}, p.M.item.item_state);
	}

	static GameServer Server ()
	{
		// Port 0 lets the system pick a free port; the probe is stopped so the game server can
		// bind it.
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();
		GameServer server = new GameServer (Path.Combine (AppContext.BaseDirectory, "www"), port);
		server.Start ();
		// The game reads its server address from this variable; it is cleared in finally so later
		// tests do not reach a stopped server.
		Environment.SetEnvironmentVariable ("GAME_SERVER_URL", server.Url);
		return server;
	}

	[Fact]
	public void HintsAndClear_GoThroughTheGameServer ()
	{
		GameServer server = Server ();
		try {
			Play p = new Play ("Stage00");
			Assert.Equal ("Something in this room can be taken.", p.M.ui.hint.hint_label.text);
			Assert.Equal ("Take the dummy item, then use it.", p.M.ui.hint.answer_label.text);
			Assert.Equal ("Use the item you took.", p.M.ui.hint.hint2_label.text);
			p.Do ("press hint");
			Assert.True (p.Saw ("windows: hint"));
			p.Do ("press hint");

			// Music is started first so that the clear's "stop music" shows in the sound log.
			AudioController.PlayMusic ("bgm");
			p.Do ("call StageClear");
			Assert.Contains (p.Output, l => l.StartsWith ("sounds:") && l.Contains ("stop music") && l.Contains ("play stage_clear"));
			Assert.Contains ("GET /phantom/api/clear.php?stage=0", server.Requests);
			Assert.Equal (1, PlayerPrefs.GetInt ("ClearStage0"));
			Assert.Equal ("STAGE 00 CLEAR", p.M.ui.clear.label.text);
			Assert.True (p.Saw ("windows: joint"));
			// Clearing stage 0 shows no ad.
			Assert.Empty (AdManager.Instance.Shown);
			Assert.Equal (0f, p.M.ui.tool.top.obj.GetComponent<UIWidget> ().alpha);
			Assert.Contains ("scene: Stage01", p.Do ("press next"));

			// A stage with no hint files on the server gets empty hints.
			Assert.Equal ("", new Play ("Stage05").M.ui.hint.hint_label.text);
			Assert.Contains ("GET /phantom/hint/05/hint01.txt", server.Requests);
		} finally {
			server.Stop ();
			Environment.SetEnvironmentVariable ("GAME_SERVER_URL", null);
		}
	}

	[Fact]
	public void AdsAndPause_FollowTheRules ()
	{
		Play p = new Play ("Stage05");
		Assert.True (p.Saw ("ads: 下段バナー"));
		// Interstitials are counted relative to this start value, since the count is kept across
		// tests.
		int shown = AdInterstitial.Instance.Shown;
		p.Do ("pause");
		Assert.True (AudioController.Paused);
		p.Do ("resume");
		Assert.False (AudioController.Paused);
		Assert.Equal (shown + 1, AdInterstitial.Instance.Shown);
		// With the menu open, a pause and resume shows no interstitial.
		p.M.ui.menu.MenuChange (true);
		p.Do ("pause", "resume");
		p.M.ui.menu.MenuChange (false);
		// Once remove_ads is owned, pause and resume show no interstitial.
		IAPExtention.SetItemFlugForTest ("remove_ads", true);
		p.Do ("pause", "resume");
		Assert.Equal (shown + 1, AdInterstitial.Instance.Shown);

		// The prologue shows no ads at all.
		Play prologue = new Play ("Prologue");
		Assert.Empty (AdManager.Instance.Shown);
	}
}
