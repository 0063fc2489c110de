/*
 * Plays the final story stage as a chain of scripted scenes: BackBtnAction advances event_flg and
 * launches each scene coroutine in turn, and each one fades, moves to a screen and opens its text.
 * At event_flg 4 control returns to the player, and only arriving at screen 15 (LocationEvent)
 * moves the chain on to the entrance scene. From there, back presses run the mansion, sakura,
 * ending and clear scenes. TapBtnAction plays or stops sounds and shakes the text frame according
 * to each line's text_gimmic tag. The ending scene hides the ad banner and sets ads_limiter, which
 * the clear press resets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Manager14 : GameManager {
	public UI_Fade black_fade;
	/// <summary>
	/// Scene counter from 0 to 10; 5 is the free-roam state that BackBtnAction skips and that
	/// LocationEvent for screen 15 ends.
	/// </summary>
	private int event_flg = 0;
	
	public GameObject st14_fire_entrance;
	public GameObject st14_screen_18;
	public GameObject st14_screen_19;
	public GameObject sakura_effect;
	public GameObject fire_effect;
	public TweenAlpha telmerex_logo;

	protected override IEnumerator Start() {
		black_fade.Init();		
		yield return StartCoroutine(base.Start());
		// The burn sound starts before the fade, so it is already playing when the screen appears;
		// Hospital_Event stops it and Hall_Event starts it again.
		AudioController.Play("burn");
		yield return StartCoroutine(ui.fade.FadeOut(2));
		yield return StartCoroutine(ToolbarFade("in",0.01f));
		
		Intro_Event();
	}
	
	protected override void StageUpdate() {
	}
	
	protected override void Gimmic(Transform obj3d=null,Transform obj2d=null) {
		base.Gimmic(obj3d,obj2d);
	}
	
	public override void TapBtnAction() {
		base.TapBtnAction();
		switch(ui.text.text_gimmic) {
			case "Shake":
				ui.tool.action.obj.SetActive(false);
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
				break;
			case "SoundHope":
				AudioController.Play("hope");
				break;
			case "StopHope":
				AudioController.Stop("hope",0.5f);
				break;
			case "SoundDash":
				AudioController.Play("dash");
				break;
			case "StopDash":
				AudioController.Stop("dash",0.5f);
				break;
			case "SoundFire":
				AudioController.Play("comm_fire");
				ui.tool.action.obj.SetActive(false);
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
				break;
			case "SoundSad":
				AudioController.Stop("burn",0.5f);
				AudioController.PlayMusic("sad");
				break;
			case "Fire":
				st14_fire_entrance.SetActive(true);
				break;
			default:
				break;
		}
	}
	
	
	public override void BackBtnAction() {
		base.BackBtnAction();
		// On the press after ClearEvent the ad limiter is released and the ending music fades
		// before StageClear; the counter is already 10, so no scene branch follows.
		if(clear_flg == true) {
			ads_limiter = false;
			AudioController.Stop("ending",2.0f);
			StartCoroutine(StageClear());
		}
		if(event_flg == 0) {
			event_flg = 1;
			StartCoroutine(Intro_Event02());
		} else if(event_flg == 1) {
			event_flg = 2;
			StartCoroutine(Hospital_Event());
		} else if(event_flg == 2) {
			event_flg = 3;
			StartCoroutine(Stage_Event());
		} else if(event_flg == 3) {
			event_flg = 4;
			StartCoroutine(Hall_Event());
		} else if(event_flg == 4) {
			AudioController.Play("dash");
			event_flg = 5;
			btn.item_limiter = false;
			ui.map.btn_map.SetActive(true);
			EventMode(false);
		} else if(event_flg == 6) {
			event_flg = 7;
			StartCoroutine(Mantion_Event());
		} else if(event_flg == 7) {
			event_flg = 8;
			StartCoroutine(Sakura_Event());
		} else if(event_flg == 8) {
			event_flg = 9;
			StartCoroutine(OldEntrance_Event());
		} else if(event_flg == 9) {
			event_flg = 10;
			StartCoroutine(ClearEvent());
		}
	}
	
	public override void LocationEvent(int screen_num) {//画面が変わる度に呼ばれます
		base.LocationEvent(screen_num);
		switch(screen_num) {
			case 0:
				// Returning to screen 0 switches move button 4 back to sprite 0.
				ui.map.move_btns[4].GetComponent<NGUISpriteController>().ChangeNum(0);
				break;
			case 15:
				if(event_flg == 5) {
					event_flg = 6;
					StartCoroutine(Entrance_Event());
				}
				break;
			default:
				break;
		}
	}
	
	public void ShakeEnd() {
		ui.tool.action.obj.SetActive(true);
	}
	
	private void Intro_Event() {
		ui.tool.top.obj.SetActive(false);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Intro",0);//UpscreenのText開始
	}
	
	private IEnumerator Intro_Event02() {
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(1,0,1.0f));
		UpscreenShow("St14_Hand","item");
		yield return new WaitForSeconds(0.1f);
		AudioController.Play("comm_fire");
		yield return StartCoroutine(ui.fade.FadeOut(1,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		TextShow("Intro",10);//UpscreenのText開始
		ui.tool.action.obj.SetActive(false);
		ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
	}
	
	private IEnumerator Hospital_Event() {
		EventMode(true);
		AudioController.Stop("burn",2.0f);
		yield return StartCoroutine(ui.fade.FadeIn(2,0,1.0f));
		LocationMove("16");
		UpscreenClose();
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(ui.fade.FadeOut(2,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Hospital",0);//UpscreenのText開始
	}
	
	private IEnumerator Stage_Event() {
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(2,0,1.0f));
		LocationMove("17");
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(ui.fade.FadeOut(2,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Stage",0);//UpscreenのText開始
	}
	
	private IEnumerator Hall_Event() {
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(2,0,1.0f));
		LocationMove("14");
		yield return new WaitForSeconds(1);
		AudioController.Play("burn");
		yield return StartCoroutine(ui.fade.FadeOut(2,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Hall",0);//UpscreenのText開始
		ui.map.move_btns[4].GetComponent<NGUISpriteController>().ChangeNum(1);
		ui.map.move_btns[4].GetComponent<Collider2D>().enabled = false;
	}
	
	private IEnumerator Entrance_Event() {
		// The map is closed and its button hidden before event mode starts; the text opens after a
		// one-second pause with no fade.
		ui.map.MapToggle(false);
		ui.map.btn_map.SetActive(false);
		EventMode(true);
		yield return new WaitForSeconds(1);
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Entrance",0);//UpscreenのText開始
	}
	
	private IEnumerator Mantion_Event() {
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(2,0,1.0f));
		fire_effect.SetActive(true);
		LocationMove("18");
		// The screen 18 tween starts with the fade-out and is stopped in Sakura_Event by disabling
		// the component.
		st14_screen_18.GetComponent<TweenPosition>().PlayForward();
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(ui.fade.FadeOut(2,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Entrance",50);//UpscreenのText開始	
		// The action toolbar is hidden for the shake and forced back on after two seconds here, as
		// well as by ShakeEnd.
		ui.tool.action.obj.SetActive(false);
		ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
		ui.tool.action.obj.SetActive(false);
		yield return new WaitForSeconds(2);
		ui.tool.action.obj.SetActive(true);
	}

	private IEnumerator Sakura_Event() {
		// No EventMode call here; the effects swap from fire to sakura while the screen is fully
		// faded in.
		AudioController.StopMusic(1.0f);
		yield return StartCoroutine(ui.fade.FadeIn(4,0,1.0f));
		st14_screen_18.GetComponent<TweenPosition>().enabled = false;
		fire_effect.SetActive(false);
		sakura_effect.SetActive(true);
		LocationMove("19");
		// Screen 19 is reset to (0, -6, 0) before its TweenPosition plays forward.
		st14_screen_19.transform.localPosition = new Vector3(0,-6,0);
		yield return new WaitForSeconds(0.5F);
		AudioController.StopMusic(1.0f);
		AudioController.Play("spling");
		st14_screen_19.GetComponent<TweenPosition>().PlayForward();
		yield return StartCoroutine(ui.fade.FadeOut(2,1.0f,0.0f));
		// Eight seconds of the blossom scene run with no text before the Sakura line opens.
		yield return new WaitForSeconds(8);
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Sakura",0);//UpscreenのText開始
	}
	
	private IEnumerator OldEntrance_Event() {
		EventMode(true);
		// The ad banner is hidden and ads_limiter set for the ending; the clear branch of
		// BackBtnAction resets the limiter.
		AdsBanner(false);
		ads_limiter = true;
		ui.tool.top.event_menu.SetActive(false);
		AudioController.Stop("spling",0.1f);
		yield return new WaitForSeconds(1);
		AudioController.Play("ending");
		yield return new WaitForSeconds(3);
		// The long fade covers the screen, then the logo TweenAlpha plays forward for 4 seconds
		// and back for 4 before screen 20 is shown.
		yield return StartCoroutine(ui.fade.FadeIn(10,0,1.0f));
		telmerex_logo.PlayForward();
		sakura_effect.SetActive(false);
		yield return new WaitForSeconds(4);
		telmerex_logo.PlayReverse();
		yield return new WaitForSeconds(4);
		LocationMove("20");
		yield return new WaitForSeconds(0.1f);
		yield return StartCoroutine(ui.fade.FadeOut(2,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Clear",0);//UpscreenのText開始
	}
	
	private IEnumerator ClearEvent() {
		EventMode(true);
		// Uses black_fade rather than ui.fade and does not fade it out here; StageClear follows on
		// the next back press.
		yield return StartCoroutine(black_fade.FadeIn(2,0,1.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Clear",34);//UpscreenのText開始
		clear_flg = true;
	}
}
//End of File
