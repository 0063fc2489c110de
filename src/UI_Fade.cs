/*
 * Fades the alpha of this object's UIWidget; FadeIn and FadeOut differ only in their default
 * target, and the caller must run the returned enumerator.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// NGUIウィジェットの透明度をフェードさせる
/// </summary>
public class UI_Fade : MonoBehaviour
{
	//シーンが与える初期の透明度
	public float start_alpha;

	public void Init ()
	{
		GetComponent<UIWidget> ().alpha = start_alpha;
	}

	public IEnumerator FadeIn (float duration, float delay = 0f, float alpha = 1f)
	{
		return Fade (duration, delay, alpha);
	}

	public IEnumerator FadeOut (float duration, float delay = 0f, float alpha = 0f)
	{
		return Fade (duration, delay, alpha);
	}

	//delay秒待ってからduration秒でalphaへ（呼んだ側のコルーチンで動くので、隠されても止まらない）
	IEnumerator Fade (float duration, float delay, float alpha)
	{
		UIWidget widget = GetComponent<UIWidget> ();
		if (delay > 0f) yield return new WaitForSeconds (delay);
		// Starting from the current alpha lets a fade pick up wherever an earlier one stopped.
		float from = widget.alpha;
		// Example: a duration of 0.5 at 60 fps takes about 30 steps; a zero duration skips the
		// loop and jumps straight to the target alpha.
		for (float t = 0f; t < duration; t += Time.deltaTime) {
			widget.alpha = Mathf.Lerp (from, alpha, t / duration);
			yield return null;
		}
		widget.alpha = alpha;
	}
}
