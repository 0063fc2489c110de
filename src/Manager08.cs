/*
 * Runs one puzzle stage of a tap-driven room escape. Start fades the screen in and plays the
 * intro. After that, Gimmic routes every tapped 3D object by its name to a view toggle, an item
 * pickup or an item use. Item uses test item.item_state; on success they start coroutines that
 * block input with EventMode(true), play sounds, reveal objects, lift the block and show text. The
 * battery turns remocon_01 into remocon_02, which opens the air conditioner and yields key_05;
 * key_05 unlocks drawer 01 and key_06 unlocks shelf 03. The ending advances through event_flg and
 * clear_flg over successive back-button presses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager08 : GameManager
{
	public UI_Fade black_fade;
	/// <summary>
	/// Ending progress: 0 until OpenDrawer01 sets it to 1. The next back press moves it to 2 and
	/// starts ClearEvent, so the clear sequence is started only once.
	/// </summary>
	int event_flg;
	/// <summary>
	/// Each of these view arrays pairs an open view at index 0 with a closed view at index 1, and
	/// the Open methods leave exactly one of the two active. The drawer array holds two such pairs:
	/// 0/1 for drawer 01 and 2/3 for drawer 02.
	/// </summary>
	public GameObject[] st08_book_open;
	public GameObject[] st08_drawer_open;
	public GameObject[] st08_shelf_03_open;
	public GameObject[] st08_case_opem;
	public GameObject[] st08_book;
	public GameObject[] st08_battery;
	public GameObject st08_all;
	public GameObject st08_key_01;
	public GameObject[] st08_box;
	public GameObject st08_towel;
	public GameObject st08_remocon;
	public GameObject st08_shelf_03;
	public GameObject[] st08_keyhole_01;
	public GameObject[] st08_keyhole_02;
	public GameObject[] st08_lock;
	public GameObject st08_meat;
	public GameObject[] st08_move;
	public GameObject[] st08_moved;
	public GameObject[] st08_back;
	public GameObject[] st08_aircon_open;
	public GameObject st08_kira;
	/// <summary>
	/// Counts book and battery pickups. When the second of the two is taken, in either order,
	/// st08_all is activated: book then battery gives 1, then 2.
	/// </summary>
	int get_cnt;

	/// <summary>
	/// Keypad for the case lock; InputAction01 forwards button presses to it.
	/// </summary>
	public St11_Input_03 st08_input_01;
	public GameObject[] st08_btn_input_01;
	public GameObject st08_input_01_obj;

	/// <summary>
	/// Keypad for drawer 02; presses reach it through BtnPush02.
	/// </summary>
	public St08_Input_02 st08_input_02;
	public GameObject[] st08_btn_input_02;
	public GameObject st08_input_02_obj;

	/// <summary>
	/// Base Start must finish before the screen fade and toolbar fade-in, and the intro runs only
	/// after both have completed.
	/// </summary>
	protected override IEnumerator Start()
	{
		black_fade.Init();
		yield return StartCoroutine (base.Start());
		yield return StartCoroutine(ui.fade.FadeOut(2.0f,1.0f,0));
		yield return StartCoroutine(ToolbarFade("in"));
		Intro_Event();

	}
	protected override void StageUpdate () {}
	/// <summary>
	/// Dispatches on the tapped 3D object's name; unlisted names do nothing. Close cases call
	/// TextClose before changing the view. Open cases pass false and Close cases pass true, so the
	/// flag, not the case name, decides which view index is shown.
	/// </summary>
	protected override void  Gimmic(Transform obj3d = null, Transform obj2d = null){

		base.Gimmic (obj3d, obj2d);
		string objName3d = string.Empty;
		if(obj3d != null){
			objName3d = obj3d.name;
		switch (objName3d) {
		// Stage text 6 is the same text UseRemocon shows while the remote still lacks its battery.
		case "St08_Up_Dummy":
			TextShow("Stage",6);
			break;
		case "St08_Input_01":
			TextClose();
				break;
		case "St08_Input_02":
			TextClose();
				break;
		case "St08_Remocon_Back":
			TextClose();
				break;
		case "St08_Hint":
			TextClose();
				break;
		case "St08_Book_Open":
			St08_Book_Open(false);
				break;
		case "St08_Book_Close":
			TextClose();
			St08_Book_Open(true);
				break;
		case "St08_Drawer_Open_01":
			St08_Drawer_Open_01(false);
				break;
		case "St08_Drawer_Close_01":
			TextClose();
			St08_Drawer_Open_01(true);
			// Besides switching drawer 01's view, this tap starts the ending sequence in
			// OpenDrawer01.
			StartCoroutine(OpenDrawer01());
				break;
		case "St08_Drawer_Open_02":
			St08_Drawer_Open_02(false);
				break;
		case "St08_Drawer_Close_02":
			TextClose();
			St08_Drawer_Open_02(true);
				break;
		case "St08_Case_Open":
			St08_Case_Open(false);
				break;
		case "St08_Case_Close":
			TextClose();
			St08_Case_Open(true);
				break;
		case "St08_Shelf_Open_03":
				St08_Shelf_Open_03(false);
				break;
		case "St08_Shelf_Close_03":
			TextClose();
				St08_Shelf_Open_03(true);
				break;
		case "St08_Get_Book":
			GetBook();
				break;
		case "St08_Get_Battery":
			GetBattery();
				break;
		case "St08_Get_Key_01":
			GetKey01();
				break;
		case "St08_Get_Case":
			GetCase();
				break;
		case "St08_Towel":
			GetTowel();
				break;
		case "St08_Paper":
			GetPaper();
				break;
		case "St08_Get_Remocon":
			GetRemocon();
				break;
		// Reveals the meat sprite and disables its collider so the tap cannot repeat.
		case "St08_Meat":
			AudioController.Play("st08_meat");
			st08_meat.GetComponent<Collider>().enabled = false;
			st08_meat.GetComponent<SpriteRenderer>().enabled = true;
			break;
		// Names and methods cross here: St08_UseKey_02 calls UseKey_01 (key_06, shelf 03), and
		// St08_UseKey_01 calls UseKey_02 (key_05, drawer 01).
		case "St08_UseKey_02":
				UseKey_01();
				break;
		// The towel is moved in three taps; only step 1 closes the text window.
		case "St08_Move_01":
			TextClose();
				St08_MoveTowel(1);
				break;
		case "St08_Move_02":
				St08_MoveTowel(2);
				break;
		case "St08_Move_03":
				St08_MoveTowel(3);
				break;
		case "St08_UseKey_01":
				UseKey_02();
				break;
		case "St08_Up_Aircon":
				UseRemocon();
				break;
		// Reveals the back[0] sprite and hands the tap over to back[1], whose tap (St08_Back_02)
		// inserts the battery.
		case "St08_Back_01":
			st08_back[0].GetComponent<SpriteRenderer>().enabled = true;
			st08_back[0].GetComponent<Collider>().enabled = false;
			st08_back[1].GetComponent<Collider>().enabled = true;
				break;
		case "St08_Back_02":
				UseBattery();
				break;
		default:
				break;
		}
		}
		// No 2D object names are handled; the switch has only a default.
		if(obj2d != null){
			switch(obj2d.name){
			default:
				break;
			}
		}
	}
	/// <summary>
	/// Acts on ui.text.text_gimmic after the base tap handling. Both handled values hide the action
	/// button and shake the text frame; ShakeEnd turns the button back on.
	/// </summary>
	public override void TapBtnAction(){
		base.TapBtnAction ();
		switch(ui.text.text_gimmic){
		case "shake":
			ui.tool.action.obj.SetActive (false);
			ui.tool.bottom.text_frame.GetComponent<ShakeScreen> ().ShakeStart ();
			break;
		case "SoundDoor":
			AudioController.Play ("st08_door");
			ui.tool.action.obj.SetActive (false);
			ui.tool.bottom.text_frame.GetComponent<ShakeScreen> ().ShakeStart ();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// All checks run in turn on one press. While intro_flg is false, the press returns the map
	/// button and input and sets the flag. When event_flg is 1, it advances to 2 and ClearEvent
	/// starts; ClearEvent sets clear_flg, so a later press starts StageClear. Any open view is then
	/// closed without sound.
	/// </summary>
	public override void BackBtnAction(){
		base.BackBtnAction ();
		if (clear_flg) {
			StartCoroutine (StageClear ());
		}
		if (!intro_flg) {
			ui.map.btn_map.SetActive (true);
			EventMode (false);
			intro_flg = true;
		}
		if (event_flg == 1) {
			event_flg = 2;
			StartCoroutine (ClearEvent ());
		}
		if (st08_book_open [0].activeSelf) {
			St08_Book_Open (false, false);
		}
		if (st08_drawer_open [0].activeSelf) {
			St08_Drawer_Open_01 (false, false);
		}
		if (st08_drawer_open [2].activeSelf) {
			St08_Drawer_Open_02 (false, false);
		}
		if (st08_shelf_03_open [0].activeSelf) {
			St08_Shelf_Open_03 (false, false);
		}
		if (st08_case_opem [0].activeSelf) {
			St08_Case_Open (false, false);
		}
	}
	/// <summary>
	/// Screens 3 and 4 both call MapButtonLimit; every other screen gets only the base handling.
	/// </summary>
	public override void LocationEvent(int screen_num){
		base.LocationEvent (screen_num);
		switch(screen_num){
		case 3:
			MapButtonLimit ();
			break;
		case 4:
			MapButtonLimit ();
			break;
		default:
			break;
		}
	}
	/// <summary>
	/// get_cnt is shared with GetBattery. Both book sprites are shown and the pickup collider
	/// disabled so it can be taken once, then the item is added and shown on the upper screen.
	/// </summary>
	public void GetBook(){
		get_cnt++;
		st08_book [0].GetComponent<SpriteRenderer> ().enabled = true;
		st08_book [1].GetComponent<SpriteRenderer> ().enabled = true;
		st08_book [1].GetComponent<Collider> ().enabled = false;
		if (get_cnt == 2) {
			st08_all.SetActive (true);
		}
		ItemGet("item_book_01");
		UpscreenClose();
		UpscreenShow("item_book_01","item");
		TextShow("Item",0);
	}
	/// <summary>
	/// Same flow as GetBook, using the battery objects and Item text 2.
	/// </summary>
	public void GetBattery(){
		get_cnt++;
		st08_battery [0].GetComponent<SpriteRenderer> ().enabled = true;
		st08_battery [1].GetComponent<SpriteRenderer> ().enabled = true;
		st08_battery [1].GetComponent<Collider> ().enabled = false;
		if (get_cnt == 2) {
			st08_all.SetActive (true);
		}
		ItemGet ("item_battery_01");
		UpscreenClose();
		UpscreenShow("item_battery_01","item");
		TextShow("Item",2);
	}
	/// <summary>
	/// The other pickups follow this pattern: show the taken-state sprite, disable the collider,
	/// add the item, reopen the upper screen on it, show its Item text.
	/// </summary>
	public void GetKey01(){
		st08_key_01.GetComponent<SpriteRenderer> ().enabled = true;
		st08_key_01.GetComponent<Collider> ().enabled = false;
		ItemGet ("item_key_06");
		UpscreenClose();
		UpscreenShow("item_key_06","item");
		TextShow("Item",4);
	}
	public void GetCase(){
		st08_box [0].GetComponent<SpriteRenderer> ().enabled = true;
		st08_box [1].GetComponent<SpriteRenderer> ().enabled = true;
		st08_box [1].GetComponent<Collider> ().enabled = false;
		ItemGet ("item_case_02");
		UpscreenClose();
		UpscreenShow("item_case_02","item");
		TextShow("Item",6);
	}
	public void GetTowel(){
		st08_towel.GetComponent<SpriteRenderer> ().enabled = true;
		st08_towel.GetComponent<Collider> ().enabled = false;
		ItemGet ("item_towel_01");
		UpscreenClose();
		UpscreenShow("item_towel_01","item");
		TextShow("Item",8);
	}
	/// <summary>
	/// Consumes item_case_02 and gives item_paper_02 in its place; no collider is disabled here.
	/// </summary>
	public void GetPaper(){
		ItemUse ("item_case_02");
		ItemGet ("item_paper_02");
		UpscreenClose();
		UpscreenShow("item_paper_02","item");
		TextShow("Item",10);
	}
	public void GetRemocon(){
		st08_remocon.GetComponent<SpriteRenderer> ().enabled = true;
		st08_remocon.GetComponent<Collider> ().enabled = false;
		ItemGet ("item_remocon_01");
		UpscreenClose();
		UpscreenShow("item_remocon_01","item");
		TextShow("Item",12);
	}
	/// <summary>
	/// Called at the end of SetBattery to swap remocon_01 for remocon_02.
	/// </summary>
	public void GetRemocon2(){
		ItemUse ("item_remocon_01");
		ItemGet ("item_remocon_02");
		UpscreenClose();
		UpscreenShow("item_remocon_02","item");
		TextShow("Item",14);
	}
	/// <summary>
	/// Called at the end of OpenAircon; hides the st08_kira object that OpenAircon has just shown.
	/// </summary>
	public void GetKey02(){

		st08_kira.SetActive (false);
		ItemGet ("item_key_05");
		UpscreenClose();
		UpscreenShow("item_key_05","item");
		TextShow("Item",16);
	}
	/// <summary>
	/// The key is consumed before the unlock coroutine starts; without the key only stage text 4
	/// appears.
	/// </summary>
	public void UseKey_01(){
		if (item.item_state.Contains ("item_key_06")) {
			ItemUse("item_key_06");
			StartCoroutine (OpenLockShelf03 ());
		} else {
			TextShow ("Stage", 4);
		}
	}
	public void UseKey_02(){
		if (item.item_state.Contains ("item_key_05")) {
			ItemUse("item_key_05");
			StartCoroutine (OpenLockDrawer01 ());
		} else {
			TextShow ("Stage", 4);
		}
	}
	/// <summary>
	/// With remocon_01 only text 6 is shown and nothing is consumed. With remocon_02 it is used and
	/// the air conditioner opens. With neither, nothing happens.
	/// </summary>
	public void UseRemocon(){
		if (item.item_state.Contains ("item_remocon_01")) {
			TextShow ("Stage",6);
		} else if (item.item_state.Contains ("item_remocon_02")) {
			ItemUse ("item_remocon_02");
			StartCoroutine (OpenAircon ());
		} 
	}
	/// <summary>
	/// Without the battery, stage text 8 is shown and nothing changes.
	/// </summary>
	public void UseBattery(){
		if (item.item_state.Contains ("item_battery_01")) {
			ItemUse ("item_battery_01");
			StartCoroutine(SetBattery());
		} else {
			TextShow ("Stage", 8);
		}
	}
	/// <summary>
	/// Each keypad-1 button lights up and loses its collider when pressed, so a digit can be
	/// entered only once until FaildInvoke resets the buttons.
	/// </summary>
	public void InputAction01(int num){
		AudioController.Play ("st08_input");
		st08_btn_input_01[num].GetComponent<SpriteRenderer> ().enabled = true;
		st08_btn_input_01[num].GetComponent<Collider> ().enabled = false;
		st08_input_01.TenkeyInput (num);
	}
	/// <summary>
	/// Keypad 1 results: success opens the case lock, failure runs FaildInvoke.
	/// </summary>
	public void InputClear01(){
		StartCoroutine(OpenLockCase());
	}
	public void InputFaild01(){
		StartCoroutine(FaildInvoke ());
	}
	public void InputAction02(int num){
		StartCoroutine(BtnPush02(num));
	}
	public void InputClear02(){
		StartCoroutine(OpenLockDrawer02());
	}
	public void InputFaild02(){
		TextShow ("Stage", 2);
		AudioController.Play ("input_faild");
	}
	/// <summary>
	/// Every keypad-2 collider is off during the 0.1-second flash, so no second press is accepted
	/// before this one reaches st08_input_02.
	/// </summary>
	IEnumerator BtnPush02(int num){
		AudioController.Play ("input_key_01");
		for (int i = 0; i < st08_btn_input_02.Length; i++) {
			st08_btn_input_02[i].GetComponent<Collider> ().enabled = false;
		}
		st08_btn_input_02[num].GetComponent<SpriteRenderer> ().enabled = true;
		yield return new WaitForSeconds(0.1f);
		st08_btn_input_02[num].GetComponent<SpriteRenderer> ().enabled = false;
		for (int i = 0; i < st08_btn_input_02.Length; i++) {
			st08_btn_input_02[i].GetComponent<Collider> ().enabled = true;
		}
		st08_input_02.TenkeyInput (num);
	}
	/// <summary>
	/// Locks the buttons and blocks input for one second, then clears every lit button and
	/// re-enables it before the failure sound and stage text 2.
	/// </summary>
	IEnumerator FaildInvoke(){
		for (int i = 0; i < st08_btn_input_01.Length; i++) {
			st08_btn_input_01[i].GetComponent<Collider> ().enabled = false;
		}
		EventMode (true);
		yield return new WaitForSeconds (1.0f);
		for (int i = 0; i < st08_btn_input_01.Length; i++) {
			st08_btn_input_01[i].GetComponent<SpriteRenderer> ().enabled = false;
			st08_btn_input_01[i].GetComponent<Collider> ().enabled = true;
		}
		AudioController.Play ("input_faild");
		EventMode (false);
		TextShow ("Stage", 2);
	}
	public void ShakeEnd(){
		ui.tool.action.obj.SetActive (true);
	}
	/// <summary>
	/// Closes the map and shows stage text 28 on the text upper screen.
	/// </summary>
	public void HallEvent(){
		ui.map.MapToggle (false);
		UpscreenShow ("TextUp", "upscreen");
		TextShow("Stage", 28);
	}
	/// <summary>
	/// Shows index 0 when open is true and index 1 otherwise; BackBtnAction passes sound false to
	/// close views quietly.
	/// </summary>
	public void St08_Book_Open(bool open,bool sound = true){
		if (sound) {
			AudioController.Play ("comm_paper");
		}
		st08_book_open [0].SetActive (open);
		st08_book_open [1].SetActive (!open);
	}
	/// <summary>
	/// The two drawers share st08_drawer_open. Switching either one first closes the other without
	/// sound if that drawer's index-0 view is active.
	/// </summary>
	public void St08_Drawer_Open_01(bool open,bool sound = true){
		if (sound) {
			AudioController.Play ("comm_drawer");
		}
		if (st08_drawer_open [2].activeSelf) {
			St08_Drawer_Open_02 (false, false);
		}
		st08_drawer_open [0].SetActive (open);
		st08_drawer_open [1].SetActive (!open);
	}
	public void St08_Drawer_Open_02(bool open,bool sound = true){
		if (sound) {
			AudioController.Play ("comm_drawer");
		}

		if (st08_drawer_open [0].activeSelf) {
			St08_Drawer_Open_01 (false,false);
		}
		st08_drawer_open [2].SetActive (open);
		st08_drawer_open [3].SetActive (!open);
	}
	/// <summary>
	/// Chooses the open or the close clip according to the flag.
	/// </summary>
	public void St08_Shelf_Open_03(bool open,bool sound = true){
		if (sound && open) {
			AudioController.Play ("comm_open_01");
		} else if(sound && !open){
			AudioController.Play ("comm_close_01");
		}
		st08_shelf_03_open [0].SetActive (open);
		st08_shelf_03_open [1].SetActive (!open);
	}
	/// <summary>
	/// Plays the same clip whether opening or closing.
	/// </summary>
	public void St08_Case_Open(bool open,bool sound = true){
		if (sound && open) {
			AudioController.Play ("st08_setbattery");
		} else if(sound && !open){
			AudioController.Play ("st08_setbattery");
		}
		st08_case_opem [0].SetActive (open);
		st08_case_opem [1].SetActive (!open);
	}
	/// <summary>
	/// Each step unlocks the next: step 1 hides move[0] and enables move[1]'s collider, and step 2
	/// does the same for move[2]. Step 3 reveals the towel object that GetTowel picks up. Other
	/// values only play the sound.
	/// </summary>
	public void St08_MoveTowel(int num){
		AudioController.Play ("comm_bed");
		if (num == 1) {
			st08_move [0].SetActive (false);
			st08_move [1].GetComponent<Collider> ().enabled = true;
			st08_moved [0].SetActive (true);
		} else if (num == 2) {
			st08_move [1].SetActive (false);
			st08_move [2].GetComponent<Collider> ().enabled = true;
			st08_moved [1].SetActive (true);
		} else if (num == 3) {
			st08_move [2].GetComponent<SpriteRenderer> ().enabled = true;
			st08_move [2].GetComponent<Collider> ().enabled = false;
			st08_towel.SetActive (true);
		}
	}
	/// <summary>
	/// Blocks input and waits, plays the key sound and shows the turned keyhole. After a second it
	/// hides the keyhole and enables the shelf's closed-view collider so the shelf can be opened,
	/// then lifts the block and shows text 0.
	/// </summary>
	IEnumerator OpenLockShelf03()
	{
		EventMode (true);
		yield return new WaitForSeconds (1.0f);
		AudioController.Play ("comm_key");
		st08_keyhole_01 [1].GetComponent<SpriteRenderer> ().enabled = true;
		yield return new WaitForSeconds (1.0f);
		st08_keyhole_01 [0].SetActive (false);
		st08_shelf_03_open [1].GetComponent<Collider> ().enabled = true;
		EventMode (false);
		UpscreenClose ();
		UpscreenShow ("St08_Shelf_03", "upscreen");
		TextShow ("Stage", 0);
	}
	/// <summary>
	/// Hides keypad 1 and enables the case's closed-view collider, so the case can be opened only
	/// after the code is entered.
	/// </summary>
	IEnumerator OpenLockCase()
	{
		EventMode (true);
		AudioController.Play ("input_clear");
		yield return new WaitForSeconds(1.0f);
		st08_input_01_obj.SetActive (false);
		st08_case_opem [1].GetComponent<Collider> ().enabled = true;
		EventMode (false);
		UpscreenClose ();
		UpscreenShow ("item_case_02", "upscreen");
		TextShow("Stage",0);

	}
	/// <summary>
	/// Shows both lock sprites, disables the lock's collider and enables drawer 02's closed-view
	/// collider.
	/// </summary>
	IEnumerator OpenLockDrawer02()
	{
		EventMode (true);
		AudioController.Play ("input_clear");
		yield return new WaitForSeconds(1.0f);

		st08_lock [0].GetComponent<SpriteRenderer> ().enabled = true;
		st08_lock [1].GetComponent<SpriteRenderer> ().enabled = true;
		st08_lock [1].GetComponent<Collider> ().enabled = false;
		st08_drawer_open [3].GetComponent<Collider> ().enabled = true;
		EventMode (false);
		UpscreenClose ();
		UpscreenShow ("St08_Shelf_01", "upscreen");
		TextShow ("Stage", 0);

	}
	/// <summary>
	/// Same sequence as OpenLockShelf03, using keyhole 02 and drawer 01's closed view.
	/// </summary>
	IEnumerator OpenLockDrawer01()
	{
		EventMode (true);
		yield return new WaitForSeconds (1.0f);
		AudioController.Play ("comm_key");
		st08_keyhole_02 [1].GetComponent<SpriteRenderer> ().enabled = true;
		yield return new WaitForSeconds (1.0f);
		st08_keyhole_02 [0].SetActive (false);
		st08_drawer_open [1].GetComponent<Collider> ().enabled = true;
		EventMode (false);
		UpscreenClose ();
		UpscreenShow ("St08_Shelf_01", "upscreen");
		TextShow ("Stage", 0);
	}
	/// <summary>
	/// Input stays blocked through both one-second waits, and the back objects are removed before
	/// the remote is upgraded.
	/// </summary>
	IEnumerator SetBattery(){
		EventMode (true);
		st08_back [1].GetComponent<Collider> ().enabled = false; 
		st08_back [1].GetComponent<SpriteRenderer> ().enabled = true;
		AudioController.Play ("st08_setbattery");
		yield return new WaitForSeconds (1.0f);
		st08_back [0].SetActive (false);
		st08_back [1].SetActive (false);
		yield return new WaitForSeconds (1.0f);
		EventMode (false);
		GetRemocon2 ();
	}
	/// <summary>
	/// Runs about five seconds with input blocked: the remote sound, two TweenAlpha fades and the
	/// st08_kira object, then GetKey02.
	/// </summary>
	IEnumerator OpenAircon(){
		EventMode (true);
		st08_aircon_open [0].GetComponent<Collider> ().enabled = false;
		AudioController.Play ("st08_remocon");
		yield return new WaitForSeconds (1.0f);
		AudioController.Play ("st08_aircon");
		st08_aircon_open [1].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (2.0f);
		st08_aircon_open[2].GetComponent<TweenAlpha> ().PlayForward ();
		yield return new WaitForSeconds (1.0f);
		st08_kira.SetActive (true);
		yield return new WaitForSeconds (1.0f);
		EventMode (false);
		GetKey02 ();
	}
	/// <summary>
	/// Hides the map button and blocks input; after one second it shows the clear text. event_flg =
	/// 1 lets the next back press start ClearEvent.
	/// </summary>
	IEnumerator OpenDrawer01(){
		ui.map.btn_map.SetActive (false);
		EventMode(true);
		yield return new WaitForSeconds (1.0f);
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenClose ();
		UpscreenShow ("TextUp","upscreen");
		TextShow ("Clear",0);
		event_flg = 1;
	}
	/// <summary>
	/// Hides the top toolbar and the action button, shakes the text frame and plays the door sound.
	/// The next back press ends the intro through intro_flg.
	/// </summary>
	void Intro_Event(){
		ui.tool.top.obj.SetActive(false);
		UpscreenShow ("TextUp", "upscreen");
		TextShow("Intro",0);
		ui.tool.action.obj.SetActive (false);
		ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
		AudioController.Play ("st08_door");
	}
	/// <summary>
	/// Fades black_fade in over two seconds before the final text. clear_flg is set last, so the
	/// next back press starts StageClear.
	/// </summary>
	IEnumerator ClearEvent(){
		EventMode(true);
		yield return StartCoroutine(black_fade.FadeIn(2.0f,0,1.0f));
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp","upscreen");
		TextShow ("Clear",4);
		clear_flg = true;
	}
}
