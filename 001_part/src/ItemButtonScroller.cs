/*
 * Implements a vertically scrolling list of category buttons drawn inside a GUI.Window, with touch
 * scrolling handled separately in Update. Update reads the single touch, drags scrollPosition.y,
 * and records a coarse direction bucket while the finger moves. On release it either activates the
 * subItemsArray entry for the tapped row or starts an inertial fling, which the scroll view in
 * OnGUI then follows. OnGUI rebuilds windowRect each frame, so the hit tests in Update use the
 * layout from the last drawn frame. All of this is skipped while AppController.isDialogue is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ItemButtonScroller : MonoBehaviour
{

	public GUISkin optionsSkin;
	public GUIStyle rowSelectedStyle;

	/// <summary>
	/// Row under the current touch, or -1. A tap only counts if this stays non-negative from Began
	/// to Ended, and any move over 5 pixels resets it.
	/// </summary>
	private int selected = -1;
	private float scrollVelocity;
	private float timeTouchPhaseEnded;
	private float previousDelta;
	/// <summary>
	/// Coarse swipe speed from -3 to 3, taken from the last Moved delta and multiplied into the
	/// fling velocity on release.
	/// </summary>
	private int direction;

	public Vector2 scrollPosition;
	public float inertiaDuration = 0.75f;

	public int numRows;
	public Vector2 rowSize;

	public Vector2 windowMargin;
	public Vector2 listMargin;
	public Vector2 buttonMargin;
	
	private Rect windowRect;
	private Vector2 listSize;
	private Rect rBtn;
	public GameObject[] subItemsArray;
	private BoxCollider2D objectCollider;
	
	void Awake()
	{

	}
	
	void OnEnable()
	{
		
	}
	
	void OnDisable()
	{
		
	}
	
	void Start()
	{
		
	}
	
	void Update()
	{
		
		
		if (!(AppController.isDialogue)) {
			// With no touch or with several touches, the list coasts, and its velocity is lerped
			// from the release value to zero over inertiaDuration seconds. Example: with
			// inertiaDuration 0.75, t is 0.5 at 0.375 s after release, so the list moves at half
			// the release velocity.
			if (Input.touchCount != 1) {
				selected = -1;

				if (scrollVelocity != 0.0f) {
					float t = Time.time;
					t -= timeTouchPhaseEnded;
					t /= inertiaDuration;
					
					float v = Mathf.Lerp (scrollVelocity, 0, t);
					scrollPosition.y += v * Time.deltaTime;			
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
				} else {
				
					if (touch.phase == TouchPhase.Moved && containedInList != false) {
						// Deltas within ±5 pixels count as jitter, so a slightly wobbly tap still
						// selects its row.
						if (touch.deltaPosition.y > 5 || touch.deltaPosition.y < -5) {
							selected = -1;
							previousDelta = touch.deltaPosition.y;
							scrollPosition.y += touch.deltaPosition.y;
						} 

						// Buckets the vertical delta: above 0 and below 20 gives 1, over 20 gives
						// 2 and over 70 gives 3. Negative deltas give -1, -2 (from -20 down) and
						// -3 (below -70). A delta of exactly +20 matches no branch and keeps the
						// previous value.
						if (touch.deltaPosition.y == 0)
							direction = 0;

						if (touch.deltaPosition.y < 20 && touch.deltaPosition.y > 0)
							direction = 1;

						if (touch.deltaPosition.y > 20)
							direction = 2;

						if (touch.deltaPosition.y > 70)
							direction = 3;

						if (touch.deltaPosition.y < 0 && touch.deltaPosition.y > -20)
							direction = -1;

						if (touch.deltaPosition.y <= -20)
							direction = -2;

						if (touch.deltaPosition.y < -70)
							direction = -3;
					
						return;
					} else if (touch.phase == TouchPhase.Ended) {
					
						if (containedInList) 
						{
							if(selected>-1){						
							scrollVelocity = 0;
							previousDelta = 0.0f;
							direction = 0;
						
							Debug.Log ("Player selected row " + selected);
						
							// Shows only the chosen row's sub-item panel. subItemsArray needs at
							// least numRows entries, because selected can reach numRows - 1.
							for (int i = 0; i < subItemsArray.Length; i++) {
								subItemsArray [i].SetActive (false);
							}
							subItemsArray [selected].SetActive (true);
							if (AppController.isSound) {

							}						
							selected = -1;
							} else {
								// Example: direction 2 with a last-frame touch deltaTime of 0.02 s
								// gives a velocity of 2 × 15 / 0.02 = 1500 pixels per second.
								scrollVelocity = direction * 15.0f / touch.deltaTime;				
								timeTouchPhaseEnded = Time.time;							
							}
						}
					}
				}
			}
		}
		
		
	}
	
	void OnGUI()
	{
		if (!(AppController.isDialogue)) {
			// The window's x and y are fixed design offsets, while its size shrinks by
			// windowMargin on each side.
			windowRect = new Rect (AppController.getMWidth (1000), AppController.getMHeight (155), Screen.width - 2 * AppController.getMWidth (windowMargin.x), Screen.height - 2 * AppController.getMHeight (windowMargin.y));
			listSize = new Vector2 (windowRect.width - 2 * AppController.getMWidth (listMargin.x), windowRect.height - 2 * AppController.getMHeight (listMargin.y));
			GUI.Window (0, windowRect, DoWindow, string.Empty, rowSelectedStyle);
		}
	}
	
	void DoWindow(int windowID)
	{
		Rect listRect = new Rect (AppController.getMWidth (listMargin.x), AppController.getMHeight (listMargin.y), listSize.x, listSize.y);
		// Content height is numRows times the row pitch (row height plus button margin), which
		// sets the scroll view's range.
		Rect r = new Rect (0, 0, AppController.getMWidth (rowSize.x), numRows * (AppController.getMHeight (rowSize.y) + AppController.getMHeight (buttonMargin.y)));
		scrollPosition = GUI.BeginScrollView (listRect, scrollPosition, r);
		rBtn = new Rect (AppController.getMWidth (20), AppController.getMHeight (20), AppController.getMWidth (rowSize.x), AppController.getMHeight (rowSize.y));
		for (int i=0; i<numRows; i++) {
			// Rows lying wholly outside the visible band are not drawn, but rBtn still advances,
			// so each row keeps its fixed offset. Row i uses customStyles[i], so the skin needs at
			// least numRows custom styles.
			if (rBtn.yMax < scrollPosition.y || rBtn.yMin > scrollPosition.y + listRect.height) {
			} else {			
				bool clicked = false;
				clicked = GUI.Button (rBtn, string.Empty, optionsSkin.customStyles [i]);
				if (clicked && Application.platform != RuntimePlatform.IPhonePlayer) {
				}
			}
			rBtn.y += AppController.getMHeight (rowSize.y) + AppController.getMHeight (buttonMargin.y);
		}
	
		GUI.EndScrollView ();
	}
	
	int TouchToRowIndex(Vector2 touchPos)
	{
		int rowIndex = -1;
		Vector2 listSize = new Vector2 (windowRect.width - 2 * AppController.getMWidth (listMargin.x), windowRect.height - 2 * AppController.getMHeight (listMargin.y));
		Rect listRect = new Rect (AppController.getMWidth (listMargin.x), AppController.getMHeight (listMargin.y), listSize.x, listSize.y);		
		// Flips the bottom-up touch y into top-down GUI space and adds the scroll offset. It then
		// removes the window's 155-unit top offset and the list margin before dividing by the row
		// pitch. Example: an adjusted position of 250 with a scaled pitch of 100 gives row 2.
		float rowPos = Screen.height - touchPos.y;
		rowPos += scrollPosition.y;
		rowPos -= AppController.getMHeight (155);
		rowPos -= AppController.getMHeight (listMargin.y);
		rowIndex = (int)(rowPos / (AppController.getMHeight (rowSize.y) + AppController.getMHeight (buttonMargin.y)));
		// Clamped so that a touch below the last row still maps to the final row.
		rowIndex = Mathf.Min (rowIndex, numRows - 1);
		return rowIndex;
	}
	
	bool IsTouchInsideList(Vector2 touchPos)
	{		
		// Flips y into GUI space and shifts the list rect by the window origin, because the
		// listRect used in DoWindow is relative to the window.
		Vector2 pos = new Vector2(touchPos.x, Screen.height - touchPos.y);
		Vector2 listSize = new Vector2 (windowRect.width - 2 * AppController.getMWidth (listMargin.x), windowRect.height - 2 * AppController.getMHeight (listMargin.y));
		Rect listRect = new Rect (AppController.getMWidth (listMargin.x) + windowRect.x, AppController.getMHeight (listMargin.y) + windowRect.y, listSize.x, listSize.y);
		return listRect.Contains (pos);
	}
}
