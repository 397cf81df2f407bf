/*
 * Loads a reward preview panel asynchronously, then lists the rewards that LotteryCardRewardMap
 * returns for the requested ShowRewardPanelType, ten per page, in slots wrapped by the nested
 * LotteryRewardShowItem. After loading, one of two grouping paths runs. SetToggerNameAndPag splits
 * rewards into cards and other rewards, while SetToggerNameAndPagClassif groups cards by attack
 * type and keeps items apart; either path makes one toggle button per group when there is more
 * than one group. Both paths filter m_allItemDataList into m_needShowData and page through it with
 * the shared m_curPag, which the arrows and toggles change. showUI starts the load, and ExitSys
 * destroys everything so that a later showUI loads again.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using static GameClient;
public class ShowRewardCardPanel
{
    const string m_lotterRewardShowPanelStr = "LotteryCardSys/LotteryCardRewardPanel";
    const string m_rewardItemParentStr = "LotteryRewardEquipList";

    private ShowRewardPanelType m_showType;
    /// <summary>
    /// Set in showUI; picks which grouping, filter and redraw path OverLoadBundle and ChangePag
    /// use.
    /// </summary>
    private bool m_cardClassify;

    private List<GameObject> m_btnGoList;
    private List<LotteryRewardShowItem> m_allItemUIList;
    /// <summary>
    /// Rewards for the current show type; the filters read this list to build m_needShowData, the
    /// subset being paged.
    /// </summary>
    private List<PlayerReward> m_allItemDataList;
    private List<PlayerReward> m_needShowData;
    /// <summary>
    /// Zero-based page index; page n covers m_needShowData entries 10n to 10n+9.
    /// </summary>
    private int m_curPag;
    /// <summary>
    /// 当前显示Togger信息
    /// </summary>
    private int m_curType;
    /// <summary>
    /// Groups for the non-classified view: key 1 for cards and key 2 for every other reward type,
    /// each holding its button text.
    /// </summary>
    private Dictionary<int, string> m_btnNameList;
    // 所有卡牌，item Togger信息
    private Dictionary<int, int> m_btnTypeDic;
    /// <summary>
    /// Classified view: keyed by the list index of the first reward that formed each group, holding
    /// the button text. m_btnTypeDic shares these keys and holds the attack type, or CAT_ALL for
    /// items.
    /// </summary>
    private Dictionary<int, string> m_btnTypeNameDic;
    /// <summary>
    /// Attack type shown in the classified view; CAT_ALL selects the items group.
    /// </summary>
    private ECardAttackType m_curAttriType;
    /// <summary>
    /// Button text for attack types 1 to 5; cards of any other attack type get no group.
    /// </summary>
    private Dictionary<int, string> m_btnAttackNameDic;
    public ShowRewardCardPanel()
    {
        m_curType = -1;
        m_btnAttackNameDic = new Dictionary<int, string>() 
        {
            {1,"战将"},
            {2,"骁将"},
            {3,"猛将"},
            {4,"谋士"},
            {5,"策士"}
        };
    }

    /// <summary>
    /// If the panel already exists, only the type, flag and page are stored here; nothing is
    /// reloaded or redrawn.
    /// </summary>
    public void showUI(ShowRewardPanelType type,bool cardClassify = false)
    {
        m_cardClassify = cardClassify;
        m_showType = type;
        m_curPag = 0;

        if (m_go == null)
        {
            InitPanel();
        }

    }
    /// <summary>
    /// 初始化
    /// </summary>
    void InitPanel()
    {
        // OverLoadBundle runs once the prefab has loaded.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(m_lotterRewardShowPanelStr, AssetType.AT_Ui, OverLoadBundle);
    }

    void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        m_go = PubMethod.GetInstanceGobyPrefab((GameObject)bundle, EldaRaCore.GetIntance().GetUICameraGO());

        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_go, m_rewardItemParentStr);
        m_toggerGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_go, "Btn_Toggers");
        m_btnGoList = new List<GameObject>();
        if(m_toggerGrid)
        {
            // Each toggle child, in hierarchy order, becomes one group button, set active only
            // when a group is assigned to it.
            for (int i = 0; i < m_toggerGrid.transform.childCount; i++)
                m_btnGoList.Add(m_toggerGrid.transform.GetChild(i).gameObject);
        }


        GameObject m_btnClose = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Close");
        TGCommonFunc.AddBtnMsg(m_btnClose, (btnGo) =>
        {
            ExitSys();
        }, UIButtonMsg.Trigger.OnClick, AudioType.IU_Invalid);

        m_allItemUIList = new List<LotteryRewardShowItem>();
        // Slots come from the grid's existing children; ShowNeedItem fills slot i % 10, so page
        // positions 0 to 9 map onto the first ten.
        List<Transform> transList = m_grid.GetChildList();
        for (int i = 0; i < transList.Count; i++)
        {
            LotteryRewardShowItem item = new LotteryRewardShowItem(transList[i].gameObject);

            m_allItemUIList.Add(item);

        }

        Btn_Left = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Left");
        Btn_Right = TGCommonFunc.GetGameObjectByName(m_go, "Btn_Right");

        TGCommonFunc.AddBtnMsg(Btn_Left, (btnLR) =>
        {
            ChangePag("L");
        }, UIButtonMsg.Trigger.OnClick, AudioType.IU_Invalid);
        TGCommonFunc.AddBtnMsg(Btn_Right, (btnLR) =>
        {
            ChangePag("R");
        }, UIButtonMsg.Trigger.OnClick, AudioType.IU_Invalid);


        rewardMap = TGLocalDataManager.getInstance().GetDataMap<LotteryCardRewardMap>();
        // Without the map, setup stops before loading data or activating the panel.
        if (rewardMap == null)
            return;

        m_allItemDataList = new List<PlayerReward>();
        m_allItemDataList = rewardMap.GetItems(m_showType);
        m_needShowData = new List<PlayerReward>();

        m_go.SetActive(true);
        // The grouping chosen in showUI decides the first filter and draw.
        if (m_cardClassify)
        {
            SetToggerNameAndPagClassif();
        }
        else
        {
            SetToggerNameAndPag();
        }
    }
    GameObject m_go;
    UIGrid m_grid;
    UIGrid m_toggerGrid;
    GameObject Btn_Left;
    GameObject Btn_Right;
    LotteryCardRewardMap rewardMap;
    /// <summary>
    /// 退出系统
    /// </summary>
    void ExitSys()
    {
        // Destroys every slot wrapper and then the root; clearing m_go is what lets the next
        // showUI load the prefab again.
        if (m_allItemUIList != null)
        {
            for (int i = 0; i < m_allItemUIList.Count; i++)
            {
                m_allItemUIList[i].Destory();
            }
        }

        m_allItemDataList = null;
        rewardMap = null;
        m_grid = null;
        m_toggerGrid = null;
        Btn_Left = null;
        Btn_Right = null;

        if (m_go != null)
        {
            GameObject.Destroy(m_go);
            m_go = null;
        }
    }

    //L:左箭头 R:右箭头
    void ChangePag(string Str)
    {
        // Nothing clamps the page here; it stays in range because ChangePagBtnActive hides each
        // arrow at its end.
        if (Str == "L")
            m_curPag--;
        else
            m_curPag++;
        
        if (m_cardClassify)
            ShowClassifyItem();
        else
            ShowItem();
    }

    void ChangePagBtnActive()
    {
        Btn_Left.SetActive(m_curPag > 0);
        // Page count is ceil(count / 10); e.g. 23 entries give 3 pages, so Right shows while
        // m_curPag is 0 or 1. With 0 entries the limit is -1, and both arrows hide.
        Btn_Right.SetActive(m_curPag < Math.Ceiling(m_needShowData.Count / 10d) - 1);
    }

    void ShowNeedItem()
    {
        // Page 1 covers indices 10 to 19. Indices past the end are skipped, and the slots they
        // would fill stay hidden from the caller's reset.
        int StartInd = m_curPag * 10;
        int OverInd = (m_curPag + 1) * 10;
        
        if (m_needShowData == null)
        {
            return ;
        }

        for (int i = StartInd; i < OverInd; i++)
        {
            if (i >= m_needShowData.Count)
                continue;
            ItemNormalData normalData = null;

            PlayerReward temp = null;
            temp = m_needShowData[i];
            if (temp == null)
                continue;

            if (temp.reward_type_ == (byte)ERewardType.ERW_card)
            {
                normalData = PubMethod.GetItemNormalData(temp);
                if (normalData == null)
                    continue;
                // Stars come from the card's initial star value in the card bag; the card is
                // skipped when either lookup yields null.
                SCardData scdata = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(temp.reward_id_).card_data_;
                if (scdata == null)
                    continue;
                PubMethod.GetShowStarInfo(scdata.init_star_, out normalData.m_starIconCount, out normalData.m_starIcon);   //设置星级
                // Cards take a fixed quality background and colour rather than values from their
                // own data.
                normalData.QualityBgName = PubMethod.GetQualityBGName(12, 1, false);
                normalData.QualityColor = PubMethod.GetQualityColor(12);
            }
            else
            {
                normalData = PubMethod.GetItemNormalData(temp);
            }
           
            if (normalData != null)
                m_allItemUIList[i % 10].setData(normalData);
        }
        m_grid.repositionNow = true;
    }

    void SetToggerNameAndPag()
    {
        if (rewardMap == null)
            return;

        // Rebuilt on every call. m_curType follows the category of entry 0; with an empty list it
        // keeps its earlier value (-1 at first), which ShowItem treats as the non-card filter.
        m_btnNameList = new Dictionary<int, string>();
        for (int i = 0; i < m_allItemDataList.Count; i++)
        {
            if (m_allItemDataList[i].reward_type_ == (byte)ERewardType.ERW_card)
            {
                if (!m_btnNameList.ContainsKey(1))
                {
                    m_btnNameList.Add(1, "武将");
                }
                if (i == 0)
                {
                    m_curType = 1;
                }
            }
            else
            {
                if (!m_btnNameList.ContainsKey(2))
                {
                    m_btnNameList.Add(2, "物品");
                }
                if (i == 0)
                {
                    m_curType = 2;
                }
            }
        }

        // Toggle buttons appear only when both categories occur.
        if (m_btnNameList != null && m_btnNameList.Count > 1)
        {
            m_toggerGrid.gameObject.SetActive(true);

            int ind = 0;
            foreach (var item in m_btnNameList)
            {
                // Groups beyond the available buttons get no button.
                if (ind < m_btnGoList.Count)
                {
                    // Each handler keeps its own copy of the key.
                    int curType = item.Key;
                    m_btnGoList[ind].SetActive(true);
                    var comp = TGCommonFunc.GetComponentByName<UILabel>(m_btnGoList[ind], "Label_name1");
                    comp.text = item.Value;
                    comp = TGCommonFunc.GetComponentByName<UILabel>(m_btnGoList[ind], "Label_name2");
                    comp.text = item.Value;
                    TGCommonFunc.AddBtnMsg(m_btnGoList[ind], (btn) =>
                    {
                        // A toggle always returns to the first page.
                        m_curPag = 0;
                        toggerClick(curType);
                    }, 
                        UIButtonMsg.Trigger.OnClick, AudioType.IU_Invalid);
                }
                ind++;
            }
            m_toggerGrid.repositionNow = true;
        }
        else
        {
            m_toggerGrid.gameObject.SetActive(false);

            // With a single category, the whole list is reloaded from the map and no toggles are
            // shown.
            m_allItemDataList = rewardMap.GetItems(m_showType);
        }

        ShowItem();
    }

    /// <summary>
    /// 显示自动数据
    /// </summary>
    void ShowItem()
    {
        // Every slot is hidden first, so slots that ShowNeedItem does not refill stay empty.
        for (int i = 0; i < m_allItemUIList.Count; i++)
        {
            m_allItemUIList[i].Hide(false);
        }

        m_needShowData.Clear();
        for (int i = 0; i < m_allItemDataList.Count; i++)
        {
            // m_curType 1 keeps cards; any other value keeps every non-card reward.
            if (m_curType == 1)
            {
                if (m_allItemDataList[i].reward_type_ == (byte)ERewardType.ERW_card)
                    m_needShowData.Add(m_allItemDataList[i]);
            }
            else
            {
                if (m_allItemDataList[i].reward_type_ != (byte)ERewardType.ERW_card)
                    m_needShowData.Add(m_allItemDataList[i]);
            }
        }
        ChangePagBtnActive();
        ShowNeedItem();
    }

    void toggerClick(int type)
    {
        // Clicking the already active toggle does nothing.
        if (type != m_curType)
        {
            m_curType = type;
            m_allItemDataList.Clear();
            var allItems = rewardMap.GetItems(m_showType);
            // The rebuilt list keeps only cards or only ERW_user_item entries. Other non-card
            // reward types shown in the first view are therefore left out after a toggle.
            ERewardType rewardType = m_curType == 1 ? ERewardType.ERW_card : ERewardType.ERW_user_item;
            for (int i = 0; i < allItems.Count; i++)
            {
                if (allItems[i].reward_type_ == (int)rewardType)
                {
                    m_allItemDataList.Add(allItems[i]);
                }
            }
            ShowItem();
        }
    }

    void SetToggerNameAndPagClassif()
    {
        // CAT_ALL is the default, and ShowClassifyItem uses it to show items. It becomes a card
        // attack type only when entry 0 is a card of a known type.
        m_curAttriType = ECardAttackType.CAT_ALL;
        m_btnTypeDic = new Dictionary<int, int>();
        m_btnTypeNameDic = new Dictionary<int, string>();
        m_allItemDataList = rewardMap.GetItems(m_showType);
        if (m_allItemDataList != null && m_allItemDataList.Count > 0)
        {
            PlayerReward obj = new PlayerReward();
            int cardType = 0;
            for (int i = 0; i < m_allItemDataList.Count; i++)
            {
                obj = null;
                obj = m_allItemDataList[i];
                if (obj.reward_type_ == (byte)ERewardType.ERW_card)
                {
                    var cardData = game_client_.getCardData(obj.reward_id_);
                    if (cardData == null)
                    {
                        continue;
                    }
                    cardType = cardData.attack_type_;
                    // Groups are deduplicated by button text. Example: [card type 3, item, card
                    // type 1, card type 3] gives keys 0 (type 3), 1 (CAT_ALL) and 2 (type 1), and
                    // the view opens on type 3.
                    if (m_btnAttackNameDic.ContainsKey(cardType) && !m_btnTypeNameDic.ContainsValue(m_btnAttackNameDic[cardType]))
                    {
                        m_btnTypeNameDic.Add(i, m_btnAttackNameDic[cardType]);
                        m_btnTypeDic.Add(i, cardType);
                        if (i == 0)
                        {
                            m_curAttriType = (ECardAttackType)cardType;
                        }                        
                    }
                }
                else if (obj.reward_type_ == (byte)ERewardType.ERW_user_item)
                {
                    // Only ERW_user_item rewards form the items group; other non-card types get no
                    // button.
                    if (!m_btnTypeNameDic.ContainsValue("物品"))
                    {
                        m_btnTypeNameDic.Add(i, "物品");
                        m_btnTypeDic.Add(i, (int)ECardAttackType.CAT_ALL);
                    }
                }
            }
        }
        UILabel comp = null;
        // A single group needs no toggles, so the grid is hidden and the view stays on the default
        // type.
        if (m_btnTypeNameDic.Count > 1)
        {
            int ind = 0;
            foreach (var item in m_btnTypeNameDic)
            {
                // Copying the group's type gives each button's handler its own value.
                int curType = m_btnTypeDic[item.Key];
                m_btnGoList[ind].SetActive(true);
                comp = TGCommonFunc.GetComponentByName<UILabel>(m_btnGoList[ind], "Label_name1");
                comp.text = item.Value;
                comp = TGCommonFunc.GetComponentByName<UILabel>(m_btnGoList[ind], "Label_name2");
                comp.text = item.Value;
                TGCommonFunc.AddBtnMsg(m_btnGoList[ind], (btn) =>
                {
                    m_curPag = 0;
                    OnClickTogger(curType); 
                }, 
                    UIButtonMsg.Trigger.OnClick, AudioType.IU_Invalid);
                ind++;
            }
        }
        else
        {
            m_toggerGrid.gameObject.SetActive(false);
        }

        m_toggerGrid.repositionNow = true;

        ShowClassifyItem();
    }

    void OnClickTogger(int type)
    {
        // Unlike toggerClick, this redraws even when the type is unchanged; the calling handler
        // has already reset the page.
        m_curAttriType = (ECardAttackType)type;

        ShowClassifyItem();
    }

    void ShowClassifyItem()
    {
        // Guards against calls made before the lists exist.
        if (m_allItemUIList == null || m_needShowData == null || m_allItemDataList == null)
            return;
        for (int i = 0; i < m_allItemUIList.Count; i++)
        {
            m_allItemUIList[i].Hide(false);
        }

        m_needShowData.Clear();
        for (int i = 0; i < m_allItemDataList.Count; i++)
        {
            // CAT_ALL shows ERW_user_item rewards only. Any other value shows cards whose attack
            // type matches, skipping cards without card data.
            if (m_curAttriType == ECardAttackType.CAT_ALL)
            {
                if (m_allItemDataList[i].reward_type_ == (byte)ERewardType.ERW_user_item)
                {
                    m_needShowData.Add(m_allItemDataList[i]);
                }
            }
            else
            {
                if (m_allItemDataList[i].reward_type_ == (byte)ERewardType.ERW_card)
                {
                    var obj = game_client_.getCardData(m_allItemDataList[i].reward_id_);
                    if (obj == null)
                    {
                        continue;
                    }
                    int cardType = obj.attack_type_;

                    if (cardType == (int)m_curAttriType)
                    {
                        m_needShowData.Add(m_allItemDataList[i]);
                    }
                }
            }
        }
        ChangePagBtnActive();
        ShowNeedItem();
    }

    /// <summary>
    /// 奖励除货币外的物品显示
    /// 使用在抽卡奖励面试上
    /// </summary>
    public class LotteryRewardShowItem
    {
        public GameObject go;
        private ItemNormalUI m_ui;
        private ItemNormalData NormalData;
        List<Transform> m_stars;
        UIGrid m_star;
        UISprite Rare;
        GameObject FXU_Precious_Quality;

        /// <summary>
        /// Wraps an existing slot object: it finds the item view, star grid, rarity sprite and
        /// effect by child name, hooks click, press and release, and starts hidden.
        /// </summary>
        public LotteryRewardShowItem(GameObject ui)
        {
            go = ui;

            go.transform.localScale = Vector3.one;

            var temp = TGCommonFunc.GetGameObjectByName(go, "RewardItemPrefab");
            m_ui = new ItemNormalUI(temp);

            m_star = TGCommonFunc.GetComponentByName<UIGrid>(go, "Stars");
            m_stars = new List<Transform>();
            m_stars = m_star.GetChildList();

            Rare = TGCommonFunc.GetComponentByName<UISprite>(go, "Rare");
            FXU_Precious_Quality = TGCommonFunc.GetGameObjectByName(go, "FXU_Precious_Quality");

            TGCommonFunc.AddBtnMsg(go, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.IU_Invalid);
            TGCommonFunc.AddBtnMsg(go, buttonDown, UIButtonMsg.Trigger.OnPress, AudioType.IU_Invalid);
            TGCommonFunc.AddBtnMsg(go, buttonUp, UIButtonMsg.Trigger.OnRelease, AudioType.IU_Invalid);

            Hide(false);
        }

        void buttonClick(GameObject btn)
        {
            // Clicking a card opens its card dialog; other rewards do nothing on click.
            if (NormalData.RewardType == (int)ERewardType.ERW_card)
            {
                CardShowDialog.GetInstance().Show(EldaRaCore.GetIntance().GetDataMgr().GetCardBag().getGameCard(NormalData.ItemId));
            }
        }

        void buttonDown(GameObject btn)
        {
            // Holding a non-card reward shows its tip at the slot's position; releasing hides it.
            if (NormalData != null && NormalData.RewardType != (int)ERewardType.ERW_card)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), NormalData, btn.transform.position);
            }
        }

        void buttonUp(GameObject btn)
        {
            if (NormalData.RewardType != (int)ERewardType.ERW_card)
            {
                CommonTipsManager.getInstance().hideTips();
            }
        }

        public void setData(ItemNormalData data)
        {
            NormalData = data;
            Hide(true);
            m_ui.Show(data," ");
            m_ui.EnableBoxCollider(false);

            // The trimmed rarity string becomes the sprite name; any value other than "0" also
            // turns on the effect.
            var rareMap = TGLocalDataManager.getInstance().GetDataMap<LotteryCardRewardMap>();
            if (rareMap != null)
            {
                Rare.spriteName = rareMap.GetRareById(data.ItemId).Trim();
                if (rareMap.GetRareById(data.ItemId).Trim() != "0")
                    FXU_Precious_Quality.SetActive(true);
                else
                    FXU_Precious_Quality.SetActive(false);
            }

            // Cards show their stars, all with one icon, plus the rarity sprite; other rewards
            // hide both.
            if (data.RewardType == (int)ERewardType.ERW_card)
            {
                m_star.gameObject.SetActive(true);
                for (int i = 0; i < m_stars.Count; i++)
                {
                    m_stars[i].GetComponent<UISprite>().spriteName = data.m_starIcon;
                    m_stars[i].gameObject.SetActive(i < data.m_starIconCount);
                }
                m_star.Reposition();
                Rare.gameObject.SetActive(true);
            }
            else
            {
                m_star.gameObject.SetActive(false);
                Rare.gameObject.SetActive(false);
            }
        }

        public void Hide(bool bo)
        {
            go.SetActive(bo);
        }

        public void Destory()
        {
            // Destroys the slot object and the item view and drops every reference.
            if (go != null)
            {
                GameObject.Destroy(go);
                go = null;
            }

            if (m_ui != null)
            {
                m_ui.Destory();
                m_ui = null;
            }

            NormalData = null;
            m_stars = null;
            m_star = null;
            Rare = null;
            FXU_Precious_Quality = null;
        }
    }
}
