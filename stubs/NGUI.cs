// Stand-in for the NGUI widget kit: the widgets, slider and tweens the game's screens use.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget {}

public class UITexture : UIWidget {}

public class UISlider : MonoBehaviour
{
	float sliderValue;
	public float value { get { return sliderValue; } set { sliderValue = Math.Clamp(value, 0, 1); } }
}

// While enabled, moves its factor from 0 to 1 (or back) over duration seconds of game time, then disables itself.
public abstract class UITweener : MonoBehaviour
{
	public float duration = 0.5f;
	public float factor;
	bool forward = true;

	public void Play(bool forward = true)
	{
		this.forward = forward;
		enabled = true;
	}
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	void Update()
	{
		factor = Math.Clamp(factor + (forward ? Time.deltaTime : -Time.deltaTime) / duration, 0, 1);
		Sample(factor);
		if (factor == (forward ? 1 : 0))
			enabled = false;
	}

	protected abstract void Sample(float factor);
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;
	protected override void Sample(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenScale : UITweener
{
	public Vector3 from, to = new Vector3(1, 1, 1);
	protected override void Sample(float factor) { transform.localScale = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
	public float from, to = 1, alpha;
	protected override void Sample(float factor) { alpha = from + (to - from) * factor; }
}
