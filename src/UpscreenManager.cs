/*
 * Holds the close-up parts that GameEngine drives: the shared panel, the item viewer, the named
 * close-up objects, and now_up, which is the name shown or empty. InitUpscreen hides them all and
 * empties now_up. GameEngine compares now_up with the empty string to choose the toolbar mode.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// アップ画面（objectsの名前で開く）と共通の開閉オブジェクト（[0] 開、[1] 閉）
/// </summary>
public class UpscreenManager : MonoBehaviour
{
	public GameObject obj;
	public GameObject item_view;
	public List<GameObject> objects = new List<GameObject> ();
	public string now_up { get; set; }

	public GameObject sc07_water;
	public GameObject sc07_steam;
	public GameObject[] sc00_drawer_open;
	public GameObject[] sc01_drawer_open;
	public GameObject[] sc02_drawer_open;
	public GameObject[] sc06_bed_open;
	public GameObject[] sc06_cabinet_open;
	public GameObject[] sc06_pillow_open;
	public GameObject[] sc07_shelf_01_open;
	public GameObject[] sc07_shelf_02_open;
	public GameObject[] sc07_shower_open;
	public GameObject[] sc07_handle_dummy;
	public GameObject[] sc08_pillow_open;
	public GameObject[] sc08_bed_open;
	public GameObject[] sc09_piano_open;
	public GameObject[] sc09_cabinet_open;
	public GameObject[] sc11_wineshelf_open;
	public GameObject[] sc11_cabinet_open;

	public void InitUpscreen ()
	{
		for (int i = 0; i < objects.Count; i++) objects [i].SetActive (false);
		item_view.SetActive (false);
		obj.SetActive (false);
		// The value is set to empty rather than left at null, so that GameEngine.TextClose sees no
		// close-up and picks move mode.
		now_up = string.Empty;
	}
}
