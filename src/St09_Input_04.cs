/*
 * A dial puzzle like St09_Input_03. The differences: every input plays a key sound, there is no
 * Active mode, Position replaces the whole local position, and a match invokes clear without
 * disabling colliders.
 */
using UnityEngine;

public class St09_Input_04 : MonoBehaviour
{
	[SerializeField]Mode mode;
	[SerializeField]GameObject[] input_objs;
	[SerializeField]SpriteController[] change_sprt;
	[SerializeField]Vector3[] change_transform;
	[SerializeField]Color[] change_color;
	public string answer_text;
	public int input_max;
	public bool autocheck;
	[SerializeField]private UnityEngine.Events.UnityEvent clear;

	public enum Mode{
		Sprite, Color, Position, Rotation
	}

	/// <summary>
	/// Filled in Start with one zero per input object; ToggleInput before Start would find it null.
	/// </summary>
	public int[] input_num { get; set;}

	void Start ()
	{
		input_num = new int[input_objs.Length];
	}

	//入力
	public void ToggleInput (int num)
	{
		// The key sound plays for the check and reset codes as well as for dial taps.
		AudioController.Play ("input_key_01");
		if (num == 100) {
			ToggleCheck ();
		} else if (num == 101) {
			TenkeyReset ();
		} else {
			// Wraps each dial to 0 after input_max-1, so input_max values per dial are used as
			// indexes into the change arrays.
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
			sprt.color = change_color [input_num [num]];
		} else if (mode == Mode.Position) {
			Transform trans = input_objs [num].transform;
			// Unlike St09_Input_03, all three coordinates come from change_transform.
			trans.localPosition = change_transform [input_num [num]];
		} else if (mode == Mode.Rotation) {
			Transform trans = input_objs [num].transform;
			trans.localEulerAngles = change_transform [input_num [num]];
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
				Transform trans = input_objs [i].transform;
				// Every object returns to entry 0 of the chosen array.
				trans.localPosition = change_transform [0];
			} else if (mode == Mode.Rotation) {
				Transform trans = input_objs [i].transform;
				trans.localEulerAngles = change_transform [0];
			}
		}
	}

	//番号の一致確認
	public void ToggleCheck ()
	{
		string num_text = string.Empty;
		//各入力番号を文字列に
		for (int i = 0; i < input_num.Length; i++) {
			num_text += input_num [i].ToString ();
		}
		// Colliders stay enabled, so the dials can still be changed after a match.
		if (num_text == answer_text) {
			clear.Invoke ();
		}
	}
}
