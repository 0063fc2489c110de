/*
 * Moves the marker onto one of the target transforms and replays its alpha and scale tweens from
 * the beginning. MarkerHide only deactivates it.
 */
using UnityEngine;

public class TutorialMarker : MonoBehaviour {

	public Transform[] target;

    public void MarkerShow(int num)
    {
	    TweenAlpha twa = GetComponent<TweenAlpha>();
	    TweenScale tws = GetComponent<TweenScale>();

	    Debug.Log(target[num].position);
	    transform.position = target[num].position;
	    gameObject.SetActive(true);
	    twa.enabled = false;
	    tws.enabled = false;
	    twa.ResetToBeginning();
	    tws.ResetToBeginning();
	    twa.PlayForward();
	    tws.PlayForward();
    }

    public void MarkerHide()
    {
	    gameObject.SetActive(false);
    }
}
