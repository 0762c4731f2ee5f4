/*
 * Caches the Oil object's Animator at start. EnableArrow fires its End trigger, waits three
 * seconds, then activates Arrow. The sound methods play Impact once or stop the AudioSource.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class AnimCall : MonoBehaviour {

	public GameObject Arrow;
	public GameObject Oil;
	private Animator OilAnim;
	public AudioClip Impact; 
	
	public virtual void Start () {
		OilAnim = (Animator) Oil.GetComponent (typeof (Animator));
	}
	
	public virtual IEnumerator EnableArrow() {
		OilAnim.SetTrigger ("End");
		yield return new WaitForSeconds (3);
		Arrow.SetActive (true);
	}

	public virtual void OilSound () {
		audio.PlayOneShot (Impact);
	}

	public virtual void StopSound () {
		audio.Stop ();
	}

	public virtual void Main () {
	}
}
