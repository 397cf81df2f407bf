/*
 * Runs the guild building screen as a lazily created singleton. Enter registers for server events
 * and starts asynchronous loads of six UI assets. Once each load callback has arrived, bundleCall
 * builds the UI, selects Chamber and requests active data by command. After that, server replies
 * drive the screen: active data rebuilds the current FamilyBulidMgrData and red points, and
 * level-up replies refresh either a sub-building element or the main building. Upgrades go out as
 * text commands through EldaRaCore.HandleGMCmd, and Destroy releases the assets and clears the
 * singleton so the next GetInstance starts fresh.
 */
using Family.FamilySysChamber;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FamilyBulidMgrSys : IEventHandler, IFamilyBuildMgr
{
    private static FamilyBulidMgrSys m_instance;
    private FamilyBulidMgrSysUI m_ui;
    private FamilyFuncType m_type;
    /// <summary>
    /// Holds the sub-building type of a pending element upgrade; Max means none, and it picks the
    /// reply path in handleFamilyLevUpRsp.
    /// </summary>
    private FamilyFuncType m_elementType;
    private Action m_refreshRed;
    private List<string> paths;
    /// <summary>
    /// Counts load callbacks and also picks which path the next callback is stored under.
    /// </summary>
    private int m_loadCount;
    private Dictionary<string, UnityEngine.Object> m_pathObj;

    /// <summary>
    /// The order of paths matters: OverLoadBundle stores the n-th callback's asset under paths[n].
    /// </summary>
    public FamilyBulidMgrSys()
    {
        this.m_elementType = FamilyFuncType.Max;
        List<string> list = new List<string>();
        list.Add("FamilySys/FamilyBulidMgrSys/FamilyBuildMgrSys");
        list.Add("FamilySys/FamilyBulidMgrSys/Dialog");
        list.Add("FamilySys/FamilyBulidMgrSys/WorkShopPanel");
        list.Add("FamilySys/FamilyBulidMgrSys/BuildUpParticle");
        list.Add("FamilySys/FamilyBulidMgrSys/WelfarePanel");
        list.Add("FamilySys/FamilyBulidMgrSys/WorkShopItem");
        this.paths = list;
    }

    /// <summary>
    /// Changing the selected building rebuilds its data and red points at once.
    /// </summary>
    void IFamilyBuildMgr.FamilyBuildType(FamilyFuncType type)
    {
        this.m_type = type;
        this.SetData();
    }

    /// <summary>
    /// With canLevelUp, a confirm dialog sends the upgrade through SubmitBtnCall. Otherwise a flash
    /// message is chosen: Chamber at guild level 10 or more gets the max-level text, and other
    /// cases get the permission or the condition text by rank. A missing rank row shows nothing.
    /// </summary>
    void IFamilyBuildMgr.BuildLevelUp(bool canLevelUp, int coinCost, int stoneCost)
    {
        if (canLevelUp)
        {
            this.m_ui.ShowDialog(new Action(this.SubmitBtnCall), coinCost, stoneCost);
        }
        else if ((this.m_type == FamilyFuncType.Chamber) && (GameClient.game_client_.family_data_.lev_ >= 10))
        {
            if (this.m_type == FamilyFuncType.Chamber)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("当前大本营已达到最大等级，无法升级");
            }
        }
        else
        {
            int rank_ = GameClient.game_client_.family_player_.rank_;
            FamilySysRankLimitData rankLimitData = TGLocalDataManager.GetLocalDataMap<FamilySysRankLimitDataMap>().GetRankLimitData(rank_);
            if (rankLimitData != null)
            {
                bool rankAllowed = true;
                if (this.m_type == FamilyFuncType.Chamber)
                {
                    rankAllowed = rankLimitData.m_chamberLevUp;
                }
                else if (this.m_type == FamilyFuncType.Warehouse)
                {
                    rankAllowed = rankLimitData.m_warehouseLevUp;
                }
                else if (this.m_type == FamilyFuncType.WorkShop)
                {
                    rankAllowed = rankLimitData.m_workShopLevUp;
                }
                else if (this.m_type == FamilyFuncType.Beastiary)
                {
                    rankAllowed = rankLimitData.m_beastiaryLevUp;
                }
                else if (this.m_type == FamilyFuncType.Shop)
                {
                    rankAllowed = rankLimitData.m_shopLevUp;
                }
                if (!rankAllowed)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("权限不足，无法升级");
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("条件不足，无法升级");
                }
            }
        }
    }

    void IFamilyBuildMgr.Destroy()
    {
        this.Destroy();
    }

    FamilyFuncType IFamilyBuildMgr.GetType()
    {
        return this.m_type;
    }

    /// <summary>
    /// Stores the type so the reply takes the element path, and sends the def type's int;
    /// SubmitBtnCall sends m_type's int instead.
    /// </summary>
    void IFamilyBuildMgr.ElementLevelUp(FamilyFuncType type, GameClient.SFamily_Active.Family_Build_Def defType)
    {
        this.m_elementType = type;
        string cmd = string.Format("familyLevUp {0}", (int) defType);
        EldaRaCore.HandleGMCmd(cmd);
    }

    /// <summary>
    /// A level-up reply carries ret, build and cost as its first three parameters, and an
    /// active-data reply reruns SetData. Every event is reported as handled.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData para = evt.Para as FromServerData;
            if (para.m_cmd == "handleFamilyLevUpRsp")
            {
                this.handleFamilyLevUpRsp((int) para.m_paraList[0], (int) para.m_paraList[1], (int) para.m_paraList[2]);
            }
            if (para.m_cmd == "handleFamilyActiveData")
            {
                this.SetData();
            }
        }
        return true;
    }

    /// <summary>
    /// Only server events reach HandleMessage.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            return true;
        }
        return false;
    }

    public static FamilyBulidMgrSys GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new FamilyBulidMgrSys();
        }
        return m_instance;
    }

    /// <summary>
    /// m_pathObj and m_loadCount are reset on each Enter. Each request passes this instance, which
    /// bundleCall later casts to IFamilyBuildMgr for the UI.
    /// </summary>
    public void Enter(Action refresh)
    {
        this.m_refreshRed = refresh;
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[] { EventMainType.FromServer });
        this.m_pathObj = new Dictionary<string, UnityEngine.Object>();
        this.m_loadCount = 0;
        for (int i = 0; i < this.paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(this.paths[i], AssetType.AT_Ui, new AssetBundleManager.BundleLoadedCallback(this.OverLoadBundle), new object[] { this });
        }
    }

    /// <summary>
    /// Results are keyed by arrival order, not by which path loaded. bundleCall runs when the
    /// dictionary size equals the callback count, e.g. after the sixth of six distinct paths.
    /// </summary>
    private void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        if (!this.m_pathObj.ContainsKey(this.paths[this.m_loadCount]))
        {
            this.m_pathObj.Add(this.paths[this.m_loadCount], bundle);
        }
        this.m_loadCount++;
        if (this.m_pathObj.Count == this.m_loadCount)
        {
            this.bundleCall(this.m_pathObj, _params);
        }
    }

    /// <summary>
    /// Returns unless every path is present. It then builds the UI with this instance and
    /// GetItemDates as the list source. The command asks for active data, and the reply reaches
    /// SetData through HandleMessage.
    /// </summary>
    private void bundleCall(Dictionary<string, UnityEngine.Object> Dic, params object[] _param)
    {
        for (int i = 0; i < this.paths.Count; i++)
        {
            if (!Dic.ContainsKey(this.paths[i]))
            {
                return;
            }
        }
        this.m_ui = new FamilyBulidMgrSysUI(Dic, (IFamilyBuildMgr) _param[0], new Func<FamilyFuncType, List<WorkShopItemData>>(this.GetItemDates));
        this.m_type = FamilyFuncType.Chamber;
        EldaRaCore.HandleGMCmd("familyActiveData");
    }

    /// <summary>
    /// Handler removal and UI teardown happen only when a UI exists, but the assets and the
    /// singleton are always released.
    /// </summary>
    public void Destroy()
    {
        if (this.m_ui != null)
        {
            EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
            this.m_ui.Destroy();
            this.m_ui = null;
        }
        for (int i = 0; i < this.paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(this.paths[i]);
        }
        if (this.m_pathObj != null)
        {
            this.m_pathObj.Clear();
            this.m_pathObj = null;
        }
        this.m_loadCount = 0;
        m_instance = null;
    }

    /// <summary>
    /// Does nothing before bundleCall has created the UI. After that, it rebuilds data for the
    /// selected type and recomputes red points.
    /// </summary>
    public void SetData()
    {
        if (this.m_ui != null)
        {
            FamilyBulidMgrData family = new FamilyBulidMgrData(this.m_type, FamilyGiftType.MaxType, GameClient.SFamily_Active.Family_Build_Def.Max);
            this.m_ui.SetData(family);
            this.SetRedPoint();
        }
    }

    private void SubmitBtnCall()
    {
        // The building type's int value is the argument of the level-up command.
        string cmd = string.Format("familyLevUp {0}", (int) this.m_type);
        EldaRaCore.HandleGMCmd(cmd);
    }

    public void ShowUI(bool active)
    {
        if (this.m_ui != null)
        {
            this.m_ui.SetActive(active);
        }
    }

    /// <summary>
    /// Clears the shared Chamber flag, then sets it when any WorkShop item, Welfare item or the
    /// Chamber upgrade is available. No section clears it again, so one positive result is enough.
    /// Per-item points and per-tab summaries go to the UI when it exists, and the callback from
    /// Enter runs last.
    /// </summary>
    public void SetRedPoint()
    {
        FamilySysChamberUI.m_isUpBulidingPoint = false;
        List<WorkShopItemData> itemDates = this.GetItemDates(FamilyFuncType.WorkShop);
        bool anyRedActive = false;
        if ((itemDates != null) && (itemDates.Count > 0))
        {
            for (int i = 0; i < itemDates.Count; i++)
            {
                if (itemDates[i].m_redActive)
                {
                    anyRedActive = true;
                }
                if (this.m_ui != null)
                {
                    this.m_ui.SetRetPoint(itemDates[i].m_giftType, itemDates[i].m_redActive);
                }
            }
            if (this.m_ui != null)
            {
                this.m_ui.SetRetPoint(FamilyFuncType.WorkShop, anyRedActive);
            }
            if (anyRedActive)
            {
                FamilySysChamberUI.m_isUpBulidingPoint = anyRedActive;
            }
            // anyRedActive is reset so the Welfare section starts fresh.
            anyRedActive = false;
        }
        itemDates = this.GetItemDates(FamilyFuncType.Welfare);
        if ((itemDates != null) && (itemDates.Count > 0))
        {
            for (int j = 0; j < itemDates.Count; j++)
            {
                if (itemDates[j].m_redActive)
                {
                    anyRedActive = true;
                }
                if (this.m_ui != null)
                {
                    this.m_ui.SetRetPoint(itemDates[j].m_giftType, itemDates[j].m_redActive);
                }
            }
        }
        if (this.m_ui != null)
        {
            this.m_ui.SetRetPoint(FamilyFuncType.Welfare, anyRedActive);
        }
        if (anyRedActive)
        {
            FamilySysChamberUI.m_isUpBulidingPoint = anyRedActive;
        }
        // Chamber is always evaluated here, whatever m_type is selected.
        FamilyBulidMgrData family = new FamilyBulidMgrData(FamilyFuncType.Chamber, FamilyGiftType.MaxType, GameClient.SFamily_Active.Family_Build_Def.Max);
        if (family != null)
        {
            if (this.m_ui != null)
            {
                this.m_ui.SetRetPoint(FamilyFuncType.Chamber, family.m_canLevelUp);
            }
            if (family.m_canLevelUp)
            {
                FamilySysChamberUI.m_isUpBulidingPoint = family.m_canLevelUp;
            }
        }
        if (this.m_refreshRed != null)
        {
            this.m_refreshRed();
        }
    }

    /// <summary>
    /// Selects config rows whose m_count equals the tab id: Welfare uses 1, WorkShop 2 and any
    /// other type 0. Each row's m_funcType becomes a WorkShopItemData, in dictionary enumeration
    /// order. It returns an empty list when the map is missing.
    /// </summary>
    public List<WorkShopItemData> GetItemDates(FamilyFuncType type)
    {
        FamilyLevelUpDataMap localDataMap = TGLocalDataManager.GetLocalDataMap<FamilyLevelUpDataMap>();
        if ((localDataMap == null) || (localDataMap.m_dic == null))
        {
            return new List<WorkShopItemData>();
        }
        Dictionary<int, FamilyLevelUpData> levelUpDataDic = localDataMap.m_dic;
        int tabId = 0;
        if (type == FamilyFuncType.Welfare)
        {
            tabId = 1;
        }
        else if (type == FamilyFuncType.WorkShop)
        {
            tabId = 2;
        }
        List<WorkShopItemData> itemList = new List<WorkShopItemData>();
        foreach (KeyValuePair<int, FamilyLevelUpData> pair in levelUpDataDic)
        {
            if (pair.Value.m_count == tabId)
            {
                FamilyFuncType funcType = pair.Value.m_funcType;
                WorkShopItemData item = new WorkShopItemData(funcType);
                itemList.Add(item);
            }
        }
        return itemList;
    }

    /// <summary>
    /// On the element path, the element is rebuilt from live data and pushed to its UI whatever ret
    /// is, and the pending type is cleared. On success, the result shows the level before and after
    /// the upgrade, e.g. a new level of 4 shows 3 to 4.
    /// </summary>
    private void handleFamilyLevUpRsp(int ret, int build, int cost)
    {
        if (this.m_ui != null)
        {
            if (this.m_elementType != FamilyFuncType.Max)
            {
                WorkShopItemData data = new WorkShopItemData(this.m_elementType);
                this.m_ui.m_workShopUI.m_elementUI.SetData(data);
                this.m_elementType = FamilyFuncType.Max;
                // Element replies, like building replies below, treat 0 as success.
                if (ret == 0)
                {
                    this.m_ui.m_workShopUI.SucShowItemUI(data);
                    this.m_ui.ShowResult(data.m_curLev - 1, data.m_curLev);
                }
            }
            else
            {
                // The building path closes the confirm dialog before checking ret, so it also
                // closes on failure.
                this.m_ui.HideDialog();
                if (ret == 0)
                {
                    this.SetData();
                    this.m_ui.ShowResult();
                }
            }
        }
    }
}
