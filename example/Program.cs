// Plays the host's part: builds what the scene would hold, starts the game, and turns typed cells into taps.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {
	/// <summary>
	/// The four arrays share one index: entry i is row i / 8 and column i % 8. There are 11 rows of
	/// 8, so index 43 is cell "5,3".
	/// </summary>
	public static BgItemSlot[] cells = new BgItemSlot[88];
	public static ItemSlot[] tiles = new ItemSlot[88];
	public static BoxCollider2D[] cols = new BoxCollider2D[88];
	public static UISprite[] stars = new UISprite[88];
	public static UITexture feverBg;
	public static UILabel comboLabel, feverLabel;

	// Sets a [SerializeField] field by name, as the scene does.
	static void Set(object o, string name, object value) {
		o.GetType ().GetField (name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (o, value);
	}

	// A label, hidden at first, with its two tweens.
	static ClickEffectTxtController Label(bool isCombo, UILabel label) {
		ClickEffectTxtController txt = new ClickEffectTxtController { isCombo = isCombo };
		label.enabled = false;
		Set (txt, "myTxt", label);
		Set (txt, "myTS", new TweenScale ());
		Set (txt, "myTA", new TweenAlpha { widget = label });
		return txt;
	}

	public static void BuildScene() {
		for (int i = 0; i < 88; i++) {
			cells [i] = new BgItemSlot ();
			// Column goes to x and row to -y, so cell 43 sits at (3, -5, 0).
			cells [i].transform.position = new Vector3 (i % 8, -(i / 8), 0f);
			// The collider is stored in cols[i] inside the call, so Tap and the tests read the
			// same object the cell holds.
			Set (cells [i], "boxCol", cols [i] = new BoxCollider2D ());
			Set (cells [i], "StarImg", stars [i] = new UISprite ());
			Set (cells [i], "DisDotArr", new[] { new UISprite (), new UISprite (), new UISprite (), new UISprite () });
			tiles [i] = new ItemSlot ();
		}
		FeverBgController fever = new FeverBgController ();
		Set (fever, "FeverTimeBg", feverBg = new UITexture { enabled = false });
		GameController gc = new GameController ();
		Set (gc, "bgItemSlots", cells);
		Set (gc, "itemSlots", tiles);
		Set (gc, "feverBg", fever);
		Set (gc, "comboTxt", Label (true, comboLabel = new UILabel ()));
		Set (gc, "feverTxt", Label (false, feverLabel = new UILabel { text = "FEVER" }));
		// Awake has to run first: it sets instance and builds the key map that Start's NextStage
		// relies on.
		gc.SendMessage ("Awake");
		gc.SendMessage ("Start");
	}

	// NGUI sends OnClick to enabled colliders only.
	public static void Tap(string key) {
		// A key that matches no cell gives -1, and the tap is ignored.
		int i = Array.FindIndex (cells, c => c.RowNum + "," + c.ColNum == key);
		if (i >= 0 && cols [i].enabled)
			cells [i].SendMessage ("OnClick");
	}

	public static bool Shown(UILabel label) {
		// Alpha alone is not enough, because TweenAlpha takes alpha from 1 down to 0 as its factor
		// reaches 1, while the label may still be enabled.
		return label.enabled && label.alpha > 0f;
	}

	static void Print() {
		for (int r = 0; r < 88; r += 8)
			Console.WriteLine (string.Join (" ", Enumerable.Range (r, 8).Select (i => stars [i].enabled ? "*" : tiles [i].myImgState < 0 ? "." : tiles [i].myImgState + "")));
		GameController gc = GameController.instance;
		Console.WriteLine ("stage " + gc.stage + (Shown (comboLabel) ? ", " + comboLabel.text : "")
			+ (gc.isFeverTime ? ", fever bg " + feverBg.uvRect.x.ToString ("0.##") : "") + (Shown (feverLabel) ? ", " + feverLabel.text : ""));
	}

	public static void Main() {
		BuildScene ();
		Print ();
		// Each typed line is followed by one second of frames (64 at deltaTime 1/64), so invokes
		// and tweens advance between taps; end of input stops the loop.
		for (string line; (line = Console.ReadLine ()) != null; MonoBehaviour.RunFrames (1f)) {
			Tap (line);
			Print ();
		}
	}
}
