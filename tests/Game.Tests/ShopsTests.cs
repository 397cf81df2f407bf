using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// Shops, recharge and paid events, through the program as Player starts it: the
// lobby's buttons and the screens' own calls, the core's answers as its callbacks and its server
// messages. No purchase is granted by a click: the core's answer is what changes the screen.
[Collection("GameClient")]
public class ShopsTests
{
    // The lobby once its level has loaded.
    static EldaRaCore Lobby(params (string, double)[] coreGlobals)
    {
        EldaRaCore core = Boot.ToLobby("Liu", coreGlobals);
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        Boot.Sent();
        return core;
    }

    // The core's limits under which the lobby shows the VIP button (a player below level 10 and VIP 5).
    static readonly (string, double)[] VipButtonShown = { ("GV_VipPrivileteBtnLvLimit", 10), ("GV_VipPrivileteBtnVipLimit", 5) };

    // The last notice, faded or not.
    static string Flash()
    {
        GameObject camera = EldaRaCore.GetIntance().GetUICameraGO();
        return camera.GetGameObjectByName("FlashDialog").GetComponentByName<UILabel>("Label_Content").text;
    }

    static long InAnHour()
    {
        return (long)GameClient.getDateSec() + 3600;
    }

    // The core's new stock of a shop: one item.
    static void Stock(EldaRaCore core, byte shopType)
    {
        IntPtr item = Marshal.AllocHGlobal(Marshal.SizeOf<GameClient.SShopRefreshedItem>());
        Marshal.StructureToPtr(new GameClient.SShopRefreshedItem { guid_ = 5 }, item, false);
        var items = new IntPtr[20];
        items[0] = item;
        Boot.Core<ClientImport.ThandleShopItemsRefreshed>("set_handleShopItemsRefreshed")(core.local_client_id_, shopType, 1, items, 0);
    }

    static void OpenShop(EldaRaCore core)
    {
        // as the lobby's shop button opens its shop
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_SHOP));
        EngineLoop.RunFrames(30);
    }

    // The stocked shop opens on its tab; while the core runs a discount for it (put as Player
    // puts it) the tab, the count and the goods show it, the count as the core's state says, until
    // the core's state says it is used up. A refresh shows its cost (the core's) and is asked of the
    // core once the player holds its currency.
    [Fact]
    public void TheStockedShopOpensWithItsTabAndARefreshAsksTheCore()
    {
        EldaRaCore core = Lobby(("ShopDiscountStat", 1));
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, itemName_ = "Herb" });
        CoreHost.putShopItemData(GameClient.EShopType.EShopType_Common, new GameClient.SShopItem { item_id_ = 301, item_num_ = 2, guid_ = 5 }, GameClient.ECostType.Diamond, 40);
        CoreHost.putShopDiscountActivityItem(GameClient.EShopType.EShopType_Common, 0, new GameClient.SShopDiscountActivityUnitData { discount_num_ = 5, discount_val_ = 8 }); // the core's discount activity (id 0)
        CoreHost.putShopRefreshCost(0, GameClient.ECostType.Gold, 100);
        Stock(core, 0);
        OpenShop(core);
        Assert.Equal(ESubSys.Shop, core.CurSubSys);
        Assert.Equal("杂货店", Boot.Text("Label_ShopName"));
        Assert.Contains("enterShop", Boot.Sent());
        Assert.Equal("8折", Boot.Text("Sprite_discount/0"));
        Assert.Equal("扣折次数：0/5", Boot.Text("Label_DiscountNum"));
        Assert.Equal("64", Boot.Text("Money_1/Label"));
        var discountState = Boot.Core<ClientImport.ThandleShopDiscountActivityStat>("set_handleShopDiscountActivityStat");
        CoreHost.putShopDiscountActivityState(0, 2, 1);
        discountState(core.local_client_id_, 0);
        Assert.Equal("扣折次数：2/5", Boot.Text("Label_DiscountNum"));
        CoreHost.putShopDiscountActivityState(0, 5, 1);
        discountState(core.local_client_id_, 0);
        Assert.Null(Boot.Find("Label_DiscountNum"));
        Assert.Null(Boot.Find("Sprite_discount"));
        Assert.Null(Boot.Find("Money_1"));

        Boot.Click("Btn_Refresh");
        Assert.Equal("100", Boot.Text("Type_ShopRefresh/Label_Cost"));
        Boot.Click("Btn_Right");
        Assert.Equal("金币不足", Boot.Text("TipWindowDialog/Label_Title"));
        Boot.Click("TipWindowDialog/Btn_Left");
        Assert.DoesNotContain("refresh_shop 0", Boot.Sent());

        Boot.Core<ClientImport.ThandleCoinChange>("set_handleCoinChange")(core.local_client_id_, 100);
        Boot.Click("Btn_Refresh");
        Boot.Click("Btn_Right");
        Assert.Contains("refresh_shop 0", Boot.Sent());
    }

    [Fact]
    public void WithNoShopStockedTheShopSaysSoAndIsNotEntered()
    {
        EldaRaCore core = Lobby();
        OpenShop(core);
        Assert.Equal("没有任何商店可以查看", Flash());
        Assert.DoesNotContain("enterShop", Boot.Sent());
    }

    // From the lobby: its Shop button opens the shop of the core's limit table on every press
    // (the button's shop type, reset at each press, is the variety store's again).
    [Fact]
    public void TheLobbysShopButtonOpensTheShopOnEveryPress()
    {
        EldaRaCore core = Lobby();
        CoreHost.putLimitSystemData(new GameClient.SLimitSystemData { guid_ = (int)GameClient.ELimitSystemType.ELST_SHOP, npc_name_ = "" });
        Stock(core, 0);
        for (int press = 0; press < 2; press++)
        {
            Boot.Click("Button_Shop", 30);
            Assert.Equal(ESubSys.Shop, core.CurSubSys);
            Boot.Click("Button_Back", 30);
            Assert.Equal(ESubSys.LOBBY, core.CurSubSys);
        }
    }

    [Fact]
    public void TheArtwareSaleIsConfirmedByTheCore()
    {
        EldaRaCore core = Lobby();
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, sell_type_ = 1, sell_coin_ = 10 }); // an artware item in the bag
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 7, 301, 5);
        Stock(core, 0);
        OpenShop(core);
        Boot.Click("Sprite_BtnSale");
        Assert.Contains("sellArtwareItem", Boot.Sent());
        Boot.Core<ClientImport.ThandleSellArtwareItem>("set_handleSellArtwareItem")(core.local_client_id_);
        Assert.Equal("出售成功", Flash());
    }

    [Fact]
    public void TheVipButtonOpensTheRechargeAndOnlyTheCoresAnswerCreditsIt()
    {
        EldaRaCore core = Lobby(VipButtonShown);
        Boot.Click("Button_vipPrivelege", 30);
        Assert.Equal(ESubSys.ChargeSys, core.CurSubSys);
        Assert.Equal(new[] { "vipExtraMoneyStatus", "vipExtraShopStatus" }, Boot.Sent().FindAll(c => c.StartsWith("vipExtra")));

        // the recharge goes to the platform's payment, which answers nothing here
        Boot.Click("Button_priority");
        Assert.Empty(Boot.Sent());
        Assert.Equal(0, core.player_.charge_total_money_);
        Assert.Equal("0/0", Boot.Text("Label_exp"));

        Boot.Core<ClientImport.ThandleMoneyChange>("set_handleMoneyChange")(core.local_client_id_, 600, 600);
        EngineLoop.RunFrames(2);
        Assert.Equal("600/0", Boot.Text("Label_exp"));
    }

    [Fact]
    public void AVipPackThePlayerCannotPayForIsNotAskedFor()
    {
        EldaRaCore core = Lobby(VipButtonShown);
        Boot.Click("Button_vipPrivelege", 30);
        Boot.Sent();
        Boot.Click("Button_Buy");
        Assert.Equal("钻石不足", Flash());
        Assert.Empty(Boot.Sent());
    }

    [Fact]
    public void TheFirstTopUpPanelClaimsThroughTheCore()
    {
        EldaRaCore core = Lobby();
        // the core: a first top-up activity runs, so the lobby shows its button
        Boot.Core<ClientImport.ThandlePlayerFirstChargeData>("set_handlePlayerFirstChargeData")(core.local_client_id_, (int)EFirstChargeStatus.EFirstChargeStatus_Running, 1);
        EngineLoop.RunFrames(2);
        Boot.Click("Button_FirstCharge");
        Assert.Contains("getFirstChargeData", Boot.Sent());
        Assert.NotNull(Boot.Find("FirstChargePanel(Clone)"));

        // the core: the reward is waiting
        Boot.Core<ClientImport.ThandlePlayerFirstChargeAward>("set_handlePlayerFirstChargeAward")(core.local_client_id_, (int)EFirstChargeStatus.EFirstChargeStatus_Awarding, 0, new IntPtr[10]);
        EngineLoop.RunFrames(2);
        Boot.Click("Button_Get");
        Assert.Contains("getFirstChargeReward", Boot.Sent());

        // no first top-up activity: the panel goes
        Boot.Core<ClientImport.ThandlePlayerFirstChargeData>("set_handlePlayerFirstChargeData")(core.local_client_id_, (int)EFirstChargeStatus.EFirstChargeStatus_Closed, -1);
        EngineLoop.RunFrames(2);
        Assert.Null(Boot.Find("FirstChargePanel(Clone)"));
    }

    [Fact]
    public void TheMonthCardTabShowsTheCardAndClaimsItsDiamonds()
    {
        EldaRaCore core = Lobby();
        Boot.Core<ClientImport.ThandleMonthCardSysInfo>("set_handleMonthCardSysInfo")(core.local_client_id_, (int)ActivityMonthcardSysState.Open, 1);
        Boot.Core<ClientImport.ThandleMonthCardInfo>("set_handleMonthCardInfo")(core.local_client_id_, 1, 1, 86400 * 20, 300, 30, 30, 100);
        WelfareSysManager.getInstance().show();
        WelfareSysManager.getInstance().showRightSystem(GameClient.ActivityType.ActivityType_LimitMonthcard);
        EngineLoop.RunFrames(5);
        Assert.Contains("setIsFirstIn 0", Boot.Sent());
        Assert.Equal("剩余20天", Boot.Text("Label_Left_DurationTime"));
        Assert.Equal("100", Boot.Text("Label_Left_DailyGet"));

        Boot.Click("Btn_Left_Get");
        Assert.Contains("getMonthCardRewards 1", Boot.Sent());
    }

    // With both cards from the core, each card shows its price in digits.
    [Fact]
    public void TheMonthCardTabShowsBothCardsPrices()
    {
        EldaRaCore core = Lobby();
        Boot.Core<ClientImport.ThandleMonthCardSysInfo>("set_handleMonthCardSysInfo")(core.local_client_id_, (int)ActivityMonthcardSysState.Open, 1);
        Boot.Core<ClientImport.ThandleMonthCardInfo>("set_handleMonthCardInfo")(core.local_client_id_, 1, 0, 0, 0, 30, 30, 100);
        Boot.Core<ClientImport.ThandleMonthCardInfo>("set_handleMonthCardInfo")(core.local_client_id_, 2, 0, 0, 0, 128, 30, 400);
        WelfareSysManager.getInstance().show();
        WelfareSysManager.getInstance().showRightSystem(GameClient.ActivityType.ActivityType_LimitMonthcard);
        EngineLoop.RunFrames(5);
        string[] digits = { "Sprite_Left_cost_money_1", "Sprite_Left_cost_money_0", "Sprite_Right_cost_money_2", "Sprite_Right_cost_money_1", "Sprite_Right_cost_money_0" };
        Assert.Equal(new[] { "yueka_shuzi1_3", "yueka_shuzi1_0", "yueka_shuzi2_1", "yueka_shuzi2_2", "yueka_shuzi2_8" }, digits.Select(name => Boot.Find(name)?.GetComponent<UISprite>().spriteName));
    }

    [Fact]
    public void TheRechargeGiftReadsTheCoresRechargeActivityAndClaimsAnItem()
    {
        EldaRaCore core = Lobby();
        // the recharge activity: open for an hour, item 3 complete (1: claimable)
        Boot.Message(core, EMsgCmdID.CMD_CHARGE_ACTIVITY, (int)GameClient.ActivityType.ACTIVITY_RECHARGEACTIVITY, 1, InAnHour(), 1, 3, (int)EChargeState.Complete, 6, 6);
        Assert.True(ChargeRewardManager.Instance().Opened());
        Assert.True(ChargeRewardManager.Instance().HaveReward());

        // claimed: the gift is to be reached again; a claim of one already taken is refused
        Boot.Message(core, EMsgCmdID.CMD_CHARGE_ACTIVITY_DRAW_REPLY, 3, (int)EChargeState.CompleteNo);
        Assert.Equal(EChargeState.CompleteNo, ChargeRewardManager.Instance().GetActivityStatus(3));
        Assert.False(ChargeRewardManager.Instance().HaveReward());
        Boot.Message(core, EMsgCmdID.CMD_CHARGE_ACTIVITY_DRAW_REPLY, 3, (int)EChargeState.Award);
        Assert.Equal("已经领取，不能重复领取", Flash());
    }

    [Fact]
    public void TheRechargeSprintFollowsTheCoresItemUpdates()
    {
        EldaRaCore core = Lobby();
        // the sprint: open for an hour, item 7 at 2 of 10
        Boot.Message(core, EMsgCmdID.CMD_COMPETION_REPLY, (int)SpurtData.ACTIVITY_TYPE, 1, InAnHour(), 1u, 7, 1, 2, 10);
        Boot.Message(core, EMsgCmdID.CMD_COMPETION_MERGE_REFRESH, 1u, 7, 1, 9, 10);
        Assert.Equal(9, SpurtRewardManager.Instance().GetActivityData(7).cur_);
        Boot.Message(core, EMsgCmdID.CMD_COMPETION_DRAW_REPLY, 7, 3);
        Assert.Equal("已经领取，不能重复领取", Flash());
    }

    [Fact]
    public void TheDailyVipAndSingleConsumeActivitiesComeWithTheCommerceActivities()
    {
        EldaRaCore core = Lobby();
        Boot.Sent();
        // one commerce activity each: id, type, open, end, one unit (guid 4, progress 2, state 1)
        Boot.Message(core, EMsgCmdID.CMD_COMMERCE_ACT_TOP_STAT, 2u,
            11, (int)GameClient.ActivityType.VipDay, 1, InAnHour(), 1u, 4, 2, 1,
            12, (int)GameClient.ActivityType.Consume, 1, InAnHour(), 1u, 5, 7, (int)ECostReturnState.Complete);
        Assert.Equal(2, VipDayManager.Instance().GetCurValue(4));
        Assert.Equal(ECostReturnState.Complete, CostReturnManager.Instance().GetActivityStatus(5));

        WelfareSysManager.getInstance().show();
        WelfareSysManager.getInstance().showRightSystem(GameClient.ActivityType.VipDay);
        EngineLoop.RunFrames(5);
        Assert.NotNull(VipDayManager.Instance().objPanel);
    }

    [Fact]
    public void TheDailyDiscountTabCountsDownTheCoresOffer()
    {
        EldaRaCore core = Lobby();
        Boot.Core<ClientImport.THandleDailyDiscountTotalStatus>("set_handleDailyDiscountTotalStatus")(core.local_client_id_, 1, 3600, 1, 2, 0, 1, 0);
        WelfareSysManager.getInstance().show();
        WelfareSysManager.getInstance().showRightSystem(GameClient.ActivityType.ActivityType_DailyDiscount);
        EngineLoop.RunFrames(40);
        Assert.StartsWith("[CAEFFF]活动倒计时[-][5AFF7D]", Boot.Text("Label_Time"));
        // seen: the red dot comes back with the core's next status, while purchases are left
        Assert.False(DailyDiscountSysManager.getInstance().haveReward());
        Boot.Core<ClientImport.THandleDailyDiscountTotalStatus>("set_handleDailyDiscountTotalStatus")(core.local_client_id_, 1, 3600, 1, 2, 0, 1, 0);
        Assert.True(DailyDiscountSysManager.getInstance().haveReward());
    }

    // The time-limited discount shows the period the core sends, and its countdown runs from the
    // core's status (an hour left), not from a later message of another kind (the group buy's).
    [Fact]
    public void TheTimeLimitedDiscountShowsThePeriodAndCountdownTheCoreSends()
    {
        EldaRaCore core = Lobby();
        long begin = (long)GameClient.getDateSec();
        Boot.Message(core, EMsgCmdID.CMD_TIME_LIMIT_DISCOUNT_STATUS, 1, begin, begin + 86400, 3600L, 0);
        Assert.True(TimeLimitDiscountMgr.Instance().Opened(GameClient.ActivityType.TIME_LIMIT_DISCOUNT));
        EngineLoop.RunFrames(450);
        Boot.Message(core, EMsgCmdID.CMD_GROUP_PURCHASE_SEND, 0, 1);
        WelfareSysManager.getInstance().show();
        WelfareSysManager.getInstance().showRightSystem(GameClient.ActivityType.TIME_LIMIT_DISCOUNT);
        EngineLoop.RunFrames(30);
        Assert.Contains(PubMethod.GetBeginEndTime(GameClient.getDateTime(begin), GameClient.getDateTime(begin + 86400)), Boot.Text("Label_TimeBeginEnd"));
        Assert.StartsWith("倒计时:[32ffd1]00:59:4", Boot.Text("Label_TimeCountDown"));
    }

    [Fact]
    public void TheGroupBuyButtonComesWithTheActivityAndItsScreenWithTheCoresRecords()
    {
        EldaRaCore core = Lobby();
        Boot.Message(core, EMsgCmdID.CMD_GROUP_PURCHASE_SEND, 0, 1);
        Boot.Click("Button_Groupon");
        Assert.Contains("getGroupPurchaseInfo", Boot.Sent());

        Boot.Message(core, EMsgCmdID.CMD_GROUP_PURCHASE_INFO, 3600L, 1, 10, 2, 80, 100, 25);
        Assert.NotNull(Boot.Find("GrouponSys(Clone)"));

        // bought without the diamonds: the shortage prompt, no reward
        Boot.Message(core, EMsgCmdID.CMD_GROUP_PURCHASE_BUY_ITEM, -2, 10, 2, 80, 100, 25);
        Assert.NotNull(Boot.Find("TipWindowDialog"));
        Assert.Null(Boot.Find("RewardBoxDialog"));
    }

    [Fact]
    public void TheRedPacketRebateDrawsASavedDayThroughTheCore()
    {
        EldaRaCore core = Lobby();
        // the claiming stage (2), day 3, two days saved: 100 not drawn, 50 drawn
        object[] info = { 2, 1, 3, 3600L, 2, 100L, (byte)0, 50L, (byte)1 };
        Boot.Message(core, EMsgCmdID.CMD_REDPACKET_REBATE_INFO, info);
        Boot.Click("Button_RedPacketRebate");
        Assert.Contains("getRedPacketRebateInfo", Boot.Sent());
        Boot.Message(core, EMsgCmdID.CMD_REDPACKET_REBATE_INFO, info);

        GameObject panel = Boot.Find("RedPacketRebateSysPanel(Clone)");
        Assert.Equal("150", Boot.Text("Label_leiji_num"));
        UICamera.Click(panel.GetGameObjectByName("1"));
        EngineLoop.RunFrames(2);
        Assert.Empty(Boot.Sent());
        UICamera.Click(panel.GetGameObjectByName("0"));
        EngineLoop.RunFrames(2);
        Assert.Equal(new[] { "drawRedPacketRebateReward 0" }, Boot.Sent());
        Boot.Message(core, EMsgCmdID.CMD_REDPACKET_REBATE_DRAW, 4, 0);
        Assert.Equal("已经领取", Flash());
    }

    [Fact]
    public void TheLobbysTreasureHuntOpensAndShowsTheCoresTreasureCoins()
    {
        EldaRaCore core = Lobby();
        Boot.Click("Button_LotteryBox", 30);
        Assert.Equal(ESubSys.LotteryBoxSys, core.CurSubSys);
        Assert.Contains("getTreasureSysInfo", Boot.Sent());

        Boot.Core<ClientImport.ThandleTreasureCoinChange>("set_handleTreasureCoinChange")(core.local_client_id_, 25);
        EngineLoop.RunFrames(2);
        Assert.Equal("25", Boot.Text("Label_TCoinNum"));
    }

    [Fact]
    public void ThePremiumChestsRewardComesWithTheCoresAnswer()
    {
        EldaRaCore core = Lobby();
        IntPtr reward = Marshal.AllocHGlobal(Marshal.SizeOf<GameClient.PlayerReward>());
        Marshal.StructureToPtr(new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = 50 }, reward, false);
        var rewards = new IntPtr[10];
        rewards[0] = reward;
        Boot.Core<ClientImport.ThandleSeniorChestRequest>("set_handleSeniorChestRequest")(core.local_client_id_, 0, 1, rewards);
        EngineLoop.RunFrames(5);
        Assert.Equal("50", Boot.Find("RewardBoxDialog").GetComponentByName<UILabel>("Label_ItemCount").text);
    }

    [Fact]
    public void WithNoPurchasesLeftTheCoinDialogOffersNoneAndBuysNothing()
    {
        EldaRaCore core = Lobby();
        PublicDialogSys.GetInstance().ShowSysTypeDialog((int)ESysTypeDialog.BuyCoin);
        EngineLoop.RunFrames(2);
        Assert.Equal("[85d8ff]（今日可用[-]0/0[85d8ff]）[-]", Boot.Text("Label_AddCoinInfo"));
        Assert.StartsWith("今日拜财神次数已经用完", Boot.Find("BuyCoinNoTimes").GetComponentByName<UILabel>("Label").text);

        Boot.Click("Btn_Left");
        Assert.Null(Boot.Find("BuyCoinDialog"));
        Assert.DoesNotContain(Boot.Sent(), c => c.StartsWith("buyCoin"));
    }

    // From a shortage: the resource-lack window's go button opens the coin-buying dialog for
    // gold and the stamina one for points, and tells its listeners (the practice screen among them)
    // without a throw. The window's rows ship in CommonWindowTips.csv.
    [Theory]
    [InlineData(ETipWindownType.GoldMoneyLack, "BuyCoinDialog")]
    [InlineData(ETipWindownType.PointLack, "TextDialogOfPublic")]
    public void AShortagesGoButtonOpensTheDialogThatBuysIt(ETipWindownType shortage, string dialog)
    {
        Lobby();
        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(shortage, string.Empty, "取 消", "前 往"); // as the shops and the bag show it
        var errors = new System.IO.StringWriter();
        System.IO.TextWriter console = Console.Error;
        Console.SetError(errors);
        Boot.Click("Btn_Right");
        Console.SetError(console);
        Assert.NotNull(Boot.Find(dialog));
        Assert.Equal("", errors.ToString());
    }

    // The backflow shop asks for its state and shows the core's credit; its refresh (its
    // cost and the item that may pay instead put as Player puts them) costs credit while the
    // player holds no such item, and is asked of the core.
    [Fact]
    public void TheBackflowShopAsksForItsStateAndShowsTheCoresCredit()
    {
        EldaRaCore core = Lobby();
        CoreHost.putShopRefreshSubstitudeItem((int)GameClient.EShopType.EShopType_Backflow, new GameClient.SShopRefreshSubstitudeItem { substitude_num_ = 1, substitude_id_ = 700, substitude_type_ = 2 });
        CoreHost.putShopRefreshCost((int)GameClient.EShopType.EShopType_Backflow, GameClient.ECostType.COST_CREDIT, 20);
        // as the regress pack, friend and summon screens open it
        BackflowShopSys.GetIns().OpenUI();
        EngineLoop.RunFrames(5);
        Assert.Contains("commerceAct_singleoperate 57 1", Boot.Sent());
        Boot.Message(core, EMsgCmdID.CMD_SYN_BACK_CREDIT, 120);
        Assert.Equal("120", Boot.Text("lb_flowScore"));

        Boot.Click("btn_refresh");
        Assert.Equal("20", Boot.Text("Type_ShopRefresh/Label_Cost"));
        Boot.Click("Btn_Right");
        Assert.Equal(new[] { "refresh_shop 8" }, Boot.Sent());
        // the core's three tips: two at once in the rolling labels, rolled on after two turns of three seconds
        Boot.Message(core, EMsgCmdID.CMD_BACK_FLOW, 3, (byte)3, "Day 1", "Day 2", "Day 3");
        string[] Tips() => new[] { Boot.Text("lb_des/Label_Des0"), Boot.Text("lb_des/Label_Des1") };
        Assert.Equal(new[] { "Day 1", "Day 2" }, Tips());
        EngineLoop.RunFrames(7, 1f);
        Assert.Equal(new[] { "Day 3", "Day 1" }, Tips());
    }

    // A reward list as the core's tables hold it: that many coins.
    static IntPtr[] Reward(int count)
    {
        var rewards = new IntPtr[10];
        rewards[0] = Boot.Native(new GameClient.PlayerReward { reward_type_ = 1, reward_count_ = count });
        return rewards;
    }

    static void Diamonds(EldaRaCore core, long money)
    {
        Boot.Core<ClientImport.ThandleMoneyChange>("set_handleMoneyChange")(core.local_client_id_, money, money);
    }

    // The core's goods (put as Player puts them) list at their price in the shop, red when the
    // currency they cost is short; one is bought through its dialog when that currency pays for it,
    // else the currency's get-path dialog opens, naming it as SpecialItemInfoDataMap.csv does.
    [Theory]
    [InlineData(GameClient.ECostType.Diamond, 0, 600, "80", true, null)]
    [InlineData(GameClient.ECostType.Gold, 600, 0, "80", true, null)]
    [InlineData(GameClient.ECostType.Gold, 10, 600, "[ff0000]80", false, "金币")]
    public void TheShopListsTheCoresGoodsAtTheirPriceAndBuysOneItsCurrencyPays(GameClient.ECostType cost, long gold, long diamonds, string price, bool bought, string getPath)
    {
        EldaRaCore core = Lobby();
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, itemName_ = "Herb" });
        CoreHost.putShopItemData(GameClient.EShopType.EShopType_Common, new GameClient.SShopItem { item_id_ = 301, item_num_ = 2, guid_ = 5 }, cost, 40);
        Diamonds(core, diamonds);
        Boot.Core<ClientImport.ThandleCoinChange>("set_handleCoinChange")(core.local_client_id_, gold);
        Stock(core, 0);
        OpenShop(core);
        Assert.Equal("[FFFFFF]Herb[-]", Boot.Text("ShopContentItem/RewardItem/Label_ItemName"));
        Assert.Equal(price, Boot.Text("ShopContentItem/Label_Money"));

        Boot.Sent();
        Boot.Click("ShopContentItem");
        Boot.Click("Btn_Buy");
        Assert.Equal(bought ? new[] { "buy_shop_item 0 5 301" } : new string[0], Boot.Sent());
        Assert.Equal(getPath, Boot.Find("ItemGetFromDialog/HeadInfo/Label_ItemName")?.GetComponent<UILabel>().text);
    }

    // The backflow shop shows the credit held (not the diamonds) and lists the core's goods at
    // their credit price, red when the credit is short; one is bought.
    [Fact]
    public void TheBackflowShopListsTheCoresGoodsAtTheirCreditPriceAndBuysOne()
    {
        EldaRaCore core = Lobby();
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, itemName_ = "Herb" });
        CoreHost.putShopItemData(GameClient.EShopType.EShopType_Backflow, new GameClient.SShopItem { item_id_ = 301, item_num_ = 2, guid_ = 5 }, GameClient.ECostType.COST_CREDIT, 30);
        Diamonds(core, 600);
        Boot.Message(core, EMsgCmdID.CMD_SYN_BACK_CREDIT, 10);
        Stock(core, (byte)GameClient.EShopType.EShopType_Backflow);
        BackflowShopSys.GetIns().OpenUI();
        EngineLoop.RunFrames(5);
        Assert.Equal("10", Boot.Text("lb_flowScore"));
        Assert.Equal("[ff0000]60[-]", Boot.Text("lb_cost"));

        Boot.Sent();
        Boot.Click("FlowShopItem(Clone)");
        Boot.Click("Btn_Buy");
        Assert.Equal(new[] { "buy_shop_item 8 5 301" }, Boot.Sent());
    }

    // The coin dialog counts the purchases a day the core allows and those made (put as
    // Player puts them), shows the coins a purchase gives and buys once; the core's answer, once
    // it counts the purchase, leaves one fewer and rolls the purchase's record by and keeps it at the bottom.
    [Fact]
    public void TheCoinDialogCountsThePurchasesTheCoreAllowsAndBuysOnce()
    {
        EldaRaCore core = Lobby();
        CoreHost.putAllBuyCurrencyTime(2, 5); // the coins' VIP function
        CoreHost.putPlayerBuyCurrencyTime(0, 1);
        CoreHost.putAllRewardCoin(1, 500);
        PublicDialogSys.GetInstance().ShowSysTypeDialog((int)ESysTypeDialog.BuyCoin);
        EngineLoop.RunFrames(2);
        Assert.Equal("[85d8ff]（今日可用[-]4/5[85d8ff]）[-]", Boot.Text("Label_AddCoinInfo"));
        Assert.Equal("500", Boot.Text("BuyCoinDialog/Label_GainCoinNum"));
        Boot.Click("Btn_Left_P");
        Assert.Contains("buyCoin 0", Boot.Sent());

        int[] rates = new int[60];
        rates[0] = 500; // the coins, then the crit
        rates[1] = 2;
        CoreHost.putPlayerBuyCurrencyTime(0, 2);
        Boot.Core<ClientImport.ThandleTrueCoinReward>("set_handleTrueCoinReward")(core.local_client_id_, 2, 20, rates);
        EngineLoop.RunFrames(30);
        Assert.Equal("[85d8ff]（今日可用[-]3/5[85d8ff]）[-]", Boot.Text("Label_AddCoinInfo"));
        Assert.Equal("500", Boot.Find("BuyRecordItem").GetComponentByName<UISpriteLabel>("Label_CoinNum").text);
        EngineLoop.RunFrames(60);
        Assert.Null(Boot.Find("BuyRecordItem"));
        Assert.Equal(new[] { "20", "500" }, new[] { "Label_CostGoldNum", "Label_GainCoinNum" }.Select(label => Boot.Text("BuyRecordItemOnBottom/" + label)));
    }

    // The coin dialog's batch purchase, at its first opening, confirms as many purchases as the
    // core's batch size (a global value) and the coins that many give.
    [Fact]
    public void TheCoinDialogsBatchConfirmsTheCoresBatchSizeAtItsFirstOpening()
    {
        Lobby(("GV_BuyCoinSerialTime", 5));
        CoreHost.putAllBuyCurrencyTime(2, 20);
        CoreHost.putAllRewardCoin(5, 2500);
        PublicDialogSys.GetInstance().ShowSysTypeDialog((int)ESysTypeDialog.BuyCoin);
        EngineLoop.RunFrames(2);
        Boot.Click("Btn_Right_P");
        Assert.Equal("[85d8ff]连续使用[-]5[85d8ff]次拜财神[-]", Boot.Text("ConfirmBuyCoin/Label_UseTime"));
        Assert.Equal("2500", Boot.Text("ConfirmBuyCoin/Label_CoinNum"));
    }

    // The top-up gift tab lists the core's gift rows (put as Player puts them); a row the
    // recharge activity reports complete is claimed.
    [Fact]
    public void TheTopUpGiftTabListsTheCoresRowsAndClaimsACompleteOne()
    {
        EldaRaCore core = Lobby();
        CoreHost.putRechargeHaveGiftItem(new GameClient.SRechargeHaveGiftData { guid_ = 3, desc = "Top up 60", jump = "", rewards_ = Reward(4) });
        CoreHost.putActivityIndexItem(new GameClient.SActivityIndexItem { title_ = "Gifts", description_ = "", item_indexs_ = "", icon_ = "", corner_mark_ = "",
            activity_id_ = 900, activity_type_ = (int)GameClient.ActivityType.ACTIVITY_RECHARGEACTIVITY, activity_show_ = 1 });
        Boot.Message(core, EMsgCmdID.CMD_CHARGE_ACTIVITY, (int)GameClient.ActivityType.ACTIVITY_RECHARGEACTIVITY, 1, InAnHour(), 1, 3, (int)EChargeState.Complete, 6, 6);
        Boot.Message(core, EMsgCmdID.CMD_ACTIVITY_SORT_INDEX, 0, 1, 900, (int)GameClient.ActivityType.ACTIVITY_RECHARGEACTIVITY, 0L, InAnHour());
        Boot.Click("Button_Reward", 30);
        Assert.Equal("Top up 60", Boot.Text("ChargeRewardItem/Label_Desc"));
        Assert.Equal("4", Boot.Text("ChargeRewardItem/Grid_Award/RewardItemPrefab/Label_ItemCount"));

        Boot.Sent();
        Boot.Click("Button_Get");
        Assert.Equal(new[] { "GetRechargeRewardByIndex 32 3" }, Boot.Sent());
    }

    // The daily discount shows the core's offers of the day (put as Player puts them), the
    // normal one and the VIP one; the normal one is bought.
    [Fact]
    public void TheDailyDiscountShowsTheCoresOffersOfTheDayAndBuysOne()
    {
        EldaRaCore core = Lobby();
        CoreHost.putDailyDiscountDayItem(new GameClient.SDailyDiscountDayItem { c_title_ = "Day one", c_desc_ = "", day_index_ = 1, normal_item_index_ = 11, vip_item_index_ = 12 });
        CoreHost.putDailyDiscountDetailItem(new GameClient.SDailyDiscountDetailItem { item_id_ = 11, buy_times_ = 2, discount_ = 50, old_price_ = 200, new_price_ = 100, rewards_ = Reward(4) });
        CoreHost.putDailyDiscountDetailItem(new GameClient.SDailyDiscountDetailItem { item_id_ = 12, buy_times_ = 1, vip_level_condition_ = 3, discount_ = 30, old_price_ = 500, new_price_ = 150, rewards_ = Reward(9) });
        Diamonds(core, 600);
        Boot.Core<ClientImport.THandleDailyDiscountTotalStatus>("set_handleDailyDiscountTotalStatus")(core.local_client_id_, 1, 3600, 1, 2, 0, 1, 0);
        WelfareSysManager.getInstance().show();
        WelfareSysManager.getInstance().showRightSystem(GameClient.ActivityType.ActivityType_DailyDiscount);
        EngineLoop.RunFrames(40);
        Assert.Equal("Day one", Boot.Text("Label_Title"));
        Assert.Equal(new[] { "200", "500" }, Boot.Find("Con_Items").GetComponentsInChildren<UILabel>().Where(l => l.name == "Label_PriceOld").Select(l => l.text));

        Boot.Sent();
        Boot.Click("DiscountItem/Button_Buy");
        Assert.Equal(new[] { "dailyDiscountBuyItem 0" }, Boot.Sent());
    }

    // The group-buy shows the core's row (put as Player puts it: its title, five discount
    // tiers, its reward) with the server's record of it, and buys it.
    [Fact]
    public void TheGroupBuyShowsTheCoresRowWithTheServersRecordAndBuysIt()
    {
        EldaRaCore core = Lobby();
        CoreHost.putGroupPurchaseData(new GameClient.SGroupPurchaseConfigInfo { c_icon_ = "", c_title_ = "Gems", label_id_ = 10, purchase_times_ = 2, purchase_price_ = 100,
            rewards_ = Reward(4), discount_numbers_ = new[] { 1, 10, 20, 40, 80, 0, 0, 0, 0, 0 }, discounts_ = new[] { 9.5f, 9, 8, 7, 6, 0, 0, 0, 0, 0 } });
        Boot.Message(core, EMsgCmdID.CMD_GROUP_PURCHASE_SEND, 0, 1);
        Boot.Click("Button_Groupon");
        Boot.Message(core, EMsgCmdID.CMD_GROUP_PURCHASE_INFO, 3600L, 1, 10, 2, 80, 100, 25);
        Assert.Equal("Gems", Boot.Text("Label_Name_Yellow"));
        Assert.Equal("23/25", Boot.Text("buyLabel"));

        Boot.Sent();
        Boot.Click("BuyButton");
        Assert.Equal(new[] { "buyGroupPurchaseItem 10" }, Boot.Sent());
    }
}
