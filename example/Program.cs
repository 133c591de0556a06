// The engine's part for the lucky-wheel screen: builds the scene's objects, runs the frames and
// takes the screen's buttons as words typed one a line: spin, close, home.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene {
	static void Main (string[] args) {
		RoundGift screen = Open (Path.Combine (Path.GetTempPath (), "RoundGift-example.prefs"), args.Length > 0 ? args[0] : "127.0.0.1");
		Console.WriteLine (Show (screen));
		string word;
		while ((word = Console.ReadLine ()) != null) {
			Press (screen, word);
			Console.WriteLine (Show (screen));
		}
	}
	// Builds the screen as the scene holds it and runs its frames until the connection check has answered.
	public static RoundGift Open (string prefsFile, string pingAddress) {
		PlayerPrefs.Open (prefsFile);
		InternetHost.Start (20);
		RoundGift screen = new GameObject ("RoundGift").AddComponent<RoundGift> ();
		foreach (FieldInfo field in typeof (RoundGift).GetFields ()) {
			if (field.FieldType == typeof (Text))
				field.SetValue (screen, new Text ());
			if (field.FieldType == typeof (GameObject))
				field.SetValue (screen, new GameObject (field.Name));
		}
		screen.PopupSpin.SetActive (false);
		screen.bgrBlack.SetActive (false);
		screen.NumAngle = 12;
		screen.MinLap = 3;
		screen.timeRound = 2;
		screen.PingAddress = pingAddress;
		MonoBehaviour.Run (2.1f);
		return screen;
	}
	// Presses a button, then runs the frames until what it started has played out.
	public static void Press (RoundGift screen, string word) {
		if (word == "spin")
			screen.StartSpine ();
		if (word == "close")
			screen.closePopup ();
		if (word == "home")
			screen.BackHome ();
		MonoBehaviour.Run (word == "spin" ? 2.6f : 0.5f);
	}
	public static string Show (RoundGift s) {
		string icons = string.Join (",", typeof (RoundGift).GetFields ().Where (f => f.Name.StartsWith ("icon")).Select (f => (GameObject)f.GetValue (s)).Where (g => g.activeSelf).Select (g => g.name));
		return $"Gem {s.txtNumGem.text} | Laze {s.txtNumLaze.text} | Punch {s.txtNumPunch.text} | Power {s.txtNumPower.text} | Spin {s.txtNumSpin.text} | {s.InternetTxt.text} | wheel {s.RoundBGR.transform.eulerAngles.z:0} | popup {(s.PopupSpin.activeSelf ? icons : "none")} {s.PopupSpin.transform.localScale.x:0.##} | black {(s.bgrBlack.activeSelf ? "on" : "off")} | level {Application.loadedLevelName ?? "-"}";
	}
}
