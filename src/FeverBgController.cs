/*
 * Shows the fever background and scrolls its texture 0.05 sideways every 0.1 seconds. Stopping
 * cancels the scrolling, hides the background and resets the offset to 0.
 */
using UnityEngine;

public class FeverBgController : MonoBehaviour {
	[SerializeField] UITexture FeverTimeBg;
	public Vector2 animRate = new Vector2 (1f, 0f);

	public void PlayFeverTime() {
		FeverTimeBg.enabled = true;
		InvokeRepeating ("ScrollingUvs", 0, 0.1f);
	}

	void ScrollingUvs() {
		Rect rect = FeverTimeBg.uvRect;
		rect.x += 0.05f;

		FeverTimeBg.uvRect = rect;
	}

	// fever time end
	public void StopFeverTime() {
		CancelInvoke ("ScrollingUvs");
		FeverTimeBg.enabled = false;
		Rect rect = FeverTimeBg.uvRect;
		rect.x = 0f;
		FeverTimeBg.uvRect = rect;
	}
}
