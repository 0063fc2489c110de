/*
 * Runs the closing scene as coroutines driven by the back button. Start fades the screen in and
 * shows the first epilogue text. The first back press runs Epilogue02, which darkens the screen
 * with black_fade, shows the next text and sets clear_flg. Later presses made while clear_flg is
 * set play the result sequence, and event_flg keeps Epilogue02 to a single run.
 */
using UnityEngine;
using System.Collections;

public class Epilogue : GameManager {

	public UI_Fade black_fade;

	int event_flg;

	public TweenAlpha last_call;
	public TweenAlpha end_call;

	public GameObject sakura_effect;
	public GameObject result_base;
	public TweenAlpha result_staff;
	public GameObject result_thanks;
	public GameObject result_frame;
	public GameObject gradation_opantsu;

	protected override IEnumerator Start ()
	{
		ads_limiter = true;
		// The base Start is awaited first, so everything below runs only after it has completed.
		yield return StartCoroutine (base.Start ());

		black_fade.Init ();
		yield return StartCoroutine (ui.fade.FadeOut (3.0f, 1.0f, 0.0f));

		StartCoroutine (ToolbarFade ("in", 0.5f));

		EventMode (true);
		StartCoroutine (Epilogue01 ());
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

		// This check runs before Epilogue02 is started, and Epilogue02 sets clear_flg only after
		// its fade. So the press that starts Epilogue02 does not also start ShowResult, unless
		// clear_flg was already set.
		if (clear_flg == true) {
			StartCoroutine (ShowResult ());
		}

		if (event_flg == 0) {
			event_flg = 1;
			StartCoroutine (Epilogue02 ());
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

	IEnumerator Epilogue01()
	{
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		yield return new WaitForSeconds (0.5f);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Epilogue", -1);
	}

	IEnumerator Epilogue02()
	{
		EventMode (true);
		yield return StartCoroutine (black_fade.FadeIn (2.0f, 0.0f, 1.0f));
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Epilogue", 16);
		clear_flg = true;
	}

	/// <summary>
	/// Plays the credits as a fixed timeline. The explicit waits add up to 23 seconds, plus the
	/// black_fade fade-out, before the frame appears and progress is saved.
	/// </summary>
	public IEnumerator ShowResult()
	{
		ui.tool.obj.SetActive (false);
		gradation_opantsu.SetActive (false);
		result_base.SetActive (true);

		yield return new WaitForSeconds (1.0f);
		last_call.PlayForward ();

		yield return new WaitForSeconds (4.0f);
		last_call.PlayReverse ();
	
		yield return new WaitForSeconds (2.0f);
		end_call.PlayForward ();

		yield return new WaitForSeconds (3.0f);
		end_call.PlayReverse ();

		yield return new WaitForSeconds (2.0f);
		sakura_effect.SetActive (true);
		LocationMove ("17");

		yield return new WaitForSeconds (1.0f);
		yield return StartCoroutine (black_fade.FadeOut (2.0f, 1.0f, 0.0f));

		yield return new WaitForSeconds (2.0f);
		result_staff.PlayForward ();

		yield return new WaitForSeconds (4.0f);
		result_staff.PlayReverse ();

		yield return new WaitForSeconds (2.0f);
		result_thanks.GetComponent<TweenAlpha> ().PlayForward ();

		yield return new WaitForSeconds (2.0f);
		result_frame.SetActive (true);

		// This is written last, so the all_clear key is stored only if the whole sequence runs to
		// its end.
		PlayerPrefs.SetString ("all_clear", "true");
	}
}
