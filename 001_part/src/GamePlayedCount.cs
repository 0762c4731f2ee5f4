/*
 * On start, writes default PlayerPrefs values if either key is missing, copies both stored values
 * into AppController, and sends the played count as an analytics event.
 */
using UnityEngine;
using System;

[Serializable]
public class GamePlayedCount : MonoBehaviour {

	public virtual void Start () {
		// If only one of the two keys exists, both are rewritten with defaults, so a stored
		// Purchased value is reset to 0.
		if(!PlayerPrefs.HasKey ("Purchased") || !PlayerPrefs.HasKey("Played")) {
			PlayerPrefs.SetInt ("Purchased", 0);
			PlayerPrefs.SetInt("Played", 1);
			AppController.isPurchased =  PlayerPrefs.GetInt ("Purchased");
			AppController.gamePlayed =  PlayerPrefs.GetInt ("Played");
		} else if(PlayerPrefs.HasKey ("Purchased") && PlayerPrefs.HasKey("Played")) {
			AppController.isPurchased =  PlayerPrefs.GetInt ("Purchased");
			AppController.gamePlayed =  PlayerPrefs.GetInt ("Played");
		}
		
		GoogleAnalytics.GAActivity.Call ("generateGAEvent", "UX", "GamePlayed", string.Empty+AppController.gamePlayed, null);
	}
	
	public virtual void Main () {
	
	}
}
