using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using Xunit;

// Heroes, pets and runes as far as the build holds them: the core's answers
// to their requests, through GameClientAdapter, into the bags their screens read, and on to the
// screens as the FromServer events EldaRaCore pumps.
[Collection("GameClient")]
public class HeroesTests : IDisposable
{
    class Listener : IEventHandler
    {
        public readonly List<FromServerData> Heard = new List<FromServerData>();
        public bool HandleMessage(GameEvent evt) { Heard.Add((FromServerData)evt.Para); return true; }
        public bool IsHasHandler(GameEvent evt) { return true; }
        public object[] Args(string cmd) { return Heard.Find(d => d.m_cmd == cmd)?.m_paraList.ToArray(); }
    }

    readonly EldaRaCore m_core;
    readonly Listener m_listener = new Listener();
    readonly List<IntPtr> m_native = new List<IntPtr>();

    public HeroesTests()
    {
        EngineLoop.Reset();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        GameClient.startLoadConfig();
        m_core = new EldaRaCore(new GameObject("Start").AddComponent<UIRoot>());
        m_core.initGameClient();
        m_core.GetEventMgr().RegisterHandler(m_listener, EventMainType.FromServer);
    }

    public void Dispose()
    {
        m_native.ForEach(Marshal.FreeHGlobal);
    }

    static T Core<T>(string setter) => Marshal.GetDelegateForFunctionPointer<T>(TestClient.CoreCallback(setter));

    // A record as the core hands it: a pointer to its native copy.
    IntPtr Native(object record)
    {
        IntPtr p = Boot.Native(record);
        m_native.Add(p);
        return p;
    }

    // A hero in the bag, as the core's card table and HandleAddCardCmd put it there (the core
    // stand-in holds no card table).
    void AddCard(int sid)
    {
        m_core.card_bag_.addGameCard(new GameCard
        {
            card_data_ = new GameClient.SCardData { card_sid_ = sid },
            game_card_ = new GameClient.SGameCard { card_sid_ = sid, card_level_ = 1, card_star_level_ = 1 },
        });
    }

    [Fact]
    public void AHeroStarredAndRankedUpShowsItInTheBagAndTellsTheDetailScreen()
    {
        AddCard(1001);

        Core<ClientImport.ThandleCardStar>("set_handleCardStar")(m_core.local_client_id_, 1001, 3);
        Core<ClientImport.ThandleCardOfficialRankUp>("set_handleCardOfficialRankUp")(m_core.local_client_id_, 1001, 1, 2);

        GameCard card = m_core.card_bag_.getGameCard(1001);
        Assert.Equal(3, card.game_card_.card_star_level_);
        Assert.Equal(2, card.game_card_.card_official_rank_);
        Assert.Equal(new object[] { 1001, (byte)3 }, m_listener.Args("HandleCardStarCmd"));
        Assert.Equal(new object[] { 1001, 1, 2 }, m_listener.Args("HandleCardOfficialRankUpCmd"));
    }

    [Fact]
    public void ExpItemsFedToAHeroRaiseItsExpAndLevelAndAnUnknownHeroIsNotAnnounced()
    {
        AddCard(1002);

        Core<ClientImport.ThandleCardExpChange>("set_handleCardExpChange")(m_core.local_client_id_, 1002, 80f);
        Core<ClientImport.ThandleCardLevelUp>("set_handleCardLevelUp")(m_core.local_client_id_, 1002, 5);
        Core<ClientImport.ThandleCardLevelUp>("set_handleCardLevelUp")(m_core.local_client_id_, 4040, 9);

        GameCard card = m_core.card_bag_.getGameCard(1002);
        Assert.Equal(80f, card.game_card_.card_exp_);
        Assert.Equal(5, card.game_card_.card_level_);
        Assert.Single(m_listener.Heard, d => d.m_cmd == "HandleCardLevelUpCmd");
        // the upgrade dialog lists the four experience items, lower to super
        Assert.Equal(new ushort[] { 30013, 30014, 30015, 30016 }, m_core.getCardExpItems());
    }

    [Fact]
    public void APetTheCoreAddsLevelsAndStarsUpInThePetBagAndLeavesIt()
    {
        var pet = new GameClient.SGamePet { pet_sid_ = 7, pet_pid_ = 70, pet_level_ = 1, petName_ = "pet" };
        Core<ClientImport.ThandleAddPet>("set_handleAddPet")(m_core.local_client_id_, pet);
        Core<ClientImport.ThandlePetLevelUp>("set_handlePetLevelUp")(m_core.local_client_id_, 70, 4);
        Core<ClientImport.ThandlePetStarUp>("set_handlePetStarUp")(m_core.local_client_id_, 70, 2);

        GamePet bagPet = m_core.pet_bag_.getGamePet(70);
        Assert.Equal(4, bagPet.game_pet_.pet_level_);
        Assert.Equal(2, bagPet.game_pet_.pet_star_level_);
        Assert.Equal(new object[] { 70, 4 }, m_listener.Args("HandlePetLevelUpCmd"));

        Core<ClientImport.ThandleDelPet>("set_handleDelPet")(m_core.local_client_id_, 70);
        Assert.Null(m_core.pet_bag_.getGamePet(70));
        Assert.Equal(new object[] { 70 }, m_listener.Args("HandleDelPetCmd"));
    }

    [Fact]
    public void APetBoundToAHeroAndLetGoReachesTheHeroScreenWithItsSlot()
    {
        Core<ClientImport.ThandlePetCombineCard>("set_handlePetCombineCard")(m_core.local_client_id_, 1003, 71, 0);
        Core<ClientImport.ThandlePetUncombineCard>("set_handlePetUncombineCard")(m_core.local_client_id_, 1003, 0);

        Assert.Equal(new object[] { 1003, 71, (byte)0 }, m_listener.Args("HandlePetCombineCardCmd"));
        Assert.Equal(new object[] { 1003, (byte)0 }, m_listener.Args("HandlePetUncombineCardCmd"));
    }

    [Fact]
    public void ARuneAddedStrengthenedAndDestroyedFollowsInTheRuneBag()
    {
        Core<ClientImport.ThandleAddRuneInst>("set_handleAddRuneInst")(m_core.local_client_id_, 30001, 2, 1, 0, 1, 3, 100);
        Core<ClientImport.ThandleRuneStrengthen>("set_handleRuneStrengthen")(m_core.local_client_id_, 30001, 4, 3, 3);

        GameClient.RuneInst rune = m_core.rune_bag_.GetRuneInst(30001);
        Assert.Equal(4, rune.level_);
        Assert.Equal(3, rune.color_);
        Assert.Equal(new object[] { 30001, (byte)4, (byte)3, 3 }, m_listener.Args("HandleRuneInstStrengthenCmd"));

        Core<ClientImport.ThandleDelRuneInst>("set_handleDelRuneInst")(m_core.local_client_id_, 30001);
        Assert.Null(m_core.rune_bag_.GetRuneInst(30001));
    }

    [Fact]
    public void AGeneralsUpdateReplacesTheKnownOneAndAddsANewOne()
    {
        var update = Core<ClientImport.ThandleGeneralUpdateInfo>("set_handleGeneralUpdateInfo");
        update(m_core.local_client_id_, Native(new GameClient.General { m_usGeneral = 1990, m_ucStage = 1, m_ucLevel = 2 }));
        update(m_core.local_client_id_, Native(new GameClient.General { m_usGeneral = 1990, m_ucStage = 2, m_ucLevel = 5 }));
        update(m_core.local_client_id_, Native(new GameClient.General { m_usGeneral = 1001, m_ucStage = 1 }));

        Assert.Equal(2, m_core.general_sys_.m_sGenerals.Count);
        Assert.Equal(5, m_core.general_sys_.GetGenInfo(1990).m_ucLevel);
        Assert.Equal(3, m_listener.Heard.FindAll(d => d.m_cmd == "HandleGeneralUpdateInfoCmd").Count);
    }
}

// The same jobs through the screens, as the program reaches them from the lobby (the lobby's
// button opens its system as PubMethod.ChangeSysCheckOpen does once the core's system table names
// it): a click, the command that reaches the core, the core's answer, the screen's labels.
[Collection("GameClient")]
public class HeroScreensTests
{
    static EldaRaCore Open(GameClient.ELimitSystemType system, params GameCard[] cards)
    {
        EldaRaCore core = Boot.ToLobby();
        FuwenFunctionSys.m_functionSys = null; // the rune workshop's one instance (its getter takes arguments, so Boot keeps it)
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        foreach (GameCard card in cards) core.card_bag_.addGameCard(card);
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(system));
        EngineLoop.RunFrames(30);
        Boot.Sent();
        return core;
    }

    // A hero of the core's card table (the core stand-in holds none) at that star level, named as
    // the core's HandleAddCard names him.
    static GameCard Hero(int sid, byte star)
    {
        return new GameCard
        {
            card_data_ = new GameClient.SCardData { card_sid_ = sid, init_star_ = 1, cardRes_ = "Hero_" + sid, cardName_ = "Zhao" },
            game_card_ = new GameClient.SGameCard { card_sid_ = sid, card_level_ = 1, card_star_level_ = star },
            official_rank_skill_ = new Dictionary<int, GameClient.UnitSkill>(),
            cardName_ = "Zhao",
        };
    }

    // A hero whose fragments are all there is recruitable; the confirmation asks the core,
    // and its answer reveals the new hero, speaking his figure's line of HeroSoundMap.csv.
    [Fact]
    public void ARecruitableHeroInTheBagIsActivatedOnConfirmAndRevealed()
    {
        GameCard zhao = Hero(1001, 0);
        zhao.card_data_.cardRes_ = "Player_Boy01";
        EldaRaCore core = Open(GameClient.ELimitSystemType.ELST_CARD, zhao);
        Assert.Equal("可招募", Boot.Text("Label_Hero_FragmentInfo"));

        Boot.Click("0");
        Boot.Click("Btn_Right");
        Assert.Equal(new[] { "activeCard 1001" }, Boot.Sent());

        Boot.Core<ClientImport.ThandleCardAcitveOk>("set_handleCardActiveOk")(core.local_client_id_, 1001);
        EngineLoop.RunFrames(10);
        Assert.Equal("Zhao", Boot.Find("ShowHeroDialog").GetGameObjectByName("Label_CardName").GetComponent<UILabel>().text);
        Assert.Equal("为主公而战", Boot.Find("ShowHeroDialog").GetGameObjectByName("Label_Word").GetComponent<UILabel>().text);
        Assert.Contains(GameObject.Find("GameAudio").GetComponents<AudioSource>(), source => source.clip?.name == "Player_Boy01_1"); // its voice, Sound/Player_Boy01_1
    }

    // A starred hero whose star row the core's table lacks is left out of the bag, which still
    // lists the recruitable one.
    [Fact]
    public void AHeroWhoseStarRowTheCoreLacksIsLeftOutOfTheBag()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        for (byte slot = 0; slot < (byte)GameClient.EEquipIndex.EEquipIndex_MAX; slot++)
        {
            CoreHost.putItemData(new GameClient.SItemData { item_sid_ = (ushort)(401 + slot) });
            CoreHost.putEquipItem(1002, slot, (int)GameClient.EquipmentState.EQUIPMENT_CANGET, (ushort)(401 + slot));
        }
        core.card_bag_.addGameCard(Hero(1002, 1));
        core.card_bag_.addGameCard(Hero(1001, 0));
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_CARD));
        EngineLoop.RunFrames(30);
        Assert.Equal("可招募", Boot.Text("Label_Hero_FragmentInfo"));
    }

    // The soul box's draw goes to the core, and its answer shows the boxes and the next cost.
    [Fact]
    public void ASoulBoxDrawShowsWhatTheCoreDrew()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.EMBEDDED_LOTTERY);
        Boot.Click("Btn_HunXia");
        Boot.Click("Btn_MoneyOne");
        Assert.Equal(new[] { "getSoulBoxInfo 1" }, Boot.Sent());

        var items = new IntPtr[50];
        var keys = new IntPtr[50];
        items[0] = Boot.Native(new GameClient.SLotteryResultItem { type_ = (byte)RewardType.Item, item_id_ = 30013, num_ = 5 });
        keys[0] = Boot.Native(1);
        Boot.Core<ClientImport.ThandleLotteryActivitySoulBoxData>("set_handleLotteryActivitySoulBoxData")(core.local_client_id_, 0, 0, 1, 0, 120, 1, 3600, items, keys);
        EngineLoop.RunFrames(5);
        Assert.NotNull(Boot.Find("LotteryRewardPanelForSoulbox"));
        Assert.Equal("再抽1次", Boot.Text("Label_Again"));
        Assert.Equal("120", Boot.Text("Label_AgainCost"));
    }

    // One-key equip finds no rune to put on the player's own hero until the core adds one,
    // then asks the core.
    [Fact]
    public void OneKeyEquipWaitsForARuneThenAsksTheCore()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.ELST_FUWEN, Hero(GameClient.LEADER_CARD_BEGIN, 1));
        Boot.Click("Button_OneKeyEquip");
        Assert.True(Boot.Shows("无符文可用，请前往符文秘境获取新符文！"));
        Assert.Empty(Boot.Sent());

        Boot.Core<ClientImport.ThandleAddRuneInst>("set_handleAddRuneInst")(core.local_client_id_, 30001, 2, 1, 0, 1, 3, 100);
        EngineLoop.RunFrames(5);
        Boot.Click("Button_OneKeyEquip");
        Assert.Equal(new[] { "equipAutoRune " + GameClient.LEADER_CARD_BEGIN }, Boot.Sent());
    }

    // The rune screen opens for a player none of whose heroes is active yet, and its one-key
    // equip says there is no rune.
    [Fact]
    public void TheRuneScreenOpensWithNoActiveHero()
    {
        Open(GameClient.ELimitSystemType.ELST_FUWEN);
        Boot.Click("Button_OneKeyEquip");
        Assert.True(Boot.Shows("无符文可用，请前往符文秘境获取新符文！"));
    }

    // The rune screen totals the properties of the runes its hero wears (the core's rune in his
    // first slot, its id the card's times ten, with its main property 4 at 50), each by the name the
    // core gives it, its value and TGPropIconConfig.csv's icon.
    [Fact]
    public void TheRuneScreenTotalsTheWornRunesPropertiesByNameAndValue()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.ELST_FUWEN, Hero(GameClient.LEADER_CARD_BEGIN, 1));
        int worn = GameClient.LEADER_CARD_BEGIN * 10;
        Boot.Core<ClientImport.ThandleAddRuneInst>("set_handleAddRuneInst")(core.local_client_id_, worn, 2, 1, 0, 1, 3, 100);
        Boot.Core<ClientImport.ThandleRunePropAdd>("set_handleRunePropAdd")(core.local_client_id_, worn, 0, 4, 50f);
        Boot.Core<ClientImport.ThandleEquipRuneInst>("set_handleEquipRuneInst")(core.local_client_id_, worn, GameClient.LEADER_CARD_BEGIN, 0);
        EngineLoop.RunFrames(5);
        Assert.Equal("[85d8ff]attack_[1]:", Boot.Text("RuneProps/FuWenPropInfo/Label_PropName"));
        Assert.Equal("[85d8ff]+50", Boot.Text("RuneProps/FuWenPropInfo/Label_PropValue"));
        Assert.Equal("Prop_Attack", Boot.Find("RuneProps/FuWenPropInfo/Sprite_PropIcon").GetComponent<UISprite>().spriteName);
    }

    // Another player's line-up is asked of the core; its answer opens the dialog on the player
    // and the cards of his line-up that the core learned.
    [Fact]
    public void AnotherPlayersLineupOpensOnTheCoresAnswer()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.ELST_CARD);
        PublicDialogSys.GetInstance().ShowLineupDialog(42);
        EngineLoop.RunFrames(2);
        Assert.Equal(new[] { "queryPersonalLineup 42" }, Boot.Sent());
        Assert.Null(Boot.Find("LookLineupDialog"));

        CoreHost.putCardData(new GameClient.SCardData { card_sid_ = 1001, cardName_ = "Zhao" });
        CoreHost.putPersonalInfo(42, new GameClient.SPersonalInfo_Pack { Name_ = "Cao", lev_ = 30 });
        CoreHost.putPersonalLineupCard(42, 0, new GameClient.PersonCardDetail { card_sid_ = 1001, level_ = 20, speed_ = 95 });
        Boot.Core<ClientImport.ThandlePersonalMsg>("set_handlePersonalMsg")(core.local_client_id_, 0, 0, 0, 0, 0, 0);
        EngineLoop.RunFrames(5);
        Assert.Equal("Cao", Boot.Text("LookLineupDialog/NameLabel"));
        Assert.Equal("30", Boot.Text("LookLineupDialog/LevelLabel"));
        Assert.Equal("95", Boot.Find("TeamCards").GetGameObjectByName("Label_Speed").GetComponent<UILabel>().text);
    }

    // A draw's result from the core shows its boxes (and no more), and a hero drawn is revealed.
    [Fact]
    public void ADrawnHeroIsShownAmongTheBoxesAndRevealed()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.EMBEDDED_LOTTERY, Hero(1004, 1));
        var items = new IntPtr[10];
        items[0] = Boot.Native(new GameClient.SLotteryResultItem { type_ = (byte)RewardType.Item, item_id_ = 30013, num_ = 5 });
        items[1] = Boot.Native(new GameClient.SLotteryResultItem { type_ = (byte)RewardType.Card, card_id_ = 1004, num_ = 1 });
        Boot.Core<ClientImport.ThandleLotteryResult>("set_handleLotteryResult")(core.local_client_id_, 2, items, 8, 1);
        EngineLoop.RunFrames(10);

        Assert.NotNull(Boot.Find("LotteryRewardPanel"));
        Assert.NotNull(Boot.Find("Panel_Ten_Anim/RewardBox1"));
        Assert.Null(Boot.Find("Panel_Ten_Anim/RewardBox2"));
        Assert.Equal("Zhao", Boot.Find("ShowHeroDialog").GetGameObjectByName("Label_CardName").GetComponent<UILabel>().text);
    }

    // The lobby's recruit button opens the recruit screen, with the core's costs of ten draws
    // while their free draws wait (the time left, and the coins' free draws left), whose back button
    // returns to the lobby.
    [Fact]
    public void TheRecruitScreensBackButtonReturnsToTheLobby()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        CoreHost.putLotteryCardCostNum(GameClient.ELotteryCardType.ELotteryCardType_Coin, 1000, 9000);
        CoreHost.putLotteryCardCostNum(GameClient.ELotteryCardType.ELotteryCardType_Money, 280, 2680);
        CoreHost.putLotteryCardFree(GameClient.ELotteryCardType.ELotteryCardType_Coin, 2, 300);
        CoreHost.putLotteryCardFree(GameClient.ELotteryCardType.ELotteryCardType_Money, 0, 5400);
        Boot.Click("Button_Lottery", 30);
        Assert.Equal(ESubSys.LotteryCardSys, core.CurSubSys);
        Assert.Equal("9000", Boot.Text("Label_CoinCost"));
        Assert.Equal("00:05:00后免费(2)", Boot.Text("LeftPanel/Label_FreeFree"));
        Assert.Equal("2680", Boot.Text("Label_DiamondCost"));
        Assert.Equal("01:30:00后免费", Boot.Text("RightPanel/Label_FreeFree"));

        Boot.Click("LotteryCardNewUIPanel/Button_Back", 30);
        Assert.Equal(ESubSys.LOBBY, core.CurSubSys);
        Assert.Null(Boot.Find("LotteryCardNewUIPanel"));
        Assert.NotNull(Boot.Find("LobbySystem"));
    }

    // The rune workshop's decompose lists the runes no hero wears; one picked goes to the core.
    // Its recast shows the rune's property against the core's range for its colour and the essence
    // a rune of that colour costs, and refuses while it is short.
    [Fact]
    public void ARuneInTheBagIsDecomposedFromTheWorkshop()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.ELST_FUWEN, Hero(GameClient.LEADER_CARD_BEGIN, 1));
        Boot.Core<ClientImport.ThandleAddRuneInst>("set_handleAddRuneInst")(core.local_client_id_, 30001, 2, 1, 0, 1, 3, 100);
        Boot.Click("Button_Decompose", 15);
        Assert.True(UICamera.Click(Boot.Find("FuwenBagInfo").GetGameObjectByName("0")));
        EngineLoop.RunFrames(5);
        Assert.True(UICamera.Click(Boot.Find("FuwenCenterInfo").GetGameObjectByName("Button_Decompose")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "explodeRune 1 30001" }, Boot.Sent());

        CoreHost.putRuneRecastCostItem(2, 30101, 2);
        CoreHost.putRunePropRange(2, 1, 20, 100);
        Boot.Core<ClientImport.ThandleRunePropAdd>("set_handleRunePropAdd")(core.local_client_id_, 30001, 0, 1, 50f); // its main property, not at its most
        Boot.Click("Button_Recast", 15);
        Assert.True(UICamera.Click(Boot.Find("FuwenBagInfo").GetGameObjectByName("0")));
        EngineLoop.RunFrames(5);
        Assert.Equal("0/2", Boot.Text("Recast/Label_CostValue")); // the essence held and the core's cost for its colour
        Assert.Equal("50/100", Boot.Text("RuneProps/FuWenPropInfo/Label_ProgressValue"));
        Boot.Click("Recast/Button_Recast");
        Assert.True(Boot.Shows("符文精华不足，可以通过分解无用符文获得符文精华"));
        Assert.Empty(Boot.Sent());
    }

    // A hero with stars as the core's tables know him: each equipment slot wanting an item he can
    // get, his star's row, the rows of the equipment he wears and those a test puts; the bag's button opens his detail screen (or its equipment tab).
    static EldaRaCore Detail(GameCard hero, int nextFragments, int nextCoin, string button = "Button_Upgrade", Action coreTables = null)
    {
        int sid = hero.card_data_.card_sid_;
        hero.equips_ ??= new List<GameClient.Equip>();
        hero.official_rank_skill_[0] = new GameClient.UnitSkill { skill_data_ = new GameClient.SSkillData { skill_id_ = 11 } };
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        CoreHost.putCardStarData(hero.game_card_.card_star_level_, nextFragments, nextCoin);
        coreTables?.Invoke();
        foreach (GameClient.Equip equip in hero.equips_)
            CoreHost.putEquipConf(equip.id_, equip.level_, equip.star_, new GameClient.SEquipConf { name_ = "Sword" },
                new GameClient.SEquipStrengthen { display_level_ = equip.level_, costs_ = new IntPtr[10] }, new GameClient.SEquipAwaken { costs_ = new IntPtr[10] });
        for (byte slot = 0; slot < (byte)GameClient.EEquipIndex.EEquipIndex_MAX; slot++)
        {
            CoreHost.putItemData(new GameClient.SItemData { item_sid_ = (ushort)(401 + slot) });
            CoreHost.putEquipItem(sid, slot, (int)GameClient.EquipmentState.EQUIPMENT_CANGET, (ushort)(401 + slot));
        }
        core.card_bag_.addGameCard(hero);
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_CARD));
        EngineLoop.RunFrames(30);
        Boot.Click(button, 30);
        Assert.Equal(ESubSys.CARDINFO, core.CurSubSys);
        return core;
    }

    // A hero with the fragments and coins of his next star is starred up on confirm.
    [Fact]
    public void AHeroWithHisFragmentsIsStarredUpFromHisDetailScreen()
    {
        GameCard hero = Hero(1001, 1);
        hero.card_data_.fragment_id_ = 20001;
        EldaRaCore core = Detail(hero, 10, 100);
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 20001 });
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 9, 20001, 10);
        core.player_.coin_ = 500;
        Boot.Sent();

        Boot.Click("Button_UpStar");
        Assert.True(UICamera.Click(Boot.Find("CardStarUpCheckDialog").GetGameObjectByName("Button_Submit")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "cardStarUp 1001" }, Boot.Sent());
    }

    // The hero's experience bar shows the core's row of his level; an experience item held down
    // on the upgrade dialog is used on him, at the leader's level short of that row's experience.
    [Fact]
    public void AnExpItemPressedOnTheUpgradeDialogIsUsedOnTheHero()
    {
        GameCard hero = Hero(1001, 1);
        hero.game_card_.card_exp_ = 40;
        EldaRaCore core = Detail(hero, 10, 100, coreTables: () => CoreHost.putCardExpData(1, new GameClient.SCardExpData { next_exp_ = 100 }));
        Assert.Equal("40/100", Boot.Text("Label_ExpInfo"));
        core.card_bag_.addGameCard(Hero(GameClient.LEADER_CARD_BEGIN, 1));
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 30013 });
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 9, 30013, 3);
        Boot.Sent();

        Boot.Click("Button_AddFragment");
        Assert.True(UICamera.Click(Boot.Find("CardUpgradeDialog").GetGameObjectByName("UpgradeNeed0")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "useItem 30013 1 1 1001" }, Boot.Sent());
    }

    // A pet the core added (with its table's record), picked in the pet bag: its info opens.
    static EldaRaCore PetInfo(Action coreTables = null)
    {
        EldaRaCore core = PetBag(coreTables);
        Boot.Sent();
        Boot.Click("PetBagItem", 10);
        return core;
    }

    static EldaRaCore PetBag(Action coreTables = null)
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        CoreHost.putPetData(new GameClient.SPetData { pet_sid_ = 7, be_human_awaken_rank_ = 3, fragment_id_ = 20007 });
        coreTables?.Invoke();
        Boot.Core<ClientImport.ThandleAddPet>("set_handleAddPet")(core.local_client_id_, new GameClient.SGamePet { pet_sid_ = 7, pet_pid_ = 70, pet_level_ = 4, petName_ = "pet" });
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_PET_SYS));
        EngineLoop.RunFrames(30);
        return core;
    }

    // A pet picked in the pet bag shows its level, and is decomposed on confirm.
    [Fact]
    public void APetPickedInThePetBagIsDecomposedOnConfirm()
    {
        PetInfo();
        Assert.Equal("4", Boot.Text("Label_Level"));
        Boot.Click("Btn_Decomposition");
        Assert.True(UICamera.Click(Boot.Find("PetDecompositionDialog").GetGameObjectByName("Btn_Confirm")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "petDecompose 70" }, Boot.Sent());
    }

    // The star-up asks the core's star row for its coins (200): with fewer the coin shortage
    // opens and nothing is sent; with enough the star-up is sent.
    [Fact]
    public void APetsStarUpIsSentWithEnoughCoinsAndOpensTheCoinShortageWithout()
    {
        EldaRaCore core = PetInfo();
        var costs = new IntPtr[10];
        costs[0] = Boot.Native(new GameClient.SCostItem { cost_type_ = (byte)GameClient.ECostType.ECT_Coin, cost_item_num_ = 200 });
        CoreHost.putPetStarData(7, 0, new GameClient.SPetStarData { cost_items_ = costs });
        core.player_.coin_ = 100;
        Boot.Click("InfoStarUp");
        Boot.Click("Btn_Up");
        Assert.Equal("金币不足", Boot.Text("TipWindowDialog/Label_Title"));
        Assert.Empty(Boot.Sent());

        Boot.Click("TipWindowDialog/Btn_Left");
        core.player_.coin_ = 300;
        Boot.Click("Btn_Up");
        Assert.Equal(new[] { "petStarUp 70" }, Boot.Sent());
    }

    // The feeding tab's slot of a pet exp item the bag holds (with the core's row of the pet's
    // level), held down, feeds it to the pet.
    [Fact]
    public void APetExpItemHeldOnTheFeedingTabIsFedToThePet()
    {
        PetInfo(() =>
        {
            CoreHost.putPetExpData(4, new GameClient.SPetExpData { next_exp_ = 100 });
            CoreHost.putItemData(new GameClient.SItemData { item_sid_ = GameClient.LOWER_PET_EXP_DAN });
            Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(GameClient.game_client_.local_client_id_, 9, GameClient.LOWER_PET_EXP_DAN, 3);
        });
        Boot.Click("InfoStrengthen");
        Assert.True(UICamera.Press(Boot.Find("PetInfo_Strengthen/Items/Item0")));
        EngineLoop.RunFrames(2);
        UICamera.Release();
        Assert.Equal(new[] { "useItem 30055 1 1 70" }, Boot.Sent());
    }

    // The pet bag pads its list with empty slots up to eight: one pet and seven, then, once the
    // core activates four more, five pets and three.
    [Fact]
    public void ThePetBagPadsItsListToEightSlotsAsPetsAreActivated()
    {
        EldaRaCore core = PetBag();
        Transform list = Boot.Find("Pet_List").transform;
        Assert.Equal(new[] { 1, 7 }, new[] { "PetBagItem", "PetBagItem_Holder" }.Select(name => list.Cast<Transform>().Count(t => t.name == name && t.gameObject.activeSelf)));

        int[] pids = { 71, 72, 73, 74 };
        foreach (int pid in pids)
            Boot.Core<ClientImport.ThandleAddPet>("set_handleAddPet")(core.local_client_id_, new GameClient.SGamePet { pet_sid_ = 7, pet_pid_ = pid, pet_level_ = 1, petName_ = "pet" });
        Boot.Core<ClientImport.ThandleActivePet>("set_handleActivePet")(core.local_client_id_, pids.Length, pids);
        EngineLoop.RunFrames(10);
        Assert.Equal(new[] { 5, 3 }, new[] { "PetBagItem", "PetBagItem_Holder" }.Select(name => list.Cast<Transform>().Count(t => t.name == name && t.gameObject.activeSelf)));
    }

    // A bond the core activates while a hero is recruited shows once his reveal is closed.
    [Fact]
    public void ABondActivatedWithANewHeroShowsAfterHisReveal()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.ELST_CARD, Hero(1001, 0));
        CoreHost.putFateData(1001, 1, 1, "TaoYuan");
        Boot.Core<ClientImport.ThandleFateActive>("set_handleFateActive")(core.local_client_id_, 1001, 1, 1);
        Boot.Core<ClientImport.ThandleCardAcitveOk>("set_handleCardActiveOk")(core.local_client_id_, 1001);
        EngineLoop.RunFrames(10);
        Assert.Null(Boot.Find("DestinyActiveShow"));

        Assert.True(UICamera.Click(Boot.Find("ShowHeroDialog").GetGameObjectByName("Btn_CloseBg")));
        EngineLoop.RunFrames(10);
        Assert.Equal("TaoYuan", Boot.Find("DestinyActiveShow").GetGameObjectByName("Label_Name").GetComponent<UILabel>().text);
    }

    // A hero wearing six pieces of equipment at level 1.
    static GameCard Equipped(GameCard hero)
    {
        hero.equips_ = new List<GameClient.Equip>();
        for (int slot = 0; slot < 6; slot++) hero.equips_.Add(new GameClient.Equip { id_ = 501 + slot, level_ = 1 });
        return hero;
    }

    // The first piece is picked on the hero's equipment tab; strengthening it goes to the core.
    // The awaken tab opens from level 30 and awakens it.
    [Fact]
    public void AHerosEquipmentIsStrengthenedFromHisEquipmentTab()
    {
        Detail(Equipped(Hero(1001, 1)), 10, 100, "Button_Equip");
        Boot.Sent();
        Assert.True(Boot.Shows("+1"));
        Boot.Click("Button_Intensify");
        Assert.Equal(new[] { "equipStrengthen 1001 0 1 1" }, Boot.Sent());

        Assert.True(UICamera.Click(Boot.Find("TabBtn_1").GetGameObjectByName("Sprite")));
        EngineLoop.RunFrames(5);
        Assert.True(Boot.Shows("30级开启"));
        GameClient.game_client_.player_.player_level_ = 30;
        Assert.True(UICamera.Click(Boot.Find("TabBtn_1").GetGameObjectByName("Sprite")));
        Boot.Click("Button_Awake");
        Assert.Equal(new[] { "equipAwaken 1001 0 0" }, Boot.Sent());
    }

    // A piece fed with exp items (at the leader's level 23; its level wants 100, it holds 50)
    // takes from the five kinds in the bag (30 each) by quick add only what its level still lacks;
    // the strengthen sends them.
    [Fact]
    public void QuickAddTakesTheExpItemsThatTheLevelStillLacks()
    {
        GameCard hero = Equipped(Hero(1001, 1));
        hero.equips_[0].exp_ = 50;
        Detail(hero, 10, 100, "Button_Equip", () =>
        {
            GameClient.game_client_.player_.player_level_ = 23;
            CoreHost.putEquipConf(501, 1, 0, new GameClient.SEquipConf { name_ = "Sword", strengthen_flag_ = 1, exp_item_effect_ = 9 },
                new GameClient.SEquipStrengthen { display_level_ = 1, exp_ = 100, costs_ = new IntPtr[10] }, new GameClient.SEquipAwaken { costs_ = new IntPtr[10] });
            for (ushort sid = 601; sid <= 605; sid++)
            {
                CoreHost.putItemData(new GameClient.SItemData { item_sid_ = sid, item_effect_ = 9, item_effect_param1_ = 30 });
                Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(GameClient.game_client_.local_client_id_, sid, sid, 1);
            }
        });
        Boot.Sent();
        Boot.Click("Button_QuickAdd");
        Boot.Click("Button_Intensify");
        Assert.Equal(new[] { "equipFeedExp 1001 0 1 50 2 601 1 602 1" }, Boot.Sent());
    }

    // A pet the core added is picked for the hero's empty pet slot on his equipment tab.
    [Fact]
    public void APetIsBoundToTheHeroFromHisEquipmentTab()
    {
        EldaRaCore core = Detail(Equipped(Hero(1001, 1)), 10, 100, "Button_Equip");
        CoreHost.putPetData(new GameClient.SPetData { pet_sid_ = 7 });
        Boot.Core<ClientImport.ThandleAddPet>("set_handleAddPet")(core.local_client_id_, new GameClient.SGamePet { pet_sid_ = 7, pet_pid_ = 70, pet_level_ = 1, petName_ = "pet" });
        Boot.Sent();

        Boot.Click("Pet0");
        Boot.Click("Btn_Select");
        Assert.Equal(new[] { "petCombineCard 1001 70 0" }, Boot.Sent());
    }

    // A general of a team in the core's table is opened from the generals' screen; once the
    // core says his loyalty is full, his promotion goes to the core.
    // A general of a team in the core's table (his gift the item 30101, three in the bag), opened from the generals' screen.
    static EldaRaCore General()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 30101, itemName_ = "Peach" });
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 9, 30101, 3);
        var gifts = new[] { 1001, 1002, 1003 }.Select(general => Boot.Native(new GameClient.GeneralGift { m_nGeneral = general, m_nGift = general + 29100 })).ToArray();
        CoreHost.putLoyalData(new GeneralLevelData { id = 1, stage = 2, level = 10, loyalty = 100 }, new GameClient.LoyalTeamField { m_nGroup = 1, m_nTeam = 1, teamName = "TaoYuan", m_sGenGift = gifts });
        Boot.Core<ClientImport.ThandleGeneralUpdateInfo>("set_handleGeneralUpdateInfo")(core.local_client_id_, Boot.Native(new GameClient.General { m_usGeneral = 1001, m_ucStage = 1, m_ucLevel = 1 }));
        core.card_bag_.addGameCard(Hero(1001, 1));
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_SYS_GENERAL));
        EngineLoop.RunFrames(30);
        Boot.Click("Sprite1", 10);
        Boot.Sent();
        return core;
    }

    [Fact]
    public void AGeneralWithFullLoyaltyIsPromotedFromHisTeam()
    {
        EldaRaCore core = General();
        Boot.Core<ClientImport.ThandleGeneralRst>("set_handleGeneralRst")(core.local_client_id_, 1001, 2);
        EngineLoop.RunFrames(5);
        Assert.True(Boot.Shows("武将忠诚度已满，请提升忠诚度"));
        Boot.Click("Btn_Addition");
        Assert.Equal(new[] { "upgradeGeneralStage 1001" }, Boot.Sent());
    }

    // The player's own general (1990) in a team shows his figure though a hero came into the
    // bag after his card, and his gift goes to him.
    [Fact]
    public void ThePlayersOwnGeneralShowsHisFigureAndTakesHisGift()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        CoreHost.putItemData(new GameClient.SItemData { item_sid_ = 30101, itemName_ = "Peach" });
        Boot.Core<ClientImport.ThandleAddItem>("set_handleAddItem")(core.local_client_id_, 9, 30101, 3);
        var gifts = new[] { 1001, 1990, 1002 }.Select(general => Boot.Native(new GameClient.GeneralGift { m_nGeneral = general, m_nGift = general + 29100 })).ToArray();
        CoreHost.putLoyalData(new GeneralLevelData { id = 1, stage = 2, level = 10, loyalty = 100 }, new GameClient.LoyalTeamField { m_nGroup = 1, m_nTeam = 1, teamName = "TaoYuan", m_sGenGift = gifts });
        Boot.Core<ClientImport.ThandleGeneralUpdateInfo>("set_handleGeneralUpdateInfo")(core.local_client_id_, Boot.Native(new GameClient.General { m_usGeneral = 1990, m_ucStage = 1, m_ucLevel = 1 }));
        core.card_bag_.addGameCard(Hero(1990, 1));
        core.card_bag_.addGameCard(Hero(1001, 1));
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_SYS_GENERAL));
        EngineLoop.RunFrames(30);
        Assert.Equal("boy_01", Boot.Find("Sprite_Player").GetComponent<UISprite>().spriteName);

        Boot.Click("Sprite_Player", 10);
        Boot.Sent();
        Assert.True(UICamera.Click(Boot.Find("Btn_LowGift").GetGameObjectByName("icon")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "useGeneralItem 1990 30101" }, Boot.Sent());
    }

    // A hero not recruited, short of the fragments of his two first stars, opens in the preview.
    [Fact]
    public void AHeroShortOfHisFragmentsOpensInThePreview()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        CoreHost.putCardStarData(1, 10, 100);
        GameCard hero = Hero(1001, 0);
        hero.card_data_.init_star_ = 2;
        core.card_bag_.addGameCard(hero);
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_CARD));
        EngineLoop.RunFrames(30);
        Assert.Equal("0/10", Boot.Text("Label_Hero_FragmentInfo"));

        Boot.Click("0", 10);
        Assert.Equal(ESubSys.CardPreviewSys, core.CurSubSys);
        GameObject preview = Boot.Find("CardPreviewSys");
        Assert.Equal("Zhao", preview.GetGameObjectByName("Label_CardName").GetComponent<UILabel>().text);
        Assert.Equal("0/10", preview.GetGameObjectByName("Label_Debris").GetComponent<UILabel>().text);
    }

    // The awakening tab of a pet that takes human form once awakened previews him in the pet reveal.
    [Fact]
    public void APetsAwakeningTabPreviewsHimInThePetReveal()
    {
        PetInfo();
        Boot.Click("InfoAwakening");
        Boot.Click("Btn_Preview");
        Assert.Contains("pet", Boot.Find("PetShowDialog").GetGameObjectByName("Label_CardName").GetComponent<UILabel>().text);
    }

    // The pet set to follow on its info screen comes to the lobby's player figure (its level placed
    // as the scene would hold it), following him with its name shown.
    [Fact]
    public void APetSetToFollowFollowsThePlayersFigureInTheLobbyWithItsName()
    {
        Boot.PlaceLobbyLevel();
        EldaRaCore core = PetInfo();
        core.pet_bag_.getGamePet(70).pet_data_.normalModelRes_ = "Pet_Cat";
        PreserveSetting.GetInstance().PetFollow = -1; // the setting is kept on disk: no pet follows yet
        Boot.Click("Toggle_SetFollow");
        PetFollower follower = UnityEngine.Object.FindObjectOfType<PetFollower>();
        Assert.Equal(CommonBuildingsMgr.getInstance().getMyPlayer().ObjName, follower.m_target.name);
        Assert.Equal("pet", Boot.Find("PetNameLabel").GetComponent<UILabel>().text);
    }

    // The workshop's filter, started with no rune of the bag matching it, says so; with one, lists
    // it and shows the first (no hero wears it).
    [Fact]
    public void TheWorkshopsFilterListsTheRunesThatMatch()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.ELST_FUWEN, Hero(GameClient.LEADER_CARD_BEGIN, 1));
        Boot.Click("Button_Decompose", 15);
        Boot.Click("Button_Filtrate");
        Boot.Click("Button_StartFiltrate");
        Assert.True(Boot.Shows("没有找到符合条件的符文，请减少或更改筛选条件再筛选一次"));

        Boot.Core<ClientImport.ThandleAddRuneInst>("set_handleAddRuneInst")(core.local_client_id_, 30001, 2, 1, 0, 1, 3, 100);
        EngineLoop.RunFrames(5);
        Assert.False(Boot.Shows("[85d8ff]未镶嵌"));
        Boot.Click("Button_Filtrate");
        Boot.Click("Button_StartFiltrate");
        Assert.True(Boot.Shows("[85d8ff]未镶嵌"));
    }

    // Runes won in a fight show one after the other in the reward dialog, which closes after the last.
    [Fact]
    public void RunesWonShowOneAfterTheOtherInTheRewardDialog()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        Boot.Core<ClientImport.ThandleAddRuneInst>("set_handleAddRuneInst")(core.local_client_id_, 30001, 2, 1, 0, 1, 3, 100);
        Boot.Core<ClientImport.ThandleAddRuneInst>("set_handleAddRuneInst")(core.local_client_id_, 30002, 2, 4, 0, 1, 3, 100);
        PublicDialogSys.GetInstance().ShowRewardRuneDialog(core.rune_bag_.GetRuneInst(30001));
        PublicDialogSys.GetInstance().ShowRewardRuneDialog(core.rune_bag_.GetRuneInst(30002));
        EngineLoop.RunFrames(2);
        Func<string, bool> shows = level => Boot.Find("RewardRuneDialog").GetComponentsInChildren<UILabel>().Any(label => label.text.EndsWith("符文  " + level));
        Assert.True(shows("+1"));

        Boot.Click("Button_Close");
        Assert.True(shows("+4"));
        Boot.Click("Button_Close");
        Assert.Null(Boot.Find("RewardRuneDialog"));
    }

    // A rune another player shows in chat opens, from its link, in the chat's rune dialog.
    [Fact]
    public void ARuneShownInChatOpensFromItsLink()
    {
        EldaRaCore core = Boot.ToLobby();
        Boot.RunUntil(() => Boot.Find("LoadingSystem") == null);
        Boot.Core<ClientImport.ThandleAddShowRuneInst>("set_handleAddShowRuneInst")(core.local_client_id_, "Guan_1", 2, 5, 0, 1, 3);
        ChatDialogMgr.GetInstance().OnClickUrlInLabel("View#2|Guan_1");
        EngineLoop.RunFrames(2);
        Assert.Contains(Boot.Find("ChatRuneDialog").GetComponentsInChildren<UILabel>(), label => label.text.EndsWith("符文  +5"));
    }

    // A hero's rank-up shows the coins of the core's row for his rank, and goes to the core on confirm.
    [Fact]
    public void AHerosRankUpShowsItsCoinsAndGoesToTheCoreOnConfirm()
    {
        EldaRaCore core = Detail(Hero(1001, 1), 10, 100, coreTables: () => CoreHost.putOfficialRankUp(1001, 0, new GameClient.SOfficialRankUp { leader_level_limit_ = 1, cost_coin_ = 200 }));
        Assert.Equal("200", Boot.Text("Label_Coin"));
        core.player_.coin_ = 500;
        Boot.Sent();
        Boot.Click("Button_OfficialRankUp");
        Assert.True(UICamera.Click(Boot.Find("TextDialogOfTravel").GetGameObjectByName("Btn_Right")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "cardOfficialRankUp 1001" }, Boot.Sent());
    }

    // A hero's skill shows the core's row and the cost of its slot's level, and levels up through the core;
    // the skill points it then lacks show their price and are refused when short.
    [Fact]
    public void AHerosSkillShowsItsCostAndLevelsUpThroughTheCore()
    {
        GameCard hero = Hero(1001, 1);
        hero.defualt_skill_ = new GameClient.UnitSkill(); // as the core's HandleAddCard gives it, with no default skill
        EldaRaCore core = Detail(hero, 10, 100, coreTables: () =>
        {
            CoreHost.putSkillData(new GameClient.SSkillData { skill_id_ = 11, skill_raw_id_ = 10, skill_show_level_ = 1, skillName_ = "Slash" });
            CoreHost.putSkillData(new GameClient.SSkillData { skill_id_ = 12, skill_raw_id_ = 10, skill_show_level_ = 2, skillName_ = "Slash" });
            CoreHost.putSkillLevelData(0, 1, new GameClient.SSkillLevelData { cost_coin_ = 300 });
        });
        core.player_.coin_ = 500;
        core.player_.skill_Point_num_ = 1;
        Boot.Click("Toggle_Skill", 10);
        Assert.Equal("300", Boot.Text("CoinCost/Label_NeedCount"));
        Boot.Sent();
        Boot.Click("Button_SkillLevelUp");
        Assert.Equal(new[] { "skillLevelUp 1001 0" }, Boot.Sent());

        // with no points left the level-up offers them at the core's price, refused when short of diamonds
        CoreHost.putPlayerBuyCurrencyCost(CurrenciesHelper.SCALE_TYPE_SKILL_POINT, 0, 20);
        core.player_.skill_Point_num_ = 0;
        core.player_.money_ = 10;
        Boot.Click("Button_SkillLevelUp");
        Assert.True(Boot.Shows("[ffdc5a]20[-]"));
        Boot.Click("TipWindowDialog/Btn_Right");
        Assert.Equal("钻石不足", Boot.Text("TipWindowDialog/Label_Title"));
        Assert.Empty(Boot.Sent());
    }

    // The general's gift, his team's in the core's table, shows with the count held and is given through the core.
    [Fact]
    public void AGeneralsGiftShowsWithItsCountAndIsGivenThroughTheCore()
    {
        General();
        GameObject gift = Boot.Find("Btn_LowGift");
        Assert.Equal("Peach", gift.GetGameObjectByName("name").GetComponent<UILabel>().text);
        Assert.Equal("3", gift.GetGameObjectByName("number").GetComponent<UILabel>().text);
        Assert.True(UICamera.Click(gift.GetGameObjectByName("icon")));
        EngineLoop.RunFrames(5);
        Assert.Equal(new[] { "useGeneralItem 1001 30101" }, Boot.Sent());
    }

    // The pet's star-up tab shows what the core's star row asks: its fragments first, then its
    // items, and its coins.
    [Fact]
    public void APetsStarUpTabShowsTheCoresStarRow()
    {
        var costs = new IntPtr[10];
        costs[0] = Boot.Native(new GameClient.SCostItem { cost_type_ = (byte)GameClient.ECostType.ECT_Item, cost_item_id_ = 30201, cost_item_num_ = 2 });
        costs[1] = Boot.Native(new GameClient.SCostItem { cost_type_ = (byte)GameClient.ECostType.ECT_Coin, cost_item_num_ = 500 });
        PetInfo(() => CoreHost.putPetStarData(7, 0, new GameClient.SPetStarData { level_limit_ = 1, next_need_frag_num_ = 10, cost_items_ = costs }));
        Boot.Click("InfoStarUp");
        Assert.EndsWith("0/10", Boot.Text("Items/Item0/Label_Count"));
        Assert.EndsWith("0/2", Boot.Text("Items/Item1/Label_Count"));
        Assert.EndsWith("500", Boot.Text("Coin/Label_Count"));
    }

    // A pet the core holds bound to the hero shows in his slot, and is taken off through the core.
    [Fact]
    public void APetBoundToTheHeroShowsInHisSlotAndIsTakenOffThroughTheCore()
    {
        Detail(Equipped(Hero(1001, 1)), 10, 100, "Button_Equip", () =>
        {
            CoreHost.putPetData(new GameClient.SPetData { pet_sid_ = 7, normalIcon_ = "Cat" });
            Boot.Core<ClientImport.ThandleAddPet>("set_handleAddPet")(GameClient.game_client_.local_client_id_, new GameClient.SGamePet { pet_sid_ = 7, pet_pid_ = 70, pet_level_ = 1, petName_ = "pet" });
            CoreHost.putCardCombinePets(1001, new[] { 70, 0, 0 });
        });
        Assert.Equal("Cat", Boot.Find("Pet0").GetGameObjectByName("Sprite_ItemIcon").GetComponent<UISprite>().spriteName);
        Boot.Sent();
        Boot.Click("Pet0");
        Boot.Click("Btn_TakeOff");
        Assert.Equal(new[] { "petUncombineCard 1001 0" }, Boot.Sent());
    }

    // A rune picked in the workshop's strengthening shows the cost of the core's row for its
    // level, and is strengthened through the core up to the table's highest level.
    [Fact]
    public void ARuneIsStrengthenedFromTheWorkshopAtTheCoresCost()
    {
        EldaRaCore core = Open(GameClient.ELimitSystemType.ELST_FUWEN, Hero(GameClient.LEADER_CARD_BEGIN, 1));
        CoreHost.putRuneStrengthenData(1, new GameClient.SFuwenStrengthenData { improve_factor_ = 1.1f, cost_num_ = 50 });
        CoreHost.putRuneStrengthenData(2, new GameClient.SFuwenStrengthenData { improve_factor_ = 1.2f, cost_num_ = 80 });
        core.player_.coin_ = 1000;
        Boot.Core<ClientImport.ThandleAddRuneInst>("set_handleAddRuneInst")(core.local_client_id_, 30001, 2, 1, 0, 1, 3, 100);
        Boot.Click("Button_Strengthen", 15);
        Assert.True(UICamera.Click(Boot.Find("FuwenBagInfo").GetGameObjectByName("0")));
        EngineLoop.RunFrames(5);
        Assert.Equal("50", Boot.Text("Label_CostValue"));
        Boot.Click("Button_Strength");
        Assert.Equal(new[] { "strengthenRune 30001 0 0" }, Boot.Sent());
    }
}
