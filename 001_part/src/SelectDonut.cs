/*
 * Handles a single-finger tap on this object's 2D collider. Button 1 or 2 stores the donut type in
 * AppController, disables the other button's collider, shows its own tick, and loads scene 3 after
 * three seconds. Detected stops a touch from being handled more than once.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class SelectDonut : MonoBehaviour {
	public int ButtonNo;
	/// <summary>
	/// Cleared on the first frame of a touch whether or not the tap hit this collider, and set
	/// again when the touch ends or is cancelled.
	/// </summary>
	private bool Detected;
	public GameObject HoleDonut;
	public GameObject FullDonut;
	public GameObject HoleDonutTick;
	public GameObject FullDonutTick;
	
	public SelectDonut () {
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
				// The tap reacts only when this object's collider is the one that OverlapPoint
				// returns at the touch point.
				if (collider2D == Physics2D.OverlapPoint(touchPos))
				{

					if (ButtonNo == 1) {
						if(AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int>("playSound", 0, false);
						}
						AppController.DonutType = 1;
						FullDonut.collider2D.enabled = false;
						HoleDonutTick.SetActive (true);
						StartCoroutine ("wait");
					}
					
					if (ButtonNo == 2) {
						if(AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int>("playSound", 0, false);
						}
						AppController.DonutType = 2;
						HoleDonut.collider2D.enabled = false;
						FullDonutTick.SetActive(true);
						StartCoroutine ("wait");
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
	
	public virtual IEnumerator wait() {
		yield return new WaitForSeconds (3);
		Application.LoadLevel (3);
	}
	
	public virtual void Main () {

	}
}
