// Stand-in for the AdMob interstitial component that the scenes' AdMobInt objects carry: it shows
// no ad, it prints that one is shown.
using StandIn;
using UnityEngine;

public class AdMobInt : MonoBehaviour {
	public void AdMobIntCall () { Player.Print ("admob shows an interstitial"); }
}
