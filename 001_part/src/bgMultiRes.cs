/*
 * Keeps the screen awake and forces the main camera to a 9:16 aspect ratio.
 */
using UnityEngine;

public class bgMultiRes : MonoBehaviour {

	void Awake () {
		
		Screen.sleepTimeout=(int)SleepTimeout.NeverSleep;
		Camera.main.aspect = 9f/16f;
		
	}

	void Start () {
	}

	void Update () {
	}
}
