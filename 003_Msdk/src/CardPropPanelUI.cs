/*
 * Instantiates the card property panel prefab under a parent and caches its widgets by child name.
 * SetCardPropData then fills them from a CardPropPanelData. The leader-card flag chooses between
 * the player-info and card-info sections, and with them which experience label and slider get the
 * values. Property rows are pooled in m_propInfoList: the list only grows, and rows beyond the
 * data count are hidden by passing null. The fragment button forwards to
 * ICardInfoSystem.OnAddPlayerExp. Destroy releases the rows, then the head, then the panel
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 卡牌信息属性面板UI
/// </summary>
public class CardPropPanelUI
{
    private const string m_propPanelGoStr = "CardInfoSys/CardInfoPropPanel";
    private const string m_forceTypeStr = "Sprite_ForceType";
    private const string m_attackTypeStr = "Sprite_AttackType";
    private const string m_cardInfoGoStr = "CardInfo";
    private const string m_playerInfoGoStr = "PlayerInfo";
    private const string m_cardExpSliderStr = "Slider_CardExp";
    private const string m_expInfoStr = "Label_ExpInfo";
    private const string m_addFragmentBtnStr = "Button_AddFragment";
    private const string m_fightNumStr = "Label_FightNum";
    private const string m_spriteLabelStr = "FightNumLabel";
    private const string m_propScrollViewStr = "PropInfoScrollView";
    private const string m_cardDesLabelStr = "Label_Description";
    private const string m_descriptionWidgetStr = "DescriptionWidget";
    private const string m_commanderGrowthStr = "Label_CommanderGrowth";
    private const string m_forceGrowthStr = "Label_ForceGrowth";
    private const string m_intelligenceGrowthStr = "Label_IntelligenceGrowth";
    private const string m_cardPropsPanelStr = "CardPropsPanel";
    private const string m_cardPropGoStr = "CardInfoSys/CardProp";

    /// <summary>
    /// These public names match the child names that CardPropInfoUI looks up inside each row.
    /// </summary>
    public const string m_propIconStr = "Sprite_PropIcon";
    public const string m_propNameStr = "Label_PropName";
    public const string m_propBaseValueStr = "Label_PropBaseValue";
    public const string m_propAddValueStr = "Label_PropAddValue";

    private GameObject m_cardInfoPropGo;
    private GameObject m_cardInfoGo;
    private GameObject m_playerInfoGo;
    private GameObject m_cardPropPanel;
    private UISprite m_forceType;                     //军阵图标
    private UISprite m_attackType;                    //攻击类型
    private UILabel m_cardExpLabel;                   //经验条文本
    private UILabel m_fightNum;                       //武将战力
    private UISpriteLabel m_spriteLabel;              //武将战力标号，用来播放战力改变特效
    private UILabel m_playerExpLabel;                 //玩家等级经验文本
    private UILabel m_description;                    //武将描述
    private UILabel m_commanderGrowth;                //统领成长
    private UILabel m_forceGrowth;                    //武力成长
    private UILabel m_aptitudes;                      //资质
    private UILabel m_intelligenceGrowth;             //智力成长
    private UISlider m_cardInfoSlider;                //卡牌经验条
    private UISlider m_playerInfoSlider;              //玩家经验条

    private UITable m_table;
    private UIWidget m_descriptionWidget;
    private List<CardPropInfoUI> m_propInfoList;
    private NormalCardHeadUI m_cardHead;              //公共头像
    private ICardInfoSystem m_callBack;
    private GameObject m_redPoint;                    //碎片数量够强化时显示的红点
    /// <summary>
    /// 构造函数
    /// </summary>
    public CardPropPanelUI(GameObject parent, ICardInfoSystem callBack)
    {
        m_callBack = callBack;
        // The panel is instanced from the resource path under the parent, and every later lookup
        // searches inside this instance.
        m_cardInfoPropGo = PubMethod.GetInstanceGObyPath(m_propPanelGoStr, parent);
        m_cardInfoGo = TGCommonFunc.GetGameObjectByName(m_cardInfoPropGo, m_cardInfoGoStr);
        m_playerInfoGo = TGCommonFunc.GetGameObjectByName(m_cardInfoPropGo, m_playerInfoGoStr);
        GameObject addFragmentBtn = TGCommonFunc.GetGameObjectByName(m_cardInfoPropGo, m_addFragmentBtnStr);
        // The red dot is searched for under the add-fragment button, not under the whole panel.
        m_redPoint = TGCommonFunc.GetGameObjectByName(addFragmentBtn, "Sprite_RedTip");
        m_cardPropPanel = TGCommonFunc.GetGameObjectByName(m_cardInfoPropGo, m_cardPropsPanelStr);
        m_cardHead = new NormalCardHeadUI(TGCommonFunc.GetGameObjectByName(m_cardInfoPropGo, "NormalCardHead"));
        m_forceType = TGCommonFunc.GetComponentByName<UISprite>(m_cardInfoPropGo, m_forceTypeStr);
        m_attackType = TGCommonFunc.GetComponentByName<UISprite>(m_cardInfoPropGo, m_attackTypeStr);
        // The same label name exists under both the card-info and player-info sections, so the
        // parent object decides which copy is found. The sliders are resolved the same way.
        m_cardExpLabel = TGCommonFunc.GetComponentByName<UILabel>(m_cardInfoGo, m_expInfoStr);
        m_fightNum = TGCommonFunc.GetComponentByName<UILabel>(m_cardInfoPropGo, m_fightNumStr);
        m_spriteLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_cardInfoPropGo, m_spriteLabelStr);
        m_playerExpLabel = TGCommonFunc.GetComponentByName<UILabel>(m_playerInfoGo, m_expInfoStr);
        m_description = TGCommonFunc.GetComponentByName<UILabel>(m_cardInfoPropGo, m_cardDesLabelStr);
        m_commanderGrowth = TGCommonFunc.GetComponentByName<UILabel>(m_cardInfoPropGo, m_commanderGrowthStr);
        m_forceGrowth = TGCommonFunc.GetComponentByName<UILabel>(m_cardInfoPropGo, m_forceGrowthStr);
        m_aptitudes = TGCommonFunc.GetComponentByName<UILabel>(m_cardInfoPropGo, "Label_Aptitudes");
        m_intelligenceGrowth = TGCommonFunc.GetComponentByName<UILabel>(m_cardInfoPropGo, m_intelligenceGrowthStr);
        m_cardInfoSlider = TGCommonFunc.GetComponentByName<UISlider>(m_cardInfoGo, m_cardExpSliderStr);
        m_playerInfoSlider = TGCommonFunc.GetComponentByName<UISlider>(m_playerInfoGo, m_cardExpSliderStr);
        m_table = TGCommonFunc.GetComponentByName<UITable>(m_cardInfoPropGo, m_propScrollViewStr);
        m_descriptionWidget = TGCommonFunc.GetComponentByName<UIWidget>(m_cardInfoPropGo, m_descriptionWidgetStr);
        m_propInfoList = new List<CardPropInfoUI>();
        // The add-fragment button only forwards to the callback. Any decision about whether
        // fragments can be added is made by the callback.
        TGCommonFunc.AddBtnMsg(addFragmentBtn, OnAddPlayerExp);
    }
    #region 接口

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetCardPropData(CardPropPanelData data)
    {
        // Exactly one of the two sections is visible: the player section for a leader card, the
        // card section otherwise.
        m_cardInfoGo.SetActive(!data.m_leaderCard);
        m_playerInfoGo.SetActive(data.m_leaderCard);
        m_cardHead.SetData(data.m_cardData, true);
        m_forceType.spriteName = data.m_forceType;
        m_attackType.spriteName = data.m_attackType;
        // Only the experience label of the visible section is written. The hidden section keeps
        // its old text.
        UILabel expLabel = data.m_leaderCard ? m_playerExpLabel : m_cardExpLabel;
        expLabel.text = data.m_expLabel;
        m_fightNum.text = data.m_fightNum;
        m_spriteLabel.text = data.m_fightNumLabel;
        m_description.text = data.m_description;
        m_commanderGrowth.text = data.m_commanderGrowth;
        m_aptitudes.text = data.m_aptitudes.ToString();
        m_forceGrowth.text = data.m_forceGrowth;
        m_intelligenceGrowth.text = data.m_intelligenceGrowth;
        UISlider slider = data.m_leaderCard ? m_playerInfoSlider : m_cardInfoSlider;
        slider.value = data.m_sliderValue;
        // The description box is sized to the label's height plus 14; a 60-pixel label gives a
        // 74-pixel box. The table is then asked to reposition so the content below follows.
        m_descriptionWidget.height = 14 + m_description.height;
        m_table.repositionNow = true;
        // Rows are created only when the pool is short. For example, 3 pooled rows and 5 entries
        // create 2 new rows. Rows are never removed.
        if (m_propInfoList.Count < data.m_propInfoList.Count)
        {
            int cutCount = data.m_propInfoList.Count - m_propInfoList.Count;
            GameObject tmpGo = null;
            CardPropInfoUI cardPropInfoUI = null;
            for (int i = 0; i < cutCount; i++)
            {
                tmpGo = PubMethod.GetInstanceGObyPath(m_cardPropGoStr, m_cardPropPanel);
                cardPropInfoUI = new CardPropInfoUI(tmpGo);
                m_propInfoList.Add(cardPropInfoUI);
            }
        }
        // The grid holding the rows is repositioned so that newly created rows are laid out.
        m_cardPropPanel.GetComponent<UIGrid>().repositionNow = true;
        CardPropInfoData tmpData = null;
        // Every pooled row is visited. Rows whose index is past the data count receive null and
        // hide themselves, so a shorter list after a longer one leaves no stale rows visible.
        for (int i = 0; i < m_propInfoList.Count; i++)
        {
            tmpData = null;
            if (i < data.m_propInfoList.Count)
            {
                tmpData = data.m_propInfoList[i];
            }
            m_propInfoList[i].SetPropInfo(tmpData);
        }
    }

    /// <summary>
    /// 设置加入碎片按钮显示小红点
    /// </summary>
    public void ShowRedPoint(bool active)
    {
        if (m_redPoint != null)
        {
            m_redPoint.SetActive(active);
        }
    }

    /// <summary>
    /// 设置战力
    /// </summary>
    public void SetFightNum(int num)
    {
        // The same number goes to the plain label and to the sprite label that plays the change
        // effect.
        m_fightNum.text = num.ToString();
        m_spriteLabel.text = num.ToString();
    }

    /// <summary>
    /// 添加玩家经验
    /// </summary>
    private void OnAddPlayerExp(GameObject go)
    {
        m_callBack.OnAddPlayerExp();
    }
    #endregion 接口

    /// <summary>
    /// Rows are destroyed one by one before the list is dropped, then the head UI is released, then
    /// the panel instance is destroyed. The object cannot be reused afterwards, because the list
    /// field is null.
    /// </summary>
    public void Destroy()
    {
        m_cardInfoGo = null;
        m_playerInfoGo = null;
        m_cardPropPanel = null;
        m_forceType = null;
        m_attackType = null;
        m_cardExpLabel = null;
        m_fightNum = null;
        m_spriteLabel = null;
        m_playerExpLabel = null;
        m_description = null;
        m_commanderGrowth = null;
        m_forceGrowth = null;
        m_aptitudes = null;
        m_intelligenceGrowth = null;
        m_cardInfoSlider = null;
        m_playerInfoSlider = null;
        m_table = null;
        m_descriptionWidget = null;
        m_callBack = null;
        m_redPoint = null;
        if (null != m_propInfoList)
        {
            for (int i = 0; i < m_propInfoList.Count; i++)
            {
                m_propInfoList[i].Destroy();
                m_propInfoList[i] = null;
            }
            m_propInfoList.Clear();
            m_propInfoList = null;
        }
        if (m_cardHead != null)
            m_cardHead.Destory();
        if (null != m_cardInfoPropGo)
        {
            Object.Destroy(m_cardInfoPropGo);
            m_cardInfoPropGo = null;
        }
    }
}
