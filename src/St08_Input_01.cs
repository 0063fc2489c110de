/*
 * Numeric keypad puzzle. Digits build input_text up to input_max, and lit display slots show how
 * many digits have been entered. A check fires clear when the text matches answer_text and faild
 * otherwise. Keys 100 and 101 are check and reset, and with autocheck the check runs on the last
 * digit.
 */
using UnityEngine;

public class St08_Input_01 : MonoBehaviour
{

	public string input_text{ get; set;}
	public int input_cnt{ get; set;}


	public GameObject[] tenkey_obj;
	public GameObject[] display_num;

	public string answer_text;

	public int input_max;

	public bool autocheck;

	[SerializeField] UnityEngine.Events.UnityEvent clear;
	[SerializeField] UnityEngine.Events.UnityEvent faild;


	public void TenkeyInput(int num){
		// Every key plays the key sound, including check and reset.
		AudioController.Play ("input_key_01");
		if (num == 100) {
			TenkeyCheck();
		} else if(num == 101){
			TenkeyReset ();
		} else{
		if (input_cnt < input_max) {
			input_cnt++;
			// Example: pressing 3 then 0 gives "30", because the int is appended as decimal text,
			// starting from null as empty.
			input_text += num;
			NumberDisplay ();
			if (autocheck && input_cnt == input_max) {
				TenkeyCheck ();
			}
		}
		}
	}
	public void TenkeyReset(){
		input_cnt = 0;
		input_text = string.Empty;
		for (var i = 0; i < display_num.Length; i++) {
			display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
		}
	}
	public void TenkeyCheck(){
		if (input_text == answer_text) {
			clear.Invoke ();
		} else {
			// Without autocheck a wrong entry stays shown until key 101 resets it.
			if(autocheck){
				TenkeyReset();
			}
			faild.Invoke ();
		}
	}
	void NumberDisplay(){
		if (display_num.Length != 0) {
			for (var i = 0; i < display_num.Length; i++) {
				display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
			}
				// input_cnt is assumed not to exceed display_num.Length.
				for (var i = 0; i < input_cnt; i++) {
				display_num [i].GetComponent<SpriteRenderer> ().enabled = true;
				}
		}
	}
}
