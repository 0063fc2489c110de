/*
 * Shared base for stage scenes. It reads the stage number from the scene name and steps through
 * text events line by line. It also opens close-up screens, keeps the item bar in sync, locks
 * input during events, and shows ads unless they are suppressed. Most state lives in the managers
 * held in its fields; this class keeps only the current text event, the current line and the
 * running scroll coroutine.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// ステージ共通の土台（GameManagerの基底）：テキスト、アップ画面、アイテム、画面操作、広告、シーン移動
/// </summary>
public class GameEngine : MonoBehaviour
{
	//ステージ番号（ステージ以外のシーンは-1）
	public static int stage_num;

	public UIManager ui;
	public ItemManager item;
	public ScreenManager screen;
	public UpscreenManager up_screen;
	public BtnManager btn;
	public ClearManager clear;
	public GameObject ui_camera;
	//trueの間はバナー・レクタングルを出さない
	public bool ads_limiter;

	//表示中のテキストイベントと行
	TextEvent text_event;
	int text_num;
	IEnumerator text_routine;

	void Awake ()
	{
		// "Stage07" gives 7; any other scene is no stage.
		string scene = SceneManager.GetActiveScene ().name;
		int num;
		// stage_num is static, so ClearManager and UI_Clear read it directly; a scene named just
		// "Stage" fails the parse and gives -1.
		stage_num = (scene.StartsWith ("Stage") && int.TryParse (scene.Substring (5), out num)) ? num : -1;
	}

	//テキスト表示（numはブロックの直前の行）
	public void TextShow (string event_name, int num = 0)
	{
		text_event = Resources.Load<TextEvent> (event_name);
		text_num = num + 1;
		ui.tool.bottom.text_frame.SetActive (true);
		ui.tool.ChangeBtnMode ("action");
		TextLine ();
	}

	//タップ：入力中なら一度に表示、済みなら次の行
	public void TextTap ()
	{
		if (text_event == null) return;
		if (!ui.text.text_completed) {
			ui.text.StopCoroutine (text_routine);
			ui.text.TextSkipShow (ui.text.text_labels, text_event, text_num);
		} else if (TextLineAt (text_num + 1)) {
			text_num++;
			TextLine ();
		}
	}

	void TextLine ()
	{
		ui.text.now_event = text_event;
		// Past the end of the block, the label is cleared and the button becomes back, but
		// text_event stays set until TextClose.
		if (!TextLineAt (text_num)) {
			ui.text.text_labels.text = string.Empty;
			ui.tool.bottom.chara_frame.SetActive (false);
			ui.tool.ChangeBtnAction ("back");
			return;
		}
		TextParameter param = text_event.parameters [text_num];
		// The speaker's enum name is matched against the UI_Character tags; with no match the name
		// frame is hidden and the name label is left as it was.
		UI_Character.Character speaker = ui.chara.Find (param.character.ToString ());
		ui.tool.bottom.chara_frame.SetActive (speaker != null);
		if (speaker != null) ui.chara.name_label.text = speaker.name;
		// The coroutine is kept in text_routine so that TextTap and TextClose can stop this exact
		// scroll.
		text_routine = ui.text.TextScrollShow (ui.text.text_labels, text_event, text_num);
		ui.text.StartCoroutine (text_routine);
		// The button offers tap only when another line follows; on the last line it offers back at
		// once.
		ui.tool.ChangeBtnAction (TextLineAt (text_num + 1) ? "tap" : "back");
	}

	//Nullの行か最後の後ろでブロックが終わる
	bool TextLineAt (int line)
	{
		return line < text_event.parameters.Count && text_event.parameters [line].character != TextParameter.Character.Null;
	}

	public void TextClose ()
	{
		if (text_routine != null) ui.text.StopCoroutine (text_routine);
		if (ui.text.coroutine != null) ui.text.StopCoroutine (ui.text.coroutine);
		ui.text.text_completed = true;
		text_event = null;
		ui.tool.bottom.text_frame.SetActive (false);
		// With a close-up still open, the bar returns to its close action; otherwise it goes back
		// to move mode.
		if (up_screen.now_up != string.Empty) {
			ui.tool.ChangeBtnMode ("action");
			ui.tool.ChangeBtnAction ("close");
		} else {
			ui.tool.ChangeBtnMode ("move");
		}
	}

	//アップ画面
	public void UpscreenShow (string name, string mode = "upscreen")
	{
		up_screen.obj.SetActive (true);
		UpscreenChange (name);
		up_screen.item_view.SetActive (mode == "item");
		// In item mode, the sprite is loaded from Resources under the same name that picked the
		// close-up.
		if (mode == "item") up_screen.item_view.GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> (name);
		ui.tool.ChangeBtnMode ("action");
		ui.tool.ChangeBtnAction ("close");
	}

	public void UpscreenChange (string name)
	{
		for (int i = 0; i < up_screen.objects.Count; i++) {
			up_screen.objects [i].SetActive (up_screen.objects [i].name == name);
		}
		up_screen.now_up = name;
	}

	public void UpscreenClose ()
	{
		// now_up is cleared before TextClose runs so that TextClose picks move mode rather than
		// the close action.
		up_screen.now_up = string.Empty;
		TextClose ();
		UpscreenChange (string.Empty);
		up_screen.item_view.SetActive (false);
		up_screen.obj.SetActive (false);
		//下のバーまで隠した画面（キーボードなど）では上のバーも隠したまま
		if (ui.tool.bottom.obj.activeSelf) ui.tool.top.obj.SetActive (true);
	}

	//アイテム
	public void ItemGet (string name, bool sound = true)
	{
		if (sound) AudioController.Play ("item_get");
		// Duplicates are kept, so getting the same name twice fills two slots.
		item.item_state.Add (name);
		item.ItemRefresh ();
	}

	public void ItemUse (string name)
	{
		// Remove drops only the first matching entry; the selection is cleared because slot
		// indices shift after a removal.
		item.item_state.Remove (name);
		item.select_num = -1;
		item.ItemRefresh ();
	}

	//選択済みのアイテムをもう一度選ぶとアップで見る
	public void ItemSelect (int slot)
	{
		// Example: with 2 items, slot 2 is ignored; tapping slot 1 once selects it, and tapping it
		// again opens it in close-up.
		if (slot >= item.item_state.Count) return;
		if (item.select_num == slot) {
			UpscreenShow (item.item_state [slot], "item");
		} else {
			item.select_num = slot;
			item.ItemRefresh ();
		}
	}

	//イベント中は画面とボタンを止め、下のツールバーを隠す
	public void EventMode (bool event_bool)
	{
		// UpscreenClose checks the bottom bar's activeSelf to decide whether to show the top bar
		// again.
		btn.AllBtnLimiter (event_bool);
		screen.blocker.SetActive (event_bool);
		ui.tool.bottom.obj.SetActive (!event_bool);
	}

	//画面とボタン（アイテム以外）の操作を許可・禁止
	public void ScreenActive (bool active)
	{
		screen.blocker.SetActive (!active);
		btn.top_limiter = !active;
		btn.system_limiter = !active;
	}

	//広告
	public void AdsBanner (bool show)
	{
		if (AdManager.Instance == null) return;
		// Hiding always goes through; showing is skipped while ads_limiter is set or the
		// remove_ads item is owned.
		if (!show) AdManager.Instance.BannerHide (new string[] {"下段バナー"});
		else if (!ads_limiter && !IAPExtention.GetItemFlug ("remove_ads")) AdManager.Instance.BannerShow (new string[] {"下段バナー"});
	}

	public void AdsRectangle (bool show)
	{
		if (AdManager.Instance == null) return;
		if (!show) AdManager.Instance.RectangleHide ();
		else if (!ads_limiter && !IAPExtention.GetItemFlug ("remove_ads")) AdManager.Instance.RectangleShow ();
	}

	//フェード後にシーン移動
	public IEnumerator SceneMove (string scene, IEnumerator fade)
	{
		// The scene loads only after the fade coroutine has finished.
		yield return StartCoroutine (fade);
		SceneManager.LoadScene (scene);
	}
}
