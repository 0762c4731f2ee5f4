/*
 * Holds game-wide state in static fields shared across scripts, and maps sizes between a 720x1280
 * reference layout and real screen pixels.
 */
using UnityEngine;

[System.Serializable]
public class AppController : MonoBehaviour {
	public static bool SoundChk = true;
	public static bool adMob;
	public static bool chartBoost;
	public static bool chartBoostMainMenu;
	public static bool isDialogue;
	public static bool isSound = true;
	public static bool isEating;
	public static bool isDone;
	
	public static int toPlay = 1;
	public static int isPurchased;
	public static int gamePlayed = 1;
	public static bool showPurchaseDialogue;
	
	public static int DonutType;
	public static int RollingPin;
	public static int PlateNo;

	/// <summary>
	/// Adds how far the screen's height-to-width ratio falls short of 16:9, so a 768-wide,
	/// 1024-tall screen adds 1.778 - 1.333 = 0.444, and taller screens return pScale unchanged.
	/// </summary>
	public static float getScale(float pScale){
		float pResolution = 16f/9f;
		float aspectRatio = float.Parse(Screen.height + "")/Screen.width;
		float extraRatio = pResolution - aspectRatio;
		
		if(extraRatio >= 0){
			return pScale + extraRatio;
		}else{
			return pScale;
		}
	}
	
	/// <summary>
	/// Scales by Screen.width/720, so 360 on a 1080-wide screen gives 540; getRWidth reverses this.
	/// </summary>
	public static float getMWidth(float pWidth){
		float percent = (pWidth * 100)/720;
		return (percent/100) * Screen.width;	
	}

	public static float getMHeight(float pHeight){
		float percent = (pHeight * 100)/1280;
		return (percent/100) * Screen.height;
	}

	public static float getRWidth(float pWidth){
		float percent = (pWidth * 100)/Screen.width;
		return (percent/100) * 720;
	}
	
	public static float getRHeight(float pHeight){
		float percent = (pHeight * 100)/Screen.height;
		return (percent/100) * 1280;
	}
}
