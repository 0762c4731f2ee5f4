/*
 * Draws a modal unlock prompt with immediate-mode GUI whenever AppController.showPurchaseDialogue
 * is set. It also raises AppController.isDialogue, which makes the scrollers and drag handler
 * pause their own input and drawing. The prompt shows how many more games are needed, a buy button
 * that logs an analytics event and starts the purchase, and a close button that clears both flags.
 */
using UnityEngine;

public class InAppDialogue : MonoBehaviour {
	public GUISkin newSkin;
	private string inAppText;
	
	void Start () {
		// Keeps the dialogue object across scene loads, so a prompt requested in any scene can
		// still be drawn.
		DontDestroyOnLoad(gameObject);
	}
	
	void Update () {
	}
	
	void OnGUI () {
		
		if (AppController.showPurchaseDialogue) {
			
			AppController.isDialogue=true;
			
			UnlockDialogue ();
		}
		
	}
	
	public void UnlockDialogue ()
	{
		
		inAppText=("Make " + AppController.toPlay + " more Donut\n to unlock this item or\n pay $0.99 to unlock\n all game content");
		// Centers the panel on the size of the label style's background texture, scaled by
		// getMWidth/getMHeight. The vertical position is pulled up by a further 40 design units
		// before scaling.
		Rect announceRect = new Rect (Screen.width/2-AppController.getMWidth(((Texture)newSkin.GetStyle("label").normal.background).width/2), Screen.height/2 -AppController.getMHeight(((Texture)newSkin.GetStyle("label").normal.background).height/2+40),AppController.getMWidth( ((Texture)newSkin.GetStyle("label").normal.background).width ),AppController.getMHeight( ((Texture)newSkin.GetStyle("label").normal.background).height));
		GUI.BeginGroup(announceRect,string.Empty,newSkin.GetStyle("label"));
		newSkin.customStyles[2].fontSize=(int)AppController.getMWidth(55);
		newSkin.customStyles[2].normal.textColor=Color.black;
		GUI.Label(new Rect((AppController.getMWidth(440)),(AppController.getMHeight(230)),0,0),inAppText,newSkin.customStyles[2]);
		
		if(GUI.Button(new Rect(AppController.getMWidth(40),AppController.getMHeight(400),AppController.getMWidth(((Texture)newSkin.customStyles[0].normal.background).width),AppController.getMHeight(((Texture)newSkin.customStyles[0].normal.background).height)),string.Empty,newSkin.customStyles[0])) {

			if (AppController.isSound)
			{
				SoundPoolInit.activity.Call<int>("playSound", 0, false);
			}

			GoogleAnalytics.GAActivity.Call("generateGAEvent",new object[] { "UX", "Purchased", "Buy", null });
			CallInApp.CallInAppFun();
		}
		
		if(GUI.Button(new Rect(AppController.getMWidth(500),AppController.getMHeight(420),AppController.getMWidth(((Texture)newSkin.customStyles[1].normal.background).width),AppController.getMHeight(((Texture)newSkin.customStyles[1].normal.background).height)),string.Empty,newSkin.customStyles[1])) {

			if (AppController.isSound)
			{
				SoundPoolInit.activity.Call<int>("playSound", 0, false);
			}

			// Both flags must be cleared, because OnGUI sets isDialogue back to true on every
			// frame while showPurchaseDialogue stays set.
			AppController.isDialogue = false;
			AppController.showPurchaseDialogue = false;
		}	
		
		GUI.EndGroup();
		
	}
}
