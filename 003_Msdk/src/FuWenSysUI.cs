/*
 * Builds and refreshes the main rune screen. The constructor instantiates the prefab, creates one
 * FuWenSysItemUI per equip slot with matching slot effects, suit flag sprites and glows, and wires
 * buttons to the IFuWenHandler. SetData stores a FuWenCardData and redraws slots, card and suit
 * glows. EquipRune plays slot and all-equip effects, then a 0.6 second timer calls EquipHandle,
 * which redraws. m_timerID is shared along that path, and both the redraw and Destroy kill it so a
 * pending redraw does not fire afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

// 符文系统主界面UI
public class FuWenSysUI
{
    private GameObject m_ui = null; // 界面
    private List<FuWenSysItemUI> m_equips = null; // 已装备的符文
    private List<GameObject> m_equipParticles = null;
    private List<ScreenPannerHelper> m_equipPanners;
    private List<UISprite> m_suitFlags = null;
    private List<ParticleSystem> m_glows;

    private FuWenCardUI m_cardUI = null; // 选择的卡牌
    private FuWenPropsListUI m_list = null;

    private IFuWenHandler m_callBack = null;

    private FuWenCardData m_cardData = null;

    private int m_timerID;
    private GameObject m_particle = null;
    private List<ScreenPannerHelper> m_particlePanners;

    private GameObject m_noTotalProp = null;
    UIDragScrollView m_drag = null;
    /// <summary>
    /// Only the count of this list is read, in the constructor, so its six entries fix the number
    /// of equip slots; the vectors themselves are not used for placement in this class.
    /// </summary>
    private List<Vector3> m_equipPosList = new List<Vector3>()
    {
        new Vector3(-195.00f, 221.31f, 0.0f),
        new Vector3(-12.00f, 113f, 0.0f),
        new Vector3(-12.00f, -96.64f, 0.0f),
        new Vector3(-194.3f, -203.9f, 0.0f),
        new Vector3(-376.2f, -95.70f, 0.0f),
        new Vector3(-375.39f, 105.2f, 0.0f),

    };

    private PropDesPanelUI m_propDesUI = null;
    private GameObject m_oneKeyEquipBtn = null;
    private GameObject m_oneKeyUnEquipBtn = null;
    /// <summary>
    /// Set through AutoEquip; EquipHandle shows a one-time hint when it is true and then clears it.
    /// </summary>
    private bool m_autoEquip = false; // 标记是否是自动装备的符文，帮助提示一次
    private GameObject m_redTips;

    public FuWenSysUI(IFuWenHandler callBack)
    {
        // A null handler logs and returns before the prefab is loaded, leaving all UI fields null.
        if (null == callBack)
        {
            EldaRaCore.LogError("IFuWenHandler  callBack is null");
            return;
        }

        m_callBack = callBack;        
        m_ui = PubMethod.GetInstanceGObyPath(FuWenSysPredefine.m_fuWenSysUIPath, EldaRaCore.GetIntance().GetUICameraGO());
        crossMark = TGCommonFunc.GetGameObjectByName(m_ui, "CrossMark");

        // 滑动
        m_drag = TGCommonFunc.GetComponentByName<UIDragScrollView>(m_ui, FuWenSysPredefine.m_containerStr);

        m_equips = new List<FuWenSysItemUI>();
        GameObject EquipFuWens = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_equipFuWensStr);
        // Prefab name suffix, ERuneSlot value and list position share the index i, so m_equips[k]
        // is the item for slot k.
        for (int i = 0; i < m_equipPosList.Count; ++i)
        {
            GameObject ui = PubMethod.GetInstanceGObyPath("FuWenSys/" + FuWenSysPredefine.m_equipmentStr + i, EquipFuWens);
            FuWenSysItemUI equip = new FuWenSysItemUI(ui);
            equip.SetSlot((ERuneSlot)i);
            m_equips.Add(equip);
        }

        // 装备特效
        m_equipParticles = new List<GameObject>();
        m_equipPanners = new List<ScreenPannerHelper>();
        // Effects and panners are looked up by the same index, so each of these lists lines up
        // with m_equips by slot.
        for (int i = 0; i < m_equips.Count; ++i)
        {
            GameObject go = TGCommonFunc.GetGameObjectByName(EquipFuWens, FuWenSysPredefine.m_equipedParticleStr + i);
            go.SetActive(false);
            m_equipParticles.Add(go);

            ScreenPannerHelper panner = TGCommonFunc.GetComponentByName<ScreenPannerHelper>(go, "LightPanner01");
            m_equipPanners.Add(panner);
        }

        // 套装属性类型标志
        m_suitFlags = new List<UISprite>() { };
        m_glows = new List<ParticleSystem>() { };
        GameObject EquipFuWenFlags = TGCommonFunc.GetGameObjectByName(m_ui, "EquipSuitFlags");
        // Flags and glows start hidden; the private SetData shows a flag for each filled slot and
        // a glow for suits with three or more runes.
        for (int i = 0; i < m_equips.Count; i++)
        {
            UISprite label = TGCommonFunc.GetComponentByName<UISprite>(EquipFuWenFlags, "Sprite" + i);
            label.gameObject.SetActive(false);

            ParticleSystem glow = TGCommonFunc.GetComponentByName<ParticleSystem>(label.gameObject, "Glow");
            glow.gameObject.SetActive(false);
            m_glows.Add(glow);

            m_suitFlags.Add(label);
        }

        // 镶嵌特效
        m_particle = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_FuWenXiangQian02");
        m_particle.SetActive(false);
        m_particlePanners = new List<ScreenPannerHelper>();
        // Only direct children carrying a ScreenPannerHelper are kept; EquipRune restarts them
        // when allEquip is true.
        for (int i = 0; i < m_particle.transform.childCount; ++i)
        {
            ScreenPannerHelper item = m_particle.transform.GetChild(i).GetComponent<ScreenPannerHelper>();
            if (item != null)
            {
                m_particlePanners.Add(item);
            }
        }

        // 卡牌
        GameObject Cards = TGCommonFunc.GetGameObjectByName(m_ui, "Cards");
        GameObject cardUI = PubMethod.GetInstanceGObyPath("FuWenSys/FuWenCard", Cards);
        m_cardUI = new FuWenCardUI(cardUI, callBack.OnSelectCard);

        // 按钮
        GameObject btn;
        // 兑换
        btn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthBtnStr);
        TGCommonFunc.AddBtnMsg(btn, OnClickSynthescis);

        // 兑换
        btn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_smeltBtnStr);
        TGCommonFunc.AddBtnMsg(btn, OnClickSmelt);
        // The smelt button is wired but hidden.
        btn.SetActive(false);

        // 背包
        btn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_bagBtnStr);
        TGCommonFunc.AddBtnMsg(btn, OnClickBag);

        // 重新选择
        btn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_reSelectBtnStr);
        TGCommonFunc.AddBtnMsg(btn, OnClickReSelect);

        // 返回
        btn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_backBtnStr);
        TGCommonFunc.AddBtnMsg(btn, OnClickBack);

        // 没有总属性
        m_noTotalProp = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_noTotalPropStr);
        m_noTotalProp.SetActive(false);

        // 属性列表
        m_list = new FuWenPropsListUI(m_ui, false);

        btn = TGCommonFunc.GetGameObjectByName(m_ui, "Sprite_PropDes");
        // Press shows the total-properties panel and release hides it, so it is visible only while
        // held.
        TGCommonFunc.AddBtnMsg(btn, OnPressPropDesBtn,UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(btn, OnUnPressPropDesBtn, UIButtonMsg.Trigger.OnRelease);

        m_oneKeyEquipBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_OneKeyEquip");
        TGCommonFunc.AddBtnMsg(m_oneKeyEquipBtn, obj =>
        {
            if (m_callBack != null)
            {
                m_callBack.OnKeyEquipRune();
            }
        });

        m_oneKeyUnEquipBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_OneKeyUnEquip");
        TGCommonFunc.AddBtnMsg(m_oneKeyUnEquipBtn, pbj=>
        {
            if (m_callBack != null)
            {
                m_callBack.OnKeyUnEquipRune();
            }
        });

        bool visible = false;
        GameObject synthesisBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Synthesis");
        TGCommonFunc.AddBtnMsg(synthesisBtn, obj =>
        {
            if (m_callBack != null)
            {
                m_callBack.OnClickFuncBtn(EFuwenFuncType.Synthesis);
            }
        });
        // Each function button's visibility comes from CheckSysOpen at construction time and is
        // not re-checked later in this class.
        visible = PubMethod.CheckSysOpen(ELimitSystemType.ELST_Funwen,true);
        synthesisBtn.SetActive(visible);

        GameObject decomposeBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Decompose");
        TGCommonFunc.AddBtnMsg(decomposeBtn, obj =>
        {
            if (m_callBack != null)
            {
                m_callBack.OnClickFuncBtn(EFuwenFuncType.Decompose);
            }
        });
        visible = PubMethod.CheckSysOpen(ELimitSystemType.EOS_EQUIP_SMELT, true);
        decomposeBtn.SetActive(visible);

        GameObject strengthenBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Strengthen");
        m_redTips = TGCommonFunc.GetGameObjectByName(strengthenBtn, "Sprite_RedTip");
        TGCommonFunc.AddBtnMsg(strengthenBtn, obj =>
        {
            if (m_callBack != null)
            {
                m_callBack.OnClickFuncBtn(EFuwenFuncType.Strengthen);
            }
        });
        visible = PubMethod.CheckSysOpen(ELimitSystemType.EOS_RUN_CHANGE, true);
        strengthenBtn.SetActive(visible);

        GameObject recastBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Recast");
        TGCommonFunc.AddBtnMsg(recastBtn, obj =>
        {
            if (m_callBack != null)
            {
                m_callBack.OnClickFuncBtn(EFuwenFuncType.Recast);
            }
        });
        visible = PubMethod.CheckSysOpen(ELimitSystemType.EOS_RUN_RESET, true);
        recastBtn.SetActive(visible);
    }

    public bool AutoEquip  { set { m_autoEquip = value; } }

    /// <summary>
    /// Creates the panel on first use and reuses it until Destroy.
    /// </summary>
    public PropDesPanelUI GetDesPanel()
    {
        if (null == m_propDesUI )
        {
            m_propDesUI = new PropDesPanelUI();
        }

        return m_propDesUI;
    }

    public void ShowRedTips(bool redTips)
    {
        m_redTips.SetActive(redTips);
    }
		
	public void SetOneKeyEquipBtnActive(bool active)
	{
		m_oneKeyEquipBtn.SetActive(active);
	}

	public void SetOneKeyUnEquipBtnActive(bool active)
	{
		m_oneKeyUnEquipBtn.SetActive(active);
	}

    public void Destroy()
    {
        // Killing the timer first stops a pending EquipHandle from redrawing after the UI is gone.
        TimerHelper.KillTimer(m_timerID);

        if (null != m_propDesUI)
        {
            m_propDesUI.Destroy();
            m_propDesUI = null;
        }
        if (null != m_ui)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    /// <summary>
    /// With set false the card is stored without a redraw; the slots then refresh when EquipHandle
    /// or another SetData with set true runs.
    /// </summary>
    public void SetData(FuWenCardData cardData,bool set = true)
    {
        m_cardData = cardData;
        if(set)
        {
            SetData();
        }
    }

    /// <summary>
    /// 符文装备处理 播放动画
    /// </summary>
    /// <param name="slot">装备的符文位置</param>
    public void EquipRune(ERuneSlot slot, bool allEquip)
    {
        m_particle.SetActive(allEquip);

        // 符文装备
        m_equipParticles[(int)slot].SetActive(false);
        m_equipParticles[(int)slot].SetActive(true);
        m_equipPanners[(int)slot].Reset();
        m_equipPanners[(int)slot].gameObject.SetActive(false);
        m_equipPanners[(int)slot].gameObject.SetActive(true);

        // m_particle is cycled the same way and ends active only when allEquip is true.
        m_particle.SetActive(false);
        m_particle.SetActive(allEquip);
        if (allEquip)
        {
            for (int i = 0; i < m_particlePanners.Count; ++i)
            {
                m_particlePanners[i].Reset();
                m_particlePanners[i].gameObject.SetActive(false);
                m_particlePanners[i].gameObject.SetActive(true);
            }
        }

        // The redraw waits 0.6 seconds so the effects play first; a new call overwrites m_timerID,
        // so only the latest timer can be killed by SetData or Destroy.
        m_timerID = TimerHelper.SetTimer(EquipHandle, 0.6f);
    }

    // 装备后回调方法
    private void EquipHandle()
    {
        if (m_autoEquip)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经帮您将可镶嵌的符文镶好，[5aff7d]手动选择[-]符文会有更好的效果.");
            m_autoEquip = false;
        }
        SetData();
    }

    public void SetSelectRune(ERuneSlot slot)
    {
        for (int i = 0; i < m_equips.Count; ++i)
        {
            // Exactly the item whose index equals the slot is marked selected; a slot value
            // outside the list deselects all.
            m_equips[i].SetSelection(i == (int)slot);
        }
    }
    private GameObject crossMark;
    public int CheckSlotLockNum()
    {
        // Returns the index of the first locked slot and hides crossMark children from that index
        // to the end, e.g. if slot 4 is the first locked one, children 4 and 5 are hidden and 4 is
        // returned; with no locked slot ERS_SIZE is returned and nothing is hidden. crossMark
        // needs at least as many children as there are slots.
        for (int i = 0; i < m_equips.Count; ++i)
        {
            if(m_equips[i].CheckSlotLock())
            {
                for (int j = i;j<m_equips.Count;++j)
                {
                    crossMark.transform.GetChild(j).gameObject.SetActive(false);
                }

                return i;
            }
        }
        return (int)ERuneSlot.ERS_SIZE;
    }

    public void SetPropsList(List<FuWenPropData> runeProps, List<FuWenPropData> suitProps)
    {
        m_list.SetData(string.Empty, string.Empty, string.Empty, runeProps, suitProps);

        // A null or empty rune property list shows the no-total-property hint; suit properties do
        // not affect it.
        bool active = runeProps == null || runeProps.Count == 0;
        m_noTotalProp.SetActive(active);
        m_noTotalProp.SetActive(active);
        if (null != m_drag)
        {
            m_drag.OnPress(true);
        }
    }

    // 设置数据
    private void SetData()
    {
        // A direct redraw cancels any pending EquipHandle so the refresh is not repeated.
        TimerHelper.KillTimer(m_timerID);
        FuWenSysPredefine.SetEquipInfo(m_equips, m_cardData, true, true);

        for (int i = 0; i < m_equips.Count; ++i)
        {
            // Handlers are set again on every redraw; the first callback argument carries the slot
            // as an int.
            m_equips[i].SetItemClickHandler(ItemClickType.OnRuneSlotCall, list =>
            {
                ERuneSlot slot = (ERuneSlot)(int)list[0];
                m_callBack.OnClickEquipedRune(slot);
            });
        }

        m_cardUI.SetData(m_cardData);

        // 处理符文套装加成
        Dictionary<int, int> dicCounts = new Dictionary<int, int>();
        Dictionary<int, Color> dicColors = new Dictionary<int, Color>();
        // First pass counts equipped runes per suit id and gives a glow colour to each suit the
        // moment it reaches three: blue for the first such suit, purple for the second, orange for
        // the third, none for any later one. Example: suits A, A, B, A, B, B give A blue at the
        // fourth entry and B purple at the sixth.
        foreach (var item in m_cardData.m_equips)
        {
            if (item.Value != null)
            {
                if (dicCounts.ContainsKey(item.Value.m_suitID))
                {
                    dicCounts[item.Value.m_suitID] = dicCounts[item.Value.m_suitID] + 1;
                }
                else
                {
                    dicCounts.Add(item.Value.m_suitID, 1);
                }

                if (dicCounts[item.Value.m_suitID] >= 3)
                {
                    if (!dicColors.ContainsKey(item.Value.m_suitID))
                    {
                        if (dicColors.Count == 0)
                        {
                            dicColors.Add(item.Value.m_suitID, new Color(0.0f, 0.0f, 1.0f));
                        }
                        else if (dicColors.Count == 1)
                        {
                            dicColors.Add(item.Value.m_suitID, new Color(240.0f / 255.0f, 0.0f, 1.0f));
                        }
                        else if (dicColors.Count == 2)
                        {
                            dicColors.Add(item.Value.m_suitID, new Color(1.0f, 0.4f, 0.0f));
                        }
                    }
                }
            }
        }
        
        // 套装icon处理
        FuWenSysConfigDataMap dataMap = TGLocalDataManager.GetLocalDataMap<FuWenSysConfigDataMap>();
        // Second pass uses the final counts, so every rune of a suit with three or more entries
        // glows, including ones seen before the count reached three; item.Key indexes m_suitFlags
        // and m_glows, so keys must be slot indices within their range.
        foreach (var item in m_cardData.m_equips)
        {
            m_suitFlags[item.Key].gameObject.SetActive(item.Value != null);
            if (item.Value != null)
            {
                if (m_glows[item.Key] != null)
                {
                    // Colour is read only for active glows, so dicColors is consulted only for
                    // suits that reached three.
                    m_glows[item.Key].gameObject.SetActive(dicCounts[item.Value.m_suitID] >= 3);
                    if (m_glows[item.Key].gameObject.activeSelf)
                    {
                        m_glows[item.Key].startColor = dicColors[item.Value.m_suitID];
                    }
                }
            }
        }
    }

    private void OnClickSynthescis(GameObject obj)
    {
        // Synth passes 1 and smelt passes 2 to the same handler method.
        m_callBack.OnClickSynthBtn(1);
    }

    private void OnClickSmelt(GameObject obj)
    {
        m_callBack.OnClickSynthBtn(2);
    }

    private void OnClickBag(GameObject obj)
    {
        m_callBack.OnClickBagBtn();
    }

    private void OnClickReSelect(GameObject obj)
    {
        m_callBack.OnClickReSelectBtn();
    }

    private void OnClickBack(GameObject obj)
    {
        m_callBack.OnBackBtn();
    }

    // 总属性
    private void OnPressPropDesBtn(GameObject obj)
    {
        GetDesPanel().Show();
    }

    // 总属性
    private void OnUnPressPropDesBtn(GameObject obj)
    {
        GetDesPanel().Hide();
    }
	
	// 一键装备
    private void OnKeyEquipRune(GameObject obj)
    {
        if (null != m_callBack)
        {
            m_callBack.OnKeyEquipRune();
        }
    }   

	// 一键卸载
    private void OnKeyUnEquipRune(GameObject pbj)
    {
        if (null != m_callBack)
        {
            m_callBack.OnKeyUnEquipRune();
        }
    }

    private void OnClickFuwenSynthesisBtn(GameObject obj)
    {
        if (null != m_callBack)
        {
            m_callBack.OnClickFuncBtn(EFuwenFuncType.Synthesis);
        }
    }

    private void OnClickFuwenDecomposeBtn(GameObject obj)
    {
        if (null != m_callBack)
        {
            m_callBack.OnClickFuncBtn(EFuwenFuncType.Decompose);
        }
    }

    private void OnClickFuwenStrengthBtn(GameObject obj)
    {
        if (null != m_callBack)
        {
            m_callBack.OnClickFuncBtn(EFuwenFuncType.Strengthen);
        }
    }

    private void OnClickFuwenRecastBtn(GameObject obj)
    {
        if (null != m_callBack)
        {
            m_callBack.OnClickFuncBtn(EFuwenFuncType.Recast);
        }
    }
}
