/*
 * Drives the fashion upgrade screen, which has three modes. Each mode pairs a tab toggle with a
 * cost panel under the same index, the int value of FashionUpgradeType. The constructor finds
 * fixed-name children, builds the item header and the base property and effect lists, and hooks
 * every button to IPlayerFashionSysCallback, so user actions leave only as callback requests. The
 * caller then pushes state back through SetUpgradeType, SetUpgradeCost, RefreshFashionInfo and the
 * lock setters. SetUpgradeType decides which list is visible and whether lock icons appear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class PlayerFashionUpgradePanel
{
    GameObject m_panel;

    /// <summary>
    /// Keyed 0 to 2 by the cast FashionUpgradeType, matching the Toggle0 to Toggle2 children.
    /// </summary>
    Dictionary<int, UIToggle> m_toggles;
    FashionItemHeader m_itemHeader;
    FashionBasePropertyList m_basePropertyList;
    FashionEffectList m_effectList;

    UISprite m_qualitySprite;
    UISprite m_fashionSprite;

    Dictionary<int, FashionUpgradeCostPanel> m_costPanels;
    UIGrid m_grid;

    // 强化消耗
    Dictionary<int, UIToggle> m_strengthCostToggles;

    GameObject m_particle;    // 强化时的粒子
    UILabel m_effectNumLabel;   // 效果数量

    public PlayerFashionUpgradePanel(GameObject panel, IPlayerFashionSysCallback callback)
    {
        m_panel = panel;
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_panel, "Toggles");
        // The capacities match the three mode tabs and the two strengthen payment choices.
        m_toggles = new Dictionary<int, UIToggle>(3);
        m_costPanels = new Dictionary<int, FashionUpgradeCostPanel>(3);
        m_strengthCostToggles = new Dictionary<int, UIToggle>(2);
        for (int i = 0; i < 3; i++)
        {
            var toggle = TGCommonFunc.GetComponentByName<UIToggle>(m_panel, "Toggle" + i);
            m_toggles.Add(i, toggle);

            // type is declared inside the loop body, so each closure captures its own value.
            // Capturing i directly would make all three handlers see 3, its final value.
            FashionUpgradeType type = (FashionUpgradeType)i;
            TGCommonFunc.AddBtnMsg(toggle.gameObject, (obj) => { callback.OnSelectFashionUpgradType(type); });

            var panelGo = TGCommonFunc.GetGameObjectByName(m_panel, "CostPanel" + i);

            m_costPanels.Add(i, new FashionUpgradeCostPanel(panelGo, callback));

            // Only cost panel 0 has the money and ticket toggles. They are keyed by the EBuyType
            // int so that SetStrengthCostType can look them up.
            if (i == 0)
            {
                var strengthMoney = TGCommonFunc.GetComponentByName<UIToggle>(panelGo, "Toggle_Money");
                var strengthTicket = TGCommonFunc.GetComponentByName<UIToggle>(panelGo, "Toggle_Ticket");
                TGCommonFunc.AddBtnMsg(strengthMoney.gameObject, (obj) => { callback.OnSelectStrengthCostType(GameClient.EBuyType.UseMoney); });
                TGCommonFunc.AddBtnMsg(strengthTicket.gameObject, (obj) => { callback.OnSelectStrengthCostType(GameClient.EBuyType.UseGold); });

                m_strengthCostToggles.Add((int)GameClient.EBuyType.UseMoney, strengthMoney);
                m_strengthCostToggles.Add((int)GameClient.EBuyType.UseGold, strengthTicket);
            }
        }

        var headerGo = TGCommonFunc.GetGameObjectByName(m_panel, "FashionItemHeader");
        m_itemHeader = new FashionItemHeader(headerGo);

        var basePropertyGo = TGCommonFunc.GetGameObjectByName(m_panel, "BasePropertyList");
        m_basePropertyList = new FashionBasePropertyList(basePropertyGo, false, callback);

        var effectGo = TGCommonFunc.GetGameObjectByName(m_panel, "EffectList");
        m_effectList = new FashionEffectList(effectGo, false, callback);
        // Lock icons on the effect list are turned on from construction.
        m_effectList.ShowLock(true);
        m_effectNumLabel = TGCommonFunc.GetComponentByName<UILabel>(effectGo, "Label_Num");

        var fashionGo = TGCommonFunc.GetGameObjectByName(m_panel, "UpgradeFashion");
        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(fashionGo, "Sprite_Quality");
        m_fashionSprite = TGCommonFunc.GetComponentByName<UISprite>(fashionGo, "Sprite_Fashion");
        m_particle = TGCommonFunc.GetGameObjectByName(fashionGo, "FXU_FuWenQiangHua");


        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_panel, "Sprite_Tips"), (obj) => { callback.OnClickTips(); });
    }


    public void Show(bool show)
    {
        m_panel.SetActive(show);
        // The upgrade effect is switched off whenever the panel is shown or hidden; only
        // PlayUpgradeParticle turns it on.
        m_particle.SetActive(false);
    }

    public void RefreshFashionInfo(FashionItemData data, bool showValueChange)
    {
        m_itemHeader.Refresh(data);

        m_qualitySprite.spriteName = PubMethod.GetQualityBGName((byte)data.Quality);
        m_fashionSprite.atlas = PubMethod.GetAtlasByAtlasName(data.Atlas);
        m_fashionSprite.spriteName = data.Icon;

        m_basePropertyList.ShowValueChange(showValueChange);

        m_basePropertyList.Refresh(data.PropertyDatas);

        m_effectList.Refresh(data.EffectDatas);
        
        int displayEffectNum = 0;
        // The maximum effect count comes from a global variable when Source is 2, and otherwise
        // from a per-quality lookup. Example: 3 effects with a lookup result of 5 gives "(3/5)".
        if (data.Source == 2)
        {
            displayEffectNum = (int)EldaRaCore.GetIntance().getGlobalVar("GV_DisplayFixEffectNum");
        }
        else
        {
            displayEffectNum = EldaRaCore.GetIntance().getDisplayEffectsNum(1, data.Quality);
        }
        
        m_effectNumLabel.text = string.Format("({0}/{1})", data.EffectDatas.Count.ToString(), displayEffectNum.ToString());
    }


    public void SetUpgradeCost(FashionUpgradeType type, int money, int itemCount, int own, int itemId)
    {
        int index = (int)type;
        // Only the panel matching type is refreshed. For Strengthen, the item sprite is left as it
        // is.
        foreach (int i in m_costPanels.Keys)
        {
            if (i == index)
            {
                m_costPanels[i].Refresh(money, itemCount, own);

                if (type != FashionUpgradeType.Strengthen)
                {
                    m_costPanels[i].SetItemIcon(itemId);
                }
            }
        }
    }

    public void SetUpgradeType(FashionUpgradeType type)
    {
        int index = (int)type;
        // Shows only the cost panel for this mode and ticks its tab toggle by code, without a
        // click.
        foreach (int i in m_costPanels.Keys)
        {
            m_costPanels[i].Show(i == index);
        }
        UIToggle toggle;
        if (m_toggles.TryGetValue(index, out toggle))
        {
            toggle.value = true;
        }

        // Strengthen shows the property list without locks. Baptize shows it with lock icons and
        // no value-change marks. Any other mode shows the effect list with locks. ResetPosition
        // runs after the list is shown.
        if (type == FashionUpgradeType.Strengthen)
        {
            m_basePropertyList.Show(true);
            m_basePropertyList.ShowLock(false);
            m_effectList.Show(false);

            m_basePropertyList.ResetPosition();
        }
        else if (type == FashionUpgradeType.Baptize)
        {
            m_basePropertyList.Show(true);
            m_basePropertyList.ShowLock(true);
            m_basePropertyList.ShowValueChange(false);
            m_effectList.Show(false);

            m_basePropertyList.ResetPosition();
        }
        else
        {
            m_basePropertyList.Show(false);
            m_effectList.Show(true);
            m_effectList.ShowLock(true);

            m_effectList.ResetPosition();
        }
    }

    public void SetStrengthCostType(GameClient.EBuyType type)
    {
        UIToggle toggle;
        // A buy type with no toggle is ignored.
        if (m_strengthCostToggles.TryGetValue((int)type, out toggle))
        {
            toggle.value = true;
        }
    }

    public void RefreshLockProperty(List<int> lockList)
    {
        m_basePropertyList.SetLock(lockList);
    }

    public void RefreshLockEffect(List<int> lockList)
    {
        m_effectList.SetLock(lockList);
    }

    public void PlayUpgradeParticle()
    {
        // Turning the effect off and then on re-enables it on every call, even if it is still
        // active from the previous call.
        m_particle.SetActive(false);
        m_particle.SetActive(true);
    }

    public void PlayPropertyParticle()
    {
        m_basePropertyList.PlayParticle();
    }

    public void ShowUpgradeToggle(List<FashionUpgradeType> types)
    {
        foreach (var item in m_toggles.Keys)
        {
            // Hides the tab of each type missing from the list, then Reposition closes the gaps.
            // Example: [Strengthen, Baptize] hides the third tab and packs the other two.
            m_toggles[item].gameObject.SetActive(types.Contains((FashionUpgradeType)item));
        }

        m_grid.Reposition();
    }


    public void Destroy()
    {
        m_panel = null;
        m_qualitySprite = null;
        m_fashionSprite = null;
        m_grid = null;
        m_particle = null;

        // The header and both lists are destroyed; the dictionaries are only cleared.
        if (m_toggles != null)
        {
            m_toggles.Clear();
            m_toggles = null;
        }

        if (m_itemHeader != null)
        {
            m_itemHeader.Destroy();
            m_itemHeader = null;
        }

        if (m_basePropertyList != null)
        {
            m_basePropertyList.Destroy();
            m_basePropertyList = null;
        }

        if (m_effectList != null)
        {
            m_effectList.Destroy();
            m_effectList = null;
        }

        if (m_strengthCostToggles != null)
        {
            m_strengthCostToggles.Clear();
            m_strengthCostToggles = null;
        }

        if (m_costPanels != null)
        {
            m_costPanels.Clear();
            m_costPanels = null;
        }
    }
}

/// <summary>
/// Cost display and upgrade button for one mode; its button sends OnClickUpgrade to the callback.
/// </summary>
public class FashionUpgradeCostPanel
{
    GameObject m_panel;

    UILabel m_moneyLabel;
    UILabel m_itemLabel;
    UISprite m_itemSprite;

    public FashionUpgradeCostPanel(GameObject panel, IPlayerFashionSysCallback callback)
    {
        m_panel = panel;
        m_moneyLabel = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_Money");
        m_itemLabel = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "Label_Item");
        m_itemSprite = TGCommonFunc.GetComponentByName<UISprite>(m_panel, "Sprite_Item");

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_panel, "Btn_Upgrade"), (obj) => { callback.OnClickUpgrade(); });
    }

    public void Show(bool show)
    {
        m_panel.SetActive(show);
    }

    public void Refresh(double money, int item, int own)
    {
        // Example: money 1200, item 5, own 2 shows "1200" and "2/5", that is owned over needed.
        m_moneyLabel.text = money.ToString();
        m_itemLabel.text = string.Format("{0}/{1}", own.ToString(), item.ToString());
    }


    public void SetItemIcon(int itemId)
    {
        string refreshIcon;
        UIAtlas atlas;
        string refreshBg;

        // The icon and atlas are resolved as an item-type cost for itemId.
        ECostType costType = ECostType.ECT_ITEM;
        PubMethod.GetIconNameAndAtlas(costType, itemId, out refreshIcon, out atlas, out refreshBg);

        m_itemSprite.atlas = atlas;
        m_itemSprite.spriteName = refreshIcon;
    }
}
