/*
 * Shows the cached MainMenu Chartboost interstitial on wake when AppController.chartBoostMainMenu
 * is set, messages AdMobInt otherwise, then clears that flag.
 */
using System;
using UnityEngine;


[Serializable]
public class ChartBoostCall : MonoBehaviour
{
	public GameObject AdMobInt ;
	public ChartBoostCall()
	{

	}


	public virtual void Awake()
	{
		if (AppController.chartBoostMainMenu)
		{
			if(ChartBoostAndroid.hasCachedInterstitial("MainMenu"))
				ChartBoostAndroid.showInterstitial("MainMenu");
			else
				AdMobInt.SendMessage("AdMobIntCall");
			// Cleared so the ad is tried only once each time the flag is raised.
			AppController.chartBoostMainMenu = false;
		}
	}


	public virtual void  Update()
	{
	}
}
