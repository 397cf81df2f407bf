/*
 * Builds and drives the card bag screen. The constructor instantiates the prefab under the UI
 * camera and caches its toggles, tips label, slider, scroll view and the two grids. SetCard is the
 * entry point. It stores the data lists and either refreshes the existing card widgets or starts a
 * coroutine that creates the missing ones. It then lays out both panels through SetCardSlot and
 * RePosition. Toggle and back button clicks are forwarded to the ICardsBagInterface callback, and
 * UnInstantiate tears the screen down.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static GameClient;
using ProtoTable;

public class CardsBagUI : IInteractedSysUiCallback
{
    #region 前端UI事件处理

    const int m_activeCount = 10;
    /// <summary>
    /// Maps toggle child names to attack-type filters. The constructor builds a ToogleInfo only for
    /// children whose names appear here.
    /// </summary>
    public static readonly Dictionary<string,ECardAttackType> m_toggleNameList = new Dictionary<string, ECardAttackType>()
    {
        {"Toggle_All",ECardAttackType.ECAT_All},
        {"Toggle_MT",ECardAttackType.ECAT_MagicAndTankType},
        {"Toggle_AD",ECardAttackType.ECAT_AttackType},
        {"Toggle_AP",ECardAttackType.ECAT_MagicType},
    };

    ICardsBagInterface m_callBack;
    GameObject m_cardsBagSystem;
    GameObject m_backBtn;
    GameObject m_activedPanel;
    GameObject m_unActivedPanel;
    UISlider m_sliderMove;
    UILabel m_tips;
    List<CardInfoUI> m_activedCards;
    List<UnActivedCardUI> m_unactivedCards;
    List<ToogleInfo> m_toggles;       //每个toogle根节点名和gameobject 集合
    UIScrollView m_scrollView;
    /// <summary>
    /// Stays false until the first RePosition call, so the scroll view is reset only on later
    /// layouts.
    /// </summary>
    bool m_reposition;
    bool m_unActiveZero;//如果没有未激活卡片

    List<CardInfoData> m_activedCardList;
    List<UnActivedCardData> m_unActivedCardList;
    /// <summary>
    /// Selected card index and completion callback saved by SetCard, so the coroutine's final
    /// layout can apply them once the widgets exist.
    /// </summary>
    int m_activeIndex;
    System.Action<int> m_resetFinish;

    UIGrid m_activeGrid;
    UIGrid m_unActiveGrid;

    public CardsBagUI(GameObject uiCamera,string tips ,ICardsBagInterface callBack)
    {
        m_cardsBagSystem = PubMethod.GetInstanceGObyPath("CardBagSys/CardBagSys", uiCamera);

        // When the prefab cannot be loaded, the constructor returns with every field null. Enable
        // and UnInstantiate check m_cardsBagSystem for this case.
        if(m_cardsBagSystem == null)
            return;

        m_cardsBagSystem.name = "CardBagSys";
        m_cardsBagSystem.transform.parent = uiCamera.transform;
        m_cardsBagSystem.transform.localScale = Vector3.one;
        m_cardsBagSystem.transform.localPosition = Vector3.zero;

        m_callBack = callBack;
        m_reposition = false;

        m_backBtn = TGCommonFunc.GetGameObjectByName(m_cardsBagSystem, "Button_Back");
        TGCommonFunc.AddBtnMsg(m_backBtn, new UIMsgDelegate(OnBackBtnClick), UIButtonMsg.Trigger.OnClick, AudioType.UI_Back);

        GameObject togglesRoot = TGCommonFunc.GetGameObjectByName(m_cardsBagSystem, "Toggles");
        int toggleCount = togglesRoot.transform.childCount;
        m_toggles = new List<ToogleInfo>();
        ToogleInfo toggleInfo = null;
        for (int i = 0; i < toggleCount; i++)
        {
            GameObject toggleGo = togglesRoot.transform.GetChild(i).gameObject;
            // Children whose names are not in m_toggleNameList are left without a handler.
            if (m_toggleNameList.ContainsKey(toggleGo.name))
            {
                // Clicks on each kept toggle go to OnSelectCardAttackType, which passes the
                // toggle's GameObject name to the callback.
                toggleInfo = new ToogleInfo(toggleGo, new UIMsgDelegate(OnSelectCardAttackType));
                m_toggles.Add(toggleInfo);
            }
        }

        GameObject tipsGo = TGCommonFunc.GetGameObjectByName(m_cardsBagSystem, "Label_Tips");
        m_tips = TGCommonFunc.GetComponentByName<UILabel>(tipsGo, tipsGo.name);

        GameObject heroPanel = TGCommonFunc.GetGameObjectByName(m_cardsBagSystem, "Panel_HeroGameObjs");
        m_sliderMove = TGCommonFunc.GetComponentByName<UISlider>(m_cardsBagSystem, "Slider_Move");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(heroPanel, heroPanel.name);
        m_activedPanel = TGCommonFunc.GetGameObjectByName(heroPanel, "Panel_Hero_Actived");
        m_unActivedPanel = TGCommonFunc.GetGameObjectByName(heroPanel, "Panel_Hero_unAcitved");
        m_activeGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_activedPanel, m_activedPanel.name);
        m_unActiveGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_unActivedPanel, m_unActivedPanel.name);

        m_activedCards = new List<CardInfoUI>();
        m_unactivedCards = new List<UnActivedCardUI>();

        SetTips(tips);
        m_unActiveZero = false;
    }

    void IInteractedSysUiCallback.Enable(bool enable)
    {
        if (m_cardsBagSystem != null)
        {
            m_cardsBagSystem.SetActive(enable);
        }
    }

    void IInteractedSysUiCallback.Destroy()
    {
        UnInstantiate();
    }

    /// <summary>
    /// Drops the cached references and calls Destroy on each active card, locked card and toggle
    /// wrapper. It then destroys the root GameObject, and the wrapper lists themselves stay
    /// allocated.
    /// </summary>
    public void UnInstantiate()
    {
        m_callBack = null;
        m_backBtn = null;
        m_activedPanel = null;
        m_unActivedPanel = null;
        m_sliderMove = null;
        m_tips = null;
        m_scrollView = null;
        m_activeGrid = null;
        m_unActiveGrid = null;

        if (m_activedCards != null)
        {
            for (int i = 0; i < m_activedCards.Count; i++)
            {
                m_activedCards[i].Destroy();
            }
        }

        if (m_unactivedCards != null)
        {
            for (int i = 0; i < m_unactivedCards.Count; i++)
            {
                m_unactivedCards[i].Destroy();
            }
        }

        if (m_toggles != null)
        {
            for (int i = 0; i < m_toggles.Count; i++)
            {
                m_toggles[i].Destroy();
            }
        }

        if (m_activedCardList != null)
        {
            m_activedCardList = null;
        }

        if(m_unActivedCardList != null)
        {
            m_unActivedCardList = null;
        }
        if (m_cardsBagSystem != null)
        {
            GameObject.Destroy(m_cardsBagSystem);

            m_cardsBagSystem = null;
        }
    }
    #endregion

    //设置卡片信息
    public bool SetCard(List<string> toggleList,List<CardInfoData>activedCardList, List<UnActivedCardData> unActivedCardList,string cardType,int activeIndex,System.Action<int> resetFinish)
    {
        // Returns true when new widgets must be created. In that case the final layout happens a
        // frame later in InitActiveCard instead of immediately.
        m_activeIndex = activeIndex;
        m_resetFinish = resetFinish;

        // This is set before any layout runs, so every layout, including the coroutine's final
        // one, uses the current locked list.
        m_unActiveZero = unActivedCardList.Count == 0;
        var res = SetCardInfo(activedCardList, unActivedCardList);
        SetCardSlot(activedCardList,activeIndex,resetFinish);
        // The toggle named cardType shows its selected state, and every other toggle shows
        // unselected. Every toggle's point indicator is hidden.
        for (int i = 0; i < m_toggles.Count; i++)
        {
            m_toggles[i].m_point.SetActive(false);
            m_toggles[i].m_select.SetActive(m_toggles[i].m_toggle.name == cardType);
            m_toggles[i].m_unSelect.SetActive (m_toggles[i].m_toggle.name != cardType);
        }
        return res;
    }

    #region 设置卡片信息
    //设置提示文字
    void SetTips(string tips)
    {
        m_tips.text = tips;
    }

    //设置已装配卡片信息
    bool SetCardInfo(List<CardInfoData> activedCardList, List<UnActivedCardData> unActivedCardList)
    {
        bool res = false;
        if (m_sliderMove)
        {
            m_sliderMove.value = 0;
        }
        m_activedCardList = activedCardList;
        m_unActivedCardList = unActivedCardList;

        // Example: with 3 active widgets and 5 active entries, the coroutine path runs and the
        // method returns true. With 5 widgets and 3 entries, widgets 3 and 4 are hidden and the
        // first three are refreshed in place.
        if (m_activedCards.Count < activedCardList.Count || m_unactivedCards.Count < unActivedCardList.Count)
        {
            res = true;

            EldaRaCore.GetIntance().StartCoroutine(InitActiveCard());
        }
        else
        {
            for (int i = 0; i < m_activedCards.Count; i++)
            {
                m_activedCards[i].SetActive(i < activedCardList.Count);
                if (i < activedCardList.Count)
                {
                    // Each entry in the active list shows either its activated or its locked
                    // variant, depending on m_activeCard.
                    if (m_activedCardList[i].m_activeCard)
                    {
                        m_activedCards[i].ShowActivedCardUI(activedCardList[i].m_activedData);
                    }
                    else
                    {
                        m_activedCards[i].ShowUnActivedCardUI(activedCardList[i].m_unActivedData);
                    }
                }

            }

            for (int i = 0; i < m_unactivedCards.Count; i++)
            {
                // Surplus locked widgets are hidden rather than destroyed, so the pool only grows.
                m_unactivedCards[i].SetUnActivedCardGo(i < unActivedCardList.Count);
                if (i < unActivedCardList.Count)
                {
                    m_unactivedCards[i].SetUnActivedCardData(unActivedCardList[i]);
                }
            }
        }
        return res;
    }

    /// <summary>
    /// Creates widgets for entries beyond the current pool, refreshes every widget against the
    /// stored lists, waits one frame, then runs the real layout and notifies the guide system.
    /// </summary>
    IEnumerator InitActiveCard()
    {
        List<CardInfoData> dataList = new List<CardInfoData>();
        if (m_activedCardList.Count > m_activedCards.Count)
        {
            CardInfoUI cardUI = null;
            for (int i = m_activedCards.Count; i < m_activedCardList.Count; i++)
            {
                cardUI = new CardInfoUI(m_activedPanel,m_callBack);
                cardUI.SetActive(m_activedCardList[i] != null);
                if(m_activedCardList[i].m_activeCard)
                {
                    cardUI.ShowActivedCardUI(m_activedCardList[i].m_activedData);
                }
                else
                {
                    cardUI.ShowUnActivedCardUI(m_activedCardList[i].m_unActivedData);
                }
                m_activedCards.Add(cardUI);

                dataList.Add(m_activedCardList[i]);
                // Interim layout with no selection or callback. dataList holds only the entries
                // created in this run, growing by one per iteration, so the row count comes from
                // that partial list.
                SetCardSlot(dataList,0,null);
            }
        }

        CardInfoUI cardUI_ = null;
        for (int i = 0; i < m_activedCards.Count; i++)
        {
            cardUI_ = m_activedCards[i];
            cardUI_.SetActive(i < m_activedCardList.Count);
            if (i < m_activedCardList.Count)
            {
                if (m_activedCardList[i].m_activeCard)
                {
                    cardUI_.ShowActivedCardUI(m_activedCardList[i].m_activedData);
                }
                else
                {
                    cardUI_.ShowUnActivedCardUI(m_activedCardList[i].m_unActivedData);
                }
            }
            // Runs once per existing widget, again with the partial dataList and no callback.
            SetCardSlot(dataList,0,null);
        }

        if (m_unActivedCardList.Count > m_unactivedCards.Count)
        {
            UnActivedCardUI cardUi = null;
            for (int i = m_unactivedCards.Count; i < m_unActivedCardList.Count; i++)
            {
                // New locked widgets are parented under the locked panel and receive the callback
                // for their own interactions.
                cardUi = new UnActivedCardUI(m_unActivedPanel, m_unActivedCardList[i], m_callBack);
                cardUi.SetUnActivedCardGo(m_unActivedCardList[i] != null);
                cardUi.SetUnActivedCardData(m_unActivedCardList[i]);
                m_unactivedCards.Add(cardUi);
                SetCardSlot(dataList,0,null);
            }
        }

        for (int i = 0; i < m_unactivedCards.Count; i++)
        {
            m_unactivedCards[i].SetUnActivedCardGo(i < m_unActivedCardList.Count);
            if (i < m_unActivedCardList.Count)
            {
                m_unactivedCards[i].SetUnActivedCardData(m_unActivedCardList[i]);
            }
        }

        // The final layout runs on the next frame, with the full active list, the saved index and
        // the callback.
        yield return 0;
        SetCardSlot(m_activedCardList, m_activeIndex, m_resetFinish);
        // Tells the guide system that the asynchronous load has finished.
        GuideSys.GetInstance().AnsycFinish();
    }

    //设置卡片槽
    void SetCardSlot(List<CardInfoData> activedCardList, int activeIndex, System.Action<int> resetFinish)
    {
        // Counts rows of active cards at two per row, rounded up, with a minimum of one. Example:
        // 5 cards gives 5/2 = 2, which is odd so it becomes 3. 0 cards gives 0, which is raised to
        // 1. 4 cards stays at 2.
        int attackTypeAdd = activedCardList.Count / 2;
        if (activedCardList.Count % 2 == 1 || attackTypeAdd == 0)
        {
            attackTypeAdd++;
        }

        // Whether the locked list is empty comes from the current SetCard call, which assigns it
        // before SetCardInfo and SetCardSlot run.
        if (!m_unActiveZero)
        {
            m_tips.gameObject.SetActive(true);
            // The tips label sits 165 units lower per row. With 3 rows its y is -3*165+80 = -415.
            // The locked panel then starts 40 units below the label's bottom edge.
            m_tips.gameObject.transform.localPosition = new Vector3(320, -attackTypeAdd * 165 + 80, 0);
            m_unActivedPanel.transform.localPosition = new Vector3(34, m_tips.transform.localPosition.y - m_tips.localSize.y - 40, 0);
        }
        else
        {
            // With no locked cards, the tips label is hidden and the locked panel keeps its last
            // position.
            m_tips.gameObject.SetActive(false);
        }

        RePosition(activeIndex, resetFinish);
    }

    //获取特殊的
    public BoxCollider2D GetSpecialBoxCollider(int activeIndex,string btnName)
    {
        BoxCollider2D res = null;
        if (activeIndex >= 0)
        {
            //获取使用按钮
            GameObject go = m_activedCards[activeIndex].GetUseActiveBoxGO();
            if (!string.IsNullOrEmpty(btnName))
            {
                GameObject specialGo = TGCommonFunc.GetGameObjectByName(go, btnName);
                go = specialGo;
            }

            if (go != null)
            {
                BoxCollider2D colider = go.GetComponent<BoxCollider2D>();
                if (colider != null && colider.enabled)
                {
                    res = colider;
                }
            }
        }
        return res;
    }

    //重置位置
    void RePosition(int activeIndex,System.Action<int> resetFinish)
    {
        UIGrid grid = TGCommonFunc.GetComponentByName<UIGrid>(m_activedPanel, m_activedPanel.name);
        UIGrid unGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_unActivedPanel, m_unActivedPanel.name);

        // The first layout keeps the scroll view where it is. Every later one resets it before the
        // grids reposition.
        if (m_reposition)
        {
            m_scrollView.ResetPosition();
        }
        else
        {
            m_reposition = true;
        }

        grid.repositionNow = true;
        // Runs after the active grid finishes repositioning. It scrolls to the selected card,
        // calls resetFinish with the index, and zeroes the slider. If the selected card has no box
        // object, it returns before the callback and the slider reset. An out-of-range index skips
        // only the scroll.
        grid.onReposition = 
        () => 
        {
            if (activeIndex >= 0 && activeIndex < m_activedCards.Count)
            {
                GameObject go = m_activedCards[activeIndex].GetBoxGO();
                
                if (go == null)
                    return;
                m_scrollView.ShowSpecialOne(go);
            }

            if (resetFinish != null)
            {
                resetFinish (activeIndex);
            }

            if (m_sliderMove)
            {
                m_sliderMove.value = 0;
            }

        };
        // The locked grid repositions too, but no completion handler is attached to it.
        unGrid.repositionNow = true;
    }
    #endregion

    void OnSelectCardAttackType(GameObject go)
    {
        // Sends the clicked toggle's name, a key of m_toggleNameList, to the callback, which
        // applies the filter.
        m_callBack.SelectCardAttackType(go.name);
    }

    void OnBackBtnClick(GameObject go)
    {
        // Hands navigation back to the callback, which returns to the previous system.
        m_callBack.BackToLastSys();
    }
}
