/*
 * Holds carried item names in pickup order and draws them into the slots, each name loading its
 * sprite from Resources; select_num is the chosen slot, or -1 for none.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 所持アイテムとアイテム欄
/// </summary>
public class ItemManager : MonoBehaviour
{
	public List<string> item_state = new List<string> ();
	//アイテム欄（UI2DSprite）と選択枠
	public GameObject[] slots;
	public GameObject select_frame;
	public int select_num = -1;

	public void InitItem ()
	{
		item_state.Clear ();
		select_num = -1;
		ItemRefresh ();
	}

	public void ItemRefresh ()
	{
		for (int i = 0; i < slots.Length; i++) {
			// Slots beyond the item count are hidden; items beyond the slot count are kept but not
			// shown.
			slots [i].SetActive (i < item_state.Count);
			if (i < item_state.Count) slots [i].GetComponent<UI2DSprite> ().sprite2D = Resources.Load<Sprite> (item_state [i]);
		}
		select_frame.SetActive (select_num >= 0 && select_num < item_state.Count);
		// select_num must also fall within slots, since only the item count is checked above.
		if (select_frame.activeSelf) select_frame.transform.position = slots [select_num].transform.position;
	}
}
