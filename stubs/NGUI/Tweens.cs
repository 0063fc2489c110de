// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenRotation, TweenScale): plain, for
// running the scripts outside the engine. They really tween: each frame's Update moves the factor by
// Time.deltaTime / duration in the play direction, applies it, and disables the tween at the end.
// Like any behaviour, an enabled tween runs at once; a scene whose tween waits for code to play it adds it disabled.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float delay;

	float factor;
	bool forward = true;
	float wait;

	// 0 at `from`, 1 at `to`.
	public float tweenFactor
	{
		get { return factor; }
		set { factor = Mathf.Clamp01(value); Apply(factor); }
	}

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		this.forward = forward;
		wait = delay;
		enabled = true;
	}

	// Back to the start of the current direction (factor 0 forward, 1 reverse), applied at once.
	public void ResetToBeginning()
	{
		wait = delay;
		tweenFactor = forward ? 0f : 1f;
	}

	protected void Update()
	{
		float dt = Time.deltaTime;
		if (wait > 0f)
		{
			wait -= dt;
			if (wait > 0f) return;
			dt = -wait;
			wait = 0f;
		}
		float step = duration > 0f ? dt / duration : 1f;
		factor = Mathf.Clamp01(factor + (forward ? step : -step));
		Apply(factor);
		if (forward ? factor >= 1f : factor <= 0f) enabled = false;
	}

	protected abstract void Apply(float f);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	// The alpha of the UIWidget on this object, else of its SpriteRenderer.
	public float value
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) return w.alpha;
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			return r != null ? r.color.a : 1f;
		}
		set
		{
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) { w.alpha = value; return; }
			SpriteRenderer r = GetComponent<SpriteRenderer>();
			if (r != null) { Color c = r.color; c.a = value; r.color = c; }
		}
	}

	protected override void Apply(float f) { value = Mathf.Lerp(from, to, f); }
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Apply(float f) { transform.localEulerAngles = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Apply(float f) { transform.localScale = Vector3.Lerp(from, to, f); }
}
