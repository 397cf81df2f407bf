/*
 * Shows a positioned tooltip for a sign-in reward, using either an item panel or a money panel.
 * The constructor instantiates the prefab, finds child widgets by name and records each one's
 * starting height once. SetSignRewardTipsData fills the chosen panel and resizes its background by
 * how far the info and rule labels differ from those heights. It then offsets the tip by its own
 * size and clamps it inside a fixed box after moving it under the UI camera. HideRewardTips hides
 * both panels but leaves the root active.
 */
using UnityEngine;

public class SignRewardTips
{
    /// <summary>
    /// These names are looked up under the instantiated prefab, so they must match its child
    /// objects.
    /// </summary>
    private const string m_rewardTipsGoStr = "RewardTips";
    private const string m_itemTipsGoStr = "ItemTips";
    private const string m_moneyTipsGoStr = "MoneyTips";
    private const string m_tipsBgStr = "Sprite_TipsBg";
    private const string m_haveCountStr = "Label_HaveCount";
    private const string m_needLevelStr = "Label_NeedLevelValue";
    private const string m_needLevelLabel = "Label_NeedLevel";
    private const string m_moneyStr = "Label_Moeny";
    private const string m_rewardInfoStr = "Label_RewardInfo";
    private const string m_getRewardRuleStr = "Label_GetRewardRule";
    private const string m_labelSell = "Label_Sale";
    private const string m_spriteMoney = "Sprite_Money";

    public GameObject gameObject;
    private GameObject m_itemTipsGo;
    private UISprite m_tipsBg;
    private UILabel m_haveCount;
    private UILabel m_needLevel;
    private GameObject m_salePriceBox;
    private UILabel m_money;
    private UILabel m_rewardInfo;
    private UILabel m_getRewardRule;
    /// <summary>
    /// Object holding the need-level caption, separate from the m_needLevel value label.
    /// </summary>
    private GameObject m_needLevell;

    private GameObject m_moneyTipsGo;
    private UILabel m_getMoneyRule;
    private UILabel m_rewardInfoMoney;
    private UISprite m_moneyTipsBg;

    /// <summary>
    /// Starting heights taken in the constructor before any text is set. They are the baselines
    /// m_offset is measured against.
    /// </summary>
    private int m_defaultRewardInfoHeight;
    private int m_defaultRewardRuleHeight;
    private int m_defaultMoneyInfoHeight;
    private int m_defaultMoneyRuleHeight;
    private int m_defaultTipsBgHeight;
    private int m_defaultMoneyTipsBgHeight;


    /// <summary>
    /// Net height change for the current tip. It is reset at the start of every
    /// SetSignRewardTipsData call.
    /// </summary>
    private int m_offset;

    private ItemNormalUI m_itemNormalBox;

    public bool m_JewelBox = false;
    public int m_DropId = 0;
    public string m_ItemName = string.Empty;

    public string m_BoxTipsStr = string.Empty;

    public void SetJewelBox(bool _JewelBox)
    {
        m_JewelBox = _JewelBox;
    }

    public void SetDropId(int _DropId)
    {
        m_DropId = _DropId;
    }

    public void SetItemName(string name, string strTips)
    {
        m_ItemName = name;
        m_BoxTipsStr = strTips;
    }

    public SignRewardTips(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("SignSys/RewardTips", parent);
        m_itemTipsGo = TGCommonFunc.GetGameObjectByName(gameObject, m_itemTipsGoStr);
        m_itemNormalBox = new ItemNormalUI(TGCommonFunc.GetGameObjectByName(gameObject, "RewardItemPrefab"));
        m_tipsBg = TGCommonFunc.GetComponentByName<UISprite>(m_itemTipsGo, m_tipsBgStr);
        m_haveCount = TGCommonFunc.GetComponentByName<UILabel>(m_itemTipsGo, m_haveCountStr);
        m_needLevel = TGCommonFunc.GetComponentByName<UILabel>(m_itemTipsGo, m_needLevelStr);
        m_rewardInfo = TGCommonFunc.GetComponentByName<UILabel>(m_itemTipsGo, m_rewardInfoStr);
        m_getRewardRule = TGCommonFunc.GetComponentByName<UILabel>(m_itemTipsGo, m_getRewardRuleStr);
        m_salePriceBox = TGCommonFunc.GetGameObjectByName(m_itemTipsGo, "SalePriceBox");
        m_money = TGCommonFunc.GetComponentByName<UILabel>(m_salePriceBox, m_moneyStr);
        m_needLevell = TGCommonFunc.GetGameObjectByName(m_itemTipsGo, m_needLevelLabel);

        m_moneyTipsGo = TGCommonFunc.GetGameObjectByName(gameObject, m_moneyTipsGoStr);
        m_rewardInfoMoney = TGCommonFunc.GetComponentByName<UILabel>(m_moneyTipsGo, m_rewardInfoStr);
        m_getMoneyRule = TGCommonFunc.GetComponentByName<UILabel>(m_moneyTipsGo, m_getRewardRuleStr);
        m_moneyTipsBg = TGCommonFunc.GetComponentByName<UISprite>(m_moneyTipsGo, m_tipsBgStr);

        // Heights are read straight from the prefab as instantiated, before HideRewardTips or any
        // text change.
        m_defaultRewardInfoHeight = m_rewardInfo.height;
        m_defaultRewardRuleHeight = m_getRewardRule.height;
        m_defaultMoneyInfoHeight = m_rewardInfoMoney.height;
        m_defaultMoneyRuleHeight = m_getMoneyRule.height;
        m_defaultTipsBgHeight = m_tipsBg.height;
        m_defaultMoneyTipsBgHeight = m_moneyTipsBg.height;

        m_offset = 0;
        HideRewardTips();
    }

    public void SetSignRewardTipsData(SignRewardTipsData data)
    {
        // The root is activated on every call, since HideRewardTips deactivates only the two
        // panels.
        gameObject.SetActive(true);

        // The world position is set first, then the offset is added in local units on top of it.
        gameObject.transform.position = data.m_position;
        gameObject.transform.localPosition += data.m_positionOffset;
       
        m_offset = 0;

        int tipsW = 0;
        int tipsH = 0;

        if(data.m_type == RewardType.Item)
        {
            m_itemTipsGo.SetActive(true);
            m_moneyTipsGo.SetActive(false);
            m_itemNormalBox.Show(data.ItemNormalData, string.Empty);
            m_haveCount.gameObject.SetActive(true);
            m_needLevel.gameObject.SetActive(true);
            // The sale price box appears only when money is above zero.
            m_salePriceBox.SetActive(data.m_money > 0);
            m_needLevell.gameObject.SetActive(true);

            m_haveCount.text = data.m_haveCount;

            m_needLevel.text = data.m_needLevel;
            // "N0" formats with group separators and no decimals, for example 12345 as "12,345"
            // under a comma-grouping culture.
            m_money.text = data.m_money.ToString("N0");
            m_rewardInfo.text = data.m_rewardInfo;
            
            if(string.IsNullOrEmpty(data.m_getRewardRule))
            {
                // A hidden rule label removes its whole default height. For example, a default
                // rule height of 40 with info growing from 60 to 90 gives -40 + 30 = -10, so the
                // background ends 10 shorter than its default.
                m_offset -= m_defaultRewardRuleHeight;
                m_getRewardRule.gameObject.SetActive(false);
            }
            else
            {
                m_getRewardRule.gameObject.SetActive(true);
                m_getRewardRule.text = data.m_getRewardRule;
                m_offset += m_getRewardRule.height - m_defaultRewardRuleHeight;
            }

            m_offset += m_rewardInfo.height - m_defaultRewardInfoHeight;
            m_tipsBg.height = m_defaultTipsBgHeight + m_offset;

            // Shifts left by half the background width and up by its height. For example, 300×200
            // adds (-150, 200).
            gameObject.transform.localPosition += new Vector3(-m_tipsBg.width / 2.0f, m_tipsBg.height, 0);

            tipsW = m_tipsBg.width;
            tipsH = m_tipsBg.height;
        }
        else if(data.m_type == RewardType.Card)
        {
            // Same layout as Item, but the have-count, level and sale price widgets are hidden.
            m_itemTipsGo.SetActive(true);
            m_moneyTipsGo.SetActive(false);

            m_itemNormalBox.Show(data.ItemNormalData, string.Empty);

            m_haveCount.gameObject.SetActive(false);
            m_needLevel.gameObject.SetActive(false);

            m_salePriceBox.SetActive(false);
            m_needLevell.gameObject.SetActive(false);
            m_rewardInfo.text = data.m_rewardInfo;
            if (string.IsNullOrEmpty(data.m_getRewardRule))
            {
                m_offset -= m_defaultRewardRuleHeight;
                m_getRewardRule.gameObject.SetActive(false);
            }
            else
            {
                m_getRewardRule.gameObject.SetActive(true);
                m_getRewardRule.text = data.m_getRewardRule;
                m_offset += m_getRewardRule.height - m_defaultRewardRuleHeight;
            }

            m_offset += m_rewardInfo.height - m_defaultRewardInfoHeight;
            m_tipsBg.height = m_defaultTipsBgHeight + m_offset;

            gameObject.transform.localPosition += new Vector3(-m_tipsBg.width / 2.0f, m_tipsBg.height, 0);

            tipsW = m_tipsBg.width;
            tipsH = m_tipsBg.height;
        }
        else
        {
            // Any type other than Item or Card uses the money panel, with its own default heights.
            m_itemTipsGo.SetActive(false);
            m_moneyTipsGo.SetActive(true);
            m_rewardInfoMoney.text = data.m_rewardInfo;

            if (string.IsNullOrEmpty(data.m_getRewardRule))
            {
                m_offset -= m_defaultMoneyRuleHeight;
                m_getMoneyRule.gameObject.SetActive(false);
            }
            else
            {
                m_getMoneyRule.gameObject.SetActive(true);
                m_getMoneyRule.text = data.m_getRewardRule;
                m_offset += m_getMoneyRule.height - m_defaultMoneyRuleHeight;
            }

            m_offset += m_rewardInfoMoney.height - m_defaultMoneyInfoHeight;
            m_moneyTipsBg.height = m_defaultMoneyTipsBgHeight + m_offset;

            gameObject.transform.localPosition += new Vector3(-m_moneyTipsBg.width / 2.0f, m_moneyTipsBg.height, 0);

            tipsW = m_moneyTipsBg.width;
            tipsH = m_moneyTipsBg.height;
        }


        GameObject uiCamera = EldaRaCore.GetIntance().GetUICameraGO();

        if (uiCamera != null)
        {
            // worldPositionStays true keeps the tip where it is on screen, so its localPosition
            // becomes relative to the camera, which the clamps below compare against.
            gameObject.transform.SetParent(uiCamera.transform, true);

            // The top edge is kept at or below 360 and the bottom edge (y - tipsH) at or above
            // -360. For example, y = -200 with tipsH = 200 gives -400, so y becomes -160.
            if(gameObject.transform.localPosition.y > 360)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 360, 0);
            }
            else if (gameObject.transform.localPosition.y - tipsH < -360)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, -360 + tipsH, 0);
            }

            // The left edge is kept at or beyond -640 and the right edge (x + tipsW) within 640.
            // For example, x = 500 with tipsW = 300 gives 800, so x becomes 340.
            if (gameObject.transform.localPosition.x < -640)
            {
                gameObject.transform.localPosition = new Vector3(-640, gameObject.transform.localPosition.y, 0);
            }
            else if (gameObject.transform.localPosition.x + tipsW > 640)
            {
                gameObject.transform.localPosition = new Vector3(640 - tipsW, gameObject.transform.localPosition.y, 0);
            }
        }
    }

    public void HideRewardTips()
    {
        m_itemTipsGo.SetActive(false);
        m_moneyTipsGo.SetActive(false);
    }
}
