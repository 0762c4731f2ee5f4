/*
 * Draws a horizontal, touch-scrolled row of item buttons in an IMGUI window and applies the item
 * the player taps. Update reads a single touch: a touch that begins inside the list picks a row
 * through TouchToRowIndex, a horizontal move over 5 pixels drops that pick and drags
 * scrollPosition, and release either commits the pick or starts an inertial coast. OnGUI rebuilds
 * windowRect and listSize on every GUI pass, and Update reads whatever the last pass left. Rows
 * still locked by unlockedArray, unless purchased, get a lock overlay and open the purchase
 * dialogue instead. Nothing runs while AppController.isDialogue is set.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[Serializable, ExecuteInEditMode]
public class SubItemScroller_1 : MonoBehaviour
{
    public GUISkin optionsSkin;
    public GUIStyle rowSelectedStyle;
    /// <summary>
    /// Row under the current touch, or -1 for none; only a touch that ends with this still at 0 or
    /// above counts as a tap.
    /// </summary>
    private int selected;
    /// <summary>
    /// Release speed in pixels per second, decayed linearly to zero over inertiaDuration seconds.
    /// </summary>
    private float scrollVelocity;
    private float timeTouchPhaseEnded;
    private float previousDelta;
    /// <summary>
    /// Bucket from -3 to 3 for the last horizontal move, scaled into scrollVelocity on release.
    /// </summary>
    private int direction;
	private Rect rBtn;

    public Vector2 scrollPosition;
    /// <summary>
    /// Seconds the coast lasts after release; 0.75 unless set otherwise.
    /// </summary>
    public float inertiaDuration;

    public int numRows;
    public Vector2 rowSize;
    public Vector2 windowMargin;
    public Vector2 listMargin;
    public Vector2 buttonMargin;

    /// <summary>
    /// Rebuilt in OnGUI; stays all zeros before the first GUI pass, so no touch falls inside the
    /// list until then.
    /// </summary>
    private Rect windowRect ;
    private Vector2 listSize ;
	
	private Rect lockRect ;

    public GameObject subItemGameObject;
    public string pathString;
    public int itemCategoryNumber;
    private SubItemSpriteChange spriteChangeObject;

    /// <summary>
    /// Per row, the AppController.gamePlayed count needed to unlock it, taken from UnlockedArray by
    /// itemCategoryNumber in Start.
    /// </summary>
    private int[] unlockedArray;

    /// <summary>
    /// Entries 1 through 8 must be set, since OnSelectionSucceed deactivates each of them.
    /// </summary>
    public GameObject[] ScrollerNo;

    public SubItemScroller_1()
    {
        this.selected = -1;
        this.inertiaDuration = 0.75f;
    }


    public virtual void Awake()
    {
        this.spriteChangeObject = ((SubItemSpriteChange)this.subItemGameObject.GetComponent(typeof(SubItemSpriteChange)));
    }


    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual void Start()
    {
        this.unlockedArray = UnlockedArray.ItemsList[this.itemCategoryNumber];
    }

    public virtual void Update()
    {
        if (!AppController.isDialogue)
            if (Input.touchCount != 1)
            {
                this.selected = -1;

                // Speed falls linearly toward zero (Lerp clamps the fraction at 1). With velocity
                // 600 and duration 0.75, 0.375 s after release the fraction is 0.5, speed is 300,
                // and at 60 frames per second the list moves 5 pixels.
                if (this.scrollVelocity != 0)
                {
                    float tSinceEnd;
                    tSinceEnd = new float();
                    tSinceEnd = Time.time;
                    tSinceEnd -= this.timeTouchPhaseEnded;
                    tSinceEnd /= inertiaDuration;
                    float t;
                    t = Mathf.Lerp(this.scrollVelocity, 0, tSinceEnd);
                    scrollPosition.x = this.scrollPosition.x - t * Time.deltaTime;
                    // At 1 the speed has reached zero, and coasting stops.
                    if (!(tSinceEnd < 1))
                        this.scrollVelocity = 0;
                }
            }
            else
            {
                UnityEngine.Touch touch;
                touch = Input.touches[0];
                bool isInside;
                isInside = IsTouchInsideList(touch.position);
                // A new touch inside the list stops any coast.
                if (touch.phase == TouchPhase.Began && isInside != false)
                {
                    this.selected = TouchToRowIndex(touch.position);
                    this.previousDelta = 0;
                    this.scrollVelocity = 0;
                }
                else if (touch.phase == TouchPhase.Canceled || !isInside)
                {
                    this.selected = -1;
                    this.previousDelta = 0;
                }
                else if (touch.phase == TouchPhase.Moved && isInside != false)
                {
                    // Moves within 5 pixels either way count as jitter and neither scroll nor
                    // cancel the pick; dragging right lowers scrollPosition.x.
                    if (touch.deltaPosition.x > 5 || !(touch.deltaPosition.x >= -5))
                    {
                        this.selected = -1;
                        this.previousDelta = touch.deltaPosition.x;
                        scrollPosition.x = this.scrollPosition.x - touch.deltaPosition.x;
                    }

                    // Buckets: 0 at no move, 1 up to 20, 2 above 20 up to 70, 3 above 70; on the
                    // left, -1 above -20, -2 from -20 down to -70, -3 below -70. Jitter moves
                    // update direction too.
                    if (touch.deltaPosition.x == 0)
                        this.direction = 0;

                    if (!(touch.deltaPosition.x >= 20))
                        if (!(touch.deltaPosition.x <= 0))
                            this.direction = 1;
                    if (!(touch.deltaPosition.x <= 20))
                        this.direction = 2;
                    if (!(touch.deltaPosition.x <= 70))
                        this.direction = 3;

                    if (!(touch.deltaPosition.x >= 0))
                        if (!(touch.deltaPosition.x <= -20))
                            this.direction = -1;
                    if (!(touch.deltaPosition.x > -20))
                        this.direction = -2;
                    if (!(touch.deltaPosition.x >= -70))
                        this.direction = -3;
                }
                else if (touch.phase == TouchPhase.Ended)
                {
                    // With the pick intact this is a tap; otherwise the drag ends and velocity is
                    // direction * 15 / touch.deltaTime, so bucket 2 with a 0.02 s frame gives 1500
                    // pixels per second.
                    if (isInside)
                        if (this.selected > -1)
                        {
                            this.scrollVelocity = 0;
                            this.previousDelta = 0;
                            this.direction = 0;
                            Debug.Log(RuntimeServices.op_Addition("Player selected Item Number ", this.selected));

                            // A row applies if it is unlocked or the game is purchased
                            // (isPurchased == 1); otherwise the purchase dialogue opens.
                            if (!CheckUnlockState(this.selected) || AppController.isPurchased == 1)
                                OnSelectionSucceed(this.selected);
                            else
                                OnSelectionFailed(this.selected);

                            if (AppController.isSound)
                                SoundPoolInit.activity.Call<int>("playSound", 0, false);
                            this.selected = -1;
                        }
                        else
                        {
                            this.scrollVelocity = (this.direction * 15) / touch.deltaTime;
                            this.timeTouchPhaseEnded = Time.time;
                        }
                }

            }
    }


    public virtual void OnGUI()
    {
        if (!AppController.isDialogue)
        {
            // The window sits at a fixed offset of getMWidth(5), getMHeight(880), and its ID,
            // itemCategoryNumber + 1, gives scrollers with different categories different windows.
            windowRect = new Rect(AppController.getMWidth(5), AppController.getMHeight(((float)880)), Screen.width - 2 * AppController.getMWidth(windowMargin.x), Screen.height - 2 * AppController.getMHeight(windowMargin.y));
            listSize = new Vector2(windowRect.width - 2 * AppController.getMWidth(listMargin.x), windowRect.height - 2 * AppController.getMHeight(listMargin.y));
            GUI.Window(this.itemCategoryNumber + 1, windowRect, DoWindow, string.Empty, rowSelectedStyle);
        }
    }

    public virtual void DoWindow(int windowID) //for scroll
    {
        Rect listRect;
        listRect = new Rect(AppController.getMWidth(listMargin.x), AppController.getMHeight(listMargin.y), listSize.x, listSize.y);
        Rect contentRect;
        // Content width is numRows times the row pitch; with 6 rows of 150 plus a margin of 20,
        // before scaling, that is 1020.
        contentRect = new Rect(0, 0, this.numRows * (AppController.getMWidth(rowSize.x) + AppController.getMWidth(buttonMargin.x)), AppController.getMHeight(rowSize.y));
        this.scrollPosition = GUI.BeginScrollView(listRect, this.scrollPosition, contentRect, false, false);

        rBtn = new Rect(AppController.getMWidth(buttonMargin.x), AppController.getMHeight(buttonMargin.y), AppController.getMWidth(rowSize.x), AppController.getMHeight(rowSize.y));
        // An 80 by 100 lock box, centred on the first row before scaling, moved along with the row
        // buttons.
        lockRect = new Rect (AppController.getMWidth(rowSize.x/2-40+buttonMargin.x), AppController.getMHeight (rowSize.y/2-50), AppController.getMWidth (80), AppController.getMHeight(100));

        int i = 0;
        while (i < numRows)
        {
            // Only rows overlapping the visible span from scrollPosition.x to scrollPosition.x
            // plus the list width are drawn; the rest still advance the position.
            if (!(this.rBtn.xMax < this.scrollPosition.x) && !(this.rBtn.xMin > this.scrollPosition.x + listRect.width))
            {
                bool tempBool;
                tempBool = false;
                tempBool = GUI.Button(this.rBtn, string.Empty, optionsSkin.customStyles[i]);
                // The lock overlay uses the style at index numRows, so customStyles needs numRows
                // + 1 entries.
                if (AppController.isPurchased == 0 && CheckUnlockState(i))
                    tempBool = GUI.Button(lockRect, string.Empty, optionsSkin.customStyles[this.numRows]);

            }
            this.rBtn.x = this.rBtn.x + (AppController.getMWidth(rowSize.x) + AppController.getMWidth(buttonMargin.x));
			lockRect.x = lockRect.x + (AppController.getMWidth (rowSize.x) + AppController.getMWidth (buttonMargin.x));
            i++;
        }
        GUI.EndScrollView();
    }

    /// <summary>
    /// Converts a screen x to a content x by adding the scroll and removing the window and list
    /// margins, then divides by the row pitch, truncating. With touch 500, scroll 300, margins 10
    /// and 20 and a pitch of 170, all before scaling, 770 / 170 = 4.5 gives row 4. Truncation
    /// toward zero maps anything within one pitch left of the list to row 0; further left gives a
    /// negative row, which never counts as a tap.
    /// </summary>
    public virtual int TouchToRowIndex(Vector2 touchPos)
    {
        int tempSel;
        tempSel = -1;
        Vector2 tempSize;
        tempSize = new Vector2(windowRect.width - 2 * AppController.getMWidth(listMargin.x), windowRect.height - 2 * AppController.getMHeight(listMargin.y));
        Rect listRect;
        listRect = new Rect(AppController.getMWidth(listMargin.x), AppController.getMHeight(listMargin.y), tempSize.x, tempSize.y);
        float tempPosX;
        tempPosX = touchPos.x;
        tempPosX += this.scrollPosition.x;
        tempPosX -= AppController.getMWidth(windowMargin.x);
        tempPosX -= AppController.getMWidth(listMargin.x);
        tempSel = (int)(tempPosX / (AppController.getMWidth(rowSize.x) + AppController.getMWidth(buttonMargin.x)));
        // Clamped to the last row, numRows - 1, so a touch past it selects the last row.
        tempSel = Mathf.Min(tempSel, numRows - 1);
        return tempSel;
    }

    public virtual bool IsTouchInsideList(Vector2 touchPos)
    {
        Vector2 pos;
        // Touch y counts up from the bottom, GUI y down from the top, so y is flipped before
        // testing.
        pos = new Vector2(touchPos.x, Screen.height - touchPos.y);
        Rect listRect;
        // The list's screen rectangle is the window origin plus the list margin, using the size
        // from the last OnGUI pass.
        listRect = new Rect(AppController.getMWidth(listMargin.x) + windowRect.x, AppController.getMHeight(listMargin.y) + windowRect.y, this.listSize.x, this.listSize.y);
        return listRect.Contains(pos);
    }


    /// <summary>
    /// True means locked: a row needing 3 games is locked at gamePlayed 2 and open at 3.
    /// </summary>
    public virtual bool CheckUnlockState(int rowNo)
    {
        int level;
        level = this.unlockedArray[rowNo];
        return (level > AppController.gamePlayed) ? true : false;
    }

    /// <summary>
    /// The style name of the row must parse as an integer, or int.Parse throws. ScrollerNo 1 to 8
    /// are all hidden first; styles 1 to 3 show the same index, style 4 shows 5 or 4 for DonutType
    /// 1 or 2, style 5 shows 6, style 6 shows 8 or 7 for DonutType 1 or 2, and higher styles show
    /// none.
    /// </summary>
    public virtual void OnSelectionSucceed(int rowNo)
    {
        string styleName;
        styleName = optionsSkin.customStyles[rowNo].name;
		int i;
		for (i=1; i<=8 ; i++ )
			ScrollerNo[i].SetActive(false);
		var style = int.Parse (styleName);
		if (style == 1 || style == 2 || style == 3)
		{
			ScrollerNo[style].SetActive(true);
		}
		
		if (style >= 4 && style <= 6)
		{
			if (style == 4 && AppController.DonutType == 1)
				ScrollerNo[5].SetActive(true);
			if (style == 4 && AppController.DonutType == 2)
				ScrollerNo[4].SetActive(true);
			if (style == 5)
				ScrollerNo[6].SetActive(true);
			if (style == 6 && AppController.DonutType == 1)
				ScrollerNo[8].SetActive(true);
			if (style == 6 && AppController.DonutType == 2)
				ScrollerNo[7].SetActive(true);
		}

        string path;
        // The resource path is pathString followed by the style name, handed to OnItemTapped after
        // the sub item is activated.
        path = RuntimeServices.op_Addition(pathString, styleName);
        subItemGameObject.SetActive(true);
        spriteChangeObject.OnItemTapped(path);
    }

    public virtual void OnSelectionFailed(int rowNo)
    {
        int level;
        level = this.unlockedArray[rowNo];
        // The number of games still needed: a row needing 5 with 2 played sets toPlay to 3.
        AppController.toPlay = level - AppController.gamePlayed;
        AppController.showPurchaseDialogue = true;
    }
}
