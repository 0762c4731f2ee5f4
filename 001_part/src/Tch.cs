/*
 * Shows the donut object that matches AppController.DonutType and starts the pan animation on
 * start. Taps on this collider either fire the button, oil and pan triggers for the chosen type
 * (button 1) or load scene 6 (button 2). It uses the same Detected latch as the other tap scripts,
 * so one touch acts at most once.
 */
using UnityEngine;
using System;

[Serializable]
public class Tch : MonoBehaviour {
	public int ButtonNo;
	private bool Detected;
	public GameObject Pan;
	private Animator PanAnimator;
	public GameObject Oil;
	private Animator OilAnim;
	public GameObject DonutFull;
	public GameObject DonutHole;
	public GameObject Btn;
	private Animator BtnAnim;
	
	public Tch () {
		Detected = true;
	}
	
	public virtual void Start () {
		// A DonutType other than 1 or 2 shows neither donut, and button 1 then animates only the
		// button.
		if (AppController.DonutType == 1)
			DonutHole.SetActive (true);
		if (AppController.DonutType == 2)
			DonutFull.SetActive (true);

		BtnAnim = (Animator) Btn.GetComponent (typeof (Animator));
		OilAnim = (Animator) Oil.GetComponent (typeof (Animator));
		PanAnimator = (Animator) Pan.GetComponent (typeof (Animator));	
		PanAnimator.SetTrigger ("Start");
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
						BtnAnim.SetTrigger ("Start");
						// Both branches fire the oil trigger. Only the pan trigger differs:
						// StartDonutHole for type 1 and StartDonutFull for type 2.
						if (AppController.DonutType == 1) {
							OilAnim.SetTrigger ("Start");
							PanAnimator.SetTrigger ("StartDonutHole");
						}
						if (AppController.DonutType == 2) {
							OilAnim.SetTrigger ("Start");
							PanAnimator.SetTrigger ("StartDonutFull");
						}
					}
					
					if (ButtonNo == 2) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						Application.LoadLevel (6);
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
