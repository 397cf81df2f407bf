/*
 * Hosts the mixed activity panel, built under the UI camera either from a given prefab or by path.
 * show picks a list kind by activity id and fills Grid with rows. For most kinds the row ids are
 * sorted with SortItem, the grid is cleared, and the row prefab is requested from the asset bundle
 * pool. The matching callback then creates one row per id that has config data, plus server data
 * or a high enough VIP level for some kinds, and repositions the grid. Fortune and consume gifts
 * are built at once by their own InitItems. Each row kind has its own list, so RefreshState can
 * refresh one kind and destroy can release rows and bundles.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using Utility;

public class UIActivityMixPanelScript
{
    public GameObject gameObject;

    private UILabel Label_Title;
    private UILabel Label_Description;
    private UILabel Label_Time;
    private UIGrid Grid;
    /// <summary>
    /// One list per row kind, each filled only by its own show path and callback.
    /// </summary>
    private List<UIActivityItemScript> items;
    private List<UIGatherItemScript> gatherItems;
    private List<SportsGiftSysUI> sportsItems;
    private List<BattleTrialsUI> battleItems;
    private List<FortuneGiftSysUI> FortuneGiftList;
    private List<ConsumeGiftSysUI> ConsumeGiftList;
    /// <summary>
    /// Loads the panel prefab by path through init.
    /// </summary>
    public UIActivityMixPanelScript()
    {
        init();
    }
    /// <summary>
    /// Copies an already loaded prefab; a null prefab leaves gameObject and every widget field
    /// null, and update then returns early.
    /// </summary>
    public UIActivityMixPanelScript(UnityEngine.Object obj)
    {
        if (obj == null)
        {
            return;
        }
        GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = UnityEngine.Object.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(gameObject, uiCameraGo);

        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Time");
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
    }
    private void init()
    {
        GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("ActivityMixSys/ActivityMixPanel", uiCameraGo);

        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Time");
        Grid = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Grid");
    }
    /// <summary>
    /// 刷新 倒计时显示
    /// </summary>
    public void update(int _leftTime)
    {
        if (gameObject == null || !gameObject.activeSelf)
        {
            return;
        }

        TimeSpan span = TimeSpan.FromSeconds(_leftTime);

        if(span.Days == 0)
        {
            Label_Time.text = string.Format("倒计时[32ffd1]:{0}:{1}:{2}", span.Hours.ToString("D2"), span.Minutes.ToString("D2"), span.Seconds.ToString("D2"));
        }
        else
        {
            Label_Time.text = string.Format("倒计时[32ffd1]:{0}天{1}:{2}:{3}", span.Days.ToString("D2"), span.Hours.ToString("D2"), span.Minutes.ToString("D2"), span.Seconds.ToString("D2"));
        }       
    }

    /// <summary>
    /// 显示 UIPanel
    /// </summary>
    /// <param name="activityId"></param>
    public void show(int activityId)
    {
        // The panel is activated before the config lookup, so an unknown activity shows the panel
        // with its previous contents.
        gameObject.SetActive(true);

        SActivityIndexItem configData = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType((ActivityType)activityId);
        if (configData != null)
        {
            Label_Title.text = configData.title_;
            Label_Description.text = configData.description_;
            // Every branch asks for list index 0 of the activity's nodes.
            if (activityId == (int)ActivityType.SHANHEBAO_TIMELIMIT_REWARD)
            {
                showGatherItems(configData, 0);
            }
            else if (activityId == (int)ActivityType.TOURNAMENT_MATCH)
            {
                showSportsItems(0);
            }
            else if (activityId == (int)ActivityType.ARENA_MATCH)
            {
                showBattleItems(0);
            }
            else if (activityId == (int)ActivityType.FORTUNEGIFT)
            {
                // The grid is emptied at once, then InitItems fills it and may create or replace
                // the list passed by ref; the ids come from the gift class's own activityId, not
                // from the activityId argument.
                DestroyGridchild();
                FortuneGiftSysUI.InitItems(SortFortunegiftItem(FortuneGiftSysUI.activityId), Grid.gameObject, ref FortuneGiftList);
            }
            else if (activityId == (int)ActivityType.CONSUMEGIFT)
            {
                DestroyGridchild();
                ConsumeGiftSysUI.InitItems(SortConsumegiftItem(ConsumeGiftSysUI.activityId), Grid.gameObject, ref ConsumeGiftList);
            }
            else
            {
                showItems(configData, 0);
            }
        }
    }
    /// <summary>
    /// 隐藏 UIPanel
    /// </summary>
    public void hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 竞技活动
    /// </summary>
    /// <param name="index"></param>
    private void showBattleItems(int index)
    {
       
        // Item ids are turned into guid_ values, and these are what get sorted, passed to the
        // callback and looked up there.
        List<int> SportsIds = GameClient.getCompetitiveActivityItemIds((int)ActivityType.ARENA_MATCH);
        if(SportsIds.Count < 0)
        {
            return;
        }

		List<int> sortedSportsIds = new List<int>();
        for(int i = 0; i < SportsIds.Count; i++)
        {
            sortedSportsIds.Add(GameClient.getCompetitiveActivityItem(SportsIds[i],(int)ActivityType.ARENA_MATCH).guid_);
        }
        sortedSportsIds.Sort(SortItem);

        if (Grid != null)
        {
            // DestroyImmediate removes the child at once, so childCount drops and the loop ends; a
            // deferred Destroy would leave the count unchanged here.
            while (Grid.transform.childCount > 0)
            {
                GameObject obj = Grid.transform.GetChild(0).gameObject;
                obj.SetActive(false);
                UnityEngine.Object.DestroyImmediate(Grid.transform.GetChild(0).gameObject);
            }
        }
        if (battleItems == null)
        {
            battleItems = new List<BattleTrialsUI>();
        }

        // Old row wrappers are destroyed before the list is cleared, so none are left holding
        // destroyed objects.
        for(int i = 0;i< battleItems.Count;i++)
        {
            battleItems[i].Destory();
        }   
        battleItems.Clear();

        // The sorted ids reach ShowBattleItemsCallBack as _params[0].
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("BattleTrialSys/BattleTrial", ShowBattleItemsCallBack, sortedSportsIds);
    }

    /// <summary>
    /// 体育活动
    /// </summary>
    /// <param name="index"></param>
    private void showSportsItems(int index)
    {

        // Same flow as showBattleItems, for tournament rows.
        List<int> SportsIds = GameClient.getCompetitiveActivityItemIds((int)ActivityType.TOURNAMENT_MATCH);
        if (SportsIds.Count < 0)
        {
            return;
        }

        List<int> sortedSportsIds = new List<int>();
        for (int i = 0; i < SportsIds.Count; i++)
        {
            sortedSportsIds.Add(GameClient.getCompetitiveActivityItem(SportsIds[i], (int)ActivityType.TOURNAMENT_MATCH).guid_);
        }

        sortedSportsIds.Sort(SortItem);

        if (Grid != null)
        {
            while (Grid.transform.childCount > 0)
            {
                GameObject obj = Grid.transform.GetChild(0).gameObject;
                obj.SetActive(false);
                UnityEngine.Object.DestroyImmediate(Grid.transform.GetChild(0).gameObject);
            }
        }
        if (sportsItems == null)
        {
            sportsItems = new List<SportsGiftSysUI>();
        }

        for (int i = 0; i < sportsItems.Count; i++)
        {
            sportsItems[i].Destory();
        }
        sportsItems.Clear();

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("SportsGiftSys/SportsItem", ShowSportsItemsCallBack, sortedSportsIds);
    }


    /// <summary>
    /// 生成 活动标签
    /// </summary>
    /// <param name="configData"></param>
    /// <param name="index"></param>
    private void showItems(SActivityIndexItem configData, int index)
    {
        if (configData != null)
        {
            // Only node[index] is shown; with fewer nodes than index + 1, nothing is cleared or
            // loaded.
            List<ActivityNode> node = ActivityMixSysManager.getActivitys(configData.item_indexs_);
            if (node != null && node.Count > index)
            {
                List<int> sortedActivityIds = node[index ].activitys;
                sortedActivityIds.Sort(SortItem);
                if (Grid != null)
                {
                    // This forward loop works because Destroy is deferred, so childCount and child
                    // indices stay fixed until the frame ends.
                    for (int i = 0; i < Grid.transform.childCount; i++)
                    {
                        GameObject obj = Grid.transform.GetChild(i).gameObject;
                        obj.SetActive(false);
                        UnityEngine.Object.Destroy(Grid.transform.GetChild(i).gameObject);
                    }
                }
                if (items == null)
                {
                    items = new List<UIActivityItemScript>();
                }

                // Old row scripts are dropped here; their objects were destroyed by the loop
                // above.
                items.Clear();
                EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("ActivityMixSys/ActivityItem", ShowItemsCallBack, sortedActivityIds);
            }
        }
    }

    private void showGatherItems(SActivityIndexItem configData, int index)
    {
        if (configData != null)
        {
            List<ActivityNode> node = ActivityMixSysManager.getActivitys(configData.item_indexs_);
            if (node != null && node.Count > index)
            {
                List<int> ids = node[index].activitys;
                if (ids != null)
                {
                    ids.Sort(SortItem);
                    if (Grid != null)
                    {
                        for (int i = 0; i < Grid.transform.childCount; i++)
                        {
                            Transform tran = Grid.transform.GetChild(i);
                            if (tran != null)
                            {
                                GameObject obj = tran.gameObject;
                                obj.SetActive(false);
                                UnityEngine.Object.Destroy(obj);
                            }
                        }
                        if (gatherItems == null)
                        {
                            gatherItems = new List<UIGatherItemScript>();
                        }

                        gatherItems.Clear();
                        // The request is made only when Grid exists, which ShowGatherItemsCallBack
                        // relies on when it uses Grid without a check.
                        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("ActivityMixSys/GatherItem", ShowGatherItemsCallBack, ids);
                    }
                }
            }            
        }
    }

    /// <summary>
    /// 竞技活动回调
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="_params"></param> 
    private void ShowBattleItemsCallBack(UnityEngine.Object obj, params object[] _params)
    {
        // A null asset means the load failed, and no rows are created.
        if (obj == null)
        {
            return;
        }

        List<int> SportsIds = _params[0] as List<int>;
        for(int i = 0;i < SportsIds.Count;i++)
        {
            // A row is made only when both its config and its server data exist; other ids are
            // skipped without a gap in the grid.
            SportsItemData configData = CompetitiveActivityRewardItemsDataMap.getDataById(ActivityType.ARENA_MATCH, SportsIds[i]);
            if (configData != null)
            {
                ActivityMixServerData serverData = ActivityMixSysManager.getInstance().GetActivityData(configData.id);                
                if (serverData == null)
                {
                    continue;
                }

                if(null == Grid)
                {
                    continue;
                }

                // Each row is a copy of the loaded bundle asset, made a child of Grid.
                GameObject instanceObj = UnityEngine.Object.Instantiate(obj) as GameObject;
                PubMethod.DefineChildPosition(instanceObj, Grid.gameObject);
                BattleTrialsUI battleItem = new BattleTrialsUI(instanceObj, gameObject);
                battleItem.setData(configData);
                battleItems.Add(battleItem);
            }
        }

        if (Grid != null)
        {
            Grid.Reposition();
        }
    }

    /// <summary>
    /// 体育活动回调
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="_params"></param>
    private void ShowSportsItemsCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        List<int> SportsIds = _params[0] as List<int>;
        for (int i = 0; i < SportsIds.Count; i++)
        {
            SportsItemData configData = CompetitiveActivityRewardItemsDataMap.getDataById(ActivityType.TOURNAMENT_MATCH, SportsIds[i]);
            if (configData != null)
            {
                ActivityMixServerData serverData = ActivityMixSysManager.getInstance().GetActivityData(configData.id);
                if (serverData == null)
                {
                    continue;
                }

                if (null == Grid)
                    continue;

                // This row is made from the prefab path, not from the loaded asset obj, which only
                // gates the work.
                GameObject instanceObj = PubMethod.GetInstanceGObyPath("SportsGiftSys/SportsItem", Grid.gameObject);
                SportsGiftSysUI SportsItem = new SportsGiftSysUI(instanceObj, gameObject);
                SportsItem.setData(configData);
                sportsItems.Add(SportsItem);
            }
        }

        if (Grid != null)
        {
            Grid.Reposition();
        }
    }
    /// <summary>
    /// 显示 奖励的回调函数 
    /// 生成对应 物品
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="_params"></param>
    private void ShowItemsCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        List<int> activityids = _params[0] as List<int>;
        int playerVipLevel = EldaRaCore.GetIntance().player_.player_vip_level_;
        for (int i = 0; i < activityids.Count; i++)
        {
            SActivityItem configData = EldaRaCore.GetIntance().getActivityItemByID(activityids[i]);
            // Rows above the player's VIP level are skipped; with a limit of 3 and a player at VIP
            // 2, the row is not created.
            if (configData != null && configData.vip_level_limit_ <= playerVipLevel)
            {
                if (Grid != null)
                {
                    GameObject itemObj = PubMethod.GetInstanceGObyPath("ActivityMixSys/ActivityItem", Grid.gameObject);

                    UIActivityItemScript item = new UIActivityItemScript(itemObj, gameObject);
                    item.setData(configData);
                    items.Add(item);
                }
            }
        }

        if (Grid != null)
        {
            Grid.Reposition();
        }
    }

    private void ShowGatherItemsCallBack(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        List<int> activityids = _params[0] as List<int>;
        for (int i = 0; i < activityids.Count; i++)
        {
            SGatherItemTable configData = GameClient.getGatherItemTableData(activityids[i]);
            if (configData != null)
            {
                // Rows are created only for ids that have gather table data.
                GameObject itemObj = PubMethod.GetInstanceGObyPath("ActivityMixSys/GatherItem", Grid.gameObject);
                if (itemObj != null)
                {
                    UIGatherItemScript item = new UIGatherItemScript(itemObj, gameObject);
                    item.setData(configData);
                    gatherItems.Add(item);
                }
            }
        }
        Grid.Reposition();
    }

    /// <summary>
    /// 按领取状态和 id 排序
    /// </summary>
    /// <param name="l"></param>
    /// <param name="r"></param> 
    private int SortItem(int l, int r)
    {
        // Status value 1 is remapped to -1 so those entries sort first, other statuses keep their
        // numeric order, and equal statuses fall back to ascending id. With id 5 at status 1 and
        // ids 2 and 7 at status 0, the order is 5, 2, 7.
        int lstatus = (int)ActivityMixSysManager.getInstance().GetActivityStatus(l);
        int rstate = (int)ActivityMixSysManager.getInstance().GetActivityStatus(r);
        if(lstatus != rstate)
        {
            if(lstatus == 1)
            {
                lstatus = -1;
            }

            if(rstate == 1)
            {
                rstate = -1;
            }
            return lstatus.CompareTo(rstate);
        }
        return l.CompareTo(r);
    }

    /// <summary>
    /// 刷新状态
    /// </summary>
    private void refreshState()
    {   
        // Refreshes only the general activity rows kept in items.
        for(int i = 0;i < items.Count;i++)
        {            
            items[i].refreshState();
        }
    }

    /// <summary>
    /// 刷新某项活动状态
    /// </summary>
    public void RefreshState(ActivityType _type)
    {
        // Only tournament, arena and gather rows are refreshed; any other type does nothing.
        switch(_type)
        {
            case ActivityType.TOURNAMENT_MATCH:
                for (int i = 0; i < sportsItems.Count; i++)
                {
                    sportsItems[i].refreshState();
                }
                break;
            case ActivityType.ARENA_MATCH:
                for (int i = 0; i < battleItems.Count; i++)
                {
                    battleItems[i].refreshState();
                }
                break;
            case ActivityType.SHANHEBAO_TIMELIMIT_REWARD:
                for (int i = 0; i < gatherItems.Count; i++)
                {
                    gatherItems[i].refreshState();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    public void destroy()
    {
        // Row wrappers are destroyed before the panel object, then the five cached bundle paths
        // are released.
        if (battleItems != null)
        {
            for (int i = 0; i < battleItems.Count; i++)
            {
                battleItems[i].Destory();
            }
            battleItems.Clear();
            battleItems = null;
        }
        if (sportsItems != null)
        {
            for (int i = 0; i < sportsItems.Count; i++)
            {
                sportsItems[i].Destory();
            }
            sportsItems.Clear();
            sportsItems = null;
        }
        // Gift lists are released only when non-empty; an empty list stays assigned.
        if (FortuneGiftList != null && FortuneGiftList.Count > 0)
        {
            for (int i = 0; i < FortuneGiftList.Count; i++)
            {
                FortuneGiftList[i].DestroyThis();
            }
            FortuneGiftList.Clear();
            FortuneGiftList = null;
        }

        if (ConsumeGiftList != null && ConsumeGiftList.Count > 0)
        {
            for (int i = 0; i < ConsumeGiftList.Count; i++)
            {
                ConsumeGiftList[i].DestroyThis();
            }
            ConsumeGiftList.Clear();
            ConsumeGiftList = null;
        }
        
        GameObject.Destroy(gameObject);
        gameObject = null;
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("ActivityMixSys/ActivityMixPanel");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("BattleTrialSys/BattleTrial");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("SportsGiftSys/SportsItem");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("ActivityMixSys/ActivityItem");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("ActivityMixSys/GatherItem");
    }
    /// <summary>
    /// Empties Grid at once with DestroyImmediate, for callers that rebuild it in the same frame.
    /// </summary>
    public void DestroyGridchild()
    {
        if (Grid != null)
        {
            while (Grid.transform.childCount > 0)
            {
                GameObject obj = Grid.transform.GetChild(0).gameObject;
                obj.SetActive(false);
                UnityEngine.Object.DestroyImmediate(Grid.transform.GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// Collects the gift ids for the given activity type and sorts them with SortItem; when the
    /// data map returns null, the result is an empty list.
    /// </summary>
    private List<int> SortFortunegiftItem(int activityId)
    {
        if (Fortunegift_rewardDataMap.GetCount() < 0)
        {
            return null;
        }

        List<Fortunegift_reward> configData = Fortunegift_rewardDataMap.GetDataListByActivityType(activityId);        
        List<int> GiftIds = new List<int>();
        if (configData != null )
        {
            for (int i = 0; i < configData.Count; i++)
            {
                GiftIds.Add(configData[i].id);
            }
            GiftIds.Sort(SortItem);

        }
        
        return GiftIds;
    }

    /// <summary>
    /// Same as SortFortunegiftItem, for consume gift rewards.
    /// </summary>
    private List<int> SortConsumegiftItem(int activityId)
    {
        if (ConsumeGift_rewardDataMap.GetCount() < 0)
        {
            return null;
        }

        List<ConsumeGift_reward> configData = ConsumeGift_rewardDataMap.GetDataListByActivityType(activityId);
        List<int> GiftIds = new List<int>();
        if (configData != null)
        {
            for (int i = 0; i < configData.Count; i++)
            {
                GiftIds.Add(configData[i].id);
            }
            GiftIds.Sort(SortItem);

        }

        return GiftIds;
    }
}
