using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests run one after the other on the one engine stand-in.
public class RoundGiftTests {
	/// <summary>
	/// Indexed by the slot value, from 1 to 12, as RoundGift.Value holds it; Stopped and the slot
	/// test read it that way.
	/// </summary>
	static string[] icons = { "", "icon2Gem", "icon1Gem", "iconLaze", "icon1Gem", "iconPower", "icon1Gem", "iconpunch", "icon3Gem", "icon1Gem", "iconBomb", "icon2Gem", "icon1Gem" };

	static RoundGift Open (string pingAddress = "127.0.0.1") {
		return Scene.Open (Path.GetTempFileName (), pingAddress);
	}

	static string Stopped (RoundGift screen) {
		// The wheel should rest 30 degrees further per slot, past 15: Value 4 gives 135, and 12
		// gives 375 % 360 = 15, the angle the screen opens at.
		return $"Ready! | wheel {(15 + 30 * screen.Value) % 360} | popup {icons[screen.Value]} 1 |";
	}

	[Fact]
	public void OpeningShowsSavedCountsAndGivesTheDailySpinsOnce () {
		string file = Path.GetTempFileName ();
		PlayerPrefs.Open (file);
		PlayerPrefs.SetInt (KeySave.keyGem, 4);
		PlayerPrefs.SetInt (KeySave.keyLaze, 1);
		PlayerPrefs.SetInt (KeySave.keyPunch, 2);
		PlayerPrefs.SetInt (KeySave.keyPower, 3);
		PlayerPrefs.Save ();
		Scene.Open (file, "127.0.0.1");
		RoundGift screen = Scene.Open (file, "127.0.0.1");
		Assert.StartsWith ("Gem 4 | Laze 1 | Punch 2 | Power 3 | Spin 3 | Ready! | wheel 15 |", Scene.Show (screen));
		Assert.Equal (5, PlayerPrefs.GetInt (KeySave.keyNumSpinGift));
		Assert.True (SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.IsInited);
	}

	[Fact]
	public void SpinIsRefusedWhenThePingFails () {
		RoundGift screen = Open ("127.0.0.2");
		Scene.Press (screen, "spin");
		Assert.Contains ("Spin 3 | Please check your Internet connection! |", Scene.Show (screen));
	}

	[Fact]
	public void SpinStopsOnTheDrawnSlotAndGivesItsPrize () {
		RoundGift screen = Open ();
		// The first spin is still turning when the second press comes, since timeRound is 2
		// seconds. The assert expects the count to fall only from 3 to 2, so the press during the
		// turn takes no spin.
		screen.StartSpine ();
		MonoBehaviour.Run (1);
		Scene.Press (screen, "spin");
		Assert.Contains ("Spin 2 | " + Stopped (screen), Scene.Show (screen));
		Scene.Press (screen, "spin");
		Assert.Contains ("Spin 1 | " + Stopped (screen), Scene.Show (screen));
	}

	[Fact]
	public void ThirdSpinShowsTheAdAndRestoresTheSpinCount () {
		RoundGift screen = Open ();
		StringWriter output = new StringWriter ();
		// The stubs' Debug.Log writes to Console, so capturing it here collects the ad stub's
		// lines.
		Console.SetOut (output);
		for (int spin = 0; spin < 3; spin++)
			Scene.Press (screen, "spin");
		Assert.Contains ("Spin 3 |", Scene.Show (screen));
		Assert.Equal (new[] { "Ad load interstitial", "Ad show interstitial ca-app-pub-0000000000000000/0000000000 (loaded)" }, output.ToString ().Split ('\n').Where (line => line.StartsWith ("Ad ")));
	}

	[Fact]
	public void EachSlotGivesItsPrizeSavedAndShownWithItsIconAlone () {
		string file = Path.GetTempFileName ();
		RoundGift screen = Scene.Open (file, "127.0.0.1");
		// Running gem totals after each slot in turn. For example, slot 1 (icon2Gem) gives 2, and
		// slot 2 (icon1Gem) brings it to 3.
		int[] gems = { 0, 2, 3, 3, 4, 4, 5, 5, 8, 9, 9, 11, 12 };
		for (int slot = 1; slot <= 12; slot++) {
			screen.Value = slot;
			screen.GetGift ();
			Assert.StartsWith ($"Gem {gems[slot]} |", Scene.Show (screen));
			Assert.Contains ($"popup {icons[slot]} ", Scene.Show (screen));
		}
		Assert.StartsWith ("Gem 12 | Laze 1 | Punch 1 | Power 1 |", Scene.Show (screen));
		PlayerPrefs.Open (file);
		Assert.Equal (new[] { 12, 1, 1, 1, 3 }, new[] { KeySave.keyGem, KeySave.keyLaze, KeySave.keyPunch, KeySave.keyPower, KeySave.KeyBomb }.Select (PlayerPrefs.GetInt));
	}

	[Fact]
	public void PopupOpensWithItsIconAndCloses () {
		RoundGift screen = Open ();
		screen.ShowPopup (screen.iconLaze);
		MonoBehaviour.Run (0.5f);
		Assert.Contains ("popup iconLaze 1 | black on |", Scene.Show (screen));
		Scene.Press (screen, "close");
		Assert.Contains ("popup iconLaze 0 | black off |", Scene.Show (screen));
	}

	[Fact]
	public void HomeLoadsTheMenu () {
		Scene.Press (Open (), "home");
		Assert.Equal ("Menu", Application.loadedLevelName);
	}
}
