/*
 * Drives a scripted story stage: after the base start-up and fades, it shows the opening text.
 * Each call to BackBtnAction then advances event_flg and starts the next scene coroutine: hall,
 * explosion, second hall, then clear. TapBtnAction reacts to the text_gimmic tag of the current
 * line with sounds or a screen shake. ClearEvent raises clear_flg, so the following BackBtnAction
 * starts StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Manager12 : GameManager {
	public UI_Fade black_fade;
	/// <summary>
	/// Scene counter stepped only by BackBtnAction: 0 at start, then 1 to 4 as each scene coroutine
	/// is launched; at 4 no branch matches, so later presses only reach the clear_flg check.
	/// </summary>
	private int event_flg = 0;

	protected override IEnumerator Start() {
		black_fade.Init();
		// The opening text is shown only after base start-up, the screen fade-out and the toolbar
		// fade-in have each completed in turn.
		yield return StartCoroutine(base.Start());
		yield return StartCoroutine(ui.fade.FadeOut(2));
		yield return StartCoroutine(ToolbarFade("in",0.01f));
		
		UnderBed_Event();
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
				// Hides the action toolbar while the text frame shakes; ShakeEnd is the method
				// that turns it back on.
				ui.tool.action.obj.SetActive(false);
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
				break;
			case "SoundInsanity":
				AudioController.PlayMusic("insanity");
				break;
			case "SoundCrash":
				AudioController.Play("st12_crash");
				break;
			case "SoundSwitch":
				AudioController.Play("input_key_01");
				break;
			case "SoundExplosion":
				ui.tool.action.obj.SetActive(false);
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
				AudioController.Play("st12_explosion");
				break;
			default:
				break;
		}
	}
	
	
	public override void BackBtnAction() {
		base.BackBtnAction();
		// Checked before the counter step, so the press after ClearEvent (event_flg already 4)
		// starts StageClear and nothing else.
		if(clear_flg == true) {
			StartCoroutine(StageClear());
		}
		if(event_flg == 0) {
			event_flg = 1;
			StartCoroutine(Hall_Event());
		} else if(event_flg == 1) {
			event_flg = 2;
			StartCoroutine(Explosion_Event());
		} else if(event_flg == 2) {
			event_flg = 3;
			StartCoroutine(Hall_Event02());
		} else if(event_flg == 3) {
			event_flg = 4;
			StartCoroutine(ClearEvent());
		}
	}
	
	public override void LocationEvent(int screen_num) {//画面が変わる度に呼ばれます
		base.LocationEvent(screen_num);
	}
	
	public void ShakeEnd() {
		ui.tool.action.obj.SetActive(true);
	}
	
	private void UnderBed_Event() {
		ui.tool.top.obj.SetActive(false);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("UnderBed",0);//UpscreenのText開始
	}
	
	private IEnumerator Hall_Event() {
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(2,0,1.0f));
		LocationMove("14");
		yield return new WaitForSeconds(1);
		yield return StartCoroutine(ui.fade.FadeOut(2,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Hall",0);//UpscreenのText開始
	}
	
	private IEnumerator Explosion_Event() {
		EventMode(true);
		AudioController.StopMusic(2.0f);
		// Covers the screen with black_fade; it stays faded in until Hall_Event02 fades it out on
		// the next step.
		yield return StartCoroutine(black_fade.FadeIn(2,0,1.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		AudioController.Play("input_key_01");
		UpscreenShow("TextUp","item");//Upscreenを読込
		TextShow("Hall",98);//UpscreenのText開始
	}
	
	private IEnumerator Hall_Event02() {
		EventMode(true);
		yield return StartCoroutine(black_fade.FadeOut(2,1.0f,0.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Clear",0);//UpscreenのText開始
		ui.tool.action.obj.SetActive(false);
		ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
	}
	
	private IEnumerator ClearEvent() {
		EventMode(true);
		yield return StartCoroutine(black_fade.FadeIn(2,0,1.0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp","upscreen");//Upscreenを読込
		TextShow("Clear",10);//UpscreenのText開始
		clear_flg = true;
	}
}
//End of File
