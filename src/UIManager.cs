/*
 * Gathers the scene's UI parts; InitUI initialises the toolbar, fade, menu and joint, then hides
 * the panels and the map.
 */
using UnityEngine;

/// <summary>
/// シーンのUI一式
/// </summary>
public class UIManager : MonoBehaviour
{
	public UI_Text text;
	public UI_Toolbar tool;
	public UI_Fade fade;
	public UI_Map map;
	public UI_Menu menu;
	public UI_Joint joint;
	public UI_Hint hint;
	public UI_Clear clear;
	public UI_Character chara;
	public TextDownload text_dl;

	//画面フェードは不透明のまま始まり、最初のFadeOutでシーンが見える
	public void InitUI ()
	{
		tool.Init ();
		fade.Init ();
		menu.Init ();
		joint.Init ();
		menu.obj.SetActive (false);
		joint.obj.SetActive (false);
		hint.obj.SetActive (false);
		clear.obj.SetActive (false);
		// MapToggle closes the map at once, without the slide.
		map.MapToggle (false);
		map.btn_map.SetActive (false);
	}
}
