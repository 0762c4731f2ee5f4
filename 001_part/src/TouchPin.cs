/*
 * On a single tap of button 1, plays the click if sound is enabled, then fires the flour
 * animator's Start trigger while AppController.RollingPin is 0 or End once it is 1. Any other
 * RollingPin value fires nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class TouchPin : MonoBehaviour {
	public int ButtonNo;
	private bool Detected;
	public GameObject Flour;
	private Animator FlourAnim;

	public TouchPin () {
		Detected = true;
	}
	
	public virtual void Start () {
		FlourAnim = (Animator) Flour.GetComponent (typeof (Animator));
	}
	
	public virtual void Update () {
		bool t = true;
		if (Input.touchCount == 1)
		{
			Vector3 tPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector2 touchPos = new Vector2(tPos.x, tPos.y);
			if (Input.GetTouch(0).phase == TouchPhase.Began && Detected == true)
			{
				if (collider2D == Physics2D.OverlapPoint(touchPos))
				{
					if (ButtonNo == 1) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}

						// Anim.Start resets RollingPin to 0 and Anim.IncrementRollingPinVal sets
						// it to 1, so the same tap switches from Start to End after that call.
						if (AppController.RollingPin == 0)
							FlourAnim.SetTrigger ("Start");
						else if (AppController.RollingPin == 1)
							FlourAnim.SetTrigger ("End");
					}
				}
				Detected = false;
			}
			if (Input.GetTouch(0).phase == TouchPhase.Canceled || Input.GetTouch(0).phase == TouchPhase.Ended) 
			{
				if (Detected == false)
					Detected = true;
			}	
		}
	}

	public virtual void Main () {
	}
}
