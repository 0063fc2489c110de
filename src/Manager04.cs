/*
 * Runs a stage as a chain of scripted scenes driven mostly by back-button presses. Each press
 * checks event_flg, advances it and starts the next coroutine, which darkens or reveals the
 * screen, switches music, then shows a text page. Visiting location 6 sets move_guestroom, and a
 * later return to location 0 while event_flg is 3 unlocks the rest of the chain. TapBtnAction
 * reacts to the gimmick tag of the current text, and the final scene sets clear_flg so that the
 * following back press starts the stage clear.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 

public class Manager04 : GameManager
{
	public UI_Fade black_fade;
	/// <summary>
	/// Scene progress from 0 up to 7; only BackBtnAction, LightOff_Event (which sets 1) and
	/// EntranseEvent (which sets 4) change it.
	/// </summary>
	int event_flg = 0;
	public SpriteController screen_03;
	/// <summary>
	/// Set on reaching location 6 and not reset anywhere in this class; it gates EntranseEvent.
	/// </summary>
	bool move_guestroom = false;

	protected override IEnumerator Start ()
	{
		// The black overlay is initialised before base.Start and before any fade uses it; the
		// intro text only appears after the screen fade and the toolbar fade-in finish, because
		// each step is yielded in turn.
		black_fade.Init ();
		yield return StartCoroutine (base.Start ());
		yield return StartCoroutine (ui.fade.FadeOut (2.0f, 1.0f, 0.0f));
		yield return StartCoroutine (ToolbarFade ("in", 0.01f));
		Intro_Event ();
	}

	protected override void StageUpdate ()
	{
	}

	protected override void Gimmic (Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic (obj3d, obj2d);
		string name_3d = string.Empty;
		string name_2d = string.Empty;
		//3D
		if (obj3d != null) {

			name_3d = obj3d.name;

			switch (name_3d) {

			case "":
				break;

			default:
				break;
			}
		}

		//2D
		if (obj2d != null) {

			name_2d = obj2d.name;

			switch (name_2d) {
			default:
				break;
			}
		}
	}

	public override void TapBtnAction ()
	{
		base.TapBtnAction ();
		// Any tag not listed, including an empty one, falls to default and does nothing.
		switch (ui.text.text_gimmic) {

		case "Shake":
			// The action button stays hidden until ShakeEnd turns it back on.
			ui.tool.action.obj.SetActive (false);
			ui.tool.bottom.text_frame.GetComponent<ShakeScreen> ().ShakeStart ();
			break;

		case "SoundInsanity":
			AudioController.PlayMusic ("insanity");
			break;

		case "SoundMove":
			StartCoroutine (SoundMove ());
			break;

		default:
			break;
		}
	}

	IEnumerator SoundMove ()
	{
		AudioController.PlayMusic ("btn_move");
		yield return new WaitForSeconds (0.5f);
		AudioController.PlayMusic ("btn_move");
	}

	public override void BackBtnAction ()
	{
		base.BackBtnAction ();
		// Checked before the scene chain; ClearEvent sets clear_flg only at its end, so the press
		// that starts ClearEvent does not also start StageClear.
		if (clear_flg) {
			StartCoroutine (StageClear ());
		}
		// The first press after the intro starts LightOff_Event, which itself sets event_flg to 1;
		// values 3 and 7 have no branch here, so at 3 presses do nothing until EntranseEvent moves
		// it to 4.
		if (!intro_flg) {
			intro_flg = true;
			StartCoroutine (LightOff_Event ());
		} else if (event_flg == 1) {
			event_flg = 2;
			StartCoroutine (LightOn_Event ());
		} else if (event_flg == 2) {
			event_flg = 3;
			// Leaves event mode and shows the map button so the player can move between locations.
			EventMode (false);
			ui.map.btn_map.SetActive (true);
		} else if (event_flg == 4) {
			event_flg = 5;
			StartCoroutine (MoveDining_Event ());
		} else if (event_flg == 5) {
			event_flg = 6;
			StartCoroutine (ShowKnife_Event ());
		} else if (event_flg == 6) {
			event_flg = 7;
			StartCoroutine (ClearEvent ());
		}
	}

	public override void LocationEvent (int screen_num)
	{
		base.LocationEvent (screen_num);
		// Locations 0 and 6 both set the fourth move button's sprite to frame 0 before their own
		// handling.
		switch (screen_num) {

		case 0:
			ui.map.move_btns [3].GetComponent<NGUISpriteController> ().ChangeNum (0);
			// Before the guest room has been visited, arriving here runs no extra event.
			if (move_guestroom) {
				EntranseEvent ();
			}
			break;

		case 6:
			ui.map.move_btns [3].GetComponent<NGUISpriteController> ().ChangeNum (0);
			GuestRoomEvent ();
			break;

		default:
			break;
		}
	}

	public void ShakeEnd ()
	{
		ui.tool.action.obj.SetActive (true);
	}

	void GuestRoomEvent ()
	{
		move_guestroom = true;
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Stage", 0);
	}

	void EntranseEvent ()
	{
		// Example: guest room visited and event_flg 3, so event_flg becomes 4 and text page 2
		// shows; on any later return event_flg is no longer 3, so page 0 shows.
		if (move_guestroom && event_flg == 3) {
			event_flg = 4;
			UpscreenShow ("TextUp", "upscreen");
			TextShow ("Stage", 2);
		} else {
			UpscreenShow ("TextUp", "upscreen");
			TextShow ("Stage", 0);
		}
	}

	void Intro_Event ()
	{
		ui.tool.top.obj.SetActive (false);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Intro", 0);
	}

	IEnumerator LightOff_Event ()
	{
		event_flg = 1;
		EventMode (true);
		// Music fades over one second, then the black overlay flickers on, off, on, off and stays
		// on after the fifth fade; the bottom bar and text return only once the screen is dark.
		AudioController.StopMusic (1.0f);
		yield return StartCoroutine (black_fade.FadeIn (0.01f, 0.0f, 1.0f));
		yield return new WaitForSeconds (0.1f);
		yield return StartCoroutine (black_fade.FadeOut (0.01f, 1.0f, 0.0f));
		yield return new WaitForSeconds (0.1f);
		yield return StartCoroutine (black_fade.FadeIn (0.01f, 0.0f, 1.0f));
		yield return new WaitForSeconds (0.1f);
		yield return StartCoroutine (black_fade.FadeOut (0.01f, 1.0f, 0.0f));
		yield return new WaitForSeconds (0.5f);
		yield return StartCoroutine (black_fade.FadeIn (0.01f, 0.0f, 1.0f));
		yield return new WaitForSeconds (1.0f);
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("LightOff", 0);
	}

	IEnumerator LightOn_Event ()
	{
		yield return new WaitForSeconds (1.0f);
		// After a one-second pause the switch sound plays and the black overlay fades away.
		AudioController.Play ("st04_switch");
		EventMode (true);
		yield return StartCoroutine (black_fade.FadeOut (0.01f, 1.0f, 0.0f));
		yield return new WaitForSeconds (1.0f);
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("LightOn", 0);
	}

	IEnumerator MoveDining_Event ()
	{
		ui.map.btn_map.SetActive (false);
		EventMode (true);
		yield return StartCoroutine (ui.fade.FadeIn (2.0f, 0.0f, 1.0f));
		// The screen move and the switch to sprite frame 2 happen while ui.fade covers the view,
		// so the change is not seen.
		screen.ScreenMove (3);
		screen_03.ChangeNum (2);
		yield return new WaitForSeconds (1.0f);
		yield return StartCoroutine (ui.fade.FadeOut (2.0f, 1.0f, 0.0f));
		AudioController.PlayMusic ("doubt");
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Clear", 0);
	}

	IEnumerator ShowKnife_Event ()
	{
		// Shows the knife item on the upper screen, then after two seconds shows Clear page 4,
		// following page 0 shown by MoveDining_Event.
		UpscreenShow ("St04_Knife", "item");
		EventMode (true);
		yield return new WaitForSeconds (2.0f);
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		TextShow ("Clear", 4);
	}

	IEnumerator ClearEvent ()
	{
		ui.map.btn_map.SetActive (false);
		EventMode (true);
		AudioController.StopMusic (2.0f);
		// The black overlay is left on; clear_flg is set last so that only the next back press
		// triggers StageClear.
		yield return StartCoroutine (black_fade.FadeIn (2.0f, 0.0f, 1.0f));
		ui.tool.bottom.obj.SetActive (true);
		ScreenActive (true);
		UpscreenShow ("TextUp", "upscreen");
		TextShow ("Clear", 8);
		clear_flg = true;
	}
}
