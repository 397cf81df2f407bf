// The program started as Player starts it, for the tests of every area: Boot.Start() empties the
// engine stand-in and the game's singletons, registers the platform stand-ins (sign-in, device info),
// sets whether this device has played the opening battle (PlayerPrefs' "FirstMovieBattle_", which
// LoginSys sets; without it PreLoginSys waits for the offline core's prologue), adds the start
// object (GameStart) and runs frames until the login screen stands (or, for a first run, until the
// tables' loading waits for the core). ToLobby() signs in and delivers the core's login answers, as
// the native core would through the callbacks it was handed, until the lobby stands. Frames:
// RunUntil; screen: Find/Click/Shows; the core: Core<T>(setter) is the callback it keeps, Sent() the text
// commands it was handed since the last call; its global values read 0 at each start unless ToLobby is given some;
// its tables are empty until a test puts a record in them with CoreHost's put* setters
// (stubs/ClientDll/CoreHost.cs, which Player's `put` calls as well); Start empties them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;
using static CoreHost;

public static class Boot
{
    // The port setting of the server stand-in (which Start starts, as Player does): a free port, as
    // another run on this machine may hold the default.
    static Boot()
    {
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", ((IPEndPoint)free.LocalEndpoint).Port.ToString());
        free.Stop();
    }

    // The core stand-in's global values and tables, each emptied with its setter's null.
    public static void EmptyCore()
    {
        putGlobalVar(null, 0);
        putActivityIndexItem(null);
        putEquipItem(0, 0, 0, 0);
        putCardStarData(255, 0, 0);
        putFateData(0, 0, 0, null);
        putSceneData(null);
        putFamilyActivityOpen(-1, 0);
        putFamilyTableCell(null);
        putFamilyPrayCell(0, null);
        putFamilyRankMemberNum(-1, 0, 0);
        putFamilyBuildMaxLev(-1, 0);
        putEnhancePromotion(null);
        putShopItemData(0, null, 0, 0);
        putShopDiscountActivityItem(0, 0, null);
        putShopDiscountActivityState(-1, 0, 0);
        putShopRefreshCost(-1, 0, 0);
        putShopRefreshSubstitudeItem(0, null);
        putAllBuyCurrencyTime(-1, 0);
        putAllRewardCoin(-1, 0);
        putGroupPurchaseData(null);
        putRechargeHaveGiftItem(null);
        putDailyDiscountDayItem(null);
        putDailyDiscountDetailItem(null);
        putTravelChinaItem(0, null);
        putTravelChinaDataInfo(null);
        putSignInData(0, null);
        putActivityItem(null);
        putPvpMatch(null, 0, 0);
        putColorStyleData(0, 0, 0, null);
        putFarmInfo(0, null);
        putFarmConfigData(0, null);
        putFarmPlantsData(null);
        putFarmBufferTable(0, null);
        putFarmBuffer(null);
        putMiningReward(0, null);
        putSceneGameItem(-1, 0, 0, 0, null, null, null, null, null);
        putSceneGameReward(-1, 0, 0, null);
        putSouthAttackData(null);
        putSouthData(0, null);
        putSouthField(null);
        putSouthTrunkData(0, null);
        putSouthCardHPRate(0, 0, 0);
        putSouthAttackReward(-1, null);
        putSouthAchmentData(null);
        putSouthArchData(0, null);
        putSouthSecret(0, 0, 0);
        putSouthSecretRandom(0, null);
        putFieldUnits(0, null, null);
        putUserFieldData(0, 0, 0, 0, 0);
        putPlayerCardDeadFlag(0, 0, 0);
        putExpeditionInfo(0, default);
        putExpeditionCard(0, null);
        putSceneChestState(0, 0);
        putNodeFieldState(0, 0, 0);
        putPlayerBuyCurrencyCost(-1, 0, 0);
        putPlayerBuyCurrencyTime(-1, 0);
        putRuneRecastCostItem(-1, 0, 0);
        putRunePropRange(-1, 0, 0, 0);
        putLotteryCardCostNum(GameClient.ELotteryCardType.ELotteryCardType_None, 0, 0);
        putLotteryCardFree(GameClient.ELotteryCardType.ELotteryCardType_None, 0, 0);
        putOfficialRankUp(0, 0, null);
        putSkillData(null);
        putSkillLevelData(0, 0, null);
        putCardExpData(0, null);
        putPersonalInfo(0, null);
        putPersonalLineupCard(0, 0, null);
        putPetStarData(0, 0, null);
        putPetAwakenData(0, 0, null);
        putPetExpData(0, null);
        putCardCombinePets(0, null);
        putRuneStrengthenData(0, null);
        putWeaponQuality(-1, 0, 0, 0);
        putFightField(null);
        putActivtyData(null);
        putLimitSystemData(null);
        putPlayerExpData(0, null);
        putEquipConf(0, 0, 0, null, null, null);
        putLoyalData(null, null);
        putFashionData(null);
        putChallegeInfo(null);
        putChallegeMaxSortReward(null);
        putChallegeEverydayReward(null);
        putEuipSmartName(null);
        putCardData(null);
        putConquerConf(null);
        putWeaponTalent(-1, null, null, null);
        putItemData(null);
        putPetData(null);
        putStarImageData(0, null);
        putPracticedData(null);
        putDropRankItem(null, null);
        putSmartName(null);
        putHuLaoPvpInfo(null);
        putHuLaoExReward(0, null);
        putPvpFightRecord(null);
        putNowMatchPvpRollRecord(null);
        putVipFuncNum(-1, 0, 0);
        putChestData(null);
        putSeniorChestCost(null);
        putFirstChargeReward(-1, null);
        putSerialLuckActInfo(-1, 0, 0, 0, null, null);
        putLuckRewardInfo(0, 0, null);
        putCarnivalItemData(null);
        putCarnivalConfigData(null);
        putHolidayCarnivalItemData(null);
        putHolidayCarnivalConfigData(null);
        putActivityReward(-1, 0, 0, null);
        putOnlineRewardData(null);
        putFightRankReward(-1, 0, null);
        putFightRankConfig(null);
        putShareAGiftData(null);
        putPrayLotsRankData(-1, default);
        putPrayLotsHitReward(0, null);
    }

    public static EldaRaCore Start(bool prologueSeen = true)
    {
        // The last start's clients end with their app: their sessions closed, the adapter updates them no more.
        var clients = (System.Collections.IDictionary)typeof(GameClient).Assembly.GetType("GameClientAdapter").GetField("game_clients_", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);
        foreach (GameClient client in clients.Values) client.Net?.release();
        clients.Clear();
        EngineLoop.Reset();
        ResetSingletons();
        EmptyCore();
        PVPNew.PVPSys.m_pvpOpenInfo = null; // the PvP match the lobby read from the core, read anew
        GameClient.game_client_ = null;
        typeof(GameClient).Assembly.GetType("GameClientAdapter").GetField("cur_local_client_id_").SetValue(null, 0);
        PlayerPrefs.SetInt("FirstMovieBattle_", prologueSeen ? 1 : 0);
        SignInSdk.Register(null);
        HWInfoDevice.Register();
        GameServer.Start();
        new GameObject("GameStart").AddComponent<GameStart>();
        RunUntil(() => EldaRaCore.GetIntance().CurSubSys == (prologueSeen ? ESubSys.LOGIN : ESubSys.PreLoginSys) && GameClient.game_client_ != null);
        Sent();
        return EldaRaCore.GetIntance();
    }

    // The login as a player makes it: the account signed in, the server entered, and the core's
    // answers: connected, logged in, the player's record, the user data. A player with a name goes
    // to the lobby, one without to the role creation. The core's global values are those given.
    public static EldaRaCore ToLobby(string playerName = "Liu", params (string Name, double Value)[] coreGlobals)
    {
        EldaRaCore core = Start();
        foreach (var global in coreGlobals) putGlobalVar(global.Name, global.Value);
        SignInSdk.Login("tester");
        RunUntil(() => Find("Btn_EnterGame") != null);
        Click("Btn_EnterGame");
        RunUntil(() => core.Net.Status == NetSessionStatusType.NetSessionStatusType_Connected); // the session to the server stand-in
        Core<ClientImport.ThandleConnectOK>("set_handleConnectOK")(core.local_client_id_, 1);
        Core<ClientImport.ThandlePlayerLogin>("set_handlePlayerLogin")(core.local_client_id_, 0);
        UserData(core, playerName);
        RunUntil(() => core.CurSubSys == (playerName == "" ? ESubSys.CREATE_ROLE : ESubSys.LOBBY));
        Sent();
        return core;
    }

    // The core's record of the player (an empty name: none created yet), then the user data.
    public static void UserData(EldaRaCore core, string playerName)
    {
        IntPtr player = Marshal.AllocHGlobal(Marshal.SizeOf<GameClient.SUserPlayer>());
        Marshal.StructureToPtr(new GameClient.SUserPlayer { playerID_ = 7, playerName_ = playerName }, player, false);
        Core<ClientImport.ThandlePlayerInit>("set_handlePlayerInit")(core.local_client_id_, player, playerName);
        Core<ClientImport.ThandleUserData>("set_handleUserData")(core.local_client_id_, player, playerName);
    }

    // The player's leader card, as the native core adds it at login: its row in the core's card table,
    // then the card through the add-card callback. ToLobby leaves it out (the other areas' tests count
    // the bag without it); its star level 0 keeps it out of the active heroes, whose equipment checks
    // read slots the core stand-in holds none of.
    public static void LeaderCard(EldaRaCore core)
    {
        putCardData(new GameClient.SCardData { card_sid_ = core.getPlayerCardSid(), cardRes_ = "Leader" });
        IntPtr card = Marshal.AllocHGlobal(Marshal.SizeOf<GameClient.SGameCard>());
        Marshal.StructureToPtr(new GameClient.SGameCard { card_sid_ = core.getPlayerCardSid(), pskills_ = new IntPtr[4], pequips_ = new IntPtr[6], card_level_ = 1 }, card, false);
        Core<ClientImport.ThandleAddCard>("set_handleAddCard")(core.local_client_id_, card);
    }

    // Frames until done holds (a little real time between them, for the files and the local
    // addresses the update check reads); fails after max frames.
    public static void RunUntil(Func<bool> done, int max = 3000)
    {
        for (int i = 0; i < max; i++)
        {
            EngineLoop.Step();
            if (done()) return;
            if (i % 10 == 9) Thread.Sleep(1);
        }
        Assert.Fail("not reached in " + max + " frames");
    }

    // The first active object of that name, or at the end of that path ("A/B"), as the screen
    // holds it (a placeholder level invents nothing for it).
    public static GameObject Find(string name)
    {
        return EngineLoop.Roots.Where(root => root.activeSelf).Select(root => Find(root.transform, name, "")).FirstOrDefault(go => go != null);
    }

    static GameObject Find(Transform parent, string name, string path)
    {
        path += "/" + parent.name;
        if (path.EndsWith("/" + name)) return parent.gameObject;
        foreach (Transform child in parent)
        {
            GameObject found = child.gameObject.activeSelf ? Find(child, name, path) : null;
            if (found != null) return found;
        }
        return null;
    }

    // True when an active label shows that text.
    public static bool Shows(string text)
    {
        return EngineLoop.Roots.Where(root => root.activeSelf).SelectMany(root => root.GetComponentsInChildren<UILabel>())
            .Any(label => label.gameObject.activeInHierarchy && label.text == text);
    }

    public static void Click(string name, int frames = 5)
    {
        Assert.True(UICamera.Click(Find(name) ?? throw new ArgumentException("no active " + name)));
        EngineLoop.RunFrames(frames);
    }

    public static T Core<T>(string setter)
    {
        return Marshal.GetDelegateForFunctionPointer<T>(TestClient.CoreCallback(setter));
    }

    // A server message as the core hands it on (CoreHost.Message's bytes), then a few frames.
    public static void Message(EldaRaCore core, EMsgCmdID cmd, params object[] fields)
    {
        byte[] bytes = CoreHost.Message(cmd, fields);
        IntPtr data = Marshal.AllocHGlobal(bytes.Length);
        Marshal.Copy(bytes, 0, data, bytes.Length);
        Core<ClientImport.TReceieveMessageFormServer>("set_receieveMessageFormServer")(core.local_client_id_, data, bytes.Length);
        Marshal.FreeHGlobal(data);
        EngineLoop.RunFrames(5);
    }

    // A record as the core hands it: a pointer to its native copy (kept for the test's run).
    public static IntPtr Native(object record)
    {
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(record));
        Marshal.StructureToPtr(record, p, false);
        return p;
    }

    // The text of the first active label of that name.
    public static string Text(string name)
    {
        return Find(name).GetComponent<UILabel>().text;
    }

    public static List<string> Sent()
    {
        return CoreHost.TakeTextInputs().Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    // The singletons start anew: a class with a static method that hands out its one instance
    // (GetInstance, getInstance, Instance, ...) loses that instance, so the next call makes it
    // again, and gets back its other statics (flags, names) as they stood at the first start.
    static Dictionary<FieldInfo, object> s_firstStatics;

    public static void ResetSingletons()
    {
        const BindingFlags statics = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        var fields = typeof(GameStart).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters)
            .Where(t => t.GetMethods(statics).Any(m => m.ReturnType == t && m.GetParameters().Length == 0))
            .SelectMany(t => t.GetFields(statics).Where(f => !f.IsLiteral && !f.IsInitOnly)).ToList();
        s_firstStatics ??= fields.ToDictionary(f => f, f => f.FieldType == f.DeclaringType ? null : f.GetValue(null));
        foreach (FieldInfo field in fields) field.SetValue(null, s_firstStatics[field]);
        // The game's timers go with the last run's screens (a repeat timer of one would send its
        // command in this run), and their clock starts again with the engine's.
        ((System.Collections.IDictionary)typeof(TimerHelper).GetField("m_timers", statics).GetValue(null)).Clear();
        typeof(TimerHelper).GetField("m_curTime", statics).SetValue(null, 0.0);
    }

    // The lobby's level, a scene not in the repository, as the next lobby load would bring it: the
    // given NPCs (with colliders), its content, under the NPC node of its Scene_Dating (which the
    // placeholder level hands out), and the player's profession that the core's record of a created
    // player holds; the lobby then creates the player's figure.
    public static void PlaceLobbyLevel(params string[] npcs)
    {
        UnityAction<Scene, LoadSceneMode> level = null;
        level = (scene, mode) =>
        {
            if (scene.buildIndex != (int)LevelIdx.LOBBY && scene.buildIndex != (int)LevelIdx.LOBBY_NIGHT) return;
            SceneManager.sceneLoaded -= level;
            GameClient.game_client_.player_.player_pro_id_ = (byte)GameClient.EPlayerProfession.Player_Boy01;
            GameObject npcNode = GameObject.Find("Scene_Dating/NPC");
            foreach (string npc in npcs) new GameObject(npc) { layer = LayerMask.NameToLayer("NPC") }.AddComponent<BoxCollider>().transform.SetParent(npcNode.transform);
        };
        SceneManager.sceneLoaded += level;
    }
}
