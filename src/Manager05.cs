/*
 * Runs a short two-scene stage. Music starts during setup and the intro text shows. Each back
 * press then advances event_flg from 0 to 1 to 2: first a dining scene played under a fade, then a
 * clear scene that moves to location 6 under the fade and sets clear_flg. After that, a back press
 * enables event mode and starts the stage clear. TapBtnAction plays sounds or darkens the screen
 * according to the current text's gimmick tag.
 */
using UnityEngine; 
using System.Collections; 
using System.Collections.Generic; 

	public class Manager05 : GameManager
	{
		public UI_Fade black_fade;
		int event_flg = 0;

		protected override IEnumerator Start ()
		{
			black_fade.Init ();
			yield return StartCoroutine (base.Start ());
			// Music starts before the opening fade, so it is already playing when the screen
			// appears.
			AudioController.PlayMusic ("doubt");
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
			switch (ui.text.text_gimmic) {

			case "Shake":
				ui.tool.action.obj.SetActive (false);
				ui.tool.bottom.text_frame.GetComponent<ShakeScreen> ().ShakeStart ();
				break;

			case "SoundOpen":
				AudioController.StopMusic (1.0f);
				AudioController.Play ("st05_door");
				break;

			case "FadeOut":
				// The FadeOut tag runs black_fade.FadeIn from 0 to 1, darkening the screen with
				// the black overlay rather than ui.fade; it is not yielded, so the tap handler
				// returns at once.
				StartCoroutine (black_fade.FadeIn (2.0f, 0.0f, 1.0f));
				break;

			default:
				break;
			}
		}

		public override void BackBtnAction ()
		{
			base.BackBtnAction ();
			// Once clear_flg is set, event_flg is 2 and neither branch below matches, so each back
			// press starts StageClear again.
			if (clear_flg) {
				EventMode (true);
				StartCoroutine (StageClear ());
			}
			if (event_flg == 0) {
				event_flg = 1;
				StartCoroutine (Dining_Event ());
			} else if (event_flg == 1) {
				event_flg = 2;
				StartCoroutine (ClearEvent ());
			}
		}

		public override void LocationEvent (int screen_num)
		{
			base.LocationEvent (screen_num);
			switch (screen_num) {

			case 0:
				break;

			case 6:
				break;

			default:
				break;
			}
		}

		public void ShakeEnd ()
		{
			ui.tool.action.obj.SetActive (true);
		}

		void Intro_Event ()
		{
			ui.tool.top.obj.SetActive (false);
			UpscreenShow ("TextUp", "upscreen");
			TextShow ("Intro", 0);
		}

		IEnumerator Dining_Event ()
		{
			EventMode (true);
			yield return StartCoroutine (ui.fade.FadeIn (2.0f, 0.0f, 1.0f));
			yield return new WaitForSeconds (1.0f);
			yield return StartCoroutine (ui.fade.FadeOut (2.0f, 1.0f, 0.0f));
			ui.tool.bottom.obj.SetActive (true);
			ScreenActive (true);
			UpscreenShow ("TextUp", "upscreen");
			TextShow ("Dining", 0);
		}

		IEnumerator ClearEvent ()
		{
			EventMode (true);
			yield return StartCoroutine (ui.fade.FadeIn (2.0f, 0.0f, 1.0f));
			// The jump to location 6 happens while the screen is covered by the fade.
			LocationMove ("6");
			yield return new WaitForSeconds (1.0f);
			yield return StartCoroutine (ui.fade.FadeOut (2.0f, 1.0f, 0.0f));
			ui.tool.bottom.obj.SetActive (true);
			ScreenActive (true);
			UpscreenShow ("TextUp", "upscreen");
			TextShow ("Clear", 0);
			clear_flg = true;
		}
	}
