// Stand-in for the Chartboost ad SDK's Android plug-in: it shows no ads. It keeps which
// interstitial locations are cached (none after init, as at the app's start), prints each call,
// and a shown interstitial uses its cache up.
using System.Collections.Generic;
using StandIn;

public static class ChartBoostAndroid {
	static readonly HashSet<string> cached = new HashSet<string> ();

	public static void init (string appId, string appSignature) { cached.Clear (); Player.Print ("chartboost init"); }
	public static void onStart () { Player.Print ("chartboost start"); }
	public static void cacheInterstitial (string location) { cached.Add (location); Player.Print ("chartboost caches " + location); }
	public static bool hasCachedInterstitial (string location) { return cached.Contains (location); }
	public static void showInterstitial (string location) { cached.Remove (location); Player.Print ("chartboost shows " + location); }
}
