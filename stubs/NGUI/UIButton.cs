// Stand-in for NGUI's UIButton: plain, for running the scripts outside the engine. A click (UICamera's OnClick)
// calls what the scene hooked to onClick.
using UnityEngine;
using UnityEngine.Events;

public class UIButton : MonoBehaviour
{
	public UnityEvent onClick = new UnityEvent();

	void OnClick()
	{
		if (enabled) onClick.Invoke();
	}
}
