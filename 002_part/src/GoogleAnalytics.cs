/*
 * Caches the current Android activity in statics so other scripts can call Java methods on it.
 */
using UnityEngine;

[System.Serializable]
public class GoogleAnalytics : MonoBehaviour {

	public static AndroidJavaClass GAClass;
	public static AndroidJavaObject GAActivity;

	public GoogleAnalytics() {}
	
	public virtual void Start() {
		GAClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		// GAActivity stays null until this Start runs.
		GAActivity = GAClass.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	public virtual void Update() {
	}
}
