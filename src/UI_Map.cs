using UnityEngine;
using System.Collections;

/// <summary>
/// マップ（0 エントランス 1 階段 2 キッチン 3 ダイニング 4 廊下 5 控え室 6 マスタールーム 7 中2階 8 ゲストルーム 9 地下）
/// </summary>
public class UI_Map : MonoBehaviour
{
	public GameObject obj;
	public GameObject btn_map;
	public GameObject[] move_btns;
	public bool is_open { get; private set; }

	//スライドで開閉（objのTweenPositionの from が閉、to が開）
	public IEnumerator MapSlide (bool enabled)
	{
		TweenPosition tween = obj.GetComponent<TweenPosition> ();
		is_open = enabled;
		obj.SetActive (true);
		if (enabled) tween.PlayForward ();
		else tween.PlayReverse ();
		yield return new WaitForSeconds (tween.duration);
		if (!is_open) obj.SetActive (false);
	}

	public void MapChange ()
	{
		StartCoroutine (MapSlide (!is_open));
	}

	//すぐに開閉
	public void MapToggle (bool open)
	{
		TweenPosition tween = obj.GetComponent<TweenPosition> ();
		is_open = open;
		tween.enabled = false;
		tween.tweenFactor = open ? 1f : 0f;
		obj.SetActive (open);
	}
}
