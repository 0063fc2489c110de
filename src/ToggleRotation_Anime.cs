/*
 * Rotates target_object one step through change_rotation on each call, wrapping to the first entry
 * after the last. Its collider is disabled while each tween plays, so taps made during a turn are
 * ignored.
 */
using UnityEngine;
using System.Collections;

public class ToggleRotation_Anime : MonoBehaviour {

	public int roll_state{ get; set; }

	public int pre_roll_state;

	public GameObject target_object;

	[SerializeField]
	Vector3[] change_rotation;

	public void Change_Rotation()
	{
		pre_roll_state = roll_state;

		// With four rotations, roll_state runs 0, 1, 2, 3, 0.
		if (roll_state == change_rotation.Length - 1) {
			roll_state = 0;
			StartCoroutine (Rotate_Animation_zero ());
		} else {
			roll_state++;
			StartCoroutine (Rotate_Animation ());
		}
	}

	IEnumerator Rotate_Animation()
	{
		TweenRotation _tween = target_object.GetComponent<TweenRotation>();
		Collider _collider = target_object.GetComponent<Collider> ();

		_tween.from = change_rotation [pre_roll_state];
		_tween.to = change_rotation [roll_state];
		_tween.ResetToBeginning ();

		_collider.enabled = false;
		_tween.PlayForward ();
		yield return new WaitForSeconds (_tween.duration);
		_collider.enabled = true;
	}

	IEnumerator Rotate_Animation_zero()
	{
		TweenRotation _tween = target_object.GetComponent<TweenRotation>();
		Collider _collider = target_object.GetComponent<Collider> ();

		// The wrap tween starts from the object's actual angles, not from
		// change_rotation[pre_roll_state].
		_tween.from = target_object.transform.localEulerAngles;
		_tween.to = change_rotation [0];
		_tween.ResetToBeginning ();

		_collider.enabled = false;
		_tween.PlayForward ();
		yield return new WaitForSeconds (_tween.duration);
		_collider.enabled = true;
	}
}
