// Replacement for the NGUI toolkit: only the widgets and tweens that the game and the example call.
using UnityEngine;

public class UIWidget : MonoBehaviour { public float alpha = 1f; }

public class UISprite : UIWidget {}

public class UILabel : UIWidget { public string text; }

public class UITexture : UIWidget { public Rect uvRect; }

// Once played forward, the factor runs from 0 to 1 over a second of frames, then the tween turns itself off.
public class UITweener : MonoBehaviour {
	public float tweenFactor;

	public void ResetToBeginning() { Sample (0f); }

	public void PlayForward() { enabled = true; }

	protected void Update() {
		Sample (System.Math.Min (1f, tweenFactor + Time.deltaTime));
		enabled = tweenFactor < 1f;
	}

	protected virtual void Sample(float factor) { tweenFactor = factor; }
}

public class TweenScale : UITweener {}

// Fades the widget beside it from 1 to 0.
public class TweenAlpha : UITweener {
	public UIWidget widget;

	protected override void Sample(float factor) {
		base.Sample (factor);
		widget.alpha = 1f - factor;
	}
}
