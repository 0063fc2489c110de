/*
 * Unity button handlers that forward presses to the GameManager to open or close the map, hint and
 * menu panels, select items or move between places. Three public flags gate groups of these
 * buttons, and each gated handler returns early while its flag is set. NextBtn sets its own flag
 * before starting the scene change.
 */
using UnityEngine;

/// <summary>
/// ツールバー・マップ・アイテム欄・ジョイント画面のボタン（それぞれの制限中は何もしない）
/// </summary>
public class BtnManager : MonoBehaviour
{
	public GameManager manager;
	//メニュー・ヒント・マップ
	public bool top_limiter;
	//アイテム欄
	public bool item_limiter;
	//矢印・移動先・次へ（タップ・戻る・閉じるは下のツールバーが出ている間はいつでも押せる）
	public bool system_limiter;

	/// <summary>
	/// PlaceBtn indexes this array with its button number, so place buttons must be numbered 0 to 9
	/// in this order.
	/// </summary>
	static readonly string[] places = {"entrance", "stairs", "kitchen", "dining", "hall", "control", "master", "mezzanine", "guest", "basement"};

	public void AllBtnLimiter (bool limit)
	{
		top_limiter = limit;
		item_limiter = limit;
		system_limiter = limit;
	}

	public void TapBtn ()
	{
		AudioController.Play ("btn_tap");
		manager.TextTap ();
		manager.TapBtnAction ();
	}

	public void BackBtn ()
	{
		AudioController.Play ("btn_close");
		manager.BackBtnAction ();
	}

	//マップが開いていればマップボタンと同じくスライドで閉じる
	public void CloseBtn ()
	{
		AudioController.Play ("btn_close");
		if (manager.ui.map.is_open) manager.StartCoroutine (manager.MapShow (false));
		else manager.UpscreenClose ();
	}

	//"left" / "right"
	public void MoveBtn (string move)
	{
		if (system_limiter) return;
		AudioController.Play ("btn_move");
		manager.LocationMove (move);
	}

	public void MapBtn ()
	{
		if (top_limiter) return;
		manager.StartCoroutine (manager.MapShow (!manager.ui.map.is_open));
	}

	public void PlaceBtn (int num)
	{
		if (system_limiter) return;
		manager.ui.map.MapToggle (false);
		manager.UpscreenClose ();
		manager.LocationMove (places [num]);
	}

	public void ItemBtn (int slot)
	{
		if (item_limiter) return;
		manager.ItemSelect (slot);
	}

	public void HintBtn ()
	{
		if (top_limiter) return;
		manager.ui.hint.obj.SetActive (!manager.ui.hint.obj.activeSelf);
	}

	public void MenuBtn ()
	{
		if (top_limiter) return;
		manager.ui.menu.MenuChange (!manager.ui.menu.obj.activeSelf);
	}

	//ジョイント画面から次のシーンへ
	public void NextBtn ()
	{
		if (system_limiter) return;
		// Set before the coroutine starts so a second press during the scene change does nothing.
		system_limiter = true;
		AudioController.Play ("btn_tap");
		// Stage 5 gives "Stage06"; stage 14 or higher gives "Epilogue".
		string scene = GameEngine.stage_num < 14 ? "Stage" + (GameEngine.stage_num + 1).ToString ("00") : "Epilogue";
		manager.StartCoroutine (manager.SceneMove (scene, manager.ui.fade.FadeIn (2f, 0f, 1f)));
	}
}
