/*
 * Drag-and-drop puzzle. Releasing a dragged object rebuilds an answer string from the set_space
 * slots that report an object, then compares it with answer_text and fires clear or faild.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class Gimmic_DragObject : MonoBehaviour {

	public GameObject[] set_space;

	public GameObject[] drag_obj;


	private string input_text;

	public string answer_text;

	public bool autocheck;

	[SerializeField]
	UnityEvent clear;

	[SerializeField]
	UnityEvent faild;

	public void Event_ObjectPress(GameObject obj)
	{
		for (int i = 0; i < set_space.Length; i++) {
			set_space [i].GetComponent<Collider> ().enabled = true;
		}
	}

	public void Event_ObjectRelease()
	{
		StartCoroutine (Event_SetEgg ());
	}

	IEnumerator Event_SetEgg()
	{
		// Waits one frame, so the slots' triggers can update object_name after the release before
		// it is read.
		yield return null;
		input_text = string.Empty;

		for (int i = 0; i < set_space.Length; i++) {
			string name = set_space[i].GetComponent<UnityPhysicsTrigger> ().object_name;
			if (name == string.Empty) {
				set_space [i].GetComponent<Collider> ().enabled = true;
			} else {
				set_space [i].GetComponent<Collider> ().enabled = false;
				set_space[i].GetComponent<DragMagnet> ().OnMagnet (name);
				if (set_space [i].GetComponent<Collider> ().enabled == false) {
					// Slot indices are joined with no separator. For example, filled slots 0 and 2
					// give "02".
					input_text = input_text + i;
				}
			}
		}

		if (autocheck == true) {
			InputCheck ();
		}
	}

	public void InputCheck()
	{
		if (input_text == answer_text) {
			clear.Invoke ();
		} else {
			faild.Invoke ();
		}
	}
}
