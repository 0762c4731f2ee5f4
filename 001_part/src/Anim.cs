/*
 * Resets the shared AppController.RollingPin flag to 0 on start, which TouchPin reads to choose
 * its flour trigger; other methods loop Impact, stop audio, or load scene 5.
 */
using UnityEngine;
using System;

[Serializable]
public class Anim : MonoBehaviour {
	public AudioClip Impact;

	public virtual void Start () {
		AppController.RollingPin = 0;
	}

	public virtual void IncrementRollingPinVal () {
		// Sets the flag rather than adding to it, so repeated calls leave it at 1.
		AppController.RollingPin = 1;
	}

	public virtual void LoadNxtLevel () {
		Application.LoadLevel (5);
	}

	public virtual void RollingDoughSound () {
		audio.clip = Impact;
		audio.loop = true;
		audio.Play ();
	}

	public virtual void StopSound () {
		audio.Stop ();
	}

	public virtual void Main () {
	}
}
