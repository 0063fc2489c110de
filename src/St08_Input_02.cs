/*
 * Collects keypad presses into input_text and compares it with answer_text, reporting the result
 * through the clear and faild UnityEvents.
 */
using UnityEngine;

public class St08_Input_02: MonoBehaviour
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


	/// <summary>
	/// 100 checks and 101 resets. Any other value is appended as decimal text while input_cnt is
	/// below input_max: with max 4, "12" then 3 gives "123". With autocheck, reaching max checks at
	/// once.
	/// </summary>
	public void TenkeyInput(int num){
		if (num == 100) {
			TenkeyCheck();
		} else if(num == 101){
			TenkeyReset ();
		} else{
			if (input_cnt < input_max) {
				input_cnt++;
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
	/// <summary>
	/// With autocheck a wrong entry is cleared before faild fires; otherwise it stays until reset.
	/// </summary>
	public void TenkeyCheck(){
		if (input_text == answer_text) {
			clear.Invoke ();
		} else {
			if(autocheck){
				TenkeyReset();
			}
			faild.Invoke ();
		}
	}
	/// <summary>
	/// Lights the first input_cnt indicators and hides the rest.
	/// </summary>
	void NumberDisplay(){
		if (display_num.Length != 0) {
			for (var i = 0; i < display_num.Length; i++) {
				display_num [i].GetComponent<SpriteRenderer> ().enabled = false;
			}
			for (var i = 0; i < input_cnt; i++) {
				display_num [i].GetComponent<SpriteRenderer> ().enabled = true;
			}
		}
	}
}
