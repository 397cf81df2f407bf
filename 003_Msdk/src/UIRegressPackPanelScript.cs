/*
 * Builds and drives the return-reward main screen. The constructor instantiates the panel prefab
 * under the UI camera and wires the fixed buttons. It then groups the client's backflow entries by
 * main type and then by second type, creating one tab per main type. One frame later the first tab
 * is clicked in code. Each tab click shows its goals in the multi-page panel when it has several
 * second types, and in the single-page panel otherwise. update refreshes the countdown, and
 * refresh updates the score, the visible goal panel and every tab's red dot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 回归奖励界面脚本
/// </summary>
public class UIRegressPackPanelScript
{
    public GameObject gameObject;
    public UISpriteLabel Sprite_Day;            // 时刻表的倒数
    UILabel Label_Countdown;                    // 时刻表的倒数时间

    UILabel Label_Score;                        // 返利积分

    UIButton Button_Close;
    UIButton Button_Tips;
    GameObject Button_Target;
    UIButton Button_ScoreExchange;
    UIButton Button_CallFriend;
    UIScrollView ScrollView_MainButton;
    UIGrid Grid_MainButton;

    List<UIRegressPackMainButtonScript> mainButtons;                    //主目录按钮

    GameObject Con_SecondPanel;
    GameObject SinglePagePanel;                             //单个按钮的容器
    GameObject MultiPagePanel;                      //多个按钮的容器

    UIRegressPackItemPanelScript regressPackItemPanel;              //多个按钮的界面

    UIRegressPackItemPanelScript regressPackItemSinglePanel;            //单按钮打开界面

    UIRegressPackPostScript regressPackPostPanel;                   //右侧展示界面

    RegressPackItemsDataMap allregressPack;                 //所有的回归界面奖励按钮
	

	public UIRegressPackPanelScript() 
	{
		init();

	}
	
	void init() 
	{
        GameObject UICamera = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/RegressPackPanel"] as GameObject, UICamera );
        

        Con_SecondPanel = TGCommonFunc.GetGameObjectByName(gameObject, "Con_SecondPanel");
        SinglePagePanel = TGCommonFunc.GetGameObjectByName(gameObject, "SinglePagePanel");
        MultiPagePanel = TGCommonFunc.GetGameObjectByName(gameObject, "MultiPagePanel");

        Sprite_Day = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "Sprite_Day");
        Label_Countdown = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Countdown");
        Label_Score = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Score");

        ScrollView_MainButton = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "ScrollView_MainButton");
        Grid_MainButton = TGCommonFunc.GetComponentByName<UIGrid>(ScrollView_MainButton.gameObject, "Grid");

        Button_Close = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        Button_Tips = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Tips");
        Button_Target = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Target");
        Button_ScoreExchange = TGCommonFunc.GetComponentByName<UIButton>(Button_Target, "Button_Score");
        Button_CallFriend = TGCommonFunc.GetComponentByName<UIButton>(Button_Target, "Button_Friend");


		TGCommonFunc.AddBtnMsg(Button_ScoreExchange.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Normal);
        TGCommonFunc.AddBtnMsg(Button_CallFriend.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Normal);
		TGCommonFunc.AddBtnMsg(Button_Close.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Normal);
        TGCommonFunc.AddBtnMsg(Button_Tips.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Normal);

        Button_CallFriend.gameObject.SetActive(false);


        initMainButtons();

    }

    public void update()
    {
        int day = 0;
        // The countdown comes from the event end time. The day count comes back separately through
        // day and is shown on the day sprite label.
        Label_Countdown.text= PubMethod.GetTimeDesBySecondsWithoutDay(RegressPackSysManager.getInstance().partyOverTime, out day);

        Sprite_Day.LabelText = day.ToString();
        Sprite_Day.Refresh = true;
    }

    void buttonClick(GameObject btn)
    {
        if (btn == Button_Close.gameObject)
        {
            // A system message about the backflow red tip is sent before Exit removes the screen.
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.SystemMessageEvent;
            evt.Para = "RefreshRedTipForBackFlow";
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);

            RegressPackSysManager.getInstance().Exit();
        }
        else if (btn == Button_Tips.gameObject)
        {
            NPCWordInstructionDialog.GetInstance().ShowExplain("backflow", null);
        }
        else if (btn == Button_CallFriend.gameObject)
        {
            BindFriendSys.GetIns().OpenUI();
        }
        else if (btn == Button_ScoreExchange.gameObject)
        {
            BackflowShopSys.GetIns().OpenUI();
        }
        else
        {
            // Any other click is treated as a tab click. The matching tab shows its goals, and
            // every tab's enabled state is set so that only the clicked tab is disabled, which
            // also marks it as selected.
            for (int n = 0;n < mainButtons.Count; n++)
            {
                if (btn == mainButtons[n].gameObject)
                {
                    showRegressPackByMainType(mainButtons[n]);
                }

                mainButtons[n].btnEnabled = (btn != mainButtons[n].gameObject);
            }
        }
    }

    void initMainButtons()
    {
        // The list is reused if it already exists. Clearing it and destroying the grid children
        // rebuilds the tabs from nothing.
        if (mainButtons == null)
        {
            mainButtons = new List<UIRegressPackMainButtonScript>();
        }

        if ( Grid_MainButton!=null )
        {
            for (int n = 0; n < Grid_MainButton.transform.childCount; n++)
            {
                GameObject.Destroy(Grid_MainButton.transform.GetChild(n).gameObject);
            }
        }

        mainButtons.Clear();


        // 获取回归面板的数据列表
        Dictionary<int, Dictionary<int, List<RegressPackItemsData>>> finalSortData 
            = new Dictionary<int, Dictionary<int, List<RegressPackItemsData>>>();

        // The grouping is built only while allregressPack is still null, which is the first call.
        // The map itself is used here only as that marker.
        if ( allregressPack == null)
        {
            allregressPack = new RegressPackItemsDataMap();

            finalSortData.Clear();
            // Keys are looked up in order over every byte value from 1, so a gap in the keys
            // does not hide an entry whose key is above Count.
            for (int n = 1; n <= byte.MaxValue; n++)
            {
                if (!GameClient.game_client_.backflow_datas_.ContainsKey((byte)n))
                {
                    continue;
                }
                var bf = GameClient.game_client_.backflow_datas_[(byte)n];

                RegressPackItemsData backitem = new RegressPackItemsData();
                backitem.startDay = bf.cur_levelDays;
                // Entries whose start day is above the player's logout days are left out, so a
                // start day of 7 with 3 logout days hides that goal.
                if ( GameClient.game_client_.backflow_info.logout_days_ < backitem.startDay )
                {
                    continue;
                }
                backitem.id = bf.guid_;
                backitem.mainType = bf.main_type_;
                backitem.mainTypeTitle = bf.mainTypeTitle;
                backitem.secondType = bf.second_type_;
                backitem.scecondTypeTitle = bf.scecondTypeTitle;
                backitem.description = bf.content;
                backitem.completeValue = bf.complete_value_;
                backitem.targetValue = bf.need_value_;
                backitem.showProgress = bf.showProgress > 0;
                backitem.jumpSys = new List<GameClient.ELimitSystemType>();
                // Each entry gets exactly one jump target, taken from the client entry's single
                // jumpSys value.
                backitem.jumpSys.Add((GameClient.ELimitSystemType)bf.jumpSys);
                backitem.items = bf.rewards_;
                backitem.showType = (ERegressPackItemType)bf.showTyp;
                backitem.isDaily = bf.is_daily_;

                // Grouping has two levels: main type picks the tab and second type picks a page
                // inside it. Each inner dictionary and list is created the first time its key is
                // seen.
                if (!finalSortData.ContainsKey(backitem.mainType))
                {
                    finalSortData[backitem.mainType] = new Dictionary<int, List<RegressPackItemsData>>();
                }

                if (!finalSortData[backitem.mainType].ContainsKey(backitem.secondType))
                {
                    finalSortData[backitem.mainType][backitem.secondType] = new List<RegressPackItemsData>();
                }

                finalSortData[backitem.mainType][backitem.secondType].Add(backitem);
            }

        }

        // One tab is made per main type, in the dictionary's enumeration order. The grid is
        // repositioned after each add.
        foreach(Dictionary<int, List<RegressPackItemsData>> _fenc in finalSortData.Values)
        {
            if( Grid_MainButton == null)
            {
                break;
            }
            GameObject _newGo = PubMethod.GetInstanceGobyPrefab(
                RegressPackSysManager.getInstance().prefabGoDict["RegressionPack/RegressPackMainButton"] as GameObject
                , Grid_MainButton.gameObject);

            UIRegressPackMainButtonScript _script = new UIRegressPackMainButtonScript(_newGo);

            _script.setData(_fenc);

            mainButtons.Add(_script);

            // Tabs share buttonClick with the fixed buttons. They are told apart because tab
            // clicks fall through to its last branch.
            TGCommonFunc.AddBtnMsg(_newGo, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_BigTitle);
            Grid_MainButton.Reposition();


        }

        // The coroutine runs on the core object's runner, because this class is not a component.
        EldaRaCore.GetIntance().StartCoroutine(repositionView());
    }

    IEnumerator repositionView()
    {
        // Waiting one frame lets the new tabs be laid out before the scroll view resets. The first
        // tab is then clicked in code, so a page is showing when the screen opens. The null checks
        // cover the screen being destroyed during that frame.
        yield return 0;

        if ( gameObject != null)
        {
            if ( ScrollView_MainButton != null)
            {
                if ( mainButtons != null && mainButtons.Count > 0)
                {
                    if( mainButtons[0] != null )
                    {
                        ScrollView_MainButton.ResetPosition();
                        buttonClick(mainButtons[0].gameObject);
                    }
                }
            }
        }
        
    }

    void showRegressPackByMainType(UIRegressPackMainButtonScript btn)
    {
        Dictionary<int, List<RegressPackItemsData>> data = btn.getData();
        if ( data == null )
        {
            return;
        }
        // Several second types use the paged panel. One or none uses the single-page panel, which
        // is adjusted once when it is first created.
        if ( data.Count > 1 )
        {
            // Both panels are made lazily and reused. Whichever one is not needed is hidden, so
            // only one shows at a time.
            if ( regressPackItemPanel == null)
            {
                regressPackItemPanel = new UIRegressPackItemPanelScript(MultiPagePanel);
            }
            if ( regressPackItemSinglePanel != null)
            {
                regressPackItemSinglePanel.gameObject.SetActive(false);
            }

            regressPackItemPanel.gameObject.SetActive(true);

            regressPackItemPanel.gameObject.transform.localPosition = Vector3.zero;
            regressPackItemPanel.setData(data);
        }
        else
        {
            if ( regressPackItemSinglePanel == null)
            {
                regressPackItemSinglePanel = new UIRegressPackItemPanelScript(SinglePagePanel);
                regressPackItemSinglePanel.AdjustForSinglePage();
            }

            if (regressPackItemPanel != null)
            {
                regressPackItemPanel.gameObject.SetActive(false);
            }

            regressPackItemSinglePanel.gameObject.SetActive(true);

            regressPackItemSinglePanel.gameObject.transform.transform.localPosition = Vector3.zero;
            regressPackItemSinglePanel.setData(data);
        }

    }

    public void refresh()
    {
        Label_Score.text = GameClient.game_client_.player_.backflow_credit_.ToString();

        // Only the visible goal panel is refreshed, keeping its current page type. The multi-page
        // panel is checked first.
        if (regressPackItemPanel != null && regressPackItemPanel.gameObject.activeSelf)
        {
            regressPackItemPanel.refresh(regressPackItemPanel.getType());
        }
        else if (regressPackItemSinglePanel != null && regressPackItemSinglePanel.gameObject.activeSelf)
        {
            regressPackItemSinglePanel.refresh(regressPackItemSinglePanel.getType());
        }

        // Each tab then rechecks its own red dot against the client data.
        for (int n = 0; n < mainButtons.Count;n++)
        {
            mainButtons[n].refresh();
        }
    }

	public void destroy()
	{
        // Destroying the root removes the tabs and goal panels too, since they are built beneath
        // it.
        GameObject.Destroy(gameObject);
	}
	
}
