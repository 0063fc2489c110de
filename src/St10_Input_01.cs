/*
 * Holds one counter per input object. Each ToggleInput press cycles a counter from 0 to input_max
 * - 1 and shows it through a sprite frame, a color, a Y position or a rotation, depending on mode.
 * ToggleCheck joins the counters into a string and compares it with answer_text. After the first
 * match it compares with answer_text_02 instead. It then invokes clear, clear2 or faild. Start
 * must run before any input, because it allocates input_num.
 */
using UnityEngine;
using UnityEngine.Events;

public class St10_Input_01 : MonoBehaviour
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

	/// <summary>
	/// Compared with the counters joined as digits with no separator; for example, counters {1,0,3}
	/// give "103".
	/// </summary>
	public string answer_text;

	public string answer_text_02;

	public int input_max;

	public bool autocheck;

	/// <summary>
	/// False means the first answer is still expected. The first match sets it to true, after which
	/// only answer_text_02 clears.
	/// </summary>
	public bool answer_change;

	[SerializeField]
	private UnityEvent clear;

	[SerializeField]
	private UnityEvent clear2;

	[SerializeField]
	private UnityEvent faild;

	public int[] input_num
	{
		get;
		set;
	}

	private void Start()
	{
		input_num = new int[input_objs.Length];
	}

	/// <summary>
	/// 100 runs the check and 101 resets the counters; any other num advances that counter. With
	/// input_max 4, a counter at 3 wraps to 0. With autocheck on, faild fires on every step that
	/// does not match.
	/// </summary>
	public void ToggleInput(int num)
	{
		AudioController.Play("st10_input");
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

	/// <summary>
	/// The counter value indexes change_color or change_transform, so these need at least input_max
	/// entries. Position mode changes only the Y coordinate.
	/// </summary>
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
			Transform trans = input_objs[num].transform;
			trans.localPosition = new Vector3(trans.localPosition.x, change_transform[input_num[num]].y, trans.localPosition.z);
			break;
		}
		case Mode.Rotation:
		{
			Transform transform = input_objs[num].transform;
			transform.localEulerAngles = change_transform[input_num[num]];
			break;
		}
		}
	}

	/// <summary>
	/// Resets the counters and the visuals but does not run a check.
	/// </summary>
	public void TenkeyReset()
	{
		for (int i = 0; i < input_num.Length; i++)
		{
			input_num[i] = 0;
		}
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
			{
				Vector3 localPosition = input_objs[j].transform.localPosition;
				localPosition = new Vector3(localPosition.x, change_transform[input_num[0]].y, localPosition.z);
				input_objs[j].transform.localPosition = localPosition;
				break;
			}
			case Mode.Rotation:
				input_objs[j].transform.localEulerAngles = change_transform[0];
				break;
			}
		}
	}

	public void ToggleCheck()
	{
		string text = string.Empty;
		for (int i = 0; i < input_num.Length; i++)
		{
			text += input_num[i];
		}
		if (text == answer_text && !answer_change)
		{
			answer_change = true;
			clear.Invoke();
		}
		else if (text == answer_text_02 && answer_change)
		{
			clear2.Invoke();
		}
		else
		{
			faild.Invoke();
		}
	}
}
