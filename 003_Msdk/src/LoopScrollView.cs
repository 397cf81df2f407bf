/*
 * Recycles a fixed set of grid children so a scroll view can page through a longer list. Awake
 * caches the grid's cell size and direction and finds the scroll view. Init gathers the children
 * into mItemList, naming each by its data index, and UpdateList sets the list length and shows the
 * first children. Each LateUpdate, when only one end of the set is visible, the far item is moved
 * one cell past the other end, renamed to the next data index and passed to changeCallBack to be
 * refilled. Item names must stay numeric because LateUpdate parses them.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof(UIGrid))]
public class LoopScrollView : MonoBehaviour
{
	/// <summary>
	/// Called with each item that LateUpdate moves, so the owner can fill it for the index now in
	/// its name.
	/// </summary>
	public System.Action<GameObject> changeCallBack;	    
	public UIScrollView  mScrollView;	
	
	private Vector4 mPosParam;							    //格子的宽、高、是否横排、是否竖排
	private Transform mCachedTransform;				        //自身
	private List<UIWidget> mItemList = new List<UIWidget>();//格子列表
	/// <summary>
	/// Lowest data index. UpdateList sets it to 0 and no other code here changes it.
	/// </summary>
	private int  mStartIndex;							    //起始索引
	/// <summary>
	/// Data length set by UpdateList, so the last valid index is mMaxCount - 1.
	/// </summary>
	private int  mMaxCount;								    //最多数

    public bool isCheck { get; set; }                       //是否检测
    public bool isAnimate { get; set; }                     //是否带动画
	
	/// <summary>
	/// Needs Awake to have run, because it reads mCachedTransform. Children without a UIWidget get
	/// a 2x2 one so their visibility can be tested.
	/// </summary>
	public void Init()
	{
		isCheck = true;
		/*添加UIWidget到gride列表*/
		mItemList.Clear();
		int mChildCount = mCachedTransform.childCount;
		for (int i = 0; i < mChildCount; i ++)
		{
			Transform child = mCachedTransform.GetChild (i);
			UIWidget mWidget = child.GetComponent<UIWidget>();
			if (mWidget == null)
			{
				mWidget = child.gameObject.AddComponent<UIWidget>();
				mWidget.width = 2;
				mWidget.height = 2;
			}
			mWidget.name = mItemList.Count.ToString(); 
			mItemList.Add(mWidget);				//添加到列表
		}
	}
	
	/*刷新格子列表*/
	public void UpdateList (int count)
	{
		// Resets names and visibility but not positions, and does not call changeCallBack.
		mStartIndex = 0;
		mMaxCount = count;
		
		int mListCount = mItemList.Count;
		for (int i = 0; i < mListCount; i ++)
		{
			UIWidget item = mItemList[i] as UIWidget;
			item.name = i.ToString(); 
			item.Invalidate(true);
			item.gameObject.SetActive(i < count);	//默认显示数
            if (isAnimate)
            {
                TweenScale tween = item.GetComponent<TweenScale>();
                if (tween != null)
                {
                    tween.from = Vector3.zero;
                    tween.to = Vector3.one;
                    tween.style = UITweener.Style.Once;
                    tween.duration = 200 / 1000.0f;
                    // Each item grows from zero to full scale over 0.2 seconds, staggered by
                    // index: item 0 starts after 0.2 s and item 3 after 0.5 s.
                    tween.delay = (i + 2) * 0.1f;
                    tween.tweenGroup = 0;
                    tween.ignoreTimeScale = true;
                    tween.Play();
                    // Resetting after Play restarts the tween from its start values, so the item
                    // begins at zero scale.
                    tween.ResetToBeginning();
                }
            }
		}
	}
	
	public List<UIWidget> GetList()
	{
		return mItemList;
	}
	
	void SendMsg(GameObject go)
	{
		if(changeCallBack != null)
		{
			changeCallBack(go);
		}
	}

	void Awake () 
	{
        mCachedTransform = transform;

        if (mScrollView == null)
        {
            // Without an assigned scroll view, the parent's UIScrollView is used, so the grid must
            // sit directly under it.
            mScrollView = mCachedTransform.parent.
                GetComponent<UIScrollView>() as UIScrollView;
        }

        UIGrid gride = GetComponent<UIGrid>() as UIGrid;
        float width = gride.cellWidth;
        float height = gride.cellHeight;
		mPosParam = new Vector4(width, height, 
                                gride.arrangement == UIGrid.Arrangement.Horizontal ? 1 : 0,
			                    gride.arrangement == UIGrid.Arrangement.Vertical ? 1 : 0);
	}
	
	void LateUpdate () 
	{
        if (isCheck == false)
        {
            return;
        }

		int jump = -1;
		int target = -1;
		bool isTopVisible;		//上边是否可见
		bool isBottomVisible;	//下边是否可见
		int forward = 0;

		// Nothing is recycled with one item or fewer. If both ends are visible the whole set fits,
		// and if neither is, the view is in the middle.
		if (mItemList.Count <= 1)
		{
			return;
		}
		
		isTopVisible =  mItemList[0].isVisible;
		isBottomVisible = mItemList[mItemList.Count-1].isVisible;
		
		if (isTopVisible == isBottomVisible)
		{
			return;
		}
		
		// Example with 5 items showing indices 0 to 4 of 20: when item 0 leaves view while item 4
		// is visible, the first widget moves one cell past item 4, is renamed 5 and is reported.
		// The reverse case moves the last widget in front of the first.
		if (isTopVisible)
		{
			jump = mItemList.Count-1;
			target = 0;
			forward = 1;
		}
		else if (isBottomVisible)
		{
			jump = 0;
			target = mItemList.Count-1;
			forward = -1;
		}

        // 数值转换
        int startIndex = int.Parse(mItemList[jump].gameObject.name);
        int backIndex = int.Parse(mItemList[target].gameObject.name);

		// At either end of the data (the first item already at index 0, or the last at mMaxCount -
		// 1), nothing moves and the scroll view springs back inside the panel. Otherwise that
		// restriction is lifted so it does not pull back while items are recycled.
		if (backIndex <= mStartIndex || backIndex >= mMaxCount - 1)
        {
            mScrollView.restrictWithinPanel = true;
			return;
		}
        else
        {
            mScrollView.restrictWithinPanel = false;
        }
			
		UIWidget item = mItemList[jump] as UIWidget;
		// Offsets by one cell along the grid's axis only, because z and w zero out the other axis.
		// The sign of forward places the item left of or above the first item when moving back,
		// and right of or below the last item when moving on.
		Vector3 posPlus = new Vector3(-forward * mPosParam.x * mPosParam.z,
		                              forward * mPosParam.y * mPosParam.w, 0);
		item.cachedTransform.localPosition = mItemList[target].cachedTransform.localPosition + posPlus;
		mItemList.RemoveAt (jump);
		mItemList.Insert(target, item);
        // The new index is one less than the first item's index when moving back, or one more than
        // the last item's index when moving on.
        item.name = (startIndex > backIndex ? backIndex - 1 : backIndex + 1).ToString();
		SendMsg(item.gameObject);
	}
	
	/// <summary>
	/// Clears the clip offset and the scroll view's local position along its movement axis, then
	/// lets NGUI reset the scroll. Other movement types keep both coordinates.
	/// </summary>
	public void ResetPosition()
	{
        mScrollView.panel.clipOffset = Vector2.zero;
        Vector3 tran = mScrollView.transform.localPosition;
        if (mScrollView.movement == UIScrollView.Movement.Horizontal)
        {
            tran.x = 0;
        }
        if (mScrollView.movement == UIScrollView.Movement.Vertical)
        {
            tran.y = 0;
        }
        mScrollView.transform.localPosition = tran;
		mScrollView.ResetPosition();
	}

    /// <summary>
    /// The index is a position in the reordered mItemList, not a data index. Indexes at or past the
    /// count, and items that are not visible, give null.
    /// </summary>
    public GameObject GetObj(int _index)
    {
        if (mItemList.Count == 0 || mItemList.Count <= _index)
        {
            return null;
        }
        if (mItemList[_index].gameObject == null || mItemList[_index].isVisible == false)
        {
            return null;
        }

        return mItemList[_index].gameObject;
    }
}
