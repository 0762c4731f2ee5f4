using UnityEngine;

[System.Serializable]
public class SoundPoolInit : MonoBehaviour {

	public static AndroidJavaObject activity;

	public SoundPoolInit() {}
	
	public virtual void Awake() {
		// The Android activity that plays the click sounds: callers use Call<int>("playSound", id, false).
		activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
	}
}
