/*
 * Caches the Animators of seven ingredient objects at start, so each per-ingredient method can
 * fire that animator's Start trigger. The sound methods play entries of the Impact array, and
 * LoadNxtLevel waits two seconds before loading scene 4. Start must run before any trigger method,
 * because the cached animators are null until then.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class AnimCalls : MonoBehaviour {

	public GameObject Butter;
	public GameObject Salt;
	public GameObject Flour;
	public GameObject Blender;
	public GameObject Egg;
	public GameObject BakingPowder;
	public GameObject Sugar;
	private Animator ButterAnimator;
	private Animator SaltAnimator;
	private Animator FlourAnimator;
	private Animator BlenderAnimator;
	private Animator EggAnimator;
	private Animator BakingPowderAnimator;
	private Animator SugarAnimator;
	public AudioClip[] Impact; 
	
	/// <summary>
	/// Each of the seven GameObjects must be assigned and carry an Animator; an unassigned one
	/// throws here and leaves the animators after it uncached.
	/// </summary>
	public virtual void Start () {
		ButterAnimator = (Animator) Butter.GetComponent (typeof (Animator));
		SaltAnimator = (Animator) Salt.GetComponent (typeof (Animator));
		FlourAnimator = (Animator) Flour.GetComponent (typeof (Animator));
		BlenderAnimator = (Animator) Blender.GetComponent (typeof (Animator));
		EggAnimator = (Animator) Egg.GetComponent (typeof (Animator));
		BakingPowderAnimator = (Animator) BakingPowder.GetComponent (typeof (Animator));
		SugarAnimator = (Animator) Sugar.GetComponent (typeof (Animator));
	}
	
	public virtual void Update () {
	}
	
	public virtual void ButterAnim () {
		ButterAnimator.SetTrigger ("Start");
	}

	public virtual void SaltAnim () {
		SaltAnimator.SetTrigger ("Start");
	}

	public virtual void FlourAnim () {
		FlourAnimator.SetTrigger ("Start");
	}
   
   public virtual void BlenderAnim () {
		BlenderAnimator.SetTrigger ("Start");
	}
	
	public virtual void EggAnim () {
		EggAnimator.SetTrigger ("Start");
	}
	
	public virtual void BakingPowderAnim () {
		BakingPowderAnimator.SetTrigger ("Start");
	}

	public virtual void SugarAnim () {
		SugarAnimator.SetTrigger ("Start");
	}

	/// <summary>
	/// Must be run through StartCoroutine; calling it directly only builds the iterator and never
	/// reaches the scene load.
	/// </summary>
	public virtual IEnumerator LoadNxtLevel() {
		yield return new WaitForSeconds (2);
		Application.LoadLevel (4);
		
	}
	
	public virtual void ButterSound () {
		// Impact needs at least four clips because the sound methods index 0 through 3, and
		// SaltSound and BakingPowderSound both use index 1.
		audio.PlayOneShot (Impact[2]);
	}

	public virtual void SaltSound () {
		audio.PlayOneShot (Impact[1]);
	}

	public virtual void MilkSound () {
		audio.PlayOneShot (Impact[0]);
	}

	public virtual void EggSound () {
	}

	public virtual void FlourSound () {
		
	}

	public virtual void SugarSound () {
		audio.PlayOneShot (Impact[3]);
	}

	public virtual void BakingPowderSound () {
		audio.PlayOneShot (Impact[1]);
	}

	public virtual void BlenderSound () {
	}

	public virtual void StopSound () {
		audio.Stop ();
	}

	public virtual void Main () {

	}

}
