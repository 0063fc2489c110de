/*
 * Runs one puzzle stage. Gimmic takes the name of each tapped 3D object and sends it to a handler
 * that picks up an item, opens or closes a view, or uses a held item. Timed sequences run as
 * coroutines that call EventMode(true) at the start and, in most cases, EventMode(false) at the
 * end. Progress lives in scene state, meaning which objects are active and which colliders are
 * enabled, and in three int flags. BackBtnAction reads those flags so that follow-up coroutines
 * start only after the player dismisses the current text.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager10 : GameManager
{
	/// <summary>
	/// Init runs in Start; ClearEvent later fades it in from 0 to 1 before showing the clear text.
	/// </summary>
	public UI_Fade black_fade;

	/// <summary>
	/// Set to 1 at the end of OpenLockPiano01. The next BackBtnAction sets it to 2 and starts
	/// ClearEvent, so the clear sequence runs once.
	/// </summary>
	private int event_flg;

	public GameObject[] st10_book_open;

	public GameObject[] st10_piano_01_open;

	public GameObject[] st10_piano_02_open;

	public GameObject[] st10_book;

	public GameObject st10_eraser;

	public GameObject st10_key_01;

	public GameObject st10_natural_01;

	public GameObject st10_natural_02;

	public GameObject st10_piano_02;

	public GameObject st10_score_01;

	/// <summary>
	/// Elements 0–2 are shown together while the first piano piece sits in its slot, and element 3
	/// is shown while they are hidden. UsePiano02 and ReGetPiano02 also switch element 3.
	/// InputClear_01 reads element 0 as "piece placed".
	/// </summary>
	public GameObject[] st10_set_piano_01;

	/// <summary>
	/// All four elements are switched together. InputClear_02 and MoveLady test element 0 to decide
	/// whether the second piece is placed.
	/// </summary>
	public GameObject[] st10_set_piano_02;

	/// <summary>
	/// MovePhantom plays these four tweens in order, forward or reversed.
	/// </summary>
	public TweenAlpha[] st10_phantom;

	/// <summary>
	/// MoveLady plays these tweens. Elements 1 and 2 also carry a SpriteController that UsePiano02
	/// switches to frame 1.
	/// </summary>
	public TweenAlpha[] st10_lady;

	public GameObject st10_open_piano_01;

	public GameObject st10_open_piano_02;

	public GameObject st10_keyhole;

	public GameObject st10_keyhole_02;

	public TweenAlpha st10_removescore;

	public SpriteController[] st10_up_hintscore;

	public GameObject st10_teaset;

	public GameObject[] st10_teaset_moved;

	public GameObject st10_mat_revers;

	/// <summary>
	/// GetKey01 sets this to 1. The next BackBtnAction sets it to 2 and runs RemovePiano01Anime, so
	/// the piano piece comes back once, after the key text is dismissed.
	/// </summary>
	private int get_key_flg;

	/// <summary>
	/// Stays 0 until the eraser first starts RemoveScore. After that, eraser taps fall through to
	/// the hint screens or do nothing.
	/// </summary>
	private int eraser_use;

	public St10_Input_01 st10_input_01;

	public GameObject[] st10_btn_input_01;

	public GameObject st10_input_ok;

	public St10_Input_02 st10_input_02;

	public GameObject[] st10_btn_input_02;

	public GameObject st10_input_02_obj;
	/// <summary>
	/// The fade out, the toolbar fade and the intro text run in sequence, each waiting for the
	/// previous coroutine to finish.
	/// </summary>
	protected override IEnumerator Start()
	{
		black_fade.Init();
		yield return StartCoroutine(base.Start());
		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));
		yield return StartCoroutine(ToolbarFade(mode: "in", fade_time: 0.01f));
		Intro_Event();
	}

	protected override void StageUpdate()
	{
	}

	/// <summary>
	/// The base handler runs first. obj2d is only passed on to it. Names that match no case do
	/// nothing.
	/// </summary>
	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null)
	{
		base.Gimmic(obj3d, obj2d);
		string name3d = string.Empty;
		if (obj3d)
		{
			name3d = obj3d.name;
			switch (name3d)
			{
			case "St10_Up_Dummy":
				TextShow("Stage", 16);
				break;
			case "St10_Dummy":
				TextClose();
				break;
			case "Sc09_Floor":
				TextClose();
				break;
			case "St10_HintNatural_01":
				TextClose();
				break;
			case "St10_Book_Open":
				St10_Book_Open(false);
				break;
			case "St10_Book_Close":
				TextClose();
				St10_Book_Open(true);
				break;
			case "St10_Piano_01_Open":
				St10_Piano_01_Open(false);
				break;
			case "St10_Piano_01_Close":
				TextClose();
				St10_Piano_01_Open(true);
				break;
			case "St10_Piano_02_Open":
				St10_Piano_02_Open(false);
				break;
			case "St10_Piano_02_Close":
				TextClose();
				St10_Piano_02_Open(true);
				break;
			case "St10_Book":
				GetBook();
				break;
			case "St10_Eraser":
				GetEraser();
				break;
			case "St10_Natural_01":
				GetNatural01();
				break;
			case "St10_Natural_02":
				GetNatural02();
				break;
			case "St10_Piano_02":
				GetPiano02();
				break;
			case "St10_Key_01":
				GetKey01();
				break;
			case "St10_Score_01":
				StartCoroutine(GetScoreAnime());
				break;
			case "Up_Score_01":
				OpenScore();
				break;
			case "St10_Teaset":
				St10_TeasetMove();
				break;
			case "St10_Teaset_Moved":
				St10_MatRevers();
				break;
			case "St10_SetPiano":
				St10_SetPiano();
				break;
			// The stage view opens from here only once either piano has been opened.
			case "Sc09_Theater":
				if (st10_open_piano_01.activeSelf || st10_open_piano_02.activeSelf)
				{
					UpscreenChange("Sc09_Stage");
				}
				break;
			case "St10_KeyHole":
				UseKey();
				break;
			case "St10_KeyHole_02":
				UseKey02();
				break;
			case "St10_ScoreRemove":
				UseEraser(0);
				break;
			case "St10_Line":
				TextClose();
				UseEraser(1);
				break;
			case "St10_Hint_02":
				TextClose();
				UseEraser(2);
				break;
			case "Up_Natural_01":
				UseNatural01();
				break;
			case "Up_Natural_02":
				UseNatural02();
				break;
			case "St10_Up_HintScore_01":
				UseEraser2();
				break;
			case "St10_Up_HintScore_02":
				UseEraser2();
				break;
			}
		}
	}

	public override void TapBtnAction()
	{
		base.TapBtnAction();
	}

	/// <summary>
	/// The checks are independent, so one back press can act on several of them. For example, it
	/// can close an open book view and also start RemovePiano01Anime.
	/// </summary>
	public override void BackBtnAction()
	{
		base.BackBtnAction();
		if (clear_flg)
		{
			StartCoroutine(StageClear());
		}
		// This clears the state left by Intro_Event: the map button returns and input is
		// re-enabled.
		if (!intro_flg)
		{
			ui.map.btn_map.SetActive(value: true);
			EventMode(event_bool: false);
			intro_flg = true;
		}
		if (event_flg == 1)
		{
			// The flag is advanced before the coroutine starts, so a second back press cannot
			// start ClearEvent again.
			event_flg = 2;
			StartCoroutine(ClearEvent());
		}
		// Element 0 of each pair is the open view. Calling with false hides it and shows element
		// 1, silently.
		if (st10_book_open[0].activeSelf)
		{
			St10_Book_Open(false, sound: false);
		}
		if (st10_piano_01_open[0].activeSelf)
		{
			St10_Piano_01_Open(false, sound: false);
		}
		if (st10_piano_02_open[0].activeSelf)
		{
			St10_Piano_02_Open(false, sound: false);
		}
		if (get_key_flg == 1)
		{
			get_key_flg = 2;
			StartCoroutine(RemovePiano01Anime());
		}
	}

	public override void LocationEvent(int screen_num)
	{
		base.LocationEvent(screen_num);
	}

	public void GetBook()
	{
		st10_book[0].SetActive(false);
		st10_book[1].SetActive(false);
		ItemGet("item_book_01", true);
		UpscreenClose();
		UpscreenShow("item_book_01", "item");
		TextShow("Item", 0);
	}

	public void GetEraser()
	{
		st10_eraser.SetActive(false);
		ItemGet("item_eraser_01", true);
		UpscreenClose();
		UpscreenShow("item_eraser_01", "item");
		TextShow("Item", 2);
	}

	/// <summary>
	/// Puts the first piano piece back in the inventory and shows the empty-slot marker, element 3.
	/// </summary>
	public void GetPiano01()
	{
		st10_set_piano_01[0].SetActive(false);
		st10_set_piano_01[1].SetActive(false);
		st10_set_piano_01[2].SetActive(false);
		st10_set_piano_01[3].SetActive(true);
		ItemGet("item_piano_01", true);
		UpscreenClose();
		UpscreenShow("item_piano_01", "item");
		TextShow("Item", 6);
	}

	/// <summary>
	/// Undoes UsePiano02: it hides the second slot's four parts, shows the first slot's element 3
	/// again and returns item_piano_02.
	/// </summary>
	public void ReGetPiano02()
	{
		st10_set_piano_02[0].SetActive(false);
		st10_set_piano_02[1].SetActive(false);
		st10_set_piano_02[2].SetActive(false);
		st10_set_piano_02[3].SetActive(false);
		st10_set_piano_01[3].SetActive(true);
		ItemGet("item_piano_02", true);
		UpscreenClose();
		UpscreenShow("item_piano_02", "item");
		TextShow("Item", 8);
	}

	/// <summary>
	/// The flag makes the next BackBtnAction run RemovePiano01Anime.
	/// </summary>
	public void GetKey01()
	{
		get_key_flg = 1;
		st10_key_01.SetActive(false);
		ItemGet("item_key_03", true);
		UpscreenClose();
		UpscreenShow("item_key_03", "item");
		TextShow("Item", 10);
	}

	public void GetPiano02()
	{
		st10_piano_02.SetActive(false);
		ItemGet("item_piano_02", true);
		UpscreenClose();
		UpscreenShow("item_piano_02", "item");
		TextShow("Item", 8);
	}

	/// <summary>
	/// The object is not deactivated here. Its collider is turned off and its sprite shown, and the
	/// piano_02 collider is enabled, so the second piano piece can be picked up only after this.
	/// </summary>
	public void GetNatural01()
	{
		st10_natural_01.GetComponent<Collider>().enabled = false;
		st10_natural_01.GetComponent<SpriteRenderer>().enabled = true;
		st10_piano_02.GetComponent<Collider>().enabled = true;
		ItemGet("item_natural_01", true);
		UpscreenClose();
		UpscreenShow("item_natural_01", "item");
		TextShow("Item", 12);
	}

	public void GetScore()
	{
		ItemGet("item_score_01", true);
		UpscreenClose();
		UpscreenShow("item_score_01", "item");
		TextShow("Item", 14);
	}

	/// <summary>
	/// Replaces item_score_01 in the inventory with item_score_02.
	/// </summary>
	public void OpenScore()
	{
		ItemUse("item_score_01");
		ItemGet("item_score_02", true);
		UpscreenClose();
		UpscreenShow("item_score_02", "item");
		TextShow("Item", 16);
	}

	/// <summary>
	/// Called at the end of RemoveScore. It swaps the item silently, with no item screen.
	/// </summary>
	public void EraserScore()
	{
		ItemUse("item_score_02");
		ItemGet("item_score_03", true);
	}

	public void GetNatural02()
	{
		st10_natural_02.SetActive(false);
		ItemGet("item_natural_02", true);
		UpscreenClose();
		UpscreenShow("item_natural_02", "item");
		TextShow("Item", 18);
	}

	public void GetKey02()
	{
		ItemGet("item_key_04", true);
		UpscreenClose();
		UpscreenShow("item_key_04", "item");
		TextShow("Item", 20);
	}

	/// <summary>
	/// The key is used only if it is held; otherwise Stage text 10 is shown. UseKey02 follows the
	/// same pattern with item_key_04.
	/// </summary>
	public void UseKey()
	{
		if (item.item_state.Contains("item_key_03"))
		{
			ItemUse("item_key_03");
			StartCoroutine(OpenLockDrawer01());
		}
		else
		{
			TextShow("Stage", 10);
		}
	}

	public void UseKey02()
	{
		if (item.item_state.Contains("item_key_04"))
		{
			ItemUse("item_key_04");
			StartCoroutine(OpenLockPiano01());
		}
		else
		{
			TextShow("Stage", 10);
		}
	}

	/// <summary>
	/// St10_SetPiano calls this ahead of UsePiano02 whenever item_piano_01 is held.
	/// </summary>
	public void UsePiano01()
	{
		ItemUse("item_piano_01");
		TextShow("Stage", 4);
		AudioController.Play("st10_set_piano");
		st10_set_piano_01[0].SetActive(true);
		st10_set_piano_01[1].SetActive(true);
		st10_set_piano_01[2].SetActive(true);
		st10_set_piano_01[3].SetActive(false);
	}

	public void UsePiano02()
	{
		ItemUse("item_piano_02");
		TextShow("Stage", 6);
		AudioController.Play("st10_set_piano");
		st10_set_piano_02[0].SetActive(true);
		st10_set_piano_02[1].SetActive(true);
		st10_set_piano_02[2].SetActive(true);
		st10_set_piano_02[3].SetActive(true);
		st10_set_piano_01[3].SetActive(false);
		st10_lady[1].GetComponent<SpriteController>().ChangeNum(1);
		st10_lady[2].GetComponent<SpriteController>().ChangeNum(1);
	}

	/// <summary>
	/// While the eraser is held and unused, every num runs RemoveScore. Otherwise num 1 and 2 open
	/// hint screens and num 0 does nothing. For example, num 1 tapped before the eraser is picked
	/// up shows St10_HintScore_01.
	/// </summary>
	public void UseEraser(int num)
	{
		if (item.item_state.Contains("item_eraser_01") && eraser_use == 0)
		{
			StartCoroutine(RemoveScore());
			eraser_use = 1;
		}
		else if (num == 1)
		{
			UpscreenShow("St10_HintScore_01", "upscreen");
		}
		else if (num == 2)
		{
			UpscreenShow("St10_HintScore_02", "upscreen");
		}
	}

	/// <summary>
	/// Does the same as the eraser branch of UseEraser, but first switches the upscreen to
	/// item_score_02. It has no fallback.
	/// </summary>
	public void UseEraser2()
	{
		if (item.item_state.Contains("item_eraser_01") && eraser_use == 0)
		{
			UpscreenClose();
			UpscreenShow("item_score_02", "upscreen");
			StartCoroutine(RemoveScore());
			eraser_use = 1;
		}
	}

	/// <summary>
	/// Needs both naturals; it uses them up and grants item_key_04 through GetKey02. If
	/// item_natural_02 is missing, it shows a hint. UseNatural02 mirrors this but shows no hint.
	/// </summary>
	public void UseNatural01()
	{
		if (item.item_state.Contains("item_natural_02"))
		{
			ItemUse("item_natural_01");
			ItemUse("item_natural_02");
			GetKey02();
		}
		else
		{
			UpscreenShow("St10_HintNatural_01", "upscreen");
		}
	}

	public void UseNatural02()
	{
		if (item.item_state.Contains("item_natural_01"))
		{
			ItemUse("item_natural_01");
			ItemUse("item_natural_02");
			GetKey02();
		}
	}

	public void InputCheck_01()
	{
		StartCoroutine(InputCheckAction());
	}
	/// <summary>
	/// Lights the OK button for 0.1 s with its collider off, so it cannot be pressed twice, then
	/// has st10_input_01 check the entered code.
	/// </summary>
	IEnumerator InputCheckAction()
	{
		AudioController.Play("input_key_01");
		st10_input_ok.GetComponent<SpriteRenderer>().enabled = true;
		st10_input_ok.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(0.1f);
		st10_input_ok.GetComponent<SpriteRenderer>().enabled = false;
		st10_input_ok.GetComponent<Collider>().enabled = true;
		st10_input_01.ToggleCheck();
	}

	/// <summary>
	/// A correct code counts only while the first piano piece is placed; otherwise the failure
	/// sound and text play.
	/// </summary>
	public void InputClear_01()
	{
		if (st10_set_piano_01[0].activeSelf)
		{
			StartCoroutine(OpenPiano01());
		}
		else
		{
			InputFaild_01();
		}
	}

	/// <summary>
	/// On failure, InputFaild_Action plays MoveLady. With the second piece absent, MoveLady takes
	/// its reversing branch at step 3.
	/// </summary>
	public void InputClear_02()
	{
		if (st10_set_piano_02[0].activeSelf)
		{
			StartCoroutine(OpenPiano02());
		}
		else
		{
			StartCoroutine(InputFaild_Action());
		}
	}

	public void InputFaild_01()
	{
		AudioController.Play("input_faild");
		TextShow("Stage", 8);
	}

	/// <summary>
	/// The input colliders disabled here are enabled again by MoveLady's failure branch. MoveLady
	/// is started without waiting for it.
	/// </summary>
	IEnumerator InputFaild_Action()
	{
		for (int i = 0; i < st10_btn_input_01.Length; i++)
		{
			st10_btn_input_01[i].GetComponent<Collider>().enabled = false;
		}
		EventMode(event_bool: true);
		yield return new WaitForSeconds(1f);
		UpscreenClose();
		UpscreenShow("Sc09_Stage", "upscreen");
		yield return new WaitForSeconds(1f);
		StartCoroutine(MoveLady());
	}

	public void InputAction_03(int num)
	{
		StartCoroutine(BtnPush03(num));
	}

	public void InputClear_03()
	{
		StartCoroutine(OpenLockDrawer03());
	}
	/// <summary>
	/// Every button is locked for the 0.1 s flash of the pressed one. The press is forwarded to
	/// st10_input_02 only after they are unlocked.
	/// </summary>
	IEnumerator BtnPush03(int num)
	{
		AudioController.Play("input_key_01");
		for (int i = 0; i < st10_btn_input_02.Length; i++)
		{
			st10_btn_input_02[i].GetComponent<Collider>().enabled = false;
		}
		st10_btn_input_02[num].GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(0.1f);
		for (int j = 0; j < st10_btn_input_02.Length; j++)
		{
			st10_btn_input_02[j].GetComponent<Collider>().enabled = true;
		}
		st10_btn_input_02[num].GetComponent<SpriteRenderer>().enabled = false;
		st10_input_02.ToggleInput(num);
	}

	public void HallEvent()
	{
		ui.map.MapToggle(open: false);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Stage", 28);
	}

	public void St10_Book_Open(bool open, bool sound = true)
	{
		if (sound)
		{
			AudioController.Play("comm_paper");
		}
		st10_book_open[0].SetActive(open);
		st10_book_open[1].SetActive(!open);
	}

	/// <summary>
	/// Both branches play the same clip, so it plays whenever sound is true, opening or closing.
	/// St10_Piano_02_Open works the same way.
	/// </summary>
	public void St10_Piano_01_Open(bool open, bool sound = true)
	{
		if (sound && open)
		{
			AudioController.Play("st09_case_open");
		}
		else if (sound && !open)
		{
			AudioController.Play("st09_case_open");
		}
		st10_piano_01_open[0].SetActive(open);
		st10_piano_01_open[1].SetActive(!open);
	}

	public void St10_Piano_02_Open(bool open, bool sound = true)
	{
		if (sound && open)
		{
			AudioController.Play("st09_case_open");
		}
		else if (sound && !open)
		{
			AudioController.Play("st09_case_open");
		}
		st10_piano_02_open[0].SetActive(open);
		st10_piano_02_open[1].SetActive(!open);
	}

	/// <summary>
	/// Moving the tea set also closes the Sc08 pillow view silently and turns off the collider of
	/// its element 1.
	/// </summary>
	public void St10_TeasetMove()
	{
		AudioController.Play("st10_dish");
		st10_teaset_moved[0].SetActive(true);
		st10_teaset_moved[1].SetActive(true);
		st10_teaset.GetComponent<Collider>().enabled = false;
		Sc08_Pillow_Open(false, sound: false);
		up_screen.sc08_pillow_open[1].GetComponent<Collider>().enabled = false;
	}

	public void St10_MatRevers()
	{
		AudioController.Play("comm_bed");
		st10_mat_revers.SetActive(true);
		st10_teaset_moved[1].GetComponent<Collider>().enabled = false;
	}

	/// <summary>
	/// Does nothing if neither piano piece is held.
	/// </summary>
	public void St10_SetPiano()
	{
		if (item.item_state.Contains("item_piano_01"))
		{
			UsePiano01();
		}
		else if (item.item_state.Contains("item_piano_02"))
		{
			UsePiano02();
		}
	}

	/// <summary>
	/// Forward: tweens 0 to 3 start 0.8 s apart, about 3.2 s in all. At step 2 the spring clip
	/// stops and the piano clip plays; at step 3 the case clip plays. Reverse: tween 2 is set to a
	/// 0.01 s duration and reversed at once, then tweens 3, 1 and 0 reverse 0.8 s apart, 2.4 s in
	/// all.
	/// </summary>
	IEnumerator MovePhantom(bool reverse = false)
	{
		if (!reverse)
		{
			AudioController.Play("st10_spring");
			for (int i = 0; i < 4; i++)
			{
				if (i == 2)
				{
					AudioController.Stop("st10_spring", 0.1f);
					AudioController.Play("st10_piano_01");
				}
				else if (i == 3)
				{
					AudioController.Play("st09_case_open");
				}
				st10_phantom[i].PlayForward();
				yield return new WaitForSeconds(0.8f);
			}
		}
		else
		{
			AudioController.Play("st10_spring");
			st10_phantom[2].duration = 0.01f;
			st10_phantom[2].PlayReverse();
			for (int i = 3; i >= 0; i--)
			{
				if (i != 2)
				{
					st10_phantom[i].PlayReverse();
					yield return new WaitForSeconds(0.8f);
				}
			}
		}
		AudioController.Stop("st10_spring", 0.1f);
	}

	/// <summary>
	/// Like MovePhantom, but step 3 depends on the second piano piece. If it is missing, tweens 0–2
	/// play forward over 2.4 s. Then tweens 2, 1 and 0 reverse over 2.4 s, the input buttons are
	/// re-enabled, event mode ends, and failure text 18 is shown.
	/// </summary>
	IEnumerator MoveLady(bool reverse = false)
	{
		if (!reverse)
		{
			AudioController.Play("st10_spring");
			for (int i = 0; i < 4; i++)
			{
				if (i == 2 && st10_set_piano_02[0].activeSelf)
				{
					AudioController.Stop("st10_spring", 0.1f);
					AudioController.Play("st10_piano_02");
				}
				else if (i == 3 && st10_set_piano_02[0].activeSelf)
				{
					AudioController.Play("st09_case_open");
				}
				if (i == 3 && !st10_set_piano_02[0].activeSelf)
				{
					st10_lady[2].PlayReverse();
					yield return new WaitForSeconds(0.8f);
					for (int j = 1; j >= 0; j--)
					{
						st10_lady[j].PlayReverse();
						yield return new WaitForSeconds(0.8f);
					}
					for (int k = 0; k < st10_btn_input_01.Length; k++)
					{
						st10_btn_input_01[k].GetComponent<Collider>().enabled = true;
					}
					EventMode(event_bool: false);
					AudioController.Play("input_faild");
					TextShow("Stage", 18);
				}
				else
				{
					st10_lady[i].PlayForward();
					yield return new WaitForSeconds(0.8f);
				}
			}
		}
		else
		{
			AudioController.Play("st10_spring");
			st10_lady[2].duration = 0.01f;
			st10_lady[2].PlayReverse();
			for (int l = 3; l >= 0; l--)
			{
				if (l != 2)
				{
					st10_lady[l].PlayReverse();
					yield return new WaitForSeconds(0.8f);
				}
			}
		}
		AudioController.Stop("st10_spring", 0.1f);
	}

	/// <summary>
	/// Locks the code buttons, shows the stage, waits for the whole phantom animation, then reveals
	/// the opened piano and unlocks the buttons.
	/// </summary>
	IEnumerator OpenPiano01()
	{
		for (int i = 0; i < st10_btn_input_01.Length; i++)
		{
			st10_btn_input_01[i].GetComponent<Collider>().enabled = false;
		}
		EventMode(event_bool: true);
		yield return new WaitForSeconds(1f);
		UpscreenClose();
		UpscreenShow("Sc09_Stage", "upscreen");
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(MovePhantom());
		st10_open_piano_01.SetActive(true);
		EventMode(event_bool: false);
		TextShow("Stage", 0);
		for (int j = 0; j < st10_btn_input_01.Length; j++)
		{
			st10_btn_input_01[j].GetComponent<Collider>().enabled = true;
		}
	}

	/// <summary>
	/// Same flow as OpenPiano01, driven by MoveLady.
	/// </summary>
	IEnumerator OpenPiano02()
	{
		for (int i = 0; i < st10_btn_input_01.Length; i++)
		{
			st10_btn_input_01[i].GetComponent<Collider>().enabled = false;
		}
		EventMode(event_bool: true);
		yield return new WaitForSeconds(1f);
		UpscreenClose();
		UpscreenShow("Sc09_Stage", "upscreen");
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(MoveLady());
		st10_open_piano_02.SetActive(true);
		EventMode(event_bool: false);
		TextShow("Stage", 0);
	}

	/// <summary>
	/// Reverses the phantom, hides the opened piano and puts the first slot back to its empty
	/// state, then shows the piano piece image with Stage text 14.
	/// </summary>
	IEnumerator RemovePiano01Anime()
	{
		EventMode(event_bool: true);
		UpscreenClose();
		UpscreenShow("Sc09_Stage", "upscreen");
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(MovePhantom(reverse: true));
		st10_open_piano_01.SetActive(false);
		st10_set_piano_01[0].SetActive(false);
		st10_set_piano_01[1].SetActive(false);
		st10_set_piano_01[2].SetActive(false);
		st10_set_piano_01[3].SetActive(true);
		EventMode(event_bool: false);
		UpscreenClose();
		UpscreenShow("item_piano_01", "upscreen");
		TextShow("Stage", 14);
	}

	/// <summary>
	/// The keyhole sprite shows for 1 s before the object is deactivated. Then the collider of
	/// cabinet view element 1 is enabled so that drawer can be used.
	/// </summary>
	IEnumerator OpenLockDrawer01()
	{
		EventMode(event_bool: true);
		yield return new WaitForSeconds(1f);
		AudioController.Play("comm_key");
		st10_keyhole.GetComponent<SpriteRenderer>().enabled = true;
		yield return new WaitForSeconds(1f);
		st10_keyhole.SetActive(false);
		up_screen.sc09_cabinet_open[1].GetComponent<Collider>().enabled = true;
		EventMode(event_bool: false);
		TextShow("Stage", 0);
	}

	/// <summary>
	/// The score object is hidden at once. The lady animation reverses and the second opened piano
	/// closes before the item is granted.
	/// </summary>
	IEnumerator GetScoreAnime()
	{
		EventMode(event_bool: true);
		st10_score_01.SetActive(false);
		yield return new WaitForSeconds(1f);
		UpscreenClose();
		UpscreenShow("Sc09_Stage", "upscreen");
		yield return new WaitForSeconds(1f);
		yield return StartCoroutine(MoveLady(reverse: true));
		st10_open_piano_02.SetActive(false);
		EventMode(event_bool: false);
		UpscreenClose();
		GetScore();
	}

	/// <summary>
	/// Switches both hint score sprites to frame 1, fades the removable score and turns off its
	/// collider. After 2 s it swaps score_02 for score_03 through EraserScore.
	/// </summary>
	IEnumerator RemoveScore()
	{
		EventMode(event_bool: true);
		AudioController.Play("st10_eraser");
		st10_up_hintscore[0].ChangeNum(1);
		st10_up_hintscore[1].ChangeNum(1);
		st10_removescore.PlayForward();
		st10_removescore.GetComponent<Collider>().enabled = false;
		yield return new WaitForSeconds(2f);
		EventMode(event_bool: false);
		TextShow("Stage", 12);
		EraserScore();
	}

	/// <summary>
	/// Hides the second input panel and enables the collider of cabinet view element 5.
	/// </summary>
	IEnumerator OpenLockDrawer03()
	{
		EventMode(event_bool: true);
		AudioController.Play("input_clear");
		yield return new WaitForSeconds(1f);
		UpscreenClose();
		UpscreenShow("Sc09_Cabinet", "upscreen");
		st10_input_02_obj.SetActive(false);
		up_screen.sc09_cabinet_open[5].GetComponent<Collider>().enabled = true;
		EventMode(event_bool: false);
		TextShow("Stage", 0);
	}

	/// <summary>
	/// Ends with the clear text and event_flg at 1. No EventMode(false) runs here; the next
	/// BackBtnAction starts ClearEvent.
	/// </summary>
	IEnumerator OpenLockPiano01()
	{
		ui.map.btn_map.SetActive(value: false);
		EventMode(event_bool: true);
		yield return new WaitForSeconds(1f);
		st10_keyhole_02.GetComponent<SpriteRenderer>().enabled = true;
		AudioController.Play("comm_key");
		yield return new WaitForSeconds(1f);
		st10_keyhole_02.SetActive(false);
		Sc09_Piano_Open(true, sound: true);
		yield return new WaitForSeconds(1f);
		UpscreenClose();
		UpscreenShow("TextShow", "upscreen");
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(active: false);
		TextShow("Clear", 0);
		event_flg = 1;
	}

	/// <summary>
	/// BackBtnAction's intro_flg branch is what brings back the map button and normal input after
	/// this text.
	/// </summary>
	private void Intro_Event()
	{
		ui.tool.top.obj.SetActive(false);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Intro", 0);
	}

	/// <summary>
	/// Sets clear_flg last, so StageClear starts only on the back press that follows this text.
	/// </summary>
	private IEnumerator ClearEvent()
	{
		EventMode(event_bool: true);
		yield return StartCoroutine(black_fade.FadeIn(2f, 0f, 1f));
		ui.tool.bottom.obj.SetActive(true);
		ScreenActive(active: true);
		UpscreenShow("TextUp", "upscreen");
		TextShow("Clear", 6);
		clear_flg = true;
	}
}
