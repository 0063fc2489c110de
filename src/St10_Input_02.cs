/*
 * Keeps one digit per input object, steps it on each button press, and shows it by changing a
 * sprite number, color, position or rotation, as chosen by mode. Button codes 100 and 101 check
 * and reset instead of stepping a digit. Checking joins the digits into a string and fires clear
 * when it equals answer_text. Start must run before any press, since it creates input_num.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Same dial keypad as St10_Input_01, but with a single answer, no failure event and no press
/// sound.
/// </summary>
public class St10_Input_02 : MonoBehaviour
{
	public enum Mode
	{
		Sprite = 0,
		Color = 1,
		Position = 2,
		Rotation = 3
	}

	[SerializeField]
	private Mode mode;

	[SerializeField]
	private GameObject[] input_objs;

	[SerializeField]
	private SpriteController[] change_sprt;

	[SerializeField]
	private Vector3[] change_transform;

	[SerializeField]
	private Color[] change_color;

	public string answer_text;

	public int input_max;

	public bool autocheck;

	[SerializeField]
	private UnityEvent clear;

	public int[] input_num
	{
		get;
		set;
	}

	private void Start()
	{
		// One digit per input object, all starting at 0; each digit indexes change_color or
		// change_transform, so those need at least input_max entries.
		input_num = new int[input_objs.Length];
	}

	public void ToggleInput(int num)
	{
		if (num == 100)
		{
			ToggleCheck();
		}
		else if (num == 101)
		{
			TenkeyReset();
		}
		else
		{
			// The digit wraps: with input_max 3 it steps 0,1,2,0.
			if (input_num[num] == input_max - 1)
			{
				input_num[num] = 0;
			}
			else
			{
				input_num[num]++;
			}
			ToggleElement(num);
			if (autocheck)
			{
				ToggleCheck();
			}
		}
	}

	private void ToggleElement(int num)
	{
		switch (mode)
		{
		case Mode.Sprite:
		{
			SpriteController spriteController = input_objs[num].GetComponent<SpriteController>();
			spriteController.ChangeNum(input_num[num]);
			break;
		}
		case Mode.Color:
		{
			SpriteRenderer component = input_objs[num].GetComponent<SpriteRenderer>();
			component.color = change_color[input_num[num]];
			break;
		}
		case Mode.Position:
		{
			Transform transform = input_objs[num].transform;
			// Unlike St10_Input_01, position mode here sets the whole local position, X and Z
			// included.
			transform.localPosition = change_transform[input_num[num]];
			break;
		}
		case Mode.Rotation:
		{
			Transform trans = input_objs[num].transform;
			trans.localEulerAngles = change_transform[input_num[num]];
			break;
		}
		}
	}

	public void TenkeyReset()
	{
		for (int i = 0; i < input_num.Length; i++)
		{
			input_num[i] = 0;
		}
		// Every object goes back to entry 0 of its mode's table, so entry 0 is the look that
		// matches digit 0.
		for (int j = 0; j < input_objs.Length; j++)
		{
			switch (mode)
			{
			case Mode.Sprite:
				input_objs[j].GetComponent<SpriteController>().ChangeNum(0);
				break;
			case Mode.Color:
				input_objs[j].GetComponent<SpriteRenderer>().color = change_color[0];
				break;
			case Mode.Position:
				input_objs[j].transform.localPosition = change_transform[0];
				break;
			case Mode.Rotation:
				input_objs[j].transform.localEulerAngles = change_transform[0];
				break;
			}
		}
	}

	public void ToggleCheck()
	{
		string text = string.Empty;
		// Digits 2,0,1 give the text "201".
		for (int i = 0; i < input_num.Length; i++)
		{
			text += input_num[i];
		}
		// A wrong code does nothing, so with autocheck every partial entry is checked silently.
		if (text == answer_text)
		{
			clear.Invoke();
		}
	}
}
