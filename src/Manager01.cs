/*
 * Runs the opening stage as a chain of timed events. Start grants the suitcase and key, fades in
 * and shows the tutorial text. After that, each BackBtnAction call moves stage_flg one step
 * through the tutorial, the letter, the road, the mansion and the title. The button handlers only
 * start coroutines, and those coroutines switch EventMode and UI objects around waits and fades.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security;
using System.Security.Cryptography;

public class Manager01 : GameManager
{
	public UI_Fade black_fade;
	
	/// <summary>
	/// Story step from 0 to 5. BackBtnAction moves it forward once per call, and at 5 it does
	/// nothing more here.
	/// </summary>
	private int stage_flg;
	/// <summary>
	/// Index of the next letter_text line to reveal. It stops at 4, so letter_text needs at least
	/// five entries.
	/// </summary>
	private int read_flg;
	/// <summary>
	/// Marker step from 0 to 4, advanced only by TapMarker.
	/// </summary>
	private int marker_flg;

	public GameObject tutorial_obj;
	public TutorialMarker marker;
	public GameObject letter;
	public TweenAlpha letter_back;
	public TweenAlpha[] letter_text;
	public GameObject btn_letter_tap;
	public GameObject btn_letter_close;
	public GameObject FireEffect;

	public GameObject title_obj;
	public GameObject title_logo;
	public GameObject btn_start;

	protected override IEnumerator Start()
	{			
		black_fade.Init();
		
		yield return StartCoroutine(base.Start());

		ItemGet("item_suitcase_01", false);
		ItemGet("item_key_01", false);

		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		yield return StartCoroutine(ToolbarFade("in", 0.5f));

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
			
		case "BlackOut":	
			StartCoroutine(BlackOut());
			break;

		}
    }

	public override void BackBtnAction()
	{
		base.BackBtnAction();
		
		// The flag is set before the coroutine starts, so a second call during an event goes on to
		// the next step instead of replaying this one.
		if(stage_flg == 0)
		{
			stage_flg = 1;
			
			tutorial_obj.SetActive(true);
			marker.MarkerShow(0);
		}
		else if(stage_flg == 1)
		{
			stage_flg = 2;
			
			StartCoroutine(LetterStart());
		}
		else if(stage_flg == 2)
		{
			stage_flg = 3;
			
			StartCoroutine(Road_Event());
		}
		else if(stage_flg == 3)
		{
			stage_flg = 4;
			
			StartCoroutine(Mantion_Event());
		}
		else if(stage_flg == 4)
		{
			stage_flg = 5;
			
			StartCoroutine(TitleCall());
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
		ItemGet("item_letter_01", true);
		UpscreenClose();
		UpscreenShow("item_letter_01", "item");
		TextShow("Tutorial", 4);
	}

	public void UseKey()
	{
		// Without the key in item_state, the fourth marker tap hides the tutorial but opens
		// nothing.
		if(item.item_state.Contains("item_key_01"))
		{
			ItemUse("item_key_01");
			StartCoroutine(OpenSuitCase());
		}
	}

	public void InputAction()
	{
	}

	public void InputClear()
	{
	}
	
	public void InputFaild()
	{
	}
	
	public void ShakeEnd()
	{
		ui.tool.action.obj.SetActive(true);
	}

	public void TapMarker()
	{
		// Taps 1 and 2 select slot 0, and the second also hides the action tool and moves the
		// marker to target 1. Tap 3 selects slot 1 and moves the marker to target 2. Tap 4 hides
		// the tutorial and tries the key, and later taps do nothing.
		if(marker_flg == 0)
		{
			marker_flg = 1;
			ItemSelect(0);
		}
		else if(marker_flg == 1)
		{
			marker_flg = 2;
			ItemSelect(0);

			ui.tool.action.obj.SetActive(false);

			marker.MarkerShow(1);
		}
		else if(marker_flg == 2)
		{
			marker_flg = 3;
			ItemSelect(1);
			
			marker.MarkerShow(2);
		}
		else if(marker_flg == 3)
		{
			marker_flg = 4;
			marker.MarkerHide();
			tutorial_obj.SetActive(false);
			UseKey();
		}
	}

	public void BtnLetterTap()
	{
		AudioController.Play("btn_tap");
		StartCoroutine(LetterRead());
	}

	public void BtnLetterClose()
	{
		StartCoroutine(LetterEnd());
	}

	public void BtnTitleStart()
	{
		AudioController.Play("btn_start");
		StartCoroutine(TitleStart());
	}

	IEnumerator OpenSuitCase()
	{
		ui.tool.action.obj.SetActive(true);
		EventMode(true);
		AudioController.Play("comm_key");
		yield return new WaitForSeconds(1.5f);
		EventMode(false);

		GetLetter();

		ui.tool.top.obj.SetActive(false);
	}
	
	IEnumerator LetterStart()
	{
		EventMode(true);

		letter.SetActive(true);
		letter_back.PlayForward();

		// The first line is revealed on its own after 2 seconds. Later lines wait for
		// BtnLetterTap.
		yield return new WaitForSeconds(2f);
		
		StartCoroutine(LetterRead());
	}

	IEnumerator LetterEnd()
	{
		AudioController.Play("btn_close");

		btn_letter_close.SetActive(false);
		
		// Every line is reversed, revealed or not, before the letter hides 2 seconds later.
		for(int i = 0; i < letter_text.Length; i++)
		{
			letter_text[i].PlayReverse();
		}

		yield return new WaitForSeconds(2f);
		
		letter.SetActive(false);
		EventMode(false);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Letter", 0);
	}

	IEnumerator LetterRead()
	{
		// The tap button stays hidden while a line tweens, so taps cannot skip ahead. After the
		// fifth line (read_flg 4) the close button appears and read_flg stays at 4.
		btn_letter_tap.SetActive(false);
		letter_text[read_flg].PlayForward();

		yield return new WaitForSeconds(1.5f);
		
		if(read_flg == 4)
		{
			btn_letter_close.SetActive(true);
		}
		else
		{
			read_flg ++;
			btn_letter_tap.SetActive(true);
		}
	}

	IEnumerator BlackOut()
	{
		ui.tool.action.obj.SetActive(false);

		// The black fade is started without waiting, so it runs alongside the toolbar fade that
		// this coroutine waits on.
		StartCoroutine(black_fade.FadeIn(3f, 0f, 1));
		yield return StartCoroutine(ui.tool.top.obj.GetComponent<UI_Fade>().FadeOut(3f, 1f, 0f));

		ui.tool.action.obj.SetActive(true);
	}

	IEnumerator TitleCall()
	{
		ui.tool.top.event_menu.SetActive(false);
		AdsBanner(false);
		EventMode(true);
		LocationMove("19");

		FireEffect.SetActive(true);

		yield return new WaitForSeconds(1f);
		
		AudioController.PlayMusic("tittle");

		yield return new WaitForSeconds(1f);

		yield return StartCoroutine(black_fade.FadeOut(3f, 1f, 0f));

		title_obj.SetActive(true);
		title_logo.GetComponent<TweenAlpha>().PlayForward();

		yield return new WaitForSeconds(2f);

		btn_start.GetComponent<TweenAlpha>().PlayForward();

		yield return new WaitForSeconds(2f);

		// The collider turns on only after both tweens and waits, so BtnTitleStart cannot fire
		// during the reveal.
		btn_start.GetComponent<Collider2D>().enabled = true;
	}

	IEnumerator TitleStart()
	{
		btn_start.SetActive(false);
		title_logo.GetComponent<TweenAlpha>().PlayReverse();
		AudioController.StopMusic(3f);

		// Clear data is sent and saved only after the black fade finishes.
		yield return StartCoroutine(black_fade.FadeIn(3f, 0f, 1));

		StartCoroutine(clear.ServerSend());
		clear.StageSave();

		ads_limiter = false;
		btn.system_limiter = false;
		ui.joint.obj.SetActive(true);

		//広告が有効なら表示する
        if(! ads_limiter)
		{
			AdsBanner(false);
    		AdsRectangle(true);
        }
	}

	void Intro_Event01()
	{
		btn.item_limiter = true;
		UpscreenShow("TextUp", "upscreen");
		TextShow("Tutorial", -1);
	}

	IEnumerator Road_Event()
	{
		EventMode(true);
		// The location changes while the fade covers the screen, with a 1 second hold before
		// fading back.
		yield return StartCoroutine(ui.fade.FadeIn(2f, 0f, 1f));
		LocationMove("17");
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Road", 0);
	}
	
	IEnumerator Mantion_Event()
	{
		EventMode(true);
		yield return StartCoroutine(ui.fade.FadeIn(2f, 0f, 1f));
		// Same sequence as Road_Event, using location 18 and the Mantion text.
		LocationMove("18");
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(true);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Mantion", 0);
	}
}
