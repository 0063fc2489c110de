/*
 * Fills the hint screen's three labels; it does not show or hide obj.
 */
using UnityEngine;

/// <summary>
/// ヒント画面
/// </summary>
public class UI_Hint : MonoBehaviour
{
	public GameObject obj;
	public UILabel hint_label;
	public UILabel answer_label;
	public UILabel hint2_label;

	public void SetHintText (string hint, string answer, string hint2)
	{
		hint_label.text = hint;
		answer_label.text = answer;
		hint2_label.text = hint2;
	}
}
