/*
 * Runs one puzzle stage: it plays the opening fades and intro, steps through a scripted intro and
 * entrance as the back button is pressed, sends taps on 3D objects (matched by name) to item
 * pickups and item uses, and plays timed coroutines for the animations that follow. Item uses
 * first check item.item_state for the item name and only then call ItemUse; otherwise they show a
 * hint text or view. Timed sequences are wrapped in EventMode(true) and EventMode(false). The
 * stage ends when ClearEvent sets clear_flg, and the next back press starts StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//----------------------------------------------
// 1:病室ジオラマの中に入る
//----------------------------------------------

public class Manager06 : GameManager {
	/// <summary>
	/// Fade layer used by the intro, entrance and clear events; it is separate from ui.fade and is
	/// initialised in Start before the base Start runs.
	/// </summary>
	public UI_Fade black_fade ;

	/// <summary>
	/// Step counter for the back-button sequence. It starts at 0 as an int field default, only
	/// BackBtnAction changes it, and it stops changing once it reaches 5.
	/// </summary>
	private int event_flg ;

	public GameObject st06_roomkey ;

	public GameObject st06_doll ;

	public GameObject st06_glass ;
	public GameObject st06_cloth ;

	public GameObject st06_pinset ;
	public GameObject st06_use_pinset ;

	public GameObject st06_dirt ;

	public GameObject st06_door_base ;
	/// <summary>
	/// Needs at least three tweens: ClearEvent plays 0 and 1 forward, then reverses 1 and plays 2.
	/// </summary>
	public TweenAlpha[] st06_door_move ;

	public GameObject st06_input_01_obj ;
	public St06_Input_01 st06_input_01 ;
	/// <summary>
	/// Indexed by the number passed to InputAction01; each entry needs a Collider and a
	/// SpriteRenderer for BtnPush01.
	/// </summary>
	public GameObject[] st06_btn_input_01 ;

	public GameObject st06_input_02_obj ;

	/// <summary>
	/// Intro_Event01 is a plain method, so it runs at once after the toolbar fade finishes; the
	/// later intro steps come from BackBtnAction.
	/// </summary>
	protected override IEnumerator Start(){
		black_fade.Init() ;
		yield return StartCoroutine(base.Start()) ;
		yield return StartCoroutine(ui.fade.FadeOut(2.0f,1.0f,0.0f)) ;
		yield return StartCoroutine(ToolbarFade("in",0.01f)) ;

		Intro_Event01() ;
	}

	//毎フレーム呼び出され続ける
	protected override void StageUpdate(){
	}

	//----------------------------------------------
	// ギミック
	//----------------------------------------------
	protected override void Gimmic( Transform obj3d = null, Transform obj2d = null ){
		base.Gimmic(obj3d,obj2d) ;
		string name3d = string.Empty ; 
		string name2d = string.Empty ; 

		// Cases match the GameObject name, so renaming a scene object silently drops its
		// behaviour; unmatched names get only the base handling.
		if(obj3d != null){
			name3d = obj3d.name ;
			switch(name3d){
				//道を戻ることでクリアになるフラグのテキストエフェクト
				case "St06_Up_Dummy":
					TextShow("Stage",18) ;
					break ;

				//上画面2Dテキストのエフェクト
				case "St06_Up_SetCoin":
					TextShow("Stage",16) ;
					break ;

				//上扉へ移動
				case "Up_DoorBase_02":
					// Shows the same text UseRoomKey shows when the key is missing.
					TextShow("Stage",4) ;
					break ;

				case "Up_DoorBase_03":
					TextShow("Stage",4) ;
					break ;

				//バーモードアイテム取得
				//埃取り用
				case "St06_Cloth":
					GetCloth() ;
					break ;
				//取っ手用
				case "St06_Glass":
					GetGlass() ;
					break ;
				//歯車用
				case "St06_Pinset":
					GetPinset() ;
					break ;

				//部屋の鍵
				case "St06_RoomKey":
					GetRoomKey() ;
					break ;

				//部屋に布を使用
				case "St06_Dirt":
					UseCloth() ;
					break ;
				//ステージで歯車を使用
				case "St06_Use_Pinset":
					UsePinset01() ;
					break ;
				//上画面専用の歯車使用
				case "St06_Up_MajorDoll":
					UsePinset02() ;
					break ;
				//上画面専用の取っ手使用
				case "Up_Doll_01":
					UseGlass() ;
					break ;

				//扉にカギを使用
				case "Up_DoorBase":
					UseRoomKey() ;
					break ;
			}
		}
		if(obj2d != null){
			name2d = obj2d.name ;
			switch(name2d){
			}
		}
	}

	//----------------------------------------------
	// ボタンアクション
	//----------------------------------------------
	public override void TapBtnAction(){
		base.TapBtnAction() ;
		// text_gimmic is a string tag; unknown tags fall to default and do nothing beyond the base
		// call.
		switch(ui.text.text_gimmic){
			case "shake":
				// Hides the action button while the frame shakes; ShakeEnd is the method in this
				// class that shows it again.
				ui.tool.action.obj.SetActive(false) ;
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart() ;
				break ;

			case "SoundDoor":
				AudioController.Play("st09_door") ;
				break ;

			case "ShowLetter":
				ui.tool.action.obj.SetActive(false) ;
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart() ;
				UpscreenChange("Sc00_Letter") ;
				AudioController.PlayMusic("insanity") ;
				break ;
			case "CloseLetter":
				UpscreenChange("TextUp") ;
				break ;
			default:
				break ;
		}
	}

	//进んだ時そのステージでイベント処理があったら実行？
	public override void BackBtnAction(){
		base.BackBtnAction() ;
		// This check is separate from the event_flg chain below, so one press can start StageClear
		// and also advance the chain if it is not yet at 5.
		if(clear_flg){
			StartCoroutine(StageClear()) ;
		}

		// Each press moves one step: 0→1 Intro_Event02, 1→2 Intro_Event03, 2→3 Entrance_Event01,
		// 3→4 Entrance_Event02, 4→5 returns control. Those four coroutines turn EventMode on and
		// none turns it off; only the last step does.
		if(event_flg == 0){
			event_flg = 1 ;
			StartCoroutine(Intro_Event02()) ;
		}else if(event_flg == 1){
			event_flg = 2 ;
			StartCoroutine(Intro_Event03()) ;
		}else if(event_flg == 2){
			event_flg = 3 ;
			StartCoroutine(Entrance_Event01()) ;
		}else if(event_flg == 3){
			event_flg = 4 ;
			StartCoroutine(Entrance_Event02()) ;
		}else if(event_flg == 4){
			event_flg = 5 ;
			ui.map.btn_map.SetActive(true) ;
			EventMode(false) ; 
			AudioController.StopMusic(0.5f) ;
		}
	}

	//----------------------------------------------
	// ロケーション変更イベント
	//----------------------------------------------
	public override void LocationEvent(int screen_num){
		// Case 1 is empty, so this adds nothing beyond the base call.
		base.LocationEvent(screen_num) ;
		switch(screen_num){
			case 1:
				break ;
		}
	}


	//----------------------------------------------
	// ギミックアクション
	//----------------------------------------------
	//ギミックアクション：
	//埃取りを入手
	public void GetCloth(){
		// Pickup pattern: hide the scene object, add the item, close the upper screen before
		// showing the item view, then show the item text.
		st06_cloth.SetActive(false) ;
		ItemGet("item_cloth_01",true) ;

		UpscreenClose() ;
		UpscreenShow("item_cloth_01","item") ;
		TextShow("Item",0) ;
	}
	//取っ手を入手
	public void GetGlass(){
		st06_glass.SetActive(false) ;
		ItemGet("item_glass_01",true) ;

		UpscreenClose() ;
		UpscreenShow("item_glass_01","item") ;
		TextShow("Item",2) ;
	}
	//歯車入手
	public void GetPinset(){
		st06_pinset.SetActive(false) ;
		ItemGet("item_pinset_01",true) ;

		UpscreenClose() ;
		UpscreenShow("item_pinset_01","item") ;
		TextShow("Item",4) ;
	}
	//上機下機を入手
	public void GetDoll(){
		// There is no scene object to hide here because RemoveDoll already hides st06_doll before
		// calling this.
		ItemGet("item_doll_01",true) ;

		UpscreenClose() ;
		UpscreenShow("item_doll_01","item") ;
		TextShow("Item",6) ;
	}
	//カギを入手
	public void GetRoomKey(){
		st06_roomkey.SetActive(false) ;
		ItemGet("item_roomkey_01",true) ;

		UpscreenClose() ;
		UpscreenShow("item_roomkey_01","item") ;
		TextShow("Item",8) ;
	}

	//ギミックアクション：
	//使う項目
	//埃を使う(テーブルにある)
	public void UseCloth(){
		// Use pattern: the item is consumed only when present; without it a hint text is shown.
		if(item.item_state.Contains("item_cloth_01")){
			ItemUse("item_cloth_01") ;
			StartCoroutine(RemoveDirt()) ;
		}else{
			TextShow("Stage",6) ;
		}
	}
	//歯車を使う
	public void UsePinset01(){
		if(item.item_state.Contains("item_pinset_01")){
			ItemUse("item_pinset_01") ;
			StartCoroutine(RemoveDoll()) ;
		}else{
			// Without tweezers this opens a close-up view instead of showing text.
			UpscreenShow("St06_MajorDoll","upscreen") ;
		}
	}
	//上画面歯車使用
	public void UsePinset02(){
		if(item.item_state.Contains("item_pinset_01")){
			ItemUse("item_pinset_01") ;

			UpscreenClose() ;
			// The view changes first, while RemoveDoll then runs its three-second animation.
			UpscreenShow("Sc00_BottleShip","upscreen") ;
			StartCoroutine(RemoveDoll()) ;
		}else{
			TextShow("Stage",10) ;
		}
	}
	//ドアに取っ手を使用
	public void UseGlass(){
		// Only checks that the glass is held; ItemUse is not called, so the item stays in the
		// inventory.
		if(item.item_state.Contains("item_glass_01")){
			UpscreenShow("St06_Name","upscreen") ;
			TextShow("Stage",14) ;
		}else{
			TextShow("Stage",12) ;
		}
	}
	//上ドアに部屋の鍵を使用
	public void UseRoomKey(){
		if(item.item_state.Contains("item_roomkey_01")){
			AudioController.Play("comm_key") ;
			ItemUse("item_roomkey_01") ;
			StartCoroutine(ClearEvent()) ;
		}else{
			TextShow("Stage",4) ;
		}
	}

	//----------------------------------------------
	// 問題アクション
	//----------------------------------------------
	//Input01の0〜
	public void InputAction01(int num){
		// Wrapper so a UI event with an int argument can start the coroutine.
		StartCoroutine(BtnPush01(num)) ;
	}
	//Input01のクリアアクション
	public void InputClear01(){
		StartCoroutine(OpenLockDrawer01()) ;
	}
	//Input02のクリアアクション
	public void InputClear02(){
		StartCoroutine(OpenLockSc00Drawer()) ;
	}
	//シェイクが終わったらボタンをつける
	public void ShakeEnd(){
		ui.tool.action.obj.SetActive(true) ;
	}

	//ステージ画像を開く
	public void UpDoor01(){
		// The map is closed before the door view opens.
		ui.map.MapToggle(false) ;
		UpscreenClose() ;
		UpscreenShow("St06_Door_01","upscreen") ;
	}
	//ステージ画像を開く
	public void UpDoor02(){
		ui.map.MapToggle(false) ;
		UpscreenClose() ;
		UpscreenShow("St06_Door_02","upscreen") ;
	}
	//ステージ画像を開く
	public void UpDoor03(){
		ui.map.MapToggle(false) ;
		UpscreenClose() ;
		UpscreenShow("St06_Door_03","upscreen") ;
	}



	//----------------------------------------------
	//コルーチン
	//----------------------------------------------
	//Input01の番号に対してステートを変更
	private IEnumerator BtnPush01(int num){
		// All button colliders are off for 0.1 s so no second press registers while the pressed
		// sprite flashes; then ToggleInput gets num, which must also be a valid index into
		// st06_btn_input_01.
		AudioController.Play("input_key_01") ;
		for(int i = 0 ; i < st06_btn_input_01.Length ; i++){
			st06_btn_input_01[i].GetComponent<Collider>().enabled = false ;
		}
		st06_btn_input_01[num].GetComponent<SpriteRenderer>().enabled = true ;

		yield return new WaitForSeconds(0.1f) ;

		for(int i = 0 ; i < st06_btn_input_01.Length ; i++){
			st06_btn_input_01[i].GetComponent<Collider>().enabled = true ;
		}
		st06_btn_input_01[num].GetComponent<SpriteRenderer>().enabled = false ;

		//入力側の処理
		st06_input_01.ToggleInput(num) ;
	}
	//埃を取る
	private IEnumerator RemoveDirt(){
		EventMode(true) ;
		AudioController.Play("st06_scrub") ;
		// The collider goes off first so the dirt can't be tapped again during the two-second
		// fade.
		st06_dirt.GetComponent<Collider>().enabled = false ;
		st06_dirt.GetComponent<TweenAlpha>().PlayForward() ;
		yield return new WaitForSeconds(2.0f) ;
		EventMode(false) ;
		TextShow("Stage",8) ;
	}
	//キーを入力して開いた == 歯車を入手
	private IEnumerator OpenLockDrawer01(){
		EventMode(true) ;
		AudioController.Play("input_clear") ;
		yield return new WaitForSeconds(1.0f) ;
		EventMode(false) ;
		st06_input_01_obj.SetActive(false) ;
		// Makes the opened drawer on the upper screen tappable once the input panel is hidden.
		up_screen.sc01_drawer_open[1].GetComponent<Collider>().enabled = true ;

		UpscreenClose() ;
		UpscreenShow("Sc01_Cabinet","upscreen") ;
		TextShow("Stage",0) ;
	}
	//歯車使用
	private IEnumerator RemoveDoll(){
		// Timeline: wait 1 s, sound and show the tweezers sprite, wait 1 s, hide tweezers and
		// doll, wait 1 s, then GetDoll, about 3 s in all.
		EventMode(true) ;
		yield return new WaitForSeconds(1.0f) ;
		AudioController.Play("st07_clock") ;

		st06_use_pinset.GetComponent<Collider>().enabled = false ;
		st06_use_pinset.GetComponent<SpriteRenderer>().enabled = true ;
		yield return new WaitForSeconds(1.0f) ;

		st06_use_pinset.SetActive(false) ;
		st06_doll.SetActive(false) ;
		yield return new WaitForSeconds(1.0f) ;
		EventMode(false) ;
		GetDoll() ;
	}



	//キーを入力して開いた == 機械人形と歯車を手に入れる
	private IEnumerator OpenLockSc00Drawer(){
		EventMode(true) ;
		AudioController.Play("input_clear") ;
		yield return new WaitForSeconds(1.0f) ;
		EventMode(false) ;
		st06_input_02_obj.SetActive(false) ;
		up_screen.sc00_drawer_open[1].GetComponent<Collider>().enabled = true ;

		// Marks the drawer open before the bottle-ship view is shown.
		Sc00_Drawer_Open(true,true) ;
		UpscreenClose() ;
		UpscreenShow("Sc00_BottleShip","upscreen") ;
		TextShow("Stage",0) ;
	}

	//----------------------------------------------
	//イベント発火ロケーション
	//----------------------------------------------
	//イントロ１
	private void Intro_Event01(){
		// Hides the top toolbar for the intro; the bottom toolbar is turned back on by the later
		// intro steps.
		ui.tool.top.obj.SetActive(false) ;
		UpscreenShow("TextUp","upscreen") ;
		TextShow("Intro",0) ;
	}
	//イントロ２
	private IEnumerator Intro_Event02(){
		EventMode(true) ;
		// Waits for the whole fade before the screens are turned back on.
		yield return StartCoroutine(black_fade.FadeOut(2.0f,1.0f,0.0f)) ;

		ui.tool.bottom.obj.SetActive(true) ;
		ScreenActive(true) ;
		yield return new WaitForSeconds(0.5f) ;

		UpscreenShow("TextUp","upscreen") ;
		TextShow("Intro",4) ;
	}
	//イントロ４
	private IEnumerator Intro_Event03(){
		EventMode(true) ;
		yield return StartCoroutine(black_fade.FadeIn(2.0f,0.0f,1.0f)) ;

		ui.tool.bottom.obj.SetActive(true) ;
		ScreenActive(true) ;
		yield return new WaitForSeconds(0.5f) ;

		UpscreenShow("TextUp","upscreen") ;
		TextShow("Intro",16) ;
	}
	//入口１
	private IEnumerator Entrance_Event01(){
		EventMode(true) ;
		yield return new WaitForSeconds(2.0f) ;
		ui.tool.bottom.obj.SetActive(true) ;
		ScreenActive(true) ;
		yield return new WaitForSeconds(0.5f) ;

		UpscreenShow("TextUp","upscreen") ;
		TextShow("Entrance",0) ;
		// Changes the first move button's sprite to 1 and turns off its 2D collider, so it can't
		// be tapped.
		ui.map.move_btns[0].GetComponent<NGUISpriteController>().ChangeNum(1) ;
		ui.map.move_btns[0].GetComponent<Collider2D>().enabled = false ;
	}
	//入口２
	private IEnumerator Entrance_Event02(){
		EventMode(true) ;
		// The location changes before the fade starts.
		LocationMove("0") ;
		yield return StartCoroutine(black_fade.FadeOut(2.0f,1.0f,0.0f)) ;

		ui.tool.bottom.obj.SetActive(true) ;
		ScreenActive(true) ;

		UpscreenShow("TextUp","upscreen") ;
		TextShow("Entrance",4) ;
	}

	//クリア１
	private IEnumerator ClearEvent(){
		// Hides the map button and locks input for the whole door sequence; the door collider goes
		// off so it can't be tapped again.
		ui.map.btn_map.SetActive(false) ;
		EventMode(true) ;
		AudioController.Play("comm_key") ;
		yield return new WaitForSeconds(1.0f) ;

		AudioController.Play("st05_door");
		st06_door_base.GetComponent<Collider>().enabled = false ;
		st06_door_move[0].PlayForward() ;
		st06_door_move[1].PlayForward() ;
		yield return new WaitForSeconds(1.0f) ;

		st06_door_move[1].PlayReverse() ;
		st06_door_move[2].PlayForward() ;
		yield return new WaitForSeconds(2.0f) ;

		yield return StartCoroutine(black_fade.FadeIn(2.0f,0.0f,1.0f)) ;
		ui.tool.bottom.obj.SetActive(true) ;
		ScreenActive(true) ;

		UpscreenShow("TextUp","upscreen") ;
		TextShow("Clear",0) ;
		// Set last, so StageClear can start only on a back press after the clear text.
		clear_flg = true ;
	}
}
