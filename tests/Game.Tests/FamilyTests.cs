using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using EVDEFEN.Data;
using UnityEngine;
using Xunit;

// The family (G1, G2, G10) as far as the build holds it: the core's answers to the family
// requests, through GameClientAdapter, into what the family screens read and on to them as the
// FromServer events EldaRaCore pumps; the table the family screens show their messages from; the
// column sort of the family list and the hall.
[Collection("GameClient")]
public class FamilyTests : IDisposable
{
    class Listener : IEventHandler
    {
        public readonly List<FromServerData> Heard = new List<FromServerData>();
        public bool HandleMessage(GameEvent evt) { Heard.Add((FromServerData)evt.Para); return true; }
        public bool IsHasHandler(GameEvent evt) { return true; }
        public List<object[]> All(string cmd) { return Heard.Where(d => d.m_cmd == cmd).Select(d => d.m_paraList.ToArray()).ToList(); }
    }

    readonly EldaRaCore m_core;
    readonly Listener m_listener = new Listener();
    readonly List<IntPtr> m_native = new List<IntPtr>();

    public FamilyTests()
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
        IntPtr p = Marshal.AllocHGlobal(Marshal.SizeOf(record));
        Marshal.StructureToPtr(record, p, false);
        m_native.Add(p);
        return p;
    }

    static GameClient.SFamily_FamilyInfo_Pack Pack(long id, string notice = "") =>
        new GameClient.SFamily_FamilyInfo_Pack { family_id_ = id, family_name_ = "F" + id, leader_name_ = "Liu", notice_ = notice, lev_ = 2 };

    static string[] Table(string file) =>
        File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data/StreamingAssets/sharedata", file)).TrimEnd('\n').Split('\n');

    [Fact]
    public void InvitationsWaitForTheHallInTheClientsQueueWhichKeepsTheNewestThree()
    {
        var invite = Core<ClientImport.ThandleFamilyInviteJoinRequest>("set_handleFamilyInviteJoinRequest");
        foreach (string name in new[] { "A", "B", "C", "D" })
        {
            invite(m_core.local_client_id_, Native(new GameClient.SFamilyPlayer_Pack { name_ = name, player_id_ = 3 }), Native(Pack(7)));
        }

        Assert.Equal(new[] { "B", "C", "D" }, m_core.family_invite_queue_.Select(i => i.inviter_.name_));
        Assert.Equal("F7", m_core.family_invite_queue_.Peek().family_.family_name_);
        Assert.Equal(4, m_listener.All("handleFamilyInviteJoinRequest").Count);
    }

    [Fact]
    public void TheHallKeepsOnlyItsOwnFamilysInfoAndReadsItsBuildingsAndNotice()
    {
        Core<ClientImport.ThandleFamilyPlayerInfoRsp>("set_handleFamilyPlayerInfoRsp")(m_core.local_client_id_, 0, 1,
            Native(new GameClient.SFamilyPlayer_Pack { family_id_ = 7, rank_ = 1 }), Native(new GameClient.SFamilyPlayer_Active { get_chest_reward = new int[10] }));
        var info = Core<ClientImport.ThandleFamilyFamilyInfoRsp>("set_handleFamilyFamilyInfoRsp");
        var levels = new int[10];
        levels[(int)GameClient.SFamily_Active.Family_Build_Def.YaoDing] = 3;
        info(m_core.local_client_id_, 0, Native(Pack(7, "hold<br>the<br>pass")), Native(new GameClient.SFamily_Active { build_lev_ = levels, coin_ = 50, stone_ = 9 }));
        info(m_core.local_client_id_, 0, Native(Pack(8)), Native(new GameClient.SFamily_Active { build_lev_ = new int[10] }));

        Assert.Equal(7, m_core.family_data_.family_id_);
        Assert.Equal(3, m_core.family_active_.GetBuildLev(GameClient.SFamily_Active.Family_Build_Def.Family_Build_FetePray));
        // the building screen's fallback for a function type without a building reads level 0
        Assert.Equal(0, m_core.family_active_.GetBuildLev(GameClient.SFamily_Active.Family_Build_Def.Max));
        Assert.Equal(50, m_core.family_active_.coin_);
        // another family's info still reaches the screens (the family list shows it)
        Assert.Equal(8L, ((GameClient.SFamily_FamilyInfo_Pack)m_listener.All("handleFamilyFamilyInfoRsp")[1][1]).family_id_);
        var hall = new Family.FamilySysChamber.FamilyInfoData(m_core.family_data_, m_core.family_active_, 1, 0, 0);
        Assert.Equal("hold the pass", hall.m_notice);
        Assert.Equal("Liu", hall.m_leader);
    }

    [Fact]
    public void ABrowseAnswerGivesTheListsRowsWithTheirJoinLevel()
    {
        var families = new IntPtr[20];
        families[0] = Native(new GameClient.SFamily_FamilyBase { guid_ = 7, name_ = "Wei", leader_name_ = "Cao", lev_ = 3, num_ = 12 });
        families[1] = Native(new GameClient.SFamily_FamilyBase { guid_ = 8, name_ = "Shu", leader_name_ = "Liu", family_limit_type = 1, family_limit_value = 30 });
        Core<ClientImport.ThandleBrowseFamiliesRsp>("set_handleBrowseFamiliesRsp")(m_core.local_client_id_, 0, 45, 2, families);

        object[] answer = m_listener.All("handleBrowseFamiliesRsp").Single();
        Assert.Equal(45, answer[1]);
        var rows = ((List<GameClient.SFamily_FamilyBase>)answer[2]).Select(f => new FamilyList.FamilyData(f, true, true, false)).ToList();
        Assert.Equal(new long[] { 7, 8 }, rows.Select(r => r.m_guide));
        Assert.Equal("Cao", rows[0].m_leaderName);
        // no join limit reads -1, so every level may apply; a level limit reads its level
        Assert.Equal(new[] { -1, 30 }, rows.Select(r => r.m_limit));
    }

    [Fact]
    public void TheShippedMessageTableHoldsEveryMessageTheFamilyScreensShow()
    {
        var log = ScriptableObject.CreateInstance<FamilySysLogDataMap>();
        ((LocalDataMapBase)log).SetMapCsv(Table("FamilyLogData.csv"));
        // (handle type, highest index) as the list, the hall and the member panel ask for them
        var asked = new Dictionary<FamilyHandleType, int>
        {
            { FamilyHandleType.CreateFamily, 1 }, { FamilyHandleType.ApplyJoinFamily, 3 }, { FamilyHandleType.HandleApplies, 1 },
            { FamilyHandleType.FindMemberInfo, 0 }, { FamilyHandleType.ExitFamily, 2 }, { FamilyHandleType.AppointRank, 1 },
            { FamilyHandleType.KickOutFamily, 0 }, { FamilyHandleType.RetireRank, 0 }, { FamilyHandleType.DestroyFamily, 2 },
        };
        foreach (var pair in asked)
        {
            for (int i = 0; i <= pair.Value; i++)
            {
                Assert.NotNull(log.GetLogData(pair.Key, i));
            }
        }
        // confirmations are two-button dialogs whose right button sends the request
        Assert.Equal(FamilyLogType.TextDialog, log.GetLogData(FamilyHandleType.ExitFamily, 0).m_type);
        Assert.Contains("{0}", log.GetLogData(FamilyHandleType.KickOutFamily, 0).m_content);
        Assert.Null(log.GetLogData(FamilyHandleType.FindMemberInfo, 1));

    }

    [Fact]
    public void ColumnsSortUpOrDownLettersWithoutCaseAndAPrefixFirst()
    {
        List<string> Sorted(bool increasing, params string[] names)
        {
            var helpers = names.Select(n => new FamilySortHelper { SortType = FamilySortType.String, SortStr = n, Data = n, IncreasingSort = increasing }).ToList();
            helpers.Sort();
            return helpers.Select(h => (string)h.Data).ToList();
        }
        List<int> SortedLevels(bool increasing, params int[] levels)
        {
            var helpers = levels.Select(l => new FamilySortHelper { SortType = FamilySortType.Int, SortInt = l, Data = l, IncreasingSort = increasing }).ToList();
            helpers.Sort();
            return helpers.Select(h => (int)h.Data).ToList();
        }

        Assert.Equal(new[] { "ab", "Abc", "b" }, Sorted(true, "b", "Abc", "ab"));
        Assert.Equal(new[] { "b", "Abc", "ab" }, Sorted(false, "b", "ab", "Abc"));
        Assert.Equal(new[] { 1, 2, 3 }, SortedLevels(true, 2, 3, 1));
        Assert.Equal(new[] { 3, 2, 1 }, SortedLevels(false, 2, 3, 1));
    }
}
