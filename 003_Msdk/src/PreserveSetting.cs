/*
 * Keeps the player's client settings in memory and mirrors each change into Unity PlayerPrefs,
 * shared through the single instance from GetInstance. The constructor reads the stored user name
 * and the first-run flag. SetUserName or ReadRecord then loads the per-user values, which are
 * stored under keys prefixed with the user name and an underscore. InitEffectData picks graphics
 * defaults from a device score and lets stored choices override them; the role level drives global
 * shader keywords. Two anti-addiction reminders keep a flag and a timestamp per openId:
 * InitLoginRecord and InitHaveARestTimesRecord load them, and their setters write them and flush
 * at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PreserveSetting
{
    /// <summary>
    /// Global key with no user prefix, so the first-run flag is shared by every account on the
    /// device.
    /// </summary>
    private const string m_preLoginPre = "FirstMovieBattle_";
    /// <summary>
    /// The login-wait keys here and the rest-reminder keys below get the openId appended, so each
    /// account keeps its own record.
    /// </summary>
    private const string m_loginLongWaitTimes = "loginLongWaitTimes";
    private const string m_loginLongWait_time = "loginLongWait_time";
    /// <summary>
    /// Graphics effect keys are stored globally, without the user prefix, so they apply whichever
    /// account logs in.
    /// </summary>
    private const string m_particleEffectStr = "OpenParticleEffect";
    private const string m_roleEffectStr = "OpenRoleEffect";
    private const string m_cameraEffectStr = "OpenCameraEffect";
    private const string m_openOutLineStr = "OpenOutLineEffect";
    /// <summary>
    /// Global shader keyword names; after RoleEffectLevel applies a level, exactly one of the three
    /// is enabled: 0 low, 1 middle, 2 high.
    /// </summary>
    private const string m_lowKeyStr = "Role_Low";
    private const string m_middleKeyStr = "Role_Middle";
    private const string m_highKeyStr = "Role_High";
    private const string m_haveARestTimes = "haveARestTimes";
    private const string m_haveARestMesKey = "haveARestMes";
    /// <summary>
    /// Top threshold in m_rankToPlayerNum; a device scoring above it gets the 15-player entry.
    /// </summary>
    private const int m_highLevelPhoneRank = 15000;
    private static PreserveSetting m_instance = null;
    private string m_userName;
    private int m_fightSpeedIdx;
    private int m_autoFight;
    private bool m_gameAudioOpen;
    private bool m_gameMusicOpen;
    private bool m_worldChatOpen;
    private bool m_armyGroupOpen;
    private bool m_FriendChatOpen;
    private bool m_QueueChatOpen;
    /// <summary>
    /// Per-user key prefix, the user name plus an underscore, rebuilt by InitSavePre; every
    /// per-user getter and setter key starts with it.
    /// </summary>
    public string m_savePre;
    private int m_skipHeroOp4Scene;
    private int m_skipHeroOp4Other;
    private string m_bossIntroduceRecord;
    private int m_petFollow;
    /// <summary>
    /// Time saved with the login-wait flag; DateTime.MinValue means nothing was stored or the
    /// stored text did not parse.
    /// </summary>
    DateTime m_LoginLongWaitTime = DateTime.MinValue;
    /// <summary>
    /// Start time of the single-session rest reminder; while it is MinValue, ReadRecord starts it
    /// at the current time.
    /// </summary>
    DateTime m_haveARestTime = DateTime.MinValue;
    /// <summary>
    /// Reset to TimeSpan.MinValue whenever ReadRecord restarts the rest timer.
    /// </summary>
    TimeSpan m_tsHaveARestOnPause = TimeSpan.MinValue;
    string m_haveARestopenId = string.Empty;
    bool m_alreadyPreLogin;
    bool m_openParticleEffect = true;
    /// <summary>
    /// Starts at 2, the highest level, until InitEffectData or a stored value sets it.
    /// </summary>
    int m_roleEffectLevel = 2;
    /// <summary>
    /// False until the RoleEffectLevel setter first runs its body, so the first assignment applies
    /// the shader keywords even when it equals the current level.
    /// </summary>
    bool m_roleKeywordsApplied = false;
    bool m_openCameraEffect = true;
    /// <summary>
    /// Lobby player count, taken from the device-score entry chosen in InitEffectData.
    /// </summary>
    public int LobbyPlayerNum = 5;
    private bool m_LoginLongWait;
    private bool m_haveARestMes;
    /// <summary>
    /// Device-score thresholds mapped to effect defaults; InitEffectData picks one entry from it.
    /// </summary>
    private Dictionary<int, PhoneEffectData> m_rankToPlayerNum;
    private bool m_openOutLine = false;
    /// <summary>
    /// Maps an activity type index to its new mark; ReadRecord refills it with false for every
    /// type.
    /// </summary>
    private Dictionary<int, bool> m_activityNewMark = new Dictionary<int, bool>();
    private bool m_CBPtalk;
    private bool m_attainMaxLvExp;
    private bool m_needMaxLvExp;
    private int m_MaxLvExp_LV;

    public PreserveSetting()
    {
        // Keys are minimum device scores. Entry 0 is the fallback and sets only PlayerNum, so its
        // other fields stay at PhoneEffectData's defaults.
        m_rankToPlayerNum = new Dictionary<int, PhoneEffectData>() {
            { 0, new PhoneEffectData() {
                    PlayerNum = 5}
            },
            { 2000, new PhoneEffectData() {
                    RoleEffectLevel = 1,
                    PlayerNum = 8,
                    ParticleEffect = true
                }
            },
            { 3000, new PhoneEffectData() {
                    RoleEffectLevel = 2,
                    PlayerNum = 10,
                    ParticleEffect = true
                }
            },
            { m_highLevelPhoneRank, new PhoneEffectData() {
                    RoleEffectLevel = 2,
                    PlayerNum = 15,
                    ParticleEffect = true
                }
            },
        };
        // The user name key is global, unlike the per-user keys built from the name.
        m_userName = PlayerPrefs.GetString(PlayerInfo.UserName.ToString(), String.Empty);
        ///首次燕云序章表现状态
        var isPreLogin = PlayerPrefs.GetInt(m_preLoginPre, 0);
        // Any stored value above zero counts as done; FinishPreLogin stores 1.
        m_alreadyPreLogin = isPreLogin > 0;
    }

    /// <summary>
    /// Creates the shared instance on the first call; later calls return the same object and never
    /// rerun the constructor.
    /// </summary>
    public static PreserveSetting GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PreserveSetting();
        }
        return m_instance;
    }

    public void InitEffectData()
    {
        var openParticle = m_openParticleEffect;
        var roleLevel = m_roleEffectLevel;
        var phoneRank = 5000;
        // The performance score is the default. A per-device entry from the local config table,
        // looked up by SystemInfo.deviceName, replaces it when found.
        phoneRank = Performance.defaultPerformance.getRank();
        PhoneEffectLevelConfigMap map = TGLocalDataManager.GetLocalDataMap<PhoneEffectLevelConfigMap>();
        PhoneEffectLevelData data = null;
        if (map != null)
        {
            data = map.GetEffectData(SystemInfo.deviceName);
        }
        if (data != null)
        {
            phoneRank = data.PhonePoint;
        }
        // Keeps the last enumerated entry whose key is strictly below the score; with the entries
        // in the order added, that is the highest threshold passed. Example: a score of 2500
        // passes 0 and 2000, giving 8 players, role level 1 and particles on. A score of exactly
        // 3000 stops at 2000, and a score of 0 or less keeps entry 0.
        var itor = m_rankToPlayerNum.GetEnumerator();
        var curValue = m_rankToPlayerNum[0];
        while (itor.MoveNext())
        {
            if (phoneRank > itor.Current.Key)
            {
                curValue = itor.Current.Value;
            }
        }
        LobbyPlayerNum = curValue.PlayerNum;
        roleLevel = curValue.RoleEffectLevel;
        openParticle = curValue.ParticleEffect;
        // -1 marks a setting never stored, so the device default applies; any stored choice wins
        // over the default.
        var tmp = PlayerPrefs.GetInt(m_particleEffectStr, -1);
        if (tmp == -1)
        {
            OpenParticleEffect = openParticle;
        }
        else
        {
            OpenParticleEffect = tmp == 1;
        }
        tmp = PlayerPrefs.GetInt(m_roleEffectStr, -1);
        if (tmp == -1)
        {
            // Goes through the property, which clamps to 0..2, writes the value back to
            // PlayerPrefs and switches shader keywords only when the value changes or was never applied.
            RoleEffectLevel = roleLevel;
        }
        else
        {
            RoleEffectLevel = tmp;
        }
        tmp = PlayerPrefs.GetInt(m_cameraEffectStr, -1);
        if (tmp == -1)
        {
            // Camera effect and outline default to off whatever the device score.
            OpenCameraEffect = false;
        }
        else
        {
            OpenCameraEffect = tmp == 1;
        }
        tmp = PlayerPrefs.GetInt(m_openOutLineStr, -1);
        if (tmp == -1)
        {
            // With the field already false this assignment does nothing, since the OpenOutLine
            // setter only saves and fires its event on a change.
            OpenOutLine = false;
        }
        else
        {
            OpenOutLine = tmp == 1;
        }
    }
    
    /// <summary>
    /// Loads every per-user setting for the current user name, with defaults where a key is absent,
    /// rebuilds the activity marks and handles the rest-reminder timer. SetUserName calls it, so it
    /// reruns on each user switch.
    /// </summary>
    public void ReadRecord()
    {
        // The prefix is rebuilt first because every key below starts with it.
        InitSavePre();
        m_fightSpeedIdx = PlayerPrefs.GetInt(m_savePre + PlayerInfo.FightSpeed.ToString(), 0);
        m_autoFight = PlayerPrefs.GetInt(m_savePre + PlayerInfo.FightAuto.ToString(), 0);
        // Booleans are stored as ints and only 1 reads as true. Audio, music and the chat channels
        // therefore default on, and any other stored value reads as off.
        int tmpAudio = PlayerPrefs.GetInt(m_savePre + PlayerInfo.GameAudio.ToString(), 1);
        int tmpMusic = PlayerPrefs.GetInt(m_savePre + PlayerInfo.GameMusic.ToString(), 1);
        m_gameAudioOpen = tmpAudio == 1 ? true : false;
        m_gameMusicOpen = tmpMusic == 1 ? true : false;
        m_skipHeroOp4Scene = PlayerPrefs.GetInt(m_savePre + PlayerInfo.SkipHeroOp_Scene.ToString(), 0);
        // Skipping hero dialogue in battle defaults on; in the main scene it defaults off.
        m_skipHeroOp4Other = PlayerPrefs.GetInt(m_savePre + PlayerInfo.SkipHeroOp_Other.ToString(), 1);
        // No default is given, so a missing key reads as an empty string.
        m_bossIntroduceRecord = PlayerPrefs.GetString(m_savePre + PlayerInfo.BossHello.ToString());
        // -1 is returned when no pet-follow value was saved.
        m_petFollow = PlayerPrefs.GetInt(m_savePre + PlayerInfo.PetFollow.ToString(), -1);
        int worldChat = PlayerPrefs.GetInt(m_savePre + PlayerInfo.WorldChat.ToString(), 1);
        m_worldChatOpen = worldChat == 1 ? true : false;
        int armyGroup = PlayerPrefs.GetInt(m_savePre + PlayerInfo.ArmyGroupChat.ToString(), 1);
        m_armyGroupOpen = armyGroup == 1 ? true : false;
        int friendChat = PlayerPrefs.GetInt(m_savePre + PlayerInfo.FriendChat.ToString(), 1);
        m_FriendChatOpen = friendChat == 1 ? true : false;
        int qeueueChat = PlayerPrefs.GetInt(m_savePre + PlayerInfo.QueueChat.ToString(), 1);
        m_QueueChatOpen = qeueueChat == 1 ? true : false;
        int CBPtalk = PlayerPrefs.GetInt(m_savePre + PlayerInfo.CBPtalk.ToString(), 1);
        m_CBPtalk = CBPtalk == 1 ? true : false;

        int attainMaxLv = PlayerPrefs.GetInt( m_savePre + PlayerInfo.AttainMaxLvExp.ToString(), 0 );
        m_attainMaxLvExp = attainMaxLv == 1 ? true : false;
        int need = PlayerPrefs.GetInt( m_savePre + PlayerInfo.NeedMaxLvExp.ToString(), 1 );
        m_needMaxLvExp = need == 1 ? true : false;
        m_MaxLvExp_LV = PlayerPrefs.GetInt( m_savePre + PlayerInfo.MaxLvExp_LV.ToString(), 0 );

        m_activityNewMark.Clear();
        // Keys run from 0 up to, but not including, ActivityType.Max; GetActivityNewMark returns
        // false for anything outside that range.
        for (int i = 0; i < (int)GameClient.ActivityType.Max; ++i)
        {
            m_activityNewMark.Add(i, false);
        }
        
        ///防沉迷单次休息提示
        if (m_haveARestTime == DateTime.MinValue)
        {
            // First load with no rest record: the reminder flag is cleared and timing starts now.
            m_haveARestMes = false;
            m_haveARestTime = DateTime.Now;
            m_tsHaveARestOnPause = TimeSpan.MinValue;
        }
        else
        {
            // Once a start time exists it is kept across reloads; in this branch only a non-empty
            // m_haveARestopenId restarts the timer, and that id is then cleared.
            Debug.Log("防沉迷单次休息提示相关**" + m_haveARestopenId);
            if (m_haveARestopenId != string.Empty)
            {
                m_haveARestMes = false;
                m_haveARestTime = DateTime.Now;
                m_tsHaveARestOnPause = TimeSpan.MinValue;
                m_haveARestopenId = string.Empty;
            }
        }
    }
    ///登录防沉迷
    public void InitLoginRecord(string openId)
    {
        // Any stored value other than 1 reads as no wait.
        m_LoginLongWait = PlayerPrefs.GetInt(m_loginLongWaitTimes + openId, 0) == 1;
        string Loginstr = PlayerPrefs.GetString( m_loginLongWait_time + openId, string.Empty );
        m_LoginLongWaitTime = DateTime.MinValue;
        if (!string.IsNullOrEmpty(Loginstr))
        {
            // If parsing fails, TryParse sets the field to DateTime.MinValue, the same as having
            // no record; the text is what SetLoginWait wrote with DateTime.ToString.
            DateTime.TryParse(Loginstr, out m_LoginLongWaitTime);
        }
    }
    ///全局防沉迷单次登录10分钟提示
    public void InitHaveARestTimesRecord(string openId)
    {
        // The flag and the time are kept under separate keys.
        m_haveARestMes = PlayerPrefs.GetInt(m_haveARestMesKey + openId, 0) == 1;
        // Same parse rule as InitLoginRecord. A time loaded here is no longer MinValue, so a later
        // ReadRecord keeps it instead of restarting the timer.
        string timesstr = PlayerPrefs.GetString(m_haveARestTimes + openId, string.Empty);
        m_haveARestTime = DateTime.MinValue;
        if (!string.IsNullOrEmpty(timesstr))
        {
            DateTime.TryParse(timesstr, out m_haveARestTime);
        }
    }
    ///全局防沉迷单次登录10分钟提示
    public void SetHaveARestTimesRecord(string openId, bool haveARestMes, DateTime time)
    {
        m_haveARestMes = haveARestMes;
        m_haveARestTime = time;
        PlayerPrefs.SetInt(m_haveARestMesKey + openId, m_haveARestMes ? 1 : 0);
        PlayerPrefs.SetString(m_haveARestTimes + openId, time.ToString());
        // Flushes PlayerPrefs at once, unlike the per-setting setters, whose writes stay in memory
        // until a save.
        PlayerPrefs.Save();
    }
    ///全局防沉迷单次登录10分钟提示
    public bool HaveARestMes
    {
        get { return m_haveARestMes; }
        set { m_haveARestMes = value; }
    }
    ///全局防沉迷单次登录10分钟提示
    public DateTime GethaveARestTime()
    {
        return m_haveARestTime;
    }
    ///全局防沉迷单次登录10分钟提示
    public TimeSpan HaveARestOnPause
    {
        get { return m_tsHaveARestOnPause; }
        set { m_tsHaveARestOnPause = value; }
    }
    /// <summary>
    /// Resets only the battle, sound and chat settings. Each goes through its setter, so the
    /// defaults are also written under the current user prefix; effect, pet, boss and max-level
    /// values are untouched.
    /// </summary>
    public void SetToDefault()
    {
        SetFightSpeedIdx(0);
        SkipHeroOp4Scene = false;
        SkipHeroOp4Other = true;
        SetAutoFight(false);
        GameAudioOpen = true;
        GameMusicOpen = true;
        WorldChatOpen = true;
        ArmyGroupChatOpen = true;
        FriendChatOpen = true;
        QueueChatOpen = true;
    }

    public string GetUserName()
    {
        return m_userName;
    }

    void InitSavePre()
    {
        // A null or empty user name gives a prefix of just an underscore.
        m_savePre = m_userName + "_";
    }

    /// <summary>
    /// The name and prefix are set, the global name key is stored, and then ReadRecord reloads all
    /// per-user values for the new name.
    /// </summary>
    public void SetUserName(string userName)
    {
        m_userName = userName;
        InitSavePre();
        PlayerPrefs.SetString(PlayerInfo.UserName.ToString(), m_userName);
        ReadRecord();
    }

    /// <summary>
    /// isTen and the time are stored under keys suffixed with openId and flushed at once;
    /// InitLoginRecord reads them back.
    /// </summary>
    public void SetLoginWait(string openId, bool isTen, DateTime time)
    {
        m_LoginLongWait = isTen;
        m_LoginLongWaitTime = time;
        PlayerPrefs.SetInt(m_loginLongWaitTimes + openId, m_LoginLongWait ? 1 : 0);
        PlayerPrefs.SetString(m_loginLongWait_time + openId, time.ToString());
        PlayerPrefs.Save();
    }
    
    public bool IsLoginToWait()
    {
        return m_LoginLongWait;
    }

    public DateTime LoginWaitRecordTime()
    {
        return m_LoginLongWaitTime;
    }

    public int GetFightSpeedIdx()
    {
        return m_fightSpeedIdx;
    }

    public void SetFightSpeedIdx(int fightSpeedIdx)
    {
        m_fightSpeedIdx = fightSpeedIdx;
        PlayerPrefs.SetInt(m_savePre + PlayerInfo.FightSpeed.ToString(), m_fightSpeedIdx);
    }

    /*是否在主场景跳过英雄对话*/
    public bool SkipHeroOp4Scene
    { 
        get
        {
            return m_skipHeroOp4Scene == 1;
        }
        set
        {
            // Stored as 1 or 0 under the per-user prefix; the getter treats only 1 as true.
            m_skipHeroOp4Scene = value == true ? 1 : 0;
            PlayerPrefs.SetInt(m_savePre + PlayerInfo.SkipHeroOp_Scene.ToString(), m_skipHeroOp4Scene);
        }
    }
    /*是否在战斗时跳过英雄对话*/
    public bool SkipHeroOp4Other
    {
        get
        {
            return m_skipHeroOp4Other == 1;
        }
        set
        {
            m_skipHeroOp4Other = value == true ? 1 : 0;
            PlayerPrefs.SetInt(m_savePre + PlayerInfo.SkipHeroOp_Other.ToString(), m_skipHeroOp4Other);
        }
    }

    public bool GetAutoFight()
    {
        return m_autoFight == 1;
    }

    public void SetAutoFight(bool autoFight)
    {
        m_autoFight = autoFight == true ? 1 : 0;
        PlayerPrefs.SetInt(m_savePre + PlayerInfo.FightAuto.ToString(),m_autoFight);
    }

    /// <summary>
    /// Sets the flag in memory every time, but writes and flushes PlayerPrefs only when the stored
    /// value is not yet 1.
    /// </summary>
    public void FinishPreLogin()
    {
        m_alreadyPreLogin = true;
        var isPreLogin = PlayerPrefs.GetInt(m_preLoginPre, 0);
        if (isPreLogin != 1)
        {
            PlayerPrefs.SetInt(m_preLoginPre, 1);
            PlayerPrefs.Save();
        }
    }

    public bool PreLogin()
    {
        return m_alreadyPreLogin;
    }

    public bool GetActivityNewMark(GameClient.ActivityType type)
    {
        // Returns false for types with no entry, which covers every type before ReadRecord first
        // fills the map.
        bool mark = false;
        if (m_activityNewMark.ContainsKey((int)type))
            mark = m_activityNewMark[(int)type];
        return mark;
    }

    //暂时不用了  （改为查表方式）
    public void SetActivityNewMark(GameClient.ActivityType type)
    {
        
    }

    public bool GameAudioOpen
    {
        get { return m_gameAudioOpen; }
        // Like the other per-user setters, this writes on every assignment, even when the value is
        // unchanged.
        set { m_gameAudioOpen = value;
            PlayerPrefs.SetInt( m_savePre + PlayerInfo.GameAudio.ToString(), m_gameAudioOpen == true ? 1 : 0 );
        }
    }

    public bool GameMusicOpen
    {
        get { return m_gameMusicOpen; }
        set {
            m_gameMusicOpen = value;
            PlayerPrefs.SetInt( m_savePre + PlayerInfo.GameMusic.ToString(), m_gameMusicOpen == true ? 1 : 0 );
        }
    }

    public bool BAttainMaxLvExp
    {
        get { return m_attainMaxLvExp; }
        set
        {
            m_attainMaxLvExp = value;
            PlayerPrefs.SetInt( m_savePre + PlayerInfo.AttainMaxLvExp.ToString(), m_attainMaxLvExp == true ? 1 : 0 );
        }
    }

    public bool BNeedMaxLvExp
    {
        get { return m_needMaxLvExp; }
        set
        {
            m_needMaxLvExp = value;
            PlayerPrefs.SetInt( m_savePre + PlayerInfo.NeedMaxLvExp.ToString(), m_needMaxLvExp == true ? 1 : 0 );
        }
    }

    public int IMaxLvExp_LV
    {
        get { return m_MaxLvExp_LV; }
        set
        {
            m_MaxLvExp_LV = value;
            PlayerPrefs.SetInt( m_savePre + PlayerInfo.MaxLvExp_LV.ToString(), m_MaxLvExp_LV );
        }
    }

    public bool GameCBPtalkOpen
    {
        get { return m_CBPtalk; }
        set
        {
            m_CBPtalk = value;
            PlayerPrefs.SetInt( m_savePre + PlayerInfo.CBPtalk.ToString(), m_CBPtalk == true ? 1 : 0 );
        }
    }
    
    public bool WorldChatOpen
    {
        get { return m_worldChatOpen; }
        set
        {
            m_worldChatOpen = value;
            PlayerPrefs.SetInt(m_savePre + PlayerInfo.WorldChat.ToString(), m_worldChatOpen == true ? 1 : 0);
        }
    }

    public bool ArmyGroupChatOpen
    {
        get { return m_armyGroupOpen; }
        set
        {
            m_armyGroupOpen = value;
            PlayerPrefs.SetInt(m_savePre + PlayerInfo.ArmyGroupChat.ToString(), m_armyGroupOpen == true ? 1 : 0);
        }
    }

    public bool FriendChatOpen
    {
        get { return m_FriendChatOpen; }
        set
        {
            m_FriendChatOpen = value;
            PlayerPrefs.SetInt(m_savePre + PlayerInfo.FriendChat.ToString(), m_FriendChatOpen == true ? 1 : 0);
        }
    }

    public bool QueueChatOpen
    {
        get { return m_QueueChatOpen; }
        set
        {
            m_QueueChatOpen = value;
            PlayerPrefs.SetInt(m_savePre + PlayerInfo.QueueChat.ToString(), m_QueueChatOpen == true ? 1 : 0);
        }
    }

    public string BossIntroduceRecord
    {
        get { return m_bossIntroduceRecord; }
        set
        {
            m_bossIntroduceRecord = value;
            PlayerPrefs.SetString(m_savePre + PlayerInfo.BossHello.ToString(), m_bossIntroduceRecord);
        }
    }
    
    public int PetFollow
    {
        get { return m_petFollow; }
        set
        {
            m_petFollow = value;
            PlayerPrefs.SetInt(m_savePre + PlayerInfo.PetFollow.ToString(), m_petFollow);
        }
    }

    /// <summary>
    /// Saves on every assignment, with no change check and no event, unlike OpenOutLine.
    /// </summary>
    public bool OpenParticleEffect
    {
        get { return m_openParticleEffect; }
        set
        {
            m_openParticleEffect = value;
            PlayerPrefs.SetInt(m_particleEffectStr, m_openParticleEffect ? 1 : 0);
        }
    }
    public bool OpenCameraEffect
    {
        get { return m_openCameraEffect; }
        set
        {
            m_openCameraEffect = value;
            PlayerPrefs.SetInt(m_cameraEffectStr, m_openCameraEffect ? 1 : 0);
            // The camera change event fires on every assignment, even when the value is unchanged.
            CameraAdapter.ChangeCameraEffectEvent();
        }
    }
    public int RoleEffectLevel
    {
        get { return m_roleEffectLevel; }
        set
        {
            // Out-of-range values are clamped: 5 becomes 2 and -1 becomes 0.
            if (value > 2)
            {
                value = 2;
            }
            if (value < 0)
            {
                value = 0;
            }
            // When the value has not changed since the keywords were first applied nothing is saved
            // and the shader keywords are left as they are.
            if (m_roleEffectLevel != value || !m_roleKeywordsApplied)
            {
                m_roleKeywordsApplied = true;
                m_roleEffectLevel = value;
                PlayerPrefs.SetInt(m_roleEffectStr, m_roleEffectLevel);
                // All three keywords are cleared before one is enabled, so exactly one stays on.
                // Any level other than 0 or 1, which after clamping can only be 2, enables the
                // high keyword.
                Shader.DisableKeyword(m_lowKeyStr);
                Shader.DisableKeyword(m_middleKeyStr);
                Shader.DisableKeyword(m_highKeyStr);
                if (m_roleEffectLevel == 0)
                {
                    Shader.EnableKeyword(m_lowKeyStr);
                }
                else if (m_roleEffectLevel == 1)
                {
                    Shader.EnableKeyword(m_middleKeyStr);
                }
                else
                {
                    Shader.EnableKeyword(m_highKeyStr);
                }
            }
        }
    }
    public bool OpenOutLine
    {
        get { return m_openOutLine; }
        set
        {
            // Only a real change saves and fires ChangeShaderEvent, so assigning the current value
            // again does nothing.
            if (m_openOutLine != value)
            {
                m_openOutLine = value;
                PlayerPrefs.SetInt(m_openOutLineStr, m_openOutLine ? 1 : 0);
                ChangeShaderControlScript.ChangeShaderEvent();
            }
        }
    }
}
