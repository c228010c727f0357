using UnityEngine;

public class ClickEffectTxtController : MonoBehaviour {
	[SerializeField] UILabel myTxt;
	[SerializeField] TweenScale myTS;
	[SerializeField] TweenAlpha myTA;

	public bool isCombo;
	public bool isplay;

	/// <summary>
	/// 텍스트, tween 리셋
	/// </summary>
	public void resetTweenAndLabel() {
		// Tweens rewind only when starting; when stopping, the label and scale tween are just
		// hidden.
		if (isplay) {
			myTA.ResetToBeginning ();
			myTS.ResetToBeginning ();
		}
		myTxt.enabled = isplay;
		myTS.enabled = isplay;
	}

	/// <summary>
	/// 타겟 포지션에서 - tween, text 상태변경
	/// </summary>
	/// <param name="targetPos">Target position.</param>
	public void playTweenScale(Vector3 targetPos) {
		myTxt.transform.position = targetPos;
		isplay = true;
		resetTweenAndLabel ();
		if (isCombo) {
			// Only combo labels show the current fever count; other labels keep their set text.
			myTxt.text = "COMBO X " + GameController.instance.feverNum;
		}

		playTweenAlpha ();
	}

	/// <summary>
	/// 알파 값 변경
	/// </summary>
	void playTweenAlpha() {
		// Cleared here so the next reset hides the label instead of replaying.
		isplay = false;
		myTA.ResetToBeginning ();
		myTA.PlayForward ();
	}
}
