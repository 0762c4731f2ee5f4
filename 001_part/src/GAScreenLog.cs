/*
 * On start, sends one Google Analytics screen view named screenName through GAActivity.
 */
using System;

using UnityEngine;


[Serializable]
public class GAScreenLog : MonoBehaviour
{
    public string screenName;
	
	public GAScreenLog()
	{
	}

	
	public virtual void Start()
	{
		GoogleAnalytics.GAActivity.Call ("generateGAScreenView",screenName);
	}
	
	public virtual void Update()
	{
	}
}
