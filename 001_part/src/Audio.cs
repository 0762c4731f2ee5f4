/*
 * On wake, destroys any object named GamePlayM, first clearing SoundInit.AudioBegin when one is
 * found.
 */
using System;
using UnityEngine;


[Serializable]
public class Audio : MonoBehaviour
{
	public Audio()
	{
	}


	public virtual void Awake()
	{
		GameObject tempSound;
		tempSound = GameObject.Find("GamePlayM");
		if ((bool)tempSound)
		{
			SoundInit.AudioBegin = false;
			UnityEngine.Object.Destroy(tempSound);
		}
	}
}
