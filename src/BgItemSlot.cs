/*
 * Handles a click on one grid cell. It scans outward from the cell in four directions for the
 * nearest non-empty slot and registers each find with GameController. GameController then judges
 * the match, and on success the cell shows a star and a fever effect. Slots are looked up by
 * string keys of the form "row,col", and the scans treat rows 0 to 10 and columns 0 to 7 as the
 * grid bounds.
 */
using UnityEngine;

public class BgItemSlot : MonoBehaviour {
	[SerializeField] BoxCollider2D boxCol;
	[SerializeField] UISprite myImg;
	[SerializeField] UISprite[] DisDotArr;
	[SerializeField] UISprite StarImg;

	public int RowNum;
	public int ColNum;

	public bool isEmpty;
	public bool isClicked;
	public bool isOneClick;
	public bool isImgClicked;

	public void SetData(int rnum, int cnum) {
		RowNum = rnum;
		ColNum = cnum;

		// A cell placed at a new position starts with its dots hidden and its star off.
		resetImgState ();
	}

	public void resetImgState() {
		for (int i = 0; i < DisDotArr.Length; i++) {
			DisDotEnable (i, false);
		}
		isImgClicked = false;
		starImgEnable ();
	}

	public void setBoxColEnable() {
		// The collider is enabled exactly when isEmpty is true.
		boxCol.enabled = isEmpty;
	}

	public void DisDotEnable(int dIdx, bool isFlag) {
		DisDotArr [dIdx].enabled = isFlag;
	}

	public void starImgEnable() {
		StarImg.enabled = isImgClicked;
		// The fever effect gets the same flag, so clearing the star also passes false to it.
		GameController.instance.playFeverEffect (isImgClicked, transform.position);
	}

	void OnClick() {
		// isOneClick blocks every click, while isClicked blocks repeats until a click fails to
		// match.
		if (isOneClick)
			return;

		if (!isClicked) {
			isClicked = true;

			// When GameController reports the images as checked, this click only advances the
			// stage.
			if (GameController.instance.checkedItemImg ()) {
				GameController.instance.NextStage ();
				return;
			}

			// 피버모드가 아닌 상황에서 클릭
			if (!GameController.instance.isFeverTime)
				GameController.instance.cancelFinishFever ();

			// The list is cleared first so the four scans register only this click's neighbours:
			// up, down to row 10, left, and right to column 7.
			GameController.instance.resetClickItemList ();
			TopAndLeftItemCheck (true);
			BottomItemCheck (true, 10);
			TopAndLeftItemCheck (false);
			BottomItemCheck (false, 7);

			float x = transform.position.x;
			// At the edge columns the effect position is nudged 0.15 inward, and it is raised 0.1
			// in every case.
			if (ColNum == 0) {
				x = transform.position.x + 0.15f;
			} else if (ColNum == 7) {
				x = transform.position.x - 0.15f;
			}

			float y = transform.position.y + 0.1f;
			Vector3 pos = new Vector3 (x, y, transform.position.z);

			isImgClicked = GameController.instance.matchCheckItemImg (pos);
			starImgEnable ();
			GameController.instance.callFinishFever ();

			// A failed match leaves isClicked false, so the cell can be clicked again.
			isClicked = isImgClicked;

			// 피버모드를 계속유지해야 하는지 확인하여 횟수 초기화 해준다.
			if (GameController.instance.isFeverTime)
				GameController.instance.FeverModeResetCall ();
		}
	}

	// 위에서 아래로 클릭할수 있는지 체크 
	// 왼쪽에서 오른쪽으로 클릭할수 있는지 체크
	int TopAndLeftItemCheck(bool isTop) {
		// Returns the found slot's myImgState, or -1 when none is found. For example, scanning up
		// from RowNum 3 starts at key "2,col", and if that slot is empty the next key checked is
		// "1,col".
		int tempNum = -1;
		int rowColNum = (isTop) ? RowNum : ColNum;
		if (rowColNum > 0) {
			int numIdx = rowColNum - 1;
			string key = (isTop) ? numIdx + "," + ColNum : RowNum + "," + numIdx;
			for (int i = numIdx; i >= 0; i--) {
				if (numIdx == 0 && GameController.instance.myBgItemSlotList [key].isEmpty) {
					break;
				}

				// An empty slot is skipped by stepping one cell further, while an empty slot at
				// index 0 ends the scan.
				if (numIdx > 0 && GameController.instance.myBgItemSlotList [key].isEmpty) {
					numIdx--;
				}

				key = (isTop) ? numIdx + "," + ColNum : RowNum + "," + numIdx;
				// A key with no item ends the scan with -1.
				if(GameController.instance.getItemSlot (key) == null) {
					tempNum = -1;
					break;
				} else {
					tempNum = GameController.instance.getItemSlot (key).myImgState;
				}
				// The first non-empty slot with a state of 0 or more is registered and stops the
				// scan.
				if (tempNum > -1 && !GameController.instance.myBgItemSlotList [key].isEmpty) {
					GameController.instance.setClickCheckItem (GameController.instance.getItemSlot (key));
					break;
				}
			}
		}

		return tempNum;
	}

	// 아래에서 위로 클릭할수 있는지 체크
	// 오른쪽에서 왼쪽으로 클릭할수 있는지 체크
	int BottomItemCheck(bool isBottom, int maxNum) {
		int tempNum = -1;
		int rowColNum = (isBottom) ? RowNum : ColNum;
		if (rowColNum < maxNum) {
			int numIdx = rowColNum + 1;
			string key = (isBottom) ? numIdx + "," + ColNum : RowNum + "," + numIdx;
			for (int i = numIdx; i <= maxNum; i++) {
				if (numIdx == maxNum && GameController.instance.myBgItemSlotList [key].isEmpty) {
					break;
				}

				// This mirrors the upward scan but moves toward maxNum, skipping one empty slot
				// per pass.
				if (numIdx < maxNum && GameController.instance.myBgItemSlotList [key].isEmpty) {
					numIdx++;
				}

				key = (isBottom) ? numIdx + "," + ColNum : RowNum + "," + numIdx;
				if(GameController.instance.getItemSlot (key) == null) {
					tempNum = -1;
					break;
				} else {
					tempNum = GameController.instance.getItemSlot (key).myImgState;
				}
				if ( tempNum > -1 && !GameController.instance.myBgItemSlotList [key].isEmpty) {
					GameController.instance.setClickCheckItem (GameController.instance.getItemSlot (key));
					break;
				}
			}
		}

		return tempNum;
	}

}
