/*
 * Keeps at most one stage screen active: InitScreen hides them all, and ScreenMove swaps the
 * current screen for the chosen one.
 */
using UnityEngine;

/// <summary>
/// ステージの画面（0～20）
/// </summary>
public class ScreenManager : MonoBehaviour
{
	public GameObject[] screens;
	public string[] screen_name;
	public int now_screen;
	//有効な間は画面をタップできない
	public GameObject blocker;
	public GameObject sc07_steam;
	public GameObject sc07_water;

	public void InitScreen ()
	{
		for (int i = 0; i < screens.Length; i++) screens [i].SetActive (false);
		// After InitScreen no screen is shown, even though now_screen is 0, until ScreenMove is
		// called.
		now_screen = 0;
	}

	public void ScreenMove (int num)
	{
		screens [now_screen].SetActive (false);
		now_screen = num;
		screens [num].SetActive (true);
	}
}
