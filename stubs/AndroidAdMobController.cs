// Stand-in for the Android ad plugin (an ad service): shows no ad, prints what it is asked.
namespace SA.Common.Pattern {
	public class Singleton<T> where T : new() {
		public static T Instance = new T ();
	}
}

public class AndroidAdMobController {
	public bool IsInited;
	public string InterstisialUnitId;
	bool loaded;
	public void Init (string unitId) {
		IsInited = true;
		SetInterstisialsUnitID (unitId);
	}
	public void SetInterstisialsUnitID (string unitId) {
		InterstisialUnitId = unitId;
		UnityEngine.Debug.Log ("Ad unit " + unitId);
	}
	public void LoadInterstitialAd () {
		loaded = true;
		UnityEngine.Debug.Log ("Ad load interstitial");
	}
	public void ShowInterstitialAd () {
		UnityEngine.Debug.Log ("Ad show interstitial " + InterstisialUnitId + (loaded ? " (loaded)" : " (none loaded)"));
		loaded = false;
	}
}
