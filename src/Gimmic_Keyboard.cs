/*
 * Text-entry puzzle. TextInput stores the typed text, and TextCheck matches it against every
 * accepted answer, firing clear on the first match or faild and clearing the field otherwise.
 */
using UnityEngine;
using UnityEngine.Events;

public class Gimmic_Keyboard : MonoBehaviour {

	public UILabel input_label;

	private string input_text;

	public string init_text;

	public string[] answer_text;

	public UIInput input;

	[SerializeField]
	UnityEvent clear;

	[SerializeField]
	UnityEvent faild;

	public void InitInput()
	{
		input_label.text = string.Empty;
		input_text = string.Empty;
		input.value = string.Empty;
	}

	public void TextInput(string text)
	{
		if (text != null) {
			// Trailing newlines, ASCII spaces and full-width spaces are removed, so "abc " matches
			// "abc".
			input_text = text.TrimEnd ('\n',' ','　');
		}
	}

	public void TextCheck()
	{
		if (input_text != null) {
			input_text = input_text.TrimEnd ('\n',' ','　');
			for (int i = 0; i < answer_text.Length; i++) {
				if (input_text == answer_text [i]) {
					if (clear != null) {
						clear.Invoke ();
						return;
					}
				}
			}
			if (faild != null) {
				faild.Invoke ();
				input_label.text = init_text;
				input_label.text = string.Empty;
				input_text = string.Empty;
				input.value = string.Empty;
			}
		}
	}
}
