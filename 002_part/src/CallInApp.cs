using UnityEngine;

public class CallInApp {

	/// <summary>
	/// Starts the unlock purchase on the Android activity. A finished purchase comes back as a
	/// call of OnPurchaseSuccess on the Purchased object.
	/// </summary>
	public static void CallInAppFun() {
		SoundPoolInit.activity.Call("callInApp");
	}
}
