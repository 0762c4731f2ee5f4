/*
 * A tappable sprite button whose ButtonNo picks its action: 1 ends decorating, hiding the
 * scroller, showing the eat and main menu buttons, showing an ad and re-copying each Eatable's
 * sprite; 2 starts eating through AppController.isEating; 3 records a finished game, saves it
 * under the Played key and loads scene 1. Start caches the eight Eatable components that button 1
 * needs. Detected lets only one Began per touch act and is reset when that touch ends or is
 * cancelled.
 */
using System;
using UnityEngine;


[Serializable]
public class TouchButtons : MonoBehaviour
{ //requires eating script
	public int ButtonNo ;
	/// <summary>
	/// Starts true so the first touch can act.
	/// </summary>
	private bool Detected;
	public GameObject AdMobInt ;
	public GameObject DoneBtn ;
	public GameObject EatBtn;
	public GameObject MainMenuBtn;
	public GameObject Scroller;
	public GameObject Chocolate;
	public GameObject Cookies;
	public GameObject Fruits;
	public GameObject IcingDonutFull;
	public GameObject IcingDonutHole;
	public GameObject Lines;
	public GameObject ToppingDonutFull;
	public GameObject ToppingDonutHole;
	private Eatable ChocolateEating;
	private Eatable CookiesEating;
	private Eatable FruitsEating;
	private Eatable IcingDonutFullEating;
	private Eatable IcingDonutHoleEating;
	private Eatable LinesEating;
	private Eatable ToppingDonutFullEating;
	private Eatable ToppingDonutHoleEating;
	public TouchButtons()
	{
		this.Detected = true;
	}


	public virtual void Start()
	{
		this.ChocolateEating = ((Eatable)this.Chocolate.GetComponent(typeof(Eatable)));
		this.CookiesEating = ((Eatable)this.Cookies.GetComponent(typeof(Eatable)));
		this.FruitsEating = ((Eatable)this.Fruits.GetComponent(typeof(Eatable)));
		this.IcingDonutFullEating = ((Eatable)this.IcingDonutFull.GetComponent(typeof(Eatable)));
		this.IcingDonutHoleEating = ((Eatable)this.IcingDonutHole.GetComponent(typeof(Eatable)));
		this.LinesEating = ((Eatable)this.Lines.GetComponent(typeof(Eatable)));
		this.ToppingDonutFullEating = ((Eatable)this.ToppingDonutFull.GetComponent(typeof(Eatable)));
		this.ToppingDonutHoleEating = ((Eatable)this.ToppingDonutHole.GetComponent(typeof(Eatable)));
	}
	
	public virtual void Update()
	{
		bool tempSoundCheck;
		tempSoundCheck = true;
		if (Input.touchCount == 1)
		{
			Vector3 tempTouch;
			tempTouch = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
			Vector2 tempPos;
			tempPos = new Vector2(tempTouch.x, tempTouch.y);
			// Only a touch beginning while Detected is true is tested, and only against the
			// collider OverlapPoint reports at the touch point.
			if (Input.GetTouch(0).phase == TouchPhase.Began && this.Detected)
			{
				if (this.collider2D == Physics2D.OverlapPoint(tempPos))
				{
					if (ButtonNo == 1)
					{
						if (AppController.SoundChk == tempSoundCheck)
							SoundPoolInit.activity.Call<int>("playSound", 0, false);
						AppController.isDone = true;
						Scroller.SetActive(false);
						EatBtn.SetActive(true);
						MainMenuBtn.SetActive(true);
						// Shows the GameLoopEnd Chartboost interstitial when cached; otherwise
						// AdMobInt is messaged.
						if(ChartBoostAndroid.hasCachedInterstitial("GameLoopEnd"))
							ChartBoostAndroid.showInterstitial("GameLoopEnd");
					else
						AdMobInt.SendMessage("AdMobIntCall");
						// Each Eatable re-copies the sprite it shows now, so bites edit a fresh
						// copy of the decorated image.
						ChocolateEating.CreateDummySprite();
						CookiesEating.CreateDummySprite();
						FruitsEating.CreateDummySprite();
						IcingDonutFullEating.CreateDummySprite();
						IcingDonutHoleEating.CreateDummySprite();
						LinesEating.CreateDummySprite();
						ToppingDonutFullEating.CreateDummySprite();
						ToppingDonutHoleEating.CreateDummySprite();
						DoneBtn.SetActive(false);
					}
					if (ButtonNo == 2)
					{
						if (AppController.SoundChk == tempSoundCheck)
							SoundPoolInit.activity.Call<int>("playSound", 0, false);
						AppController.isEating = true;
						EatBtn.SetActive(false);
						// Logs the eat tap to Google Analytics as a UX touch event.
						GoogleAnalytics.GAActivity.Call ("generateGAEvent","UX","touch","Eat",null	);
					}
					if (ButtonNo == 3)
					{
						if (AppController.SoundChk == tempSoundCheck)
							SoundPoolInit.activity.Call<int>("playSound", 0, false);
						AppController.chartBoostMainMenu = true;
						AppController.isDone = false;
						AppController.isEating = false;
                        // Raised before saving, so the scrollers' unlock checks see the new count
                        // and it persists under Played.
                        AppController.gamePlayed++;
                        PlayerPrefs.SetInt("Played", AppController.gamePlayed);

						Application.LoadLevel(1);
					}
				}
				// Cleared on any Began, hit or miss, until the touch ends.
				this.Detected = false;
			}
			// Ending or cancelling the touch re-arms the button.
			if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
				if (!this.Detected)
					this.Detected = true;
		}
	}
}
