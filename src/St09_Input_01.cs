/*
 * Implements a digit keypad. Digits accumulate in input_text up to input_max, and codes 100 and
 * 101 check and reset. A check compares the text with answer_text and invokes the clear or faild
 * event, and display_num lights one sprite per entered digit.
 */
using UnityEngine;

public class St09_Input_01 : MonoBehaviour
{
	public GameObject[] tenkey_obj;
	public GameObject[] display_num;
	public string answer_text;
	public int input_max;
	public bool autocheck;
	[SerializeField]private UnityEngine.Events.UnityEvent clear;
	[SerializeField]private UnityEngine.Events.UnityEvent faild;

	public string input_text { get; set;}
	public int input_cnt { get; set;}

	public void TenkeyInput (int num)
	{
		if (num == 100) {
			TenkeyCheck ();
		} else if (num == 101) {
			TenkeyReset ();
		} else {
			// Once input_cnt reaches input_max, further digits are ignored. Example: with
			// input_max 4 and autocheck on, the fourth digit triggers TenkeyCheck at once.
			if (input_cnt < input_max) {
				input_cnt++;
				input_text += num.ToString ();
				NumberDisplay ();
				if (autocheck && input_cnt == input_max) {
					TenkeyCheck ();
				}
			}
		}
	}

	public void TenkeyReset ()
	{
		input_cnt = 0;
		input_text = string.Empty;
		for (int i = 0; i < display_num.Length; i++) {
			display_num[i].GetComponent<SpriteRenderer> ().enabled = false;
		}
	}

	public void TenkeyCheck ()
	{
		if (input_text == answer_text) {
			clear.Invoke ();
		} else {
			// With autocheck on, a wrong entry is wiped before faild runs, so the next attempt
			// starts empty; without it, the text stays until 101 is pressed.
			if (autocheck) {
				TenkeyReset ();
			}
			faild.Invoke ();
		}
	}

	void NumberDisplay ()
	{
		if (display_num.Length != 0) {
			for (int i = 0; i < display_num.Length; i++) {
				display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
			}
			// display_num needs at least as many entries as digits entered.
			for (int i = 0; i < input_cnt; i++) {
				int num = int.Parse (input_text.Substring (i, 1));
				display_num [i].GetComponent<SpriteRenderer> ().enabled = true;
			}
		}
	}
}
