/*
 * Caches the Animators of eight ingredient objects at start. On a single tap on this object's
 * collider, it fires the End trigger of the one animator that ButtonNo selects, playing the click
 * first when AppController.SoundChk is true. ButtonNo 1 to 8 maps to Milk, Sugar, Butter, Flour,
 * Salt, BakingPowder, Egg and Blender, and any other value does nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class TouchObj : MonoBehaviour {
	public int ButtonNo;
	private bool Detected;
	public GameObject Milk;
	public GameObject Butter;
	public GameObject Salt;
	public GameObject Flour;
	public GameObject Blender;
	public GameObject Egg;
	public GameObject BakingPowder;
	public GameObject Sugar;
	private Animator MilkAnimator;
	private Animator ButterAnimator;
	private Animator SaltAnimator;
	private Animator FlourAnimator;
	private Animator BlenderAnimator;
	private Animator EggAnimator;
	private Animator BakingPowderAnimator;
	private Animator SugarAnimator;

	public TouchObj () {
		Detected = true;
	}
	
	/// <summary>
	/// All eight objects must be assigned even though an instance uses only one, because a missing
	/// one throws here before the rest are cached.
	/// </summary>
	public virtual void Start () {
		MilkAnimator = (Animator) Milk.GetComponent (typeof (Animator));
		ButterAnimator = (Animator) Butter.GetComponent (typeof (Animator));
		SaltAnimator = (Animator) Salt.GetComponent (typeof (Animator));
		FlourAnimator = (Animator) Flour.GetComponent (typeof (Animator));
		BlenderAnimator = (Animator) Blender.GetComponent (typeof (Animator));
		EggAnimator = (Animator) Egg.GetComponent (typeof (Animator));
		BakingPowderAnimator = (Animator) BakingPowder.GetComponent (typeof (Animator));
		SugarAnimator = (Animator) Sugar.GetComponent (typeof (Animator));
	}

	public virtual void Update () {
		bool t = true;
		if (Input.touchCount == 1)
		{
			Vector3 tPos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector2 touchPos = new Vector2(tPos.x, tPos.y);
			// Only a touch in its Began phase acts, and only while Detected is true; Detected
			// stays cleared for the rest of the touch even when the tap misses.
			if (Input.GetTouch(0).phase == TouchPhase.Began && Detected == true)
			{
				if (collider2D == Physics2D.OverlapPoint(touchPos))
				{
					if (ButtonNo == 1) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						MilkAnimator.SetTrigger ("End");
					}
					
					if (ButtonNo == 2) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						SugarAnimator.SetTrigger ("End");
					}

					if (ButtonNo == 3) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						ButterAnimator.SetTrigger ("End");
					}
					
					if (ButtonNo == 4) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						FlourAnimator.SetTrigger ("End");
					}

					if (ButtonNo == 5) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						SaltAnimator.SetTrigger ("End");
					}

					if (ButtonNo == 6) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						BakingPowderAnimator.SetTrigger ("End");
					}
					
					if (ButtonNo == 7) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						EggAnimator.SetTrigger ("End");
					}

					if (ButtonNo == 8) {
						if (AppController.SoundChk == t) {
							SoundPoolInit.activity.Call<int> ("playSound", 0, false);
						}
						BlenderAnimator.SetTrigger ("End");
					}
				}
				Detected = false;
			}
			// Re-arms on Ended or Cancelled so that the next touch can be handled.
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
