/*
 * Drives the artifact screen: it loads fifteen UI prefabs, builds an ArtifactInfoData snapshot
 * from the player's weapon-quality state, and passes that snapshot to ArtifactSysUI and
 * DowerTreeUI. Enter starts the asynchronous loads, and bundleCall counts the arrivals and calls
 * ShowUI once the last one comes in. User actions come back through the IArtifactSys methods,
 * which send "handleWeaponMsg" command strings through EldaRaCore.HandleGMCmd. The server's
 * "handleSpecialWeaponAttr" replies arrive in HandleMessage, which rebuilds the snapshot and
 * refreshes the views. The static CheckHint and GetMyArtifactLv read the same client state without
 * an instance.
 */
using AwardType_Item = GameClient.ERewardType;
using Network;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameClient;

public class ArtifactSys : IEventHandler, IArtifactSys
{
    private ArtifactSysUI sysUI;
    private DowerTreeUI treeUI;
    private GameObject root;
    /// <summary>  段位资源 </summary>
    private Dictionary<int, string> numToStrDic = new Dictionary<int, string>() {{1,"[5aff7d]一阶神器[-]"},{2,"[5aff7d]二阶神器[-]"},{3,"[17c6ff]三阶神器[-]"},{4,"[17c6ff]四阶神器[-]"},
        {5,"[e052fe]五阶神器[-]"},{6,"[e052fe]六阶神器[-]"},{7,"[ffac4b]七阶神器[-]"},{8,"[ffac4b]八阶神器[-]"},{9,"[ff3a68]九阶神器[-]"},{10,"[ff3a68]十阶神器[-]"}};
    /// <summary>
    /// Level seen by the previous GetInitData call, starting at 0. It persists across Enter calls,
    /// so isAddLv compares against whatever was last displayed.
    /// </summary>
    private int lastLevel = 0;
    /// <summary>
    /// True when the latest GetInitData found a higher level than the one before. It is passed to
    /// sysUI.resetUI after a successful forge.
    /// </summary>
    private bool isAddLv = false;

    /// <summary>
    /// Most recent snapshot from GetInitData. Activate, Forging and DowerReset read its level,
    /// isMax, costs and break items, so they depend on ShowUI having run first.
    /// </summary>
    private ArtifactInfoData artifactData;
    /// <summary>
    /// The num argument of the last Forging call: a positive count or -1. It is kept so the success
    /// reply can pass it to ShowForgeFux.
    /// </summary>
    private int forgeType;

    /// <summary>
    /// Tab currently shown; OnClickToggle ignores a click on the tab that is already selected.
    /// </summary>
    private ArtifaceToggleType selectedTab;
    private IPlayerSysCallback m_callBack;

    /// <summary>
    /// Talent tree last chosen through ShowDowerTree. DowerReset and the quick tab use it as the
    /// tree index.
    /// </summary>
    private DowerTreeEnum treeEnum;

    #region Assets
    private GameObject ArtifactActivateGo;
    private GameObject ArtifactForgeHitGo;
    private GameObject ArtifactLvUpDialogGo;
    private GameObject ArtifactSysGo;
    private GameObject DowerExpItemGo;
    private GameObject QuickPanelGo;
    private GameObject ShiLiGO;
    private GameObject TeXingGo;
    private GameObject YuanSuGo;
    private GameObject ZhenFaGo;
    private GameObject ZhiYeGo;
    private GameObject FXU_QianghuaGo;
    private GameObject FXU_Qianghua01Go;
    private GameObject NormalRenderCameraGo;
    private GameObject FXU_JiesuoGo;
    /// <summary>
    /// Maps tree index 0 to 4 to its prefab and is handed to DowerTreeUI.
    /// </summary>
    private Dictionary<int, GameObject> dowerObjsDic;

    /// <summary>
    /// Load order matters: bundleCall copies entries into the named fields by position, so indices
    /// 0 to 14 must stay in step with the assignments there.
    /// </summary>
    private string[] paths = new string[]{
    "PlayerSys/ArtifactSys/ArtifactActivate",
    "PlayerSys/ArtifactSys/ArtifactForgeHit",
    "PlayerSys/ArtifactSys/ArtifactLvUpDialog",
    "PlayerSys/ArtifactSys/ArtifactSys",
    "PlayerSys/ArtifactSys/DowerExpItem",
    "PlayerSys/ArtifactSys/QuickPanel",
    "PlayerSys/ArtifactSys/ShiLi",
    "PlayerSys/ArtifactSys/TeXing",
    "PlayerSys/ArtifactSys/YuanSu",
    "PlayerSys/ArtifactSys/ZhenFa",
    "PlayerSys/ArtifactSys/ZhiYe",
    "PlayerSys/ArtifactSys/FXU_Qianghua",
    "PlayerSys/ArtifactSys/FXU_Qianghua01",
    "SharePrefab/NormalRenderCamera",
    "PlayerSys/ArtifactSys/FXU_Jiesuo",
};

    /// <summary>
    /// Loaded prefabs keyed by path; recreated on each Enter.
    /// </summary>
    private Dictionary<string, GameObject> artifactDic;
    /// <summary>
    /// Number of load callbacks received so far. Each arriving object is stored under
    /// paths[artifactDicIndex], so the n-th callback is filed under the n-th path whatever asset it
    /// carries.
    /// </summary>
    private int artifactDicIndex;

    /// <summary>
    /// Runs once per finished asset load. A duplicate path key keeps the first object, but the
    /// counter still advances. When the counter reaches paths.Length (15), every field is filled
    /// from the dictionary and the UI is built.
    /// </summary>
    private void bundleCall(UnityEngine.Object obj, params System.Object[] _params)
    {
        if (!artifactDic.ContainsKey(paths[artifactDicIndex]))
            artifactDic.Add(paths[artifactDicIndex], obj as GameObject);
        artifactDicIndex++;
        if (artifactDicIndex == paths.Length) //全部加载完成
        {
            ArtifactActivateGo = artifactDic[paths[0]];
            ArtifactForgeHitGo = artifactDic[paths[1]];
            ArtifactLvUpDialogGo = artifactDic[paths[2]];
            ArtifactSysGo = artifactDic[paths[3]];
            DowerExpItemGo = artifactDic[paths[4]];
            QuickPanelGo = artifactDic[paths[5]];
            ShiLiGO = artifactDic[paths[6]];
            TeXingGo = artifactDic[paths[7]];
            YuanSuGo = artifactDic[paths[8]];
            ZhenFaGo = artifactDic[paths[9]];
            ZhiYeGo = artifactDic[paths[10]];
            FXU_QianghuaGo = artifactDic[paths[11]];
            FXU_Qianghua01Go = artifactDic[paths[12]];
            NormalRenderCameraGo = artifactDic[paths[13]];
            FXU_JiesuoGo = artifactDic[paths[14]];

            ShowUI();
        }
    }
    #endregion

    /// <summary>
    /// Attribute values from the previous GetInitData call, used to work out per-attribute gains
    /// for the animation.
    /// </summary>
    private List<int> lastValues;

    /// <summary>
    /// Registers for server and system-message events at construction, so HandleMessage can receive
    /// replies before Enter is called.
    /// </summary>
    public ArtifactSys(GameObject go, IPlayerSysCallback callback)
    {
        root = go;
        m_callBack = callback;
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.SystemMessageEvent);
    }
    /// <summary>
    /// Resets the load counter and dictionary, then requests every prefab. Nothing is shown until
    /// bundleCall has counted all of them.
    /// </summary>
    public void Enter()
    {
        artifactDicIndex = 0;
        artifactDic = new Dictionary<string, GameObject>();
        for (int i = 0; i < paths.Length; i++)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i], AssetType.AT_Ui, bundleCall);
        }
    }

    /// <summary>
    /// Builds both views from the loaded prefabs and resets the tab, the isAddLv flag and the tree
    /// choice. It shows the snapshot with isOnec true, so the first display plays no gain
    /// animation.
    /// </summary>
    private void ShowUI()
    {
        dowerObjsDic = new Dictionary<int, GameObject>()
        {
            {0,ZhenFaGo},
            {1,ZhiYeGo},
            {2,ShiLiGO },
            {3,YuanSuGo },
            {4,TeXingGo }
        };

        sysUI = new ArtifactSysUI(root, ArtifactSysGo, this, ArtifactForgeHitGo, FXU_QianghuaGo,
            FXU_Qianghua01Go, NormalRenderCameraGo, ArtifactActivateGo, QuickPanelGo, DowerExpItemGo,
            ArtifactLvUpDialogGo);

        treeUI = new DowerTreeUI(sysUI.gameObject, dowerObjsDic, this, FXU_JiesuoGo);

        selectedTab = ArtifaceToggleType.forge;
        isAddLv = false;
        treeEnum = DowerTreeEnum.ZhenFa;

        if(sysUI != null)
            sysUI.Show(GetInitData(true));
    }
    /// <summary>
    /// Rebuilds artifactData from client state. With isOnec false and an attribute count unchanged
    /// from last time, each prop records how much it grew since the previous call.
    /// </summary>
    private ArtifactInfoData GetInitData(bool isOnec)
    {
        artifactData = new ArtifactInfoData();

        int proID = GameClient.game_client_.player_.player_pro_id_;
        // Boss table key is the player's profession id plus 400. For example, profession 3 reads
        // entry 403 for the model name, position and scale.
        int bossID = proID + 400;
        var dataMap = TGLocalDataManager.getInstance().GetDataMap<TGActivityBossInfoMap>();

        if (dataMap != null)
        {
            if (dataMap.m_bossInfoDic.ContainsKey(bossID))
            {
                artifactData.ArtifactName = dataMap.m_bossInfoDic[bossID].m_prefabName;
                artifactData.ArtifactPos = dataMap.m_bossInfoDic[bossID].m_pos;
                artifactData.ArtifactScale = dataMap.m_bossInfoDic[bossID].m_scale;
            }
            else
                EldaRaCore.LogError("主角职业对应神器未找到");
        }

        artifactData.playerPro = proID;

        int fighting = 0;
        byte isMax = 0;
        byte version = 0;
        List<int> lvAttrs = GameClient.game_client_.getWeaponQualityLevelAttr(ref artifactData.level, ref fighting, ref version, ref isMax);
        artifactData.version = version;
        artifactData.isMax = isMax;
        // Set before lastLevel is updated, so it reflects only the change since the previous call.
        isAddLv = lastLevel < artifactData.level;
        lastLevel = artifactData.level;

        GameClient.WeaponQualityItem itemCell = GameClient.game_client_.getWeaponQualityCell(artifactData.level);
        artifactData.fight = fighting;

        var languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        var propIconMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();

        List<ArtifactPropData> list = new List<ArtifactPropData>();
        // Props, costs, break items and quality are filled only when the cell exists and attribute
        // values came back. Otherwise the snapshot carries just the model, profession, level,
        // version and fight.
        if (itemCell != null && lvAttrs != null && lvAttrs.Count > 0)
        {

            for (int i = 0; i < itemCell.getAttrs().Count; i++)
            {
                ArtifactPropData data = new ArtifactPropData();
                if (languageMap != null)
                {
                    data.propName = languageMap.Translate(itemCell.getAttrs()[i].m_attr_name, true);
                }
                if (propIconMap != null)
                {
                    var iconData = propIconMap.GetPropIconData(itemCell.getAttrs()[i].m_attr_name);
                    data.propIcon = iconData != null ? iconData.m_icon : "";
                }
                // lvAttrs is indexed in step with the cell's attribute list.
                data.nowValue = lvAttrs[i];
                data.maxValue = itemCell.getAttrs()[i].m_attr_max;
                // Diff example: lastValues [10,20] and lvAttrs [15,20] give expCount 5 with isPlay
                // true for the first prop, and expCount 0 with isPlay false for the second.
                if (!isOnec && lastValues != null && lastValues.Count == lvAttrs.Count)
                {

                    if (lvAttrs[i] > lastValues[i])
                        data.isPlay = true;
                    else
                        data.isPlay = false;
                    data.expCount = lvAttrs[i] - lastValues[i];
                }
                else
                {
                    data.isPlay = false;
                    data.expCount = 0;
                }
                list.Add(data);
            }

            artifactData.Props = list;

            var moneyCost = itemCell.getMoneyCost();
            var itemCost = itemCell.getItemCost();
            // Balance compared is coin_ for a coin-type cost and money_ for a gold-type cost. Any
            // other type leaves it at 0.
            double hasMoney = 0;
            if (moneyCost != null && moneyCost.reward_type_ == (byte)AwardType_Item.ITEM_REWARD_TEMPLATE_COIN)
                hasMoney = GameClient.game_client_.player_.coin_;
            else if (moneyCost != null && moneyCost.reward_type_ == (byte)AwardType_Item.ITEM_REWARD_TEMPLATE_GOLD)
                hasMoney = GameClient.game_client_.player_.money_;
            if (moneyCost != null)
            {
                artifactData.IsHava1 = hasMoney >= moneyCost.reward_count_;
                artifactData.forgingData1 = PubMethod.GetItemNormalData(moneyCost);
            }
            if (itemCost != null && itemCost.reward_type_ == (byte)AwardType_Item.ITEM_REWARD_TEMPLATE_ITEM)
            {
                artifactData.forgingData2 = PubMethod.GetItemNormalData(itemCost);
                artifactData.haveItemCount = GameClient.game_client_.item_bag_.getItemCount((UInt16)itemCost.reward_id_);
            }
            // Stored as the baseline for the next call's diff.
            lastValues = lvAttrs;
            artifactData.maxType = isMax;

            List<ItemNormalData> _breakItems = new List<ItemNormalData>();
            List<GameClient.PlayerReward> breakItems = itemCell.getSoaringCost();
            // Null entries are skipped, so breakItems can be shorter than the cell's soaring cost
            // list.
            for (int i = 0; i < breakItems.Count; i++)
            {
                if (breakItems[i] != null)
                    _breakItems.Add(PubMethod.GetItemNormalData(breakItems[i]));
            }
            artifactData.breakItems = _breakItems;

            artifactData.Quality = itemCell.m_icon;
        }
        return artifactData;
    }

    #region Interface

    /// <summary>
    /// Switching to forge destroys the tree view; switching to quick shows the tree for treeEnum;
    /// max does nothing. The guide step advances on every click, including a click on the current
    /// tab.
    /// </summary>
    void IArtifactSys.OnClickToggle(ArtifaceToggleType type)
    {
        if (selectedTab != type)
        {
            selectedTab = type;
            switch (type)
            {
                case ArtifaceToggleType.forge:
                    if (sysUI != null)
                        sysUI.SwitchTabs(true);
                    if (treeUI != null)
                        treeUI.Destroy();
                    break;
                case ArtifaceToggleType.quick:
                    if (sysUI != null)
                        sysUI.SwitchTabs(false);
                    if (treeUI != null)
                        treeUI.ShowUI((int)treeEnum);
                    break;
                case ArtifaceToggleType.max:
                    break;
                default:
                    break;
            }
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }
    /// <summary>
    /// Builds ten stage entries from cells 0 to 9, titled by stages 1 to 10. A stage counts as
    /// active when its index is below the level, so level 3 activates the first three. A max state
    /// of 2 activates all of them.
    /// </summary>
    void IArtifactSys.Activate()
    {
        List<ActivateData> list = new List<ActivateData>();
        for (int i = 0; i < 10; i++)
        {
            GameClient.WeaponQualityItem itemCell = GameClient.game_client_.getWeaponQualityCell(i);
            ActivateData data = new ActivateData();
            data.title = GetStageTitleByStage(i + 1);
            data.desc = itemCell.m_desc;
            if (artifactData.isMax == 2)
                data.isActivate = true;
            else
                data.isActivate = i < artifactData.level;
            list.Add(data);
        }
        if (sysUI != null)
            sysUI.ShowActivatePanel(list);
    }
    /// <summary>
    /// A positive num checks coin against num times the first cost and the bag against num times
    /// the second. For example, a cost of 100 with num 5 needs 500. A num of -1 checks every break
    /// item. The command is sent only when the checks pass, yet forgeType is recorded and the guide
    /// advances in every case.
    /// </summary>
    void IArtifactSys.Forging(int num, int treePage = -1)
    {
        //神器强化
        if (num > 0)
        {
            //货币判断
            if (GameClient.game_client_.player_.coin_ >= artifactData.forgingData1.ItemCount * num)
            {
                //银子或者铜钱够
                int count = GameClient.game_client_.item_bag_.getItemCount((UInt16)artifactData.forgingData2.ItemId);
                // When the material check fails, the acquisition-path dialog is shown for the
                // missing item instead of sending the command.
                if (count >= artifactData.forgingData2.ItemCount * num)
                {
                    EldaRaCore.HandleGMCmd("handleWeaponMsg 0 " + num);

                    //强化的时候播放声音
                    PubMethod.PlaySound(AudioType.AT_Artifact_Strengthen);
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowGetPathDialog((UInt16)artifactData.forgingData2.ItemId);
                }
            }
            else
            {
                //资源飘窗
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
            }
        }
        else if (num == -1)
        {
            // Counts the consecutive break items the bag can cover, stopping at the first short
            // one. An empty breakItems list leaves the count at 0, which still satisfies the check
            // below.
            int countit = 0;
            //卓越，先判断所需材料
            for (int i = 0; i < artifactData.breakItems.Count; i++)
            {
                int count = GameClient.game_client_.item_bag_.getItemCount((UInt16)artifactData.breakItems[i].ItemId);
                if (count >= artifactData.breakItems[i].ItemCount)
                {
                    countit++;
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowGetPathDialog((UInt16)artifactData.breakItems[i].ItemId);
                    break;
                }
            }
            if (countit >= artifactData.breakItems.Count)
            {
                EldaRaCore.HandleGMCmd("handleWeaponMsg 1 0");

                //进阶的时候播放声音
                PubMethod.PlaySound(AudioType.AT_Boss_Victory);
            }
        }

        forgeType = num;

        GuideSys.GetInstance().ExcuteNextGuide();
    }
    /// <summary>
    /// Sends the selection state as 1 or 0; the reply of type 3 refreshes the selection display.
    /// </summary>
    void IArtifactSys.isSelectec(bool isSelected)
    {
        int Isselect = isSelected == true ? 1 : 0;
        EldaRaCore.HandleGMCmd("handleWeaponMsg 3 " + Isselect);
    }
    void IArtifactSys.quickPage(bool isRight)
    {
    }
    /// <summary>
    /// Both the quick panel and the dower-level setting receive treeUI.resetUI as their refresh
    /// callback, so treeUI must exist.
    /// </summary>
    void IArtifactSys.OnQuick()
    {
        if (sysUI != null)
            sysUI.ShowQuickPanel(treeUI.resetUI);
    }

    void IArtifactSys.SelectedDower(SelectedDowerData data)
    {
        if (sysUI != null)
            sysUI.SetDowerLevel(data, treeUI.resetUI);
    }

    /// <summary>
    /// A tree counts as open when (index + 1) * 2 is at most the level, or the artifact is at max.
    /// For example, tree 2 needs level 6. The money check runs inside the confirm callback, so it
    /// uses the balance at the moment of confirmation.
    /// </summary>
    void IArtifactSys.DowerReset()
    {
        if ((int)(treeEnum + 1) * 2 <= artifactData.level || artifactData.isMax == 2)
        {
            int treeIdx = 0, resetCount = 0, money = 0, resetPay = 0;
            bool result = GameClient.game_client_.getWeaponTalentResetItems((int)treeEnum, ref treeIdx, ref resetCount, ref money, ref resetPay);
            if (result)
                sysUI.ShowResetPanel((int)treeEnum, money, resetCount, resetPay, () =>
                {
                    if(GameClient.game_client_.player_.money_ >= money)
                        EldaRaCore.HandleGMCmd("handleWeaponMsg 2 " + (int)treeEnum);
                    else
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                });
            else
                PublicDialogSys.GetInstance().ShowFlashDialog("此天赋树还不能重置");//这里不需要飘窗
        }
        else
            PublicDialogSys.GetInstance().ShowFlashDialog("未开启该天赋树");
    }

    /// <summary>
    /// Records the tree so later resets and tab switches target it, then redraws it.
    /// </summary>
    void IArtifactSys.ShowDowerTree(DowerTreeEnum tree)
    {
        treeEnum = tree;
        if (treeUI != null)
            treeUI.ShowUI((int)treeEnum);
    }

    #endregion

    /// <summary>
    /// Maps stages 1 to 10 to their coloured titles; any other stage gives an empty string.
    /// </summary>
    private string GetStageTitleByStage(int stage)
    {
        if (numToStrDic.ContainsKey(stage))
            return numToStrDic[stage];
        return string.Empty;
    }

    /// <summary>
    /// Consumes only server events whose command is "handleSpecialWeaponAttr", reading three
    /// integer parameters: type, result and hit count. Everything else returns false.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if(evt.EvtType == EventMainType.FromServer)
        {
            var serverData = evt.Para as FromServerData;
            if (serverData.m_cmd == "handleSpecialWeaponAttr")
            {
                HandleSpecialWeaponAttrStatus((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2]);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Type selects the operation and result is 0 on success. Results -1 and -2 open the matching
    /// currency-shortage window, and -3 does nothing. After every branch, including unknown types,
    /// the parent callback refreshes its tips.
    /// </summary>
    private void HandleSpecialWeaponAttrStatus(int type, int result, int hitcnt)
    {
        switch (type)
        {
            case 0:
                switch (result)
                {
                    case 0://成功
                        if (sysUI != null)
                        {
                            // Rebuilds the snapshot with diffs enabled so gained attributes
                            // animate. It then plays the effect for the stored forgeType, and the
                            // hit animation runs only when the hit count is above 1.
                            sysUI.resetUI(GetInitData(false), isAddLv);
                            sysUI.ShowForgeFux(forgeType);
                            if (hitcnt > 1)
                                sysUI.ShowHitAni(hitcnt);
                        }
                        break;
                    case -1://银子不够
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                        break;
                    case -2://钻石不够
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                        break;
                    case -3://材料不够
                        break;
                    default:
                        break;
                }
                break;
            case 1:
                switch (result)
                {
                    case 0://成功
                        if (treeUI != null)
                        {
                            // On success the tree view is refreshed, the quick panel is reopened
                            // with its refresh callback and flag set, and the upgrade sound is
                            // played. All of this requires treeUI.
                            treeUI.resetUI(false, true, false);
                            if (sysUI != null)
                                sysUI.ShowQuickPanel(treeUI.resetUI, true);
                            PubMethod.PlaySound(AudioType.AT_Artifact_Gift_Upgrade);
                        }
                        break;
                    case -1://银子不够
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                        break;
                    case -2://钻石不够
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                        break;
                    case -3://材料不够
                        break;
                    default:
                        break;
                }
                break;
            case 2:
                switch (result)
                {
                    case 0://重置成功
                        if (treeUI != null)
                            treeUI.resetUI(true, false, false);
                        break;
                    case -1://银子不够
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                        break;
                    case -2://钻石不够
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                        break;
                    case -3://材料不够
                        break;
                    default:
                        break;
                }
                break;
            case 3:
                if (sysUI != null)
                    sysUI.ShowSelectedType();
                break;
            default:
                break;
        }
        m_callBack.RefreshSubSysTips();
    }

    /// <summary>
    /// Always returns false.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
    public void OnUpdate(double time)
    {
        if (sysUI != null)
            sysUI.OnUpdete(time);
    }
    /// <summary>
    /// Releases the views, the rule dialog and the prefab references, then clears each asset bundle
    /// that was loaded by path.
    /// </summary>
    public void OnDestroy()
    {
        if (sysUI != null)
        {
            sysUI.OnDestroy();
            sysUI = null;
        }
        if (treeUI != null)
        {
            treeUI.OnDestroy();
            treeUI = null;
        }
        if (wordUI != null)
        {
            wordUI.Destroy();
            wordUI = null;
        }

        ArtifactActivateGo = null;
        ArtifactForgeHitGo = null;
        ArtifactLvUpDialogGo = null;
        ArtifactSysGo = null;
        DowerExpItemGo = null;
        QuickPanelGo = null;
        ShiLiGO = null;
        TeXingGo = null;
        YuanSuGo = null;
        ZhenFaGo = null;
        ZhiYeGo = null;
        FXU_QianghuaGo = null;
        FXU_Qianghua01Go = null;
        NormalRenderCameraGo = null;
        FXU_JiesuoGo = null;

        for (int i = 0; i < paths.Length; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(paths[i]);
        }
    }

    /// <summary>
    /// 检查是否有神器进阶或者天赋加点，红点显示
    /// </summary>
    /// <returns></returns>
    public static bool CheckHint()
    {
        if (PubMethod.IsServerCloseSys(GameClient.ELimitSystemType.LS_SPEC_WEAPON) != string.Empty) 
            return false;

        if (!PubMethod.CheckSysOpen(GameClient.ELimitSystemType.LS_SPEC_WEAPON, true)) return false;
        bool Isenough = false;
        int level = 0, fight = 0;
        byte isMax = 0;
        byte version = 0;
        GameClient.game_client_.getWeaponQualityLevelAttr(ref level, ref fight, ref version, ref isMax);
        GameClient.WeaponQualityItem itemCell = GameClient.game_client_.getWeaponQualityCell(level);
        // A max state of 1 uses the breakthrough-material check and leaves its result in Isenough.
        // Any other non-max state returns true at once if coin and items cover one forge.
        if (isMax != 2) //不是神器最大阶
        {
            if (isMax == 1)//等基进状态
            {
                List<GameClient.PlayerReward> breakItems = itemCell.getSoaringCost();
                Isenough = true;
                for (int i = 0; i < breakItems.Count; i++)
                {
                    int count = GameClient.game_client_.item_bag_.getItemCount((UInt16)breakItems[i].reward_id_);
                    if (count < breakItems[i].reward_count_)
                    {
                        Isenough = false;
                        break;
                    }
                }
            }
            else
            {
                int itemCount = GameClient.game_client_.item_bag_.getItemCount((UInt16)itemCell.getItemCost().reward_id_);
                if (GameClient.game_client_.player_.coin_ >= itemCell.getMoneyCost().reward_count_
                    && itemCount >= itemCell.getItemCost().reward_count_)
                    return true;
            }
        }
        // This runs even after the breakthrough check, so it can only turn the result from false
        // to true, never back.
        if (level >= 2) //第三阶位后才可以天赋加点
        {
            //加点材料效验
            List<UInt16> list = new List<UInt16>();

            // Collects the ids of bag items whose effect value is 25; at least one must have a
            // positive count before any tree is scanned.
            foreach (System.Collections.Generic.KeyValuePair<Int32, GameItem> item in GameClient.game_client_.item_bag_.items_)
            {
                GameItem _item = item.Value;
                if (_item != null && _item.item_data_.sitem_data_.item_effect2_ == 25)  //技能书的参数用锁定，真的是坑
                    list.Add((UInt16)_item.item_data_.sitem_data_.item_sid_);
            }
            bool curIsenough = false;
            for (int i = 0; i < list.Count; i++)
            {
                if (GameClient.game_client_.item_bag_.getItemCount(list[i]) > 0)
                {
                    curIsenough = true;
                    break;
                }
            }
            if (curIsenough)
            {
                int page = 0;
                // Both branches compute level / 2 rounded down. For example, level 5 gives 2 and
                // level 4 gives 2, which matches the open-tree rule in DowerReset.
                if (level % 2 == 1) //4阶之后的偶数
                    page = (level - 1) / 2;
                else
                    page = level / 2;
                for (int i = 0; i < page; i++)
                {
                    List<GameClient.SSpeWeaponTalentLevel> talentLevels = GameClient.game_client_.getWeaponTalentLevelAttr(i);
                    // Scans the 5 by 5 grid of each open tree. A talent qualifies while its level
                    // is below 9 and its current exp is below the max exp of the cell's last
                    // attribute entry.
                    for (int j = 0; j < 5; j++)
                    {
                        for (int k = 0; k < 5; k++)
                        {
                            GameClient.WeaponTalentAttr itemcell = GameClient.game_client_.getWeaponTalentCell(i, j, k);
                            for (int l = 0; l < talentLevels.Count; l++)
                            {
                                if (talentLevels[l].m_lineIdx == j && talentLevels[l].m_attrIdx == k && talentLevels[l].m_level < 9 && 
                                    itemcell.m_attr_list[itemcell.m_attr_list.Count - 1].m_attr_maxexp > talentLevels[l].m_curexp)
                                {
                                    Isenough = true;
                                    // Exits only the innermost loop, but the result stays true for
                                    // the rest of the scan.
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }
        return Isenough;
    }
    /// <summary>
    /// Created lazily by ShowRule on first use and destroyed in OnDestroy.
    /// </summary>
    private NPCWordInstructionUI wordUI;
    /// <summary>
    /// Shows the "Artifact" instruction text when the table has it, and an empty text otherwise.
    /// </summary>
    void IArtifactSys.ShowRule()
    {
        NPCWordInstruction map = TGLocalDataManager.getInstance().GetDataMap<NPCWordInstruction>();
        if (wordUI == null)
            wordUI = new NPCWordInstructionUI(HideExplain);

        if (map != null && map.m_npcInstructionDic.ContainsKey("Artifact"))
        {
            wordUI.Show(map.m_npcInstructionDic["Artifact"]);
        }
        else
            wordUI.Show(string.Empty);
    }
    private void HideExplain()
    {
    }

    /// <summary>
    /// 神器主页，神器阶数
    /// </summary>
    /// <returns></returns>
    public static int GetMyArtifactLv()
    {
        int result = -1;
        int pre_level = 0;
        int fighting = 0;
        byte isMax = 0;
        byte version = 0;
        GameClient.game_client_.getWeaponQualityLevelAttr(ref pre_level, ref fighting, ref version, ref isMax);
        if (version == 0 || !PubMethod.CheckSysOpen(GameClient.ELimitSystemType.LS_SPEC_WEAPON, true))
            result = -1;
        else
            result = pre_level;
        return result;
    }
}



#region ArtifactInfoData

/// <summary>
/// Snapshot filled by GetInitData and read by both the UI and the IArtifactSys handlers.
/// </summary>
public class ArtifactInfoData
{
    public int fight;        //神器战力
    public int level;        //神器阶级
    public string Quality;       //品质口
    public int playerPro;
    public String ArtifactName;
    public byte version;         //地精神器，暗精神器，兽族神器，精灵神器、牛鬼神器
    public Vector3 ArtifactPos;
    public Vector3 ArtifactScale;
    public List<ArtifactPropData> Props;
    public ItemNormalData forgingData1;
    public ItemNormalData forgingData2;
    /// <summary>
    /// True when the balance chosen by cost type covers the money cost.
    /// </summary>
    public bool IsHava1;
    public float haveItemCount;
    /// <summary>
    /// Holds the same value as isMax, widened to int.
    /// </summary>
    public int maxType;
    public List<ItemNormalData> breakItems;
    /// <summary>
    /// Treated as 2 for the highest stage and 1 for the breakthrough state, as tested in CheckHint
    /// and Activate.
    /// </summary>
    public byte isMax;   //神器是否已经是最大阶
}
/// <summary>
/// One attribute row; the isPlay and expCount values come from the difference between consecutive
/// GetInitData calls.
/// </summary>
public class ArtifactPropData
{
    public string propIcon;
    public string propName;
    public float nowValue;
    public float maxValue;
    public int valueOp;   //0:等于，1：大于，-1：小于
    public bool isPlay;
    public int expCount;  //本次进阶强化获得的经验。
}

#endregion

/// <summary>
/// One entry of the ten-stage list that Activate builds.
/// </summary>
public class ActivateData
{
    public string title;
    public string desc;
    public bool isActivate;
}
