/*
 * Implements a row of cycling dials. Each tap advances one dial through 0..input_max-1 and wraps
 * to 0. The dial's visual is updated according to mode, and with autocheck the concatenated values
 * are compared with answer_text. On a match, every dial collider is disabled and clear is invoked.
 */
using UnityEngine;
using System.Collections.Generic;

public class St09_Input_03 : MonoBehaviour
{
	[SerializeField]Mode mode;
	[SerializeField]GameObject[] input_objs;
	[SerializeField]SpriteController[] change_sprt;
	[SerializeField]Vector3[] change_transform;
	[SerializeField]Color[] change_color;
	[SerializeField]Actives[] change_actives;
	public string answer_text, answer_text_02;
	public int input_max;
	public bool autocheck;
	[SerializeField]private UnityEngine.Events.UnityEvent clear;

	public enum Mode{
		Sprite, Color, Position, Rotation, Active
	}

	/// <summary>
	/// Created in Start with one slot per input object, so inputs must not arrive before Start has
	/// run.
	/// </summary>
	public int[] input_num { get; set;}

	void Start ()
	{
		input_num = new int[input_objs.Length];
	}

	//入力
	public void ToggleInput (int num)
	{
		if (num == 100) {
			ToggleCheck ();
		} else if (num == 101) {
			TenkeyReset ();
		} else {
			// Wraps around: with input_max 3, taps give 1, 2, 0, 1, and so on.
			if (input_num [num] == input_max - 1) {
				input_num [num] = 0;
			} else {
				input_num [num]++;
			}
			ToggleElement (num);
			if (autocheck) {
				ToggleCheck ();
			}
		}
	}

	//オブジェクト切り替え
	void ToggleElement (int num)
	{
		if (mode == Mode.Sprite) {
			SpriteController sc = input_objs [num].GetComponent<SpriteController> ();
			sc.ChangeNum (input_num [num]);
		} else if (mode == Mode.Color) {
			SpriteRenderer sprt = input_objs [num].GetComponent<SpriteRenderer> ();
			// change_color, change_transform and change_sprt-based sprites need at least input_max
			// entries, since a dial value is used as an index.
			sprt.color = change_color [input_num [num]];
		} else if (mode == Mode.Position) {
			Transform trans = input_objs [num].transform;
			trans.localPosition = new Vector3 (
				trans.localPosition.x,
				change_transform [input_num [num]].y,
				trans.localPosition.z
			);
		} else if (mode == Mode.Rotation) {
			Transform trans = input_objs [num].transform;
			trans.localEulerAngles = change_transform [input_num [num]];
		} else if (mode == Mode.Active) {
			// Value 0 hides all of this dial's objects. A value k activates actives[k-1] without
			// hiding the earlier ones, so objects accumulate until the wrap to 0 clears them.
			var actives = change_actives [num].actives;
			if (input_num [num] == 0) {
				for (int i = 0; i < actives.Count; i++) {
					actives [i].SetActive (false);
				}
			} else {
				actives [input_num [num] - 1].SetActive (true);
			}
		}
	}

	//入力リセット
	public void TenkeyReset ()
	{
		for (int i = 0; i < input_num.Length; i++) {
			input_num [i] = 0;
		}
		for (int i = 0; i < input_objs.Length; i++) {
			if (mode == Mode.Sprite) {
				input_objs [i].GetComponent<SpriteController> ().ChangeNum (0);
			} else if (mode == Mode.Color) {
				SpriteRenderer sprt = input_objs [i].GetComponent<SpriteRenderer> ();
				sprt.color = change_color [0];
			} else if (mode == Mode.Position) {
				Vector3 pos = input_objs [i].transform.localPosition;
				// After the reset above, input_num[0] is 0, so each object takes
				// change_transform[0].y and keeps its own x and z.
				pos = new Vector3 (pos.x, change_transform [input_num [0]].y,pos.z);
				input_objs [i].transform.localPosition = pos;
			} else if (mode == Mode.Rotation) {
				Transform trans = input_objs [i].transform;
				trans.localEulerAngles = change_transform [0];
			} else if (mode == Mode.Active) {
				var actives = change_actives [i].actives;
				for (int j = 0; j < actives.Count; j++) {
					actives [j].SetActive (false);
				}
			}
		}
	}

	//番号の一致確認
	public void ToggleCheck ()
	{
		// Example: dial values {1,0,2} give "102". Values are joined without separators, so a
		// value of 10 or more adds two characters.
		string num_text = string.Empty;
		//各入力番号を文字列に
		for (int i = 0; i < input_num.Length; i++) {
			num_text += input_num [i].ToString ();
		}
		if (num_text == answer_text) {
			for (int i = 0; i < input_objs.Length; i++) {
				// Colliders are turned off before clear so the dials can't change after a match.
				input_objs [i].GetComponent<Collider> ().enabled = false;
			}
			clear.Invoke ();
		}
	}

	[System.Serializable]
	public class Actives{
		public List<GameObject> actives = new List<GameObject> ();
	}
}
