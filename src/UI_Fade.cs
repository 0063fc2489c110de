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
		yield return StartCoroutine (Fade (duration, delay, alpha));
	}

	public IEnumerator FadeOut (float duration, float delay = 0f, float alpha = 0f)
	{
		yield return StartCoroutine (Fade (duration, delay, alpha));
	}

	//途中で隠されたフェードの行き先（なければ-1）
	float target = -1f;

	//フェード中に隠されたら（コルーチンは止まる）行き先の透明度で終える
	void OnDisable ()
	{
		if (target >= 0f) GetComponent<UIWidget> ().alpha = target;
		target = -1f;
	}

	//delay秒待ってからduration秒でalphaへ
	IEnumerator Fade (float duration, float delay, float alpha)
	{
		UIWidget widget = GetComponent<UIWidget> ();
		target = alpha;
		if (delay > 0f) yield return new WaitForSeconds (delay);
		float from = widget.alpha;
		for (float t = 0f; t < duration; t += Time.deltaTime) {
			widget.alpha = Mathf.Lerp (from, alpha, t / duration);
			yield return null;
		}
		widget.alpha = alpha;
		target = -1f;
	}
}
