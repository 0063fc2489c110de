/*
 * Number keypad puzzle: digits build input_text up to input_max, and a check compares it with
 * every accepted answer, firing the clear or faild UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class St11_Input_03 : MonoBehaviour {
	public GameObject[] tenkey_obj;
	public GameObject[] display_num;
	public string[] answer_text;
	public int input_max;
	
	public bool autocheck;
	public string input_text{get;set;}
	public int input_cnt{get;set;}
	
	[SerializeField]private UnityEvent clear;
	[SerializeField]private UnityEvent faild;

	public void TenkeyInput(int num) {
		// 100 and 101 are the check and reset keys; any other value is appended as its decimal
		// text, e.g. 3 then 7 give "37".
		if(num == 100) {//Check Button
			TenkeyCheck();
		} else if(num == 101) {//Reset Button
			TenkeyReset();
		} else {
			if(input_cnt < input_max) {
				input_cnt++;
				input_text += num;
				NumberDisplay();
				if(autocheck && input_cnt == input_max) {
					TenkeyCheck();
				}
			}
		}
	}
	
	public void TenkeyReset() {
		input_cnt = 0;
		input_text = string.Empty;
		for(int i = 0; i < display_num.Length; i++) {
			display_num[i].GetComponent<SpriteRenderer>().enabled = false;
		}
	}
	
	public void TenkeyCheck() {
		for(int i = 0; i < answer_text.Length; i++) {
			if(input_text == answer_text[i]) {
				clear.Invoke();
				return;
			}
		}
		// With autocheck, a wrong code clears itself before faild runs.
		if(autocheck) {
			TenkeyReset();
		}
		faild.Invoke();
	}
	
	private void NumberDisplay() {
		if(display_num.Length > 0) {
			for(int i = 0; i < display_num.Length; i++) {
				display_num[i].GetComponent<SpriteRenderer>().enabled = false;
			}
			// Lights the first input_cnt display sprites, one per entered digit, so display_num
			// needs at least input_max entries when it is not empty.
			for(int j = 0; j < input_cnt; j++) {
				int num = int.Parse(input_text.Substring(j,1));
				display_num[j].GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
}
