/*
 * Starts Chartboost on enable, guarded by AppController.chartBoost so later enables of any
 * instance skip the setup.
 */
using System;
using UnityEngine;


[Serializable]
public class ChartBoostInit : MonoBehaviour
{
	public ChartBoostInit()
	{
	}


	public virtual void Start()
	{
	}


	public virtual void OnEnable()
	{
		if (!AppController.chartBoost)
		{
			ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID","YOUR_CHARTBOOST_APP_SIGNATURE");
			ChartBoostAndroid.onStart();
			AppController.chartBoost = true;
		}
	}


	public virtual void Update()
	{
	}
}
