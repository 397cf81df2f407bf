/*
 * Static helpers that read the player's pet bag and the static pet tables and turn them into
 * display records. These include pet item lists, character info for models, colored display names,
 * sort comparisons, type text, the follow-pet choice, a card-equip check and destiny rows. Lookups
 * return an empty list, an empty string or null when the bag or record is missing. The model
 * resource and icons switch to the human form through PetBeHuman: the table's be-human rank must
 * be positive and the awaken rank must have reached it.
 */
using System;
using System.Collections.Generic;

public static class PetDataHelper
{
    /// <summary>
    /// One record per bag entry, unsorted. PetItemDataComparison can be used to order the list.
    /// </summary>
    public static List<PetItemData> GetAllPetItemData()
    {
        List<PetItemData> allList = new List<PetItemData>();

        PetBag petBag = EldaRaCore.GetIntance().pet_bag_;
        if (petBag != null && petBag.sid_pets_ != null)
        {
            foreach (var item in petBag.sid_pets_)
            {
                PetItemData petItemData = new PetItemData(item.Value);
                allList.Add(petItemData);
            }
        }

        return allList;
    }

    /// <summary>
    /// Returns null when there is no bag or no pet with this pid.
    /// </summary>
    public static PetItemData GetPetItemDataByPid (int pid)
    {
        PetItemData petItemData = null;
        PetBag petBag = EldaRaCore.GetIntance().pet_bag_;
        if (petBag != null)
        {
            GamePet gamePet = petBag.getGamePet(pid);
            if (gamePet != null)
            {
                petItemData = new PetItemData(gamePet);
            }
        }
        return petItemData;
    }

    public static GamePet GetGamePetByPid(int pid)
    {
        GamePet gamePet = null;
        PetBag petBag = EldaRaCore.GetIntance().pet_bag_;
        if (petBag != null)
        {
            gamePet = petBag.getGamePet(pid);
        }
        return gamePet;
    }

    /// <summary>
    /// A pet_sid_ of zero or less means no pet and returns null. Otherwise the name is always
    /// shown.
    /// </summary>
    public static PetCharacterInfo GetPetCharacterInfo(GameClient.Locate_PlayerInfo_Pack gps_player)
    {
        PetCharacterInfo petCharacterInfo = null;

        if (gps_player.pet_sid_ > 0)
        {
            petCharacterInfo = new PetCharacterInfo();
            petCharacterInfo.resName = GetPetResBySidAndARank(gps_player.pet_sid_, gps_player.pet_awaken_rank_);
            petCharacterInfo.name = gps_player.pet_name_;
            petCharacterInfo.showName = true;
        }

        return petCharacterInfo;
    }

    public static string GetPetResBySidAndARank(int sid, int awakenRank)
    {
        var sPetData = GameClient.getPetData(sid);
        return GetPetResBySPetDataAndARank (sPetData, awakenRank);
    }

    /// <summary>
    /// Returns an empty string when the table data is null.
    /// </summary>
    public static string GetPetResBySPetDataAndARank(GameClient.SPetData sPetData, int awakenRank)
    {
        string result = string.Empty;
        if (sPetData != null)
        {
            result = PetBeHuman(awakenRank, sPetData.be_human_awaken_rank_) ? sPetData.humanModelRes_ : sPetData.normalModelRes_;
        }
        return result;
    }

    /// <summary>
    /// Returns null when gamePet or its game_pet_ is missing.
    /// </summary>
    public static PetCharacterInfo GetPetCharacterInfo (GamePet gamePet, bool showName)
    {
        PetCharacterInfo petCharacterInfo = null;

        if (gamePet != null && gamePet.game_pet_ != null)
        {
            petCharacterInfo = new PetCharacterInfo();
            petCharacterInfo.resName = GetPetResBySPetDataAndARank(gamePet.pet_data_, gamePet.game_pet_.pet_awaken_rank_);
            petCharacterInfo.name = gamePet.game_pet_.petName_;
            petCharacterInfo.showName = showName;
        }

        return petCharacterInfo;
    }

    /// <summary>
    /// Builds the colored name, a space, then the awaken rank and rank tail wrapped in the yellow
    /// color markup. For rank 5 this is "[c]Name[-] " + colorYellow + "5" + awakenRankTail + "[-]".
    /// </summary>
    public static string GetNameWithQualityAndRank(byte quality, string name, int awakenRank)
    {
        return string.Format("{0} {3}{1}{2}[-]", GetNameWithQuality(quality, name), awakenRank, PetPredefine.awakenRankTail, PetPredefine.colorYellow);
    }

    public static string GetNameWithQuality(byte quality, string name)
    {
        return string.Format("[{0}]{1}[-]", PubMethod.GetQualityStringColor(quality), name);
    }

    /// <summary>
    /// With a be-human rank of 0 the result is never true. With a be-human rank of 3, awaken rank 2
    /// gives false and 3 gives true.
    /// </summary>
    public static bool PetBeHuman(int awakenRank, int beHumanAwakenRank)
    {
        return PetCanBeHuman(beHumanAwakenRank) && (awakenRank >= beHumanAwakenRank);
    }

    public static bool PetCanBeHuman(int beHumanAwakenRank)
    {
        return beHumanAwakenRank > 0;
    }

    /// <summary>
    /// Sorts nulls last and protected pets first. It then orders by higher level, higher awaken
    /// rank, higher star level and higher quality, and finally by lower sid. The negated CompareTo
    /// is what makes those keys descending.
    /// </summary>
    public static int PetItemDataComparison(PetItemData a, PetItemData b)
    {
        int result = 0;

        if (a == null && b == null)
        {
            result = 0;
        }
        else if (a == null)
        {
            result = 1;
        }
        else if (b == null)
        {
            result = -1;
        }
        else if (a.protecting != b.protecting && a.protecting)
        {
            result = -1;
        }
        else if (a.protecting != b.protecting && b.protecting)
        {
            result = 1;
        }
        else if (a.level != b.level)
        {
            result = -a.level.CompareTo(b.level);
        }
        else if (a.awakenRank != b.awakenRank)
        {
            result = -a.awakenRank.CompareTo(b.awakenRank);
        }
        else if (a.starLevel != b.starLevel)
        {
            result = -a.starLevel.CompareTo(b.starLevel);
        }
        else if (a.quality != b.quality)
        {
            result = -a.quality.CompareTo(b.quality);
        }
        else if (a.sid != b.sid)
        {
            result = a.sid.CompareTo(b.sid);
        }
        else
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// Sorts nulls last and synthesizable fragments first, then by higher quality, then by lower
    /// sId.
    /// </summary>
    public static int PetFragmentDataComparison(PetFragmentData a, PetFragmentData b)
    {
        int result = 0;

        if (a == null && b == null)
        {
            result = 0;
        }
        else if (a == null)
        {
            result = 1;
        }
        else if (b == null)
        {
            result = -1;
        }
        else if (a.canSynthesis != b.canSynthesis && a.canSynthesis)
        {
            result = -1;
        }
        else if (a.canSynthesis != b.canSynthesis && b.canSynthesis)
        {
            result = 1;
        }
        else if (a.quality != b.quality)
        {
            result = -a.quality.CompareTo(b.quality);
        }
        else if (a.sId != b.sId)
        {
            result = a.sId.CompareTo(b.sId);
        }
        else
        {
            result = 0;
        }

        return result;
    }

    /// <summary>
    /// The enum name is the LanguageMap key. Without the map, the raw name is returned.
    /// </summary>
    public static string GetPetTypeStr(GameClient.EPetType type)
    {
       var petTypeStr = type.ToString();
       var localMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
       if (localMap != null)
       {
          petTypeStr = localMap.Translate(petTypeStr, true);
       }
       return petTypeStr;
    }

    /// <summary>
    /// A negative stored setting means the player's show pet is used; otherwise the stored value is
    /// looked up as a pid.
    /// </summary>
    public static GamePet GetPlayerFollowPet()
    {
        GamePet gamePet = null;
        var petSid = PreserveSetting.GetInstance().PetFollow;
        if (petSid < 0)
        {
            gamePet = EldaRaCore.GetIntance().getPlayerShowPet();
        }
        else
        {
            gamePet = GetGamePetByPid(petSid);
        }
        return gamePet;
    }

    /// <summary>
    /// True only when the system is open (empty warning string), the card's protect slot is not
    /// filled, and at least one bag pet is combined with no card. A null or too-short pet array
    /// counts as unprotected.
    /// </summary>
    public static bool CheckCardCanEquipPet(int cardId, int index = 0)
    {
        bool result = false;

        var warnResult = PubMethod.CheckSysOpenWithWarningString(GameClient.ELimitSystemType.PET_EQUIP_PROTECT_SYSTEM, true, true);
        if (string.IsNullOrEmpty(warnResult))
        {
            bool isCardProtected = false;
            var cardPets = GameClient.getCardCombinePets(GameClient.game_client_.local_client_id_, cardId);
            if (cardPets != null && cardPets.Length > index)
            {
                isCardProtected = cardPets[(int)PetIndex.ProtectIndex] > 0;
            }
            if (!isCardProtected)
            {
                var petBag = EldaRaCore.GetIntance().pet_bag_;
                if (petBag != null && petBag.sid_pets_ != null)
                {
                    foreach (var item in petBag.sid_pets_)
                    {
                        int combCardId = 0;
                        // combCardId starts at 0, so a pet the lookup leaves unchanged counts as
                        // free.
                        GameClient.getPetCombineCardId(GameClient.game_client_.local_client_id_, item.Value.game_pet_.pet_pid_, ref combCardId);
                        if (combCardId <= 0)
                        {
                            result = true;
                            break;
                        }
                    }
                }
            }
        }

        return result;
    }

    /// <summary>
    /// Makes one row per distinct card id and fate index. showLevel is the card's stored fate level
    /// when positive, else 1. realLeve takes that level only for protectCardId, else 0, and a
    /// positive realLevel overrides it on every row. Example: card 10, index 2, level 3:
    /// protectCardId 10 gives 3, protectCardId 0 gives 0, realLevel 5 gives 5. Cards missing from
    /// the bag are skipped.
    /// </summary>
    public static List<PetDestinyItemData> GetPetDestinyItemData(int petSid, int protectCardId = 0, int realLevel = -1)
    {
        int showLevel = 0;
        List<PetDestinyItemData> retList = new List<PetDestinyItemData>();
        List<GameClient.SFateData> fateDataList = GameClient.getPetFateDatas(GameClient.game_client_.local_client_id_, petSid);
        for (int i = 0; i < fateDataList.Count; i++)
        {
            // The fate list can hold several entries for one card and index with different levels,
            // so repeats are skipped here.
            if (!retList.Exists(destiny => destiny.destinyData.cardId == fateDataList[i].card_id_ && destiny.destinyData.destinyId == fateDataList[i].index_))
            {
                GameCard card = GameClient.game_client_.card_bag_.getGameCard(fateDataList[i].card_id_);
                if (card != null && card.fate_data != null)
                {
                    PetDestinyItemData data = new PetDestinyItemData();
                    if (card.fate_data.ContainsKey(fateDataList[i].index_) && card.fate_data[fateDataList[i].index_] > 0)
                    {
                        showLevel = card.fate_data[fateDataList[i].index_];
                        data.realLeve = protectCardId == fateDataList[i].card_id_ ? card.fate_data[fateDataList[i].index_] : 0;
                    }
                    else
                    {
                        showLevel = 1;
                        data.realLeve = 0;
                    }

                    if (realLevel > 0)
                    {
                        data.realLeve = realLevel;
                    }

                    // Picks the entry for this card and index at the displayed level.
                    GameClient.SFateData fateData = fateDataList.Find(fateData1 => fateData1.card_id_ == fateDataList[i].card_id_ && fateData1.index_ == fateDataList[i].index_ && fateData1.level_ == showLevel);
                    data.destinyData = new CardDestinyData(fateData);
                    retList.Add(data);
                }
            }
        }

        return retList;
    }
}
