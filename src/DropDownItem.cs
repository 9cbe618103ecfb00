/*
 * Builds a drop-down menu from a list of strings. Init lays out one DropDownItemElement per entry
 * next to the header element selectValue, and ToggleFold animates the item root open or shut with
 * DOTween. Opening lifts the menu and its background mask to the top of the root canvas through
 * SetSortOrder. Closing returns them to their recorded parent and sibling slot. Clicks reach
 * OnElementToggle, which sets Value; Value checks itself against itemList, raises ValueChangeEvent
 * on a change and refreshes the header and check marks. Enum helpers turn enum names into item
 * lists and parse Value back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


using UnityEngine.Events;
using System;

using DG.Tweening;

public class DropDownItem : MonoBehaviour {
   
	/// <summary>
	/// Side of the header that the list opens toward; it picks the layout axis, the anchors and the
	/// fold axis in UpdateSizeInfo.
	/// </summary>
	public enum DropDownDirction
	{
		Up,
		Down,
		Left,
		Right

	}
	/// <summary>
	/// Serializable UnityEvent subclass so listeners can be wired in the Inspector; each call
	/// passes the item whose Value changed.
	/// </summary>
	[System.Serializable]
	public class ItemValueChangeEvent:UnityEvent<DropDownItem>
	{
		
	}

    private const string emptyValue = "";
    /// <summary>
    /// Seconds for a full fold or unfold; a partial move takes a proportional share of this in
    /// ToggleFold.
    /// </summary>
    private const float foldTweenTime = 0.5f;

	public bool AutoInit;
	public DropDownDirction direction = DropDownDirction.Down;

    public bool alignElementWithContent = true;

    public RectTransform foldArrowFlag;
    /// <summary>
    /// True while folded. Init always ends folded, and the parameterless ToggleFold flips this
    /// state.
    /// </summary>
    public bool foldFlag = true;
    /// <summary>
    /// Scale of itemButtonRoot when folded; UpdateSizeInfo collapses y for Up and Down and x for
    /// Left and Right.
    /// </summary>
    private Vector3 foldScale = new Vector3(1,0,1);
    private Vector3 unfoldScale = new Vector3(1,1,1) ; 

	/// <summary>
	/// Arrow angles for folded and unfolded; their 90 degree difference is the full-swing reference
	/// for the arrow tween duration.
	/// </summary>
	private Vector3 foldArrowRotation = new Vector3(0,0, 90);
	private Vector3 unfoldArrowRotation = new Vector3(0,0,0);

    /// <summary>
    /// Option labels; index i here matches itemButtons[i], which OnElementToggle relies on to map a
    /// clicked element to its value.
    /// </summary>
    public List<string> itemList = new List<string>();
	public List<DropDownItemElement> itemButtons = new List<DropDownItemElement>();

    /// <summary>
    /// Header element that shows the current Value; its size sets the list width or height and the
    /// first item's offset.
    /// </summary>
    public DropDownItemElement selectValue;
	public DropDownItemElement itemPrefab;

	public RectTransform itemButtonRoot;

    public RectTransform menuBgMask;

    [SerializeField]
    private Transform _menuRoot;
    /// <summary>
    /// Falls back to this object's transform when none is assigned, so by default the menu moves
    /// with the component itself.
    /// </summary>
    public Transform menuRoot
    {
	    get {
		    if(_menuRoot == null)
		    {
			    _menuRoot = this.transform;
		    }
		    return _menuRoot;
	    }
    }

	/// <summary>
	/// Stays -1 until SetSortOrder first runs and records the slot the menu returns to.
	/// </summary>
	private int oldSiblingIndex = -1;
	/// <summary>
	/// Set in UpdateSizeInfo: offset is the first item's distance from the anchor, and interval is
	/// the step between items, both along the opening direction.
	/// </summary>
	private Vector3 offset;
	private Vector3 interval;
    private Canvas _rootCanvas;
	/// <summary>
	/// Canvas on the hierarchy root, else the first Canvas below it; the open menu is reparented
	/// here so it draws above its siblings.
	/// </summary>
	public Canvas rootCanvas 
    {
      get{
            if(_rootCanvas == null)
            {
                _rootCanvas = this.gameObject.transform.root.GetComponent<Canvas>();
            }
            if(_rootCanvas == null)
            {
                _rootCanvas = this.gameObject.transform.root.GetComponentInChildren<Canvas>();
            }
            return _rootCanvas;
	    }
	}
    private Transform oldParent;
   
	public ItemValueChangeEvent ValueChangeEvent = new ItemValueChangeEvent();
   
   
	private string _value = string.Empty;
	public string Value
    {
		get { return _value; }
		// A value not in itemList becomes empty. The event and the header refresh run only when
		// the checked value differs from the stored one, so setting the same value twice stays
		// silent.
		set{

			value = CheckTargetSelect(value);
			if(value != _value)
			{

				_value =value; 
                if(ValueChangeEvent != null)
                {
				    ValueChangeEvent.Invoke(this);
                }
				UpdateSelectText();
			}
		}
	}

	/// <summary>
	/// Returns the value unchanged when itemList holds it; otherwise it logs an error and returns
	/// an empty string.
	/// </summary>
	private string CheckTargetSelect(string value){
		if(!itemList.Contains(value)){
			Debug.LogError (gameObject.name + " didn't have a selection of Value(" + value + ")");
			value = string.Empty;
		}
		return value;
	}
		
	/// <summary>
	/// Enum.Parse throws when Value is empty or names no member of EnumType; TryGetEnumValue
	/// returns a bool instead.
	/// </summary>
	public EnumType GetEnumValue<EnumType>(){ 
		return (EnumType) Enum.Parse (typeof(EnumType), Value); 
    }

    /// <summary>
    /// On failure the exception is logged and target keeps its previous value, so callers can pass
    /// a field by ref directly.
    /// </summary>
    public bool TryGetEnumValue<EnumType>(ref EnumType target){ 
        bool success = false;
        try{
             target= GetEnumValue<EnumType>(); 
            success = true;
        }
        catch(Exception e)
        {
            Debug.LogError("Parse Value("+Value+") to  EnumType("+typeof(EnumType).Name+") Exception :"+e.Message, gameObject);
        }
        return success;
    }
	void Start(){

        if(AutoInit)
        {
		    Init ();
        }
	}
    
	[ContextMenu("Init")]
	public void Init()
    {
		Init (itemList);
	}


	public void Init(string selectItem)
    {
		Init (itemList,selectItem);

	}

	/// <summary>
	/// Keeps the current selection when the new list contains it, else selects the first entry.
	/// With _value "C" and the list {"A","B"}, the selection becomes "A". An empty list leaves
	/// _value for the setter to reject.
	/// </summary>
	public void Init(List<string> targetList)
    {
		if(!targetList.Contains(_value) && targetList.Count>0){
			_value = targetList[0];
		}
		Init (targetList, _value);
	}

	/// <summary>
	/// Uses every name of EnumType as an option and selects selectItem by its name.
	/// </summary>
	public void Init<EnumType> (EnumType selectItem)
	{
 		Init (GetEnumStringList<EnumType>(), selectItem.ToString());
	}
	
	/// <summary>
	/// Reuses existing element buttons, destroys extra ones and instantiates missing ones, then
	/// lays them out only when the count changed; with the same count only the labels change.
	/// </summary>
	public void Init(List<string> targetList , string selectItem){
		
		itemList = targetList;
		// Deactivating the prefab first makes every clone start inactive, so new elements stay
		// hidden until UpdateSizeInfo positions and activates them.
		itemPrefab.gameObject.SetActive (false);
        var prefabRect = itemPrefab.GetComponent<RectTransform>();

        // Matches the list and the prefab to the header across the opening axis: width for Up and
        // Down, height for Left and Right.
        if(alignElementWithContent)
        {

            if(direction == DropDownDirction.Up || direction == DropDownDirction.Down) {
                itemButtonRoot.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,selectValue.size.x);
                prefabRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, selectValue.size.x);
            }
            else {
                itemButtonRoot.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,selectValue.size.y);
                prefabRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, selectValue.size.y);

            }
        }
		if (itemButtons.Count != targetList.Count) {

            // Drops entries whose element was destroyed elsewhere; the index steps back after each
            // removal so the shifted entry is not skipped.
            for(int i=0;i<itemButtons.Count;++i)
            {
                if(itemButtons[i] == null)
                {
                    itemButtons.RemoveAt(i);
                    --i;
                }
            }
            // Destroys the elements past the new count; with 5 elements and 3 labels, elements 3
            // and 4 are removed.
            for(int i=0;i<itemButtons.Count;++i)
            {
                if(i >= targetList.Count){

                    GameObject.Destroy(itemButtons[i].gameObject);
                    itemButtons.RemoveAt(i);
                    --i;
                    continue;
                }
            }

        
	    	for (int i = 0; i < targetList.Count; ++i) {
                DropDownItemElement nowItemButton;
                if(itemButtons.Count <= i) //Create New Item
		    	{
                    nowItemButton = Instantiate(itemPrefab);
                    nowItemButton.SetToggleWithoutEvent(false);
		    		nowItemButton.transform.SetParent(itemButtonRoot);
		    		nowItemButton.transform.localScale = itemPrefab.transform.localScale;
                    itemButtons.Add(nowItemButton);

		    	}
                else// Update exist item
                {
                    nowItemButton = itemButtons[i];
                    
                }

    			// Labels are assigned in list order, which keeps each button index aligned with
    			// its itemList index.
    			nowItemButton.name = targetList[i];
				nowItemButton.text = targetList[i];


            }
            UpdateSizeInfo ();
		}
		else {
			for (int i = 0; i < targetList.Count; ++i) {
				itemButtons[i].text = targetList[i];
			}
		}
		// Stops any running scale tween and snaps to the current fold state, so the final
		// ToggleFold animates from a known scale.
		itemButtonRoot.DOKill ();
		itemButtonRoot.localScale = foldFlag ? foldScale : unfoldScale;

		// Storing selectItem before calling the setter means a valid selection raises no event.
		// Only when it is missing from the list does the setter replace it with an empty string
		// and raise ValueChangeEvent.
		_value = selectItem;
		Value = _value;

		UpdateSelectText ();
        // Always finishes folded; this also calls SetSortOrder(false), which records the restore
        // slot on the first Init.
        ToggleFold(true);
	}

	/// <summary>
	/// Applies one option list and one selection to several drop-downs at once; null entries are
	/// logged and skipped.
	/// </summary>
	public static void Init<EnumType>(EnumType selectItem, params DropDownItem[] items)
    {
		Init (GetEnumStringList<EnumType>(), selectItem.ToString(), items);
	}

	/// <summary>
	/// Uses only the given enum members, in list order, as options.
	/// </summary>
	public static void Init<EnumType>(List<EnumType> targetList, EnumType selectItem, params DropDownItem[] items)
	{
		List<string> originalStringList = new List<string> ();
		for (int i = 0; i < targetList.Count; ++i) {
			originalStringList.Add (targetList [i].ToString ());
		}
		Init (originalStringList, selectItem.ToString(), items);
	}

	public static void Init(List<string> targetList, string selectItem, params DropDownItem[] items){
		for (int i = 0; i < items.Length; ++i) {
            if (items[i] != null)
            {
                items[i].Init(targetList, selectItem);
            }
            else
            {
                Debug.LogError("Init items Null Element Item At Index " + i.ToString() + " -> " + Time.unscaledTime);

            }
        }
	}

	public static List<string> GetEnumStringList<EnumType>(){
		List<string> originalStringList = new List<string> ();
		originalStringList.AddRange (Enum.GetNames (typeof(EnumType)) );
		return originalStringList;
	}


    /// <summary>
    /// Adds the same listener to each non-null item; null entries are logged with their index.
    /// </summary>
    public static void AddListener(UnityAction<DropDownItem> call, params DropDownItem[] items)
    {
        for (int i = 0; i < items.Length; ++i)
        {
           if(items[i] != null)
           {
                items[i].ValueChangeEvent.AddListener(call);
           }
            else
           {
                Debug.LogError("AddListener items Null Element Item At Index " + i.ToString() + " -> " + Time.unscaledTime);

           }
           }

    }

    /// <summary>
    /// With topFlag true, the background mask and menuRoot move under the root canvas as last
    /// children so they draw over everything else; with false they go back.
    /// </summary>
    public void SetSortOrder(bool topFlag)
    {
        // The first call records where menuRoot returns to. That is this object's parent and
        // sibling index when menuRoot is this transform, otherwise this transform itself as the
        // parent.
        if(oldSiblingIndex == -1)
        {
			oldSiblingIndex = transform.GetSiblingIndex ();
            if(menuRoot == transform)
            {
                oldParent = transform.parent;
            }
            else
            {
                oldParent = transform;
            }
        }
		menuBgMask.gameObject.SetActive (topFlag);
        
        if (topFlag) {
			menuBgMask.SetParent (rootCanvas.transform, true);
			menuBgMask.transform.SetAsLastSibling ();
            
			menuRoot.SetParent (rootCanvas.transform,true);
			menuRoot.SetAsLastSibling ();

		} else {
			menuBgMask.SetParent (transform, true);
			menuBgMask.transform.SetAsFirstSibling ();

            menuRoot.SetParent(oldParent,true);
		    menuRoot.SetSiblingIndex (oldSiblingIndex);

        }
        // Stretches the mask to fill its current parent: the whole root canvas when open, and this
        // object when closed.
        menuBgMask.anchoredPosition = Vector2.zero;
        menuBgMask.anchorMax = Vector2.one;
        menuBgMask.anchorMin = Vector2.zero;
        menuBgMask.offsetMax = Vector2.zero;
        menuBgMask.offsetMin= Vector2.zero;
    }


	/// <summary>
	/// Shows Value in the header and checks only the element whose label equals it, without raising
	/// element events.
	/// </summary>
	void UpdateSelectText()
    {
        selectValue.text = Value;
    
		for (int i = 0; i < itemButtons.Count; ++i) {
            itemButtons[i].SetToggleWithoutEvent(itemButtons[i].Equals(Value));
		}
	}
    [ContextMenu("UpdateSizeInfo")]
    public void UpdateSizeInfo()
    {
        UpdateSizeInfo(direction);
    }
    /// <summary>
    /// Places every element in a row from the header along the chosen direction and sizes
    /// itemButtonRoot to cover the header plus the items.
    /// </summary>
    public void UpdateSizeInfo(DropDownDirction targetDirection)
    {
        direction = targetDirection;
		offset = selectValue.size;
		interval = itemPrefab.size;
        // Each branch keeps only the axis of travel, signed toward the opening side, and sets the
        // fold scale to collapse that axis.
        if(direction == DropDownDirction.Up)
        {
			offset= Vector3.up * offset.y;
			interval = Vector3.up * interval.y;
            foldScale = new Vector3(1, 0, 1);
        }
        else if(direction == DropDownDirction.Down)
        {
			offset = Vector3.down * offset.y;
			interval = Vector3.down * interval.y;
            foldScale = new Vector3(1, 0, 1);
        }
		else if(direction == DropDownDirction.Left)
        {
			offset= Vector3.left * offset.x;
			interval = Vector3.left * interval.x;
            foldScale = new Vector3(0, 1,1);
        }
		else if(direction == DropDownDirction.Right)
        {
			offset = Vector3.right * offset.x;
			interval = Vector3.right * interval.x;
            foldScale = new Vector3(0, 1, 1);
        }
        Vector2 selectAnchor = Vector2.one;
        if(direction == DropDownDirction.Up || direction == DropDownDirction.Down){
            // For Down with a 30-high header, 20-high items and 3 items, offset is (0,-30) and
            // interval is (0,-20), so the root is |-30 - 60| = 90 high.
            itemButtonRoot.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical,Mathf.Abs( offset.y + interval.y * itemButtons.Count ) );
            if(direction == DropDownDirction.Up){
                selectAnchor = new Vector2(0.5f, 0);
                // Anchor and pivot sit on the edge facing the header, bottom-centre for Up, so the
                // root grows and folds away from that edge.
                SetAnchorAndPivot(itemButtonRoot, new Vector2(0.5f, 0));
            }
            else{
                selectAnchor = new Vector2(0.5f, 1);
                SetAnchorAndPivot(itemButtonRoot, new Vector2(0.5f, 1));
            }
        }
        else{
            itemButtonRoot.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,Mathf.Abs( offset.x + interval.x * itemButtons.Count ) );
            if(direction == DropDownDirction.Left)
            {
              
                selectAnchor = new Vector2(1,0.5f);
                SetAnchorAndPivot(itemButtonRoot, new Vector2(1, 0.5f));
            }
            else
            {
                selectAnchor = new Vector2(0,0.5f);
                SetAnchorAndPivot(itemButtonRoot, new Vector2(0,0.5f));
            }
        }
        itemButtonRoot.anchoredPosition3D = Vector3.zero;
        var prefabRect = itemPrefab.GetComponent<RectTransform>();
        prefabRect.anchoredPosition3D = Vector3.zero;
        // The prefab gets the same anchor so that future clones start aligned.
        SetAnchorAndPivot(prefabRect,selectAnchor);
       

      

        // Element i sits at offset + interval * i from the shared anchor; in the Down example, the
        // three items land at y -30, -50 and -70.
        for (int i = 0; i < itemButtons.Count; ++i) {
            prefabRect = itemButtons[i].elementRect;
            SetAnchorAndPivot(prefabRect,selectAnchor);
            prefabRect.anchoredPosition3D = offset + interval * i;
            itemButtons[i].gameObject.SetActive (true);
        }

    }
    /// <summary>
    /// The Vector2 anchors convert implicitly to Vector3 here and back to Vector2 on assignment,
    /// dropping z.
    /// </summary>
    void SetAnchorAndPivot(RectTransform targetRectTransform, Vector3 targetVector)
    {
        targetRectTransform.anchorMin  = targetVector;
        targetRectTransform.anchorMax = targetVector;
        targetRectTransform.pivot = targetVector;
    }

    public void ToggleFold()
    {
        ToggleFold(!foldFlag);
    }

	/// <summary>
	/// A flag of true folds and false unfolds. Opening calls SetSortOrder(true) before the tween,
	/// so the list draws on top while it grows.
	/// </summary>
	public void ToggleFold(bool flag) 
    {
        SetSortOrder(!flag);
        foldFlag = flag;
        itemButtonRoot.DOKill ();
        Vector3 targetScale = flag ? foldScale : unfoldScale;
		// Duration scales with the distance left, so a half-finished fold takes half the time.
		// Going from scale (1,0.5,1) to (1,0,1) is a distance of 0.5, which gives 0.25 seconds.
		itemButtonRoot.DOScale (targetScale, (itemButtonRoot.localScale - targetScale).magnitude * foldTweenTime);
        
        // The fade runs only if itemButtonRoot carries a CanvasGroup, and its duration also scales
        // with the remaining change in alpha.
        CanvasGroup elementRoot = itemButtonRoot.GetComponent<CanvasGroup>();
        if (elementRoot != null)
        {
            elementRoot.DOKill();
            float targetAlpha = flag ? 0 : 1;
            elementRoot.DOFade(targetAlpha, Mathf.Abs( elementRoot.alpha -  targetAlpha) * foldTweenTime);
        }
        foldArrowFlag.DOKill();
		Vector3 targetRotation = flag ? foldArrowRotation : unfoldArrowRotation;
		// Divides the remaining angle by the full 90 degree swing; an arrow at 45 degrees heading
		// to 0 takes 45/90 × 0.5 = 0.25 seconds.
		foldArrowFlag.DORotate(targetRotation,(foldArrowFlag.localEulerAngles - targetRotation).magnitude / (foldArrowRotation-unfoldArrowRotation).magnitude* foldTweenTime);
	}
    /// <summary>
    /// Keeps a single selection: only the clicked element stays checked, and the checks are set
    /// silently. A click from an element not in itemButtons clears every check and sets Value to
    /// empty.
    /// </summary>
    public void OnElementToggle( DropDownItemElement clickItem)
    {
        var clickIndex =  itemButtons.IndexOf(clickItem);
        for (int i = 0; i < itemButtons.Count; ++i) {
            itemButtons[i].SetToggleWithoutEvent(i == clickIndex);
        }
        if(clickIndex != -1)
        {
            Value = itemList[clickIndex];
        } 
        else
        {
            Value = string.Empty;
        }
    }



}
