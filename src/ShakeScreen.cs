/*
 * Replays the TweenPosition shake_cnt times, shake_speed seconds each, then fires shake_event. For
 * example, 5 shakes at 0.1 seconds take about half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

[RequireComponent (typeof(TweenPosition))]
public class ShakeScreen : MonoBehaviour {

	public TweenPosition tween;

	public float shake_speed;

	public int shake_cnt;

	[SerializeField]
	UnityEvent shake_event;

	public void ShakeStart()
	{
		StartCoroutine (Shakeing ());
	}

	IEnumerator Shakeing()
	{
		tween.duration = shake_speed;
		for (int i = 0; i < shake_cnt; i++) {
			tween.ResetToBeginning ();
			tween.PlayForward ();
			yield return new WaitForSeconds (shake_speed);
		}
		if (shake_event != null) {
			shake_event.Invoke ();
		}
	}
}
