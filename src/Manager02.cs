/*
 * Runs the second stage as a fixed sequence of events. Start fades in and shows the intro text,
 * and each BackBtnAction call moves stage_flg through the intro, the tutorial shake, the tutorial
 * marker and two sunset events. Tapping the marker hides it and grants the letter. The last event
 * sets clear_flg, so the next BackBtnAction call starts StageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;

public class Manager02 : GameManager
{
	public UI_Fade black_fade;
	
	/// <summary>
	/// Story step from 0 to 5, advanced once per BackBtnAction call.
	/// </summary>
	private int stage_flg;

	public GameObject tutorial_obj;
	public TutorialMarker marker;
	public GameObject st02_letter;
	public GameObject yuuyake;

	protected override IEnumerator Start()
	{			
		black_fade.Init();
		
		yield return StartCoroutine(base.Start());

		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		
		yield return StartCoroutine(ToolbarFade("in", 0.01f));
		
		Intro_Event01();
	}
	
	protected override void StageUpdate()
	{
	}

	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic(obj3d, obj2d);

		string name3d = string.Empty;
		string name2d = string.Empty;

		if(obj3d != null){name3d = obj3d.name;}
		if(obj2d != null){name2d = obj2d.name;}
	}

	public override void TapBtnAction()
	{
		base.TapBtnAction();

		switch(ui.text.text_gimmic)
		{
		
		case "Shake":	
			ui.tool.action.obj.SetActive(false);
			ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
			break;
			
		// Switches the upper screen back to text and shows the Satoru character on the right.
		case "change_screen":	
			UpscreenChange("TextUp");
			ui.chara.CharacterShow(SelectCharacter.Satoru, "Right");
			break;
			
		}
    }

	public override void BackBtnAction()
	{
		base.BackBtnAction();
		
		// This check comes before the stage steps. At stage 5 no step matches, so once clear_flg
		// is set only StageClear runs.
		if(clear_flg)
		{
			StartCoroutine(StageClear());
		}

		if(stage_flg == 0)
		{
			stage_flg = 1;
			
			StartCoroutine(Intro_Event02());
		}
		else if(stage_flg == 1)
		{
			stage_flg = 2;
			
			StartCoroutine(Tutorial_Event());
		}
		else if(stage_flg == 2)
		{
			// Unlike the other steps, this one leaves event mode and waits for TapMarker instead
			// of starting a coroutine.
			EventMode(false);
			
			stage_flg = 3;
			
			tutorial_obj.SetActive(true);
			marker.MarkerShow(0);
		}
		else if(stage_flg == 3)
		{
			stage_flg = 4;
			
			StartCoroutine(Yuuyake_Event());
		}
		else if(stage_flg == 4)
		{
			stage_flg = 5;
			
			StartCoroutine(Yuuyake_Event02());
		}
	}

	public override void LocationEvent(int screen_num)
	{
		base.LocationEvent(screen_num);

		switch(screen_num)
		{
			case 0:	break;
		}
	}

	public void GetLetter()
	{
		st02_letter.SetActive(false);
		ItemGet("item_letter_01", true);
		ui.tool.top.obj.SetActive(false);
		UpscreenShow("item_letter_01", "item");
		TextShow("Tutorial", 10);
	}
	
	public void ShakeEnd()
	{
		ui.tool.action.obj.SetActive(true);
	}

	public void TapMarker()
	{
		marker.MarkerHide();
		tutorial_obj.SetActive(false);
		GetLetter();
	}

	void Intro_Event01()
	{
		ui.tool.top.obj.SetActive(false);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Intro", 0);
	}
	
	IEnumerator Intro_Event02()
	{
		EventMode(true);
		yield return new WaitForSeconds(1f);
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp", "upscreen");
		ui.chara.CharacterShow(SelectCharacter.Jin, "Left");
		TextShow("Intro", 8);
	}

	IEnumerator Tutorial_Event()
	{
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(2f, 0f, 1f));
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Tutorial", 0);
		// Same as the Shake gimmick: the action tool stays hidden until ShakeEnd shows it again.
		ui.tool.action.obj.SetActive(false);
		ui.tool.bottom.text_frame.GetComponent<ShakeScreen>().ShakeStart();
	}

	IEnumerator Yuuyake_Event()
	{
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(2f, 0f, 1f));
		yuuyake.SetActive(true);
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Yuuyake", 0);
	}
	
	IEnumerator Yuuyake_Event02()
	{
		EventMode(true);
		// Uses the black fade instead of the shared fade, and sets clear_flg only after the text
		// is shown.
		yield return StartCoroutine(black_fade.FadeIn(2f, 0f, 1f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Yuuyake", 8);
		clear_flg = true;
	}
}
