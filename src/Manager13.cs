/*
 * Runs a fire stage where the player opens a safe with one of three keys and turns a valve to
 * start the sprinklers. Start picks random_num (0, 1 or 2), which fixes the one key that opens the
 * safe. Gimmic routes taps on scene objects by name to item pickups and uses, while LocationEvent
 * and BackBtnAction drive one-shot story text and close the safe views. Progress is kept in int
 * flags: event_flg for the intro, first_move for the first visit to screen 0, open_safe once the
 * right key is used, and remove_fire once the fire is out. RemoveFire sets clear_flg, so the next
 * BackBtnAction starts StageClear.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Manager13 : GameManager {
	public UI_Fade black_fade;
	private int event_flg = 0;
	public GameObject st13_maglight;
	public GameObject st13_handle;
	public GameObject st13_keys;
	public GameObject[] st13_safe_open;
	public GameObject[] st13_set_handle;
	public GameObject st13_remove_fire;
	public GameObject st13_safebox;
	public GameObject st13_up_safebox;
	public GameObject st13_use_key;
	public GameObject[] st13_sprinkler;
	
	/// <summary>
	/// Index of the working key, 0 to 2, set once in Start; UseKey compares it against the key
	/// being tried.
	/// </summary>
	private int random_num;
	private int first_move = 0;
	/// <summary>
	/// Becomes 1 once the right key is used; UseMagLight then enables the open-safe collider
	/// instead of showing the key prompt.
	/// </summary>
	private int open_safe;
	/// <summary>
	/// 0 while the fire burns, 1 after RemoveFire, 2 after the clear text has been shown on
	/// returning to screen 14.
	/// </summary>
	private int remove_fire;

	protected override IEnumerator Start() {
		// Unity's int Range excludes the maximum, so the result is 0, 1 or 2, one value per key.
		random_num = UnityEngine.Random.Range(0,3);
		black_fade.Init();
		yield return StartCoroutine(base.Start());
		yield return StartCoroutine(ui.fade.FadeOut(2));
		yield return StartCoroutine(ToolbarFade("in",0.01f));
		Intro_Event01();
	}
	
	protected override void StageUpdate() {
	}
	
	protected override void Gimmic(Transform obj3d=null,Transform obj2d=null) {
		base.Gimmic(obj3d,obj2d);
		string st_text = string.Empty;
		if(obj3d != null) {
			st_text = obj3d.name;
			switch(st_text) {
				case "St13_Up_SafeBox":
					UseMagLight();
					break;
				case "St13_Safe_Open":
					// St13_SafeBox_Open(false) deactivates element 0 and activates element 1 of
					// st13_safe_open; the Close case passes true for the reverse.
					St13_SafeBox_Open(false,true);
					break;
				case "St13_Safe_Close":
					TextClose();
					St13_SafeBox_Open(true,true);
					break;
				case "St13_MagLight":
					GetMagLight();
					break;
				case "St13_Keys":
					GetKeys();
					break;
				case "St13_Use_Key":
					UseKey();
					break;
				case "St13_Handle":
					GetHandle();
					break;
				case "St13_Set_Handle":
					UseHandle();
					break;
				case "St13_Remove_Fire":
					// remove_fire 1 or 2 means the fire is already out, so a different line is shown.
					if(remove_fire >= 1) {
						UpscreenShow("TextUp","upscreen");//Upscreenを読込
						TextShow("Stage",14);//UpscreenのText開始					
					} else {
						UpscreenShow("TextUp","upscreen");//Upscreenを読込
						TextShow("Stage",12);//UpscreenのText開始					
					}
					break;
			}
		}
	}
	
	public override void TapBtnAction() {
		base.TapBtnAction();
		// A fresh Character replaces the slot, copying only sprite and tag from the old one and
		// setting the new name; any other field takes its default value.
		UI_Character.Character chara_setting = new UI_Character.Character();
		switch(ui.text.text_gimmic) {
			case "Shake":
				ui.tool.action.obj.SetActive(false);
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
				break;
			case "JinName":
				chara_setting.name = "仁";
				chara_setting.sprite = ui.chara.setting[14].sprite;
				chara_setting.tag = ui.chara.setting[14].tag;
				ui.chara.setting[14] = chara_setting;
				break;
			case "AyaneName":
				chara_setting.name = "彩音";
				chara_setting.sprite = ui.chara.setting[15].sprite;
				chara_setting.tag = ui.chara.setting[15].tag;
				ui.chara.setting[15] = chara_setting;
				break;
			default:
				break;
		}
	}
	
	
	public override void BackBtnAction() {
		base.BackBtnAction();
		if(clear_flg == true) {
			StartCoroutine(StageClear());
		}
		if(event_flg == 0) {
			event_flg = 1;
			StartCoroutine(Intro_Event02());
		} else if(event_flg == 1) {
			event_flg = 2;
			EventMode(false);
			ui.map.btn_map.SetActive(true);
		}
		// Pressing back while element 0 is active swaps the safe views with no sound, and the next
		// block hides the close-up shown by UseMagLight and restores the safebox collider.
		if(st13_safe_open[0].activeSelf == true) {
			St13_SafeBox_Open(false,false);
		}
		if(st13_safe_open[1].GetComponent<SpriteRenderer>().enabled == true) {
			st13_up_safebox.GetComponent<Collider>().enabled = true;
			st13_safe_open[1].GetComponent<SpriteRenderer>().enabled = false;
			st13_safe_open[1].GetComponent<Collider>().enabled = false;
			st13_use_key.SetActive(false);
		}
	}
	
	public override void LocationEvent(int screen_num) {//画面が変わる度に呼ばれます
		base.LocationEvent(screen_num);
		switch(screen_num) {
			case 0:
				// first_move makes the fire sound and opening line happen only on the first
				// arrival at screen 0.
				if(first_move == 0) {
					first_move = 1;
					AudioController.Play("comm_fire");
					UpscreenShow("TextUp","upscreen");//Upscreenを読込
					TextShow("Stage",0);//UpscreenのText開始
				}
				break;
			case 14:
				// Only the first visit to screen 14 after RemoveFire shows the clear line; moving
				// the flag to 2 stops it repeating.
				if(remove_fire == 1) {
					remove_fire = 2;
					UpscreenShow("TextUp","upscreen");//Upscreenを読込
					TextShow("Clear",0);//UpscreenのText開始
				}
				break;
			case 12:
				break;
			default:
				break;
		}
	}

	public void GetMagLight() {
		st13_maglight.SetActive(false);
		ItemGet("item_maglight_01",true);
		UpscreenClose();
		UpscreenShow("item_maglight_01","item");
		TextShow("Item",0);
	}
	
	public void GetKeys() {
		st13_keys.SetActive(false);
		// All three keys are granted at once; which one works depends only on random_num.
		ItemGet("item_lastkey_01",true);
		ItemGet("item_lastkey_02",false);
		ItemGet("item_lastkey_03",false);
		UpscreenClose();
		UpscreenShow("St13_GetKeys","item");
		TextShow("Item",2);
	}
	
	public void GetHandle() {
		st13_handle.SetActive(false);
		st13_safebox.SetActive(false);
		// Taking the handle spends all three keys and the mag light before the valve is added.
		ItemUse("item_lastkey_01");
		ItemUse("item_lastkey_02");
		ItemUse("item_lastkey_03");
		ItemUse("item_maglight_01");
		ItemGet("item_valve_01",true);
		UpscreenClose();
		UpscreenShow("item_valve_01","item");
		TextShow("Item",4);	
	}
	
	public void UseMagLight() {
		// With the light, the safebox close-up replaces the safebox collider; if the safe is still
		// locked the key prompt appears, otherwise the opened safe can be tapped directly.
		if(item.item_state.Contains("item_maglight_01")) {
			st13_up_safebox.GetComponent<Collider>().enabled = false;
			st13_safe_open[1].GetComponent<SpriteRenderer>().enabled = true;
			TextClose();
			if(open_safe != 1) {
				st13_use_key.SetActive(true);
			} else {
				st13_safe_open[1].GetComponent<Collider>().enabled = true;
			}
		} else {
			TextShow("Stage",4);
		}
	}
	
	public void UseKey() {
		if(item.item_state.Contains("item_lastkey_01")) {
			ItemUse("item_lastkey_01");
			if(random_num == 0) {
				AudioController.Play("comm_key");
				st13_use_key.SetActive(false);
				st13_safe_open[1].GetComponent<Collider>().enabled = true;
				open_safe = 1;
				TextShow("Stage",8);
			} else {
				TextShow("Stage",6);			
			}
		} else if(item.item_state.Contains("item_lastkey_02")) {
			ItemUse("item_lastkey_02");
			if(random_num == 1) {
				AudioController.Play("comm_key");
				st13_use_key.SetActive(false);
				st13_safe_open[1].GetComponent<Collider>().enabled = true;
				open_safe = 1;
				TextShow("Stage",8);
			} else {
				TextShow("Stage",6);			
			}
		} else if(item.item_state.Contains("item_lastkey_03")) {
			ItemUse("item_lastkey_03");
			if(random_num == 2) {
				AudioController.Play("comm_key");
				st13_use_key.SetActive(false);
				st13_safe_open[1].GetComponent<Collider>().enabled = true;
				open_safe = 1;
				TextShow("Stage",8);
			} else {
				TextShow("Stage",6);			
			}
		} else {
			TextShow("Stage",10);			
		}
	}
	
	public void UseHandle() {
		if(item.item_state.Contains("item_valve_01")) {
			ItemUse("item_valve_01");
			StartCoroutine(RemoveFire());
		} else {
			TextShow("Stage",2);
		}
	}
	
	public void ShakeEnd() {
		ui.tool.action.obj.SetActive(true);
	}
	
	/// <summary>
	/// Plays the valve sequence: the valve appears and its rotation tween runs twice. The view then
	/// cuts to screen 15 for the sprinklers and the fire fade, and back to screen 12. The map
	/// button is hidden at the start; at the end remove_fire and clear_flg are set, so the next
	/// back press starts StageClear.
	/// </summary>
	private IEnumerator RemoveFire() {
		EventMode(true);
		AudioController.Play("st13_set_valve");
		ui.map.btn_map.SetActive(false);
		st13_set_handle[0].SetActive(true);
		st13_set_handle[1].GetComponent<SpriteRenderer>().enabled = true;
		// The placed valve's collider is switched off so it takes no taps during the sequence.
		st13_set_handle[1].GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(1);
		AudioController.Play("st13_valve");
		st13_set_handle[1].GetComponent<TweenRotation>().PlayForward();
		yield return new WaitForSeconds(1.5F);
		AudioController.Play("st13_valve");
		// ResetToBeginning lets the same TweenRotation play a second turn from its start.
		st13_set_handle[1].GetComponent<TweenRotation>().ResetToBeginning();
		st13_set_handle[1].GetComponent<TweenRotation>().PlayForward();
		yield return new WaitForSeconds(1.5F);
		UpscreenClose();
		yield return StartCoroutine(black_fade.FadeIn(1,0.0f,1.0f));
		LocationMove("15");
		yield return new WaitForSeconds(0.1f);
		yield return StartCoroutine(black_fade.FadeOut(1,1.0f,0.0f));
		AudioController.Play("st13_sprinkler");
		st13_sprinkler[0].SetActive(true);
		yield return new WaitForSeconds(1.5F);
		st13_sprinkler[1].SetActive(true);
		st13_sprinkler[2].SetActive(true);
		st13_sprinkler[3].SetActive(true);
		yield return new WaitForSeconds(2);
		st13_remove_fire.GetComponent<TweenAlpha>().PlayForward();
		yield return new WaitForSeconds(2);
		AudioController.Stop("st13_sprinkler",1);
		yield return StartCoroutine(black_fade.FadeIn(1,0.0f,1.0f));
		LocationMove("12");
		st13_sprinkler[0].SetActive(false);
		st13_sprinkler[1].SetActive(false);
		st13_sprinkler[2].SetActive(false);
		st13_sprinkler[3].SetActive(false);
		yield return new WaitForSeconds(0.1f);
		yield return StartCoroutine(black_fade.FadeOut(1,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Stage",16);//UpscreenのText開始
		remove_fire = 1;
		clear_flg = true;
	}

	public void St13_SafeBox_Open(bool open,bool sound=true) {
		if(sound == true) {
			AudioController.Play("st13_open_safe");
		}
		st13_safe_open[0].SetActive(open);
		st13_safe_open[1].SetActive(!open);
	}

	private void Intro_Event01() {
		ui.tool.top.obj.SetActive(false);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("JinMemory",0);//UpscreenのText開始
	}
	
	private IEnumerator Intro_Event02() {
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(2,0,1.0f));
		LocationMove("14");
		yield return new WaitForSeconds(0.1f);
		AudioController.PlayMusic("burn");
		yield return StartCoroutine(ui.fade.FadeOut(2,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Intro",0);//UpscreenのText開始
		ui.tool.action.obj.SetActive(false);
		ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
		// Move button 4 is given sprite 1 and its collider is disabled, so it no longer takes
		// taps.
		ui.map.move_btns[4].GetComponent<NGUISpriteController>().ChangeNum(1);
		ui.map.move_btns[4].GetComponent<Collider2D>().enabled = false;
	}
}
