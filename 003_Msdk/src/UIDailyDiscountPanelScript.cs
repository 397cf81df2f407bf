/*
 * Panel and widgets for the daily discount screen. The panel and each day button load their
 * prefabs asynchronously, so their UI references stay null until BundleShow runs. Day buttons
 * cache any data and selection set before loading and apply them afterwards. show() fills the
 * title and description, rebuilds one button per configured day id and lays out that day's items,
 * all through DailyDiscountSysManager. update() renders the remaining time and sets a closed flag
 * that item widgets query through CheckClose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyDiscountData
{
    public string title;
    public string description;
    public int day;

    /// <summary>
    /// Item config ids for the day, with the normal entry first and the VIP entry second.
    /// </summary>
    public List<int> items;
	
	public DailyDiscountData(){
		items = new List<int>();
	}
}

public class DailyDiscountItemsData
{
    public int id;
    public int maxBuyTimes;
    public int vipLevel;
    public int discount;
    public float oldPrice;
    public GameClient.ERewardType oldMoneyType;
    public float newPrice;
    public GameClient.ERewardType newMoneyType;
    public List<GameClient.PlayerReward> items;
    /// <summary>
    /// Purchases already made for this entry, set by showItems from the normal or VIP count.
    /// </summary>
    public int m_curBuyCount;

    public DailyDiscountItemsData()
    {
        items = new List<GameClient.PlayerReward>();
    }
}

public class UIDailyDiscountPanelScript
{
    public GameObject gameObject;
    UILabel Label_Title;
    UILabel Label_Description;
    UILabel Label_Time;
    UIGrid Grid;
    GameObject Con_Items;
    List<UIDayButtonItemScript> buttons;

    int currentLeftTime;
    bool m_closed;
    /// <summary>
    /// Zero duration used to clamp the countdown once it ends.
    /// </summary>
    TimeSpan m_zeroSpan = new TimeSpan(0, 0, 0, 0);

    public UIDailyDiscountPanelScript()
    {
        init();
    }
    private void init()
    {
        // Loads the prefab asynchronously; gameObject and the labels stay null until BundleShow
        // runs.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("DailyDiscountSys/DailyDiscountPanel", AssetType.AT_Ui, BundleShow);
    }
    
    private void BundleShow(UnityEngine.Object bundle, params object[] _params)
    {
        // Reset here, so a reloaded panel starts as open.
        m_closed = false;
        GameObject gameObj = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(bundle as GameObject, gameObj);

        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Description");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Time");
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(this.gameObject, "Grid");
        Con_Items = TGCommonFunc.GetGameObjectByName(this.gameObject, "Con_Items");
    }

    public void Destroy()
    {
        if (gameObject != null)
        {
            UnityEngine.GameObject.Destroy(this.gameObject);
            gameObject = null;
        }
    }

    public void update(int _leftTime)
    {
        currentLeftTime = _leftTime;
        if(gameObject == null || !gameObject.activeSelf)
        {
            return;
        }

        // Deadline minus the current time. Example: a deadline of 4600 at time 1001 gives 3599
        // seconds, shown as 0天0小时59分钟59秒.
        TimeSpan span = TimeSpan.FromSeconds(currentLeftTime - GameClient.getDateSec());
        // Once the deadline passes, the display holds at zero and m_closed is set for CheckClose.
        if (span <= m_zeroSpan)
        {
            span = m_zeroSpan;
            m_closed = true;
        }

        // Wraps the countdown label and its value in NGUI colour tags.
        string timeText = string.Format("[CAEFFF]活动倒计时[-][5AFF7D]{0}", GetTimeText(span));

        Label_Time.text = timeText;
    }

    private string GetTimeText(TimeSpan span)
    {
        string str = string.Empty;
        str += span.Days.ToString() + "天";
        str += span.Hours.ToString() + "小时";
        str += span.Minutes.ToString() + "分钟";
        str += span.Seconds.ToString() + "秒";
        return str;
    }

    private void buttonClick(GameObject btn)
    {

    }

    //显示主界面
    public void show(int _leftTime, int dayId, int normalCount, int vipCount)
    {
        currentLeftTime = _leftTime;

        // Before the prefab has loaded this only records the time.
        if (gameObject != null)
        {
            gameObject.SetActive(true);
        }

        DailyDiscountData _dayData = DailyDiscountSysManager.getInstance().GetDailyDiscountDataByDay(dayId);
        if (_dayData == null)
        {
            return;
        }


        if (this.Label_Title != null)
        {
            this.Label_Title.text = _dayData.title;
        }
        if (this.Label_Description != null)
        {
            this.Label_Description.text = _dayData.description;
        }

        this.showButtons();
        showItems(_dayData, normalCount, vipCount);
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    private void showButtons()
    {
        // Unity destroys objects at the end of the frame, so indexing up to childCount still
        // visits every old button.
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            UnityEngine.GameObject.Destroy(Grid.transform.GetChild(i).gameObject);
        }
        if (buttons == null)
        {
            buttons = new List<UIDayButtonItemScript>();
        }
        buttons.Clear();

        int count = 0;
        count = DailyDiscountSysManager.getInstance().GetDailyDiscountIdList().Count;
        for (int i = 0; i < count; i++)
        {
            UIDayButtonItemScript _btn = new UIDayButtonItemScript(Grid.gameObject);
            // Each configured id is used as a day number for the lookup.
            DailyDiscountData _data = DailyDiscountSysManager.getInstance().GetDailyDiscountDataByDay(DailyDiscountSysManager.getInstance().GetDailyDiscountIdList()[i]);

            _btn.data = _data;
            Action bind = () => TGCommonFunc.AddBtnMsg(_btn.button.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.SFX_Button);
            // The click handler is bound now if the prefab is already loaded, otherwise once it
            // loads.
            if (_btn.gameObject != null) bind(); else _btn.onLoaded = bind;

            buttons.Add(_btn);
        }

        // Layout is requested for the grid's next update instead of being done immediately.
        Grid.repositionNow = true;
    }

    public void showItems(DailyDiscountData dayData, int nomalCount, int vipCount)
    {
        if (dayData == null)
        {
            return;
        }

        for (int i = 0; i < buttons.Count; i++)
        {
            if (buttons[i] != null && buttons[i].data != null)
            {
                // Only the button for the shown day is marked selected, which also disables it
                // once it is loaded.
                buttons[i].selected = (buttons[i].data.day == dayData.day);
            }
        }

        for (int i = 0; i < Con_Items.transform.childCount; i++)
        {
            UnityEngine.GameObject.Destroy(Con_Items.transform.GetChild(i).gameObject);
        }

        int curBuyCount = 0;

        // Even indices get the normal count and odd indices the VIP count; items sit 380 units
        // apart.
        for (int i = 0; i < dayData.items.Count; i++)
        {
            if (i % 2 == 1)
            {
                curBuyCount = vipCount;
            }
            if (i % 2 == 0)
            {
                curBuyCount = nomalCount;
            }
            DailyDiscountItemsData _itemData = DailyDiscountSysManager.getInstance().GetDailyDiscountItemDataById(dayData.items[i]);

            if (_itemData != null)
            {
                _itemData.m_curBuyCount = curBuyCount;
                UIDiscountItemScript itemUI = new UIDiscountItemScript(this.Con_Items, CheckClose, new Vector3(380 * i, 0, 0));
                itemUI.data = _itemData;
            }
        }
    }

    bool CheckClose()
    {
        return m_closed;
    }
}

/// <summary>
/// 按钮控件
/// </summary>
public class UIDayButtonItemScript
{
    public UnityEngine.GameObject gameObject;
	public UIButton button;
    UILabel Label_Day;
    UISprite Sprite_Light;

    private DailyDiscountData _data;
    /// <summary>
    /// Nullable so that a selection made before loading can be replayed; null means it was never
    /// set.
    /// </summary>
    private bool? _selected;
    public Action onLoaded;
    public DailyDiscountData data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = value;
            if (Label_Day != null) Label_Day.text = _data.day.ToString();
        }
    }

    public bool selected
    {
        get
        {
            // After loading, the highlight sprite decides the value; before loading, the cached
            // value does.
            return Sprite_Light != null ? Sprite_Light.gameObject.activeSelf : _selected == true;
        }
        set
        {
            _selected = value;
            if (Sprite_Light == null) return;
            Sprite_Light.gameObject.SetActive(value);
            // The selected day's button is disabled so it cannot be clicked again.
            button.isEnabled = !value;
        }
    }

    public UIDayButtonItemScript(GameObject parent)
    {
        init(parent);
    }

    private void init(GameObject parent)
    {
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("DailyDiscountSys/DayButtonItem", AssetType.AT_Ui, BundleShow, parent);
    }
    
    private void BundleShow(UnityEngine.Object bundle, params object[] _params)
    {
        // The parent arrives as the first extra parameter passed to the resource loader.
        gameObject = PubMethod.GetInstanceGobyPrefab(bundle as GameObject, (GameObject)_params[0]);
        button = gameObject.GetComponent<UIButton>();
        Label_Day = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_Day");
        Sprite_Light = TGCommonFunc.GetComponentByName<UISprite>(this.gameObject, "Sprite_Light");
        // Replays the data and selection set before the load, then runs the deferred callback.
        if (_data != null) data = _data;
        if (_selected.HasValue) selected = _selected.Value;
        if (onLoaded != null) onLoaded();
    }
}
