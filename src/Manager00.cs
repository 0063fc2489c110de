/*
 * Sets up a stage scene on top of GameManager, with test handlers for picking up and using a dummy
 * item. Start waits for the base setup, runs the fade and the toolbar fade-in in turn, and only
 * then turns on the move tool and the map button. The item handlers share item "item_dummy_01"
 * through ItemGet, item.item_state and ItemUse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager00 : GameManager
{
	public GameObject dummy;

	protected override IEnumerator Start() {
		// Waiting on the base coroutine makes sure the shared ui references are ready before the
		// fades below use them.
		yield return StartCoroutine(base.Start());

		yield return StartCoroutine(ui.fade.FadeOut(2f, 1f, 0f));

		yield return StartCoroutine(ToolbarFade("in", 0.5f));

		ui.tool.move.obj.SetActive(true);
		ui.map.btn_map.SetActive(true);
	}

	protected override void StageUpdate() {  }


	protected override void Gimmic(Transform obj3d = null, Transform obj2d = null) {
		base.Gimmic(obj3d, obj2d);
		string name3D = string.Empty;
		string name2D = string.Empty;
		if (obj3d != null && obj3d.name != string.Empty) {
			name3D = obj3d.name;
		}
		if (obj2d != null && obj2d.name != string.Empty) {
			name2D = obj2d.name;
		}
	}

	public override void TapBtnAction() {
		base.TapBtnAction();
		switch (ui.text.text_gimmic) {
			default: break;
		}        
	}

	public override void BackBtnAction() {
		base.BackBtnAction();
	}


	public override void LocationEvent(int screen_num) {
		base.LocationEvent(screen_num);

		switch (screen_num) {
			default:
				break;
		}
	}

	public void GetTest() {
		dummy.SetActive(false);
		ItemGet("item_dummy_01", true);
		// Closes any open upscreen first so the item view replaces it.
		UpscreenClose();
		UpscreenShow("item_dummy_01", "item");
		TextShow("Common", 4);
	}

	public void UseTest() {
		// Only an item that is held in item_state can be used; otherwise the player gets Common
		// text 0.
		if (item.item_state.Contains("item_dummy_01")) {
			ItemUse("item_dummy_01");
			UpscreenShow("item_dummy_01", "upscreen");
			TextShow("Common", 6);
		}
		else {
			TextShow("Common", 0);
		}
	}

	public void InputAction() {
	}

	public void InputClear() {
	}

	public void InputFaild() {
	}
}
