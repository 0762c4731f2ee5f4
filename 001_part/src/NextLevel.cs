/*
 * Starts a coroutine on start that waits seven seconds and then loads scene 1.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class NextLevel : MonoBehaviour {
	
	public virtual void Start () {
		// The coroutine is started by name, so the compiler does not catch a rename of NxtLevel.
		StartCoroutine("NxtLevel");
	}
	
	public virtual void Update () {
	
	}
	
	public virtual IEnumerator NxtLevel() {
		yield return new WaitForSeconds (7);
		Application.LoadLevel (1);
	}
	
	public virtual void Main () {
	
	}

}
