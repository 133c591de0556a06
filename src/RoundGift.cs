/*
 * Runs a lucky-wheel screen: Start loads reward counts from PlayerPrefs and starts a connection
 * check, StartSpine spins the wheel with a DOTween sequence, and SpinDone, run when the tween
 * completes, awards the prize for the landed slot and shows a popup. Value, OldRotate, isSpin and
 * mysequence are shared between these steps, so a spin's slot must stay unchanged until GetGift
 * reads it. Every third spin an interstitial ad is shown, and that resets the spin counter.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class RoundGift : MonoBehaviour {
	public int TimePlay;
	public static RoundGift Instance;
	public GameObject RoundBGR;
	private Sequence mysequence;
	private float AngleRotate;// goc max cua round
	public int NumAngle;// so luong goc tren round
	public float timeRound;// thoi gian quay round
	public int MinLap;// so vong tu quay
	public int Value;// gai tri dua ra
	public int typeGift;// quay dc gi
	public float OldRotate;// goc cu de cho cac lan quay sau dua vao de chuyen doi gai tri
	private int numGem;
	public int numSpin;
	public int numPunch;
	public int numLaze;
	public int numPower;
	public Text txtNumSpin;
	public Text txtNumLaze;
	public Text txtNumPunch;
	public Text txtNumPower;
	public Text txtNumGem;

	public GameObject PopupSpin;
	public GameObject iconPower;
	public GameObject iconpunch;

	public GameObject iconLaze;
	public GameObject icon1Gem;
	public GameObject icon2Gem;
	public GameObject icon3Gem;
	public GameObject iconBomb;
	public GameObject bgrBlack;
	public  Dictionary<int,TypeGift> _Convert = new Dictionary<int, TypeGift>();
	public Text InternetTxt;
	public string PingAddress = "8.8.8.8";// address the connection check pings

	private int AdsCountSpin;
	bool isSpin = true;
	private bool internetStatus ;

	private string InterstitialUnitId = "ca-app-pub-0000000000000000/0000000000";
	/// <summary>
	/// Reuses the ad controller if it is already initialised, switching it to this unit id only
	/// when the id differs; otherwise it initialises it with this id.
	/// </summary>
	void Awake(){
		if (SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.IsInited) 
		{
			if (!SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.InterstisialUnitId.Equals (InterstitialUnitId))
				SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.SetInterstisialsUnitID (InterstitialUnitId);
				
		}
		else
		{
			SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.Init (InterstitialUnitId);

		}
		Instance = this;
	}
	void Start () {
		SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
		numGem = PlayerPrefs.GetInt (KeySave.keyGem);
		// The spin count always starts at 3 here and is not read from PlayerPrefs.
		numSpin = 3;
		numLaze = PlayerPrefs.GetInt (KeySave.keyLaze);
		numPunch = PlayerPrefs.GetInt (KeySave.keyPunch);
		numPower = PlayerPrefs.GetInt (KeySave.keyPower);
		txtNumGem.text = ""+numGem;
		txtNumLaze.text = ""+numLaze;
		txtNumPower.text = ""+numPower;
		txtNumPunch.text = ""+numPunch;
		txtNumSpin.text = ""+numSpin;

		internetStatus = false;
		StartCoroutine (CheckConnectionToMasterServer ());
		Value = 0;
		OldRotate = 0;
		// Packs the date as year*10000+month*100+day, so any later day gives a larger number than
		// the one stored.
		int TimeNow = DateTime.Now.Year * 10000 + DateTime.Now.Month * 100 + DateTime.Now.Day;
		TimePlay = PlayerPrefs.GetInt (KeySave.keyOldTimePlay);
		if (TimePlay < TimeNow) {
			PlayerPrefs.SetInt (KeySave.keyOldTimePlay, TimeNow);
			// The first launch on a new day adds 5 to the stored gift-spin count, once per day.
			PlayerPrefs.SetInt (KeySave.keyNumSpinGift, PlayerPrefs.GetInt (KeySave.keyNumSpinGift) + 5);
			PlayerPrefs.Save ();
		}
		// Starts the wheel offset by half a slot; with 12 slots this is 360/24 = 15 degrees, using
		// integer division.
		float angleOld = 360 / (NumAngle * 2);
		RoundBGR.transform.eulerAngles = new Vector3 (0,0,angleOld) ;
	}
	IEnumerator CheckConnectionToMasterServer(){
		Debug.Log ("dds");
		Ping pingMasterServer = new Ping(PingAddress);
		float startTime = Time.time;
		// The loop stops once Time.time reaches start+2, so it waits through at most one 2-second
		// step.
		while (!pingMasterServer.isDone  && Time.time < startTime + 2)
			yield return new WaitForSeconds(2f);
		// A ping time above 2 sets the flag true and one of 1 or less sets it false; a ping in
		// between, or one that is not done, leaves the flag unchanged.
		if (pingMasterServer.isDone && pingMasterServer.time >2) 
		{

			Debug.Log("IntenetON");
            InternetTxt.text = "Ready!";
			internetStatus = true;
		}
		if (pingMasterServer.isDone && pingMasterServer.time <=1)
		{
			InternetTxt.text ="Please check your Internet connection!";
			Debug.Log("IntenetOFF");
			internetStatus = false;
		}
	}
	void ShowAdsMob()
	{
		StartCoroutine ( _waitAndShowAds());

	}
	/// <summary>
	/// Resets the counter and the spin count to 3 only after the half-second delay.
	/// </summary>
	IEnumerator _waitAndShowAds(){
		yield return new WaitForSeconds (0.5f);
		SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.ShowInterstitialAd();
		AdsCountSpin = 0;
		numSpin = 3;
		txtNumSpin.text = ""+numSpin;
		Debug.Log("show ads!!!!!!!!!!!!!!");
	}
	float RandomRotate(){
		// Picks a slot from 1 to NumAngle inclusive; with 12 slots, Value 5 gives 5*(360/12) = 150
		// degrees.
		Value = UnityEngine.Random.Range (1, NumAngle + 1);
		Debug.Log ("gia tri quay dc:" + Value);
		float myAngle = 0;
		if (NumAngle == 0) {
			NumAngle = 1;
		}
		myAngle = Value * (360 / NumAngle);
		Debug.Log ("Goc Quay tuong ung :" + myAngle);
		return myAngle;
	}
	public void StartSpine () {
		// A spin needs the previous one finished (isSpin) and the connection flag set, and each
		// spin starts a new connection check.
		if (isSpin && internetStatus) {
			StartCoroutine (CheckConnectionToMasterServer ());
			AdsCountSpin++;
			// numSpin is decremented without a lower bound.
			numSpin--;
			txtNumSpin.text = "" + numSpin;
			Debug.Log (AdsCountSpin+"okok");
			// The ad is preloaded on the second spin and shown from the third, after which
			// _waitAndShowAds sets the counter back to 0.
			if (AdsCountSpin >= 3) {
				StartCoroutine ( _waitAndShowAds());
			}
			if (AdsCountSpin == 2) 
			{
				SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.LoadInterstitialAd();
			}
			AudioController.Play("Luckywheel");
			isSpin = false;
			mysequence = DOTween.Sequence ();
			// With MinLap 5 and slot 5 of 12, the target is 1800 + 150 = 1950 degrees, to which
			// the previous OldRotate is added.
			AngleRotate = MinLap * 360 + RandomRotate (); //goc muon quay
			mysequence.Append (RoundBGR.transform.DORotate (new Vector3 (0, 0, AngleRotate + OldRotate), timeRound, RotateMode.Fast).SetEase (Ease.InOutSine).SetRelative (true));

	


			// The award is tied to tween completion, so Value must not change before then.
			mysequence.OnComplete (SpinDone);
			// Adds the rest of the circle past this slot, e.g. (12-5)*30 = 210, so the next
			// relative spin first returns to the start offset.
			OldRotate = (NumAngle-Value ) * (360 / NumAngle) ;
		}

	}
	public void GetGift(){
		Debug.Log(Value);
		AudioController.Play ("Win");
		AudioController.Stop ("Luckywheel");
		// The slot conditions do not overlap, so exactly one prize applies for Value 1 to 12; any
		// other value awards nothing.
		if (Value == 1 || Value == 11) {
			numGem += 2;
			PlayerPrefs.SetInt (KeySave.keyGem, numGem);
			txtNumGem.text = "" + numGem;
			ShowPopup (icon2Gem);
		}
		if (Value == 2 || Value == 4 ||Value == 6 ||Value == 9 ||Value == 12) {
			Debug.Log ("quay duoc 1 Gem");
			numGem += 1;
			PlayerPrefs.SetInt (KeySave.keyGem, numGem);
			txtNumGem.text = ""+numGem;
			ShowPopup (icon1Gem);
		}
		if (Value == 3) {
			Debug.Log ("quay duoc 1 laze");
			numLaze += 1;
			PlayerPrefs.SetInt (KeySave.keyLaze, numLaze);
			txtNumLaze.text = ""+numLaze;
			ShowPopup (iconLaze);
		}
		if (Value == 5) {
			Debug.Log ("quay duoc 1 Power");
			numPower += 1;
			PlayerPrefs.SetInt (KeySave.keyPower, numPower);
			txtNumPower.text = ""+numPower;
			ShowPopup (iconPower);
		}
		if (Value == 7) {
			Debug.Log ("quay duoc 1 Punch");
			numPunch += 1;
			PlayerPrefs.SetInt (KeySave.keyPunch, numPunch);
			txtNumPunch.text = ""+numPunch;
			ShowPopup (iconpunch);
		}
		if (Value == 8) {
				Debug.Log ("quay duoc 3 Gem");
			numGem += 3;
			PlayerPrefs.SetInt (KeySave.keyGem, numGem);
			txtNumGem.text = ""+numGem;
			ShowPopup (icon3Gem);
		}
		if (Value == 10) {
			Debug.Log ("them 3 qua bomb lan quay");
			// This sets the stored bomb count to 3 instead of adding to it, and only refreshes the
			// spin text.
			PlayerPrefs.SetInt (KeySave.KeyBomb,3);
			txtNumSpin.text = ""+numSpin;
			ShowPopup (iconBomb);
		}
		// One Save call flushes whichever key the branch above changed.
		PlayerPrefs.Save ();
	}
    // 1-2_7 1|1_5 2|1_7 3 laze10 4 1_7 5|power10 6|1_7 7 punch10 8|3_5 9 1_5 10 bomb|2_4 11 1_5 12 1_5
	void SpinDone(){
        // isSpin is reopened only after the prize is applied, so a new spin cannot start in
        // between.
        GetGift();
        isSpin = true;
	}
	public void BackHome(){
		Application.LoadLevel ("Menu");
	}
	public void ShowPopup(GameObject  go)
	{
		PopupSpin.SetActive (true);
		controlIconPopup (go);
		bgrBlack.SetActive (true);
		// Reuses mysequence: the popup overshoots to 1.1 over 0.3 s, then settles to 1 over 0.1 s.
		mysequence = DOTween.Sequence();
		mysequence.Append( ZoomPopup(new Vector3 (1.1f, 1.1f, 1),0.3f));
		mysequence.Append( ZoomPopup(new Vector3 (1, 1, 1),0.1f));

	}
	public void controlIconPopup(GameObject g)
	{
		
		 
		// Hides all seven icons so that only the given one remains visible.
		icon1Gem.SetActive (false);
		icon2Gem.SetActive (false);
		icon3Gem.SetActive (false);
		iconLaze.SetActive (false);
		iconPower.SetActive (false);
		iconpunch.SetActive (false);
		iconBomb.SetActive (false);
		g.SetActive (true);
	}
	public void closePopup()
	{
		mysequence = DOTween.Sequence();
		mysequence.Append( ZoomPopup(new Vector3 (1.1f, 1.1f, 1),0.1f));
		mysequence.Append( ZoomPopup(new Vector3 (0.0f, 0 , 0 ),0.3f));
			// The dark background is hidden at once while the popup takes 0.4 s to shrink to zero.
			bgrBlack.SetActive (false);
	}
	Tweener ZoomPopup(Vector3 endScale,float _time)
	{
		
		return PopupSpin.transform.DOScale (endScale, _time);
	}

}
