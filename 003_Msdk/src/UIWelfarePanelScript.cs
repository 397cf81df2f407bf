/*
 * Builds the welfare panel and its left-hand list of activity buttons. The list comes from the
 * activity index: the entries are sorted by SortCompare and then filtered by show flag,
 * system-open state, presence in the manager's sort map, player level and VIP level. show creates
 * the buttons synchronously from a path. BundleShow loads the button prefab from a bundle and
 * builds them in CallBack0. Both paths then select the first button through buttonClick.
 * buttonClick shows that activity's system, marks the selection, and asks the lobby to refresh red
 * tips.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UIWelfarePanelScript {
    const string m_welfareSysPanel = "WelfareSys/WelfareSysPanel";

    public GameObject gameObject;

    public UIButton Button_Back;
    public UIButton Button_CloseBg;

    UIScrollView Scroll_Buttons;

    List<UIWelfareButtonItemScript> buttons;

    /// <summary>
    /// isCallback is set when WelfareCallBack runs, but nothing in this class reads it.
    /// </summary>
    bool isCallback = false;

	public UIWelfarePanelScript() {
        init();
	}

    /// <summary>
    /// Instantiating by path happens right in the constructor, so the panel exists before show or
    /// BundleShow is called.
    /// </summary>
    void init()
    {
        gameObject = PubMethod.GetInstanceGObyPath(m_welfareSysPanel, EldaRaCore.GetIntance().GetUICameraGO());
        Scroll_Buttons = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "Scroll_Buttons");
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick);
    }

    /// <summary>
    /// When obj is null, show still runs, and it works on whatever panel gameObject already exists.
    /// </summary>
    void WelfareCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj != null)
        {
            gameObject = UnityEngine.Object.Instantiate(obj as GameObject) as GameObject;
            gameObject.name = obj.name;
            PubMethod.DefineChildPosition(gameObject, EldaRaCore.GetIntance().GetUICameraGO());
            Scroll_Buttons = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "Scroll_Buttons");
            Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
            TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick);
        }
        isCallback = true;
        show();
    }

    /// <summary>
    /// Handles the back button and every activity button. The selection branch matches the clicked
    /// object against each button, so only one is disabled and the rest are re-enabled.
    /// </summary>
    void buttonClick(GameObject btn)
    {
        // The pref is set on every click, including the automatic first selection, so opening the
        // panel turns off the time-limit discount red point in HaveReward.
        PlayerPrefs.SetInt("timeLimit", 1);
        if (btn == Button_Back.gameObject)
        {
            EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.ELST_TimeLimitDiscount);
            WelfareSysManager.getInstance().hide();
        }
        else
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].gameObject == btn)
                {
                    WelfareSysManager.getInstance().showRightSystem((GameClient.ActivityType)buttons[i].data.activity_type_);
                    buttons[i].btnIsEnabled = false;
                }
                else
                {
                    buttons[i].btnIsEnabled = true;
                }
            }
            // The red-tip refresh is sent only for activity selections, not for the back button.
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.LobbyRefreshRedTip;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }
    }

    public void SetActivityStatus()
    {
        if (WelfareSysManager.getInstance().activitySortMap == null)
        {
            return;
        }

        List<ActivityInfo> list = WelfareSysManager.getInstance().activitySortMap.Values.ToList();
    }

	public void show()
    {
        if (gameObject == null)
        {
            return;
        }
        gameObject.SetActive(true);

        if (Scroll_Buttons == null || Scroll_Buttons.gameObject == null)
        {
            return;
        }

        // Children are destroyed from last to first, so the indices still to visit are not
        // affected by the loop.
        for (int i = Scroll_Buttons.transform.childCount - 1; i >= 0; --i)
        {
            GameObject child = Scroll_Buttons.transform.GetChild(i).gameObject;
            child.SetActive(false);
            NGUITools.Destroy(child);
        }

        if (buttons == null)
        {
            buttons = new List<UIWelfareButtonItemScript>();
        }
        buttons.Clear();

        List<GameClient.SActivityIndexItem> list = new List<GameClient.SActivityIndexItem>();
        int[] list_id = EldaRaCore.GetIntance().getActivityIndexList();
        foreach (int id in list_id)
        {
            list.Add(EldaRaCore.GetIntance().getActivityIndexDataByActivityID(id));
        }

        // Sorting runs before filtering, so the buttons keep the SortCompare order.
        list.Sort(SortCompare);

        for (int i = 0; i < list.Count; i++)
        {
            // An entry is skipped when it is hidden, its system is closed, the sort map is
            // missing, or the sort map has no key for its id. The level and VIP checks come next.
            if (list[i].activity_show_ == 0 || !WelfareSysManager.getInstance().systemOpened((GameClient.ActivityType)list[i].activity_type_) || WelfareSysManager.getInstance().activitySortMap == null || !WelfareSysManager.getInstance().activitySortMap.ContainsKey(list[i].activity_id_))
            {
                continue;
            }

            int playerLv = (int)GameClient.game_client_.player_.player_level_;
            int playerVip = (int)GameClient.game_client_.player_.player_vip_level_;
            if (playerLv < list[i].level_limit_ || playerVip < list[i].vip_limit_)
            {
                continue;
            }

            UIWelfareButtonItemScript item = new UIWelfareButtonItemScript(Scroll_Buttons.gameObject);
            item.data = list[i];
            item.redPointshow = WelfareSysManager.getInstance().systemhaveReward((GameClient.ActivityType)list[i].activity_type_);
            TGCommonFunc.AddBtnMsg(item.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Click_1);
            buttons.Add(item);
        }

        UIGrid grid = Scroll_Buttons.gameObject.GetComponent<UIGrid>();
        grid.Reposition();
        // The handler is assigned after this Reposition, so it resets the scroll view only on
        // later repositions.
        grid.onReposition = Scroll_Buttons.ResetPosition;

        // The first visible button is selected automatically, which also shows its system on the
        // right.
        if (buttons != null && buttons.Count > 0)
        {
            buttonClick(buttons[0].gameObject);
        }
	}

    /// <summary>
    /// Unlike show, this does not check gameObject for null. The button prefab comes from the asset
    /// bundle pool, and the sorted list is passed through to CallBack0.
    /// </summary>
    public void BundleShow()
    {
        gameObject.SetActive(true);

        if (Scroll_Buttons == null || Scroll_Buttons.gameObject == null)
        {
            return;
        }

        // Forward iteration works here because Object.Destroy is deferred to the end of the frame,
        // so childCount does not shrink while the loop runs.
        for (int i = 0; i < Scroll_Buttons.transform.childCount; ++i)
        {
            UnityEngine.Object.Destroy(Scroll_Buttons.transform.GetChild(i).gameObject);
        }

        if (buttons == null)
        {
            buttons = new List<UIWelfareButtonItemScript>();
        }
        buttons.Clear();

        List<GameClient.SActivityIndexItem> list = new List<GameClient.SActivityIndexItem>();
        int[] list_id = EldaRaCore.GetIntance().getActivityIndexList();
        foreach (int id in list_id)
        {
            list.Add(EldaRaCore.GetIntance().getActivityIndexDataByActivityID(id));
        }

        list.Sort(SortCompare);

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(UIWelfareButtonItemScript.m_WelfareButton, CallBack0, list);
    }

    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }
        // The sorted list comes back as the first extra parameter given in BundleShow.
        List<GameClient.SActivityIndexItem> list = _params[0] as List<GameClient.SActivityIndexItem>;
        
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].activity_show_ == 0 || !WelfareSysManager.getInstance().systemOpened((GameClient.ActivityType)list[i].activity_type_) || WelfareSysManager.getInstance().activitySortMap == null || !WelfareSysManager.getInstance().activitySortMap.ContainsKey(list[i].activity_id_))
            {
                continue;
            }
            int playerLv = (int)GameClient.game_client_.player_.player_level_;
            int playerVip = (int)GameClient.game_client_.player_.player_vip_level_;
            if (playerLv < list[i].level_limit_ || playerVip < list[i].vip_limit_)
            {
                continue;
            }

            UIWelfareButtonItemScript item = new UIWelfareButtonItemScript(obj, Scroll_Buttons.gameObject);
            item.data = list[i];
            item.redPointshow = WelfareSysManager.getInstance().systemhaveReward((GameClient.ActivityType)list[i].activity_type_);
            TGCommonFunc.AddBtnMsg(item.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Click_1);
            buttons.Add(item);
        }

        // With fewer than seven children, scrolling is switched off and the grid is simply laid
        // out. Otherwise it stays scrollable.
        if (Scroll_Buttons.gameObject.transform.childCount < 7)
        {
            Scroll_Buttons.enabled = false;
            Scroll_Buttons.gameObject.GetComponent<UIGrid>().Reposition();
            Scroll_Buttons.ResetPosition();
        }
        else
        {
            Scroll_Buttons.gameObject.GetComponent<UIGrid>().Reposition();
            Scroll_Buttons.ResetPosition();
        }

        if (buttons != null && buttons.Count > 0)
        {
            buttonClick(buttons[0].gameObject);
        }
    }

    /// <summary>
    /// Waits one frame before laying out the grid, resetting the scroll view and selecting the
    /// first button.
    /// </summary>
    IEnumerator rePos()
    {
        yield return 0;
        if (Scroll_Buttons != null)
        {
            Scroll_Buttons.gameObject.GetComponent<UIGrid>().Reposition();
            Scroll_Buttons.ResetPosition();
        }

        if (buttons != null && buttons.Count > 0)
        {
            buttonClick(buttons[0].gameObject);
        }
    }

    /// <summary>
    /// Only the red points of the existing buttons are updated. The list is not rebuilt.
    /// </summary>
    public void refreshBtn()
    {
        for (int i = 0; i < buttons.Count; i++)
        {
            UIWelfareButtonItemScript script = buttons[i];
            script.redPointshow = WelfareSysManager.getInstance().systemhaveReward((GameClient.ActivityType)script.data.activity_type_);

        }
    }

	public void hide()
    {
        gameObject.SetActive(false);
	}

    public void destroy()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    /// <summary>
    /// Entries with a sort_type_ of 0 come first. The others sort by descending begin time from
    /// activitySortMap, and ties fall back to ascending sort_type_. Example: begin times 200 and
    /// 100 give -(200.CompareTo(100)) = -1, so 200 sorts first. Ids missing from the map count as
    /// time 0 and sort later.
    /// </summary>
    static int SortCompare(GameClient.SActivityIndexItem dt1, GameClient.SActivityIndexItem dt2)
    {
        int mCompResult1 = 0;
        if (dt1.sort_type_ == 0 && dt2.sort_type_ == 0)
            mCompResult1 = 0;
        else if (dt1.sort_type_ == 0)
            mCompResult1 = -1;
        else if (dt2.sort_type_ == 0)
            mCompResult1 = 1;
        else
        {
            long dt1time = WelfareSysManager.getInstance().activitySortMap != null && WelfareSysManager.getInstance().activitySortMap.ContainsKey(dt1.activity_id_) ? WelfareSysManager.getInstance().activitySortMap[dt1.activity_id_].activity_begin_time : 0;
            long dt2time = WelfareSysManager.getInstance().activitySortMap != null && WelfareSysManager.getInstance().activitySortMap.ContainsKey(dt2.activity_id_) ? WelfareSysManager.getInstance().activitySortMap[dt2.activity_id_].activity_begin_time : 0;
            mCompResult1 = -(dt1time.CompareTo(dt2time));
            if (mCompResult1 == 0)
            {
                mCompResult1 = dt1.sort_type_.CompareTo(dt2.sort_type_);
            }
        }
        return mCompResult1;
    }

    /// <summary>
    /// Each button decides for itself. Only buttons whose activity type equals sysType end up
    /// disabled.
    /// </summary>
    public void showBtnEnabled(GameClient.ActivityType sysType)
    {
        for (int i = 0; i < buttons.Count; ++i)
        {
            buttons[i].showEnabled(sysType);
        }
    }
}
