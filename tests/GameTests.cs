/*
 * Tests the game through the example's scene. The constructor rebuilds the scene for each test,
 * Lay places tiles by hand, and the tests tap cells by "row,col" key. RunFrames then advances
 * engine time so that combos, labels and fever can run out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the game and the engine keep static state.
public class GameTests {
	GameController gc;

	public GameTests() {
		Program.BuildScene ();
		// This picks up the newest controller, because Awake in BuildScene sets instance.
		gc = GameController.instance;
	}

	// Takes every tile off, then lays the given ones ("row,col", picture).
	void Lay(params (string, int)[] laid) {
		// Every key is first written as -1, then the laid entries follow, so a laid tile overrides
		// the empty one written for its key.
		foreach ((string key, int state) in gc.myBgItemSlotList.Keys.Select (key => (key, -1)).Concat (laid)) {
			gc.getItemSlot (key).myImgState = state;
			gc.myBgItemSlotList [key].isEmpty = state < 0;
			gc.myBgItemSlotList [key].setBoxColEnable ();
		}
	}

	[Fact]
	public void StartLaysOutStageOneInPairs() {
		Assert.Equal (1, gc.stage);
		var kinds = Program.tiles.Where (t => t.myImgState >= 0).GroupBy (t => t.myImgState);
		Assert.Equal (56, kinds.Sum (k => k.Count ()));
		// At stage 1 there are 3 + 1 kinds, and i / 2 % 4 over 56 tiles gives each kind 14 tiles.
		Assert.Equal (4, kinds.Count (k => k.Count () % 2 == 0));
		// Only empty cells have their collider enabled, so only they take taps.
		for (int i = 0; i < 88; i++)
			Assert.Equal (Program.tiles [i].myImgState < 0, Program.cols [i].enabled);
	}

	[Fact]
	public void TapOnClearedBoardGoesToNextStage() {
		Lay ();
		Program.stars [5].enabled = true;
		Program.Tap ("0,0");
		Assert.Equal (2, gc.stage);
		Assert.DoesNotContain (Program.stars, s => s.enabled);
		// Stage 2 has 2 + 3 = 5 kinds.
		Assert.Equal (5, Program.tiles.Where (t => t.myImgState >= 0).Select (t => t.myImgState).Distinct ().Count ());
	}

	[Fact]
	public void MatchingTapTakesNearestPairOffPastEmptyCells() {
		// Tile indexes are 16, 43 and 72; the tapped cell "5,0" is index 40.
		Lay (("2,0", 1), ("5,3", 1), ("9,0", 2));
		Program.Tap ("5,0");
		Assert.Equal (new[] { -1, -1, 2 }, new[] { 16, 43, 72 }.Select (i => Program.tiles [i].myImgState));
		Assert.True (Program.cells [16].isEmpty && Program.cols [43].enabled && Program.stars [40].enabled);
		Assert.True (Program.Shown (Program.comboLabel));
		Assert.Equal ("COMBO X 1", Program.comboLabel.text);
		Assert.Equal (0.15f, Program.comboLabel.transform.position.x);
	}

	[Fact]
	public void TapWithNoMatchLeavesCellTappable() {
		Lay (("2,0", 1), ("9,0", 2));
		Program.Tap ("5,0");
		Assert.Equal (1, Program.tiles [16].myImgState);
		Assert.False (Program.stars [40].enabled || Program.Shown (Program.comboLabel));
		// After a tap with no match, cell 40 keeps its collider and is not marked clicked, so it
		// can be tapped again.
		Assert.True (Program.cols [40].enabled && !Program.cells [40].isClicked);
	}

	[Fact]
	public void FiveCombosPlayFeverForFeverTime() {
		// Rows 0, 2, 4, 6 and 8 each get picture 0 at columns 0 and 2, and column 1 between them
		// is tapped.
		Lay (Enumerable.Range (0, 5).SelectMany (r => new[] { (2 * r + ",0", 0), (2 * r + ",2", 0) }).ToArray ());
		for (int r = 0; r < 10; r += 2)
			Program.Tap (r + ",1");
		Assert.True (gc.isFeverTime && gc.feverNum == 0 && Program.Shown (Program.feverLabel));
		// This is the last tapped cell, "8,1": column 1 and row 8 give (1, -8).
		Assert.Equal (new Vector3 (1f, -8f, 0f), Program.feverLabel.transform.position);
		MonoBehaviour.RunFrames (1f);
		Assert.InRange (Program.feverBg.uvRect.x, 0.45f, 0.6f);
		// Three seconds in all have now passed, which covers feverTime.
		MonoBehaviour.RunFrames (2f);
		Assert.False (gc.isFeverTime);
		Assert.Equal (0f, Program.feverBg.uvRect.x);
		Assert.Equal (0, gc.feverNum);
	}

	[Fact]
	public void ComboEndsWhenNoTapComesInFeverTime() {
		Lay (("0,0", 0), ("0,2", 0));
		Program.Tap ("0,1");
		// Two seconds is still under feverTime, so the count holds at 1, while the combo label's
		// one-second fade has already finished.
		MonoBehaviour.RunFrames (2f);
		Assert.True (gc.feverNum == 1 && !Program.Shown (Program.comboLabel));
		MonoBehaviour.RunFrames (1f);
		Assert.Equal (0, gc.feverNum);
	}
}
