using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static GameClient;

// Mini-games (N1-N10): the program started as GameStart starts it (EldaRaCore, its managers, the
// client, the sub-systems, the tables), a signed-in player, then each game's screen reached as the
// program reaches it, its buttons clicked, the commands it sends read from the core stand-in and
// the core's answers delivered through GameClientAdapter's callbacks.
[Collection("GameClient")]
public class MiniGamesTests : IDisposable
{
    // The host's frame, as GameStart's Update and LateUpdate run it.
    class Host : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        void Update()
        {
            EldaRaCore.GetIntance().GetResourceMgr().Update();
            TimerHelper.Update(Time.time);
            GameClient.gameClientUpdate();
            EldaRaCore.GetIntance().GetSubSysMgr().Update(Time.time);
        }

        void LateUpdate()
        {
            EldaRaCore.GetIntance().GetSubSysMgr().LateUpdate(Time.time);
        }
    }

    [DllImport("ClientDll")]
    static extern IntPtr takeTextInputs();

    readonly EldaRaCore m_core;
    readonly List<string> m_sent = new List<string>();
    readonly List<IntPtr> m_native = new List<IntPtr>();
    // The objects of the scenes the games load (not in the repository) that the code looks up by
    // name, by scene.
    readonly Dictionary<string, string[]> m_scenes = new Dictionary<string, string[]>();

    public MiniGamesTests()
    {
        EngineLoop.Reset();
        Boot.ResetSingletons();
        m_core = new EldaRaCore(new GameObject("GameStart").AddComponent<Host>());
        m_core.CreateManagers();
        GameClient.initGameClientEnv((text, level) => { }, "", "");
        // A started program has one client, the one it made.
        GameClient.game_client_ = null;
        m_core.initGameClient();
        m_core.GetSubSysMgr().CreateSubSystems(0);
        bool loaded = false;
        TGLocalDataManager.getInstance().StartLoadConfig(m_core.GetResourceMgr(), () => loaded = true);
        for (int i = 0; i < 1000 && !loaded && TGLocalDataManager.ConfigLoadedCount > 0; i++) EngineLoop.Step();
        m_core.player_ = new SUserPlayer { playerID_ = 7, playerName_ = "Liu", player_level_ = 60, money_ = 1000 };
        SceneManager.sceneLoaded += BuildScene;
        Sent();
    }

    public void Dispose()
    {
        SceneManager.sceneLoaded -= BuildScene;
        m_native.ForEach(Marshal.FreeHGlobal);
    }

    void BuildScene(Scene scene, LoadSceneMode mode)
    {
        if (!m_scenes.TryGetValue(scene.name, out string[] paths)) return;
        foreach (string path in paths)
        {
            Transform parent = null;
            foreach (string name in path.Split('/'))
            {
                Transform child = parent == null ? EngineLoop.Roots.FirstOrDefault(r => r.name == name)?.transform : parent.Find(name);
                if (child == null)
                {
                    // the scene's art, not in the repository: a placeholder
                    child = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(name)).transform;
                    child.name = name;
                    child.parent = parent;
                }
                parent = child;
            }
        }
    }

    void Frames(int n = 30) => EngineLoop.RunFrames(n);

    void Enter(ESubSys sys)
    {
        m_core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(sys) });
        Frames();
    }

    // The text commands that reached the core since the last call.
    List<string> Sent()
    {
        Frames(1);
        m_sent.Clear();
        m_sent.AddRange(Marshal.PtrToStringUTF8(takeTextInputs()).Split('\n', StringSplitOptions.RemoveEmptyEntries));
        return m_sent.ToList();
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new InvalidOperationException(name + " is not on the screen");

    static string Label(string name) => Find(name).GetComponent<UILabel>().text;

    void Click(string name)
    {
        UICamera.Click(Find(name));
        Frames(2);
    }

    static T Core<T>(string setter) => Marshal.GetDelegateForFunctionPointer<T>(TestClient.CoreCallback(setter));

    // A message of the server's activity module, as the core hands it on: line, module, command,
    // then the fields the adapter reads.
    void Message(EMsgCmdID cmd, params object[] fields)
    {
        var bytes = new MemoryStream();
        var writer = new BinaryWriter(bytes);
        writer.Write(1);
        writer.Write((ushort)1);
        writer.Write((int)cmd);
        foreach (object field in fields)
        {
            switch (field)
            {
                case int i: writer.Write(i); break;
                case long l: writer.Write(l); break;
                case float f: writer.Write(f); break;
                default: throw new ArgumentException(field.GetType().Name);
            }
        }
        byte[] data = bytes.ToArray();
        IntPtr p = Native(data.Length);
        Marshal.Copy(data, 0, p, data.Length);
        Core<ClientImport.TReceieveMessageFormServer>("set_receieveMessageFormServer")(m_core.local_client_id_, p, data.Length);
        Frames();
    }

    IntPtr Native(int size)
    {
        IntPtr p = Marshal.AllocHGlobal(size);
        m_native.Add(p);
        return p;
    }

    // N6: the lobby opens the lucky cat once the core's answer says it runs; the answer fills the
    // screen, a buy asks for the current tier and the won diamonds roll in.
    [Fact]
    public void TheLuckyCatShowsTheTierBuysItAndRollsTheWonDiamonds()
    {
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.LUCKY_CAT));
        Frames();
        Assert.Equal(ESubSys.LuckyCat, m_core.CurSubSys);
        Assert.Equal(new[] { "requestFortuneCat 1 0" }, Sent());

        // open, begin, end, now, tier 0, no wins yet; tiers 0 (50, 60-500) and 1 (100, 120-900)
        Message(EMsgCmdID.CMD_FOTUNE_CAT_DETAILINFO, 1, 0, 1000L, 100000L, 2000L, 0, 0,
            2, 0, 50, 60, 500, 0, 1, 100, 120, 900, 0);
        Assert.Equal("50", Label("needNum_label"));
        Assert.Equal("500", Label("getMaxNum_label"));
        Assert.Equal("1000", Label("haveNum_label"));

        Click("Button_buy");
        Assert.Equal(new[] { "requestFortuneCat 2 0" }, Sent());
        Message(EMsgCmdID.CMD_UPDATE_FORTUNE_CAT, 1, 0, 0, 333);
        Frames(240);
        Assert.Equal("333", Label("num"));
        Assert.Equal("100", Label("needNum_label"));
    }

    // The snatch's state as the core hands it: running, 3 draws made, luck 12; the five boxes'
    // states; one draw 20 diamonds, ten 180; the 13 rewards of the wheel and the grand prize.
    object[] SnatchInfo()
    {
        var fields = new List<object> { 9, 1, 3, 12, 1000L, 100000L, 2000L, 5 };
        for (int box = 1; box <= 5; box++) fields.AddRange(new object[] { box, 1 });
        fields.AddRange(new object[] { 2, 1, 2, 20f, 10, 2, 180f, 1, 0, 13 });
        for (int i = 0; i < 13; i++) fields.AddRange(new object[] { 0, 1, 100f * (i + 1) });
        fields.AddRange(new object[] { 0, 2, 888f });
        return fields.ToArray();
    }

    // N7: the one-yuan snatch opens from the lobby when the core says it runs, shows its wheel,
    // costs and luck, and a single draw asks the core for one.
    [Fact]
    public void TheSnatchShowsItsWheelAndCostsAndADrawAsksForOne()
    {
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.INDIANA));
        Frames();
        Assert.Equal(ESubSys.Indiana, m_core.CurSubSys);
        Assert.Equal(new[] { "requestSnatchInfo 1" }, Sent());

        Message(EMsgCmdID.CMD_SNATCH_AWARD_INFO_RESPONE, SnatchInfo());
        Assert.Equal("20", Label("oneDiamondlabel"));
        Assert.Equal("180", Label("tenDiamondlabel"));
        Assert.Equal("888", Label("rewardItems/0/Label_ItemCount"));
        Assert.Equal("1300", Label("rewardItems/13/Label_ItemCount"));

        Click("Btn_one");
        Assert.Equal(new[] { "requestSnatchAward 1" }, Sent());
    }

    // N5: the slots screen shows the spins left; a result from the core sets them, and a spin
    // with spins left asks the core for one.
    [Fact]
    public void TheSlotsShowTheSpinsLeftAndASpinAsksTheCore()
    {
        // The slots stand in the family's temple: the core has handed the family's buildings.
        var active = new SFamily_Active { build_lev_ = new int[10] };
        active.build_lev_[(int)SFamily_Active.Family_Build_Def.Build_CDragonTemple] = 2;
        IntPtr activePtr = Native(Marshal.SizeOf(active));
        Marshal.StructureToPtr(active, activePtr, false);
        Core<ClientImport.ThandleFamilyPrayActive>("set_handleFamilyPrayActive")(m_core.local_client_id_, IntPtr.Zero, activePtr);

        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_SLOT_SYS));
        Frames();
        Assert.Equal(ESubSys.Slots, m_core.CurSubSys);
        Assert.Equal("0", Label("NumberLabel"));

        Core<ClientImport.ThandleSlotResult>("set_handleSlotResult")(m_core.local_client_id_, new SSlotResult { num_ = 2, left_play_num_ = 4, left_reset_num = 1 });
        Frames();
        Assert.Equal("4", Label("NumberLabel"));
        Assert.Equal("1", Label("resetLabel"));

        Click("Btn_Enter");
        Assert.Equal(new[] { "playSlot" }, Sent());
    }

    // A message the core hands on as numbers (handleCommonMessage): each one boxed in native memory.
    void CommonMessage(EDll2CS msg, params int[] numbers)
    {
        var objs = new IntPtr[30];
        for (int i = 0; i < numbers.Length; i++)
        {
            objs[i] = Native(Marshal.SizeOf<SIntObj>());
            Marshal.StructureToPtr(new SIntObj { m_data = numbers[i] }, objs[i], false);
        }
        Core<ClientImport.ThandleCommonMessage>("set_handleCommonMessage")(m_core.local_client_id_, (int)msg, numbers.Length, objs);
        Frames();
    }

    // N10: a random event of the campaign map starts rock-paper-scissors; the chosen gesture goes
    // to the core, and its answer plays the duel and opens the reward screen.
    [Fact]
    public void RockPaperScissorsSendsTheGestureAndShowsTheDuelAndTheReward()
    {
        bool fightShown = true;
        MiniGamesSys.GetInstance().EnterSys((int)ESceneObjGameType.SOGameType_ScissorsAndBrick, show => fightShown = show);
        Frames();
        Assert.NotNull(GameObject.Find("MainUI"));

        Click("Btn_Stone");
        Click("Btn_Choose");
        Assert.Equal(new[] { "sceneEventGame 1 0 1" }, Sent());

        // the player's stone (1) won (0): the other side showed cloth (2)
        CommonMessage(EDll2CS.EDll2CS_SceneGameResult, 1, 1, 0);
        Assert.Equal("caidingke_shitou", Find("VS/Mine").GetComponent<UISprite>().spriteName);
        Assert.Equal("caidingke_bu", Find("VS/Their").GetComponent<UISprite>().spriteName);
        Frames(60);
        Assert.Null(GameObject.Find("VS"));
        Assert.NotNull(GameObject.Find("MiniGameRewardUI"));
    }

    // N8: the card duel opens in its arena and shows the duels left today from the core's answer;
    // with none left, a start is refused. (A duel's own screen finds its cards by probing names
    // that the art would end; without the art it cannot be dealt.)
    [Fact]
    public void TheCardDuelShowsTheDuelsLeftAndRefusesAStartWithNoneLeft()
    {
        m_scenes["Scene_WD2System"] = new[] { "Scene01/Camera" };
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_SWEARING_PK));
        Frames();
        Assert.Equal(ESubSys.SwearingPkSys, m_core.CurSubSys);
        Assert.Contains("getLectureSysInfo", Sent());

        m_core.player_.play_lecture_times_ = 3;
        Core<ClientImport.ThandleSendLectureSysInfo>("set_handleSendLectureSysInfo")(m_core.local_client_id_, 100, 3, 0, 10);
        Frames();
        Assert.Equal("0/3", Label("Label_LeftTime"));

        Click("Button_Start");
        Assert.True(Shows("今日已达上限"));
        Assert.NotNull(GameObject.Find("Button_Start"));
    }

    // The dice board's state as the core hands it (handleRollTravelChinaDice).
    void TravelAnswer(int result, int dice, int index, int travelTimes)
    {
        Core<ClientImport.ThandleRollTravelChinaDice>("set_handleRollTravelChinaDice")(m_core.local_client_id_, result,
            dice, 1, index, 1, travelTimes, 5, 0, 3, 20, 0, 1, 3);
        Frames();
    }

    // N9: the dice board asks the core for its state when the board has loaded, shows the throws
    // left and the rounds, and walks the player's figure the thrown number of squares.
    [Fact]
    public void TheDiceBoardShowsItsStateAndWalksTheThrownSquares()
    {
        var board = new List<string> { "Camera2", "CameraNpc" };
        for (int i = 1; i <= 8; i++) board.AddRange(new[] { "Scene01/IconPoint/" + i, "Scene01/Transform_P/TP_" + i });
        m_scenes["Scene_DaFuWeng"] = board.ToArray();
        Assert.Equal("", PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELST_TRAVEL_IN_CHINA));
        Frames();
        Assert.Equal(ESubSys.TravelChina, m_core.CurSubSys);
        Assert.Contains("rollTravelChinaDice 0 0", Sent());
        for (int i = 1; i <= 8; i++) Find("TP_" + i).transform.position = new Vector3(i, 0, 0);

        TravelAnswer(0, 0, 2, 4);
        Assert.Equal("4", Label("Label_PlayPoint"));
        Assert.Equal("1/3", Label("Label_Round"));

        // a throw of 3 from square 2: the figure walks to square 5
        TravelAnswer(0, 3, 2, 3);
        Frames(300);
        Assert.Equal(new Vector3(5, 0, 0), Find("TravelInChina_Player(Clone)").transform.position);
    }

    // Whether a label on the screen shows the text.
    static bool Shows(string text) => EngineLoop.Roots.SelectMany(r => r.GetComponentsInChildren<UILabel>()).Any(l => l.text == text);

    static void DumpScreen()
    {
        void Dump(GameObject go, string indent)
        {
            if (!go.activeSelf) return;
            var label = go.GetComponent<UILabel>();
            Console.WriteLine("SCR " + indent + go.name + (label != null ? " \"" + label.text + "\"" : ""));
            foreach (Transform child in go.transform) Dump(child.gameObject, indent + "  ");
        }
        foreach (GameObject root in EngineLoop.Roots) Dump(root, "");
    }
}
