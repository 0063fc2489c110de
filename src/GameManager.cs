using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
#if UNITY_IOS
using UnityEngine.iOS;
using ShopUtility;
#endif
using UnityEngine.Purchasing;
using AdExtension;

public class GameManager : GameEngine
{
	//ゲーム開始イベント発生場所（1階エントランス：0 ～ 2階バスルーム：7，他は未確認）
	public int start_location;

	public bool intro_flg { get; set; }
	public bool clear_flg { get; set; }
	//ヒント文章取得
	public string hint_dl { get; set; }
	public string answer_dl { get; set; }
	public string hint2_dl { get; set; }

	public bool talk_flg { get; set;} //会話の場合のフラグ received or answered

	public bool gimmic_limiter { get; set; }

	protected virtual IEnumerator Start ()
	{
		ui.InitUI ();
		item.InitItem ();
		screen.InitScreen ();
		up_screen.InitUpscreen ();
		screen.blocker.SetActive (true);
		LocationMove (start_location.ToString ());
		MapButtonLimit ();
		yield return new WaitForSeconds (1f);
		InitStage ();
		StartCoroutine (AdsInit ());
		yield return StartCoroutine (HintTextInit (stage_num));
	}

	void Update ()
	{
		if (Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			Camera uiCamera = ui_camera.GetComponent<Camera>();
			Vector3 worldPoint = uiCamera.ScreenToWorldPoint(Input.mousePosition);
			Collider2D col = Physics2D.OverlapPoint(worldPoint);

			if (col) Gimmic(null, col.transform);
			else if (Physics.Raycast (ray, out hit, Mathf.Infinity)) Gimmic(hit.transform, null);
		}

		StageUpdate ();
	}



	protected virtual void StageUpdate ()
	{
	}



	protected void InitStage ()
	{
	}

	protected IEnumerator AdsInit ()
	{
		//広告初期化
		if (AdManager.Instance != null) AdManager.Instance.Init ();
		yield return null;
	}

	protected IEnumerator HintTextInit (int num)
	{
		yield return ui.text_dl.Init (num, new string[] {
			"hint01"
		});
		hint_dl = ui.text_dl.GetData ("hint");

		yield return ui.text_dl.Init (num, new string[] {
			"answer"
		});
		answer_dl = ui.text_dl.GetData ("answer");
		yield return ui.text_dl.Init (num, new string[] {
			"hint02"
		});
		hint2_dl = ui.text_dl.GetData ("hint");

		ui.hint.SetHintText (hint_dl, answer_dl, hint2_dl);
	}





	protected virtual void Gimmic (Transform obj3d = null, Transform obj2d = null) {
		string obj_name3d = string.Empty;
		string obj_name2d = string.Empty;

		if (gimmic_limiter) return;

		if (obj3d != null) {
			obj_name3d = obj3d.name;

			for (int i = 0; i < up_screen.objects.Count; i++) {
				if (up_screen.objects[i].transform.name == obj_name3d) {
					AudioController.Play("upscreen");
					UpscreenShow(obj_name3d, "upscreen");
				}
			}

			switch (obj_name3d) {
			case "Sc01_Picture": TextShow ("Common_01"); break;
			case "Sc00_Drawer_Open": Sc00_Drawer_Open (false); break;
			case "Sc00_Drawer_Close": TextClose (); Sc00_Drawer_Open (true); break;
			case "Sc01_Drawer_Open_01": Sc01_Cabinet_Open (1, false); break;
			case "Sc01_Drawer_Close_01": TextClose (); Sc01_Cabinet_Open (1, true); break;
			case "Sc01_Drawer_Open_02": Sc01_Cabinet_Open (2, false); break;
			case "Sc01_Drawer_Close_02": TextClose (); Sc01_Cabinet_Open (2, true); break;
			case "Sc01_Drawer_Open_03": Sc01_Cabinet_Open (3, false); break;
			case "Sc01_Drawer_Close_03": TextClose (); Sc01_Cabinet_Open (3, true); break;
			case "Sc02_Drawer_Open_01": Sc02_Cabinet_Open (1, false); break;
			case "Sc02_Drawer_Close_01": TextClose (); Sc02_Cabinet_Open (1, true); break;
			case "Sc02_Drawer_Open_02": Sc02_Cabinet_Open (2, false); break;
			case "Sc02_Drawer_Close_02": TextClose (); Sc02_Cabinet_Open (2, true); break;
			case "Sc02_Drawer_Open_03": Sc02_Cabinet_Open (3, false); break;
			case "Sc02_Drawer_Close_03": TextClose (); Sc02_Cabinet_Open (3, true); break;
			case "Sc06_Bed_Open": Sc06_Bed_Open (false); break;
			case "Sc06_Bed_Close": TextClose (); Sc06_Bed_Open (true); break;
			case "Sc06_Drawer_Open_01": Sc06_Cabinet_Open (1, false); break;
			case "Sc06_Drawer_Close_01": TextClose (); Sc06_Cabinet_Open (1, true); break;
			case "Sc06_Drawer_Open_02": Sc06_Cabinet_Open (2, false); break;
			case "Sc06_Drawer_Close_02": TextClose (); Sc06_Cabinet_Open (2, true); break;
			case "Sc06_Drawer_Open_03": Sc06_Cabinet_Open (3, false); break;
			case "Sc06_Drawer_Close_03": TextClose (); Sc06_Cabinet_Open (3, true); break;
			case "Sc06_Pillow_Open_01": Sc06_Pillow_Open (1, false); break;
			case "Sc06_Pillow_Close_01": TextClose (); Sc06_Pillow_Open (1, true); break;
			case "Sc06_Pillow_Open_02": Sc06_Pillow_Open (2, false); break;
			case "Sc06_Pillow_Close_02": TextClose (); Sc06_Pillow_Open (2, true); break;
			case "Sc07_ShelfDoor_Open_01": Sc07_Shelf_01_Open (1, false); break;
			case "Sc07_ShelfDoor_Close_01": TextClose (); Sc07_Shelf_01_Open (1, true); break;
			case "Sc07_ShelfDoor_Open_02": Sc07_Shelf_01_Open (2, false); break;
			case "Sc07_ShelfDoor_Close_02": TextClose (); Sc07_Shelf_01_Open (2, true); break;
			case "Sc07_ShelfDoor_Open_03": Sc07_Shelf_02_Open (false); break;
			case "Sc07_ShelfDoor_Close_03": TextClose (); Sc07_Shelf_02_Open (true); break;
			case "Sc07_Handle_Open_01": Sc07_Shower_Open (1, false); break;
			case "Sc07_Handle_Close_01": TextClose (); Sc07_Shower_Open (1, true); break;
			case "Sc07_Handle_Open_02": Sc07_Shower_Open (2, false); break;
			case "Sc07_Handle_Close_02": TextClose (); Sc07_Shower_Open (2, true); break;
			case "Sc08_Pillow_Open": Sc08_Pillow_Open(false); break;
			case "Sc08_Pillow_Close": TextClose (); Sc08_Pillow_Open(true); break;
			case "Sc08_Bed_Open": Sc08_Bed_Open(false); break;
			case "Sc08_Bed_Close": TextClose (); Sc08_Bed_Open(true); break;
			case "Sc09_Piano_Open": Sc09_Piano_Open(false); break;
			case "Sc09_Piano_Close": TextClose (); Sc09_Piano_Open(true); break;
			case "Sc09_Drawer_Open_01": Sc09_Cabinet_Open (1, false); break;
			case "Sc09_Drawer_Close_01": TextClose (); Sc09_Cabinet_Open (1, true); break;
			case "Sc09_Drawer_Open_02": Sc09_Cabinet_Open (2, false); break;
			case "Sc09_Drawer_Close_02": TextClose (); Sc09_Cabinet_Open (2, true); break;
			case "Sc09_Drawer_Open_03": Sc09_Cabinet_Open (3, false); break;
			case "Sc09_Drawer_Close_03": TextClose (); Sc09_Cabinet_Open (3, true); break;
			case "Sc11_WineShelf_Open": Sc11_WineShelf_01_Open (false); break;
			case "Sc11_WineShelf_Close": TextClose (); Sc11_WineShelf_01_Open (true); break;
			case "Sc11_Drawer_Open_01": Sc11_Cabinet_Open (1, false); break;
			case "Sc11_Drawer_Close_01": TextClose (); Sc11_Cabinet_Open (1, true); break;
			case "Sc11_Drawer_Open_02": Sc11_Cabinet_Open (2, false); break;
			case "Sc11_Drawer_Close_02": TextClose (); Sc11_Cabinet_Open (2, true); break;
			case "Sc11_Drawer_Open_03": Sc11_Cabinet_Open (3, false); break;
			case "Sc11_Drawer_Close_03": TextClose (); Sc11_Cabinet_Open (3, true); break;
			default: break;
			}
			StartCoroutine (GimmicLimiter ());
		}

		if (obj2d != null) {
			obj_name2d = obj2d.name;
		}
	}




	public virtual void TapBtnAction() {
		if (ui.text.text_completed) {
			ui.text.text_gimmic = "";
		}
	}

	public virtual void BackBtnAction() {
		CommonText (up_screen.now_up);
		if (up_screen.sc00_drawer_open[0].activeSelf) Sc00_Drawer_Open (false, false);
		Sc01_Cabinet_Open (0, false, false);
		Sc02_Cabinet_Open (0, false, false);
		if (up_screen.sc06_bed_open[0].activeSelf) Sc06_Bed_Open (false, false);
		Sc06_Cabinet_Open (0, false, false);
		Sc06_Pillow_Open (0, false, false);
		Sc07_Shelf_01_Open (0, false, false);
		if (up_screen.sc07_shelf_02_open[0].activeSelf) Sc07_Shelf_02_Open (false, false);
		if (up_screen.sc08_pillow_open[0].activeSelf) Sc08_Pillow_Open(false, false);
		if (up_screen.sc08_bed_open[0].activeSelf) Sc08_Bed_Open(false, false);
		if (up_screen.sc09_piano_open[0].activeSelf) Sc09_Piano_Open(false, false);
		Sc09_Cabinet_Open (0, false, false);
		if (up_screen.sc11_wineshelf_open[0].activeSelf) Sc11_WineShelf_01_Open(false, false);
		Sc11_Cabinet_Open (0, false, false);
	}


	public virtual void LocationEvent(int screen_num) {
		switch (screen_num) {
		case 6: AudioController.Stop("comm_shower"); Sc07_Shower_Open(0, false, false); break;
		default: break;
		}
	}

	public void LocationMove(string move) {
		int now_location = screen.now_screen;

		switch (move) {
		case "left":
			switch (now_location) {
			case 0: screen.ScreenMove(15); break; //階段（前1Fへ）
			case 1: screen.ScreenMove(0); break; //TOP（前1Fへ）
			case 3: screen.ScreenMove(4); break; //ダイニング（前1Fへ）
			case 7: screen.ScreenMove(6); break; //バスルーム（前ゲストルームへ）
			case 9: screen.ScreenMove(8); break; //マスタールーム（前シャワールームへ）
			case 12: screen.ScreenMove(11); break; //キッチン（前通路へ）
			case 13: screen.ScreenMove(12); break; //用廊下（前通路へ）
			default: break;
			}
			break;
		case "right":
			switch (now_location) {
			case 0: screen.ScreenMove(1); break; //1Fエントランス（前TOPへ）
			case 4: screen.ScreenMove(3); break; //1Fキッチン（前ダイニングへ）
			case 6: screen.ScreenMove(7); break; //ゲストルーム（前バスルームへ）
			case 8: screen.ScreenMove(9); break; //シャワールーム（前マスタールームへ）
			case 11: screen.ScreenMove(12); break; //通路（前キッチンへ）
			case 12: screen.ScreenMove(13); break; //地下（前用廊下へ）
			case 15: screen.ScreenMove(0); break; //前階段（前1Fへ）
			default: break;
			}
			break;
		case "center": break;
		case "entrance": AudioController.Play("btn_door"); StartCoroutine(FadeLocationMove(0)); return; //1F：エントランス
		case "guest": AudioController.Play("btn_door"); StartCoroutine(FadeLocationMove(6)); return; //2F：ゲストルーム
		case "stairs": AudioController.Play("btn_door"); StartCoroutine(FadeLocationMove(2)); return; //1F：階段
		case "mezzanine": AudioController.Play("btn_door"); StartCoroutine(FadeLocationMove(5)); return; //1.5F：中2階
		case "dining": AudioController.Play("btn_move"); screen.ScreenMove(3); MapButtonLimit(); break; //1F：ダイニング
		case "kitchen": AudioController.Play("btn_move"); screen.ScreenMove(4); MapButtonLimit(); break; //1F：キッチン
		case "basement": AudioController.Play("btn_door"); StartCoroutine(FadeLocationMove(12)); return;
		case "control": AudioController.Play("btn_door"); StartCoroutine(FadeLocationMove(10)); return; //地下：控え室
		case "master": AudioController.Play("btn_door"); StartCoroutine(FadeLocationMove(8)); return; //2F：マスタールーム
		case "hall": AudioController.Play("btn_door"); StartCoroutine(FadeLocationMove(14)); return; //前廊下
		default:
			screen.ScreenMove(int.Parse(move));
			break;
		}

		now_location = screen.now_screen;

		//ロケーション移動時のイベント一覧
		LocationEvent(now_location);

		//画面下部ロケーションスタンプ変更
		ui.tool.ChangeLocationLabel(screen.screen_name[screen.now_screen]);
		ui.tool.ChangeBtnMove(screen.now_screen);
	}

	public IEnumerator FadeLocationMove(int num) {
		int now_location = screen.now_screen;


		EventMode(true);
		ui.map.btn_map.SetActive(false);
		yield return StartCoroutine(ui.fade.FadeIn(1.5f, 0f, 1f));
		screen.ScreenMove(num);
		MapButtonLimit();
		yield return new WaitForSeconds(1f);
		if (num == 12) AudioController.SetCategoryVolume("BGM", 0.4f);
		else AudioController.SetCategoryVolume("BGM", 1f);
		yield return StartCoroutine(ui.fade.FadeOut(1.5f, 1f, 0f));
		EventMode(false);
		ui.map.btn_map.SetActive(true);

		now_location = screen.now_screen;

		//ロケーション移動時のイベント一覧
		LocationEvent(now_location);

		//画面下部ロケーションスタンプ変更
		ui.tool.ChangeLocationLabel(screen.screen_name[screen.now_screen]);
		ui.tool.ChangeBtnMove(screen.now_screen);
	}

	public void MapButtonLimit() {
		int now_location = screen.now_screen;

		for (int i = 0; i < ui.map.move_btns.Length; i++) {
			if (ui.map.move_btns[i].GetComponent<UI2DSprite>().color.a >= 0.999f) {
				ui.map.move_btns[i].GetComponent<NGUISpriteController>().ChangeNum (0);
				ui.map.move_btns[i].GetComponent<Collider2D>().enabled = true;
			}
		}



		switch (now_location) {
		case 0:
			ui.map.move_btns[0].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[0].GetComponent<Collider2D>().enabled = false;
			break;
		case 1:
			ui.map.move_btns[0].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[0].GetComponent<Collider2D>().enabled = false;
			break;
		case 2:
			ui.map.move_btns[1].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[1].GetComponent<Collider2D>().enabled = false;
			break;
		case 3:
			ui.map.move_btns[3].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[3].GetComponent<Collider2D>().enabled = false;
			break;
		case 4:
			ui.map.move_btns[2].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[2].GetComponent<Collider2D>().enabled = false;
			break;
		case 5:
			ui.map.move_btns[7].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[7].GetComponent<Collider2D>().enabled = false;
			break;
		case 6:
			ui.map.move_btns[8].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[8].GetComponent<Collider2D>().enabled = false;
			break;
		case 7:
			ui.map.move_btns[8].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[8].GetComponent<Collider2D>().enabled = false;
			break;
		case 8:
			ui.map.move_btns[6].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[6].GetComponent<Collider2D>().enabled = false;
			break;
		case 9:
			ui.map.move_btns[6].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[6].GetComponent<Collider2D>().enabled = false;
			break;
		case 10:
			ui.map.move_btns[5].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[5].GetComponent<Collider2D>().enabled = false;
			break;
		case 11:
			ui.map.move_btns[9].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[9].GetComponent<Collider2D>().enabled = false;
			break;
		case 12:
			ui.map.move_btns[9].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[9].GetComponent<Collider2D>().enabled = false;
			break;
		case 13:
			ui.map.move_btns[9].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[9].GetComponent<Collider2D>().enabled = false;
			break;
		case 14:
			ui.map.move_btns[4].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[4].GetComponent<Collider2D>().enabled = false;
			break;
		case 15:
			ui.map.move_btns[0].GetComponent<NGUISpriteController>().ChangeNum (1);
			ui.map.move_btns[0].GetComponent<Collider2D>().enabled = false;
			break;
		default:
			break;
		}
	}





	void OnApplicationPause(bool Pause) {
		if (AdUtility.IsAd) {
			
			if (Pause == false) {
				
				if (GameEngine.stage_num != 0) {

					//サウンドマネージャーNULLチェック
					if (AudioController.Instance != null) AudioController.UnpauseAll(0f);

					if (IAPExtention.GetItemFlug("remove_ads") != true) {
						if ((ui.menu.obj.activeSelf != true) &&
						    (ui.joint.obj.activeSelf != true) &&
						    (ui.hint.obj.activeSelf != true)) {
							
							AdInterstitial.Instance.InterstitialShow();
						}
					}
				}
			
			} else {
				//サウンドマネージャーNULLチェック
				if (AudioController.Instance != null) AudioController.PauseAll(0f);
			}
		}
	}




	//ゲームクリア
	public IEnumerator StageClear() {
		TweenAlpha top_fade = ui.tool.top.obj.GetComponent<TweenAlpha>();
		TweenAlpha bottom_fade = ui.tool.bottom.obj.GetComponent<TweenAlpha>();

		//ほか窓除外処理
		UpscreenClose ();
		//OBJ_closeをすべてとじる
		ScreenActive (false);

		ui.tool.top.event_menu.SetActive (false);
		ui.tool.bottom.obj.SetActive (false);

		if (PlayerPrefs.GetString ("use_terminal", string.Empty) != "ios_tablet") {
			AdManager.Instance.BannerHide (new string[] {"上段バナー"});
		}
		AdManager.Instance.BannerHide (new string[] {"下段バナー"});
		AdManager.Instance.BannerHide (new string[] {"下段バナーUP"});
		top_fade.duration = 1f;
		bottom_fade.duration = 1f;
		top_fade.PlayReverse ();
		bottom_fade.PlayReverse ();
		AudioController.StopMusic (1f);
		yield return new WaitForSeconds (1f);
		if (stage_num == 14) {
		} else {
			AudioController.Play ("stage_clear");
		}
		StartCoroutine (clear.ServerSend ());
		clear.StageSave ();

		//広告オフ
		ads_limiter = false;

		//テキストウィンドウに「ステージ*をクリアしました」
		yield return StartCoroutine(ui.clear.ClearShow());
	}


	//サブイベント
	public void Sc00_Drawer_Open(bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_drawer");
		up_screen.sc00_drawer_open[0].SetActive(open);
		up_screen.sc00_drawer_open[1].SetActive(!open);
	}

	public void Sc01_Cabinet_Open(int num, bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_drawer");
		for (int i = 0; i < 6; i+=2) {
			up_screen.sc01_drawer_open[i].SetActive(false);
			up_screen.sc01_drawer_open[i+1].SetActive(true);
		}
		switch (num) {
		case 1:
			up_screen.sc01_drawer_open[0].SetActive(open);
			up_screen.sc01_drawer_open[1].SetActive(!open);
			break;
		case 2:
			up_screen.sc01_drawer_open[2].SetActive(open);
			up_screen.sc01_drawer_open[3].SetActive(!open);
			break;
		case 3:
			up_screen.sc01_drawer_open[4].SetActive(open);
			up_screen.sc01_drawer_open[5].SetActive(!open);
			break;
		default:
			break;
		}
	}

	public void Sc02_Cabinet_Open(int num, bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_drawer");
		for (int i = 0; i < 6; i+=2) {
			up_screen.sc02_drawer_open[i].SetActive(false);
			up_screen.sc02_drawer_open[i+1].SetActive(true);
		}
		switch (num) {
		case 1:
			up_screen.sc02_drawer_open[0].SetActive(open);
			up_screen.sc02_drawer_open[1].SetActive(!open);
			break;
		case 2:
			up_screen.sc02_drawer_open[2].SetActive(open);
			up_screen.sc02_drawer_open[3].SetActive(!open);
			break;
		case 3:
			up_screen.sc02_drawer_open[4].SetActive(open);
			up_screen.sc02_drawer_open[5].SetActive(!open);
			break;
		default:
			break;
		}
	}

	public void Sc06_Bed_Open(bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_bed");
		up_screen.sc06_bed_open[0].SetActive(open);
		up_screen.sc06_bed_open[1].SetActive(!open);
	}

	public void Sc06_Cabinet_Open(int num, bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_drawer");
		for (int i = 0; i < 6; i+=2) {
			up_screen.sc06_cabinet_open[i].SetActive(false);
			up_screen.sc06_cabinet_open[i+1].SetActive(true);
		}
		switch (num) {
		case 1:
			up_screen.sc06_cabinet_open[0].SetActive(open);
			up_screen.sc06_cabinet_open[1].SetActive(!open);
			break;
		case 2:
			up_screen.sc06_cabinet_open[2].SetActive(open);
			up_screen.sc06_cabinet_open[3].SetActive(!open);
			break;
		case 3:
			up_screen.sc06_cabinet_open[4].SetActive(open);
			up_screen.sc06_cabinet_open[5].SetActive(!open);
			break;
		default:
			break;
		}
	}

	public void Sc06_Pillow_Open(int num, bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_bed");
		for (int i = 0; i < 4; i+=2) {
			up_screen.sc06_pillow_open[i].SetActive(false);
			up_screen.sc06_pillow_open[i+1].SetActive(true);
		}
		switch (num) {
		case 1:
			up_screen.sc06_pillow_open[0].SetActive(open);
			up_screen.sc06_pillow_open[1].SetActive(!open);
			break;
		case 2:
			up_screen.sc06_pillow_open[2].SetActive(open);
			up_screen.sc06_pillow_open[3].SetActive(!open);
			break;
		default:
			break;
		}
	}

	public void Sc07_Shelf_01_Open(int num, bool open, bool sound = true) {
		if (sound && open == true) AudioController.Play("comm_open_01");
		else if (sound && open == false) AudioController.Play("comm_close_01");

		for (int i = 0; i < 4; i+=2) {
			up_screen.sc07_shelf_01_open[i].SetActive(false);
			up_screen.sc07_shelf_01_open[i+1].SetActive(true);
		}
		switch (num) {
		case 1:
			up_screen.sc07_shelf_01_open[0].SetActive(open);
			up_screen.sc07_shelf_01_open[1].SetActive(!open);
			break;
		case 2:
			up_screen.sc07_shelf_01_open[2].SetActive(open);
			up_screen.sc07_shelf_01_open[3].SetActive(!open);
			break;
		default:
			break;
		}
	}

	public void Sc07_Shelf_02_Open(bool open, bool sound = true) {
		if (sound && open == true) AudioController.Play("comm_open_01");
		else if (sound && open == false) AudioController.Play("comm_close_01");
		up_screen.sc07_shelf_02_open[0].SetActive(open);
		up_screen.sc07_shelf_02_open[1].SetActive(!open);
	}

	public void Sc07_Shower_Open(int num, bool open, bool sound = true) {
		if (sound && open == true) AudioController.Play("comm_shower");
		else if (sound && open == false) AudioController.Stop("comm_shower");
		for (int i = 0; i < 4; i+=2) {
			up_screen.sc07_shower_open[i].SetActive(false);
			up_screen.sc07_shower_open[i+1].SetActive(true);
		}
		switch (num) {
		case 0:
			up_screen.sc07_handle_dummy[0].SetActive(false);
			up_screen.sc07_handle_dummy[1].SetActive(false);
			up_screen.sc07_water.SetActive(false);
			up_screen.sc07_steam.SetActive(false);
			screen.sc07_steam.SetActive(false);
			screen.sc07_water.SetActive(false);
			break;
		case 1:
			up_screen.sc07_handle_dummy[0].SetActive(open);
			up_screen.sc07_shower_open[0].SetActive(open);
			up_screen.sc07_shower_open[1].SetActive(!open);
			up_screen.sc07_water.SetActive(open);
			up_screen.sc07_steam.SetActive(open);
			screen.sc07_steam.SetActive(open);
			screen.sc07_water.SetActive(open);
			break;
		case 2:
			up_screen.sc07_handle_dummy[1].SetActive(open);
			up_screen.sc07_shower_open[2].SetActive(open);
			up_screen.sc07_shower_open[3].SetActive(!open);
			up_screen.sc07_water.SetActive(open);
			up_screen.sc07_steam.SetActive(false);
			screen.sc07_steam.SetActive(false);
			screen.sc07_water.SetActive(open);
			break;
		default:
			break;
		}
	}

	public void Sc08_Pillow_Open(bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_bed");
		up_screen.sc08_pillow_open[0].SetActive(open);
		up_screen.sc08_pillow_open[1].SetActive(!open);
	}

	public void Sc08_Bed_Open(bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_bed");
		up_screen.sc08_bed_open[0].SetActive(open);
		up_screen.sc08_bed_open[1].SetActive(!open);
	}

	public void Sc09_Piano_Open(bool open, bool sound = true) {
		if (sound && open == true) AudioController.Play("comm_open_01");
		else if (sound && open == false) AudioController.Play("comm_close_01");
		up_screen.sc09_piano_open[0].SetActive(open);
		up_screen.sc09_piano_open[1].SetActive(!open);
	}

	public void Sc09_Cabinet_Open(int num, bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_drawer");
		for (int i = 0; i < 6; i+=2) {
			up_screen.sc09_cabinet_open[i].SetActive(false);
			up_screen.sc09_cabinet_open[i+1].SetActive(true);
		}
		switch (num) {
		case 1:
			up_screen.sc09_cabinet_open[0].SetActive(open);
			up_screen.sc09_cabinet_open[1].SetActive(!open);
			break;
		case 2:
			up_screen.sc09_cabinet_open[2].SetActive(open);
			up_screen.sc09_cabinet_open[3].SetActive(!open);
			break;
		case 3:
			up_screen.sc09_cabinet_open[4].SetActive(open);
			up_screen.sc09_cabinet_open[5].SetActive(!open);
			break;
		default:
			break;
		}
	}

	public void Sc11_WineShelf_01_Open(bool open, bool sound = true) {
		if (sound && open == true) AudioController.Play("comm_open_02");
		else if (sound && open == false) AudioController.Play("comm_close_02");
		up_screen.sc11_wineshelf_open[0].SetActive(open);
		up_screen.sc11_wineshelf_open[1].SetActive(!open);
	}

	public void Sc11_Cabinet_Open(int num, bool open, bool sound = true) {
		if (sound) AudioController.Play("comm_drawer");
		for (int i = 0; i < 6; i+=2) {
			up_screen.sc11_cabinet_open[i].SetActive(false);
			up_screen.sc11_cabinet_open[i+1].SetActive(true);
		}
		switch (num) {
		case 1:
			up_screen.sc11_cabinet_open[0].SetActive(open);
			up_screen.sc11_cabinet_open[1].SetActive(!open);
			break;
		case 2:
			up_screen.sc11_cabinet_open[2].SetActive(open);
			up_screen.sc11_cabinet_open[3].SetActive(!open);
			break;
		case 3:
			up_screen.sc11_cabinet_open[4].SetActive(open);
			up_screen.sc11_cabinet_open[5].SetActive(!open);
			break;
		default:
			break;
		}
	}
	//サブイベント終了

	//共通関数
	protected IEnumerator ToolbarFade(string mode, float fade_time = 0.5f) {
		UI_Fade top_fade = ui.tool.top.obj.GetComponent<UI_Fade>();
		UI_Fade bottom_fade = ui.tool.bottom.obj.GetComponent<UI_Fade>();

		btn.AllBtnLimiter(true);
		if (mode == "in") {
			top_fade.gameObject.SetActive(true);
			bottom_fade.gameObject.SetActive(true);
			StartCoroutine(top_fade.FadeIn(fade_time,0f,1f));
			StartCoroutine(bottom_fade.FadeIn(fade_time,0f,1f));
			yield return new WaitForSeconds(fade_time);
			AdsBanner(true);
		} else if (mode == "out") {
			StartCoroutine(top_fade.FadeOut (fade_time,1f,0f));
			StartCoroutine(bottom_fade.FadeOut (fade_time,1f,0f));
			yield return new WaitForSeconds(fade_time);
			top_fade.gameObject.SetActive(false);
			bottom_fade.gameObject.SetActive(false);
		}
		btn.AllBtnLimiter(false);
		ScreenActive (true);
	}
	//共通関数終了

	private IEnumerator GimmicLimiter() {
		gimmic_limiter = true;
		yield return new WaitForSeconds (0.05f);
		gimmic_limiter = false;
	}


	public IEnumerator MapShow (bool enabled) {
		btn.top_limiter = true;
		ui.tool.bottom.obj.SetActive(false);
		if (enabled) {
			UpscreenShow("MapView","upscreen");
			yield return StartCoroutine(ui.map.MapSlide(enabled));
			btn.top_limiter = false;
			ui.tool.bottom.obj.SetActive(true);
		} else {
			yield return StartCoroutine(ui.map.MapSlide(enabled));
			btn.top_limiter = false;
			UpscreenClose();
			ui.tool.bottom.obj.SetActive(true);
		}
	}





	public void CommonText(string obj_name)
	{
		switch(obj_name) {
		case "TextUp": UpscreenClose();break;
		default: TextClose();break;
		}
	}

}
