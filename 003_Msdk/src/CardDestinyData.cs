/*
 * Turns card "destiny" (命格) records into display data: each record comes from a server SFateData
 * struct or from a CSV row. The constructor and initWithStr fill the fields. GetRealDesc and
 * GetIconList then build colored text and icon lists from them, using live card, pet and
 * activation data from GameClient. The colored text is assembled by GetCardNames, GetPetNames,
 * GetMainCardName and GetEffectDescWithColor. Most of these methods take a destinyLevel argument,
 * which is compared with the record's own level to pick colors and which entries to show.
 * CardDestinyDataMap fetches records through GameClient.getFateData, one record per destiny id and
 * level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// 卡牌缘分配置数据结构
/// </summary>
[Serializable]
public class CardDestinyData : LocalDataBase
{
    /// <summary>
    /// Format strings that wrap text in a color tag, with {0} replaced by the text: gray marks
    /// inactive entries, yellow marks highlighted ones, green marks activated cards.
    /// </summary>
    private const string COLOR_GRAY = "[b2b2b2]{0}[-]";
    private const string COLOR_YELLOW = "[ffe957]{0}[-]";
    private const string COLOR_GREEN = "[5aff7d]{0}[-]";

    public int cardId;                             //卡牌ID
    public int destinyId;                          //命格ID
    public int level;                              //命格等级
    public int destinyType;                        //命格类型
    public string destinyName;                     //命格名称
    public string description;                     //描述
    public string effectDesc;                      //命格效果
    /// <summary>
    /// Holds only positive ids, because both loading paths drop zero and negative values.
    /// </summary>
    public List<int> destinyIds;                   //命格关联的ID列表
    public List<int> petIds;                       //命格关联的伙伴ID列表

    public CardDestinyData()
    {
        destinyIds = new List<int>();
        petIds = new List<int>();
    }

    /// <summary>
    /// Builds a record from server fate data; callers in CardDestinyDataMap pass only non-null
    /// data.
    /// </summary>
    public CardDestinyData(GameClient.SFateData sFateData)
    {
        // On null input every field keeps its default, so destinyIds and petIds stay null, because
        // this constructor does not run the parameterless one.
        if (null == sFateData)
        {
            return;
        }

        cardId = sFateData.card_id_;
        destinyId = sFateData.index_;
        level = sFateData.level_;
        destinyType = sFateData.fate_type_;
        // Null or empty server strings become string.Empty, so the three text fields are never
        // null after this constructor.
        destinyName = string.IsNullOrEmpty(sFateData.fate_name_) ? string.Empty : sFateData.fate_name_;
        description = string.IsNullOrEmpty(sFateData.fate_des_) ? string.Empty : sFateData.fate_des_;
        effectDesc = string.IsNullOrEmpty(sFateData.fate_effect_) ? string.Empty : sFateData.fate_effect_;

        // 命格关联的ID列表
        destinyIds = new List<int>();
        // Only positive ids are kept, so need_cards {12, 0, 0, 0} gives destinyIds {12};
        // select_pets_ below is filtered the same way.
        for (int i = 0; i < sFateData.need_cards.Length; ++i)
        {
            int id = sFateData.need_cards[i];
            if (id > 0)
            {
                destinyIds.Add(id);
            }
        }

        // 命格关联的伙伴ID列表
        petIds = new List<int>();
        for (int i = 0; i < sFateData.select_pets_.Length; ++i)
        {
            int id = sFateData.select_pets_[i];
            if (id > 0)
            {
                petIds.Add(id);
            }
        }
    }

    /// <summary>
    /// CSV layout: column 0 is the card id, 2 the destiny id, 3 the level, 4 to 6 the name,
    /// description and effect texts, and 8 to 11 the linked card ids. Columns 1 and 7 are not read,
    /// and destinyType and petIds are not set here.
    /// </summary>
    public override void initWithStr(string strData, char splitChar = ',')
    {
        string[] strArr = strData.Split(splitChar);
        cardId = getInt(strArr[0]);
        destinyId = getInt(strArr[2]);
        level = getInt(strArr[3]);
        destinyName = strArr[4];
        description = strArr[5];
        effectDesc = strArr[6];

        destinyIds = new List<int>();
        // Reads at most four linked ids from columns 8 to 11 and stops early if the row has fewer
        // columns.
        for (int i = 8; i < 12; ++i)
        {
            if (i >= strArr.Length)
            {
                break;
            }
            int v = getInt(strArr[i].Trim());
            if (v > 0)
            {
                destinyIds.Add(v);
            }
        }
    }

    /// <summary>
    /// 获取卡牌名称，用于置灰的组合
    /// </summary>
    /// <returns></returns>
    public string GetCardNames()
    {
        // Lists the main card and then each linked card, joined by "/", with each name green if
        // that card is activated and gray otherwise; cards with no data or an empty name are
        // skipped. For example, an active card A and an inactive card B give
        // "[5aff7d]A[-]/[b2b2b2]B[-]", and no usable cards give string.Empty.
        string strCardNames = string.Empty;
        
        List<int> cardIds = new List<int>();
        cardIds.Add(cardId);
        cardIds.AddRange(destinyIds);
        for (int i = 0; i < cardIds.Count; ++i)
        {
            string name = string.Empty;
            GameClient.SCardData sCardData = GameClient.game_client_.getCardData(cardIds[i]);
            if (null != sCardData)
            {
                // The card's activation state, looked up by its card_sid_, decides which of the
                // two colors is used.
                bool bActived = PubMethod.CheckCardActived(sCardData.card_sid_);
                name = sCardData.cardName_;
                if (!string.IsNullOrEmpty(name))
                {
                    name = bActived ? string.Format(COLOR_GREEN, name) : string.Format(COLOR_GRAY, name);
                    strCardNames += name + "/";
                }
            }
        }
        // Removes the trailing "/" left by the last name appended.
        if (strCardNames.Length > 0)
        {
            strCardNames = strCardNames.Remove(strCardNames.Length - 1);
        }
        return strCardNames;
    }

    /// <summary>
    /// 获取伙伴名称，用于置灰的组合
    /// </summary>
    /// <returns></returns>
    public string GetPetNames(int destinyLevel)
    {
        // Joins pet names with "或". A pet is listed when destinyLevel is below this record's
        // level, or when it matches, by pet_sid_, one of the pets that
        // GameClient.getCardCombinePets returns for the local client and this card. If that lookup
        // returns null, no pet is listed and the result is empty.
        int[] combinePets = GameClient.getCardCombinePets(GameClient.game_client_.local_client_id_, cardId);
        bool bHasActivePet = false;

        string strPetNames = string.Empty;
        for (int i = 0; i < petIds.Count; ++i)
        {
            string name = string.Empty;
            GameClient.SPetData sPetData = GameClient.getPetData(petIds[i]);
            if (null != sPetData)
            { 
                name = sPetData.petName_;
                if (!string.IsNullOrEmpty(name) && null != combinePets)
                {
                    // Reset for each pet, so one match never carries over to the next pet.
                    bHasActivePet = false;
                    for (int j = 0; j < combinePets.Length; j++)
                    {
                        GamePet gamePet = PetDataHelper.GetGamePetByPid(combinePets[j]);
                        if (null != gamePet && null != gamePet.pet_data_ && gamePet.pet_data_.pet_sid_ == sPetData.pet_sid_)
                        {
                            bHasActivePet = true;
                        }
                    }
                    // With level 3 and destinyLevel 2, every named pet is listed; with
                    // destinyLevel 3, only pets matched in combinePets are listed.
                    if (destinyLevel < level || bHasActivePet)
                    {
                        strPetNames += name + "或";
                    }
                }
            }
        }
        // "或" is a single char, so removing the last char drops the trailing separator.
        if (strPetNames.Length > 0)
        {
            strPetNames = strPetNames.Remove(strPetNames.Length - 1);
        }
        return strPetNames;
    }

    /// <summary>
    /// 获取主人预命名称，变黄色
    /// </summary>
    /// <returns></returns>
    public string GetMainCardName()
    {
        // Always returns a yellow-wrapped string; an unknown card yields the tag around an empty
        // name, "[ffe957][-]".
        string name = string.Empty;
        GameClient.SCardData sCardData = GameClient.game_client_.getCardData(cardId);
        if (null != sCardData)
        {
            name = sCardData.cardName_;
        }
        return string.Format(COLOR_YELLOW, name);
    }

    public string GetNameWithColor(int destinyLevel)
    {
        // Any positive destinyLevel shows the name in yellow; zero or a negative value shows it in
        // gray.
        return destinyLevel > 0 ? string.Format(COLOR_YELLOW, destinyName) : string.Format(COLOR_GRAY, destinyName);
    }

    public string GetRealDesc(int destinyLevel = 0)
    {
        // description is a format string. Types 0 and 1 fill {0} with the card names, and type 3
        // fills {0} with the main card and {1} with the pet names. Both cases then append the
        // effect text. Any other type returns string.Empty.
        string strDesc = string.Empty;
        if (destinyType == 0 || destinyType == 1)
        {
            strDesc = string.Format(description, GetCardNames());
            strDesc += GetEffectDescWithColor(destinyLevel);
        }
        else if (destinyType == 3)
        {
            strDesc = string.Format(description, GetMainCardName(), GetPetNames(destinyLevel));
            strDesc += GetEffectDescWithColor(destinyLevel);
        }
        return strDesc;
    }

    public string GetEffectDescWithColor(int destinyLevel)
    {
        // The effect text turns yellow once destinyLevel reaches this record's level: with level
        // 3, destinyLevel 3 gives yellow and destinyLevel 2 gives plain text.
        return level > destinyLevel ? effectDesc : string.Format(COLOR_YELLOW, effectDesc);
    }

    /// <summary>
    /// 获取图标数据列表
    /// </summary>
    /// <returns></returns>
    public List<PetCommonItemUIBaseData> GetIconList(int destinyLevel)
    {
        // The main card icon is always first. Types 0 and 1 add the linked cards, type 3 adds
        // pets, and other types return only the main card.
        List<PetCommonItemUIBaseData> baseDataList = new List<PetCommonItemUIBaseData>();
        baseDataList.Add(new PetCommonItemUIBaseData(GameClient.ERewardType.REWARD_TYPE_CARD, cardId, null));

        if (destinyType == 0 || destinyType == 1) // 助阵
        {
            for (int i = 0; i < destinyIds.Count; i++)
            {
                baseDataList.Add(new PetCommonItemUIBaseData(GameClient.ERewardType.REWARD_TYPE_CARD, destinyIds[i], null));
            }
        }
        else if (destinyType == 3) // 伙伴
        {
            // A positive destinyLevel shows the pets actually combined with this card, with their
            // awaken rank. Otherwise it shows the configured petIds, with -1 passed in place of a
            // rank.
            if (destinyLevel > 0)
            {
                int[] combinePets = GameClient.getCardCombinePets(GameClient.game_client_.local_client_id_, cardId);
                if (null != combinePets)
                {
                    for (int i = 0; i < combinePets.Length; i++)
                    {
                        GamePet gamePet = PetDataHelper.GetGamePetByPid(combinePets[i]);
                        if (null != gamePet && null != gamePet.pet_data_ && null != gamePet.game_pet_)
                        {
                            baseDataList.Add(new PetCommonItemUIBaseData(GameClient.ERewardType.REWARD_TYPE_PET, (int)gamePet.pet_data_.pet_sid_, (int)gamePet.game_pet_.pet_awaken_rank_));
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < petIds.Count; i++)
                {
                    baseDataList.Add(new PetCommonItemUIBaseData(GameClient.ERewardType.REWARD_TYPE_PET, petIds[i], -1));
                }
            }
        }
        return baseDataList;
    }

}

/// <summary>
/// 命格表查找辅助类
/// </summary>
public class CardDestinyDataMap
{
    /// <summary>
    /// 根据一个卡牌ID从命格表查找出这张卡牌命格的各个级别。
    /// 主要用于打开卡牌命格界面或者根据卡牌命格技能查找命格技能的各个级别从而绘制各个级别图标框用。
    /// </summary>
    /// <param name="cardId"></param> 卡牌ID(网络上层传过来的CardDestinyId)
    /// <returns></returns>
    public static List<CardDestinyData> GetDataListByCardId(int cardId)
    {
        // Gathers the level-1 record for destiny ids 0 to 5 of one card. Ids with no record are
        // skipped, so the list may have gaps and may be empty.
        List<CardDestinyData> dataList = new List<CardDestinyData>();
        for (int i = 0; i < 6; i++)
        {
            CardDestinyData firstData = GetFirstDataById(cardId, i);
            if (null != firstData)
            {
                dataList.Add(firstData);
            }
        }
        return dataList;
    }

    /// <summary>
    /// 根据一个卡牌的命格ID从命格表查找出这张卡牌命格的各个级别。
    /// 主要用于提升花费界面用
    /// </summary>
    /// <param name="cardId"></param> 卡牌ID
    /// <param name="destinyId"></param> 卡牌命格ID
    /// <returns></returns>
    public static List<CardDestinyData> GetDataListById(int cardId, int destinyId)
    {
        List<CardDestinyData> dataList = new List<CardDestinyData>();
        // Tries levels 1 to 6 and keeps each level that exists, in ascending order.
        for (int i = 1; i < 7; i++)
        {
            CardDestinyData data = GetDataByIdAndLevel(cardId, destinyId, i);
            if (null != data)
            {
                dataList.Add(data);
            }
        }
        return dataList;
    }

    public static CardDestinyData GetFirstDataById(int cardId, int destinyId)
    {
        return GetDataByIdAndLevel(cardId, destinyId, 1);
    }

    public static CardDestinyData GetDataByIdAndLevel(int cardId, int destinyId, int level)
    {
        CardDestinyData cardDestinyData = null;
        // Returns null when getFateData finds no record for this card, destiny id and level.
        GameClient.SFateData fateData = GameClient.getFateData(cardId, destinyId, level);
        if (null != fateData)
        {
            cardDestinyData = new CardDestinyData(fateData);
        }
        return cardDestinyData;
    }
}
