/*
 * Runs one puzzle stage on top of GameManager. It fades the scene in, shows the intro text, then
 * routes each tapped 3D object by name in Gimmic to a handler: item pickups, item combining and
 * use, or lock openings. Button presses go to St09_Input_01 and St09_Input_03 after a short press
 * flash, and the InputClear/Keyboard methods play timed opening sequences under EventMode. The
 * ending is a chain of calls: opening the last drawer sets event_flg to 1, the next back press
 * runs ClearEvent, and that sets clear_flg so a later back press starts StageClear.
 */
using UnityEngine;
using System.Collections;

public class Manager09 : GameManager
{
	public UI_Fade black_fade;
	/// <summary>
	/// Ending progress: 0 before the last drawer, 1 once OpenDrawer03 has shown the clear text, and
	/// 2 once ClearEvent has started; moving to 2 stops later back presses from starting ClearEvent
	/// again.
	/// </summary>
	int event_flg;
	public GameObject[] st09_compo_open;
	public GameObject st09_soap;
	public GameObject st09_sponge;
	public GameObject[] st09_cable;
	public GameObject st09_key;
	public GameObject st09_paper;
	public GameObject st09_dirt;
	public GameObject st09_paper_text;
	public GameObject st09_keyhole;
	public GameObject[] st09_suitcase_open;
	public GameObject[] st09_set_cable;
	public GameObject st09_compo_screen;
	public GameObject st09_use_key;
	/// <summary>
	/// Set to 1 only by KeyboardClear; after that, tapping the page selector shows the paper text
	/// directly instead of reopening the keyboard.
	/// </summary>
	int clear_keybord;
	public St09_Input_01 st09_input_01;
	public GameObject[] st09_btn_input_01;
	public GameObject st09_input_01_obj;
	public GameObject st09_input_02_obj;
	public St09_Input_03 st09_input_03;
	public GameObject[] st09_btn_input_03;
	public GameObject st09_input_03_obj;
	public GameObject st09_input_04_obj;
	public GameObject st09_keyboard;

	protected override IEnumerator Start ()
	{
		black_fade.Init ();
		yield return StartCoroutine (base.Start ());
		// The intro text waits for both the screen fade and the toolbar fade to finish.
		yield return StartCoroutine (ui.fade.FadeOut (2f, 1));
		yield return StartCoroutine (ToolbarFade ("in", 0.01f));
		Intro_Event ();
	}

	/// <summary>
	/// No per-frame logic for this stage.
	/// </summary>
	protected override void StageUpdate ()
	{}

	protected override void Gimmic (Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic (obj3d, obj2d);

		string Obj3dName = string.Empty,
			Obj2dName = string.Empty;

		if (obj3d != null) {
			Obj3dName = obj3d.name;
			// Names must match scene object names exactly; an unmatched name does nothing beyond
			// the base handling.
			switch (Obj3dName) {
			case "St09_Up_Dummy":
				TextShow ("Stage", 18);
				break;
			case "St09_Input_03":
				TextClose ();
				break;
				//Compo
			case "St09_Compo_Open":
				St09_Compo_Open (false);
				break;
			case "St09_Compo_Close":
				St09_Compo_Open (true);
				break;
				//Item
			case "St09_Soap":
				GetSoap ();
				break;
			case "St09_Sponge":
				GetSponge ();
				break;
			case "St09_Cable":
				GetCable ();
				break;
			case "St09_Key":
				GetKey ();
				break;
			case "St09_Paper":
				GetPaper ();
				break;
				//Use
			case "Up_Soap_01":
				// Combining works from either close-up, but only when the other item is held, so
				// the order of picking them up does not matter.
				if (item.item_state.Contains ("item_sponge_01")) {
					GetBubbleSponge ();
				}
				break;
			case "Up_Sponge_01":
				if (item.item_state.Contains ("item_soap_01")) {
					GetBubbleSponge ();
				}
				break;
			case "St09_Dirt":
				UseSponge ();
				break;
			case "St09_Set_Cable":
				UseCable ();
				break;
			case "St09_Use_Key":
				UseKey ();
				break;
			case "St09_PageSelect":
				// The keyboard is shown only until it has been solved once.
				if (clear_keybord == 1) {
					UpscreenShow ("St09_PaperRead");
					TextShow ("Stage", 16);
				} else {
					ShowKeyBoard ();
				}
				break;
			case "Sc06_Drawer_Close_03":
				StartCoroutine (OpenDrawer03 ());
				break;
			}
		}
		if (obj2d != null) {
			Obj2dName = obj2d.name;
		}
	}

	public override void TapBtnAction ()
	{
		base.TapBtnAction ();

		//台詞シェイク
		if (ui.text.text_gimmic == "Shake") {
			ui.tool.action.obj.SetActive (false);
			ui.tool.bottom.text_frame.GetComponent<ShakeScreen> ().ShakeStart ();
		} else if (ui.text.text_gimmic == "SoundDoor"){
			AudioController.Play ("st09_door");
		} else if (ui.text.text_gimmic == "ShowLetter") {
			UpscreenChange ("Sc00_Letter");
		} else if (ui.text.text_gimmic == "CloseLetter") {
			UpscreenChange ("TextUp");
		}
	}

	public override void BackBtnAction ()
	{
		base.BackBtnAction ();
		// clear_flg is tested before ClearEvent can start in this same call, and ClearEvent sets
		// it only after its fade. StageClear therefore starts on a later back press.
		if (clear_flg) {
			StartCoroutine (StageClear ());
		}
		// Runs once, on the first back press after the intro: it enables the map button and leaves
		// event mode.
		if (!intro_flg) {
			ui.map.btn_map.SetActive (true);
			EventMode (false);
			intro_flg = true;
		}
		if (event_flg == 1) {
			event_flg = 2;
			StartCoroutine (ClearEvent ());
		}
		// Leaving while the compo pair shows element 0 switches it back without the sound.
		if (st09_compo_open [0].activeSelf) {
			St09_Compo_Open (false, false);
		}
	}

	public override void LocationEvent (int screen_num)
	{
		base.LocationEvent (screen_num);
	}

	public void GetSoap ()
	{
		st09_soap.SetActive (false);
		ItemGet ("item_soap_01");
		UpscreenClose ();
		UpscreenShow ("item_soap_01", "item");
		TextShow ("Item", 0);
	}

	public void GetSponge ()
	{
		st09_sponge.SetActive (false);
		ItemGet ("item_sponge_01");
		UpscreenClose ();
		UpscreenShow ("item_sponge_01", "item");
		TextShow ("Item", 2);
	}

	/// <summary>
	/// Uses up both the soap and the plain sponge and replaces them with item_sponge_02.
	/// </summary>
	public void GetBubbleSponge ()
	{
		ItemUse ("item_soap_01");
		ItemUse ("item_sponge_01");
		ItemGet ("item_sponge_02");
		UpscreenClose ();
		UpscreenShow ("item_sponge_02", "item");
		TextShow ("Item", 4);
	}

	public void GetCable ()
	{
		// The cable has two scene objects, and both are hidden on pickup.
		st09_cable [0].SetActive (false);
		st09_cable [1].SetActive (false);
		ItemGet ("item_cable_01");
		UpscreenClose ();
		UpscreenShow ("item_cable_01", "item");
		TextShow ("Item", 6);
	}

	public void GetKey ()
	{
		st09_key.SetActive (false);
		ItemGet ("item_key_03");
		UpscreenClose ();
		UpscreenShow ("item_key_03", "item");
		TextShow ("Item", 8);
	}


	public void GetPaper ()
	{
		st09_paper.SetActive (false);
		ItemGet ("item_paper_01");
		UpscreenClose ();
		UpscreenShow ("item_paper_01", "item");
		TextShow ("Item", 10);
	}

	public void UseSponge (){
		// Only the soapy sponge cleans the dirt; the plain sponge gives Stage text 6 instead.
		if (item.item_state.Contains ("item_sponge_02")) {
			ItemUse ("item_sponge_02");
			StartCoroutine (CleanDirt ());
		} else {
			TextShow ("Stage", 6);
		}
	}

	public void UseCable (){
		if (item.item_state.Contains ("item_cable_01")) {
			ItemUse ("item_cable_01");
			AudioController.Play ("st09_cable");
			st09_set_cable [0].SetActive (false);
			// The collider is turned off so the cable can't be set twice, and the sprite is turned
			// on to show it in place. The dial puzzle object becomes active at this point.
			st09_set_cable [1].GetComponent<Collider> ().enabled = false;
			st09_set_cable [1].GetComponent<SpriteRenderer> ().enabled = true;
			st09_input_03_obj.SetActive (true);
			TextShow ("Stage", 10);
		} else {
			TextShow ("Stage", 8);
		}
	}

	public void UseKey ()
	{
		if (item.item_state.Contains ("item_key_03")) {
			ItemUse ("item_key_03");
			StartCoroutine (OpenLockDrawer01());
		} else {
			TextShow ("Stage", 12);
		}
	}

	public void InputAction_01 (int num)
	{
		StartCoroutine (BtnPush01 (num));
	}

	public void InputClear_01 ()
	{
		StartCoroutine (OpenLockShelf01 ());
	}

	public void InputFaild_01 ()
	{
		TextShow ("Stage", 2);
		AudioController.Play ("input_faild");
	}

	/// <summary>
	/// While num's button flashes for 0.1 s, every keypad collider is disabled so presses can't
	/// overlap. The digit is passed to TenkeyInput only after the flash.
	/// </summary>
	IEnumerator BtnPush01 (int num)
	{
		AudioController.Play ("input_key_01");
		for (int i = 0; i < st09_btn_input_01.Length; i++) {
			st09_btn_input_01 [i].GetComponent<Collider> ().enabled = false;
		}
		st09_btn_input_01 [num].GetComponent<SpriteRenderer> ().enabled = true;
		yield return new WaitForSeconds (0.1f);
		st09_btn_input_01 [num].GetComponent<SpriteRenderer> ().enabled = false;
		for (int i = 0; i < st09_btn_input_01.Length; i++) {
			st09_btn_input_01 [i].GetComponent<Collider> ().enabled = true;
		}
		st09_input_01.TenkeyInput (num);
	}


	public void InputClear_02 ()
	{
		StartCoroutine (OpenLockSuitCase ());
	}

	public void InputAction_03 (int num)
	{
		StartCoroutine (BtnPush03 (num));
	}

	public void InputClear_03 ()
	{
		StartCoroutine (OpenLockCompo ());
	}

	/// <summary>
	/// Same flash-and-block pattern as BtnPush01, but here the sound plays after the flash, just
	/// before the dial advances.
	/// </summary>
	IEnumerator BtnPush03 (int num)
	{
		for (int i = 0; i < st09_btn_input_03.Length; i++) {
			st09_btn_input_03 [i].GetComponent<Collider> ().enabled = false;
		}
		st09_btn_input_03 [num].GetComponent<SpriteRenderer> ().enabled = true;
		yield return new WaitForSeconds (0.1f);
		st09_btn_input_03 [num].GetComponent<SpriteRenderer> ().enabled = false;
		for (int i = 0; i < st09_btn_input_03.Length; i++) {
			st09_btn_input_03 [i].GetComponent<Collider> ().enabled = true;
		}
		AudioController.Play ("st09_input");
		st09_input_03.ToggleInput (num);
	}

	public void InputClear_04 ()
	{
		StartCoroutine (OpenLockDrawer03 ());
	}

	public void KeyboardClear ()
	{
		AudioController.Play ("input_clear");
		// The paper text object is enabled only on success; KeyboardFaild disables it. The paper
		// close-up then shows either the revealed or the blank text.
		st09_paper_text.SetActive (true);
		st09_keyboard.SetActive (false);
		clear_keybord = 1;
		EventMode (false);
		UpscreenShow ("St09_PaperRead", "item");
		TextShow ("Stage", 16);
	}

	public void KeyboardFaild ()
	{
		AudioController.Play ("input_faild");
		st09_paper_text.SetActive (false);
		st09_keyboard.SetActive (false);
		EventMode (false);
		UpscreenShow ("St09_PaperRead");
		TextShow ("Stage", 14);
	}

	public void ShakeEnd ()
	{
		ui.tool.action.obj.SetActive (true);
	}

	public void HallEvent ()
	{
		ui.map.MapToggle(false);
		UpscreenShow ("TextUp");
		TextShow ("Stage", 28);
	}

	//コンポオープン
	public void St09_Compo_Open (bool open, bool sound = true)
	{
		if (sound) {
			AudioController.Play ("st09_setcd");
		}
		st09_compo_open [0].SetActive (open);
		st09_compo_open [1].SetActive (!open);
	}

	public void ShowKeyBoard ()
	{
		// Both toolbars and the close-up are hidden so the keyboard has the screen to itself.
		ui.tool.top.obj.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);
		UpscreenClose ();
		st09_keyboard.SetActive (true);
	}

	IEnumerator OpenLockShelf01 ()
	{
		// EventMode blocks input during the one-second pause after the clear sound.
		EventMode (true);
		AudioController.Play ("input_clear");
		yield return new WaitForSeconds (1f);
		UpscreenClose ();
		UpscreenShow ("Sc07_Shelf_01", "upscreen");
		EventMode (false);
		TextShow ("Stage", 0);
		// The keypad collider is disabled so it can't be reopened, and the shelf's collider in
		// up_screen is enabled so it can be tapped.
		st09_input_01_obj.GetComponent<Collider> ().enabled = false;
		up_screen.sc07_shelf_01_open [1].GetComponent<Collider> ().enabled = true;
	}

	IEnumerator CleanDirt ()
	{
		EventMode (true);
		AudioController.Play ("st09_clean");
		st09_dirt.GetComponent<Collider>().enabled = false;
		// The dirt collider is disabled before the alpha tween so it can't be cleaned twice; the 2
		// s wait lets the fade play out.
		st09_dirt.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds (2f);
		EventMode (false);
		TextShow ("Stage", 4);
	}

	IEnumerator OpenLockSuitCase ()
	{
		st09_input_02_obj.SetActive (false);
		// Element 1 is activated before the pause and element 0 after the close-up switches,
		// together with the opening sound.
		st09_suitcase_open [1].SetActive (true);
		EventMode (true);
		AudioController.Play ("input_clear");
		yield return new WaitForSeconds (1f);
		UpscreenClose ();
		UpscreenShow ("St09_Suitcase", "upscreen");
		st09_suitcase_open [0].SetActive (true);
		AudioController.Play ("st09_case_open");
		EventMode (false);
		TextShow ("Stage", 0);
	}

	IEnumerator OpenLockCompo ()
	{
		st09_compo_screen.SetActive (true);
		EventMode (true);
		AudioController.Play ("input_clear");
		yield return new WaitForSeconds (1f);
		UpscreenClose ();
		UpscreenShow ("Sc06_Compo", "upscreen");
		EventMode (false);
		TextShow ("Stage", 0);
		// The dial object is hidden, the compo collider is enabled, and St09_Compo_Open(true)
		// shows the opened state with its sound.
		st09_input_03_obj.SetActive (false);
		st09_compo_open [1].GetComponent<Collider> ().enabled = true;
		St09_Compo_Open (true);
	}

	IEnumerator OpenLockDrawer01 ()
	{
		EventMode (true);
		// Two one-second steps: the key sprite appears with the key sound, then the keyhole is
		// hidden and cabinet element 1 becomes tappable.
		yield return new WaitForSeconds (1f);
		st09_use_key.GetComponent<SpriteRenderer> ().enabled = true;
		AudioController.Play ("comm_key");
		yield return new WaitForSeconds (1f);
		st09_keyhole.SetActive (false);
		up_screen.sc06_cabinet_open [1].GetComponent<Collider> ().enabled = true;
		EventMode (false);
		UpscreenClose ();
		UpscreenShow ("Sc06_Cabinet", "upscreen");
		TextShow ("Stage", 0);
	}

	IEnumerator OpenLockDrawer03 ()
	{
		EventMode (true);
		AudioController.Play ("input_clear");
		yield return new WaitForSeconds (1f);
		st09_input_04_obj.SetActive (false);
		// Same pattern as OpenLockDrawer01, but for cabinet element 5.
		up_screen.sc06_cabinet_open [5].GetComponent<Collider> ().enabled = true;
		EventMode (false);
		UpscreenClose ();
		UpscreenShow ("Sc06_Cabinet", "upscreen");
		TextShow ("Stage", 0);
	}

	IEnumerator OpenDrawer03 ()
	{
		// EventMode is not turned off here; the ending sequence continues from BackBtnAction once
		// event_flg is 1.
		ui.map.btn_map.SetActive(false);
		EventMode (true);
		yield return new WaitForSeconds (1f);
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenClose ();
		UpscreenShow ("TextUp");
		TextShow ("Clear", 0);
		event_flg = 1;
	}

	void Intro_Event(){
		ui.tool.top.obj.SetActive (false);
		UpscreenShow ("TextUp");
		TextShow ("Intro", 0);
	}

	IEnumerator ClearEvent ()
	{
		EventMode (true);
		// Waits for the two-second black fade before showing the final text. clear_flg is set
		// last, so the next back press starts StageClear.
		yield return StartCoroutine (black_fade.FadeIn (2, 0));
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp");
		TextShow ("Clear", 2);
		clear_flg = true;
	}
}
