/*
 * Runs one list panel in two modes: reward preview, where tab i of BtnGrid shows the waves of
 * PreviewData[i], and battle report, where tab i shows the battles of ReportData[i]. The
 * isRewardPreview flag, set by ShowPreviewUI or ShowReportItemUI, decides which fill method a tab
 * click calls, so one of those entry points must run before any tab is clicked. Both fill methods
 * pool rows: existing rows are refilled, more are instantiated under ListGrid when a tab has more
 * entries, surplus rows are hidden, and the UITable is then repositioned. RewardPreviewItemUI and
 * ReportItemUI each wrap one row. OnDestroy destroys the panel root and releases every pooled row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RewardPreviewPanelUI
{
    public GameObject gameObject;

    private UIScrollView viewPanel;

    private UITable itemListTabel;
    private UILabel TitleLabel;

    private GameObject noReportGo;
    private Transform btns;

    private List<RewardPreviewData> PreviewData;

    private List<ReportCityData> ReportData;

    private List<RewardPreviewItemUI> PreviewItemList;
    private List<ReportItemUI> ReportItemList;

    private List<GameObject> btnGoList;

    /// <summary>
    /// True after ShowPreviewUI and false after ShowReportItemUI; every tab click handler reads it
    /// at click time.
    /// </summary>
    bool isRewardPreview;

    #region update

    IBarbarianbreakout m_callBack;

    public RewardPreviewPanelUI(GameObject go, IBarbarianbreakout callBack)
    {
        gameObject = go;
        m_callBack = callBack;
        viewPanel = TGCommonFunc.GetComponentByName<UIScrollView>(gameObject, "List_Scroll View");
        itemListTabel = TGCommonFunc.GetComponentByName<UITable>(gameObject, "ListGrid");
        TitleLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "TitleLabel");
        btns = TGCommonFunc.GetGameObjectByName(gameObject, "BtnGrid").transform;
        noReportGo = TGCommonFunc.GetGameObjectByName(gameObject, "noReportGo");

        PreviewItemList = new List<RewardPreviewItemUI>();
        ReportItemList = new List<ReportItemUI>();
        btnGoList = new List<GameObject>();

        for (int i = 0; i < btns.childCount; i++)
        {
            // Copied into a local so each click delegate captures its own tab index and not the
            // shared loop variable.
            int btnID = i;
            btnGoList.Add(btns.gameObject);

            TGCommonFunc.AddBtnMsg(btns.GetChild(i).gameObject, delegate(GameObject btn)
            {
                if (isRewardPreview)
                {
                    ShowPreviewItemsByBtnID(btnID);
                }
                else
                {
                    ShowReportItemsByBtnID(btnID);
                }
            });

        }

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close"), delegate(GameObject btn)
        {
            OnDestroy();
        });
    }

    public void ShowPreviewUI(List<RewardPreviewData> datas)
    {
        PreviewData = datas;
        isRewardPreview = true;
        TitleLabel.text = "奖励预览";
        // Preview always opens on tab 0 and switches its toggle on. Passing 3 to refreshBtnIcon
        // hides both the win and atking markers on every tab.
        ShowPreviewItemsByBtnID(0);

        //刷新页签图标状态
        for (int i = 0; i < btns.childCount; i++)
        {
            refreshBtnIcon(3, btns.GetChild(i).gameObject);
        }

        btns.GetChild(0).GetComponent<UIToggle>().value = true;
    }

    public void ShowReportItemUI(List<ReportCityData> datas)
    {
        TitleLabel.text = "战 报";
        isRewardPreview = false;
        ReportData = datas;
        bool needShow = false;

        // Each tab whose city has cityInfo 1 or 2 is switched on and filled. Each fill replaces
        // the list, so when several tabs match, the last one in tab order is what stays displayed.
        // The loop indexes datas by tab, so datas needs at least as many entries as BtnGrid has
        // children.
        for (int i = 0; i < btns.childCount; i++)
        {
            if (datas[i].cityInfo == 1 || datas[i].cityInfo == 2)
            {
                btns.GetChild(i).GetComponent<UIToggle>().value = true;
                ShowReportItemsByBtnID(i);
                needShow = true;
            }
            refreshBtnIcon(datas[i].cityInfo, btns.GetChild(i).gameObject);
        }

        // If no city is in state 1 or 2, the last tab is selected and shown.
        if (!needShow)
        {
            btns.GetChild(btns.childCount - 1).GetComponent<UIToggle>().value = true;
            ShowReportItemsByBtnID(btns.childCount - 1);
        }
    }

    /// <summary>
    /// The win marker shows only for cityInfo 0 and the atking marker only for cityInfo 1; any
    /// other value hides both.
    /// </summary>
    private void refreshBtnIcon(int cityInfo, GameObject btnGo)
    {
        GameObject normalSC = TGCommonFunc.GetGameObjectByName(btnGo, "win");
        GameObject notOpen = TGCommonFunc.GetGameObjectByName(btnGo, "atking");


        normalSC.SetActive(cityInfo == 0);
        notOpen.SetActive(cityInfo == 1);

    }

    /// <summary>
    /// 显示当前的预览item
    /// </summary>
    /// <param name="btnID"></param>
    private void ShowPreviewItemsByBtnID(int btnID)
    {
        // The scroll view is reset before refilling, so a newly chosen tab starts from the list's
        // start position.
        viewPanel.ResetPosition();

        // An index past the end of PreviewData only logs an error and leaves the current rows
        // unchanged.
        if (PreviewData.Count > btnID)
        {
            // When there are enough pooled rows, the first items.Count rows are refilled in place.
            if (PreviewItemList.Count >= PreviewData[btnID].items.Count)
            {
                for (int i = 0; i < PreviewData[btnID].items.Count; i++)
                {
                    if (PreviewData[btnID] != null && PreviewData[btnID].items.Count > 0 && PreviewData[btnID].items[i] != null)
                    {
                        PreviewItemList[i].Show(PreviewData[btnID].items[i]);
                    }
                }
            }
            else
            {
                // When there are too few rows, the existing rows are refilled first, then one
                // PreviewItem prefab is instantiated under ListGrid for each missing item.
                // Example: with 2 pooled rows and 5 items, rows 0 and 1 are refilled and new rows
                // are created for items 2, 3 and 4.
                for (int i = 0; i < PreviewItemList.Count; i++)
                {
                    if (PreviewData[btnID] != null && PreviewData[btnID].items.Count > 0 && PreviewData[btnID].items[i] != null)
                    {
                        PreviewItemList[i].Show(PreviewData[btnID].items[i]);
                    }
                }

                if (PreviewItemList.Count < PreviewData[btnID].items.Count)
                {
                    for (int i = PreviewItemList.Count; i < PreviewData[btnID].items.Count; i++)
                    {
                        GameObject prefab;

                        prefab = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/PreviewItem", itemListTabel.gameObject);

                        // If instantiation returns null, that item gets no row and the pool stays
                        // shorter than items.Count.
                        if (prefab != null)
                        {
                            prefab.name = i.ToString();

                            RewardPreviewItemUI itemUI = new RewardPreviewItemUI(prefab);
                            itemUI.Show(PreviewData[btnID].items[i]);
                            PreviewItemList.Add(itemUI);
                        }
                    }
                }
            }

            // Rows beyond this tab's item count stay in the pool but hidden, so switching back to
            // a longer tab reuses them.
            for (int i = PreviewData[btnID].items.Count; i < PreviewItemList.Count; i++)
            {
                PreviewItemList[i].HideUI();
            }

            itemListTabel.Reposition();
        }
        else
        {
            EldaRaCore.LogError("超出下标");
        }
    }

    /// <summary>
    /// 显示当前战报数据
    /// </summary>
    /// <param name="btnID"></param>
    private void ShowReportItemsByBtnID(int btnID)
    {
        viewPanel.ResetPosition();

        if (ReportData.Count > btnID)
        {
            // An empty battle list shows noReportGo and hides every row instead of filling; no
            // Reposition is done in that case.
            if (ReportData[btnID].datas.Count > 0)
            {
                noReportGo.SetActive(false);

                if (ReportItemList.Count >= ReportData[btnID].datas.Count)
                {
                    // Rows are filled newest first: slot i shows datas[count - 1 - i]. Example:
                    // with 3 battles, slot 0 shows datas[2], slot 1 shows datas[1] and slot 2
                    // shows datas[0].
                    for (int i = 0; i < ReportData[btnID].datas.Count; i++)
                    {
                        int j = ReportData[btnID].datas.Count - 1 -  i;
                        if (ReportData[btnID] != null && ReportData[btnID].datas.Count > 0 && ReportData[btnID].datas[j] != null)
                        {
                            ReportItemList[i].Show(ReportData[btnID].datas[j]);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < ReportItemList.Count; i++)
                    {
                        int j = ReportData[btnID].datas.Count - 1 -i;
                        if (ReportData[btnID] != null && ReportData[btnID].datas.Count > 0 && ReportData[btnID].datas[j] != null)
                        {
                            ReportItemList[i].Show(ReportData[btnID].datas[j]);
                        }
                    }

                    // New rows continue the reversed order and are named by their data index j,
                    // not by slot. The name is set before ReportItemUI is built because that
                    // constructor looks up its collider by the object's own name.
                    for (int i = ReportItemList.Count; i < ReportData[btnID].datas.Count; i++)
                    {
                        int j = ReportData[btnID].datas.Count - 1 - i;

                        if (ReportData[btnID].datas[j] != null)
                        {
                            GameObject prefab;

                            prefab = PubMethod.GetInstanceGObyPath("BarbarianbreakoutSys/ReportItem", itemListTabel.gameObject);

                            if (prefab != null)
                            {
                                prefab.name = j.ToString();

                                ReportItemUI itemUI = new ReportItemUI(prefab);
                                itemUI.Show(ReportData[btnID].datas[j]);
                                ReportItemList.Add(itemUI);
                            }
                        }
                    }
                }

                for (int i = ReportData[btnID].datas.Count; i < ReportItemList.Count; i++)
                {
                    ReportItemList[i].HideUI();
                }

                itemListTabel.Reposition();
            }
            else
            {
                noReportGo.SetActive(true);
                for (int i = 0; i < ReportItemList.Count; i++)
                {
                    ReportItemList[i].HideUI();
                }
            }
        }
        else
        {
            EldaRaCore.LogError("超出下标");
        }
    }


    /// <summary>
    /// The row wrappers' OnDestroy methods do not destroy their GameObjects; they only release
    /// references and call Destory on each reward item wrapper.
    /// </summary>
    public void OnDestroy()
    {

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }

        viewPanel = null;
        itemListTabel = null;
        TitleLabel = null;
        PreviewData = null;
        ReportData = null;
        btns = null;

        if (PreviewItemList != null)
        {
            for (int i = 0; i < PreviewItemList.Count; i++)
            {
                PreviewItemList[i].OnDestroy();
            }
            PreviewItemList.Clear();
            PreviewItemList = null;
        }

        if (ReportItemList != null)
        {
            for (int i = 0; i < ReportItemList.Count; i++)
            {
                ReportItemList[i].OnDestroy();
            }
            ReportItemList.Clear();
            ReportItemList = null;
        }
    }
    #endregion

    /// <summary>
    /// 预览Item的UI管理
    /// </summary>
    public class RewardPreviewItemUI
    {
        GameObject itemGo;
        UILabel titleLabel;
        UIGrid rewardList;
        List<ItemNormalUI> itemGoList;

        public RewardPreviewItemUI(GameObject go)
        {
            itemGo = go;
            titleLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "TitleLabel");
            rewardList = TGCommonFunc.GetComponentByName<UIGrid>(itemGo, "Grid");

            itemGoList = new List<ItemNormalUI>();

            for (int i = 0; i < rewardList.transform.childCount; i++)
            {
                TGCommonFunc.AddBtnMsg(rewardList.transform.GetChild(i).gameObject, BtnDown, UIButtonMsg.Trigger.OnPress);
                TGCommonFunc.AddBtnMsg(rewardList.transform.GetChild(i).gameObject, BtnUp,UIButtonMsg.Trigger.OnRelease);
            }
        }

        private void BtnDown(GameObject btn)
        {
            for (int i = 0; i < itemGoList.Count; i++)
            {
                if (itemGoList[i].BoxGO == btn)
                {
                    CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), itemGoList[i].DialogData, btn.transform.position, Vector3.zero, true,string.Empty,0);
                }
            }
        }

        private void BtnUp(GameObject btn)
        {
            CommonTipsManager.getInstance().hideTips();
        }

        /// <summary>
        /// The title embeds data.index. Reward slots are all hidden, then one per reward is turned
        /// on in order, so rewards must not outnumber the Grid's children. Each filled slot gets a
        /// new ItemNormalUI appended to itemGoList, which BtnDown searches by BoxGO.
        /// </summary>
        public void Show(RewardPreviewItemData data)
        {
            itemGo.SetActive(true);
            titleLabel.text = "第" + data.index + "波";

            

            for (int i = 0; i < rewardList.transform.childCount; i++)
            {
                rewardList.transform.GetChild(i).gameObject.SetActive(false);
            }

            for (int i = 0; i < data.rewards.Count; i++)
            {
                rewardList.transform.GetChild(i).gameObject.SetActive(true);
                GameObject go = rewardList.transform.GetChild(i).gameObject;

                go.name = i.ToString();
                ItemNormalUI itemUi = new ItemNormalUI(go);
                ItemNormalData itemData = PubMethod.GetItemNormalData(data.rewards[i], false, "Plan1");
                itemUi.Show(itemData, string.Empty);
                itemUi.nameShow = false;
                itemGoList.Add(itemUi);
            }
        }


        public void HideUI()
        {
            itemGo.SetActive(false);
        }

        #region udpdate

        /// <summary>
        /// itemGo is only forgotten here, not destroyed.
        /// </summary>
        public void OnDestroy()
        {
            if (itemGo != null)
            {
                itemGo = null;
            }
            titleLabel = null;
            rewardList = null;

            if (itemGoList != null)
            {
                for (int i = 0; i < itemGoList.Count; i++)
                {
                    itemGoList[i].Destory();
                }

                itemGoList.Clear();
                itemGoList = null;
            }
        }
        #endregion
    }


    /// <summary>
    /// 战报Item的UI管理
    /// </summary>
    public class ReportItemUI
    {
        GameObject itemGo;
        UILabel titleLabel;

        GameObject myHeroGo;
        GameObject thereheroGo;
        UISprite ruleSpriteMe;
        UISprite ruleSpriteThere;
        UILabel ruleLabel;
        GameObject rewardGo;
        UIGrid rewardList;
        UISprite bg1;
        UISprite bg2;
        BoxCollider2D itemCollider;

        /// <summary>
        /// Entries 0 and 1 are collider centres and entries 2 and 3 are sizes. Without rewards, the
        /// collider is centred at (0,0) with size 888x155; with rewards, it is centred at (0,-64)
        /// with size 888x282, matching the taller backgrounds set in ShowWinItemReward.
        /// </summary>
        List<Vector2> colliderCenterAndSizi = new List<Vector2>(){new Vector2(0,0),new Vector2(0,-64),new Vector2(888,155),new Vector2(888,282)};
        List<ItemNormalUI> itemGoList;
        /// <summary>
        /// Set by Show and read by the replay button handler, so Show must run before the button is
        /// pressed.
        /// </summary>
        ReportItemData data;

        public ReportItemUI(GameObject go)
        {
            itemGo = go;
            titleLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "TitleLabel");

            ruleSpriteMe = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "RuleSpriteMe");
            ruleSpriteThere = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "RuleSpriteThere");

            ruleLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "RuleLabel");

            myHeroGo = TGCommonFunc.GetGameObjectByName(itemGo, "MyHeroInfo");
            thereheroGo = TGCommonFunc.GetGameObjectByName(itemGo, "ThereHeroInfo");
            bg1 = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "BG");
            bg2 = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "di");

            rewardGo = TGCommonFunc.GetGameObjectByName(itemGo, "RewardGO");
            rewardList = TGCommonFunc.GetComponentByName<UIGrid>(itemGo, "Grid");
            // The collider is looked up by the row's own name, so the caller must rename the row
            // before constructing this wrapper.
            itemCollider = TGCommonFunc.GetComponentByName<BoxCollider2D>(itemGo, itemGo.name);

            itemGoList = new List<ItemNormalUI>();

            for (int i = 0; i < rewardList.transform.childCount; i++)
            {
                TGCommonFunc.AddBtnMsg(rewardList.transform.GetChild(i).gameObject, BtnDown, UIButtonMsg.Trigger.OnPress);
                TGCommonFunc.AddBtnMsg(rewardList.transform.GetChild(i).gameObject, BtnUp, UIButtonMsg.Trigger.OnRelease);
            }

            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(itemGo, "Btn_Replaye"), delegate(GameObject btn)
            {
                // A non-empty Replaye sends a requestBattleReplay command, with argument 2 and the
                // replay id, through HandleGMCmd and sets BarbarianbreakoutSys.isSouthReplay; an
                // empty one only shows a flash message.
                if (data.Replaye != string.Empty)
                {
                    EldaRaCore.HandleGMCmd("requestBattleReplay " + "2" + " " + data.Replaye);
                    BarbarianbreakoutSys.isSouthReplay = true; 
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("此关卡为秘计跳过，没有回放");
                }
            });
        }

        private void BtnDown(GameObject btn)
        {
            for (int i = 0; i < itemGoList.Count; i++)
            {
                if(itemGoList[i].BoxGO == btn)
                {
                    CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), itemGoList[i].DialogData, btn.transform.position, Vector3.zero, true,string.Empty,0);
                }
            }
        }

        private void BtnUp(GameObject btn)
        {
            CommonTipsManager.getInstance().hideTips();
        }

        public void Show(ReportItemData data)
        {
            this.data = data;
            itemGo.SetActive(true);
            titleLabel.text = "第" + data.index + "波";
            // The two sides mirror each other: a win puts the win sprite on this side and the lose
            // sprite on the other, and a loss does the reverse.
            ruleSpriteMe.spriteName = data.isWin ? "juntuanduijue_juesai_sheng" : "juntuanduijue_juesai_bai";
            ruleSpriteThere.spriteName = data.isWin ? "juntuanduijue_juesai_bai" : "juntuanduijue_juesai_sheng";

            // An empty Replaye gets the green skip text whatever isWin is; otherwise the text is
            // green on a win and red on a loss, using NGUI colour tags.
            if(data.Replaye == string.Empty)
            {
                ruleLabel.text = "[5aff7d]跳过战斗[-]";
            }
            else
            {
                ruleLabel.text = data.isWin ? "[5aff7d]全灭敌人[-]" : "[ff3a68]全军覆灭[-]";
            }
            

            setHeroData(myHeroGo, data.myCardInfo);
            setHeroData(thereheroGo, data.thereCardInfo);

            // The reward strip appears only for a win with at least one reward; otherwise
            // ShowWinItemReward(false) collapses the row to its short layout.
            if(data.isWin && data.rewards != null && data.rewards.Count > 0)
            {
                ShowWinItemReward(true);
                for (int i = 0; i < rewardList.transform.childCount; i++)
                {
                    rewardList.transform.GetChild(i).gameObject.SetActive(false);
                }

                for (int i = 0; i < data.rewards.Count; i++)
                {
                    rewardList.transform.GetChild(i).gameObject.SetActive(true);
                    GameObject go = rewardList.transform.GetChild(i).gameObject;

                    go.name = i.ToString();
                    ItemNormalUI itemUi = new ItemNormalUI(go);
                    ItemNormalData itemData = PubMethod.GetItemNormalData(data.rewards[i], false, "Plan1");
                    itemUi.Show(itemData, string.Empty);
                    itemUi.nameShow = false;
                    itemGoList.Add(itemUi);
                }
            }
            else
            {
                ShowWinItemReward(false);
            }
        }

        /// <summary>
        /// Switches the row between its two layouts: with rewards the backgrounds are 288 and 272
        /// high, without them 175 and 163, and the collider centre and size come from
        /// colliderCenterAndSizi.
        /// </summary>
        private void ShowWinItemReward(bool isWin)
        {
            rewardGo.SetActive(isWin);
            bg1.height = isWin ? 288 : 175;
            bg2.height = isWin ? 272 : 163;
            itemCollider.center = isWin ? colliderCenterAndSizi[1]: colliderCenterAndSizi[0];
            itemCollider.size = isWin ? colliderCenterAndSizi[3]:colliderCenterAndSizi[2];
        }

        /// <summary>
        /// Fills one side's hero block from the Info, nameLabel and FightLabel children of go; a
        /// new NormalCardHeadUI is built on every call.
        /// </summary>
        public void setHeroData(GameObject go,ReportItemCardInfoData data)
        {
            GameObject normalGo = TGCommonFunc.GetGameObjectByName(go, "Info");
            UILabel nameLabel = TGCommonFunc.GetComponentByName<UILabel>(go, "nameLabel");
            UILabel fightLabel = TGCommonFunc.GetComponentByName<UILabel>(go, "FightLabel");

            NormalCardHeadData headData = PubMethod.GetNormalCardHeadData(data.cardData, data.cardStart, data.cardQuality, data.cardLv, false);
            NormalCardHeadUI cardHeadUI = new NormalCardHeadUI(normalGo);
            cardHeadUI.SetData(headData, true);
            nameLabel.text = data.userName;
            fightLabel.text = data.fight.ToString();
        }

        #region udpdate

        public void HideUI()
        {
            itemGo.SetActive(false);
        }

        /// <summary>
        /// As in RewardPreviewItemUI, the row's GameObject is not destroyed here; references are
        /// released and each reward item wrapper is told to Destory.
        /// </summary>
        public void OnDestroy()
        {
            if (itemGo != null)
            {
                 itemGo= null;
            }
            titleLabel = null;
            myHeroGo = null;
            thereheroGo = null;
            ruleSpriteMe = null;

            ruleLabel = null;
            rewardGo = null;
            rewardList = null;
            bg1 = null;
            bg2 = null;
            itemCollider = null;

            if (itemGoList != null)
            {
                for (int i = 0; i < itemGoList.Count; i++)
                {
                    itemGoList[i].Destory();
                }

                itemGoList.Clear();
                itemGoList = null;
            }
        }
        #endregion
    }
}
