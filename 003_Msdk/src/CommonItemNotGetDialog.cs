/*
 * Shows a dialog listing the ways to obtain an item and reacts to clicks on those ways.
 * ItemGetPathDialog instantiates the dialog prefab once in its constructor and wraps it in
 * ItemGetPathDialogUI. Each ShowDialog overload stores one lookup key: an item id, a reward type
 * or a cost type. RefreshDialog turns the first key that is set into GetPathDialogData through
 * PubMethod, and the UI fills a pool of reusable GetPathBoxUI rows from it. Button and row clicks
 * come back through OnUIEvent. A row click then jumps to a scene node, is handed to the owner's
 * callback, or opens a game system.
 */
using ClientServerCommon;
using static GameClient;
using Protocol;
using ProtoTable;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 物品获取途径弹窗
/// </summary>
public class ItemGetPathDialog
{
    /// <summary>
    /// Resource paths loaded in GenerateGo. The first is instantiated under m_parent as the dialog,
    /// and the second is kept as the prefab for every path row.
    /// </summary>
    const string m_dialogName = "PublicDialog/ItemGetFromDialog";
    const string m_pathPrefabName = "PublicDialog/GetItemPathBox";
    /// <summary>
    /// 物品获取途径弹窗
    /// </summary>
    GameObject m_dialogGO;
    /// <summary>
    /// Created only together with m_dialogGO, so both stay null when the resource manager is
    /// unavailable.
    /// </summary>
    ItemGetPathDialogUI m_dialogUI;

    /// <summary>
    /// Item的Sid
    /// </summary>
    ushort m_sId;

    /// <summary>
    /// 需要的数量，给关卡先锋使用
    /// </summary>
    int m_needCount;

    /// <summary>
    /// Dialog事件的回调
    /// </summary>
    Action<EDialogType, DialogEventType, object> m_dialogEventCall;

    /// <summary>
    /// GetPathDialog挂载目录
    /// </summary>
    GameObject m_parent;

    /// <summary>
    /// 奖励类型
    /// </summary>
    ERewardType m_rewardType;

    /// <summary>
    /// 消耗类型
    /// </summary>
    ECostType m_costType;

    /// <summary>
    /// 是否选择定制化通用点击路径事件，为true则使用外部的路径事件，否则使用默认，需Show时指定
    /// </summary>
    bool customOnPathClick=false;

    /// <summary>
    /// 构造函数，只加载物品获取途径弹窗
    /// </summary>
    public ItemGetPathDialog(GameObject parent, Action<EDialogType, DialogEventType, object> dialogEventCall)
    {
        // Zero means no item key, so RefreshDialog falls through to the reward and cost type keys.
        m_sId = 0;
        m_dialogEventCall = dialogEventCall;
        m_parent = parent;
        // The dialog object is built only here. No other shown method recreates it, so after
        // DestroyDialog this instance cannot show again.
        GenerateGo();
    }

    //生成GameObject
    void GenerateGo()
    {
        GameResourceMgr mgr = EldaRaCore.GetIntance().GetResourceMgr();
        if (mgr != null)
        {
            GameObject itemGetPrefab = mgr.GetResourceByPath<GameObject>(m_dialogName);
            m_dialogGO = PubMethod.GetInstanceGobyPrefab(itemGetPrefab, m_parent);
            GameObject boxPrefab = mgr.GetResourceByPath<GameObject>(m_pathPrefabName);
            // OnUIEvent is handed to the UI wrapper, so every button and row click in the prefab
            // comes back through this class.
            m_dialogUI = new ItemGetPathDialogUI(m_dialogGO, boxPrefab, OnUIEvent);
        }
    }

    /// <summary>
    ///  根据m_sId在集齐时的途径
    /// </summary>
    public void ShowDialog(ushort sId, int needCount, bool customOnPathClick)
    {
        // Each ShowDialog overload sets one key and resets the other two to their "none" values
        // (0, ERT_INVALID, CTP_COIN). This keeps RefreshDialog from acting on leftovers from an
        // earlier call.
        m_sId = sId;
        m_rewardType = ERewardType.ERT_INVALID;
        m_costType = ECostType.CTP_COIN;
        m_needCount = 0;
        // A negative count is logged and kept as 0. OnPathClick passes the item id into the jump
        // only while this count is above 0.
        if (needCount >= 0)
        {
            m_needCount = needCount;
        }
        else
        {
            EldaRaCore.LogError("收集物品传入小于0的值");
        }
        ShowDialog();
        // Assigned after the refresh, which does not read it. The value governs the next row click
        // handled in OnPathClick.
        this.customOnPathClick = customOnPathClick;
    }

    /// <summary>
    /// 对应在背包等地方显示的ItemNormal的右键点击显示的弹出框（比如展示可叠加道具的各种途径）
    /// </summary>
    public void ShowDialog(ERewardType rewardType, bool customOnPathClick)
    {
        m_sId = 0;
        m_rewardType = rewardType;
        m_costType = ECostType.CTP_COIN;
        m_needCount = 0;
        ShowDialog();
        this.customOnPathClick = customOnPathClick;
    }

    /// <summary>
    /// 对应在背包等地方显示的ItemNormal的右键点击显示的弹出框（比如展示可叠加道具的各种途径）
    /// </summary>
    public void ShowDialog(ECostType costType,bool customOnPathClick)
    {
        m_sId = 0;
        m_rewardType = ERewardType.ERT_INVALID;
        m_costType = costType;
        m_needCount = 0;
        ShowDialog();
        this.customOnPathClick = customOnPathClick;
    }

    public void ShowDialog()
    {
        // Activated before refreshing because RefreshDialog does nothing unless the object is
        // active in the hierarchy. That also requires every parent to be active.
        m_dialogGO.SetActive(true);
        RefreshDialog();
    }   

    /// <summary>
    ///  刷新窗体
    /// </summary>
    public void RefreshDialog()
    {
        if (m_dialogGO.activeInHierarchy)
        {
            ItemGetPathDialogUI.GetPathDialogData dialogData = null;
            // Keys are tried in a fixed order: item id, then reward type, then cost type. For
            // example, ShowDialog(ECostType x, ...) leaves m_sId at 0 and m_rewardType at
            // ERT_INVALID, so only the third branch can run, and only when x is not CTP_COIN.
            if (m_sId != 0)
            {
                dialogData = PubMethod.GetPathDialogDataBySId(m_sId);
            }
            else if (m_rewardType != ERewardType.ERT_INVALID)
            {
                dialogData = PubMethod.GetPathDialogDataByRewardType(m_rewardType);
            }
            else if(m_costType != ECostType.CTP_COIN)
            {
                dialogData = PubMethod.GetPathDialogDataByCostType(m_costType);
            }
            
            // When no key is set, or PubMethod returns null, the UI keeps whatever it showed last.
            if (dialogData != null)
            {
                m_dialogUI.RefreshData(dialogData);
            }
        }
    }

    /// <summary>
    /// 处理从非DialogMgr界面返回的事件
    /// </summary>
    /// <param name="eventType"></param>
    /// <param name="para"></param>
    public void OnUIEvent(ItemGetPathDialogUI.GetPathDialogEvent eventType, object para)
    {
        if (eventType == ItemGetPathDialogUI.GetPathDialogEvent.Close)
        {
            // Close and center events are forwarded to the owner's callback with no payload. This
            // method does not hide m_dialogGO itself.
            m_dialogEventCall(EDialogType.ItemGetPathDialog, DialogEventType.CloseBtn, null);
            // Clearing the item id stops a later RefreshDialog from rebuilding data for the closed
            // item.
            m_sId = 0;
        }
        else if (eventType == ItemGetPathDialogUI.GetPathDialogEvent.CenterBtn)
        {
            m_dialogEventCall(EDialogType.ItemGetPathDialog, DialogEventType.CenterBtn, null);
            m_sId = 0;
        }
        else if (eventType == ItemGetPathDialogUI.GetPathDialogEvent.PathClick)
        {
            // The payload is the PathBoxData of the clicked row, as sent by
            // ItemGetPathDialogUI.OnPathBoxClick.
            OnPathClick((ItemGetPathDialogUI.PathBoxData)para);
        }
        else if (eventType == ItemGetPathDialogUI.GetPathDialogEvent.HeroInfo)
        {
            // Uses the item id of the current display, which is 0 when the dialog was opened by
            // reward or cost type.
            ShowHeroInfo(m_sId);
        }

    }

    /// <summary>
    /// 显示武将的战斗力界面
    /// 一般是碎片点击生成时才出现
    /// </summary>
    /// <param name="fragID"></param>
    void ShowHeroInfo(ushort fragID)
    {
        GameClient.ItemData item = EldaRaCore.GetIntance().getItemData(fragID);
        // Only card-type items lead anywhere. Their first effect parameter is used as a card id in
        // the player's card bag, and nothing is shown when that card is not in the bag.
        if (item != null && item.sitem_data_.item_type_ == (byte)EItemType.CARD)
        {
            GameCard card = EldaRaCore.GetIntance().card_bag_.getGameCard(item.sitem_data_.item_effect_param1_);
            if (card != null)
            {
                CardShowDialog.GetInstance().Show(card, null, 0, true);
            }
        }
    }


    public void OnPathClick(ItemGetPathDialogUI.PathBoxData pathDialogData)
    {
        // Rows with an ESYST_INVALID limit are scene node paths that jump to a battle node. All
        // other rows point to a game system.
        if (pathDialogData.m_limitSystemType == ELimitSystemType.ESYST_INVALID)
        {
            int locked = GameClient.game_client_.checkNodeField(pathDialogData.SceneId, pathDialogData.NodeId);
            // Results 3 and 5 from checkNodeField both lead to the node-not-open message. The
            // dialog stays open in that case.
            if ((locked == 3 || locked == 5))
            {
                LanguageMap oLanguageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
                PublicDialogSys.GetInstance().ShowFlashDialog(oLanguageMap.Translate("Dialog_NodeNotOpen"));
            }
            else
            {
                //关卡先锋按钮点击才不会有系统
                bool canChange = true;
                //跳转系统关卡先锋不需要检测系统开启
                if (!string.IsNullOrEmpty(pathDialogData.m_nodeType))
                {
                    canChange = PubMethod.CheckSysOpen(ELimitSystemType.ESYST_TASK);
                }

                if (canChange)
                {
                    SSceneData sceneData = GameClient.game_client_.getSceneData(pathDialogData.SceneId);
                    if (sceneData != null)
                    {
                        int itemId = -1;
                        // itemId stays -1 unless a positive need count was given, so the target
                        // scene receives the item id only in that case.
                        if (m_needCount > 0)
                        {
                            itemId = m_sId;
                        }

                        Dictionary<int, SFightFieldData> datas = GameClient.game_client_.getFieldDatasOfScene(sceneData.scene_data_id_);
                        // If the node is missing from the scene's field data, no event is sent,
                        // but the dialog is still hidden below.
                        if (datas.ContainsKey(pathDialogData.NodeId))
                        {
                            // The scene is entered first, then the ChangeSys event carries the
                            // chosen node, item id and count.
                            EldaRaCore.EnterScene(sceneData.sceneName_);
                            PrepareSysPara para = new PrepareSysPara(true, sceneData, datas[pathDialogData.NodeId],
                                                itemId, m_needCount, FieldEnterType.ENTER_FIELD_NONE);

                            //跳转系统后继续返回的菜单
                            PrepareSysPara specialPara = new PrepareSysPara(false);
                            // The exit parameters form a two-level chain of PrepareSysPara(false)
                            // objects hung below the main parameters.
                            specialPara.m_specialExitSysPara = new PrepareSysPara(false);
                            para.m_specialExitSysPara = specialPara;

                            GameEvent evt = new GameEvent();
                            evt.EvtType = EventMainType.ChangeSys;
                            evt.Para = para;
                            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                        }
                    }
                    else
                    {
                        EldaRaCore.LogError("Debug : 找不到关卡数据 sceneId = " + pathDialogData.SceneId);
                    }
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("当前关卡未开启！");
                }

                // Reached for every node that checkNodeField does not block, including when the
                // system check or scene lookup failed. The dialog therefore closes after those
                // messages too.
                HideUI();
            }
        }
        else if (customOnPathClick)
        {
            // With custom handling, the owner receives the row data as a ToggleBtn event and the
            // dialog stays open.
            m_dialogEventCall(EDialogType.ItemGetPathDialog, DialogEventType.ToggleBtn, pathDialogData);
        }
        else
        {
            // A non-empty string from ChangeSysCheckOpen is flashed and keeps the dialog open,
            // while an empty one closes it. The callback passed here is empty.
            string str = PubMethod.ChangeSysCheckOpen(pathDialogData.m_limitSystemType, null, () =>
                {
                });
            if (!string.IsNullOrEmpty(str))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(str);
            }
            else
            {
                HideUI();
            }
        }
    }

    /// <summary>
    /// 只关闭UI
    /// </summary>
    public void HideUI()
    {
        // The null check lets HideUI be called after DestroyDialog without effect.
        if (m_dialogGO != null)
        {
            m_dialogGO.SetActive(false);
        }
    }

    /// <summary>
    /// 销毁m_dialogGO
    /// </summary>
    public void DestroyDialog()
    {
        // DestroyImmediate removes the object at once. The fields are then cleared, so HideUI no
        // longer touches it.
        GameObject.DestroyImmediate(m_dialogGO);
        m_dialogUI = null;
        m_dialogGO = null;
    }
}
/// <summary>
/// 对应ItemGetFromDialog预设物体
/// </summary>
public class ItemGetPathDialogUI
{

    const string m_qualityIconName = "Sprite_ItemQuality";
    const string m_itemIconName = "Sprite_ItemIcon";
    const string m_itemNameLabel = "Label_ItemName";
    const string m_itemCountLabel = "Label_ItemCount";


    const string m_noPathShowName = "Label_NoGetWay";
    const string m_pathListName = "Panel_GetPathList";

    //碎片图标
    const string m_debrisIconName = "Sprite_DebrisIcon";
    const string m_backgroundBtnName = "Sprite_BlackBg";
    const string m_centerBtnName = "Btn_Back";
    const string m_closeBtnName = "Btn_Close";
    const string m_heroInfoBtnName = "Btn_HeroInfo";

    GameObject m_boxPrefab;

    ItemNormalUI m_itemNormalUI;

    UILabel m_noPathShow;
    GameObject m_pathListGO;
    UIScrollView m_scrollView;
    UIGrid m_table;

    /// <summary>
    /// Pooled row views, one per row created so far. Rows are reused across refreshes and only ever
    /// hidden, never removed.
    /// </summary>
    List<GetPathBoxUI> m_pathList;

    /// <summary>
    /// Close，关闭窗体
    /// </summary>
    public enum GetPathDialogEvent
    {
        Close,
        CenterBtn,
        PathClick,
        HeroInfo,
    }

    /// <summary>
    /// Dialog事件的回调
    /// </summary>
    Action<GetPathDialogEvent, object> m_dialogEventCall;

    //配置按钮名字到类型的对应关系
    Dictionary<string, GetPathDialogEvent> m_btnNameTypeDic;
    /// <summary>
    /// The last data passed to RefreshData, exposed through PathDialogData.
    /// </summary>
    GetPathDialogData m_pathDialogData;

    GameObject Btn_HeroInfo;


    /// <summary>
    /// Item获取窗体
    /// </summary>
    /// <param name="dialogGO">ItemGetFromDialod创建得来的GameObject</param>
    /// <param name="boxPrefab">GetBoxItemPrefab创建得来的GameObject</param>
    /// <param name="dialogEventCall">窗体事件回调</param>
    public ItemGetPathDialogUI(GameObject dialogGO, GameObject boxPrefab, Action<GetPathDialogEvent, object> dialogEventCall)
    {

        m_dialogEventCall = dialogEventCall;
        GameObject itemNormalGO = TGCommonFunc.GetGameObjectByName(dialogGO, "HeadInfo");
        m_itemNormalUI = new ItemNormalUI(itemNormalGO);
        m_noPathShow = TGCommonFunc.GetComponentByName<UILabel>(dialogGO, m_noPathShowName);
        m_pathListGO = TGCommonFunc.GetGameObjectByName(dialogGO, m_pathListName);

        m_scrollView = m_pathListGO.GetComponent<UIScrollView>();
        m_table = m_pathListGO.GetComponent<UIGrid>();

        m_pathList = new List<GetPathBoxUI>();
        m_boxPrefab = boxPrefab;

        // Only these three names are wired. OnBtnClick looks up the clicked object by its name, so
        // the prefab's objects must carry exactly these names.
        m_btnNameTypeDic = new Dictionary<string, GetPathDialogEvent>();
        m_btnNameTypeDic.Add(m_backgroundBtnName, GetPathDialogEvent.Close);
        m_btnNameTypeDic.Add(m_closeBtnName, GetPathDialogEvent.Close);
        m_btnNameTypeDic.Add(m_heroInfoBtnName, GetPathDialogEvent.HeroInfo);

        Btn_HeroInfo = TGCommonFunc.GetGameObjectByName(dialogGO, m_heroInfoBtnName);

        foreach (string btnName in m_btnNameTypeDic.Keys)
        {
            GameObject btn = TGCommonFunc.GetGameObjectByName(dialogGO, btnName);
            TGCommonFunc.AddBtnMsg(btn, OnBtnClick);
        }
    }

    // 刷新数据
    public void RefreshData(GetPathDialogData pathDialogData)
    {
        m_pathDialogData = pathDialogData;

        // Without header item data, the header keeps its previous content.
        if (m_pathDialogData.ItemNormalData != null)
        {
            // The bracketed hex codes are NGUI colour tags for the count and the unit text.
            string countStr = string.Format("[e0edf3]{0}",m_pathDialogData.ItemNormalData.ItemCount);
            if (m_pathDialogData.ItemNormalData.RewardType == (int)ERewardType.ERT_GOODS)
            {
                countStr += "[85d8ff] 件";
            }
            m_itemNormalUI.Show(m_pathDialogData.ItemNormalData, countStr);
        }
        m_noPathShow.text = pathDialogData.NoPathShow;
        // Rows are created only when the data has more entries than the pool, and each new row is
        // named by its index and wired once. For example, with a pool of 4, data of 6 creates rows
        // 4 and 5, and later data of 2 fills rows 0–1 while the next loop hides rows 2–3.
        for (int i = 0; i < pathDialogData.boxData.Count; ++i)
        {
            if (i >= m_pathList.Count)
            {
                GameObject pathGO = PubMethod.GetInstanceGobyPrefab(m_boxPrefab, m_pathListGO);
                pathGO.name = i.ToString();
                GetPathBoxUI boxUI = new GetPathBoxUI(pathGO, false);
                m_pathList.Add(boxUI);
                TGCommonFunc.AddBtnMsg(pathGO, OnPathBoxClick);
            }
            m_pathList[i].SetData(pathDialogData.boxData[i]);
        }
        
        for(int i = pathDialogData.boxData.Count; i < m_pathList.Count; ++i)
        {
            m_pathList[i].HideUI();
        }
        // After rows change, the scroll view returns to its start and the grid lays out the active
        // rows again.
        m_scrollView.ResetPosition();
        m_table.repositionNow = true;
        Btn_HeroInfo.SetActive(pathDialogData.ShowHeroInfoBtn);

        
    }

    public GetPathDialogData PathDialogData
    {
        get
        {
            return m_pathDialogData;
        }
    }

    void OnPathBoxClick(GameObject boxGO)
    {
        for (int i = 0; i < m_pathList.Count; ++i)
        {
            // Finds the row whose object was clicked and forwards its current PathBoxData,
            // stopping at the first match.
            if (m_pathList[i].BoxGO == boxGO)
            {
                m_dialogEventCall(GetPathDialogEvent.PathClick, m_pathList[i].PathData);
                break;
            }
        }
    }

    void OnBtnClick(GameObject btnGO)
    {
        // Clicks on objects whose name is not a key are ignored.
        if (m_btnNameTypeDic.ContainsKey(btnGO.name))
        {
            m_dialogEventCall(m_btnNameTypeDic[btnGO.name], null);
        }
    }


    public class GetPathDialogData
    {
        /// <summary>
        /// Both fields start non-null, so data with no path entries simply shows no rows.
        /// </summary>
        public ItemNormalData ItemNormalData = new ItemNormalData();
        public List<PathBoxData> boxData = new List<PathBoxData>();
        public string NoPathShow;
        //此Item是碎片，可以显示英雄加成和英雄拥有英雄加成说明的“？”
        public bool ShowHeroInfoBtn;
    }

    /// <summary>
    /// 对应GetBoxItem预设物体
    /// </summary>
    public class PathBoxData
    {
        public int SceneId;
        public int NodeId;
        public int Difficulty;
        public string SpriteName;
        public int DayliyCountMax;
        public string UpContent;
        public string downContent;
        public bool m_bossNode;
        public string m_openSprite;
        public string OpenBgSprite;
        public string m_nodeType;
        public UIAtlas m_sceneNodeAtlas;
        public ELimitSystemType m_limitSystemType;

        public PathBoxData()
        {
            // Defaults to ESYST_INVALID, so a row counts as a scene node path unless a limit
            // system is set.
            m_limitSystemType = ELimitSystemType.ESYST_INVALID;
        }
    }

    /// <summary>
    /// Box Item 的UI
    /// </summary>
    public class GetPathBoxUI
    {

        const string m_spriteBgName = "Sprite_Bg";
        const string m_pathInfo0Name = "Label_Info0";
        const string m_pathInfo1Name = "Label_Info1";
        const string m_pathInfo2Name = "Label_Info2";
        const string m_bossNodeName = "Sprite_BossNode";
        const string m_bigNodeName = "Sprite_BigNode";
        const string m_sysName = "Sprite_Sys";
        const string m_openName = "Sprite_Open";
        const string m_sceneTypeName = "Label_SceneType";

        //box实体
        GameObject m_pathGO;
        UILabel m_upContent;
        UILabel m_downContent;
        UILabel m_oneLineContent;
        GameObject m_bossNode;
        GameObject m_bigNode;
        UISprite m_sys;
        UISprite m_open;
        UILabel m_sceneType;
        UISprite m_spriteBg;
        GameObject m_nodeHolder;
        GameObject m_sysHolder;
        PathBoxData m_pathData;

        //初始化，设置显示的数据
        public GetPathBoxUI(GameObject pathGO, bool showLine = true)
        {
            m_pathGO = pathGO;
            m_upContent = TGCommonFunc.GetComponentByName<UILabel>(m_pathGO, m_pathInfo0Name);
            m_downContent = TGCommonFunc.GetComponentByName<UILabel>(m_pathGO, m_pathInfo1Name);
            m_oneLineContent = TGCommonFunc.GetComponentByName<UILabel>(m_pathGO, m_pathInfo2Name);
            m_bossNode = TGCommonFunc.GetGameObjectByName(m_pathGO, m_bossNodeName);
            m_bigNode = TGCommonFunc.GetGameObjectByName(m_pathGO, m_bigNodeName);
            m_sys = TGCommonFunc.GetComponentByName<UISprite>(m_pathGO, m_sysName);
            m_open = TGCommonFunc.GetComponentByName<UISprite>(m_pathGO, m_openName);
            m_sceneType = TGCommonFunc.GetComponentByName<UILabel>(m_pathGO, m_sceneTypeName);
            m_spriteBg = TGCommonFunc.GetComponentByName<UISprite>(m_pathGO, m_spriteBgName);
            m_nodeHolder = TGCommonFunc.GetGameObjectByName(m_pathGO, "Node");
            m_sysHolder = TGCommonFunc.GetGameObjectByName(m_pathGO, "Sys");
        }

        public void SetData(PathBoxData boxData)
        {
            // Reactivated on every fill because HideUI may have switched the row off in an earlier
            // refresh.
            m_pathGO.SetActive(true);
            m_pathData = boxData;
            m_downContent.text = m_pathData.downContent;
            m_upContent.text = m_pathData.UpContent;
            // The boss and big node markers are mutually exclusive.
            m_bossNode.SetActive(boxData.m_bossNode);
            m_bigNode.SetActive(!boxData.m_bossNode);
            m_open.spriteName = boxData.m_openSprite;
            m_spriteBg.spriteName = boxData.OpenBgSprite;
            m_sceneType.text = boxData.m_nodeType;
            // Resizes the open sprite to the native size of the newly named sprite.
            m_open.MakePixelPerfect();
            // The node holder and system holder are mutually exclusive, chosen by whether a limit
            // system is set.
            m_nodeHolder.SetActive(m_pathData.m_limitSystemType == ELimitSystemType.ESYST_INVALID);
            m_sysHolder.SetActive(m_pathData.m_limitSystemType != ELimitSystemType.ESYST_INVALID);
            // For system rows, the single-line label repeats UpContent and the icon shows
            // SpriteName. For node rows, these two widgets are not updated.
            if (m_sysHolder.activeSelf)
            {
                m_oneLineContent.text = m_pathData.UpContent;
                m_sys.spriteName = m_pathData.SpriteName;
            }
        }
        public void HideUI()
        {
            m_pathGO.SetActive(false);
        }

        public PathBoxData PathData
        {
            get
            {
                return m_pathData;
            }
        }

        public GameObject BoxGO
        {
            get
            {
                return m_pathGO;
            }
        }
    }
}
