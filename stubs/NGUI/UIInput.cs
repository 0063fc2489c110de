// Stand-in for NGUI's UIInput (a text field): plain, for running the scripts outside the engine.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public string value = "";
}
