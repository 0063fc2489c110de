/*
 * Runs one stage on top of GameManager. Taps on named scene objects arrive in Gimmic, which routes
 * them by name to pickup, item-use and view-toggle methods. Back-button presses in BackBtnAction
 * move a scripted story forward through event_flg. Pickups share one pattern: change the scene
 * objects, ItemGet, replace the upscreen with the item and show its text line. Item uses check
 * item.item_state first and show a hint line when the item is missing. Longer sequences run as
 * coroutines wrapped in EventMode(true) and EventMode(false), and three code panels are driven
 * through the InputAction, InputClear and InputFaild entry points.
 */
using UnityEngine;
using System.Collections;

public class Manager11 : GameManager
{
	/// <summary>
	/// Full-screen fade used by the intro and ending coroutines, separate from ui.fade.
	/// </summary>
	public UI_Fade  black_fade;

	/// <summary>
	/// Story step. It is 0 at start and 1–4 across the intro, 5 once the box is taken, 6–7 around
	/// the book scene and 8–9 after the hall door. BackBtnAction and the event coroutines advance
	/// it.
	/// </summary>
	private int     event_flg;

	// st11
	public GameObject[] st11_box_open;
	public GameObject[] st11_novelbook_open;
	public GameObject[] st11_memo_open;
	/// <summary>
	/// Pickup arrays: index 0 is shown on pickup, and the last index is the spot whose collider is
	/// turned off and sprite turned on so it reads as emptied.
	/// </summary>
	public GameObject[] st11_screw;
	public GameObject[] st11_magnet;
	public GameObject   st11_key;
	public GameObject[] st11_bottle;
	public GameObject   st11_memo;
	public GameObject   st11_brooch;
	public GameObject   st11_scroll;
	public GameObject[] st11_novelbook;
	public GameObject[] st11_key_02;
	public GameObject   st11_get_box;

	//Stage11
	public GameObject   st11_use_magnet;
	public GameObject   st11_get_line;
	public GameObject   st11_use_key;
	public GameObject   st11_key_hole;
	public GameObject   st11_up_winebottle;
	public GameObject   st11_use_screw;
	public GameObject[] st11_up_box;
	public GameObject   st11_set_brooch;
	/// <summary>
	/// Index 0 appears when the brooch is placed and is swapped for index 1 once the safe opens.
	/// </summary>
	public GameObject[] st11_safe_dummy;
	/// <summary>
	/// Two-frame safe door: index 0 during the slide, index 1 once open.
	/// </summary>
	public GameObject[] st11_open_safe;
	public GameObject   st11_safe_obj;
	public GameObject   st11_panel_obj;
	public GameObject   st11_door_base;
	/// <summary>
	/// Door tweens: 0 and 1 play forward together, then 1 plays in reverse while 2 plays forward.
	/// </summary>
	public TweenAlpha[] st11_door_move;

	
	/// <summary>
	/// Memo and brooch popup step: 1 after the memo is taken, 2 while the brooch is shown and 3
	/// when done. BackBtnAction reads it to chain the two popups.
	/// </summary>
	private int         get_memo;


	protected override IEnumerator Start ()
	{
		// Init runs before base.Start. The stage then fades in from ui.fade and the toolbar
		// appears before the first intro text is shown.
		black_fade.Init();
		yield return StartCoroutine(base.Start());
		yield return StartCoroutine(ui.fade.FadeOut(2.0f,1.0f,0.0f));
		yield return StartCoroutine(ToolbarFade("in",0.01f));
		Intro_Event01();
		
	}
	
	protected override void StageUpdate()
	{
	}

	/// <summary>
	/// Routes a tap by the hit object's name, and names not listed fall through with no effect. The
	/// Close cases call TextClose before opening their view.
	/// </summary>
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic(obj3d,obj2d);
		string name_3d = "";
		string name_2d = "";
		if(obj3d != null){
			name_3d = obj3d.name;
			switch(name_3d)
			{
				case "St11_Key":
					TextClose();
				break;
				case "St11_BoxFront":
					TextClose();
				break;
				case "St11_Input_03":
					TextClose();
				break;
				case "St11_Box_Open":
					St11_Box_Open(false);
				break;
				case "St11_Box_Close":
					TextClose();
					St11_Box_Open(true);
				break;
				case "St11_NovelBook_Open":
					St11_NovelBook_Open(false);
				break;
				case "St11_NovelBook_Close":
					TextClose();
					St11_NovelBook_Open(true);
				break;
				case "St11_Memo_Open":
					St11_Memo_Open(false);
				break;
				case "St11_Memo_Close":
					TextClose();
					St11_Memo_Open(true);
				break;
				case "Sc12_Get_Screw":
					GetScrew();
				break;
				case "Sc13_Get_Magnet":
					GetMagnet();
				break;
				case "Sc11_Get_Wine_Open":
					GetBottle();
				break;
				case "St11_Scroll":
					GetScroll();
				break;
				case "Up_Scroll_01":
					GetScroll02();
				break;
				case "Sc11_Get_Box":
					GetBox();
					// Setting event_flg to 5 arms the book scene, which LocationEvent starts the
					// next time screen 0 is entered.
					event_flg = 5;
				break;
				case "St11_Memo":
					GetMemo();
				break;
				case "Up_Memo_01":
					GetMemo02();
				break;
				case "St11_Key_02":
					GetKey02();
				break;
				
				case "St11_Use_Magnet":
					UseMagnet();
				break;
				case "St11_Use_Key":
					UseKey();
				break;
				case "UP_WineBottle_01":
					UseScrew();
				break;
				case "St11_Set_Brooch":
					UseBrooch();
				break;
				case "Up_DoorBase":
					UseKey02();
				break;
				default:
				break;
			}
		}

		if(obj2d != null) name_2d = obj2d.name;

		switch(name_2d)
		{
			default:
			break;
		}
	}

	/// <summary>
	/// Runs after the base handling and reacts to the gimmick tag of the current text line. Shake
	/// hides the action button until ShakeEnd shows it again. CloseBook enables the open-book
	/// collider again and hides both book objects.
	/// </summary>
	public override void TapBtnAction ()
	{
		base.TapBtnAction ();

		switch(ui.text.text_gimmic){
			case "Shake":
				ui.tool.action.obj.SetActive(false);
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
			break;
	
			case "ShowBook":
				ItemGet("item_novelbook_01");
				UpscreenChange("Sc00_Letter");

			break;

			case "OpenBook":
				StartCoroutine(NovelBookOpen());
			break;

			case "CloseBook":
				st11_novelbook_open[0].GetComponent<Collider>().enabled = true;
				st11_novelbook[0].SetActive(false);
				st11_novelbook[1].SetActive(false);
				UpscreenChange("TextUp");
			break;

			default:
			break;
		}
	}

	public override void BackBtnAction ()
	{
		base.BackBtnAction ();

		// ClearEvent sets clear_flg only at its end, so the back press after the final text is the
		// one that starts StageClear.
		if(clear_flg) {
			StartCoroutine(StageClear());
		}

		// At most one story step moves per press, because the branches are exclusive.
		if(event_flg == 0) {
			event_flg = 1;
			StartCoroutine(Intro_Event02());
		}
		else if(event_flg == 1) {
			event_flg = 2;
			StartCoroutine(Intro_Event03());
		}
		else if(event_flg == 2) {
			event_flg = 3;
			StartCoroutine(Intro_Event04());
		}
		else if(event_flg == 3) {
			// Step 3 to 4 ends the intro: the map button comes back, the item limiter is lifted
			// and event mode ends.
			event_flg = 4;
			ui.map.btn_map.SetActive(true);
			btn.item_limiter = false;
			EventMode(false);
		}

		else if(event_flg == 6) {
			event_flg = 7;
			ui.map.btn_map.SetActive(true);
			EventMode(false);
		}
		else if(event_flg == 8) {
			event_flg = 9;
			StartCoroutine(ClearEvent());
		}

		// Open views are closed with sound off, which switches them without the open or paper
		// sound.
		if(st11_box_open[0].activeSelf) {
			St11_Box_Open(false,false);
		}
		if(st11_novelbook_open[0].activeSelf) {
			St11_NovelBook_Open(false,false);
		}
		if(st11_memo_open[0].activeSelf) {
			St11_Memo_Open(false,false);
		}

		// A value of 1 means the memo popup is being closed. This stops the btn_close sound and
		// chains straight into the brooch popup.
		if(get_memo == 1) {
			AudioController.Stop("btn_close");
			GetBrooch();
		}
		else if(get_memo == 2) {
			get_memo = 3;
			btn.item_limiter = false;
		}
	}

	public override void LocationEvent (int screen_num = 0)
	{
		base.LocationEvent (screen_num);
		
		if(screen_num == 0) {
			// GetBook_Event moves the flag on to 6 only at its end.
			if(	event_flg == 5) StartCoroutine(GetBook_Event());
		}
	}

	/// <summary>
	/// Shared pickup pattern, also used by GetMagnet, GetBottle and GetBox. The found object is
	/// shown, and the spot's collider is disabled and its sprite enabled so it can't be tapped
	/// again. Then the item popup and its Item text line appear.
	/// </summary>
	public void GetScrew()
	{
		st11_screw[0].SetActive(true);

		st11_screw[1].GetComponent<Collider>().enabled = false;
		st11_screw[1].GetComponent<SpriteRenderer>().enabled = true;
		ItemGet("item_screw_01");

		UpscreenClose();
		UpscreenShow("item_screw_01","item");

		TextShow("Item",0);
	}

	public void GetMagnet()
	{
		st11_magnet[0].SetActive(true);

		st11_magnet[1].GetComponent<Collider>().enabled = false;
		st11_magnet[1].GetComponent<SpriteRenderer>().enabled = true;
		ItemGet("item_magnet_01");

		UpscreenClose();
		UpscreenShow("item_magnet_01","item");
		TextShow("Item",2);
	}

	//item_key touch
	public void GetKey()
	{
		// The key pickup runs as a coroutine so the key and its line can disappear before the item
		// popup.
		StartCoroutine(GetKeyAnimation());
	}

	public void GetBottle()
	{
		st11_bottle[0].SetActive(true);
		st11_bottle[1].SetActive(true);
		st11_bottle[2].GetComponent<Collider>().enabled = false;
		st11_bottle[2].GetComponent<SpriteRenderer>().enabled = true;
		ItemGet("item_winebottle_01");

		UpscreenClose();
		UpscreenShow("item_winebottle_01","item");

		TextShow("Item",6);
	}

	/// <summary>
	/// Swaps the plain bottle for the opened one. It is called at the end of OpenBottle after the
	/// screw is used.
	/// </summary>
	public void GetBottle02()
	{
		ItemUse("item_winebottle_01");
		ItemGet("item_winebottle_02",false);

		UpscreenClose();
		UpscreenShow("item_winebottle_02","item");
		TextShow("Item",8);
	}
	/// <summary>
	/// Takes the scroll out of the opened bottle: item_winebottle_02 becomes item_winebottle_03 and
	/// item_scroll_01 is added.
	/// </summary>
	public void GetScroll()
	{
		st11_scroll.SetActive(true);
		
		ItemUse("item_winebottle_02");
		ItemGet("item_winebottle_03",false);
		ItemGet("item_scroll_01");

		UpscreenClose();
		UpscreenShow("item_scroll_01","item");
		TextShow("Item",10);
	}	

	public void GetScroll02()
	{
		ItemUse("item_scroll_01");
		ItemGet("item_scroll_02");
		
		UpscreenClose();
		UpscreenShow("item_scroll_02","item");
		TextShow("Item",12);
	}

	public void GetBox()
	{
		st11_get_box.GetComponent<Collider>().enabled = false;
		st11_get_box.GetComponent<SpriteRenderer>().enabled = true;

		ItemGet("item_box_01");

		UpscreenClose();
		UpscreenShow("item_box_01","item");
		TextShow("Item",14);

	}

	/// <summary>
	/// Trades item_box_02 from OpenLockBox for the memo and starts the popup chain. get_memo is set
	/// to 1 and the item limiter holds until BackBtnAction reaches step 3.
	/// </summary>
	public void GetMemo()
	{
		st11_memo.SetActive(true);

		get_memo = 1;
		btn.item_limiter = true;
		ItemUse("item_box_02");
		ItemGet("item_memo_01");
		
		UpscreenClose();
		UpscreenShow("item_memo_01","item");

		TextShow("Item",16);
	}

	/// <summary>
	/// Called only from BackBtnAction when the memo popup closes, and it moves the chain to step 2.
	/// </summary>
	public void GetBrooch()
	{
		get_memo = 2;
		ItemGet("item_brooch_01");
		UpscreenClose();
		UpscreenShow("item_brooch_01","item");

		TextShow("Item",24);
	}

	public void GetMemo02()
	{
		ItemUse("item_memo_01");
		ItemGet("item_memo_02");
		
		UpscreenClose();
		UpscreenShow("item_memo_02","item");
		TextShow("Item",20);
	}

	/// <summary>
	/// Hides both key objects and the panel holding them, then adds item_key_08, which UseKey02
	/// checks for at the hall door.
	/// </summary>
	public void GetKey02()
	{
		st11_key_02[0].SetActive(false);
		st11_key_02[1].SetActive(false);
		st11_panel_obj.SetActive(false);

		ItemGet("item_key_08");
		
		UpscreenClose();
		UpscreenShow("item_key_08","item");

		TextShow("Item",22);
	}

	/// <summary>
	/// With the magnet, the spot is marked used and the key's collider is enabled so the key can be
	/// taken. Without the magnet, only a hint line appears.
	/// </summary>
	public void UseMagnet()
	{
		if(item.item_state.Contains("item_magnet_01")) {
			AudioController.Play("st11_magnet");
			ItemUse("item_magnet_01");
			st11_use_magnet.GetComponent<Collider>().enabled = false;
			st11_use_magnet.GetComponent<SpriteRenderer>().enabled = true;
			st11_key.GetComponent<Collider>().enabled = true;
			TextShow("Stage",8);
		}
		else{
			TextShow("Stage",6);
		}
	}

	public void UseKey()
	{
		// item_key_07 is given by GetKeyAnimation after the magnet frees the key.
		if(item.item_state.Contains("item_key_07")) {
			ItemUse("item_key_07");
			StartCoroutine(OpenLockWineShelf01());
		}
		else{
			TextShow("Stage",4);
		}
	}

	public void UseScrew()
	{
		if(item.item_state.Contains("item_screw_01")) {
			ItemUse("item_screw_01");
			StartCoroutine(OpenBottle());
		}
		else{
			//screwが刺さらない
			TextShow("Stage",10);
		}
	}

	public void UseBrooch()
	{
		// Placing the brooch shows the third code panel and the first safe dummy, and enables the
		// OK button.
		if(item.item_state.Contains("item_brooch_01")) {
			AudioController.Play("st07_setcoin");
			st11_input_obj_03.SetActive(true);
			st11_safe_dummy[0].SetActive(true);
			st11_input_check.GetComponent<Collider>().enabled = true;
			st11_set_brooch.GetComponent<SpriteRenderer>().enabled = true;
			st11_set_brooch.GetComponent<Collider>().enabled = false;
			ItemUse("item_brooch_01");
			TextShow("Stage",14);
		}
		else{
			TextShow("Stage",12);
		}
	}

	public void UseKey02()
	{
		// Without item_key_08 this shows the same hint line as UseKey.
		if(item.item_state.Contains("item_key_08")) {
			AudioController.Play("comm_key");
			ItemUse("item_key_08");
			StartCoroutine(MoveHall_Event());
		}
		else{
			TextShow("Stage",4);
		}
	}

	public void InputAction01(int num)
	{
		StartCoroutine(BtnPush01(num));
	}

	public void InputClear01()
	{
		StartCoroutine(OpenLockDrawer03());
	}

	public St11_Input_01 st11_input_01;
	public GameObject[] 	st11_btn_input_01;
	public GameObject 		st11_input_obj_01;

	public void InputAction02(int num)
	{
		StartCoroutine(BtnPush02(num));
	}

	public void InputClear02()
	{
		StartCoroutine(OpenLockBox());
	}
	public void InputFaild02()
	{
		TextShow("Stage",2);
		AudioController.Play("input_faild");
	}
	public St11_Input_02 		st11_input_02;
	public GameObject[] 	st11_btn_input_02;
	public GameObject 		st11_input_obj_02;
	/// <summary>
	/// A pressed digit stays lit with its collider off, so each digit can be entered only once
	/// until InputFaild03 restores the buttons.
	/// </summary>
	public void InputAction03(int num)
	{
		AudioController.Play("st08_input");
		st11_dummy_input_03[num].SetActive(true);
		st11_btn_input_03[num].GetComponent<SpriteRenderer>().enabled = true;
		st11_btn_input_03[num].GetComponent<Collider>().enabled = false;

		st11_input_03.TenkeyInput(num);
	}

	public void InputCheckAction03()
	{
		StartCoroutine(BtnOKPush());
	}

	public void InputClear03()
	{
		StartCoroutine(OpenLockSafe());
	}
	/// <summary>
	/// Restores every digit button and dummy and resets the tenkey, so the next attempt starts
	/// empty.
	/// </summary>
	public void InputFaild03()
	{
		for(int i = 0; i< st11_btn_input_03.Length; i++) {
			st11_dummy_input_03[i].SetActive(false);
			st11_btn_input_03[i].GetComponent<SpriteRenderer>().enabled = false;
			st11_btn_input_03[i].GetComponent<Collider>().enabled = true;
		}
		AudioController.Play("input_faild");
		st11_input_03.TenkeyReset();
		TextShow("Stage",2);
	}
	/// <summary>
	/// Flashes the OK button for 0.1 s with its collider off, then runs TenkeyCheck.
	/// </summary>
	private IEnumerator BtnOKPush()
	{
		AudioController.Play("input_key_01");
		st11_input_check.GetComponent<SpriteRenderer>().enabled = true;
		st11_input_check.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		st11_input_check.GetComponent<SpriteRenderer>().enabled = false;
		st11_input_check.GetComponent<Collider>().enabled = true;

		st11_input_03.TenkeyCheck();
	}

	public St11_Input_03 		st11_input_03;
	public GameObject[] 	st11_btn_input_03;
	public GameObject[] 	st11_dummy_input_03;
	public GameObject 		st11_input_check;
	public GameObject 		st11_input_obj_03;


	/// <summary>
	/// All panel buttons lose their colliders for the 0.1 s flash, so no second press can start
	/// mid-flash. The toggle is applied only after they are restored.
	/// </summary>
	private IEnumerator BtnPush01(int num)
	{
		AudioController.Play("input_key_01");
		for(int i = 0; i < st11_btn_input_01.Length; i++) {
			st11_btn_input_01[i].GetComponent<Collider>().enabled = false;
		}
		st11_btn_input_01[num].GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		st11_btn_input_01[num].GetComponent<SpriteRenderer>().enabled = false;
		for(int i = 0; i < st11_btn_input_01.Length; i++) {
			st11_btn_input_01[i].GetComponent<Collider>().enabled = true;
		}
		st11_input_01.ToggleInput(num);
	}

	/// <summary>
	/// Same press flash as BtnPush01, but it feeds panel 2's tenkey, which appends a digit instead
	/// of cycling an element.
	/// </summary>
	private IEnumerator BtnPush02(int num)
	{
		AudioController.Play("input_key_01");
		for(int i = 0; i < st11_btn_input_02.Length; i++) {
			st11_btn_input_02[i].GetComponent<Collider>().enabled = false;
		}
		st11_btn_input_02[num].GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		st11_btn_input_02[num].GetComponent<SpriteRenderer>().enabled = false;
		for(int i = 0; i < st11_btn_input_02.Length; i++) {
			st11_btn_input_02[i].GetComponent<Collider>().enabled = true;
		}
		st11_input_02.TenkeyInput(num);
	}
	
	public void ShakeEnd()
	{
		ui.tool.action.obj.SetActive(true);
	}

	public void UpDoor03()
	{
		ui.map.MapToggle(false);
		UpscreenClose();
		UpscreenShow("St11_Door_03","upscreen");
	}

	/// <summary>
	/// When open is true, index 0 is shown and index 1 hidden. Pass false for sound to switch
	/// without the sound.
	/// </summary>
	public void St11_Box_Open(bool open,bool sound = true)
	{
		if(sound) AudioController.Play("st11_open");
		st11_box_open[0].SetActive(open);
		st11_box_open[1].SetActive(!open);
	}

	public void St11_NovelBook_Open(bool open,bool sound = true)
	{
		if(sound) AudioController.Play("comm_paper");
		st11_novelbook_open[0].SetActive(open);
		st11_novelbook_open[1].SetActive(!open);
	}
	public void St11_Memo_Open(bool open,bool sound = true)
	{
		if(sound) AudioController.Play("comm_paper");
		st11_memo_open[0].SetActive(open);
		st11_memo_open[1].SetActive(!open);
	}

	/// <summary>
	/// The collider and the DragMoveObject pause stop the key from being tapped or dragged while it
	/// and its line disappear over two one-second waits.
	/// </summary>
	private IEnumerator GetKeyAnimation()
	{
		EventMode(true);
		st11_key.GetComponent<Collider>().enabled = false;
		st11_key.GetComponent<DragMoveObject>().pause_flg = true;
		yield return new WaitForSeconds(1.0f);
		st11_key.SetActive(false);
		st11_get_line.SetActive(false);
		yield return new WaitForSeconds(1.0f);
		EventMode(false);

		ItemGet("item_key_07");
		UpscreenClose();
		UpscreenShow("item_key_07","item");

		TextShow("Item",4);
	}

	/// <summary>
	/// The shelf door's collider is enabled only after the key animation and the keyhole are gone,
	/// and then the shelf upscreen is shown again.
	/// </summary>
	private IEnumerator OpenLockWineShelf01()
	{
		EventMode(true);
		yield return new WaitForSeconds(1.0f);
		AudioController.Play("comm_key");
		st11_use_key.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(1.0f);
		
		st11_key_hole.SetActive(false);
		up_screen.sc11_wineshelf_open[1].GetComponent<Collider>().enabled = true;

		EventMode(false);
		UpscreenClose();
		UpscreenShow("Sc11_WineShelf","upscreen");
		TextShow("Stage",0);
	}

	/// <summary>
	/// Shows the screw in the bottle for a second and plays the cork sound, then ends event mode
	/// before GetBottle02 swaps the items.
	/// </summary>
	private IEnumerator OpenBottle()
	{
		
		EventMode(true);
		yield return new WaitForSeconds(1.0f);
		st11_use_screw.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		AudioController.Play("st07_cork");

		EventMode(false);
		GetBottle02();
	}

	/// <summary>
	/// Hides panel 1 and enables the collider of sc11_cabinet_open[5] before showing the cabinet
	/// again.
	/// </summary>
	private IEnumerator OpenLockDrawer03()
	{
		EventMode(true);
		AudioController.Play("input_clear");
		yield return new WaitForSeconds(1.0f);
		
		st11_input_obj_01.SetActive(false);
		up_screen.sc11_cabinet_open[5].GetComponent<Collider>().enabled = true;
		
		EventMode(false);
		UpscreenClose();
		UpscreenShow("Sc11_Cabinet","upscreen");
		TextShow("Stage",0);
	}

	/// <summary>
	/// Runs in one-second steps: clear sound, box front, opening frame, open frame with the chain
	/// sound, and finally item_box_01 is traded for item_box_02.
	/// </summary>
	private IEnumerator OpenLockBox()
	{
		EventMode(true);
		AudioController.Play("input_clear");
		yield return new WaitForSeconds(1.0f);
		UpscreenClose();
		UpscreenShow("St11_BoxFront","upscreen");

		yield return new WaitForSeconds(1.0f);
		st11_up_box[1].SetActive(true);
		yield return new WaitForSeconds(1.0f);
		st11_up_box[0].SetActive(false);
		st11_up_box[1].SetActive(false);
		st11_up_box[2].SetActive(true);
		AudioController.Play("st11_chain");

		yield return new WaitForSeconds(1.0f);
		EventMode(false);
		ItemUse("item_box_01");
		ItemGet("item_box_02");
		UpscreenClose();
		UpscreenShow("item_box_02","item");

		TextShow("Stage",0);
	}

	/// <summary>
	/// Hides the action button for one second while the upscreen changes to the novel, then opens
	/// the book view and shows the button again.
	/// </summary>
	private IEnumerator NovelBookOpen()
	{
		ui.tool.action.obj.SetActive(false);
		UpscreenChange("item_novelbook_01");
		yield return new WaitForSeconds(1.0f);
		St11_NovelBook_Open(true);
		ui.tool.action.obj.SetActive(true);
	}

	/// <summary>
	/// After the clear sound, the panel upscreen appears and the safe door slides through two
	/// frames. The dummy then swaps from index 0 to 1 and the safe object is hidden.
	/// </summary>
	private IEnumerator OpenLockSafe()
	{
		EventMode(true);
		AudioController.Play("input_clear");
		yield return new WaitForSeconds(1.0f);
		UpscreenClose();
		UpscreenShow("St11_Panel","upscreen");

		yield return new WaitForSeconds(1.0f);
		AudioController.Play("st07_slide");
		st11_open_safe[0].SetActive(true);
		yield return new WaitForSeconds(1.0f);
		st11_open_safe[0].SetActive(false);
		st11_open_safe[1].SetActive(true);
		st11_safe_dummy[0].SetActive(false);
		st11_safe_dummy[1].SetActive(true);
		st11_safe_obj.SetActive(false);
		EventMode(false);
		TextShow("Stage",0);
	}

	private  void Intro_Event01()
	{
		ui.tool.top.obj.SetActive(false);
		UpscreenShow("TextUp","upscreen");
	
		TextShow("Intro_01",0);
	}
	
	/// <summary>
	/// Intro steps started from BackBtnAction. Each one shows the bottom toolbar and screen again
	/// before its text.
	/// </summary>
	private IEnumerator Intro_Event02()
	{
		EventMode(true);
		yield return StartCoroutine(black_fade.FadeIn(2.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);

		UpscreenShow("TextUp","upscreen");
		
		TextShow("Intro_02",0);
	}

	/// <summary>
	/// Moves to location 16 before fading the black overlay out, so the new location is what
	/// appears, with rain playing.
	/// </summary>
	private IEnumerator Intro_Event03()
	{
		LocationMove("16");
		EventMode(true);
		AudioController.Play("rain");
		yield return StartCoroutine(black_fade.FadeOut(2.0f,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);

		UpscreenShow("TextUp","upscreen");
		TextShow("Intro_02",4);
	}

	/// <summary>
	/// The rain fades out over 2 s while ui.fade covers the move to location 11.
	/// </summary>
	private IEnumerator Intro_Event04()
	{
		EventMode(true);
		AudioController.Stop("rain",2.0f);
		yield return StartCoroutine(ui.fade.FadeIn(2.0f));
		LocationMove("11");
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(ui.fade.FadeOut(2.0f,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);

		UpscreenShow("TextUp","upscreen");
		TextShow("Intro_03",0);
	}

	private IEnumerator GetBook_Event()
	{
		ui.map.btn_map.SetActive(false);
		EventMode(true);
		yield return new WaitForSeconds(1.0f);
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);

		UpscreenShow("TextUp","upscreen");
		
		TextShow("BookEvent",0);
		// The flag moves to 6 only after the text is shown, so the next back press ends the scene.
		event_flg = 6;
	}
	

	/// <summary>
	/// Opens the hall door with the tweens, fades to location 14 and shows the Clear text, then
	/// sets event_flg to 8.
	/// </summary>
	private IEnumerator MoveHall_Event()
	{
		ui.map.btn_map.SetActive(false);
		EventMode(true);
		AudioController.Play("comm_key");
		yield return new WaitForSeconds(1.0f);
		AudioController.Play("st05_door");
		st11_door_base.GetComponent<Collider>().enabled = false;
		st11_door_move[0].PlayForward();
		st11_door_move[1].PlayForward();

		yield return new WaitForSeconds(1.0f);
		st11_door_move[1].PlayReverse();
		st11_door_move[2].PlayForward();
		yield return new WaitForSeconds(2.0f);
		yield return StartCoroutine(ui.fade.FadeIn(2.0f));
		
		UpscreenClose();
		LocationMove("14");
		yield return new WaitForSeconds(1.0f);
		yield return StartCoroutine(ui.fade.FadeOut(2.0f,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);

		UpscreenShow("TextUp","upscreen");
		TextShow("Clear",0);
		event_flg = 8;
	}

	/// <summary>
	/// Shows the last Clear line over the black overlay, then sets clear_flg.
	/// </summary>
	private IEnumerator ClearEvent()
	{	
		EventMode(true);
		yield return StartCoroutine(black_fade.FadeIn(2.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");
		TextShow("Clear",14);
		clear_flg = true;
	}	
}
