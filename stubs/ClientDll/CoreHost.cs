// The host's side of the native core's stand-in (stubs/ClientDll), not ClientDll functions: what
// Player and the tests hand the core or take from it. takeTextInputs gives the text commands the game
// sent; each put* setter puts a record in one of the core's tables, which the core hands out as its
// getters would (a null or negative key empties that table); Message builds a server message as the
// core hands it on. One declaration for both hosts (Player's `put` and `message`, the tests' Boot).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

public static class CoreHost
{
    // The text commands the game handed the core since the last call, one a line.
    [DllImport("ClientDll")]
    static extern IntPtr takeTextInputs();

    public static string TakeTextInputs()
    {
        return Marshal.PtrToStringUTF8(takeTextInputs());
    }

    [DllImport("ClientDll")]
    public static extern void putGlobalVar(string name, double value);

    [DllImport("ClientDll")]
    public static extern void putActivityIndexItem(GameClient.SActivityIndexItem item);

    // A hero's equipment slot as the core's tables give it: the slot's state and the item it wants.
    [DllImport("ClientDll")]
    public static extern void putEquipItem(int card, byte slot, int state, ushort item);

    // A row of the core's star table: the fragments and coins to the star after that one (255 empties it).
    [DllImport("ClientDll")]
    public static extern void putCardStarData(byte star, int nextFragments, int nextCoin);

    // A row of the core's fate table: a hero's bond at that index and level, by its name.
    [DllImport("ClientDll")]
    public static extern void putFateData(int card, int index, int level, string name);

    // A record of the core's scene table, as getSceneData gives it.
    [DllImport("ClientDll")]
    public static extern void putSceneData(GameClient.SSceneData scene);

    // Whether a family activity is on (0 the prayer, 1 the god blessing, 2 the robbers): 1 is on.
    [DllImport("ClientDll")]
    public static extern void putFamilyActivityOpen(int type, int open);
    // A day's row of the core's sign-in table, as getSignInData gives it.
    [DllImport("ClientDll")]
    public static extern void putSignInData(int day, GameClient.SSignInData data);

    // A task of the core's activity items (a commerce event's rows), as getActivityItemByItemID gives it.
    [DllImport("ClientDll")]
    public static extern void putActivityItem(GameClient.SActivityItem item);
    // The PvP match the core has open: its row of the PvP table and its window's begin and end.
    [DllImport("ClientDll")]
    public static extern void putPvpMatch(GameClient.SPvpData row, long begin, long end);

    // A colour plan of a fashion's part (by the fashion's guid), as getSColorStyleData gives it.
    [DllImport("ClientDll")]
    public static extern void putColorStyleData(int fashion, int type, int plan, string name);

    // A land of a player's farm (by the player's database id), as getFarmInfo gives it.
    [DllImport("ClientDll")]
    public static extern void putFarmInfo(int player, GameClient.FarmDataInfo info);

    // A land's opening condition (by the land's id), as getFarmConfigData gives it.
    [DllImport("ClientDll")]
    public static extern void putFarmConfigData(int land, GameClient.SFarmConfig config);

    // A plant of the core's farm table (by its id), as getFarmPlantsData gives it.
    [DllImport("ClientDll")]
    public static extern void putFarmPlantsData(GameClient.FarmData plant);

    // A farm buff (by its id), as getFarmBufferTable gives it.
    [DllImport("ClientDll")]
    public static extern void putFarmBufferTable(int id, GameClient.SFarmBuffer buffer);

    // A farm buff the player bought (one row a purchase, the buyer's database id first), as getFarmBuffer lists them.
    [DllImport("ClientDll")]
    public static extern void putFarmBuffer(GameClient.SBuffData buff);

    // The reward a mine of that mineral type yields, as getMiningReward gives it.
    [DllImport("ClientDll")]
    public static extern void putMiningReward(int mineralType, GameClient.PlayerReward reward);

    // A scene game (by its type: duration, cost's currency and amount, name, icon, text and their images), as getSceneGameItem gives it.
    [DllImport("ClientDll")]
    public static extern void putSceneGameItem(int type, int duration, int moneyType, int moneyCount, string name, string icon, string desc, string nameImg, string descImg);

    // A reward of a scene game's result at a player level, after its others, as getSceneGameReward gives them.
    [DllImport("ClientDll")]
    public static extern void putSceneGameReward(int type, int level, int result, GameClient.PlayerReward reward);

    // A city of the barbarian invasion (by its id), as getSouthAttackData gives it (getSouthAttackSize counts them).
    [DllImport("ClientDll")]
    public static extern void putSouthAttackData(GameClient.SSouthAttack city);

    // The state of a battle of the invasion (by its field's id), as getSouthData gives it.
    [DllImport("ClientDll")]
    public static extern void putSouthData(int field, GameClient.SouthData data);

    // A battle of the invasion (by its field's id: the opponent's name, combat power, scene and node), as getSouthField gives it.
    [DllImport("ClientDll")]
    public static extern void putSouthField(GameClient.SFightFieldData field);

    // The first kill of a city of the invasion (by the city's id), as getSouthTrunkData gives it.
    [DllImport("ClientDll")]
    public static extern void putSouthTrunkData(int city, GameClient.SouthTrunkData data);

    // A hero's health in the invasion (by the camp asked for, 0 there), a share of his most (0 dead), as getSouthCardHPRate gives it.
    [DllImport("ClientDll")]
    public static extern void putSouthCardHPRate(int card, int crop, float rate);

    // A reward of the invasion's of that id (a battle's field, or a city's, a bounty's or a plot's reward id), after its others, as getSouthAttackReward gives them.
    [DllImport("ClientDll")]
    public static extern void putSouthAttackReward(int id, GameClient.PlayerReward reward);

    // A bounty of the invasion (by its id), as getSouthAchmentData gives it (getSouthAchmentSize counts them).
    [DllImport("ClientDll")]
    public static extern void putSouthAchmentData(GameClient.SouthAchment bounty);

    // The player's progress on a bounty (by its id: the count, 1 to claim, 2 claimed), as getSouthArchData gives it.
    [DllImport("ClientDll")]
    public static extern void putSouthArchData(int id, GameClient.SouthArchData data);

    // A city's plot (by the city's id): the plot's id and its reward's state (1 to claim, 2 claimed), as getSouthSecret gives them.
    [DllImport("ClientDll")]
    public static extern void putSouthSecret(int city, int plot, byte status);

    // A plot of the invasion (by its id), as getSouthSecretRandom gives it.
    [DllImport("ClientDll")]
    public static extern void putSouthSecretRandom(int id, GameClient.SouthSecretRandom plot);

    // A field's units, the player's side and the other (card sids, 0 an empty place), as getFieldUnits gives them.
    [DllImport("ClientDll")]
    public static extern void putFieldUnits(int field, [MarshalAs(UnmanagedType.LPArray, SizeConst = 32)] int[] own, [MarshalAs(UnmanagedType.LPArray, SizeConst = 32)] int[] other);

    // The player's record of a field: its stars, its count today, its open state and its chest flag, as getUserFieldData gives them.
    [DllImport("ClientDll")]
    public static extern void putUserFieldData(int field, byte score, byte dailyCount, int openFlag, int chestFlag);

    // A hero's health in the expedition (by the camp asked for, 1 there), a share of his most (0 dead), as getPlayerCardDeadFlag gives it.
    [DllImport("ClientDll")]
    public static extern void putPlayerCardDeadFlag(int card, int crop, float rate);

    // The expedition's rival at that node, as getExpeditionInfo gives him.
    [DllImport("ClientDll")]
    public static extern void putExpeditionInfo(int node, GameClient.SExpeditionInfo info);
    // A card of the expedition's rival at that node (by its sid, up to 8), as getExpeditionInfo gives his line-up.
    [DllImport("ClientDll")]
    public static extern void putExpeditionCard(int node, GameClient.SCardDisplayInfo card);
    // The player's state of a scene's chest (1 taken), as getSceneChestState gives it.
    [DllImport("ClientDll")]
    public static extern void putSceneChestState(int scene, byte state);
    // A stage's entry state (0 open, FieldStatus's 3 and 5 not), as checkNodeField gives it by its scene and node.
    [DllImport("ClientDll")]
    public static extern void putNodeFieldState(int scene, int node, int state);
    // The price of a purchase by its kind and number (a donation's of the day, else 0), as getPlayerBuyCurrencyCost gives it.
    [DllImport("ClientDll")]
    public static extern void putPlayerBuyCurrencyCost(int type, int times, int cost);
    // The purchases of a kind the player has made today, as getPlayerBuyCurrencyTime gives them.
    [DllImport("ClientDll")]
    public static extern void putPlayerBuyCurrencyTime(int type, int times);
    // A rune recast's cost by the rune's colour (the item and how many), as getRuneRecastCostItem gives it.
    [DllImport("ClientDll")]
    public static extern void putRuneRecastCostItem(int color, int item, int num);
    // The range of a rune's property by the rune's colour and the property (its least and most value), as getRunePropRange gives it.
    [DllImport("ClientDll")]
    public static extern void putRunePropRange(int color, int prop, float min, float max);
    // The recruitment's costs of one draw and of ten of a kind, as getLotteryCardCostNum gives them (none empties them).
    [DllImport("ClientDll")]
    public static extern void putLotteryCardCostNum(GameClient.ELotteryCardType kind, int one, int ten);
    // The recruitment's free draws of a kind left today and the seconds until the next is free, as getLottery*CardFree* give them (none empties them).
    [DllImport("ClientDll")]
    public static extern void putLotteryCardFree(GameClient.ELotteryCardType kind, int num, int cd);

    // A hero's rank-up row from that rank, as getSOfficialRankUp gives it.
    [DllImport("ClientDll")]
    public static extern void putOfficialRankUp(int card, byte rank, GameClient.SOfficialRankUp row);

    // A skill's row by its id (a level of its raw skill), as getSSkillData gives it.
    [DllImport("ClientDll")]
    public static extern void putSkillData(GameClient.SSkillData skill);

    // The cost of a skill slot's level, as getSSkillLevelData gives it.
    [DllImport("ClientDll")]
    public static extern void putSkillLevelData(int slot, byte level, GameClient.SSkillLevelData cost);

    // A hero level's experience to the next, as getSCardExpData gives it.
    [DllImport("ClientDll")]
    public static extern void putCardExpData(int level, GameClient.SCardExpData row);

    // Another player's info, as getPersonalInfo gives it by his id.
    [DllImport("ClientDll")]
    public static extern void putPersonalInfo(long player, GameClient.SPersonalInfo_Pack info);

    // A card of another player's line-up of that army, after those put before, as getPersonalLineupCard gives them.
    [DllImport("ClientDll")]
    public static extern void putPersonalLineupCard(long player, byte army, GameClient.PersonCardDetail card);

    // A pet's row at that star, as getSPetStarData gives it.
    [DllImport("ClientDll")]
    public static extern void putPetStarData(int pet, int star, GameClient.SPetStarData row);

    // A pet's row at that awakening rank, as getSPetAwakenData gives it.
    [DllImport("ClientDll")]
    public static extern void putPetAwakenData(int pet, int rank, GameClient.SPetAwakenData row);

    // A pet level's experience to the next, as getSPetExpData gives it.
    [DllImport("ClientDll")]
    public static extern void putPetExpData(int level, GameClient.SPetExpData row);

    // The pets bound to a card, its three slots (0 an empty one), as getCardCombinePets gives them.
    [DllImport("ClientDll")]
    public static extern void putCardCombinePets(int card, [MarshalAs(UnmanagedType.LPArray, SizeConst = 3)] int[] pets);

    // A rune strengthening level's row, as getRuneStrengthenData gives it (the highest put is the most).
    [DllImport("ClientDll")]
    public static extern void putRuneStrengthenData(int level, GameClient.SFuwenStrengthenData row);

    // A row of the core's artifact quality table, costing coins and an item; the player's weapon stands at the first row's level.
    [DllImport("ClientDll")]
    public static extern void putWeaponQuality(int level, int coin, int item, int itemCount);

    // A field of the core's field table, as getSFightField gives it and getSNodeField by its scene's name and node.
    [DllImport("ClientDll")]
    public static extern void putFightField(GameClient.SFightFieldData field);

    // A scene's record of the core's activity table, as getSActiviryData gives it.
    [DllImport("ClientDll")]
    public static extern void putActivtyData(GameClient.SActivtyData data);

    // A record of the core's limit-system table, as getLimitSystemData gives it.
    [DllImport("ClientDll")]
    public static extern void putLimitSystemData(GameClient.SLimitSystemData data);

    // A row of the core's player-level table, as getSPlayerExpData gives it for that level.
    [DllImport("ClientDll")]
    public static extern void putPlayerExpData(int level, GameClient.SPlayerExpData data);
    // An equipment's rows in the core's tables: its config, its strengthen row at that level and
    // its awaken row at that star.
    [DllImport("ClientDll")]
    public static extern void putEquipConf(int equip, byte level, byte star, GameClient.SEquipConf conf, GameClient.SEquipStrengthen strengthen, GameClient.SEquipAwaken awaken);

    // A row of the core's generals' level table, and one of their team table: a team of a group, by
    // its name, with its three generals and their gifts.
    [DllImport("ClientDll")]
    public static extern void putLoyalData(GeneralLevelData level, GameClient.LoyalTeamField team);

    // A fashion of the core's fashion table, as getSFashionData gives it by its guid.
    [DllImport("ClientDll")]
    public static extern void putFashionData(GameClient.SFashionData fashion);

    // The player's arena record, as getChallegeInfo gives it.
    [DllImport("ClientDll")]
    public static extern void putChallegeInfo(GameClient.SChallegePlayer player);
    // An arena rank reward (by its guid), as getChallegeMaxSortRewardAll lists them.
    [DllImport("ClientDll")]
    public static extern void putChallegeMaxSortReward(GameClient.SChallegeMaxSortReward reward);
    // An arena daily reward (by its guid), as getChallegeEverydayRewardAll lists them.
    [DllImport("ClientDll")]
    public static extern void putChallegeEverydayReward(GameClient.SChallegeEverydayReward reward);
    // The player's equipped title, as getEuipSmartName gives it.
    [DllImport("ClientDll")]
    public static extern void putEuipSmartName(GameClient.SSmartNameData title);
    // The core's conquest config, as getConquerConf gives it.
    [DllImport("ClientDll")]
    public static extern void putConquerConf(SConquerConf conf);
    // A card of the core's card table, as getSCardData gives it by its sid (its name, model, initial star...).
    [DllImport("ClientDll")]
    public static extern void putCardData(GameClient.SCardData card);
    // A talent of the core's artifact talent tree on that page, its text and its first level's row.
    [DllImport("ClientDll")]
    public static extern void putWeaponTalent(int page, GameClient.SSpeWeaponTalentLevel talent, string desc, GameClient.WeaponTalentAttrLevel row);

    // An item of the core's item table, as getSItemData gives it by its sid.
    [DllImport("ClientDll")]
    public static extern void putItemData(GameClient.SItemData item);

    // A pet of the core's pet table, as getSPetData gives it by its sid.
    [DllImport("ClientDll")]
    public static extern void putPetData(GameClient.SPetData pet);

    // A star image of the player's, as getStarImageDataByGuid gives it by that guid.
    [DllImport("ClientDll")]
    public static extern void putStarImageData(int guid, GameClient.SStarImageData image);

    // A training platform, as getPracticedData gives it by its guid (getPracticedDataCount counts them).
    [DllImport("ClientDll")]
    public static extern void putPracticedData(GameClient.SPracticedData platform);

    // A drop-ranking exchange item, as getDropRankItem gives it by its guid, with its reward.
    [DllImport("ClientDll")]
    public static extern void putDropRankItem(GameClient.SDropRankItemData item, GameClient.PlayerReward reward);

    // A title the player holds, as getSmartNameList lists it and getSmartNameData gives it by its id.
    [DllImport("ClientDll")]
    public static extern void putSmartName(GameClient.SSmartNameData title);

    // The player's real-time PvP record (his camp, score, counts), as getHuLaoPvpInfo gives it.
    [DllImport("ClientDll")]
    public static extern void putHuLaoPvpInfo(GameClient.SPlayerArena info);

    // A reward of the real-time PvP gift of that drop type, after its others, as showHuLaoExReward gives them.
    [DllImport("ClientDll")]
    public static extern void putHuLaoExReward(byte dropType, GameClient.PlayerReward reward);

    // A real-time PvP record of the player's, after the others, as getPvpFightRecord lists them.
    [DllImport("ClientDll")]
    public static extern void putPvpFightRecord(GameClient.SPvpRecord record);

    // A rolling record of the open match, after the others, as getNowMatchPvpRollRecord lists them.
    [DllImport("ClientDll")]
    public static extern void putNowMatchPvpRollRecord(GameClient.SPvpRollRecord record);

    // How many times a VIP level may use a function (GameClient.EVipFuncType), as getVipFuncNum gives it.
    [DllImport("ClientDll")]
    public static extern void putVipFuncNum(int vipLevel, int funcType, int num);

    // A treasure chest, as getChestData gives it by its guid (getChestDataCount counts them).
    [DllImport("ClientDll")]
    public static extern void putChestData(GameClient.SChestData chest);

    // A premium chest's cost row, as getSeniorChestCostData gives it by its id.
    [DllImport("ClientDll")]
    public static extern void putSeniorChestCost(GameClient.SSeniorChestCostItem cost);

    // A reward of the first top-up row of that id, after its others, as getFirstChargeRewardActivityItemItem gives the row.
    [DllImport("ClientDll")]
    public static extern void putFirstChargeReward(int item, GameClient.PlayerReward reward);

    // A lucky-day draw of that activity type (GameClient.ActivityType), as getSerialLuckActInfo gives
    // it: its flags, its step and its two lists of eight drop ids (a negative type empties the table).
    [DllImport("ClientDll")]
    public static extern void putSerialLuckActInfo(int actType, byte isOpen, byte getFlag, byte curStep,
        [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] int[] dropOrder, [MarshalAs(UnmanagedType.LPArray, SizeConst = 8)] int[] showList);

    // A lucky-day reward, as getLuckRewardInfo gives it by the activity type and the drop id.
    [DllImport("ClientDll")]
    public static extern void putLuckRewardInfo(int actType, int dropId, GameClient.PlayerReward reward);

    // A carnival task, as getCarnivalItemDatas lists it (by its id).
    [DllImport("ClientDll")]
    public static extern void putCarnivalItemData(GameClient.SCarnivalItemsData item);

    // The carnival's point rewards, as getCarnivalConfigData gives them.
    [DllImport("ClientDll")]
    public static extern void putCarnivalConfigData(GameClient.SCarnivalConfigData config);

    // A holiday carnival task, as getHolidayCarnivalItemDatas lists it (by its id).
    [DllImport("ClientDll")]
    public static extern void putHolidayCarnivalItemData(GameClient.SHolidayCarnivalItemsData item);

    // A holiday carnival's point rewards, as getHolidayCarnivalConfigData lists them (by their index).
    [DllImport("ClientDll")]
    public static extern void putHolidayCarnivalConfigData(GameClient.SHolidayCarnivalConfigData config);

    // A login day's reward (by the day and activity type, 0 the login days), after its others, and the day's gift flag (1 taken), as getActivityReward gives them; null puts the flag alone.
    [DllImport("ClientDll")]
    public static extern void putActivityReward(int day, int actType, int giftFlag, GameClient.PlayerReward reward);

    // An online-time reward, as getOnlineRewardData gives it by its id (getOnlineRewardDataIds lists them in the order put).
    [DllImport("ClientDll")]
    public static extern void putOnlineRewardData(GameClient.SOnlineRewardActivityItem item);

    // A reward of the combat-power ranking's tier (by type, 0 a rank and 1 a power goal, and value), after its others, as getFightRankReward gives them.
    [DllImport("ClientDll")]
    public static extern void putFightRankReward(int type, int value, GameClient.PlayerReward reward);

    // A tab of the combat-power ranking (by its type, as EFightRankDialogType names it: its name and text), as getFightRankConfig gives it.
    [DllImport("ClientDll")]
    public static extern void putFightRankConfig(GameClient.SFightRankConfig config);

    // The share gift's rewards, as getShareAGiftData gives them by its guid.
    [DllImport("ClientDll")]
    public static extern void putShareAGiftData(GameClient.SShareGiftRewards gift);

    // A pray-lots rank tier of a kind (by its first rank), as getPrayLotsRankData lists the kind's in the order put.
    [DllImport("ClientDll")]
    public static extern void putPrayLotsRankData(int type, GameClient.SPrayLotsRankAward award);

    // The pray-lots reward for a number of hits, as getPrayLotsHitReward gives it.
    [DllImport("ClientDll")]
    public static extern void putPrayLotsHitReward(int hit, GameClient.PlayerReward reward);

    // A server message's bytes as the core hands them on: line 0, a module, the command id, then the
    // fields (long, byte, uint, float, a string as a uint16 byte count and UTF-8, any other an int).
    public static byte[] Message(EMsgCmdID cmd, params object[] fields)
    {
        var bytes = new List<byte>();
        bytes.AddRange(BitConverter.GetBytes(0));
        bytes.AddRange(BitConverter.GetBytes((ushort)1));
        bytes.AddRange(BitConverter.GetBytes((int)cmd));
        foreach (object field in fields)
        {
            bytes.AddRange(field is long l ? BitConverter.GetBytes(l) : field is byte b ? new[] { b } : field is uint u ? BitConverter.GetBytes(u)
                : field is float f ? BitConverter.GetBytes(f) : field is string text
                ? BitConverter.GetBytes((ushort)System.Text.Encoding.UTF8.GetByteCount(text)).Concat(System.Text.Encoding.UTF8.GetBytes(text)) : BitConverter.GetBytes((int)field));
        }
        return bytes.ToArray();
    }

    // A row of the core's family level table, as getFamilyTableCell gives it by its level.
    [DllImport("ClientDll")]
    public static extern void putFamilyTableCell(GameClient.FamilyTableCell cell);

    // The prayer's row of a level, as getFamilyPrayCell gives it.
    [DllImport("ClientDll")]
    public static extern void putFamilyPrayCell(int lev, GameClient.FamilyPrayCell cell);

    // How many members of a rank a family of that level may have, as getFamilyRankMemberNum gives it.
    [DllImport("ClientDll")]
    public static extern void putFamilyRankMemberNum(int lev, int rank, int num);

    // The top level of a family building (by Family_Build_Def), as getFamilyBuildMaxLev gives it.
    [DllImport("ClientDll")]
    public static extern void putFamilyBuildMaxLev(int build, int lev);

    // A strengthen promotion row, as getEnhancePromotionDatas lists it (by its id).
    [DllImport("ClientDll")]
    public static extern void putEnhancePromotion(GameClient.SEnhancePromotion row);

    // A shop's goods, as getShopItemData gives them by their guid, and their price in that shop
    // (EShopType), as getShopItemPrice gives it: its currency and the price.
    [DllImport("ClientDll")]
    public static extern void putShopItemData(GameClient.EShopType shopType, GameClient.SShopItem item, GameClient.ECostType costType, int price);

    // A shop's discount in a discount activity (by its id), as getShopDiscountActivityItemByShopType gives it.
    [DllImport("ClientDll")]
    public static extern void putShopDiscountActivityItem(GameClient.EShopType shopType, int activity, GameClient.SShopDiscountActivityUnitData unit);

    // A shop's state in the discount activity (by the shop's type): the purchases discounted so far and the state (above 0 while it runs), as getShopDiscountActivityStateByShopType gives them.
    [DllImport("ClientDll")]
    public static extern void putShopDiscountActivityState(int shopType, int progress, int stat);

    // A shop's refresh cost and its currency (by the shop's type), as getShopRefreshCost and getShopRefreshCostType give them.
    [DllImport("ClientDll")]
    public static extern void putShopRefreshCost(int shopType, GameClient.ECostType costType, int cost);

    // The item that may pay for a shop's refresh (by the shop's type), as getShopRefreshSubstitudeItem gives it.
    [DllImport("ClientDll")]
    public static extern void putShopRefreshSubstitudeItem(int shopType, GameClient.SShopRefreshSubstitudeItem item);

    // How many purchases of a kind (its VIP function type: 2 the coins) a day allows, as getAllBuyCurrencyTime gives it.
    [DllImport("ClientDll")]
    public static extern void putAllBuyCurrencyTime(int type, int times);

    // The coins a coin purchase gives (by how many purchases in a row), as getAllRewardCoin gives them.
    [DllImport("ClientDll")]
    public static extern void putAllRewardCoin(int serial, int coin);

    // A group-buy row, as getGroupPurchaseDatas lists it (by its label id).
    [DllImport("ClientDll")]
    public static extern void putGroupPurchaseData(GameClient.SGroupPurchaseConfigInfo row);

    // A top-up gift row, as getRechargeHaveGiftItemItem gives it by its guid (getRechargeHaveGiftItemIds lists them).
    [DllImport("ClientDll")]
    public static extern void putRechargeHaveGiftItem(GameClient.SRechargeHaveGiftData gift);

    // A day's daily discount, as getSDailyDiscountDayItem gives it by its day (getSDailyDiscountDayItemIds lists them).
    [DllImport("ClientDll")]
    public static extern void putDailyDiscountDayItem(GameClient.SDailyDiscountDayItem day);

    // A daily discount offer, as getSDailyDiscountDetailItem gives it by its item id.
    [DllImport("ClientDll")]
    public static extern void putDailyDiscountDetailItem(GameClient.SDailyDiscountDetailItem item);

    // The dice board's round record (the three-round prize's rewards), as getTravelChinaDataInfo gives it.
    [DllImport("ClientDll")]
    public static extern void putTravelChinaDataInfo(GameClient.STravelChinaDataInfo info);

    // A square of the dice board in a round, as getTravelChinaItemsInfo lists the round's (in the order put, by its index).
    [DllImport("ClientDll")]
    public static extern void putTravelChinaItem(int round, GameClient.CTravelChinaItems item);
}
