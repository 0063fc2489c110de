/*
 * Runs the stage select scene. Start sets up the UI and unlocks stages from saved clear flags. It
 * may show an interstitial ad, then fades the screen. The home and select buttons both load a
 * scene through a fade. They share btn.system_limiter, so only the first tap acts, and each then
 * turns off the colliders of every button. SetBtnSelect is an editor context-menu helper that
 * fills the label and extra-button lists from the children of each select button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SelectManager : GameManager
{
	public GameObject btn_home;

	public GameObject[] btn_select;

	public List<GameObject> text_num;

	public List<GameObject> text_title;

	public List<GameObject> text_subtitle;

	public List<GameObject> btn_extra;

	public List<GameObject> extra_frame;

	public List<GameObject> extra_lock;

	protected override IEnumerator Start() {
		// Chance out of 100 to show the ad, stored in PlayerPrefs, with 100 as the default.
		int stage_inst = PlayerPrefs.GetInt("stselect_showrate", 100);

		ui.InitUI();

		SelectInit();

		// Random.Range with ints leaves out 100, so it returns 1 to 99. At the default of 100 this
		// test always passes, and at 30 it passes for 29 of 99 values. The ad is skipped once
		// "remove_ads" has been bought.
		if (UnityEngine.Random.Range(1, 100) < stage_inst && IAPExtention.GetItemFlug("remove_ads") == false) {
			AdExtension.Singleton<AdInterstitial>.Instance.StageSelectAdShow();
		}

		yield return StartCoroutine(ui.fade.FadeOut(1.5f, 1f, 0f));
	}

	protected override void StageUpdate() {  }




	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
		string name3D = string.Empty;
		string name2D = string.Empty;
		if (obj3d != null && obj3d.name != string.Empty) {
			name3D = obj3d.name;
		}
		if (obj2d != null && obj2d.name != string.Empty) {
			name2D = obj2d.name;
		}

		switch (name2D) {
			default: break;
		}
	}

	public override void TapBtnAction() {
		switch (ui.text.text_gimmic) {
			default: break;
		}
	}

	public override void BackBtnAction() {

	}


	public override void LocationEvent(int screen_num) {

	}


	public void BtnHome() {
		if (btn.system_limiter == false) {
			AudioController.Play("btn_tap");
			// The limiter is set right after the scene move starts, so a second tap during the
			// fade is ignored.
			StartCoroutine(SceneMove("Title", ui.fade.FadeIn(2f, 0f, 1f)));
			btn.system_limiter = true;
			btn_home.GetComponent<Collider2D>().enabled = false;
			for (int i = 0 ; i < 14 ; i++) {
				btn_select[i].GetComponent<Collider2D>().enabled = false;
			}
		}
	}


	public void BtnSelect(GameObject obj) {
		if (btn.system_limiter == false) {
			AudioController.Play("btn_tap");

			string scene = string.Empty;
			// A button named "BtnSelect_05" becomes scene "Stage05", so button names must match
			// scene names.
			scene = obj.name.Replace("BtnSelect_", string.Empty);
			StartCoroutine(SceneMove("Stage" + scene, ui.fade.FadeIn(2f, 0f, 1f)));
			btn.system_limiter = true;
			btn_home.GetComponent<Collider2D>().enabled = false;
			for (int i = 0 ; i < 14 ; i++) {
				btn_select[i].GetComponent<Collider2D>().enabled = false;
			}
		}
	}


	void SelectInit() {
		// Stage 1 is always open whatever is saved.
		btn_select[0].GetComponent<Collider2D>().enabled = true;
		text_num[0].SetActive(true);
		text_title[0].SetActive(true);
		text_subtitle[0].SetActive(true);
		for (int i = 0 ; i < 14 ; i++) {
			// A saved "ClearStage" key for stage i+1 unlocks the next button. For example,
			// ClearStage3 gives i=2, which turns on btn_select[3].
			if (PlayerPrefs.HasKey("ClearStage" + (i + 1)) == true) {
				// Clearing the last of the 14 stages has no next button, so the index stays within
				// the arrays.
				if (i < 13) {
					btn_select[i + 1].GetComponent<Collider2D>().enabled = true;
					text_num[i + 1].SetActive(true);
					text_title[i + 1].SetActive(true);
					text_subtitle[i + 1].SetActive(true);
				}
			}
		}
	}

	[ContextMenu("SetBtnSelect")] void SetBtnSelect() {
		for (int i = 0 ; i < 14 ; i++) {
			// Only direct children are checked, so labels nested deeper are not collected.
			List<Transform> childs = btn_select[i].transform.GetChildrenWithoutGrandchildren<Transform>();

			for (int j = 0 ; j < childs.Count ; j++) {

				if (childs[j].name == "NumLabel") {
					text_num.Add(childs[j].gameObject);
					continue;
				}

				if (childs[j].name == "TitleLabel") {
					text_title.Add(childs[j].gameObject);
					continue;
				}

				if (childs[j].name.Contains("SubTitleLabel") == true) {
					text_subtitle.Add(childs[j].gameObject);
					continue;
				}

				if (childs[j].name.Contains("BtnExtra") == true) {
					btn_extra.Add(childs[j].gameObject);
					continue;
				}
			}

		}
	}
}
