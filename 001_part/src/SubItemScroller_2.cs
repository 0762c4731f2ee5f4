/*
 * Draws a horizontal, touch-scrolled row of item buttons in an IMGUI window near the top of the
 * screen and applies the tapped item. Update handles one touch at a time: it starts a pick on a
 * touch that begins in the list, turns moves of over 5 pixels into scrolling, and on release
 * either applies the pick or lets the list coast. OnGUI recomputes windowRect and listSize each
 * GUI pass, and the touch tests use the latest values. A row applies only if unlocked or
 * purchased; applying stores the item number in AppController.PlateNo and forwards a resource path
 * to SubItemSpriteChange. Input and drawing both pause while AppController.isDialogue is set.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable, ExecuteInEditMode]
public class SubItemScroller_2 : MonoBehaviour
{
    public GUISkin optionsSkin;
    public GUIStyle rowSelectedStyle;
    /// <summary>
    /// Index of the row being pressed, -1 when nothing is picked; a release with it at 0 or above
    /// is a tap.
    /// </summary>
    private int selected;
    /// <summary>
    /// Coast speed at release, in pixels per second, brought to zero over inertiaDuration.
    /// </summary>
    private float scrollVelocity;
    private float timeTouchPhaseEnded;
    private float previousDelta;
    /// <summary>
    /// Size and sign of the last drag step, from -3 to 3, turned into speed on release.
    /// </summary>
    private int direction;
	private Rect rBtn;

    public Vector2 scrollPosition;
    public float inertiaDuration;

    public int numRows;
    public Vector2 rowSize;
    public Vector2 windowMargin;
    public Vector2 listMargin;
    public Vector2 buttonMargin;

    /// <summary>
    /// Filled in by OnGUI; zero before the first GUI pass, which keeps all touches outside the
    /// list.
    /// </summary>
    private Rect windowRect ;
    private Vector2 listSize ;
	
	private Rect lockRect ;

    public GameObject subItemGameObject;
    public string pathString;
    public int itemCategoryNumber;
    private SubItemSpriteChange spriteChangeObject;

    /// <summary>
    /// Games needed per row, looked up in UnlockedArray by itemCategoryNumber at Start.
    /// </summary>
    private int[] unlockedArray;

    public SubItemScroller_2()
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

                if (this.scrollVelocity != 0)
                {
                    float tSinceEnd;
                    tSinceEnd = new float();
                    tSinceEnd = Time.time;
                    tSinceEnd -= this.timeTouchPhaseEnded;
                    tSinceEnd /= inertiaDuration;
                    float t;
                    // The fraction of inertiaDuration gone drives the lerp: velocity 900 with 0.75
                    // s, at 0.5 s, gives 300 pixels per second.
                    t = Mathf.Lerp(this.scrollVelocity, 0, tSinceEnd);
                    scrollPosition.x = this.scrollPosition.x - t * Time.deltaTime;
                    // Once the duration has passed, the coast ends.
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
                // Pressing inside the list halts any coast and picks the row.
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
                    // Steps of 5 pixels or less keep the pick and do not scroll.
                    if (touch.deltaPosition.x > 5 || !(touch.deltaPosition.x >= -5))
                    {
                        this.selected = -1;
                        this.previousDelta = touch.deltaPosition.x;
                        scrollPosition.x = this.scrollPosition.x - touch.deltaPosition.x;
                    }

                    // Buckets: positive steps give 1 up to 20, 2 above 20 up to 70, 3 above 70;
                    // negative ones -1 above -20, -2 down to -70, -3 below.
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
                    // A kept pick means a tap; otherwise speed is direction * 15 /
                    // touch.deltaTime, so -3 over a 0.03 s frame gives -1500.
                    if (isInside)
                        if (this.selected > -1)
                        {
                            this.scrollVelocity = 0;
                            this.previousDelta = 0;
                            this.direction = 0;
                            Debug.Log(RuntimeServices.op_Addition("Player selected Item Number ", this.selected));

                            // Locked rows open the purchase dialogue unless isPurchased is 1.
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
            // Placed at a fixed getMHeight(100) from the top; window ID is itemCategoryNumber + 1.
            windowRect = new Rect(AppController.getMWidth(5), AppController.getMHeight(((float)100)), Screen.width - 2 * AppController.getMWidth(windowMargin.x), Screen.height - 2 * AppController.getMHeight(windowMargin.y));
            listSize = new Vector2(windowRect.width - 2 * AppController.getMWidth(listMargin.x), windowRect.height - 2 * AppController.getMHeight(listMargin.y));
            GUI.Window(this.itemCategoryNumber + 1, windowRect, DoWindow, string.Empty, rowSelectedStyle);
        }
    }

    public virtual void DoWindow(int windowID) //for scroll
    {
        Rect listRect;
        listRect = new Rect(AppController.getMWidth(listMargin.x), AppController.getMHeight(listMargin.y), listSize.x, listSize.y);
        Rect contentRect;
        // Content width is numRows row pitches, so 4 rows of 200 plus 25 give 900 before scaling.
        contentRect = new Rect(0, 0, this.numRows * (AppController.getMWidth(rowSize.x) + AppController.getMWidth(buttonMargin.x)), AppController.getMHeight(rowSize.y));
        this.scrollPosition = GUI.BeginScrollView(listRect, this.scrollPosition, contentRect, false, false);

        rBtn = new Rect(AppController.getMWidth(buttonMargin.x), AppController.getMHeight(buttonMargin.y), AppController.getMWidth(rowSize.x), AppController.getMHeight(rowSize.y));
        // The lock box is 80 by 100, centred on the row, and shifted with each row.
        lockRect = new Rect (AppController.getMWidth(rowSize.x/2-40+buttonMargin.x), AppController.getMHeight (rowSize.y/2-50), AppController.getMWidth (80), AppController.getMHeight(100));

        int i = 0;
        while (i < numRows)
        {
            // Rows fully outside the visible span are skipped but still step the position.
            if (!(this.rBtn.xMax < this.scrollPosition.x) && !(this.rBtn.xMin > this.scrollPosition.x + listRect.width))
            {
                bool tempBool;
                tempBool = false;
                tempBool = GUI.Button(this.rBtn, string.Empty, optionsSkin.customStyles[i]);
                // The lock style sits at index numRows of customStyles.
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
    /// Adds the scroll, subtracts the window and list margins, then truncates by the row pitch:
    /// touch 300, scroll 150, margins 10 and 40, pitch 100 before scaling give 400 / 100, row 4.
    /// Points within one pitch left of the list truncate to row 0.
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
        // The clamp stops at the last row, numRows - 1.
        tempSel = Mathf.Min(tempSel, numRows - 1);
        return tempSel;
    }

    public virtual bool IsTouchInsideList(Vector2 touchPos)
    {
        Vector2 pos;
        // Flips touch y, measured from the bottom, into GUI y, measured from the top.
        pos = new Vector2(touchPos.x, Screen.height - touchPos.y);
        Rect listRect;
        listRect = new Rect(AppController.getMWidth(listMargin.x) + windowRect.x, AppController.getMHeight(listMargin.y) + windowRect.y, this.listSize.x, this.listSize.y);
        return listRect.Contains(pos);
    }


    /// <summary>
    /// Locked while the row's required count exceeds gamePlayed.
    /// </summary>
    public virtual bool CheckUnlockState(int rowNo)
    {
        int level;
        level = this.unlockedArray[rowNo];
        return (level > AppController.gamePlayed) ? true : false;
    }

    public virtual void OnSelectionSucceed(int rowNo)
    {
        string styleName;
        styleName = optionsSkin.customStyles[rowNo].name;
        // The style name must be an integer, or int.Parse throws.
        AppController.PlateNo = int.Parse(styleName);
        string path;
        path = RuntimeServices.op_Addition(pathString, styleName);
        subItemGameObject.SetActive(true);
        spriteChangeObject.OnItemTapped(path);
    }

    public virtual void OnSelectionFailed(int rowNo)
    {
        int level;
        level = this.unlockedArray[rowNo];
        // Games left to unlock, such as 4 needed with 1 played giving 3.
        AppController.toPlay = level - AppController.gamePlayed;
        AppController.showPurchaseDialogue = true;
    }
}
