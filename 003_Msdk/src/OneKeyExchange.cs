/*
 * Runs a one-key equip confirmation popup. Item data is reduced to sprite names, each row of a
 * grid shows one item, and the submit button invokes a callback supplied by the caller. The popup
 * is built hidden. SetData fills it for a card and shows it, and close, background or cancel hides
 * it again.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Extracts a quality background sprite name, an icon sprite and an atlas name from one item.
/// showSynth marks items that will be synthesized.
/// </summary>
public class OnKeyEquipInfoData
{
    public string m_quality;
    public string m_icon;
    public string m_iconAtlas;
    public bool m_synth;

    public OnKeyEquipInfoData(bool showSynth,
        GameClient.ItemData itemData)
    {
        m_quality = PubMethod.GetQualityBGName(itemData.sitem_data_.quality_level_);
        m_icon = itemData.itemIcon_;
        m_iconAtlas = itemData.itemAtlas_;
        m_synth = showSynth;
    }
}

/// <summary>
/// One slot row in the popup's grid. The name-label object serves as the synthesis marker.
/// </summary>
public class OnKeyEquipInfoUI
{
    private GameObject m_ui;
    private UISprite m_quality;
    private UISprite m_icon;
    private GameObject m_synth;

    public OnKeyEquipInfoUI(GameObject go)
    {
        m_ui = go;
        m_quality = TGCommonFunc.GetComponentByName<UISprite>(m_ui,"Sprite_ItemBg");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_ui,"Sprite_ItemIcon");
        m_synth = TGCommonFunc.GetGameObjectByName(m_ui, "Label_ItemName");
    }

    /// <summary>
    /// Calling with only false hides the slot and clears its sprites, atlas and marker through the
    /// defaults.
    /// </summary>
    public void SetData(bool show, string quality = "", string icon = "",
        UIAtlas iconAtlas = null, bool synth = false)
    {
        m_ui.SetActive(show);
        m_quality.spriteName = quality;
        m_icon.atlas = iconAtlas;
        m_icon.spriteName = icon;
        m_synth.SetActive(synth);
    }
}

public class OneKeyEquipSysUI
{

    private const string m_oneKeyEquipUIPath = "CardInfoSys/OnKeyEquipUI";

    private const string m_costStr = "Label_CostValue";

    private const string m_equipsStr = "Equips";

    private const string m_closeBtnStr = "Sprite_Close";

    private const string m_closeBgStr = "Sprite_CloseBg";

    private const string m_submitBtnStr = "Button_Submit";

    private const string m_cancelBtnStr = "Button_Cancel";

    private const string m_titleStr="Label_Tips";

    public const string m_qualityStr = "Sprite_ItemBg";

    public const string m_itemIconStr = "Sprite_ItemIcon";

    public const string m_itemNameStr = "Label_ItemName";


    private GameObject m_ui;
    private UILabel m_costValue;
    private UIGrid m_equips;
    private UILabel m_title;
    private List<OnKeyEquipInfoUI> m_equipList;
    private System.Action m_callBack;

    /// <summary>
    /// The popup is instantiated under the UI camera object. One slot wrapper is made for each
    /// child the grid has at this moment, so the slot count is fixed here.
    /// </summary>
    public OneKeyEquipSysUI(System.Action callBack)
    {
        m_callBack = callBack;
        GameObject uiCanvas = EldaRaCore.GetIntance().GetUICameraGO();
        m_ui = PubMethod.GetInstanceGObyPath(m_oneKeyEquipUIPath, uiCanvas);
        m_costValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui,m_costStr);
        m_equips = TGCommonFunc.GetComponentByName<UIGrid>(m_ui,m_equipsStr);
        m_title = TGCommonFunc.GetComponentByName<UILabel>(m_ui,m_titleStr);
        GameObject closebtn = TGCommonFunc.GetGameObjectByName(m_ui, m_closeBtnStr);
        TGCommonFunc.AddBtnMsg(closebtn, delegate(GameObject obj)
        {
            SetActive(false);
        }, UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);
        GameObject bgbtn = TGCommonFunc.GetGameObjectByName(m_ui, m_closeBgStr);
        TGCommonFunc.AddBtnMsg(bgbtn, delegate(GameObject obj)
        {
            SetActive(false);
        }, UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);
        GameObject submitbtn = TGCommonFunc.GetGameObjectByName(m_ui, m_submitBtnStr);
        // Submit only invokes the callback. Unlike close, background and cancel, it does not hide
        // the popup.
        TGCommonFunc.AddBtnMsg(submitbtn, delegate(GameObject obj)
        {
            if(null != m_callBack)
            {
                m_callBack();
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);
        GameObject cancelbtn = TGCommonFunc.GetGameObjectByName(m_ui, m_cancelBtnStr);
        TGCommonFunc.AddBtnMsg(cancelbtn, delegate(GameObject obj)
        {
            SetActive(false);
        }, UIButtonMsg.Trigger.OnClick, AudioType.OPEN_UI);
        int childCount = m_equips.gameObject.transform.childCount;
        m_equipList = new List<OnKeyEquipInfoUI>();
        for(int i = 0; i < childCount; ++i)
        {
            var go = m_equips.gameObject.transform.GetChild(i).gameObject;
            var onKey = new OnKeyEquipInfoUI(go);
            m_equipList.Add(onKey);
        }
        SetActive(false);
    }
    public void Destroy()
    {
        if(m_ui != null)
        {
            GameObject.Destroy(m_ui);
        }
    }

    /// <summary>
    /// The popup is shown before the card lookup, so an unknown cardID leaves it visible with its
    /// previous contents.
    /// </summary>
    public void SetData(int cardID, 
        List<OnKeyEquipInfoData> dataList,int costValue)
    {
        SetActive(true);
        var activeCard = GameClient.game_client_.card_bag_.getGameCard(cardID);
        if(null == activeCard)
        {
            return;
        }
        m_title.text = string.Format("将自动为{0}合成并穿戴以下装备：", activeCard.cardName_);
        for(int i = 0; i < m_equipList.Count; ++i)
        {
            // Items beyond the slot count are dropped, and slots beyond the item count are hidden.
            // For example, 3 items in 5 slots fill slots 0 to 2 and hide slots 3 and 4.
            if(i < dataList.Count)
            {
                UIAtlas atlas = PubMethod.GetAtlasByAtlasName(dataList[i].m_iconAtlas);
                m_equipList[i].SetData(true, dataList[i].m_quality,
                    dataList[i].m_icon,atlas, dataList[i].m_synth);
            }
            else
            {
                m_equipList[i].SetData(false,string.Empty,string.Empty,null,false);
            }
        }
        // Asks the grid to lay out again, since hidden slots change which children take up space.
        m_equips.repositionNow = true;
        m_costValue.text = costValue.ToString();
    }

    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
    }

    /// <summary>
    /// Invokes the same callback as the submit button, for callers that confirm without a click.
    /// </summary>
    public void CallHandle()
    {
        if(m_callBack != null)
        {
            m_callBack();
        }
    }
}
