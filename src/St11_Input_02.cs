/*
 * Collects up to input_max digits as a string and lights one display sprite per digit. It compares
 * the string with answer_text on code 100, or by itself when the entry is full, and code 101
 * clears it.
 */
using UnityEngine;

public class St11_Input_02 : MonoBehaviour
{
	public GameObject[] 	tenkey_obj;
	public GameObject[] 	display_num;
	public string input_text {get;set;}
	public int input_cnt {get;set;}


	public string answer_text;
	public int input_max;

 	/* set auto check */
 	public bool autocheck = false;

	[SerializeField] UnityEngine.Events.UnityEvent clear;
	[SerializeField] UnityEngine.Events.UnityEvent faild;
	

	public void TenkeyInput(int num)
	{
		if(num == 100 ){
			TenkeyCheck();
		}
		else if(num == 101){
			TenkeyReset();
		}
		else {
				
			// Digits beyond input_max are ignored.
			if(input_cnt < input_max) {
				input_cnt ++;
				input_text +=  num;
				NumberDisplay();
				if(autocheck == true && input_cnt == input_max) {
					TenkeyCheck();
				}
			}
		}
	}

	public void TenkeyReset()
	{
		input_cnt = 0;
		input_text = "";
		for(int i=0; i < display_num.Length; i++){
				display_num[i].GetComponent<SpriteRenderer>().enabled = false;
		}
	}

	public void TenkeyCheck()
	{

		if(input_text == answer_text) {
			clear.Invoke();
		}
		else{
			// With autocheck on, the entry is cleared before faild fires, so a wrong code starts
			// over.
			if(autocheck) TenkeyReset();
			faild.Invoke();
		}

	}

	private void NumberDisplay()
	{
		if(display_num.Length != 0){
			for(int i=0; i < display_num.Length; i++){
				display_num[i].GetComponent<SpriteRenderer>().enabled = false;
			}

			// Only the first input_cnt displays are lit: after "47", displays 0 and 1 are shown.
			for(int i=0; i < input_cnt; i++){
				int num = int.Parse(input_text.Substring(i, 1));
				display_num[i].GetComponent<SpriteRenderer>().enabled = true;
			}
		}

	}

	
}
