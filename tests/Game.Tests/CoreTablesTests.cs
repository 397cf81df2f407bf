using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The jobs that wait on a table of the core's (items, pets, cards, star images, training platforms,
// drop-ranking items, titles, the PvP record, VIP counts, chests, first top-up rows): the table put
// with its CoreHost setter, as Player's `put` does, then the job through the game's own screens.
[Collection("GameClient")]
public class CoreTablesTests
{
    static EldaRaCore Lobby(params (string, double)[] coreGlobals)
    {
        EldaRaCore core = Boot.ToLobby("Liu", coreGlobals);
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        Boot.Sent();
        return core;
    }

    static void Open(GameClient.ELimitSystemType system)
    {
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(system));
        EngineLoop.RunFrames(30);
    }

    static void AddItem(EldaRaCore core, int id, int sid, int count)
    {
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, id, sid, count);
    }

    // A hero as the core adds him: his card by its sid, at that star level, with his first skill.
    static void AddCard(EldaRaCore core, int sid, byte star)
    {
        var skills = new IntPtr[4];
        skills[0] = Boot.Native(new GameClient.SUnitSkill { pskill_data_ = Boot.Native(new GameClient.SSkillData { skill_id_ = 11 }) });
        Boot.Core<ClientImport.ThandleAddCard>("set_handleAddCard")(core.local_client_id_, Boot.Native(new GameClient.SGameCard
            { card_sid_ = sid, card_level_ = 1, card_star_level_ = star, pskills_ = skills, pequips_ = new IntPtr[6] }));
    }

    // A click on that object under the first active one of the parent's name, then a few frames.
    static void Click(string parent, string name)
    {
        Assert.True(UICamera.Click(Boot.Find(parent).GetGameObjectByName(name)));
        EngineLoop.RunFrames(5);
    }

    static string Label(string parent, string name)
    {
        return Boot.Find(parent).GetGameObjectByName(name).GetComponent<UILabel>().text;
    }

    // An item the core adds shows in the bag with its name, its texts and its price.
    [Fact]
    public void AnItemTheCoreAddsShowsInTheBagWithItsNameAndDetail()
    {
        EldaRaCore core = Lobby();
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, itemName_ = "Ore", itemDesc_ = "A lump of ore", itemOtherDesc_ = "Smelted into swords", sell_coin_ = 40 });
        AddItem(core, 7, 301, 5);
        Open(GameClient.ELimitSystemType.ELST_BAG);
        Assert.Equal("5", Boot.Text("Label_ItemCount"));
        Assert.Equal("Ore", Boot.Text("Label_ItemName"));
        Assert.Equal("[85d8ff]A lump of ore[-]", Boot.Text("Label_InfoCotent"));
        Assert.Equal("Smelted into swords", Boot.Text("Label_DecripContent"));
        Assert.Equal("40", Boot.Text("Label_SalePrice"));
    }

    // A hero of the core's card table, all his initial star's fragments held, is listed by
    // his name; his recruitment costs his initial star's coins, and the core's answer reveals him.
    [Fact]
    public void AHeroOfTheCardTableIsRecruitedForHisInitialStarsCoins()
    {
        EldaRaCore core = Lobby();
        CoreHost.putCardData(new GameClient.SCardData { card_sid_ = 1001, cardName_ = "Zhao", cardRes_ = "Hero_1001", init_star_ = 1, fragment_id_ = 20001 });
        CoreHost.putCardStarData(0, 10, 100);
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 20001, itemName_ = "Zhao's fragment" });
        AddItem(core, 8, 20001, 10);
        AddCard(core, 1001, 0);
        Open(GameClient.ELimitSystemType.ELST_CARD);
        Boot.Sent();
        Assert.Equal("可招募", Boot.Text("Label_Hero_FragmentInfo"));
        Assert.Equal("Zhao", Boot.Text("Label_Name"));

        // short of the coins: not recruited; the confirmation shows the cost (CommonWindowTips.csv)
        Boot.Click("0");
        Assert.Equal(new[] { "100", "招募武将" }, Boot.Find("Con_Comtent").GetComponentsInChildren<UILabel>().Select(label => label.text));
        Boot.Click("Btn_Right");
        Assert.Empty(Boot.Sent());
        Boot.Core<ClientImport.ThandleCoinChange>("set_handleCoinChange")(core.local_client_id_, 100);
        Boot.Click("0");
        Boot.Click("Btn_Right");
        Assert.Equal(new[] { "activeCard 1001" }, Boot.Sent());
        Boot.Core<ClientImport.ThandleCardAcitveOk>("set_handleCardActiveOk")(core.local_client_id_, 1001);
        EngineLoop.RunFrames(10);
        Assert.Equal("Zhao", Label("ShowHeroDialog", "Label_CardName"));
    }

    // A hero with stars, his equipment's slots each wanting an item of the core's table, is
    // listed by his name and opens his detail screen.
    [Fact]
    public void AHeroWithStarsIsListedAndOpensHisDetail()
    {
        EldaRaCore core = Lobby();
        CoreHost.putCardData(new GameClient.SCardData { card_sid_ = 1002, cardName_ = "Guan", cardRes_ = "Hero_1002", init_star_ = 1 });
        for (byte slot = 0; slot < 6; slot++)
        {
            CoreHost.putItemData(new GameClient.SItemData { item_sid_ = (ushort)(401 + slot) });
            CoreHost.putEquipItem(1002, slot, (int)GameClient.EquipmentState.EQUIPMENT_CANGET, (ushort)(401 + slot));
        }
        CoreHost.putCardStarData(2, 20, 200);
        AddCard(core, 1002, 2);
        Open(GameClient.ELimitSystemType.ELST_CARD);
        Assert.Equal("[FFFFFF]Guan[-][FFFFFF]", Boot.Text("Label_Name"));
        Boot.Click("Button_Upgrade", 30);
        Assert.Equal(ESubSys.CARDINFO, core.CurSubSys);
        Assert.True(Boot.Shows("Guan[FFFFFF]"));
    }

    // The player's next star image, as the core's table holds it, is activated through the core.
    [Fact]
    public void TheNextStarImageIsActivatedThroughTheCore()
    {
        Lobby();
        CoreHost.putStarImageData(1, new GameClient.SStarImageData { image_name_ = "Tianji" });
        Open(GameClient.ELimitSystemType.ELST_PLAYER_SYS);
        Boot.Click("Toggle2", 20);
        Boot.Sent();
        Boot.Click("Btn_Activate");
        Assert.Equal(new[] { "playerImageActive 1" }, Boot.Sent());
    }

    // Stamina is bought while the player's VIP level allows more purchases than he has made
    // (the core's count), which its dialog shows; once he has made them all, the VIP window answers.
    [Fact]
    public void StaminaIsBoughtWithinTheVipCount()
    {
        Lobby(("GV_PlayerPointOwnMax", 100));
        CoreHost.putVipFuncNum(0, (int)GameClient.EVipFuncType.EVipFuncType_BuyPointTime, 2);
        CoreHost.putPlayerBuyCurrencyTime((int)emBuyCurrencyType.BUY_CURRENCY_TYPE_PLAYER_POINT, 1);
        Boot.Click("Btn_AddPower");
        Assert.Equal("1/2", Boot.Text("Type_BuyPlayPoint/Label_Time"));
        Boot.Click("Btn_Right");
        Assert.Equal(new[] { "buyPlayerPoint" }, Boot.Sent());

        CoreHost.putPlayerBuyCurrencyTime((int)emBuyCurrencyType.BUY_CURRENCY_TYPE_PLAYER_POINT, 2);
        Boot.Click("Btn_AddPower");
        Assert.Equal("2/2", Boot.Text("Type_BuyPlayPoint/Label_Time"));
        Boot.Click("Btn_Right");
        Assert.Empty(Boot.Sent());
        Assert.Equal("VIP等级不足", Boot.Text("TipWindowDialog/Label_Title"));
    }

    // A title the player holds is listed on the titles screen and equipped through the core.
    [Fact]
    public void AHeldTitleIsListedAndEquipped()
    {
        Lobby();
        CoreHost.putSmartName(new GameClient.SSmartNameData { name_id_ = 5, smart_name_ = "Hero of Changban", name_desc_ = "Speed +5", name_get_desc_ = "Win at Changban" });
        CoreHost.putEuipSmartName(new GameClient.SSmartNameData { name_id_ = 4, smart_name_ = "Novice" }); // the one worn, shown above the player's figure until the core's answer
        Boot.Click("Sprite_HeadIcon", 20);
        Boot.Click("Btn_TitleManager");
        Boot.Sent();
        Assert.Equal("Hero of Changban", Boot.Text("Label1"));
        Click("TitleBtn", "TitleBtn");
        Assert.Equal("Speed +5", Boot.Text("Deslabel"));
        Click("TitleManagerSys", "Btn_OK");
        Assert.Equal(new[] { "equipSmartName 5" }, Boot.Sent());
    }

    // A held title picked and then hidden is only hidden through the core, not equipped.
    [Fact]
    public void APickedTitleThatIsThenHiddenIsNotEquipped()
    {
        Lobby();
        CoreHost.putSmartName(new GameClient.SSmartNameData { name_id_ = 5, smart_name_ = "Hero of Changban", name_desc_ = "Speed +5", name_get_desc_ = "Win at Changban" });
        Boot.Click("Sprite_HeadIcon", 20);
        Boot.Click("Btn_TitleManager");
        Boot.Sent();
        Click("TitleBtn", "TitleBtn");
        Click("TitleManagerSys", "HideTitle");
        Click("TitleManagerSys", "Btn_OK");
        Assert.Equal(new[] { "hideSmartName" }, Boot.Sent());
    }

    // The training platforms show from the core's table, locked, with the price that unlocks
    // them; short of the price, the diamond shortage's tip shows; unlocking one goes to the core.
    [Fact]
    public void TheTrainingPlatformsShowAndOneIsUnlocked()
    {
        EldaRaCore core = Lobby();
        CoreHost.putPracticedData(new GameClient.SPracticedData { page_ = 1, guid_ = 1, unlcok_money_ = 100, unlcok_level_ = 5, p_model_ = 1, p_pos_ = "0#0#0" });
        Open(GameClient.ELimitSystemType.ELST_PRACTICED_SYSTEM);
        EngineLoop.RunFrames(30);
        Boot.Sent();
        Assert.Equal("5级解锁", Boot.Text("Label_Level"));
        Assert.Equal("100解锁", Boot.Text("Label_Price"));

        Boot.Core<ClientImport.ThandlePlayerLevelUp>("set_handlePlayerLevelUp")(core.local_client_id_, 0, 5, 0);
        // short of the diamonds: the shortage's tip (CommonWindowTips.csv), which its cancel closes
        Boot.Click("Button_Unlock");
        Assert.Equal("钻石不足", Boot.Text("Label_Title"));
        Boot.Click("Btn_Left");
        Assert.Null(Boot.Find("TipWindowDialog"));
        Boot.Core<ClientImport.ThandleMoneyChange>("set_handleMoneyChange")(core.local_client_id_, 100, 0);
        Boot.Click("Button_Unlock");
        Boot.Click("Btn_Right");
        Assert.Equal(new[] { "unlcokPlatform 1" }, Boot.Sent());
    }

    // The real-time PvP, with the player's camp in the core's record, asks for the camps' scores.
    [Fact]
    public void RealTimePvpWithACampAsksForTheCampsScores()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        CoreHost.putPvpMatch(new GameClient.SPvpData { pvp_type_ = 1, open_day_ = new int[7] }, now - 60, now + 600);
        CoreHost.putHuLaoPvpInfo(new GameClient.SPlayerArena { camp_flag_ = 1 });
        PVPNew.PVPSys.m_pvpOpenInfo = null;
        Assert.True(PVPNew.PVPSys.PVPHasOpen());
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType));
        Boot.RunUntil(() => core.CurSubSys == ESubSys.PVPSystem);
        EngineLoop.RunFrames(60);
        Assert.Contains("requestCampScore", Boot.Sent());
    }

    // The drop ranking's exchange rows, as the core's table holds their items, show their
    // counts left, and an exchange goes to the core.
    [Fact]
    public void TheDropRankingsExchangeRowsShowAndExchangeThroughTheCore()
    {
        EldaRaCore core = Lobby();
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, itemName_ = "Token" });
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 302, itemName_ = "Sword" });
        CoreHost.putDropRankItem(new GameClient.SDropRankItemData { guid_ = 1, activity_id_ = 1, cost_id_ = 301, cost_num_ = 5 },
            new GameClient.PlayerReward { reward_type_ = (byte)GameClient.ERewardType.ERewardType_Item, reward_id_ = 302, reward_count_ = 1 });
        long now = (long)GameClient.getDateSec();
        // 1, 0, the gathering's begin and end (over: the exchanges are open), now, the time left to
        // claim, the gathered item, 12 gathered, one row: its item 1, open, none exchanged, 3 left
        object[] state = { 1, 0, now - 7200, now - 60, now, 3600L, 301, 12, 1u, 1, 1, 0, 3 };
        Boot.Message(core, EMsgCmdID.CMD_DROP_RANK_ACTIVITY_INFO, state);
        Boot.Click("Button_DropItemRanking", 30);
        Boot.Message(core, EMsgCmdID.CMD_DROP_RANK_ACTIVITY_INFO, state);
        Boot.Sent();
        Assert.Equal("剩余次数:3/3", Boot.Text("Label_LastTimes"));
        Boot.Click("Button_Exchange");
        Assert.Equal(new[] { "exchangeDropRankRewards 1" }, Boot.Sent());
    }

    // The treasure hunt lists the core's chests by their titles.
    [Fact]
    public void TheTreasureHuntListsTheCoresChests()
    {
        EldaRaCore core = Lobby();
        CoreHost.putChestData(new GameClient.SChestData { guid_ = 1, p_title_ = "Silver chest", p_reward_type_ = "ERewardType_SilverKey", cost_num_ = 1 });
        CoreHost.putChestData(new GameClient.SChestData { guid_ = 2, p_title_ = "Gold chest", p_reward_type_ = "ERewardType_GoldKey", cost_num_ = 1 });
        Boot.Click("Button_LotteryBox", 30);
        Assert.Equal(ESubSys.LotteryBoxSys, core.CurSubSys);
        Assert.Equal(new[] { "Silver chest", "Gold chest" }, new[] { 0, 1 }.Select(i => Label("Box" + i, "Label_Title")));
    }

    // The premium chest shows the cost of the core's cost row that the server names, and the
    // opens left.
    [Fact]
    public void ThePremiumChestShowsItsCostRowsPrice()
    {
        EldaRaCore core = Lobby();
        CoreHost.putSeniorChestCost(new GameClient.SSeniorChestCostItem { id_ = 1, cost_type_ = (int)GameClient.ECostType.ECostType_DIAMOND, cost_count_ = 200 });
        Boot.Core<ClientImport.ThandleSeniorChestData>("set_handleSeniorChestData")(core.local_client_id_, 1, 3, 3600, 5);
        CoreHost.putActivityIndexItem(new GameClient.SActivityIndexItem { title_ = "", description_ = "", item_indexs_ = "", icon_ = "", corner_mark_ = "",
            activity_id_ = 900, activity_type_ = (int)GameClient.ActivityType.ActivityType_SeniorChest, activity_show_ = 1 });
        long now = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_ACTIVITY_SORT_INDEX, 0, 1, 900, (int)GameClient.ActivityType.ActivityType_SeniorChest, now - 60, now + 86400);
        Boot.Click("Button_Reward", 30);
        Assert.Equal("200", Label("Currency", "Label"));
        Assert.Equal("3/5", Boot.Text("NumLabel"));
    }

    // The first top-up panel shows the rewards of the core's row, and while the activity runs,
    // its recharge button.
    [Fact]
    public void TheFirstTopUpPanelShowsItsRowAndTheRechargeButton()
    {
        EldaRaCore core = Lobby();
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 302, itemName_ = "Sword" });
        CoreHost.putFirstChargeReward(1, new GameClient.PlayerReward { reward_type_ = (byte)GameClient.ERewardType.ERewardType_Item, reward_id_ = 302, reward_count_ = 1 });
        CoreHost.putFirstChargeReward(1, new GameClient.PlayerReward { reward_type_ = (byte)GameClient.ERewardType.ERewardType_Money, reward_count_ = 88 });
        var data = Boot.Core<ClientImport.ThandlePlayerFirstChargeData>("set_handlePlayerFirstChargeData");
        data(core.local_client_id_, (int)EFirstChargeStatus.EFirstChargeStatus_Running, 1);
        EngineLoop.RunFrames(2);
        Boot.Click("Button_FirstCharge");
        Assert.Contains("getFirstChargeData", Boot.Sent());
        data(core.local_client_id_, (int)EFirstChargeStatus.EFirstChargeStatus_Running, 1);
        EngineLoop.RunFrames(2);
        Assert.NotNull(Boot.Find("Button_Charge"));
        Transform items = Boot.Find("Con_Items").transform;
        Assert.Equal(new[] { "1", "88" }, new[] { 0, 1 }.Select(i => items.GetChild(i).gameObject.GetGameObjectByName("Label_ItemCount").GetComponent<UILabel>().text));
    }
}
