/*
 * Opening scene. Start fades the screen in and shows the prologue text, and the next back press
 * loads Stage01 behind a fade.
 */
using UnityEngine;
using System.Collections;

public class Prologue : GameManager {

	protected override IEnumerator Start ()
	{
		ads_limiter = true;
		yield return StartCoroutine (base.Start ());

		yield return StartCoroutine (ui.fade.FadeOut (3.0f, 1.0f, 0.0f));

		StartCoroutine (ToolbarFade ("in", 0.5f));

		EventMode (true);
		StartCoroutine (Prologue01 ());
	}

	protected override void StageUpdate ()
	{
		
	}

	protected override void Gimmic (Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic (obj3d, obj2d);
	}

	public override void TapBtnAction ()
	{
		base.TapBtnAction ();
	}

	public override void BackBtnAction ()
	{
		base.BackBtnAction ();

		if (clear_flg == true) {
			StartCoroutine (MoveStage_01 ());
		}
	}

	public override void LocationEvent (int screen_num)
	{
		base.LocationEvent (screen_num);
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

	IEnumerator Prologue01()
	{
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		yield return new WaitForSeconds (0.5f);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Prologue_01", -1);
		// Set right after the text appears, so the next back press moves on instead of being
		// ignored.
		clear_flg = true;
	}

	IEnumerator MoveStage_01()
	{
		EventMode (true);

		// The fade is handed to SceneMove as an enumerator and is not started here. This coroutine
		// ends when SceneMove's coroutine ends.
		yield return StartCoroutine (SceneMove ("Stage01", ui.fade.FadeIn(2.0f, 0.0f, 1.0f)));
	}
}
