/*
 * Runs one puzzle room in which clicks on 3D objects are routed by name in Gimmic to pickup and
 * use handlers. Those handlers check the inventory through item.item_state, consume and grant
 * items, and start coroutines that lock input with EventMode, play sounds, swap objects and then
 * open an upscreen or text. get_coin records which of the two partial coins are held so that they
 * merge into item_coin_03, and event_flg tracks the ending. The order is: Start fades in and shows
 * the intro, the first back press closes the intro, and OpenDoor sets event_flg to 1. The next
 * back press then runs ClearEvent, which sets clear_flg, and the back press after that starts
 * StageClear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manager07 : GameManager
{
    /*
        ゲーム用変数
     */

    // 暗転用パネル
    public UI_Fade black_fade;
    // イベント管理（画面クリックを無効にできる）
    private int event_flg;

    // st07のオブジェクト
    // ボトルのボトル
    public GameObject st07_bottle;
    // 栓抜き
    public GameObject st07_openner;
    // スタート部屋の鍵
    public GameObject st07_roomkey;
    // ボトルのパズル
    public GameObject st07_up_bottle;
    // パズル用紐（1は最初のオブジェクト、2は引っ張る途中のオブジェクト、3は引っ張り終わったオブジェクト）
    public GameObject[] st07_pull;
    // 偽時計（「0」は最初のオブジェクト、「1」は壊れたオブジェクト）
    public GameObject[] st07_open_clock_dummy;
    // 時計のパズル（「0」は時計の竜頭、「1」は時計の盤の部分、時計の盤は壊すので物のタグを付けないとバグが出る事に注意）
    public GameObject[] st07_open_clock;
    // コイン（偽の時計の方に置くもの）
    public GameObject st07_get_coin;
    // コが入るパズルのコイン
    public GameObject[] st07_set_coin;
    // 扉の隠し場
    public GameObject st07_door_base;
    // スタート部屋の扉（0は鍵がぶつかってしまう部分の音が鳴らないように外すオブジェクト。）
    public TweenAlpha[] st07_door_move;

    /***
     * 変数
     * get_coin=コインを取った回数（1回目なら右、2回目なら左、2つ取り終わったら右左を持っている判定になり、それ以外は普通に棚の中に隠し場がある事になる）
     ***/
    private int get_coin;

    // 確突き最初のオブジェクト
    public GameObject st07_input_01_obj;
    // 数字パズル
    public St07_Input_02 st07_input_02;
    // ボタン
    public GameObject[] st07_btn_input_02;
    // 数字パズル中身
    public GameObject st07_input_02_obj;
    // 数字パズルのボタン
    public GameObject[] st07_btn_input_03;
    // 数字パズル中身
    public GameObject st07_input_03_obj;

    /// <summary>
    /// Each step is awaited in turn, so the intro only appears after the base start, the screen
    /// fade and the toolbar fade have all finished.
    /// </summary>
    protected override IEnumerator Start()
    {
        // The panel is initialised before the first yield, so it is ready before the base start
        // runs.
        black_fade.Init();

		//新規ゲーム
        yield return StartCoroutine(base.Start());

        yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));

		// With a 0.01 second duration, the toolbar appears almost at once.
		yield return StartCoroutine(ToolbarFade(mode:"in",fade_time:0.01f));

        Intro_Event();
    }

    /// <summary>
    /// Empty, so this stage has no per-frame logic of its own.
    /// </summary>
    protected override void StageUpdate()
    {
        
    }

    // ギミック(1ステージに複数が経由で呼ばれる形 処理実行後に呼ぶ関数が重複のエラー対策)
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
        // The base handling runs first, and the stage-specific branching below only adds to it.
        base.Gimmic(obj3d,obj2d);
        
        // 3D空間のオブジェクトを格納する変数
		string obj_name_3D = string.Empty;
		// 2D空間のオブジェクトを格納する変数
		string obj_name_2D = string.Empty;

		// クリックした3D空間のオブジェクト名を取得
		if ( obj3d != null ){
			obj_name_3D = obj3d.name;
            // The names must match the scene object names exactly. Any other name falls through to
            // default and does nothing.
            switch(obj_name_3D)
            {
                // 3D空間のオブジェクトの名前で分岐
                // 上の画面用説明文
                case "St07_Up_Dummy":
                    TextShow("Stage",16);//棚のテキスト
                    break;
                // 壊れたボトル
                case "St07_Bottle":
                    GetBottle_01();
                    break;
                // 栓抜き
                case "St07_Openner":
                    GetOpenner_01();
                    break;
                // パズル紐1
                case "St07_Pull_01":
                    // Clicking the first pull object does not act directly; UseOpenner decides by
                    // checking the inventory for the opener.
                    UseOpenner();
                    break;
                // コイン2
                case "Sc02_Get_Coin":
                    GetCoin_02();
                    break;
                // 鍵
                case "St07_RoomKey":
                    GetRoomKey();
                    break;
                // 数字パズル
                case "St07_SetCoin_01":
                    UseCoin();
                    break;
                // 鍵の箱
                case "Up_DoorBase":
                    UseRoomKey();
                    break;
                // ボトルの栓
                case "St07_BottleTop":
                    // Clicking the bottle top only closes the current text.
                    TextClose();
                    break;
                // 右の扉
                case "Up_DoorBase_03":
                    TextShow("Stage",4);
                    break;
                default:
                break;
            }
		}
        
		// クリックした2D空間のオブジェクト名を取得
		if ( obj2d != null ){
			obj_name_2D = obj2d.name;
			// Only default is present, so 2D clicks get no stage-specific handling beyond the base
			// call.
			switch (obj_name_2D) {
				// 2D空間のオブジェクトの名前で分岐
				default:
				break;
			}
		}
    }
    
    // タップしたときのオブジェクトの判定その2
    public override void TapBtnAction()
    {
        base.TapBtnAction();
    }

    //  バックしたとき用
	public override void BackBtnAction(){
        // The checks are independent and run in order, so one press can both start StageClear and
        // handle the other flags if several are set.
        base.BackBtnAction();

        if(clear_flg)
        {
            // 最初にボタンを消し、遷移処理に移る
            StartCoroutine(StageClear());
        }
        // Runs once, on the first back press after the intro, to restore the map button and unlock
        // input. Setting intro_flg stops it from running again.
        if(!intro_flg)
        {
            ui.map.btn_map.SetActive(true);
            EventMode(false);
            intro_flg = true;
        }
        if(event_flg == 1)
        {
            // The flag moves to 2 before the coroutine starts, so repeated back presses cannot
            // start ClearEvent twice.
            event_flg = 2;
            StartCoroutine(ClearEvent());
        }
    }
    
    // 特定の位置についたら判定（要GlobalSetting）
	public override void LocationEvent(int screen_num){
		base.LocationEvent(screen_num);
        // Both cases are empty, so arriving at any screen adds nothing beyond the base handling.
        switch (screen_num)
        {
            case 2:     // 下画面
                break;
            default:
                break;
        }
	}
    /*
        ギミック関数
    */
    // 壊れたボトル
    public void GetBottle_01()
    {
        // The scene copy is hidden and the item is added to the inventory. The upscreen is then
        // closed and reopened on the item's picture, with its text.
        st07_bottle.SetActive(false);
        ItemGet("item_bottole_01",true);
        UpscreenClose();
        UpscreenShow("item_bottole_01","item");
        TextShow("Item",2);
    }

    // 栓抜き
    public void GetOpenner_01()
    {
        st07_openner.SetActive(false);
        ItemGet("item_openner_01",true);
        UpscreenClose();
        UpscreenShow("item_openner_01","item");
        TextShow("Item",0);
    }

    // コイン1
    public void GetCoin_01()
    {
        // 空き瓶は使うだけなので、ここで使わせて良い。
        ItemUse("item_bottole_01");
        // The value 2 means that GetCoin_02 ran first and item_coin_02 is held. That coin is
        // consumed and replaced by the merged item_coin_03, and get_coin becomes 3.
        if(get_coin==2)
        {
            ItemUse("item_coin_02");
            ItemGet("item_coin_03",true);
            UpscreenClose();
            UpscreenShow("item_coin_03","item");
            TextShow("Item",4);
            get_coin=3;
        }
        else
        {
            // Otherwise this is the first coin, and get_coin becomes 1 so that GetCoin_02 knows to
            // merge later.
            ItemGet("item_coin_01",true);
            UpscreenClose();
            UpscreenShow("item_coin_01","item");
            TextShow("Item",4);
            get_coin=1;
        }
    }

    // コイン2
    public void GetCoin_02()
    {
        // 偽の時計を元に戻す
        st07_open_clock_dummy[0].SetActive(false);
        st07_open_clock_dummy[1].SetActive(true);
        // Colliderを実物のコインだけに付け替え
        st07_get_coin.GetComponent<Collider>().enabled = false;
        st07_get_coin.GetComponent<SpriteRenderer>().enabled = true;
        // This mirrors GetCoin_01. If GetCoin_01 ran first (value 1), item_coin_01 becomes
        // item_coin_03; otherwise the value becomes 2.
        if(get_coin==1)
        {
            ItemUse("item_coin_01");
            ItemGet("item_coin_03",true);
            UpscreenClose();
            UpscreenShow("item_coin_03","item");
            TextShow("Item",6);
            get_coin=3;
        }
        else
        {
            ItemGet("item_coin_02",true);
            UpscreenClose();
            UpscreenShow("item_coin_02","item");
            TextShow("Item",6);
            get_coin=2;
        }
    }

    // 鍵
    public void GetRoomKey()
    {
        st07_roomkey.SetActive(false);
        ItemGet("item_roomkey_02",true);
        UpscreenClose();
        UpscreenShow("item_roomkey_02","item");
        TextShow("Item",8);
    }

    // 栓抜きを使う（2回目以降も判定させるので、使わせない）
    public void UseOpenner()
    {
        // Once the opener is consumed, the check fails, so later clicks on the pull object only
        // show text 6.
        if(item.item_state.Contains("item_openner_01"))
        {
            ItemUse("item_openner_01");
            ItemUse("item_bottle_01");
            StartCoroutine(OpenPull());
        }
        else
        {
            TextShow("Stage",6);
        }
    }

    // コインを使う
    public void UseCoin()
    {
        // The full coin is required. Holding only one half gives text 14, and holding neither
        // gives text 12.
        if(item.item_state.Contains("item_coin_03"))
        {
            ItemUse("item_coin_03");
            StartCoroutine(ShowInput_03());
        }
        else if(item.item_state.Contains("item_coin_01")||item.item_state.Contains("item_coin_02"))
        {
            TextShow("Stage",14);
        }
        else
        {
            TextShow("Stage",12);
        }
    }

    // 鍵を使う
    public void UseRoomKey()
    {
        // The key is consumed here, and OpenDoor plays out the rest of the ending.
        if(item.item_state.Contains("item_roomkey_02"))
        {
            // 音を鳴らす
			AudioController.Play("comm_key");
            ItemUse("item_roomkey_02");
            StartCoroutine(OpenDoor());
        }
        else
        {
            TextShow("Stage",4);
        }
    }
    
    // ★引き出しを開ける処理
    public void InputClear01()
    {
        StartCoroutine(OpenLockSc02Drawer());
    }

    // ★数字パズルのボタン
    public void InputAction02(int num)
    {
        StartCoroutine(BtnPush02(num));
    }

    // パズルのクリアにかかる時間の関係でボタンを押すのを少しだけ無効化
    private IEnumerator BtnPush02(int num)
    {
        // Every button's collider is disabled for 0.1 seconds while the pressed sprite of button
        // num is shown. num must be a valid index into st07_btn_input_02.
        for(int i=0;i<st07_btn_input_02.Length;i++)
        {
            st07_btn_input_02[i].GetComponent<Collider>().enabled = false;
        }
        st07_btn_input_02[num].GetComponent<SpriteRenderer>().enabled = true;
        yield return new WaitForSeconds(0.1f);
        for(int i=0;i<st07_btn_input_02.Length;i++)
        {
            st07_btn_input_02[i].GetComponent<Collider>().enabled = true;
        }
        st07_btn_input_02[num].GetComponent<SpriteRenderer>().enabled = false;
        // The buttons are re-enabled before ToggleInput, so if the toggle leads to something that
        // disables them again, as OpenLockClock does, this loop does not undo it.
        st07_input_02.ToggleInput(num);
        AudioController.Play("st07_clock");
    }
    // ★時計ギミックを解く
    public void InputClear02()
    {
        StartCoroutine(OpenLockClock());
    }    
	// ★数字パズルを解く
    public void InputClear03()
    {
        StartCoroutine(OpenLockSc01Drawer());
    }

    // アップドアを見るやつ
    public void UpDoor02()
    {
        // The map is closed first so that it does not remain open over the door view.
        ui.map.MapToggle(false);
        UpscreenClose();
		UpscreenShow("St07_Door_02", "upscreen");
    }
    public void UpDoor03()
    {
        ui.map.MapToggle(false);
        UpscreenClose();
		UpscreenShow("St07_Door_03", "upscreen");
    }

    // ★引き出しを開ける処理
    private IEnumerator OpenLockSc02Drawer()
    {
        // Input stays locked for one second while the clear sound plays. After that the input
        // object is hidden and element 5 of sc02_drawer_open becomes clickable.
        EventMode(true);   // 画面操作禁止
        AudioController.Play("input_clear");
        yield return new WaitForSeconds(1f);
        EventMode(false);   // 画面操作許可
        st07_input_01_obj.SetActive(false);
        up_screen.sc02_drawer_open[5].GetComponent<Collider>().enabled = true;// 引き出しを開けられるようにする
        UpscreenClose();
        UpscreenShow("Sc02_Cabinet", "upscreen");
        TextShow("Stage",0);
    }

    // 栓抜きを使う処理
    private IEnumerator OpenPull()
    {
        // This is a five-step timeline, one second per step, with input locked throughout.
        EventMode(true);   // 画面操作禁止
        st07_pull[0].GetComponent<SpriteRenderer>().enabled = true;
        // The collider is disabled at once, so the pull object cannot be clicked again while the
        // animation runs.
        st07_pull[0].GetComponent<Collider>().enabled = false;
        yield return new WaitForSeconds(1f);
        AudioController.Play("st11_magnet");
        st07_pull[0].SetActive(false);
        st07_pull[1].SetActive(true);
        yield return new WaitForSeconds(1f);
        AudioController.Play("st07_cork");
        st07_pull[1].SetActive(false);
        yield return new WaitForSeconds(1f);
        // A y scale of -1 flips the bottle vertically, and it is then placed at a fixed local
        // position.
        st07_up_bottle.transform.localScale =new Vector3(1,-1,1);
        st07_up_bottle.transform.localPosition =new Vector3(-0.32f,1.38f,-0.01f);
        yield return new WaitForSeconds(1f);
        st07_pull[2].SetActive(true);
        yield return new WaitForSeconds(1f);
        EventMode(false);   // 画面操作許可
        // The coin is granted only after input is unlocked. GetCoin_01 chooses between the half
        // and the merged coin using get_coin.
        GetCoin_01();
    }

    // 時計ギミックを解く
    private IEnumerator OpenLockClock()
    {
        // Disabling every puzzle button here stops further presses once the clock puzzle is
        // solved.
        for(int i=0;i<st07_btn_input_02.Length;i++)
        {
            st07_btn_input_02[i].GetComponent<Collider>().enabled = false;
        }
        EventMode(true);   // 画面操作禁止
        AudioController.Play("input_clear");
        yield return new WaitForSeconds(1f);
        UpscreenClose();
        UpscreenShow("Sc02_Clock","upscreen");
        AudioController.Play("st07_open");
        // 竜頭を開く
        st07_open_clock[0].GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(1f);
        // 時計の盤を開く（壊れたように表現したいので）
        st07_open_clock[1].GetComponent<TweenAlpha>().PlayForward();
        yield return new WaitForSeconds(1f);
        EventMode(false);   // 画面操作許可
        TextShow("Stage",0);// ポップアップテキスト削除の設定
        // The dummy and the coin appear only after both tweens have played. GetCoin_02 later swaps
        // dummy 0 for dummy 1 and turns off the coin's collider.
        st07_open_clock_dummy[0].SetActive(true);
        st07_get_coin.SetActive(true);
    }

    // 数字パズルを表示する
    private IEnumerator ShowInput_03()
    {
        // The coin slot animates in three one-second stages: element 1 is replaced by element 2,
        // then element 3 appears.
        EventMode(true);   // 画面操作禁止
        st07_set_coin[0].SetActive(true);
        st07_set_coin[1].GetComponent<SpriteRenderer>().enabled = true;
        st07_set_coin[1].GetComponent<Collider>().enabled = false;
        AudioController.Play("st07_setcoin");
        yield return new WaitForSeconds(1f);
        AudioController.Play("st07_slide");
        st07_set_coin[1].SetActive(false);
        st07_set_coin[2].SetActive(true);
        yield return new WaitForSeconds(1f);
        st07_set_coin[3].SetActive(true);
        yield return new WaitForSeconds(1f);
        EventMode(false);   // 画面操作許可
        TextShow("Stage",10);// ポップアップテキスト削除の設定
        // The number buttons are turned on only after input is unlocked, which takes about three
        // seconds in total.
        for(int i=0;i<st07_btn_input_03.Length;i++){
            st07_btn_input_03[i].SetActive(true);
        }
    }

    // 数字パズルの処理
    private IEnumerator OpenLockSc01Drawer()
    {
        // This matches OpenLockSc02Drawer, but it hides the second puzzle and enables element 5 of
        // sc01_drawer_open.
        EventMode(true);   // 画面操作禁止
        AudioController.Play("input_clear");
        yield return new WaitForSeconds(1f);
        EventMode(false);   // 画面操作許可
        st07_input_03_obj.SetActive(false);
        up_screen.sc01_drawer_open[5].GetComponent<Collider>().enabled = true;// 引き出しを開けられるようにする
        UpscreenClose();
        UpscreenShow("Sc01_Cabinet", "upscreen");
        TextShow("Stage",0);// テキストを消す設定
    }

    // ドアを開ける処理
    private IEnumerator OpenDoor()
    {
        // The map button is hidden and input is locked for the rest of the stage, because
        // EventMode is not set back to false here.
        ui.map.btn_map.SetActive(false);
        EventMode(true);   // 画面操作禁止
        // 音を鳴らす
		AudioController.Play("comm_key");
        yield return new WaitForSeconds(1f);
        // 音を鳴らす
		AudioController.Play("st05_door");
        st07_door_base.GetComponent<Collider>().enabled =false;
        st07_door_move[0].PlayForward();
        st07_door_move[1].PlayForward();
        yield return new WaitForSeconds(1f);
        // Door part 1 fades in and then back out over one second, while part 2 starts fading in.
        st07_door_move[1].PlayReverse();
        st07_door_move[2].PlayForward();
        yield return new WaitForSeconds(2f);
        ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
        TextShow("Clear",0);
        // From this value, the next back press starts ClearEvent.
        event_flg =1;
    }
    
    // 最初に実行する処理
    private void Intro_Event()
    {
        // The top toolbar is hidden while the intro text is shown. The first back press later ends
        // the intro through intro_flg.
        ui.tool.top.obj.SetActive(false);
		UpscreenShow("TextUp","upscreen");
        TextShow("Intro",0);
    }
    // クリア時の演出
    IEnumerator ClearEvent()
    {
        EventMode(true);   // 画面操作禁止
        // The fade is awaited, so the clear text only appears once the panel reaches full alpha
        // after two seconds.
        yield return StartCoroutine(black_fade.FadeIn(duration:2f, delay:0f, alpha:1));
        ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");
        TextShow("Clear",4);
        // After this, the next back press starts StageClear.
        clear_flg = true;
    }
}
