// The UI, data and ad components, each built on the engine stand-in as its scene holds it.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using static Parts;

/// <summary>
/// Empty component that gives the JsonCheck test a MonoBehaviour to start its coroutine on.
/// </summary>
public class CoroutineHost : MonoBehaviour
{
}

public class UITests
{
	public UITests ()
	{
		// xUnit creates a new instance for each test, so Begin from Parts runs before every test
		// in this class.
		Begin ();
	}

	static string Shown (params GameObject[] objs)
	{
		// Gives one digit per object, in argument order, from its own active flag: an active top
		// and a hidden bottom give "10".
		return string.Concat (objs.Select (o => o.activeSelf ? "1" : "0"));
	}


	static UI_Toolbar Toolbar ()
	{
		// Every object is placed at 0,0. Top and Bottom carry a sprite and a fade, Move and Action
		// only a sprite, and the buttons and text frame no components.
		Func<string, Type[], GameObject> ui = (name, types) => Obj (name, 0, 0, types);
		UI_Toolbar tool = ui ("Toolbar", new[] {typeof (UI_Toolbar)}).GetComponent<UI_Toolbar> ();
		Type[] bar = {typeof (UI2DSprite), typeof (UI_Fade)}, sprite = {typeof (UI2DSprite)}, none = {};
		tool.top = new UI_Toolbar.TopToolbar {obj = ui ("Top", bar), location_label = ui ("Label", new[] {typeof (UILabel)}).GetComponent<UILabel> ()};
		tool.bottom = new UI_Toolbar.BottomToolbar {obj = ui ("Bottom", bar), text_frame = ui ("TextFrame", none)};
		tool.move = new UI_Toolbar.BtnMove {obj = ui ("Move", sprite), btn_left = ui ("Left", none), btn_right = ui ("Right", none), btn_center = ui ("Center", none)};
		tool.action = new UI_Toolbar.BtnAction {obj = ui ("Action", sprite), btn_tap = ui ("Tap", none), btn_back = ui ("Back", none), btn_close = ui ("Close", none)};
		return tool;
	}

	static string Anchors (UI_Toolbar tool)
	{
		UI2DSprite top = tool.top.obj.GetComponent<UI2DSprite> (), bottom = tool.bottom.obj.GetComponent<UI2DSprite> ();
		// Order: top bar's top, top bar's bottom, bottom bar's top, bottom bar's bottom, separated
		// by spaces.
		return top.topAnchor.absolute + " " + top.bottomAnchor.absolute + " " + bottom.topAnchor.absolute + " " + bottom.bottomAnchor.absolute;
	}

	/// <summary>
	/// Rows are terminal, stage, remove_ads bought, and expected anchors. With tool_top 100 and
	/// tool_bottom 50, the Android row gives -100 and 50. ios_tablet at stage 3 keeps the seeded
	/// top anchors 11 22 and takes 70 from tool_bottom_ipad. Smartphone without ads keeps all four
	/// seeded values 11 22 33 44.
	/// </summary>
	[Theory]
	[InlineData (null, 3, false, "-100 -356 530 50")]
	[InlineData ("and_tablet", 3, false, "-100 -356 530 50")]
	[InlineData ("ios_tablet", -1, false, "0 -256 550 70")]
	[InlineData ("ios_tablet", 3, false, "11 22 550 70")]
	[InlineData ("smartphone", 3, true, "11 22 33 44")]
	public void Toolbar_InitSetsTheAnchorsPerTerminalAndAdsAndHidesTheBars (string terminal, int stage, bool no_ads, string anchors)
	{
		UI_Toolbar tool = Toolbar ();
		// Init is expected to carry this start alpha to the top sprite's alpha.
		tool.top.obj.GetComponent<UI_Fade> ().start_alpha = 0.5f;
		UI2DSprite top = tool.top.obj.GetComponent<UI2DSprite> (), bottom = tool.bottom.obj.GetComponent<UI2DSprite> ();
		top.topAnchor.absolute = 11;
		top.bottomAnchor.absolute = 22;
		bottom.topAnchor.absolute = 33;
		bottom.bottomAnchor.absolute = 44;
		// A null terminal leaves use_terminal unset, and the expected anchors match the and_tablet
		// row.
		if (terminal != null) PlayerPrefs.SetString ("use_terminal", terminal);
		// Each entry is "key value", split on the space and saved as an int.
		foreach (string key in new[] {"tool_top 100", "tool_bottom 50", "tool_bottom_ipad 70"}) PlayerPrefs.SetInt (key.Split (' ') [0], int.Parse (key.Split (' ') [1]));
		IAPExtention.SetItemFlugForTest ("remove_ads", no_ads);
		GameEngine.stage_num = stage;
		tool.Init ();
		Assert.Equal (anchors, Anchors (tool));
		// Init hides all five: both bars, both button groups and the text frame.
		Assert.Equal ("00000", Shown (tool.top.obj, tool.bottom.obj, tool.move.obj, tool.action.obj, tool.bottom.text_frame));
		Assert.Equal (0.5f, top.alpha);
		tool.RePosition ();
		// RePosition gives 0 -256 480 0 for every row, whatever the terminal or ads.
		Assert.Equal ("0 -256 480 0", Anchors (tool));
		IAPExtention.SetItemFlugForTest ("remove_ads", false);
	}

	[Fact]
	public void Toolbar_SwitchesItsButtonGroupsActionButtonsAndLabel ()
	{
		UI_Toolbar tool = Toolbar ();
		tool.ChangeBtnMode ("action");
		Assert.Equal ("01", Shown (tool.move.obj, tool.action.obj));
		tool.ChangeBtnMode ("move");
		tool.ChangeBtnMode ("other");
		// After "move", the unknown mode "other" still leaves only the move group shown.
		Assert.Equal ("10", Shown (tool.move.obj, tool.action.obj));
		// Each entry is a button name and the expected tap, back and close digits. "none" hides
		// all three.
		foreach (string button in new[] {"tap 100", "back 010", "close 001", "none 000"}) {
			tool.ChangeBtnAction (button.Split (' ') [0]);
			Assert.Equal (button.Split (' ') [1], Shown (tool.action.btn_tap, tool.action.btn_back, tool.action.btn_close));
		}
		tool.ChangeLocationLabel ("Hall");
		Assert.Equal ("Hall", tool.top.location_label.text);
	}

	[Fact]
	public void Toolbar_ChangeBtnMoveShowsTheArrowsOfEachScreenAndStage ()
	{
		UI_Toolbar tool = Toolbar ();
		// screen, stage: arrows shown (Left, Right, Center)
		foreach (string row in new[] {"0 1 LR", "0 4 -", "0 13 L", "1 1 L", "2 1 -", "3 7 -", "3 8 L", "4 7 -", "4 8 R", "6 4 -", "6 5 R",
			"7 1 L", "8 1 R", "9 1 L", "10 1 -", "11 1 R", "12 1 LR", "13 1 L", "14 1 -", "15 1 R", "16 1 -"}) {
			string[] cell = row.Split (' ');
			GameEngine.stage_num = int.Parse (cell [1]);
			tool.ChangeBtnMove (int.Parse (cell [0]));
			string shown = (tool.move.btn_left.activeSelf ? "L" : "") + (tool.move.btn_right.activeSelf ? "R" : "") + (tool.move.btn_center.activeSelf ? "C" : "");
			// The row is rebuilt from the arrows shown and compared whole, so a failure names its
			// screen and stage. For example, screen 0 at stage 1 shows left and right, and at
			// stage 4 shows none.
			Assert.Equal (row, cell [0] + " " + cell [1] + " " + (shown == "" ? "-" : shown));
		}
	}


	[Theory]
	[InlineData (typeof (UI_Menu), "")]
	[InlineData (typeof (UI_Joint), "Episode : ")]
	public void MenuAndJoint_LabelTheEpisodeAndShowTheIAPByTheBillingStandIn (Type type, string prefix)
	{
		// One test body serves both window types. UI_Joint puts "Episode : " before the number.
		Component window = Obj (type.Name, 0, 0, type).GetComponent (type);
		GameObject obj = Obj ("Window", 0, 0);
		UILabel st_num = Obj ("StNum", 0, 0, typeof (UILabel)).GetComponent<UILabel> ();
		GameObject[] iap = new[] {"before_rect", "after_rect", "iap_banner", "and_btns", "ios_btns"}.Select (n => Obj (n, 0, 0)).ToArray ();
		// Set takes alternating field names and values. Each IAP object goes in under its own
		// name.
		Set (window, new object[] {"obj", obj, "st_num", st_num}.Concat (iap.SelectMany (o => new object[] {o.name, o})).ToArray ());
		// Plain stages are written as two digits: 7 gives 07 and 112 gives 12. Stages 15 to 18
		// give EX-01 to EX-04.
		foreach (string row in new[] {"7 07", "112 12", "15 EX-01", "16 EX-02", "17 EX-03", "18 EX-04"}) {
			GameEngine.stage_num = int.Parse (row.Split (' ') [0]);
			Call (window, "Init");
			Assert.Equal (prefix + row.Split (' ') [1], st_num.text);
		}
		// With ads on: before_rect, iap_banner and and_btns are shown, and after_rect and ios_btns
		// are hidden.
		Assert.Equal ("10110", Shown (iap));
		IAPExtention.SetItemFlugForTest ("remove_ads", true);
		Call (window, "Init");
		IAPExtention.SetItemFlugForTest ("remove_ads", false);
		// Once remove_ads is bought, only after_rect is shown.
		Assert.Equal ("01000", Shown (iap));
		if (window is UI_Menu) {
			((UI_Menu)window).MenuChange (false);
			// MenuChange sets the window object's active flag to its argument.
			Assert.False (obj.activeSelf);
			((UI_Menu)window).MenuChange (true);
			Assert.True (obj.activeSelf);
		}
	}


	static UI_Trophy Trophies ()
	{
		UI_Trophy ui = Obj ("Trophy", 0, 0, typeof (UI_Trophy)).GetComponent<UI_Trophy> ();
		// Three slots, each with a black mark and a "?" title. Their parameters hold titles "Title
		// 0" to "Title 2".
		ui.trophy = Enumerable.Range (0, 3).Select (i => Obj ("Trophy_" + i, 0, 0)).ToArray ();
		foreach (GameObject t in ui.trophy) {
			Child (t, "Trophy_Mark", typeof (UISprite)).GetComponent<UISprite> ().color = Color.black;
			Child (t, "Trophy_Title", typeof (UILabel)).GetComponent<UILabel> ().text = "?";
		}
		ui.param = Enumerable.Range (0, 3).Select (i => new UI_Trophy.Parameter {title = "Title " + i}).ToArray ();
		EngineHost.Frame ();
		return ui;
	}

	static string Marked (UI_Trophy ui)
	{
		// A slot reads as its title, then "+" when its mark is white, then a space. Three
		// untouched slots give "? ? ? ".
		return string.Concat (ui.trophy.Select (t => t.transform.Find ("Trophy_Title").GetComponent<UILabel> ().text + (t.transform.Find ("Trophy_Mark").GetComponent<UISprite> ().color == Color.white ? "+" : "") + " "));
	}

	[Fact]
	public void Trophy_GetMarksAndSavesAndANewSceneLoadsIt ()
	{
		UI_Trophy ui = Trophies ();
		Assert.Equal ("? ? ? ", Marked (ui));
		ui.TrophyGet (1);
		Assert.Equal ("? Title 1+ ? ", Marked (ui));
		// TrophyGet(1) marks only slot 1 and saves "get" under Trophy_1.
		Assert.Equal ("get", PlayerPrefs.GetString ("Trophy_1"));
		EngineHost.Reset ();
		// A freshly built set after EngineHost.Reset must show slot 1 already marked, matching the
		// saved Trophy_1.
		Assert.Equal ("? Title 1+ ? ", Marked (Trophies ()));
	}


	[Fact]
	public void TextEvent_TextExportWritesTheLinesToTheDataFolder ()
	{
		string old = Application.dataPath;
		// A unique temporary folder becomes the data path. The finally block deletes it, restores
		// the old path and clears Resources.
		Application.dataPath = Path.Combine (Path.GetTempPath (), "parts-" + Guid.NewGuid ().ToString ("N"));
		try {
			Play.Text ("Stage", "Hello", "-", "Jin: Bye");
			Resources.Load<TextEvent> ("Stage").TextExport ();
			// The expected file puts each speaker on its own line before the text. The line given
			// without a speaker comes out under Satoru, and the file ends with the platform
			// newline.
			Assert.Equal ("Satoru:\nHello\n\n\n\n\n\nJin:\nBye\n\n" + Environment.NewLine, File.ReadAllText (Path.Combine (Application.dataPath, "Stage.txt")));
		} finally {
			Directory.Delete (Application.dataPath, true);
			Application.dataPath = old;
			Resources.Clear ();
		}
	}

	[Fact]
	public void JsonCheck_SplitsTheAdListAndKeepsItOnAnEmptyOrFailedAnswer ()
	{
		string root = Path.Combine (Path.GetTempPath (), "parts-" + Guid.NewGuid ().ToString ("N"));
		string file = Path.Combine (root, "phantom", "json", "jsoncheck.php");
		Directory.CreateDirectory (Path.GetDirectoryName (file));
		// Binding port 0 lets the system choose a free port. The listener is stopped at once so
		// GameServer can bind that port.
		TcpListener free = new TcpListener (IPAddress.Loopback, 0);
		free.Start ();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop ();
		GameServer server = new GameServer (root, port);
		server.Start ();
		string old = Environment.GetEnvironmentVariable ("GAME_SERVER_URL");
		Environment.SetEnvironmentVariable ("GAME_SERVER_URL", server.Url);
		try {
			CoroutineHost runner = Obj ("CoroutineHost", 0, 0, typeof (CoroutineHost)).GetComponent<CoroutineHost> ();
			// Writes the body as the server's answer, or deletes the file for null. It then runs
			// the request coroutine until idle and returns JsonCheck.IsError.
			Func<string, bool> fetch = body => {
				if (body == null) File.Delete (file);
				else File.WriteAllText (file, body);
				runner.StartCoroutine (JsonCheck.IRequestWWW ());
				EngineHost.RunUntilIdle ();
				return JsonCheck.IsError;
			};
			// Empty items between commas are dropped: "ad_a,,ad_b," gives two entries.
			Assert.False (fetch ("ad_a,,ad_b,"));
			Assert.Equal (new[] {"ad_a", "ad_b"}, JsonCheck.Data);
			// An empty answer and a missing file both count as errors and leave Data as it was.
			Assert.True (fetch (""));
			Assert.True (fetch (null));
			Assert.Equal (new[] {"ad_a", "ad_b"}, JsonCheck.Data);
			Assert.Equal ("GET /phantom/json/jsoncheck.php?version=103&os=android", server.Requests [0]);
			// With the variable cleared, even a valid "ad_c" answer ends in an error and Data
			// keeps the earlier list.
			Environment.SetEnvironmentVariable ("GAME_SERVER_URL", null);
			Assert.True (fetch ("ad_c"));
			Assert.Equal (new[] {"ad_a", "ad_b"}, JsonCheck.Data);
		} finally {
			Environment.SetEnvironmentVariable ("GAME_SERVER_URL", old);
			server.Stop ();
			Directory.Delete (root, true);
		}
	}

	// The package's panel over a 2×1 banner whose centre is at (1, 2): screen pixels 540..740 × 1110..1210.
	static NGUIActPackage ActPackage (out GameObject frame)
	{
		// The object starts inactive so frame and sprite are set before it wakes. Activating it
		// afterwards runs its start-up with both fields in place.
		GameObject obj = new GameObject ("ActPackage");
		obj.SetActive (false);
		NGUIActPackage act = obj.AddComponent<NGUIActPackage> ();
		frame = Obj ("Frame", 0, 0);
		GameObject banner = Obj ("Banner", 1, 2, typeof (UI2DSprite), typeof (BoxCollider2D));
		banner.GetComponent<BoxCollider2D> ().size = new Vector2 (2, 1);
		Set (act, "frame", frame, "sprite", banner.GetComponent<UI2DSprite> ());
		obj.SetActive (true);
		return act;
	}

	[Fact]
	public void ActPackage_LoadsThePageInTheBannersBoundsThenShowsAndCloses ()
	{
		// The id saved under this key becomes the unique_id query value, uid-7 here.
		PlayerPrefs.SetString ("クッキー", "uid-7");
		GameObject frame;
		NGUIActPackage act = ActPackage (out frame);
		WebViewObject web = act.GetComponent<WebViewObject> ();
		Assert.True (act.EnableDisplay ());
		// Read as left, top, right, bottom. 540 and 1110 are the banner's left and lower edges,
		// and 710 and 340 are the gaps to the top and right edges of a 1080×1920 screen.
		Assert.Equal (new[] {540, 710, 340, 1110}, web.Margins);
		Assert.Equal ("https://game-studio.example/api/escape/actpackage.php?fid=10227&os=android&version=103&unique_id=uid-7", web.Url);
		// The frame stays hidden until Display is called.
		Assert.False (frame.activeSelf);
		act.Display ();
		Assert.True (frame.activeSelf && web.Visible);
		act.Close ();
		Assert.False (frame.activeSelf || web.Visible);
	}

	[Fact]
	public void ActPackage_IsNotShownWithAdsOffThePackageInstalledOrTheRateFailing ()
	{
		// Each reason starts from a fresh Begin, so only that one condition refuses the package.
		foreach (string why in new[] {"ads off", "installed", "rate"}) {
			Begin ();
			AdUtility.IsAd = why != "ads off";
			PlayerPrefs.SetString ("actadpackage", "com.example.app");
			if (why == "installed") InstallCheckPlugin.Installed.Add ("com.example.app");
			// A saved actadrate of 1 is enough to make the rate check fail here.
			if (why == "rate") PlayerPrefs.SetInt ("actadrate", 1);
			try {
				GameObject frame;
				NGUIActPackage act = ActPackage (out frame);
				Assert.False (act.EnableDisplay ());
				// A refused package loads no page and disables the banner's collider. Display then
				// leaves the frame hidden.
				Assert.Empty (act.GetComponent<WebViewObject> ().Url);
				Assert.False (GameObject.Find ("Banner").GetComponent<Collider2D> ().enabled);
				act.Display ();
				Assert.False (frame.activeSelf);
			} finally {
				// The static ad and install flags are restored even when an assertion fails.
				AdUtility.IsAd = true;
				InstallCheckPlugin.Installed.Clear ();
			}
		}
	}

	[Fact]
	public void SelectManager_SetBtnSelectFillsTheLabelListsFromEachButtonsChildren ()
	{
		GameObject obj = new GameObject ("Manager");
		// The object stays inactive, so SetBtnSelect runs only through the explicit Call.
		obj.SetActive (false);
		SelectManager select = obj.AddComponent<SelectManager> ();
		select.btn_select = Enumerable.Range (1, 14).Select (i => Obj ("BtnSelect_" + i.ToString ("00"), 0, 0)).ToArray ();
		foreach (GameObject btn in select.btn_select) {
			foreach (string child in new[] {"NumLabel", "TitleLabel", "SubTitleLabel_01", "BtnExtra_01", "Frame"}) Child (btn, child);
			// Each BtnExtra_01 holds its own NumLabel, so text_num must take the button's direct
			// child and not this nested one.
			Child (btn.transform.Find ("BtnExtra_01").gameObject, "NumLabel");
		}
		Call (select, "SetBtnSelect");
		Assert.Equal (select.btn_select.Select (b => b.transform.Find ("NumLabel").gameObject), select.text_num);
		foreach (var list in new[] {select.text_title, select.text_subtitle, select.btn_extra}) {
			// The title, subtitle and extra lists each hold one child per button, in button order.
			Assert.Equal (select.btn_select, list.Select (o => o.transform.parent.gameObject));
		}
	}
}
