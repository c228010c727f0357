using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays out each stage's tiles, takes matched tiles off, and counts combos into fever mode.
/// </summary>
public class GameController : MonoBehaviour {
	public static GameController instance;

	// Cells and their tiles row by row, 8 to a row.
	[SerializeField] BgItemSlot[] bgItemSlots;
	[SerializeField] ItemSlot[] itemSlots;
	[SerializeField] FeverBgController feverBg;
	[SerializeField] ClickEffectTxtController comboTxt;
	[SerializeField] ClickEffectTxtController feverTxt;

	public Dictionary<string, BgItemSlot> myBgItemSlotList = new Dictionary<string, BgItemSlot> ();
	List<ItemSlot> clickItemList = new List<ItemSlot> ();

	public int stage;
	public int feverNum;
	public bool isFeverTime;
	public int feverMaxNum = 5;
	public float feverTime = 3f;

	void Awake() {
		instance = this;
		for (int i = 0; i < bgItemSlots.Length; i++) {
			myBgItemSlotList [i / 8 + "," + i % 8] = bgItemSlots [i];
		}
	}

	void Start() {
		NextStage ();
	}

	public ItemSlot getItemSlot(string key) {
		BgItemSlot slot;
		return myBgItemSlotList.TryGetValue (key, out slot) ? itemSlots [System.Array.IndexOf (bgItemSlots, slot)] : null;
	}

	public void NextStage() {
		stage++;
		for (int i = 0; i < itemSlots.Length; i++) {
			// Shuffles as it fills: 56 tiles in pairs of stage + 3 kinds, the other cells empty.
			int j = Random.Range (0, i + 1);
			itemSlots [i].myImgState = itemSlots [j].myImgState;
			itemSlots [j].myImgState = (i < 56) ? i / 2 % (stage + 3) : -1;
		}
		for (int i = 0; i < bgItemSlots.Length; i++) {
			bgItemSlots [i].isEmpty = itemSlots [i].myImgState < 0;
			bgItemSlots [i].isClicked = false;
			bgItemSlots [i].SetData (i / 8, i % 8);
			bgItemSlots [i].setBoxColEnable ();
		}
	}

	public bool checkedItemImg() {
		return System.Array.TrueForAll (itemSlots, item => item.myImgState < 0);
	}

	public void resetClickItemList() {
		clickItemList.Clear ();
	}

	public void setClickCheckItem(ItemSlot item) {
		clickItemList.Add (item);
	}

	public bool matchCheckItemImg(Vector3 pos) {
		// A found tile comes off when another found tile shows the same picture.
		List<ItemSlot> matchList = clickItemList.FindAll (item => clickItemList.FindAll (other => other.myImgState == item.myImgState).Count > 1);
		if (matchList.Count == 0)
			return false;

		foreach (ItemSlot item in matchList) {
			item.myImgState = -1;
			BgItemSlot slot = bgItemSlots [System.Array.IndexOf (itemSlots, item)];
			slot.isEmpty = true;
			slot.setBoxColEnable ();
		}
		feverNum++;
		if (!isFeverTime && feverNum == feverMaxNum) {
			isFeverTime = true;
			feverBg.PlayFeverTime ();
		}
		comboTxt.playTweenScale (pos);
		return true;
	}

	public void callFinishFever() {
		if (!IsInvoking ("finishFever"))
			Invoke ("finishFever", feverTime);
	}

	public void cancelFinishFever() {
		CancelInvoke ("finishFever");
	}

	// Each feverMaxNum combos in fever give it another feverTime.
	public void FeverModeResetCall() {
		if (feverNum >= feverMaxNum) {
			feverNum = 0;
			cancelFinishFever ();
			callFinishFever ();
		}
	}

	// No tap came within feverTime: the combo, and fever, end.
	void finishFever() {
		feverNum = 0;
		isFeverTime = false;
		feverBg.StopFeverTime ();
	}

	public void playFeverEffect(bool isPlay, Vector3 pos) {
		if (isFeverTime && isPlay) {
			feverTxt.playTweenScale (pos);
		} else {
			feverTxt.resetTweenAndLabel ();
		}
	}
}
