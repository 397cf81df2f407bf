using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// F1-F16: the battle and the PvE screens through the program's own joins. The program starts as
// Player starts it and logs in (Boot); the core's battle callbacks come as EldaRaCore's overrides;
// the tables the battle reads come as the server's hot update hands them over
// (ReloadAllClientFile); the battle level's anchors, whose art is not in the repository, are placed
// when the level loads.
[Collection("GameClient")]
public class BattleTests : IDisposable
{
    const int FieldId = 101;

    readonly EldaRaCore m_core;
    readonly List<string> m_sent = new List<string>();

    public BattleTests()
    {
        m_core = Boot.ToLobby();
        LoadTables(("AnimationID", "name,id\nIdle,1\nGeneric_RunIn,2\nGeneric_Back,3\nGeneric_Dead,4\nGeneric_InField,5\nGeneric_LeaveField,6\nGeneric_Rush,7"),
                   ("LuaModel", "id,op,model\n" + FieldId + ",Opera_Field"),
                   ("TGCameraParaMap", "id,x,y,z,rx,ry,rz,fov\n0,-2.5,1.5,2.5,20,130,0,30"),
                   ("Language", "key,text"), ("FingureMap", "name"), ("TGFormationMap", "id"), ("SkillEditor", "id"), ("FX_SkillEditor", "id"),
                   ("FX_AnimEditor", "id"), ("StateEditor", "id"), ("OpreaInfo", "id"), ("PrefabMaxCount", "id"), ("ResoucesStore", "path,type"));
        SceneManager.sceneLoaded += PlaceAnchors;
    }

    public void Dispose()
    {
        SceneManager.sceneLoaded -= PlaceAnchors;
    }

    static void PlaceAnchors(Scene scene, LoadSceneMode mode)
    {
        if (mode != LoadSceneMode.Additive) return;
        foreach (string anchor in new[] { "Scene01", "AllPositionPoint", "OddPositionPoint", "BossPositionPoint" })
        {
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>(scene.name + "/" + anchor));
            go.name = anchor;
        }
    }

    void LoadTables(params (string Name, string Csv)[] tables)
    {
        foreach (var table in tables)
        {
            string path = StreamingAssetUrl.GetPersistentServerPath(table.Name + ".csv");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, table.Csv);
        }
        bool loaded = false;
        TGLocalDataManager.getInstance().ReloadAllClientFile(tables.Select(t => t.Name + ".csv").ToList(), () => loaded = true);
        Boot.RunUntil(() => loaded);
    }

    // Frames of the engine; the commands the core was handed on them are kept.
    void Frames(int count)
    {
        EngineLoop.RunFrames(count);
        m_sent.AddRange(Boot.Sent());
    }

    // A battle of the field on the player's first settings: speed 1.2, no auto-fight.
    void EnterField(GameClient.ESceneType sceneType)
    {
        PreserveSetting.GetInstance().SetFightSpeedIdx(0);
        PreserveSetting.GetInstance().SetAutoFight(false);
        m_core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new FieldSysPara(true) { m_fieldID = FieldId, m_sceneType = sceneType } });
        Frames(60);
        byte myTeam = m_core.GetDataMgr().m_localTeamID;
        m_core.AddClientUnitCmd(1, new GameClient.SCardData { card_sid_ = 11, cardName_ = "Mine", cardRes_ = "Card_Mine" }, myTeam, 1, 0, 0, 0);
        m_core.AddClientUnitCmd(2, new GameClient.SCardData { card_sid_ = 12, cardName_ = "Foe", cardRes_ = "Card_Foe" }, (byte)(1 - myTeam), 1, 0, 0, 0);
        m_core.HandleFieldOKCmd();
        Frames(120);
    }

    static GameObject Active(string name)
    {
        return GameObject.Find(name);
    }

    [Fact]
    public void ABattleRunsFromTheCoresCallbacksToItsResultAndBackToTheCampaignMap()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        Assert.Equal(ESubSys.FIELD, m_core.CurSubSys);
        Assert.Contains("start", m_sent);
        Assert.NotNull(Active("BattleSystem"));
        Assert.NotNull(Active("hero_FRONT1_MY_TEAM_1_11"));

        m_core.HandleRoundBeginCmd(1, 0, new List<GameClientUnit>());
        var skill = new GameClient.SSkillData { skill_id_ = 1001, skill_raw_id_ = 1001, skillName_ = "Slash", skillRes_ = "Slash" };
        m_core.ShowAttackCmd(1, skill, new List<GameClient.DamageShowData> { new GameClient.DamageShowData { stage_id_ = 1, damage_info_ = new GameClient.SDamageInfo { target_id_ = 2, damage_sum_ = 100 } } }, new List<GameClient.SStateOperation>());
        Frames(60);
        m_core.HandleUnitAttackEndCmd(1);
        m_core.HandleUnitDeadCmd(2);
        Frames(60);
        m_core.HandleFieldResultsCmd(3, 0, new GameClient.FieldReward { other_reward_ = new List<GameClient.PlayerReward>(), card_exp_ = new List<GameClient.SCardExpReward>(), ex_other_rewards_ = new List<GameClient.PlayerReward>() }, 1f);
        Frames(300);
        Assert.NotNull(Active("ShowRewardBattleWinPanel"));

        Assert.True(UICamera.Click(Active("ShowRewardBattleWinPanel/Btn_Continue")));
        Frames(30);
        m_core.HandleFieldCloseCmd();
        Frames(120);
        Assert.Equal(ESubSys.FightFieldMapSys, m_core.CurSubSys);
        Assert.NotNull(Active("FightFieldChapterPanel"));
    }

    static List<string> Names(string parent)
    {
        var names = new List<string>();
        foreach (Transform child in Active(parent).transform) if (child.gameObject.activeSelf) names.Add(child.name);
        return names;
    }

    [Fact]
    public void TheSpeedButtonCyclesTheThreeSpeedsForTheCoreAndTheClock()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        m_sent.Clear();
        for (int i = 0; i < 3; i++)
        {
            Assert.True(UICamera.Click(Active("LeftBottomBtns/Button_BattleSpeed")));
            Frames(2);
        }
        Assert.Equal(new[] { "accelerate 1.5", "accelerate 2", "accelerate 1.2" }, m_sent.Where(c => c.StartsWith("accelerate")));
        Assert.Equal(1.2f, Time.timeScale);
    }

    [Fact]
    public void PausingStopsTheCoreAndTheClockUntilContinueAndQuittingClosesTheField()
    {
        EnterField(GameClient.ESceneType.ESCENE_NORMALFIELD);
        m_sent.Clear();
        Assert.True(UICamera.Click(Active("LeftBottomBtns/Button_Pause")));
        Frames(2);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(UICamera.Click(Active("BattleSetting/ContinueBtn")));
        Frames(2);
        Assert.Equal(new[] { "accelerate 0", "accelerate 1.2" }, m_sent.Where(c => c.StartsWith("accelerate")));
        Assert.Equal(1.2f, Time.timeScale);
        Assert.True(UICamera.Click(Active("LeftBottomBtns/Button_Pause")));
        Assert.True(UICamera.Click(Active("BattleSetting/QuitBtn")));
        Frames(2);
        Assert.Contains("closeField", m_sent);
    }

    [Fact]
    public void AnArenaFieldFightsByItselfAndGoesBackToTheArena()
    {
        EnterField(GameClient.ESceneType.ESCENE_ARENA);
        Assert.Contains("autoFight 1", m_sent);
        m_core.HandleFieldCloseCmd();
        Frames(120);
        // the arena is entered (it asks the core for its ladder); without its level's art it goes back
        Assert.Contains("challegeInit", m_sent);
    }

    [Fact]
    public void AMopUpShowsItsBattlesOneByOneThenTheEnd()
    {
        var para = new PrepareSysPara(true, new GameClient.SSceneData(), new GameClient.SFightFieldData { field_id_ = FieldId });
        m_core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = para });
        Frames(30);
        Assert.Equal(ESubSys.PREPARE, m_core.CurSubSys);
        var battle = new GameClient.FieldReward { other_reward_ = new List<GameClient.PlayerReward>(), card_exp_ = new List<GameClient.SCardExpReward>(), ex_other_rewards_ = new List<GameClient.PlayerReward>(), player_inc_exp_ = 30, old_coin_ = 100, new_coin_ = 150 };
        m_core.HandleMopUpNodeEndCmd(new GameClient.MopUpReward { old_level_ = 10, new_level_ = 10, other_reward_ = new List<GameClient.FieldReward> { battle, battle } });
        Frames(9);
        Assert.Equal(new[] { "0" }, Names("Panel_MopUpList"));
        Assert.Null(Active("MopupResultDialog(Clone)/Btn_Close"));
        Frames(60);
        Assert.Equal(new[] { "0", "1", "2" }, Names("Panel_MopUpList"));
        Assert.True(UICamera.Click(Active("MopupResultDialog(Clone)/Btn_Close")));
        Assert.Null(Active("Panel_MopUpList"));
    }

    [Fact]
    public void TheCampaignMapOpensOnItsChaptersAndAsksForTheSceneEvents()
    {
        m_core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new SceneSysPara(true) });
        Frames(30);
        Assert.Equal(ESubSys.FightFieldMapSys, m_core.CurSubSys);
        Assert.NotNull(Active("FightFieldChapterPanel"));
        Assert.Contains("sceneEventGame -1 0 0", m_sent);
    }

    [Fact]
    public void TheTrainingPlatformsAskForThePlayersPlatforms()
    {
        m_core.GetEventMgr().SendEvent(new GameEvent { EvtType = EventMainType.ChangeSys, Para = new ChangeSysPara(true, ESubSys.PracticedSys) });
        Frames(30);
        Assert.Equal(ESubSys.PracticedSys, m_core.CurSubSys);
        Assert.Contains("getPracticedSysInfo", m_sent);
    }
}
