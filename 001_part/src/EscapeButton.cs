/*
 * On the back key, quits on level 1 and loads the previous level above that; level 0 or below does
 * nothing. Each frame also pauses all audio unless AppController.SoundChk is true.
 */
using System;
using UnityEngine;


[Serializable]
public class EscapeButton : MonoBehaviour
{

	public int CurrentLevel;
	public EscapeButton()
	{
	}


	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		bool tempSoundCheck = true;
		if (Input.GetKeyDown(KeyCode.Escape))
			if (CurrentLevel == 1)
				Application.Quit();
			else if (CurrentLevel > 1)
				Application.LoadLevel(CurrentLevel - 1);
		if (AppController.SoundChk == tempSoundCheck)
			AudioListener.pause = false;
		else if (!AppController.SoundChk)
			AudioListener.pause = true;
	}
}
