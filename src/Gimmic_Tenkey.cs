/*
 * Numeric keypad puzzle. TenkeyInput appends digits up to input_max and lights one display_num
 * sprite per digit. The typed digits are compared with answer_text, firing clear or faild.
 */
using UnityEngine;
using UnityEngine.Events;

public class Gimmic_Tenkey : MonoBehaviour {

	public GameObject[] tenkey_obj;

	public GameObject[] display_num;

	public int input_cnt{ get; set; }

	public string input_text{ get; set; }

	public string answer_text;

	public int input_max;

	public bool autocheck;

	[SerializeField]
	UnityEvent clear;

	[SerializeField]
	UnityEvent faild;

	public void TenkeyInput(int num)
	{
		// The values 100 and 101 are command keys for check and reset. Every other value is
		// appended as its decimal text.
		if (num == 100) {
			TenkeyCheck ();
		} else if (num == 101) {
			TenkeyReset ();
		} else {
			if (input_cnt < input_max) {
				input_cnt++;
				// input_text starts out null, and concatenating null yields just the number.
				input_text = input_text + num;
				NumberDisplay ();
				if (autocheck == true) {
					// For example, with input_max set to 4, the fourth digit triggers the check at
					// once.
					if (input_cnt == input_max) {
						TenkeyCheck ();
					}
				}
			}
		}
	}

	public void TenkeyReset()
	{
		input_cnt = 0;
		input_text = string.Empty;
		for (int i = 0; i < display_num.Length; i++) {
			display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
		}
	}

	public void TenkeyCheck()
	{
		if (input_text == answer_text) {
			clear.Invoke ();
		} else {
			if (autocheck == true) {
				TenkeyReset ();
			}
			faild.Invoke ();
		}
	}

	void NumberDisplay()
	{
		if (display_num.Length != 0) {
			for (int i = 0; i < display_num.Length; i++) {
				display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
			}

			for (int i = 0; i < input_cnt; i++) {
				int num = int.Parse (input_text.Substring (i, 1));
				display_num [i].GetComponent<SpriteRenderer> ().enabled = true;
			}
		}
	}
}
