/*
 * Binds the dye prefab for ColoringDialog. It finds the plan and free-color panels and wires their
 * buttons, color pickers and model drag to IColoringCallback. It also exposes the methods the
 * controller calls to switch panels and fill in names and item slots. ColoringItemData carries the
 * display values for one dye item, and ColoringItem writes them into one item slot. If either
 * panel is missing, the constructor wires nothing and leaves those fields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class ColoringDialogUI
{
    public ColoringDialogUI(GameObject dialog, IColoringCallback callback)
    {
        m_callback = callback;
        m_dialog = dialog;
        GameObject planPanel = TGCommonFunc.GetGameObjectByName(m_dialog, "PlanColorPanel");
        GameObject freePanel = TGCommonFunc.GetGameObjectByName(m_dialog, "FreeColorPanel");
        if (planPanel && freePanel)
        {
            // ShowSubPanel compares these keys with (int)ColoringType, so 1 and 2 must match the
            // values of PlanColor and FreeColor.
            m_subPanelDic = new Dictionary<int, Action<bool>>()
            {
                {1,planPanel.SetActive},
                {2,freePanel.SetActive},
            };
            //彩色方案
            m_colorPlanNames = new List<UILabel>();
            // Selector i drives the body part whose EColorStyleType value is i.
            for (int i = 0; i < 2; i++)
            {
                GameObject selector = TGCommonFunc.GetGameObjectByName(planPanel, "ColorSelect" + i);
                // The per-iteration copy is needed because a C# for-loop variable is shared by the
                // closures. Without it, every button would see the final value 2.
                int nIndex = i;
                TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(selector, "Btn_FreeColor"), (GameObject obj) =>
                {
                    m_callback.ClickFreeColoring((EColorStyleType)nIndex);
                }, UIButtonMsg.Trigger.OnClick, AudioType.UI_Selected);
                TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(selector, "Sprite_Left"), (GameObject btn) =>
                {
                    m_callback.ColorPlanChange((EColorStyleType)nIndex, -1);
                }, UIButtonMsg.Trigger.OnClick, AudioType.UI_Selected);
                TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(selector, "Sprite_Right"), (GameObject btn) =>
                {
                    m_callback.ColorPlanChange((EColorStyleType)nIndex, 1);
                }, UIButtonMsg.Trigger.OnClick, AudioType.UI_Selected);
                m_colorPlanNames.Add(TGCommonFunc.GetComponentByName<UILabel>(selector, "Label_Name"));
            }
            //道具列表
            m_coloringItems = new List<ColoringItem>();
            // Only two item slots exist; RefreshColoringItem ignores any further cost entries.
            for (int i = 0; i < 2; i++)//暂定一行最多两个
            {
                GameObject item = TGCommonFunc.GetGameObjectByName(planPanel, "Item" + i);
                m_coloringItems.Add(new ColoringItem(item));
            }
            //自由彩色
            m_colorSprite = TGCommonFunc.GetComponentByName<UISprite>(freePanel, "Sprite_Color");
            m_colorSelect = TGCommonFunc.GetComponentByName<ColorSelect>(freePanel, "Texture_Color");
            // Both pickers report the combined color and alpha. The handler reads m_alphaSelect,
            // which is assigned just below and is only used when the event fires.
            m_colorSelect.ColorChange += () =>
            {
                callback.FreeColorChange(m_colorSelect.Color, m_alphaSelect.Alpha);
            };
            m_alphaSelect = TGCommonFunc.GetComponentByName<AlphaSelect>(freePanel, "Texture_Alpha");
            m_alphaSelect.AlphaChange += () =>
            {
                callback.FreeColorChange(m_colorSelect.Color, m_alphaSelect.Alpha);
            };
            RotateTexture texture = TGCommonFunc.GetComponentByName<RotateTexture>(m_dialog, "Texture_Role");
            texture.OnDragAction = m_callback.RotateRole;
            m_playerName =TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_RoleName");
            // The player name is set once, when the UI is built.
            m_playerName.text = EldaRaCore.GetIntance().player_.playerName_;
            //TabPage回配、回调
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(planPanel, "Btn_Revert"), (GameObject btn) =>
            {
                m_callback.ClickRevert();
            }, UIButtonMsg.Trigger.OnClick, AudioType.UI_Selected);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(planPanel, "Btn_Color"), (GameObject btn) =>
            {
                m_callback.ClickColoring();
            }, UIButtonMsg.Trigger.OnClick, AudioType.UI_Selected);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(freePanel, "Btn_Back"), (GameObject btn) =>
            {
                m_callback.ClickBack();
            }, UIButtonMsg.Trigger.OnClick, AudioType.UI_Selected);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(freePanel, "Btn_Save"), (GameObject btn) =>
            {
                m_callback.ClickSaveFreeColor();
            }, UIButtonMsg.Trigger.OnClick, AudioType.UI_Selected);
            // Starts hidden until the controller calls Show(true).
            Show(false);
        }
    }
    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="show">是否显示</param>
    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    public void ShowSubPanel(ColoringType state)
    {
        foreach (var item in m_subPanelDic)
        {
            // Activates the panel whose key matches the state and deactivates every other panel; a
            // state matching no key hides both.
            item.Value(item.Key == (int)state);
        }
    }
    /// <summary>
    /// 自由染色颜色选择回调
    /// </summary>
    /// <param name="color">选中颜色</param>
    public void RefreshFreeColor(Color color)
    {
        // Alpha is forced to 1 because FreeColorChange has already multiplied the RGB by alpha.
        m_colorSprite.color = new Color(color.r, color.g, color.b, 1);
    }

    public void ResetFreeColor()
    {
        m_colorSelect.Reset();
        m_alphaSelect.Reset();
        m_colorSprite.color = Color.white;
    }
    /// <summary>
    /// 设置当前染色方案名字
    /// </summary>
    /// <param name="names">颜色方案名字列表</param>
    public void RefreshPlanName(List<string> names)
    {
        // Runs over the labels, so names needs at least as many entries as there are labels.
        for (int i = 0; i < m_colorPlanNames.Count; i++)
        {
            m_colorPlanNames[i].text = names[i];
        }
    }

    public void RefreshColoringItem(List<ColoringItemData> datas)
    {
        // Slots beyond the data count are hidden, and data beyond the slot count is not shown.
        for (int i = 0; i < m_coloringItems.Count; i++)
        {
            if (datas.Count > i)
            {
                m_coloringItems[i].Show(true);
                m_coloringItems[i].Refresh(datas[i]);
            }
            else
            {
                m_coloringItems[i].Show(false);
            }
        }
    }

    private IColoringCallback m_callback;               //回调
    private GameObject m_dialog;                        //界面对象
    private List<UILabel> m_colorPlanNames;             //色彩方案名字组件
    private List<ColoringItem> m_coloringItems;         //道具
    private ColorSelect m_colorSelect;                  //染色颜色选中
    private AlphaSelect m_alphaSelect;                  //选择颜色alpha
    private UISprite m_colorSprite;                     //染色颜色Sprite
    private UILabel m_playerName;                       //玩家名字
    private Dictionary<int, Action<bool>> m_subPanelDic;//子界面字典
}

/// <summary>
/// Cost is the undiscounted number of the item required; Own is the number in the bag.
/// </summary>
public class ColoringItemData
{
    public int Quality;
    public string Atlas;
    public string Icon;
    public string Name;
    public int Cost;
    public int Own;
}

public class ColoringItem
{
    public ColoringItem(GameObject item)
    {
        m_item = item;
        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Quality");
        m_itemIcon = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Item");
        m_itemName = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Name");
        m_itemCount = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Count");
        m_itemCost = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Cost");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void Refresh(ColoringItemData data)
    {
        m_qualitySprite.spriteName = PubMethod.GetQualityBGName((byte)data.Quality);
        m_itemIcon.atlas = PubMethod.GetAtlasByAtlasName(data.Atlas, false);
        m_itemIcon.spriteName = data.Icon;
        m_itemName.text = data.Name;
        m_itemCount.text = string.Format("[85d8ff]拥有：[-]{0}", data.Own);
        float freeColorDiscPara = PubMethod.GetTimeLimtActiveDiscount(ETimeLimitDiscountType.FreeColor);
        // The label shows the discounted count cut down to an integer, so a factor of 0.5 and a
        // cost of 3 gives 1. The controller's money check uses the raw count.
        m_itemCost.text = ((int)(freeColorDiscPara * data.Cost)).ToString();
    }

    private GameObject m_item;
    private UISprite m_qualitySprite;
    private UISprite m_itemIcon;
    private UILabel m_itemName;
    private UILabel m_itemCount;
    private UILabel m_itemCost;
}
