/*
 * Horizontal counterpart of the category list: shows one category's items in a scrolling
 * GUI.Window and applies the item the player taps. Start takes this category's unlock thresholds
 * from UnlockedArray.ItemsList by itemCategoryNumber, so UnlockedArray's Awake must have filled
 * the list first. A tapped item opens if its threshold is at or below AppController.gamePlayed, or
 * if isPurchased is 1; opening loads its sprite into subItemGameObject. Otherwise the tap sets
 * toPlay and showPurchaseDialogue, so the purchase prompt appears. Locked items get a lock button
 * drawn over them until purchase.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SubItemScroller : MonoBehaviour
{

	public GUISkin optionsSkin;
	public GUIStyle rowSelectedStyle;
	
	private int selected = -1;
	private float scrollVelocity;
	private float timeTouchPhaseEnded;
	private float previousDelta;
	private int direction;
	private Rect rBtn;
	
	public Vector2 scrollPosition;
	public float inertiaDuration = 0.75f;
	
	public int numRows;
	public Vector2 rowSize;
	
	public Vector2 windowMargin;
	public Vector2 listMargin;
	public Vector2 buttonMargin;
	
	private Rect windowRect;
	private Vector2 listSize;
	/// <summary>
	/// Lock icon rect, advanced in step with rBtn so that each lock sits centred over its item.
	/// </summary>
	private Rect lockRect;
	
	public GameObject subItemGameObject;
	public string pathString;
	
	public int itemCategoryNumber;
	/// <summary>
	/// Cached in Awake from subItemGameObject, which must carry a SubItemSpriteChange component.
	/// </summary>
	private SubItemSpriteChange spriteChangeObject;
	
	/// <summary>
	/// Games-played threshold for each item. Item i stays locked while its threshold exceeds
	/// AppController.gamePlayed.
	/// </summary>
	private int[] unlockedArray;
	
	public GameObject Bg;
	public GameObject RightArrow;
	
	void Awake()
	{
		spriteChangeObject = (SubItemSpriteChange)subItemGameObject.GetComponent (typeof(SubItemSpriteChange));
	}
	
	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
		
	}
	
	void Start()
	{
		unlockedArray = UnlockedArray.ItemsList[itemCategoryNumber];
	}
	
	void Update()
	{
		if (!(AppController.isDialogue))
		{
			if (Input.touchCount != 1) {
				selected = -1;

				if (scrollVelocity != 0.0f) {
					float t = Time.time;
					t -= timeTouchPhaseEnded;
					t /= inertiaDuration;
					
					float v = Mathf.Lerp (scrollVelocity, 0, t);
					// Subtracting makes the content follow the finger horizontally, so a fling
					// continues in the direction of the drag.
					scrollPosition.x -= v * Time.deltaTime;	
					if (t >= 1)
						scrollVelocity = 0;
				}

			} else {
				UnityEngine.Touch touch = Input.touches [0];
				bool containedInList = IsTouchInsideList (touch.position);
			
				if (touch.phase == TouchPhase.Began && containedInList != false) {
					selected = TouchToRowIndex (touch.position);
					previousDelta = 0.0f;
					scrollVelocity = 0;
				} else if (touch.phase == TouchPhase.Canceled || !containedInList) {
					selected = -1;
					previousDelta = 0.0f;
				} else if (touch.phase == TouchPhase.Moved && containedInList != false) {
					// Moves within ±5 pixels still count as a tap, as in the vertical list.
					if (touch.deltaPosition.x > 5 || touch.deltaPosition.x < -5) {
						selected = -1;
						previousDelta = touch.deltaPosition.x;
						scrollPosition.x -= touch.deltaPosition.x;
					} 

					// Same buckets as the vertical list, applied to the x delta. Exactly +20 keeps
					// the previous value.
					if (touch.deltaPosition.x == 0)
						direction = 0;

					if (touch.deltaPosition.x < 20 && touch.deltaPosition.x > 0)
						direction = 1;

					if (touch.deltaPosition.x > 20)
						direction = 2;

					if (touch.deltaPosition.x > 70)
						direction = 3;

					if (touch.deltaPosition.x < 0 && touch.deltaPosition.x > -20)
						direction = -1;

					if (touch.deltaPosition.x <= -20)
						direction = -2;

					if (touch.deltaPosition.x < -70)
						direction = -3;
					
					return;
				} else if (touch.phase == TouchPhase.Ended) {
					
					if (containedInList) {
						if(selected>-1){						
							scrollVelocity = 0;
							previousDelta = 0.0f;
							direction = 0;
						
							Debug.Log("Player selected Item Number " + selected);

							// Example: with a threshold of 5 and gamePlayed 3, the item is locked
							// and OnSelectionFailed sets toPlay to 2. With gamePlayed 5, the item
							// opens.
							if( !CheckUnlockState(selected) || AppController.isPurchased==1)
							{
								OnSelectionSucceed(selected);
							}
							else
								{
								OnSelectionFailed(selected);
							}	
							
							if (AppController.isSound)
							{
								SoundPoolInit.activity.Call<int>("playSound", 0, false);
							}
							
							selected = -1;
						} else {
							// Example: direction -3 with a touch deltaTime of 0.05 s gives a
							// velocity of -900, which the coasting branch subtracts from
							// scrollPosition.x.
							scrollVelocity = direction * 15.0f / touch.deltaTime;				
							timeTouchPhaseEnded = Time.time;						
						}
					}
				}
			}
		}
		
		
	}
	
	void OnGUI()
	{
		if (!(AppController.isDialogue)) {
			// The window is vertically centred on one row height, with a fixed left offset of 5
			// design units.
			windowRect = new Rect (AppController.getMWidth (5), Screen.height / 2 - AppController.getMHeight (rowSize.y) / 2, Screen.width - 2 * AppController.getMWidth (windowMargin.x), Screen.height - 2 * AppController.getMHeight (windowMargin.y));
			listSize = new Vector2 (windowRect.width - 2 * AppController.getMWidth (listMargin.x), windowRect.height - 2 * AppController.getMHeight (listMargin.y));
			// Window id itemCategoryNumber + 1 keeps this window apart from the category list's id
			// 0 and from the windows of other categories.
			GUI.Window (itemCategoryNumber+1, windowRect, DoWindow, string.Empty, rowSelectedStyle);
		}
	}
	
	void DoWindow(int windowID)
	{
		Rect listRect = new Rect (AppController.getMWidth (listMargin.x), AppController.getMHeight (listMargin.y), listSize.x, listSize.y);
		// Content width is numRows times the item pitch (item width plus button margin), which
		// sets the horizontal scroll range.
		Rect r = new Rect (0, 0, numRows * (AppController.getMWidth (rowSize.x) + AppController.getMWidth (buttonMargin.x)), AppController.getMHeight (rowSize.y));
		scrollPosition = GUI.BeginScrollView (listRect, scrollPosition, r);
		rBtn = new Rect (AppController.getMWidth (buttonMargin.x), AppController.getMHeight (buttonMargin.y), AppController.getMWidth (rowSize.x), AppController.getMHeight (rowSize.y));
		lockRect = new Rect (AppController.getMWidth (rowSize.x / 2 - 40 + buttonMargin.x), AppController.getMHeight (rowSize.y / 2 - 50), AppController.getMWidth (80), AppController.getMHeight (100));
		for (int i=0; i<numRows; i++) {
			if (rBtn.xMax < scrollPosition.x || rBtn.xMin > scrollPosition.x + listRect.width) {
			} else {			
				bool clicked = false;
				clicked = GUI.Button (rBtn, string.Empty, optionsSkin.customStyles [i]);
				// Styles 0 to numRows - 1 are item images and customStyles[numRows] is the lock
				// icon, so the skin needs numRows + 1 custom styles.
				if (AppController.isPurchased == 0 && CheckUnlockState (i))
					clicked = GUI.Button (lockRect, string.Empty, optionsSkin.customStyles [numRows]); 
				if (clicked && Application.platform != RuntimePlatform.IPhonePlayer) {
				}
			}
			rBtn.x += AppController.getMWidth (rowSize.x) + AppController.getMWidth (buttonMargin.x);
			lockRect.x += AppController.getMWidth (rowSize.x) + AppController.getMWidth (buttonMargin.x);
		}
		
		GUI.EndScrollView ();
	}
	
	int TouchToRowIndex(Vector2 touchPos)
	{
		int rowIndex = -1;
		Vector2 listSize = new Vector2 (windowRect.width - 2 * AppController.getMWidth (listMargin.x), windowRect.height - 2 * AppController.getMHeight (listMargin.y));
		Rect listRect = new Rect (AppController.getMWidth (listMargin.x), AppController.getMHeight (listMargin.y), listSize.x, listSize.y);		
		// Screen x needs no flip. The code adds the scroll offset and removes windowMargin.x and
		// listMargin.x before dividing by the item pitch.
		float rowPos = touchPos.x;	
		rowPos += scrollPosition.x;
		rowPos -= AppController.getMWidth (windowMargin.x);
		rowPos -= AppController.getMWidth (listMargin.x);
		rowIndex = (int)(rowPos / (AppController.getMWidth(rowSize.x) + AppController.getMWidth(buttonMargin.x)));
		rowIndex = Mathf.Min (rowIndex, numRows - 1);
		return rowIndex;
	}
	
	bool IsTouchInsideList(Vector2 touchPos)
	{		
		Vector2 pos = new Vector2(touchPos.x, Screen.height - touchPos.y);
		Vector2 listSize = new Vector2 (windowRect.width - 2 * AppController.getMWidth (listMargin.x), windowRect.height - 2 * AppController.getMHeight (listMargin.y));
		Rect listRect = new Rect (AppController.getMWidth (listMargin.x) + windowRect.x, AppController.getMHeight (listMargin.y) + windowRect.y, listSize.x, listSize.y);
		return listRect.Contains (pos);
	}
	
	bool CheckUnlockState (int rowNo)
	{
		int unlockedLimit = unlockedArray[rowNo];		
				
		return (unlockedLimit > AppController.gamePlayed);		
	}
	
	void OnSelectionSucceed(int rowNo)
	{		
		// The style name must parse as an integer. It becomes AppController.PlateNo and, appended
		// to pathString, the Resources path of the sprite.
		string spriteName = optionsSkin.customStyles[rowNo].name;
		AppController.PlateNo = int.Parse (spriteName);
		string spritePath = pathString + spriteName;

		subItemGameObject.SetActive(true);	
		spriteChangeObject.OnItemTapped(spritePath);

		Bg.SetActive(false);
		RightArrow.SetActive(true);	
	}
	
	void OnSelectionFailed(int rowNo)
	{
		int unlockedLimit = unlockedArray[rowNo];
		// toPlay is the number of further games still needed, which the purchase prompt shows.
		AppController.toPlay = unlockedLimit - AppController.gamePlayed;
		AppController.showPurchaseDialogue = true;
	}
	
}
