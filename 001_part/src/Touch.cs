/*
 * Buttons driven by single taps on this object's collider. Button 1 loads scene 2 and caches two
 * interstitials. Buttons 2 and 3 open store URLs, and button 2 also sends an analytics event.
 * Button 4 toggles AppController.SoundChk and isSound together with the sound button's On/Off
 * trigger. Start fires Off when AudioListener.pause is true.
 */
using UnityEngine;
using System;

[Serializable]
public class Touch : MonoBehaviour {
	public int ButtonNo;
	private bool Detected;
	public GameObject SoundBtn;
	private Animator SoundBtnAnim;

	public Touch () {
		Detected = true;
	}
	
	public virtual void Start () {
		bool t = true;
		SoundBtnAnim = (Animator) SoundBtn.GetComponent (typeof (Animator));
		if(AudioListener.pause == t)
			SoundBtnAnim.SetTrigger ("Off");
	}
	
	public virtual void Update () {
		bool t = true;
		if (Input.touchCount == 1) {
			Vector3 tPos = Camera.main.ScreenToWorldPoint (Input.GetTouch (0).position);
			Vector2 touchPos = new Vector2 (tPos.x, tPos.y);
			if (Input.GetTouch (0).phase == TouchPhase.Began && Detected == true) {
				if (collider2D == Physics2D.OverlapPoint (touchPos)) {
					if (ButtonNo == 1) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						// Start Level
						Application.LoadLevel (2);
						ChartBoostAndroid.cacheInterstitial("GameLoopEnd");
						ChartBoostAndroid.cacheInterstitial("MainMenu");
					}
					
					if (ButtonNo == 2) {
						// rate us
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						Application.OpenURL ("market://details?id=com.examplestudio.donutmakertwo");
						GoogleAnalytics.GAActivity.Call ("generateGAEvent", "UX", "touch", "RateUs", null);
						
					}

					if (ButtonNo == 3) {
						// More Apps
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						Application.OpenURL ("market://search?q=pub:Example+Studio");
					}
					
					if (ButtonNo == 4) {
						// The click plays before the toggle, so turning sound off still gives one
						// click and turning it on gives none.
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						if (AppController.SoundChk == t) {
							SoundBtnAnim.SetTrigger ("Off");	
							AppController.SoundChk = false;
							AppController.isSound = false;
						} else if (AppController.SoundChk == false) {
							SoundBtnAnim.SetTrigger ("On");	
							AppController.SoundChk = true;
							AppController.isSound = true;
						}
					}
				}
				Detected = false;
			}
			if (Input.GetTouch (0).phase == TouchPhase.Canceled || Input.GetTouch (0).phase == TouchPhase.Ended) {
				if (Detected == false)
					Detected = true;
			}
		}
	}
	
	public virtual void Main () {

	}

}
