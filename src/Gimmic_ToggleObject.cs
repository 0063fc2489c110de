/*
 * Combination puzzle made of objects that each cycle through input_max states. ToggleInput
 * advances one object's state and shows it according to mode: sprite index, color, local position
 * or local rotation. ToggleCheck joins all the states into a string and, when it matches
 * answer_text, locks the objects and fires clear. Start must run before any input, since it
 * allocates input_num.
 */
using UnityEngine;
using UnityEngine.Events;

public class Gimmic_ToggleObject : MonoBehaviour {

	public enum Mode
	{
		Sprite,
		Color,
		Position,
		Rotation,
	}

	[SerializeField]
	Mode mode;

	public int[] input_num{ get; set; }

	[SerializeField]
	GameObject[] input_objs;

	[SerializeField]
	SpriteController[] change_sprt;

	[SerializeField]
	Vector3[] change_transform;

	[SerializeField]
	Color[] change_color;

	public string answer_text;

	public int input_max;

	public bool autocheck;

	[SerializeField]
	UnityEvent clear;

	void Start () {
		
		input_num = new int[input_objs.Length];
	}

	public void ToggleInput(int num)
	{
		AudioController.Play ("common_btn02");
		if (num == 100) {
			ToggleCheck();
		} else if (num == 101) {
			TenkeyReset ();
		} else {
				
			// States wrap around: with input_max set to 3, an object goes 0, 1, 2, 0.
			if (input_num[num] == input_max - 1) {
				input_num [num] = 0;
			} else {
				input_num[num]++;
			}
			ToggleElement (num);

			if (autocheck == true) {
				ToggleCheck ();
			}
		}
	}
		
	/// <summary>
	/// The state is used directly as an array index, so change_color or change_transform needs at
	/// least input_max entries for the chosen mode.
	/// </summary>
	void ToggleElement(int num)
	{
		if (mode == Mode.Sprite) {
			SpriteController sprite = input_objs [num].GetComponent<SpriteController> ();
			sprite.ChangeNum (input_num [num]);
		} else if (mode == Mode.Color) {
			SpriteRenderer sprt = input_objs [num].GetComponent<SpriteRenderer> ();
			sprt.color = change_color [input_num [num]];
		} else if (mode == Mode.Position) {
			Transform transform = input_objs [num].transform;
			transform.localPosition = change_transform [input_num [num]];
		} else if (mode == Mode.Rotation) {
			Transform transform = input_objs [num].transform;
			transform.localEulerAngles = change_transform [input_num [num]];
		}
	}

	public void TenkeyReset()
	{
		for (int i = 0; i < input_num.Length; i++) {
			input_num [i] = 0;
		}

		for (int i = 0; i < input_objs.Length; i++) {
			if (mode == Mode.Sprite) {
				input_objs [i].GetComponent<SpriteController> ().ChangeNum (0);
			} else if (mode == Mode.Color) {
				input_objs [i].GetComponent<SpriteRenderer> ().color = change_color [0];
			} else if (mode == Mode.Position) {
				input_objs [i].transform.localPosition = change_transform [0];
			} else if (mode == Mode.Rotation) {
				input_objs [i].transform.localEulerAngles = change_transform [0];
			}
		}
	}

	public void ToggleCheck()
	{
		string str = string.Empty;
		for (int i = 0; i < input_num.Length; i++) {
			// For example, states [1, 0, 2] build "102". A mismatch does nothing.
			str += input_num [i];
		}

		if (str == answer_text) {
			for (int i = 0; i < input_objs.Length; i++) {
				// Disabling the colliders stops further taps from changing a solved combination.
				input_objs [i].GetComponent<Collider> ().enabled = false;
			}
			clear.Invoke ();
		}
	}

}
