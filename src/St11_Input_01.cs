/*
 * Stores one cycling value per element and shows it as a sprite, color, position or rotation. Each
 * press moves an element's value through 0 to input_max-1 and wraps. Codes 100 and 101 check and
 * reset. The check joins the values into a digit string and fires clear when it equals
 * answer_text.
 */
using UnityEngine;

public class St11_Input_01 : MonoBehaviour
{

	public enum Mode
	{
		Sprite,
		Color,
		Position,
		Rotation,
	}
	[SerializeField] Mode mode;
	
	[SerializeField] GameObject[] 	input_objs;

	[SerializeField] 			SpriteController[] 	change_sprt;
	/// <summary>
	/// Both arrays are indexed by an element's value, so the one for the chosen mode needs
	/// input_max entries.
	/// </summary>
	[SerializeField] 			Vector3[] 	change_transform;
	[SerializeField] 			Color[] 	change_color;

	/// <summary>
	/// Allocated in Start with one slot for each entry of input_objs, all starting at 0.
	/// </summary>
	public int[] input_num {get;set;}
	
	public string answer_text;

	public int input_max;

	public bool autocheck = false;

	[SerializeField] UnityEngine.Events.UnityEvent clear;
	

	void Start()
	{
		input_num = new int[input_objs.Length];
	}

	public void ToggleInput(int num)
	{
		if(num == 100 ){
			ToggleCheck();
		}
		else if(num == 101){
			TenkeyReset();
		}
		else {	
			// Wraps after the last value: with input_max 4, a value of 3 becomes 0.
			if(input_num[num] == input_max-1 ) input_num[num] = 0;
			else input_num[num]++;

			ToggleElement(num);
		
			if(autocheck) ToggleCheck();
		}
	}

	private void ToggleElement(int num)
	{
		if(mode == Mode.Sprite) {
		    SpriteController pic = input_objs[num].GetComponent<SpriteController>();
		    pic.ChangeNum(input_num[num]);
		}
		else if(mode == Mode.Color) {	
			SpriteRenderer sprt = input_objs[num].GetComponent<SpriteRenderer>();
		    sprt.color = change_color[input_num[num]];
		}
		else if(mode == Mode.Position) {	
			Transform tra = input_objs[num].transform;
		    tra.localPosition = change_transform[input_num[num]];
		}
		else if(mode == Mode.Rotation) {	
			Transform tra = input_objs[num].transform;
		    tra.localEulerAngles = change_transform[input_num[num]];
		}
	}


	public void TenkeyReset()
	{
		for(int i = 0; i < input_num.Length ; i++){
			input_num[i] = 0;
		}

		for(int i = 0; i < input_objs.Length; i++){
			// Each element goes back to entry 0.
			if(mode == Mode.Sprite) input_objs[i].GetComponent<SpriteController>().ChangeNum(0);
			else if(mode == Mode.Color) input_objs[i].GetComponent<SpriteRenderer>().color = change_color[0];	
			else if(mode == Mode.Position) input_objs[i].transform.localPosition = change_transform[0];	
			else if(mode == Mode.Rotation) input_objs[i].transform.localEulerAngles = change_transform[0];
		}
	}

	public void ToggleCheck()
	{
		string input_text = "";
		// Values are joined with no separator, so {1, 0, 3} gives "103". On a mismatch nothing
		// fires.
		for(int i = 0; i < input_num.Length ; i++){
			input_text += input_num[i];
		}

		if(input_text == answer_text){
			clear.Invoke();
		}
	
	}

	

}
