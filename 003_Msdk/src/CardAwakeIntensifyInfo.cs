/*
 * Drives the equipment awakening panel. The "_0" widgets show the equipment at its current star,
 * the "_1" widgets preview it at the next star, and the required item is shown through a
 * BreakItemInfo built on Item_0. SetData must be called before the buttons are used, because their
 * handlers read the equip, card and config records it stores. It looks up the equip config, the
 * awaken row for the current star and the strengthen row for the current level, and hides the
 * whole panel if any of them is missing; otherwise it lays out the max-star or normal view and
 * calls ShowTop to fill both sides. The awake button sends an awaken request, the reduce button
 * opens a confirmation window, and EquipDropStar checks money and sends the drop-star request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CardAwakeIntensifyInfo
{
    GameCard m_GameCard;
    public GameClient.Equip m_Equip;
    GameClient.SEquipConf m_SEquipConf;
    GameClient.SEquipAwaken m_SEquipAwaken;
    GameClient.SEquipStrengthen m_SEquipStrengthen;

    /// <summary>
    /// Equip slot index and card id from the last SetData call. Both go into the awaken and
    /// drop-star messages, with the index cast to byte, so only values 0 to 255 pass through
    /// unchanged.
    /// </summary>
    int m_index = 0;
    int m_card_sid_ = 0;

    public GameObject gameObject;
    GameObject Obj_Max;
    GameObject Label_BG;
    GameObject Sprite_WBG_0;
    GameObject Obj_0;
    GameObject Obj_1;
    UILabel m_Label_ItemName_0;
    GameObject m_Equipment_0;
    UISprite Sprite_QualityBox_0;
    UISprite Sprite_ItemIcon_0;
    UILabel Label_Lv_0;
    UIGrid m_starGrid_0;
    List<UISprite> m_starSprites_0;	//星星

    /// <summary>
    /// Four parallel lists with one entry per row, Obj_Attribute_0 to Obj_Attribute_3, all indexed
    /// by row; they show the current attribute values.
    /// </summary>
    List<GameObject> m_Obj_AttributeList;
    List<UILabel> m_AttributeList_Label_Name;
    List<UISprite> m_AttributeList_Sprite_PropIcon;
    List<UILabel> m_AttributeList_Label_Num;

    UILabel m_Label_ItemName_1;
    GameObject m_Equipment_1;
    UISprite Sprite_QualityBox_1;
    UISprite Sprite_ItemIcon_1;
    UILabel Label_Lv_1;
    UIGrid m_starGrid_1;
    List<UISprite> m_starSprites_1;	//星星

    /// <summary>
    /// The same layout for rows Obj_New_Attribute_0 to Obj_New_Attribute_3, which show the
    /// attribute values at the next star.
    /// </summary>
    List<GameObject> m_Obj_New_AttributeList;
    List<UILabel> m_New_AttributeList_Label_Name;
    List<UISprite> m_New_AttributeList_Sprite_PropIcon;
    List<UILabel> m_New_AttributeList_Label_Num;
    /// <summary>
    /// Shows the required card level while the card is below it, and is empty otherwise.
    /// </summary>
    UILabel card_level_limit;

    GameObject m_Item_0;
    GameObject m_Button_Awake;
    GameObject m_Label_BG_0;
    /// <summary>
    /// Displays the awakening cost item, and is destroyed together with this panel in Destroy.
    /// </summary>
    BreakItemInfo m_BreakItemInfo;
    UIButton m_Button_Awake_Reduce;
    public CardAwakeIntensifyInfo(GameObject go, ICardEquipInfoSystem callBack)
    {
        gameObject = go;

        Obj_Max = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_Max");
        Label_BG = TGCommonFunc.GetGameObjectByName(gameObject, "Label_BG");
        Sprite_WBG_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_WBG_0");
        Obj_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_0");
        Obj_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_1");
        m_Equipment_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Equipment_0");
        Sprite_QualityBox_0 = TGCommonFunc.GetComponentByName<UISprite>(m_Equipment_0, "Sprite_QualityBox");
        Sprite_ItemIcon_0 = TGCommonFunc.GetComponentByName<UISprite>(m_Equipment_0, "Sprite_ItemIcon");
        Label_Lv_0 = TGCommonFunc.GetComponentByName<UILabel>(m_Equipment_0, "Label_Lv");
        m_starGrid_0 = TGCommonFunc.GetComponentByName<UIGrid>(m_Equipment_0, "StarInfo");
        m_Label_ItemName_0 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ItemName_0");
        // Stars Sprite_Star0 to Sprite_Star4 are collected only when the StarInfo grid exists;
        // otherwise the list stays empty and the star loops in ShowTop do nothing.
        m_starSprites_0 = new List<UISprite>();
        if (m_starGrid_0)
        {
            for (int i = 0; i < 5; ++i)
            {
                m_starSprites_0.Add(TGCommonFunc.GetComponentByName<UISprite>(m_starGrid_0.gameObject, string.Format("Sprite_Star{0}", i)));
            }
        }

        m_Equipment_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Equipment_1");
        Sprite_QualityBox_1 = TGCommonFunc.GetComponentByName<UISprite>(m_Equipment_1, "Sprite_QualityBox");
        Sprite_ItemIcon_1 = TGCommonFunc.GetComponentByName<UISprite>(m_Equipment_1, "Sprite_ItemIcon");
        Label_Lv_1 = TGCommonFunc.GetComponentByName<UILabel>(m_Equipment_1, "Label_Lv");
        m_starGrid_1 = TGCommonFunc.GetComponentByName<UIGrid>(m_Equipment_1, "StarInfo");
        m_Label_ItemName_1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ItemName_1");
        m_starSprites_1 = new List<UISprite>();
        if (m_starGrid_1)
        {
            for (int i = 0; i < 5; ++i)
            {
                m_starSprites_1.Add(TGCommonFunc.GetComponentByName<UISprite>(m_starGrid_1.gameObject, string.Format("Sprite_Star{0}", i)));
            }
        }

        m_Obj_AttributeList = new List<GameObject>();
        m_AttributeList_Label_Name = new List<UILabel>();
        m_AttributeList_Sprite_PropIcon = new List<UISprite>();
        m_AttributeList_Label_Num = new List<UILabel>();
        // Exactly four rows are collected on each side, which caps how many attributes ShowTop can
        // show per side.
        for (int i = 0; i < 4; ++i)
        {
            m_Obj_AttributeList.Add(TGCommonFunc.GetGameObjectByName(gameObject, string.Format("Obj_Attribute_{0}", i)));
            m_AttributeList_Label_Name.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_AttributeList[i], "Label_Name"));
            m_AttributeList_Sprite_PropIcon.Add(TGCommonFunc.GetComponentByName<UISprite>(m_Obj_AttributeList[i], "Sprite_PropIcon"));
            m_AttributeList_Label_Num.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_AttributeList[i], "Label_Num"));
        }

        m_Obj_New_AttributeList = new List<GameObject>();
        m_New_AttributeList_Label_Name = new List<UILabel>();
        m_New_AttributeList_Sprite_PropIcon = new List<UISprite>();
        m_New_AttributeList_Label_Num = new List<UILabel>();
        for (int i = 0; i < 4; ++i)
        {
            m_Obj_New_AttributeList.Add(TGCommonFunc.GetGameObjectByName(gameObject, string.Format("Obj_New_Attribute_{0}", i)));
            m_New_AttributeList_Label_Name.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_New_AttributeList[i], "Label_Name"));
            m_New_AttributeList_Sprite_PropIcon.Add(TGCommonFunc.GetComponentByName<UISprite>(m_Obj_New_AttributeList[i], "Sprite_PropIcon"));
            m_New_AttributeList_Label_Num.Add(TGCommonFunc.GetComponentByName<UILabel>(m_Obj_New_AttributeList[i], "Label_Num"));
        }
        card_level_limit = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "card_level_limit");

        m_Item_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Item_0");
        m_Button_Awake = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Awake");
        m_Button_Awake_Reduce = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Awake_Reduce");
        m_Label_BG_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Label_BG_0");

        m_BreakItemInfo = new BreakItemInfo(m_Item_0);

        // Awakening is refused with a flash message when the card's level is below the awaken
        // row's card_level_limit_, for example a limit of 40 with a card at level 35. At full star
        // nothing is sent. Otherwise the request carries the card id, the slot index and the
        // current star_.
        TGCommonFunc.AddBtnMsg(m_Button_Awake, (GameObject g) =>
        {
            // Both records are stored by SetData; before it has stored them the click does
            // nothing.
            if (m_SEquipAwaken == null || m_GameCard == null) return;
            if (m_SEquipAwaken.card_level_limit_ > m_GameCard.game_card_.card_level_)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("武将等级限制");
                return;
            }
            if (m_Equip.star_full_ != 1)
                GameClient.sendEquipAwakenMessage(m_card_sid_, (byte)m_index, m_Equip.star_);
        });

        // Only an equip above its config's base star can be reduced. The window shows the
        // drop_money_cost_ of the current awaken row with the money resource string from
        // GetIconNameAndAtlas, and is tagged with the "equipDropStar" key. ShowTop also disables
        // this button in the non-awakened case.
        TGCommonFunc.AddBtnMsg(m_Button_Awake_Reduce.gameObject, (GameObject g) =>
        {
            if (m_Equip.star_ <= m_SEquipConf.star_)
            {
                return;
            }
            string strNum = m_SEquipAwaken.drop_money_cost_.ToString();

            List<string> intStrings = new List<string>();
            intStrings.Add(strNum);

            string resStr = string.Empty;
            UIAtlas m_SourceAtlas = null;
            string iconName = string.Empty;
            PubMethod.GetIconNameAndAtlas(GameClient.ECostType.Money, 0, out resStr, out m_SourceAtlas, out iconName);
            List<string> resStrings = new List<string>();
            resStrings.Add(resStr);

            ResourcesLackSys.GetInstance().ShowFunctionWindow(16, intStrings, resStrings, "装备降星", "equipDropStar", "取 消", "确 定");
        });
    }

    /// <summary>
    /// Sends the drop-star request for the current slot and star only when the player's money_
    /// covers drop_money_cost_; otherwise it opens the resource-lack tip window instead. It relies
    /// on the records stored by SetData.
    /// </summary>
    public void EquipDropStar()
    {
        if (m_SEquipAwaken.drop_money_cost_ > GameClient.game_client_.player_.money_)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
            return;
        }

        GameClient.sendEquipDropStarMessage(m_card_sid_, (byte)m_index, m_Equip.star_);
    }

    /// <summary>
    /// The index and card id are stored before any check, so they update even when the panel ends
    /// up hidden. Each lookup that fails hides the panel and returns. The config records are
    /// assigned as they are looked up, but m_Equip and m_GameCard change only after all three
    /// lookups succeed.
    /// </summary>
    public void SetData(GameClient.Equip equip, int index, int card_sid_, GameCard gameCard)
    {
        m_index = index;
        m_card_sid_ = card_sid_;

        if (equip == null || gameCard == null)
        {
            gameObject.SetActive(false);
            return;
        }

        m_SEquipConf = GameClient.getEquipConf(equip.id_);
        if (m_SEquipConf == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // The awaken row is keyed by equip id and current star, so star 2 reads the row for star
        // 2; its costs, level limit and drop cost drive this view.
        m_SEquipAwaken = GameClient.getEquipAwakenByID(equip.id_, equip.star_);
        if (m_SEquipAwaken == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // The limit text appears only while the card is below the required level; the awake button
        // checks the same condition again on click.
        if (m_SEquipAwaken.card_level_limit_ > gameCard.game_card_.card_level_)
            card_level_limit.text = string.Format("武将等级：{0}级", m_SEquipAwaken.card_level_limit_);
        else
            card_level_limit.text = string.Empty;

        m_SEquipStrengthen = GameClient.getEquipStrengthenByID(equip.id_, equip.level_);
        if (m_SEquipStrengthen == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        m_Equip = equip;
        m_GameCard = gameCard;

        ShowTop();
        if (m_Equip.star_full_ == 1)//最大值
        {
            Obj_Max.SetActive(true);
            m_Item_0.SetActive(false);
            m_Button_Awake.SetActive(false);
            m_Label_BG_0.SetActive(false);
            // Passing null makes BreakItemInfo hide its slot.
            m_BreakItemInfo.SetItemData(null);
            Label_BG.SetActive(false);
            Sprite_WBG_0.SetActive(false);
            // At full star Obj_0 is moved to local x 117 while Obj_1 is hidden. The other branch
            // moves it back to the origin, so reusing the panel for another equip restores the
            // layout.
            Obj_0.transform.localPosition = new Vector3(117, 0, 0);
            Obj_1.SetActive(false);
        }
        else
        {
            Label_BG.SetActive(true);
            Obj_Max.SetActive(false);
            m_Item_0.SetActive(true);
            m_Button_Awake.SetActive(true);
            m_Label_BG_0.SetActive(true);
            Sprite_WBG_0.SetActive(true);
            Obj_1.SetActive(true);
            Obj_0.transform.localPosition = new Vector3(0, 0, 0);
            // Only the first cost whose type_ is Item is shown and other cost types are ignored.
            // If no cost is an item, the cost slot keeps whatever it last displayed.
            for (int i = 0; i < m_SEquipAwaken.getCosts().Count; ++i)
            {
                if (m_SEquipAwaken.getCosts()[i].type_ == (byte)GameClient.ECostType.Item)//道具
                {
                    m_BreakItemInfo.SetItemData(m_SEquipAwaken.getCosts()[i]);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fills both sides from the records SetData stored, the next-star preview first and then the
    /// current side. The preview is hidden when the equip is at full star or the next awaken row is
    /// missing. In the missing-row case the method returns early, so the current side is not
    /// refreshed either.
    /// </summary>
    void ShowTop()
    {
        if (m_Equip.star_full_ == 1)
        {
            for (int i = 0; i < m_Obj_New_AttributeList.Count; ++i)
            {
                m_Obj_New_AttributeList[i].SetActive(false);
            }
            m_Label_ItemName_1.text = string.Empty;
            m_Equipment_1.SetActive(false);
        }
        else
        {
            for (int i = 0; i < m_Obj_New_AttributeList.Count; ++i)
            {
                m_Obj_New_AttributeList[i].SetActive(true);
            }
            m_Equipment_1.SetActive(true);
            // Looks up the next star's row, so an equip at star 3 reads the row for star 4.
            var awaken_new = GameClient.getEquipAwakenByID(m_Equip.id_, m_Equip.star_ + 1);
            if (awaken_new == null)
            {
                for (int i = 0; i < m_Obj_New_AttributeList.Count; ++i)
                {
                    m_Obj_New_AttributeList[i].SetActive(false);
                }
                m_Label_ItemName_1.text = string.Empty;
                m_Equipment_1.SetActive(false);
                return;
            }

            // The preview takes its frame, level and quality colour from the current strengthen
            // row, the same values as the current side; only the icon, name, stars and attribute
            // values depend on the next star.
            Sprite_QualityBox_1.spriteName = PubMethod.GetQualityBGName((byte)m_SEquipStrengthen.display_qual_, 1);
            Label_Lv_1.text = string.Format("+{0}", m_SEquipStrengthen.display_level_);
            // A next-star row with display_star_ above zero switches to the awakened icon and name
            // from the equip config.
            if (awaken_new.display_star_ > 0)
            {
                Sprite_ItemIcon_1.spriteName = m_SEquipConf.iconAwaken_;
                m_Label_ItemName_1.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen.display_qual_),
                    m_SEquipConf.nameAwaken_,
                    PubMethod.GetRealNameByQuality(string.Empty, (byte)m_SEquipStrengthen.display_qual_));
            }
            else
            {
                Sprite_ItemIcon_1.spriteName = m_SEquipConf.icon_;
                m_Label_ItemName_1.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen.display_qual_),
                    m_SEquipConf.name_,
                    PubMethod.GetRealNameByQuality(string.Empty, (byte)m_SEquipStrengthen.display_qual_));
            }

            // The first display_star_ stars are shown and the rest are hidden, so display_star_ 2
            // shows Sprite_Star0 and Sprite_Star1.
            for (int i = 0; i < m_starSprites_0.Count; ++i)
            {
                if (i < awaken_new.display_star_)
                    m_starSprites_1[i].gameObject.SetActive(true);
                else
                    m_starSprites_1[i].gameObject.SetActive(false);
            }

            //左侧下方属性
            for (int i = 0; i < m_Obj_New_AttributeList.Count; ++i)
            {
                m_Obj_New_AttributeList[i].SetActive(false);
            }
            int index = 0;
            string strName = string.Empty;
            TGPropIconDataMap item = null;
            string localString = string.Empty;
            string strPath = string.Empty;
            float nValue = 0;
            int tempValue = 0;

            // Rows are filled in order, only for attributes with a non-zero attri_index_ and a
            // non-empty property name. Once four rows are used, the remaining attributes are
            // skipped.
            for (int i = 0; i < m_Equip.attrs_.Count; ++i)
            {
                if (index >= m_Obj_New_AttributeList.Count)
                    continue;

                if (m_Equip.attrs_[i].attri_index_ == 0)
                    continue;

                strName = EldaRaCore.GetIntance().getPropName(m_Equip.attrs_[i].attri_index_);

                if (string.IsNullOrEmpty(strName))
                    continue;

                // The icon map is fetched for each attribute and the attribute is skipped without
                // it. When the map has no icon entry for the name, the row keeps its previous icon
                // sprite.
                item = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
                if (item == null)
                    continue;

                m_Obj_New_AttributeList[index].SetActive(true);
                localString = TGLocalDataManager.GetLocalDataMap<LanguageMap>().Translate(strName);
                if (item.GetPropIconData(strName) != null)
                {
                    strPath = item.GetPropIconData(strName).m_icon;
                    m_New_AttributeList_Sprite_PropIcon[index].spriteName = strPath;
                }
                // Preview values are recalculated by calcEquipAttr for the same id and level at
                // star_ + 1, while the current side shows the stored attri_value_.
                byte star = (byte)(m_Equip.star_ + 1);
                nValue = GameClient.calcEquipAttr(m_Equip.id_, m_Equip.level_, star, m_Equip.attrs_[i].attri_index_);
                // When the translation is null, the row keeps its previous name text.
                if (localString != null)
                {
                    m_New_AttributeList_Label_Name[index].text = localString + ":";
                }

                //根据属性知道这个属性是整数型还是百分比型
                if ("final_add_damage_rate_" == strName || "final_minus_damage_rate_" == strName ||
                    m_Equip.attrs_[i].value_type_ == (byte)GameClient.EquipValueType.EquipValueType_Percent ||
                    m_Equip.attrs_[i].value_type_ == (byte)GameClient.EquipValueType.EquipValueType_FixedPercent)
                {
                    // Percent values are scaled by 10000, truncated to an integer and then divided
                    // by 100, which leaves at most two decimals. For example, 0.125 becomes 1250,
                    // then 12.5, shown as "+12.5%". Digits past the hundredth of a percent are
                    // dropped, not rounded.
                    nValue = nValue * 10000;
                    tempValue = (int)(nValue);
                    nValue = tempValue / 100.0f;
                    m_New_AttributeList_Label_Num[index].text = "+" + (nValue) + "%";
                }
                else
                {
                    // Whole-number attributes are truncated toward zero, so 12.7 shows as "+12".
                    m_New_AttributeList_Label_Num[index].text = "+" + (int)(nValue);
                }

                index++;
            }
            // Lays out the preview star grid again after its star sprites were toggled.
            m_starGrid_1.Reposition();
        }

        // The current side takes its frame and level from the strengthen row for the current
        // level.
        Sprite_QualityBox_0.spriteName = PubMethod.GetQualityBGName((byte)m_SEquipStrengthen.display_qual_, 1);
        Label_Lv_0.text = string.Format("+{0}", m_SEquipStrengthen.display_level_);
        if (m_Equip.star_ > m_SEquipConf.star_)//已觉醒
        {
            Sprite_ItemIcon_0.spriteName = m_SEquipConf.iconAwaken_;
            m_Label_ItemName_0.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen.display_qual_),
                     m_SEquipConf.nameAwaken_,
                     PubMethod.GetRealNameByQuality(string.Empty, (byte)m_SEquipStrengthen.display_qual_));
            // The reduce button is enabled only for an awakened equip, which matches the star
            // check in its click handler.
            m_Button_Awake_Reduce.isEnabled = true;
        }
        else//未觉醒
        {
            Sprite_ItemIcon_0.spriteName = m_SEquipConf.icon_;
            m_Label_ItemName_0.text = string.Format("[{0}]{1}{2}[-]", PubMethod.GetQualityStringColor((byte)m_SEquipStrengthen.display_qual_),
                m_SEquipConf.name_,
                PubMethod.GetRealNameByQuality(string.Empty, (byte)m_SEquipStrengthen.display_qual_));
            m_Button_Awake_Reduce.isEnabled = false;
        }
        // Stars follow display_star_ of the current awaken row, by the same rule as the preview.
        for (int i = 0; i < m_starSprites_0.Count; ++i)
        {
            if (i < m_SEquipAwaken.display_star_)
                m_starSprites_0[i].gameObject.SetActive(true);
            else
                m_starSprites_0[i].gameObject.SetActive(false);
        }

        //右侧属性
        for (int i = 0; i < m_Obj_AttributeList.Count; ++i)
        {
            m_Obj_AttributeList[i].SetActive(false);
        }
        int index_0 = 0;
        string strName_0 = string.Empty;
        TGPropIconDataMap item_0 = null;
        string localString_0 = null;
        float nValue_0 = 0;
        int tempValue_0 = 0;

        // Same row rules as the preview, except that only a null property name skips the attribute
        // (an empty one does not) and values come straight from attri_value_.
        for (int i = 0; i < m_Equip.attrs_.Count; ++i)
        {
            if (index_0 >= m_Obj_AttributeList.Count)
                continue;

            if (m_Equip.attrs_[i].attri_index_ == 0)
                continue;

            strName_0 = EldaRaCore.GetIntance().getPropName(m_Equip.attrs_[i].attri_index_);
            item_0 = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
            if (item_0 == null || strName_0 == null)
                continue;

            m_Obj_AttributeList[index_0].SetActive(true);

            localString_0 = TGLocalDataManager.GetLocalDataMap<LanguageMap>().Translate(strName_0);
            if (item_0.GetPropIconData(strName_0) != null)
            {
                var strPath_0 = item_0.GetPropIconData(strName_0).m_icon;
                m_AttributeList_Sprite_PropIcon[index_0].spriteName = strPath_0;
            }

            //根据属性知道这个属性是整数型还是百分比型
            if ("final_add_damage_rate_" == strName_0 || "final_minus_damage_rate_" == strName_0 ||
                m_Equip.attrs_[i].value_type_ == (byte)GameClient.EquipValueType.EquipValueType_Percent ||
                m_Equip.attrs_[i].value_type_ == (byte)GameClient.EquipValueType.EquipValueType_FixedPercent)
            {
                // Same percent formatting as the preview, so a stored 0.25 gives 2500, then 25,
                // shown as "+25%".
                nValue_0 = m_Equip.attrs_[i].attri_value_ * 10000;
                tempValue_0 = (int)(nValue_0);
                nValue_0 = tempValue_0 / 100.0f;
                m_AttributeList_Label_Num[index_0].text = string.Format("+{0}%", nValue_0);
            }
            else
            {
                // The stored value is truncated to an integer before formatting.
                nValue_0 = (int)(m_Equip.attrs_[i].attri_value_);
                m_AttributeList_Label_Num[index_0].text = string.Format("+{0}", nValue_0);
            }

            if (localString_0 != null)
            {
                m_AttributeList_Label_Name[index_0].text = string.Format("{0}:", localString_0);
            }
            index_0++;
        }
        m_starGrid_0.Reposition();
    }

    /// <summary>
    /// Clears the references and lists, destroys the cost item's slot through
    /// BreakItemInfo.Destroy, then destroys the panel's root GameObject. The instance cannot be
    /// used again afterwards, since its lists and widgets are null.
    /// </summary>
    public void Destroy()
    {
        m_Equip = null;
        m_SEquipConf = null;
        m_SEquipAwaken = null;
        m_SEquipStrengthen = null;

        Obj_Max = null;
        Label_BG = null;
        Sprite_WBG_0 = null;
        Obj_0 = null;
        Obj_1 = null;
        m_Label_ItemName_0 = null;
        m_Equipment_0 = null;
        Sprite_QualityBox_0 = null;
        Sprite_ItemIcon_0 = null;
        Label_Lv_0 = null;
        m_starGrid_0 = null;
        m_starSprites_0.Clear();
        m_starSprites_0 = null;
        m_Obj_AttributeList.Clear();
        m_Obj_AttributeList = null;
        m_AttributeList_Label_Name.Clear();
        m_AttributeList_Label_Name = null;
        m_AttributeList_Sprite_PropIcon.Clear();
        m_AttributeList_Sprite_PropIcon = null;
        m_AttributeList_Label_Num.Clear();
        m_AttributeList_Label_Num = null;

        m_Label_ItemName_1 = null;
        m_Equipment_1 = null;
        Sprite_QualityBox_1 = null;
        Sprite_ItemIcon_1 = null;
        Label_Lv_1 = null;
        m_starGrid_1 = null;
        m_starSprites_1.Clear();
        m_starSprites_1 = null;
        m_Obj_New_AttributeList.Clear();
        m_Obj_New_AttributeList = null;
        m_New_AttributeList_Label_Name.Clear();
        m_New_AttributeList_Label_Name = null;
        m_New_AttributeList_Sprite_PropIcon.Clear();
        m_New_AttributeList_Sprite_PropIcon = null;
        m_New_AttributeList_Label_Num.Clear();
        m_New_AttributeList_Label_Num = null;

        m_Item_0 = null;
        m_Button_Awake = null;
        m_Label_BG_0 = null;

        m_Button_Awake_Reduce = null;

        m_BreakItemInfo.Destroy();
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
