/*
 * Records a purchase by persisting the flag, reporting an event through the Android activity and
 * closing the purchase dialogue, on an object kept across scene loads.
 */
using UnityEngine;

[System.Serializable]
public class Purchased : MonoBehaviour {
	public Purchased() {}
	
	public virtual void Start()
	
	{
		DontDestroyOnLoad(gameObject);

	}
	
	
	
	
	public virtual void Update()
	
	{
		
	}
	
	public virtual void OnPurchaseSuccess()
	
	{
		
		AppController.isPurchased =1;
		
				
		
		PlayerPrefs.SetInt("Purchased",AppController.isPurchased);
		
		PlayerPrefs.Save();
		

			
		// Needs GoogleAnalytics.Start to have run first.
		GoogleAnalytics.GAActivity.Call("generateGAEvent","UX","Purchased","Done",null);

		AppController.isDialogue = false;

		AppController.showPurchaseDialogue = false;



	}
	
	
	
}
