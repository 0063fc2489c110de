/*
 * Drags this object with the pointer in x and y, keeping its z, and fires press when a drag starts
 * and release when it ends.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// ポインタでオブジェクトを動かし、押した・離したイベントを出す
/// </summary>
public class DragMoveObject : MonoBehaviour
{
	public bool pause_flg;

	[SerializeField]
	UnityEvent press;

	[SerializeField]
	UnityEvent release;

	Vector3 offset;
	bool drag;

	void OnMouseDown ()
	{
		if (pause_flg) return;
		drag = true;
		// The grab offset stops the object from jumping so that its centre sits under the pointer.
		offset = transform.position - Camera.main.ScreenToWorldPoint (Input.mousePosition);
		press.Invoke ();
	}

	void OnMouseDrag ()
	{
		if (!drag || pause_flg) return;
		Vector3 pos = Camera.main.ScreenToWorldPoint (Input.mousePosition) + offset;
		transform.position = new Vector3 (pos.x, pos.y, transform.position.z);
	}

	void OnMouseUp ()
	{
		// pause_flg is not checked here, so a drag that started before a pause still ends and
		// fires release.
		if (!drag) return;
		drag = false;
		release.Invoke ();
	}
}
