/*
 * Singleton that builds and shows the card tips dialog. ShowTips first makes sure the four tips
 * prefabs are loaded through the asset bundle pool. bundleCall stores them in prefabGoDict, which
 * the tips widget classes also read, and replays ShowTips with the stored data. The data comes
 * either from an owned card in the card bag, at current or initial values, or from another
 * player's lineup entry passed as head data. Both builders fill the six stats named in
 * m_needShowProps plus the card's skills, and one dialog instance is reused until HideTips
 * destroys it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardTipsDialogMgr
{
    private static CardTipsDialogMgr instance;
    private List<string> m_needShowProps;
    /// <summary>
    /// Keys of the prefabs that the tips classes look up in prefabGoDict once loading is done.
    /// </summary>
    private string[] prefabPathArray =
    {
        "CardTipsDialog/CardTipsCardProp",
        "CardTipsDialog/CardTipsCardSkill",
        "CardTipsDialog/CardTipsDialog",
        "CardTipsDialog/CardTipsDialogSkillTips"
    };

    private CardTipsDialogMgr()
    {
        // The six stat keys, in display order. GetCardTipsDialogDataByHeadData indexes its
        // six-slot props array by this order, so the list and those slots must stay aligned.
        m_needShowProps = new List<string>();
        m_needShowProps.Add("hp_max_");
        m_needShowProps.Add("speed_");
        m_needShowProps.Add("attack_[1]");
        m_needShowProps.Add("attack_[2]");
        m_needShowProps.Add("defence_[1]");
        m_needShowProps.Add("defence_[2]");
    }

    public static CardTipsDialogMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new CardTipsDialogMgr();
        }
        return instance;
    }

    private CardTipsDialogUI m_cardTipsDialogUi;

    /// <summary>
    /// Bundle load callback: keeps the loaded prefabs and reruns ShowTips with whatever m_data
    /// holds at that moment.
    /// </summary>
    private void bundleCall(Dictionary<string, Object> Dic, AssetBundlePool.FailureHandler _FailureHandler, params object[] _param)
    {
        prefabGoDict = Dic;

        ShowTips(m_data);
    }

    public Dictionary<string, Object> prefabGoDict;
    private CardTipsDialogData m_data;

    public void ShowTips(CardTipsDialogData data)
    {
        // Without prefabs this starts a load. The dialog is built here only if prefabGoDict is set
        // by then; otherwise bundleCall builds it when it replays the request.
        if (prefabGoDict == null)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(prefabPathArray, bundleCall);
        }
        m_data = data;

        if (prefabGoDict != null)
        {
            // Reuses the open dialog, and recreates it if HideTips cleared it or its GameObject
            // was destroyed, which Unity reports as null.
            if (m_cardTipsDialogUi == null || m_cardTipsDialogUi.gameObject == null)
            {
                m_cardTipsDialogUi = new CardTipsDialogUI();
            }
            m_cardTipsDialogUi.SetData(data);
        }
    }

    public void ShowTips(int cardId)
    {
        ShowTips(cardId,false);
    }

    
    public void ShowTips(int cardId, bool initProp)
    {
        ShowTips(GetCardTipsDialogData(cardId, initProp));
    }

    public void ShowTipsByHeadData(NormalCardHeadData data,long p_Id,byte type, string leadName)
    {
        ShowTips(GetCardTipsDialogDataByHeadData(data, p_Id, type, leadName));
    }

    /// <summary>
    /// Destroys the dialog and drops the reference, so the next ShowTips builds a new one.
    /// </summary>
    public void HideTips()
    {
        if (m_cardTipsDialogUi != null)
        {
            m_cardTipsDialogUi.Destroy();
        }
        m_cardTipsDialogUi = null;
    }

    /// <summary>
    /// Builds tips for a card in the local card bag. If the card is not found, the result has no
    /// head data, stats or skills.
    /// </summary>
    private CardTipsDialogData GetCardTipsDialogData(int cardId, bool initProp)
    {
        CardTipsDialogData data = new CardTipsDialogData();
        var gameCard = GameClient.game_client_.card_bag_.getGameCard(cardId);
        if (gameCard != null)
        {
            // In initial mode the head uses the template's initial star, rank 1 and level 1;
            // otherwise it uses the owned card's star, rank and level.
            data.cardHeadData =
                PubMethod.GetNormalCardHeadData(gameCard.card_data_, initProp ? gameCard.card_data_.init_star_ : gameCard.game_card_.card_star_level_, initProp ? (byte)1 : gameCard.game_card_.card_official_rank_, initProp ? 1 : gameCard.game_card_.card_level_,false);
            string cardName = gameCard.card_data_.cardName_;
            // The leader card takes the player's name when a player exists. A ranked name from
            // GetRealNameByQuality is used only outside initial mode.
            if (GameClient.game_client_.isLeaderCard(cardId))
            {
                cardName = GameClient.game_client_.player_ != null ? GameClient.game_client_.player_.playerName_ : cardName;
            }
            data.cardHeadData.CardName = initProp ? cardName : PubMethod.GetRealNameByQuality(cardName, gameCard.game_card_.card_official_rank_);
            data.fightNum = initProp ? 0 : GameClient.game_client_.getUnitZhanLi(cardId);
            data.forceType = PubMethod.GetForceTypeIcon(gameCard.card_data_.force_type_);
            data.attackType = PubMethod.GetCardAttackTypeName(gameCard.card_data_.attack_type_);
            data.attributeType = ((GameClient.ECardArrtibuteType)gameCard.card_data_.attribute_id_).ToString();

            #region set prop data
            List<CardTipsCardPropData> propDataList = new List<CardTipsCardPropData>();
            TGPropIconDataMap iconMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
            LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            var props = new double[100];
            double[] props2 = new double[100];
            if (initProp)
            {
                // Initial mode reads base stats into props and lets the call set fightNum, which
                // was 0 above. Otherwise current stats are read, and the values shown come from
                // props2.
                GameClient.game_client_.getUnitInitProps(cardId, props, ref data.fightNum);
            }else
            {
                GameClient.game_client_.getUnitProps(cardId, props, props2);
            }

            for (int i = 0; i < m_needShowProps.Count; i++)
            {
                string propName = m_needShowProps[i];
                CardTipsCardPropData propData = new CardTipsCardPropData();
                if (languageMap != null)
                {
                    propData.propName = languageMap.Translate(propName, true);
                }
                if (iconMap != null)
                {
                    TGPropIconData propIconData = iconMap.GetPropIconData(propName);
                    propData.propIcon = propIconData != null ? propIconData.m_icon : string.Empty;
                }

                int propIndex = GameClient.game_client_.getPropIndex(propName);
                // An index outside the 100 buffer slots leaves the value at 0.
                if (propIndex >= 0 && propIndex < 100)
                {
                    propData.propValue = initProp ? (int)props[propIndex] : (int)props2[propIndex];
                }

                propDataList.Add(propData);
            }
            data.propDataList = propDataList;
            #endregion

            #region set skill data
            List<CardTipsCardSkillData> skillsDataList = new List<CardTipsCardSkillData>();
            CardTipsCardSkillData skillData = null;
            foreach (var v in gameCard.official_rank_skill_)
            {
                skillData = new CardTipsCardSkillData();
                skillData.cardId = cardId;
                // In initial mode every skill counts as open at level 1. Otherwise a skill is open
                // when its flag_ is 0, and it keeps its shown level.
                skillData.isOpen = initProp ? true : v.Value.flag_ == 0;
                skillData.skillData = GameClient.game_client_.getSkillData(v.Value.skill_data_.skill_id_,
                    initProp ? 1 : v.Value.skill_data_.skill_show_level_);
                skillsDataList.Add(skillData);
            }
            data.skillDataList = skillsDataList;
            #endregion
        }
        return data;
    }
    /// <summary>
    /// Builds tips from another player's lineup, found by p_Id and type. Stats, skill levels and
    /// fight value come from the entry whose card_sid_ matches HeadData.Id. With duplicates the
    /// last match wins; with no match they stay 0.
    /// </summary>
    private CardTipsDialogData GetCardTipsDialogDataByHeadData(NormalCardHeadData HeadData, long p_Id,byte type,string leadName)
    {
        int []props = new int[6];
        int []skillslev = new int[4];
        CardTipsDialogData data = new CardTipsDialogData();

        var personCardDetails = GameClient.getPersonalLineupList(p_Id, type);
        GameClient.PersonCardDetail cardDetail = null;
        for (var i = 0; i < personCardDetails.Count; i++)
        {
            if (HeadData.Id== personCardDetails[i].card_sid_)
            {
                cardDetail = personCardDetails[i];
            }
        }
        if (cardDetail != null)
        {
            props[0] = cardDetail.hp_;
            props[1] = cardDetail.speed_;
            props[2] = cardDetail.phy_atk_;
            props[3] = cardDetail.magic_atk_;
            props[4] = cardDetail.phy_def_;
            props[5] = cardDetail.magic_def_;

            skillslev[0] = cardDetail.skill_lev_0;
            skillslev[1] = cardDetail.skill_lev_1;
            skillslev[2] = cardDetail.skill_lev_2;
            skillslev[3] = cardDetail.skill_lev_3;

            data.fightNum = cardDetail.fightability_;
        }
        // Ids 1990 to 1993 take leadName as their card name, and this also changes the passed
        // HeadData object.
        if (HeadData.Id >= 1990 && HeadData.Id <= 1993)
        {
            HeadData.CardName = leadName;
        }      
        data.cardHeadData = HeadData;

        #region set SkillData

        int[] skills = new int[10];
        int skill_count = EldaRaCore.GetIntance().getCardSkills(HeadData.Id, skills);

        List<CardTipsCardSkillData> skillsDataList = new List<CardTipsCardSkillData>();
        for (int i = 0; i < skill_count; i++)
        {
            // Slot 0 is skipped and slot i uses skill level i-1, so only slots 1 to 4 can produce
            // entries. With skill_count 6, slots 1 to 4 are used and slot 5 fails the length
            // check. A skill is open when its level is above 0, and ids with no skill data are
            // dropped.
            if(i != 0 && i - 1 < skillslev.Length)
            {
                CardTipsCardSkillData skillData = new CardTipsCardSkillData();
                GameClient.SSkillData skillObj = EldaRaCore.GetIntance().getSkillData(skills[i], skillslev[i - 1]);               
                if (skillObj != null)
                {
                    skillData.isOpen = skillslev[i - 1] >0 ? true: false;
                    skillData.cardId = HeadData.Id;
                    skillData.skillData = skillObj;
                    skillsDataList.Add(skillData);
				}
                
            }
        }

        data.skillDataList = skillsDataList;
        #endregion

        // Force, attack and attribute types come from the card template; without a template they
        // stay unset.
        GameClient.SCardData cardata = GameClient.game_client_.getCardData(HeadData.Id);
        if (cardata != null)
        {
            data.forceType = PubMethod.GetForceTypeIcon(cardata.force_type_);
            data.attackType = PubMethod.GetCardAttackTypeName(cardata.attack_type_);
            data.attributeType = ((GameClient.ECardArrtibuteType)cardata.attribute_id_).ToString();
        }

        #region set prop data
        List<CardTipsCardPropData> propDataList = new List<CardTipsCardPropData>();
        TGPropIconDataMap iconMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();

        for (int i = 0; i < m_needShowProps.Count; i++)
        {
            string propName = m_needShowProps[i];
            CardTipsCardPropData propData = new CardTipsCardPropData();
            if (languageMap != null)
            {
                propData.propName = languageMap.Translate(propName, true);
            }
            if (iconMap != null)
            {
                TGPropIconData propIconData = iconMap.GetPropIconData(propName);
                propData.propIcon = propIconData != null ? propIconData.m_icon : string.Empty;
            }

            // Stat i takes props slot i, in this order: hp, speed, physical attack, magic attack,
            // physical defence, magic defence. This matches the order of m_needShowProps.
            propData.propValue = props[i];

            propDataList.Add(propData);
        }

        data.propDataList = propDataList;
        #endregion

        return data;
    }
}
