using System;
using System.Linq;
using System.Runtime.InteropServices;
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

    static void Dump(GameObject go, string indent = "")
    {
        if (!go.activeSelf) return;
        UILabel label = go.GetComponent<UILabel>();
        Console.WriteLine(indent + go.name + (label != null ? " \"" + label.text + "\"" : ""));
        foreach (Transform child in go.transform) Dump(child.gameObject, indent + "  ");
    }

    // E1: an item the core adds shows in the bag with its name, its texts and its price.
    [Fact]
    public void E1_AnItemTheCoreAddsShowsInTheBagWithItsNameAndDetail()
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

    // H1, H6: a hero of the core's card table, all his initial star's fragments held, is listed by
    // his name; his recruitment costs his initial star's coins, and the core's answer reveals him.
    [Fact]
    public void H1_AHeroOfTheCardTableIsRecruitedForHisInitialStarsCoins()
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

        Boot.Click("0");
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

    // H1: a hero with stars, his equipment's slots each wanting an item of the core's table, is
    // listed by his name and opens his detail screen.
    [Fact]
    public void H1_AHeroWithStarsIsListedAndOpensHisDetail()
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

    static void DumpAll() { foreach (GameObject root in EngineLoop.Roots) Dump(root); }

    // H10: the player's next star image, as the core's table holds it, is activated through the core.
    [Fact]
    public void H10_TheNextStarImageIsActivatedThroughTheCore()
    {
        Lobby();
        CoreHost.putStarImageData(1, new GameClient.SStarImageData { image_name_ = "Tianji" });
        Open(GameClient.ELimitSystemType.ELST_PLAYER_SYS);
        Boot.Click("Toggle2", 20);
        Boot.Sent();
        DumpAll();
        Boot.Click("Btn_Activate");
        Assert.Equal(new[] { "playerImageActive 1" }, Boot.Sent());
    }

    // B7: stamina is bought while the player's VIP level allows more purchases than he has made.
    [Fact]
    public void B7_StaminaIsBoughtWithinTheVipCount()
    {
        Lobby(("GV_PlayerPointOwnMax", 100));
        CoreHost.putVipFuncNum(0, (int)GameClient.EVipFuncType.EVipFuncType_BuyPointTime, 2);
        Boot.Click("Btn_AddPower");
        Boot.Click("Btn_Right");
        Assert.Equal(new[] { "buyPlayerPoint" }, Boot.Sent());
    }

    // E10: a title the player holds is listed on the titles screen and equipped through the core.
    [Fact]
    public void E10_AHeldTitleIsListedAndEquipped()
    {
        Lobby();
        CoreHost.putSmartName(new GameClient.SSmartNameData { name_id_ = 5, smart_name_ = "Hero of Changban", name_desc_ = "Speed +5", name_get_desc_ = "Win at Changban" });
        Boot.Click("Sprite_HeadIcon", 20);
        Boot.Click("Btn_TitleManager");
        Boot.Sent();
        Assert.Equal("Hero of Changban", Boot.Text("Label1"));
        Click("TitleBtn", "TitleBtn");
        Assert.Equal("Speed +5", Boot.Text("Deslabel"));
        Click("TitleManagerSys", "Btn_OK");
        Assert.Equal(new[] { "equipSmartName 5" }, Boot.Sent());
    }

    // F15: the training platforms show from the core's table, locked, with the price that unlocks
    // them; unlocking one goes to the core.
    [Fact]
    public void F15_TheTrainingPlatformsShowAndOneIsUnlocked()
    {
        EldaRaCore core = Lobby();
        // art: the platform's model, with its clip
        Resources.Load<GameObject>("PracticedSys/1").AddComponent<Animation>().clip = new AnimationClip { name = "Idle" };
        CoreHost.putPracticedData(new GameClient.SPracticedData { page_ = 1, guid_ = 1, unlcok_money_ = 100, unlcok_level_ = 5, p_model_ = 1, p_pos_ = "0#0#0" });
        core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new PracticedChangeSysPara(true) });
        EngineLoop.RunFrames(60);
        Boot.Sent();
        Assert.Equal("5级解锁", Boot.Text("Label_Level"));
        Assert.Equal("100解锁", Boot.Text("Label_Price"));

        Boot.Core<ClientImport.ThandlePlayerLevelUp>("set_handlePlayerLevelUp")(core.local_client_id_, 0, 5, 0);
        Boot.Core<ClientImport.ThandleMoneyChange>("set_handleMoneyChange")(core.local_client_id_, 100, 0);
        Boot.Click("Button_Unlock");
        Boot.Click("Btn_Right");
        Assert.Equal(new[] { "unlcokPlatform 1" }, Boot.Sent());
    }

    // V2: the real-time PvP, with the player's camp in the core's record, asks for the camps' scores.
    [Fact]
    public void V2_RealTimePvpWithACampAsksForTheCampsScores()
    {
        EldaRaCore core = Lobby();
        long now = (long)GameClient.getDateSec();
        CoreHost.putPvpMatch(new GameClient.SPvpData { pvp_type_ = 1, open_day_ = new int[7] }, now - 60, now + 600);
        CoreHost.putHuLaoPvpInfo(new GameClient.SPlayerArena { camp_flag_ = 1 });
        PVPNew.PVPSys.m_pvpOpenInfo = null;
        Assert.True(PVPNew.PVPSys.PVPHasOpen());
        // art: the opening's clip, the player's figure
        GameObject opening = new GameObject("Opening");
        opening.AddComponent<Animation>().clip = new AnimationClip { name = "Opening" };
        opening.transform.SetParent(Resources.Load<GameObject>("PVPSystem_HuLao_OP").transform);
        string figure = PubMethod.GetPlayerResByProfession((GameClient.EPlayerProfession)GameClient.game_client_.player_.player_pro_id_);
        TGLocalDataManager.GetLocalDataMap<FingureMap>().m_finfureMapDataDic[figure] = new FingureMapData { PrefabName = figure };
        Assert.Equal(string.Empty, PubMethod.ChangeSysCheckOpen(PVPNew.PVPSys.m_pvpOpenInfo.limitType));
        Boot.RunUntil(() => core.CurSubSys == ESubSys.PVPSystem);
        EngineLoop.RunFrames(60);
        Assert.Contains("requestCampScore", Boot.Sent());
    }
}
