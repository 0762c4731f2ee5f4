/*
 * Handles single taps on this object's collider for three buttons. Button 1 disables SelectPlate's
 * collider and shows bg. Button 2 re-enables that collider, hides bg and shows RightArrow. Button
 * 3 loads scene 7. Buttons 1 and 2 undo each other, so SelectPlate ignores taps from button 1
 * until button 2.
 */
using UnityEngine;
using System;

[Serializable]
public class TochDetect : MonoBehaviour {
	public int ButtonNo;
	private bool Detected;
	public GameObject bg;
	public GameObject SelectPlate;
	public GameObject RightArrow;
	
	public TochDetect () {
		Detected = true;
	}
	
	public virtual void Start () {
		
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
						SelectPlate.collider2D.enabled = false;
						bg.SetActive (true);
					}
					
					if (ButtonNo == 2) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						// This script only ever activates RightArrow; it never hides it.
						SelectPlate.collider2D.enabled = true;
						bg.SetActive(false);	
						RightArrow.SetActive(true);
					}
					
					if (ButtonNo == 3) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						Application.LoadLevel (7);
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
