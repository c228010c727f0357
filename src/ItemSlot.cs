using UnityEngine;

/// <summary>
/// Tile on a board cell.
/// </summary>
public class ItemSlot : MonoBehaviour {
	// Its picture; -1 once it is off the board.
	public int myImgState = -1;
}
