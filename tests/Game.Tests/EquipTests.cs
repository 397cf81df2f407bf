using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// The bag and the fashions as far as the build holds them: the core's answers to their requests,
// through GameClientAdapter, into the bags that BagSystem and PlayerFashionSys read.
[Collection("GameClient")]
public class EquipTests
{
    static T Callback<T>(string setter) => Marshal.GetDelegateForFunctionPointer<T>(TestClient.CoreCallback(setter));

    static GameClient StartWithFashions(params int[] ids)
    {
        var client = TestClient.Start();
        client.player_ = new GameClient.SUserPlayer();
        foreach (int id in ids)
        {
            client.Fashion_bag_.addPlayerFashion(new PlayerFashion { id_ = id, guid_ = 500 + id, state_ = 1 });
        }
        return client;
    }

    [Fact]
    public void EquippingAFashionPutsItInItsSlotShowsItFromSlotOneAndTellsTheClient()
    {
        var client = StartWithFashions(11);

        Callback<ClientImport.ThandleEquipFashion>("set_handleEquipFashion")(client.local_client_id_, 1, 0, 11, 0, 0);

        var equipped = client.Fashion_bag_.getEquipFashionByIndex(1);
        Assert.Equal(11, equipped.id_);
        Assert.Equal(2, equipped.state_);
        Assert.Equal(11, client.player_.player_fashion_id_);
        // PlayerSys hands these on to PlayerFashionSys, which reads the slot and the new id
        Assert.Equal(new object[] { (byte)1, 0, 11, 0, 0 }, Assert.Single(TestClient.CallsOf(client, "HandleEquipFashionCmd")));
    }

    [Fact]
    public void DraggingAFashionSwapsWithAFullSlotMovesToAnEmptyOneAndFailsWithoutChange()
    {
        var client = StartWithFashions(11, 12);
        var equip = Callback<ClientImport.ThandleEquipFashion>("set_handleEquipFashion");
        var drag = Callback<ClientImport.ThandleDragEquipApperance>("set_handleDragEquipApperance");
        equip(client.local_client_id_, 1, 0, 11, 0, 0);
        equip(client.local_client_id_, 2, 0, 12, 0, 0);

        drag(client.local_client_id_, 0, 1, 1, 2);
        Assert.Equal(12, client.Fashion_bag_.getEquipFashionByIndex(1).id_);
        Assert.Equal(11, client.Fashion_bag_.getEquipFashionByIndex(2).id_);
        Assert.Equal(12, client.player_.player_fashion_id_);

        drag(client.local_client_id_, 0, 1, 2, 5);
        Assert.Null(client.Fashion_bag_.getEquipFashionByIndex(2));
        Assert.Equal(5, client.Fashion_bag_.getEquipFashionByIndex(5).equip_index_);

        drag(client.local_client_id_, 0, 0, 1, 5);
        Assert.Equal(12, client.Fashion_bag_.getEquipFashionByIndex(1).id_);
        Assert.Equal(2, TestClient.CallsOf(client, "HandleDragEquipApperanceCmd").Count);
    }

    [Fact]
    public void WingsEquippedFromTheCoreAreWornSoDeletingThemFreesTheirSlot()
    {
        var client = StartWithFashions();
        client.wings_bag_.addPlayerWings(new PlayerWings { inst_id_ = 21, guid_ = 600, state_ = 1 });

        Callback<ClientImport.ThandleEquipWings>("set_handleEquipWings")(client.local_client_id_, 1, 0, 21);
        Assert.Equal(2, client.wings_bag_.getPlayerWings(21).state_);
        Assert.Equal(21, client.player_.player_wings_id_);

        Callback<ClientImport.ThandleDelWings>("set_handleDelWings")(client.local_client_id_, 21);
        Assert.False(client.wings_bag_.equip_wings_.ContainsKey(1));
    }

    class Listener : IEventHandler
    {
        public readonly List<FromServerData> Heard = new List<FromServerData>();
        public bool HandleMessage(GameEvent evt) { Heard.Add((FromServerData)evt.Para); return true; }
        public bool IsHasHandler(GameEvent evt) { return true; }
    }

    [Fact]
    public void ASynthesisAnswerReachesTheScreensAsItemKindAndCount()
    {
        EngineLoop.Reset();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        var core = new EldaRaCore(new GameObject("Start").AddComponent<UIRoot>());
        core.initGameClient();
        var listener = new Listener();
        core.GetEventMgr().RegisterHandler(listener, EventMainType.FromServer);

        // the core answers (count, item, kind); BagSystem, PlayerSys and CardInfoSystem read the item first
        Callback<ClientImport.ThandleSynthEquip>("set_handleSynthEquip")(core.local_client_id_, 3, 301, 1);

        Assert.Equal("HandleSynthEquip", listener.Heard[0].m_cmd);
        Assert.Equal(new object[] { 301, 1, 3 }, listener.Heard[0].m_paraList);
    }

    [Fact]
    public void AnItemUsedUpLeavesTheBagAndOneLeftStays()
    {
        var client = TestClient.Start();
        client.item_datas_[301] = new GameClient.ItemData { sitem_data_ = new GameClient.SItemData { item_sid_ = 301 } };
        Callback<ClientImport.ThandleAddItem>("set_handleAddItem")(client.local_client_id_, 7, 301, 5);
        var change = Callback<ClientImport.ThandleChangeItem>("set_handleChangeItem");

        change(client.local_client_id_, 7, 1);
        Assert.Equal(1, client.item_bag_.getItemCount(301));

        change(client.local_client_id_, 7, 0);
        Assert.Null(client.item_bag_.firstGameItem(301));
        Assert.Null(client.item_bag_.getGameItem(7));
        Assert.Equal(2, TestClient.CallsOf(client, "HandleChangeItemCmd").Count);
    }
}

// The bag and the player's screens as the program reaches them from the lobby (the lobby's button
// opens its system as PubMethod.ChangeSysCheckOpen does once the core's system table names it).
[Collection("GameClient")]
public class EquipScreensTests
{
    static EldaRaCore Lobby()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        Boot.Sent();
        return core;
    }

    static void Open(GameClient.ELimitSystemType system)
    {
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(system));
        EngineLoop.RunFrames(30);
        Boot.Sent();
    }

    static void Click(string parent, string name)
    {
        Assert.True(UICamera.Click(Boot.Find(parent).GetGameObjectByName(name)));
        EngineLoop.RunFrames(5);
    }

    // The bag lists what the core added; all of it is sold, and the core's answer empties the bag.
    [Fact]
    public void AnItemSoldFromTheBagLeavesItWhenTheCoreTakesIt()
    {
        EldaRaCore core = Lobby();
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301 });
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 7, 301, 5);
        Open(GameClient.ELimitSystemType.ELST_BAG);
        Assert.Equal("5", Boot.Text("Label_ItemCount"));

        Boot.Click("Btn_Sale");
        Assert.Equal("1/5", Boot.Text("Label_SaleCount"));
        Click("SaleItemDialog", "Btn_Max");
        Click("SaleItemDialog", "Btn_Sale");
        Assert.Equal(new[] { "sellItem 301 5" }, Boot.Sent());

        Boot.Core<ClientImport.ThandleDelItem>("set_handleDelItem")(core.local_client_id_, 7);
        EngineLoop.RunFrames(5);
        Assert.Null(Boot.Find("0"));
    }
    // The player's screen on one of its tabs.
    static EldaRaCore PlayerScreen(string tab)
    {
        EldaRaCore core = Lobby();
        core.Fashion_bag_.addPlayerFashion(new PlayerFashion { id_ = 11, guid_ = 511, state_ = 1 });
        Boot.LeaderCard(core); // the player's figure, which the fashions dress and the dye shop tints
        Open(GameClient.ELimitSystemType.ELST_PLAYER_SYS);
        Assert.Equal("Liu", Boot.Text("Label_RoleName"));
        Boot.Click(tab, 20);
        Boot.Sent();
        return core;
    }

    // A fashion in the bag is put on through the core.
    [Fact]
    public void AFashionInTheBagIsEquippedThroughTheCore()
    {
        PlayerScreen("Toggle0");
        Boot.Click("Button_Bag", 20);
        Assert.NotNull(Boot.Find("FashionBagItem0"));
        Boot.Click("Btn_Equip");
        Assert.Equal(new[] { "equipFashion 1 11" }, Boot.Sent());
    }

    // The bag of a player who holds no wings opens empty, with no wings to describe.
    [Fact]
    public void AnEmptyWingsBagOpensWithNothingToEquip()
    {
        PlayerScreen("Toggle1");
        Boot.Click("Button_Bag", 20);
        Assert.NotNull(Boot.Find("FashionBagPanel"));
        Assert.Null(Boot.Find("FashionInfo"));
    }

    // The dye shop shows the core's colour plans of the worn fashion's hair, steps to the next and dyes with it; the core's answer shows the success.
    [Fact]
    public void TheDyeShopStepsToTheNextHairPlanAndAsksTheCoreToDye()
    {
        EldaRaCore core = PlayerScreen("Toggle0");
        core.Fashion_bag_.getPlayerFashion(11).hair_plant_id_ = 1;
        core.player_.player_fashion_id_ = 11;
        var hair = new System.IntPtr[6];
        hair[0] = Marshal.StringToHGlobalAnsi("Hair_01");
        CoreHost.putFashionData(new GameClient.SFashionData { guid_ = 511, icons_ = new System.IntPtr[6], atlases_ = new System.IntPtr[6], body_res_ = new System.IntPtr[6], hair_res_ = hair, default_body_colors_ = new int[6], default_hair_colors_ = new int[6] });
        CoreHost.putColorStyleData(511, (int)EColorStyleType.EST_Hair, 1, "Black");
        CoreHost.putColorStyleData(511, (int)EColorStyleType.EST_Hair, 2, "Red");
        Boot.Click("Button_DisplayColor", 20);
        Assert.Equal("Black", Boot.Find("ColorSelect0").GetGameObjectByName("Label_Name").GetComponent<UILabel>().text);

        Click("ColorSelect0", "Sprite_Right");
        Assert.Equal("Red", Boot.Find("ColorSelect0").GetGameObjectByName("Label_Name").GetComponent<UILabel>().text);
        Boot.Click("Btn_Color");
        Assert.Equal(new[] { "setFashionHairColor 11 2 0 0" }, Boot.Sent());

        Boot.Core<ClientImport.ThandleSetFashionColor>("set_handleSetFashionColor")(core.local_client_id_, 11, 511, 1, 2, 0, 0, 0, 1);
        Boot.RunUntil(() => Boot.Shows("染色成功!"));
        Assert.Equal(2, core.Fashion_bag_.getPlayerFashion(11).hair_plant_id_);
    }

    // The artifact tab shows the forge's costs from the core's quality row and forges once.
    [Fact]
    public void TheArtifactTabShowsTheForgeCostsAndForgesOnce()
    {
        EldaRaCore core = Lobby();
        CoreHost.putWeaponQuality(0, 100, 301, 2);
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301 });
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 7, 301, 5);
        core.player_.coin_ = 1000;
        Open(GameClient.ELimitSystemType.ELST_PLAYER_SYS);
        Boot.Click("Toggle4", 20);
        Assert.Equal("100", Boot.Text("OneCount"));
        Assert.Equal("2/5", Boot.Text("FiveCount"));

        Boot.Click("Btn_One");
        Assert.Equal(new[] { "handleWeaponMsg 0 1" }, Boot.Sent());
    }

    // On the talent tab the core's talent is picked and upgraded with money.
    [Fact]
    public void ATalentIsUpgradedWithMoneyFromTheTalentTab()
    {
        Lobby();
        CoreHost.putWeaponTalent(0, new GameClient.SSpeWeaponTalentLevel { m_level = 0 }, "+{0}", new GameClient.WeaponTalentAttrLevel { m_attr_maxexp = 10, m_attr_value = 5 });
        Open(GameClient.ELimitSystemType.ELST_PLAYER_SYS);
        Boot.Click("Toggle4", 20);
        Boot.Click("toggle1");

        Boot.Click("Talent0");
        Boot.Click("Btn_Money");
        Click("MoneyUpgrad", "Btn_OK");
        Assert.Equal(new[] { "upgradeWeaponTalent 0 0 0 1 0 0" }, Boot.Sent());
    }

    // The settings' title button opens the titles, none held here; hiding the title is sent to the core.
    [Fact]
    public void TheSettingsOpenTheTitlesWhereTheTitleIsHidden()
    {
        Lobby();
        Boot.Click("Sprite_HeadIcon", 20);
        Boot.Click("Btn_TitleManager");
        Boot.Sent();
        Assert.NotNull(Boot.Find("TitleManagerSys").GetGameObjectByName("noneHitle"));

        Click("TitleManagerSys", "HideTitle");
        Click("TitleManagerSys", "Btn_OK");
        Assert.Equal(new[] { "hideSmartName" }, Boot.Sent());
    }

    // The war souls' tab asks the core for their state; its activation answer is announced.
    [Fact]
    public void TheWarSoulsTabAsksTheCoreAndAnnouncesAnActivation()
    {
        EldaRaCore core = Lobby();
        Open(GameClient.ELimitSystemType.ELST_PLAYER_SYS);
        Boot.Click("Toggle3", 20);
        Assert.Contains("getAllWarSoulState", Boot.Sent());

        Boot.Core<ClientImport.ThandleBeginAcceptPlayerWarSoul>("set_handleBeginAcceptPlayerWarSoul")(core.local_client_id_, 1, 0, 0, 0, 0, 0, 0);
        Boot.Core<ClientImport.ThandleActiveWarSoulSuc>("set_handleActiveWarSoulSuc")(core.local_client_id_, 1);
        EngineLoop.RunFrames(5);
        Assert.True(Boot.Shows("战魂激活成功"));
    }

    // The star image's activation asks nothing while the core's table holds no next star.
    [Fact]
    public void WithNoNextStarTheStarImageSaysAllAreActive()
    {
        PlayerScreen("Toggle2");
        Boot.Click("Btn_Activate");
        Assert.True(Boot.Shows("星象已全部激活"));
        Assert.Empty(Boot.Sent());
    }
    // A reward the core hands the schedule shows its item's tip while held, and hides it when let go.
    [Fact]
    public void AHeldRewardShowsTheItemsTipUntilLetGo()
    {
        EldaRaCore core = Lobby();
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, itemName_ = "Ore" });
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 7, 301, 5);
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(ESubSys.Schedule) });
        EngineLoop.RunFrames(5);
        var rewards = new System.IntPtr[10];
        rewards[0] = Marshal.AllocHGlobal(Marshal.SizeOf<GameClient.PlayerReward>());
        Marshal.StructureToPtr(new GameClient.PlayerReward { reward_type_ = (byte)GameClient.ERewardType.ERewardType_Item, reward_id_ = 301, reward_count_ = 2 }, rewards[0], false);
        Boot.Core<ClientImport.ThandleActPointReward>("set_handleActPointReward")(core.local_client_id_, 0, 1, rewards);
        Marshal.FreeHGlobal(rewards[0]);
        EngineLoop.RunFrames(10);

        Assert.True(UICamera.Press(Boot.Find("RewardBox0")));
        EngineLoop.RunFrames(3);
        Assert.Equal("Ore", Boot.Find("RewardTips").GetGameObjectByName("Label_ItemName").GetComponent<UILabel>().text);
        Assert.Equal("[85d8ff]（拥有[-]5[85d8ff]件）", Boot.Find("RewardTips").GetGameObjectByName("Label_HaveCount").GetComponent<UILabel>().text);
        Assert.True(UICamera.Release());
        EngineLoop.RunFrames(3);
        Assert.Null(Boot.Find("RewardTips"));
    }

    // An item to be had elsewhere shows where to get it: the stage of its drop path, which the
    // core holds not reached, shows locked and says so.
    [Fact]
    public void AnItemsSourcesShowFromTheBag()
    {
        EldaRaCore core = Lobby();
        CoreHost.putSceneData(new GameClient.SSceneData { scene_data_id_ = 1, sceneName_ = "1", sceneTitle_ = "Chapter" });
        CoreHost.putNodeFieldState(1, 1, (int)FieldStatus.FIELD_STATUS_UNREALIZED);
        var paths = new System.IntPtr[10];
        paths[0] = Boot.Native(new GameClient.SFightFieldData { field_id_ = 101, scene_data_id_ = 1, scene_node_id_ = 1, fieldName_ = "Pass" });
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 301, show_type_ = (byte)BagLeftPanelData.LeftBtnType.Tips, drop_path_ = paths });
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 7, 301, 5);
        Open(GameClient.ELimitSystemType.ELST_BAG);

        Boot.Click("Btn_Detail");
        GameObject dialog = Boot.Find("ItemGetFromDialog");
        Assert.Equal("[e0edf3]5[85d8ff] 件", dialog.GetGameObjectByName("Label_ItemCount").GetComponent<UILabel>().text);
        Assert.Equal("Pass", Boot.Text("Label_Info1"));
        Assert.Equal("lock", dialog.GetGameObjectByName("Sprite_Open").GetComponent<UISprite>().spriteName);
        Assert.True(UICamera.Click(Boot.Find("Label_Info1").transform.parent.gameObject)); // the path's box
        EngineLoop.RunFrames(5);
        Assert.True(Boot.Shows("Dialog_NodeNotOpen")); // its message's key (Language.csv ships its header alone)
        Assert.Equal(ESubSys.BAG, core.CurSubSys);
    }
}