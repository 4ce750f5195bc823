// Stand-in for NGUI's tweens: while enabled, the factor moves by deltaTime / duration toward the
// end of the play direction; there the tween disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1;
	public List<EventDelegate> onFinished = new List<EventDelegate> ();
	float factor, direction = 1;

	protected abstract void Sample (float factor);

	void Update ()
	{
		// Unlike NGUI, there is no delay, loop, ping-pong or time-scale-ignoring option; the step
		// always follows Time.deltaTime.
		factor = Mathf.Clamp01 (factor + direction * Time.deltaTime / duration);
		Sample (factor);
		if (factor == (direction > 0 ? 1 : 0)) {
			enabled = false;
			EventDelegate.Execute (onFinished);
		}
	}

	public void PlayForward ()
	{
		direction = 1;
		enabled = true;
	}

	public void PlayReverse ()
	{
		direction = -1;
		enabled = true;
	}

	public void ResetToBeginning ()
	{
		factor = direction > 0 ? 0 : 1;
		Sample (factor);
	}

	public void RemoveOnFinished (EventDelegate del)
	{
		onFinished.Remove (del);
	}
}

public class TweenPosition : UITweener {
	public Vector3 from, to;

	protected override void Sample (float factor)
	{
		transform.localPosition = from + (to - from) * factor;
	}

	public void SetStartToCurrentValue ()
	{
		from = transform.localPosition;
	}
}

public class TweenRotation : UITweener {
	public Vector3 from, to;

	protected override void Sample (float factor)
	{
		transform.eulerAngles = from + (to - from) * factor;
	}
}

public class TweenAlpha : UITweener {
	public float from, to = 1;
	public float value;

	protected override void Sample (float factor)
	{
		value = from + (to - from) * factor;
	}
}
