/*
 * Coordinates the family bless activity as a singleton. It sends text commands through
 * EldaRaCore.HandleGMCmd and routes server replies to handlers by command name. Enter starts a
 * 10-second poll that sends the enter request once the activity opens. The enter reply requests
 * player info, shows the statue and starts a second 10-second poll; once the activity closes in
 * the family lobby, that poll tears everything down and calls Enter again. The info reply builds
 * the chests, touching a chest requests its reward, and the start-bless reply fills the UI and
 * starts a 5-second challenge cooldown.
 */
using System.Collections.Generic;
using static GameClient;
using System;


public class FamilyGodBlessSys : IEventHandler
{
    /// <summary>
    /// Created lazily by GetInstance.
    /// </summary>
    private static FamilyGodBlessSys instance = null;

    public FamilyGodBlessNpcMgr m_npcMgr;

    public FamilyGodBlessSysUI m_ui;

    /// <summary>
    /// Command text per PactType. Entries ending in a space get an integer appended by
    /// SendBlessMsg, e.g. ActiveType with 3 sends "familyGodBlessReq 3".
    /// </summary>
    public static Dictionary<int, string> m_SysPact = new Dictionary<int, string>
    {
        { (int)PactType.Enter , "familyEnterActive 1"},
        { (int)PactType.Exit , "familyLeaveActive 1"},
        { (int)PactType.GetInfo , "familyBlessPlayerInfo"},
        { (int)PactType.ActiveType , "familyGodBlessReq "},
        { (int)PactType.FightEnter , "requestGodBless"},
        { (int)PactType.GetReward , "familyBlessChest "},
        { (int)PactType.RequestScene , "requestScene FamilyBlessScene"},
    };

    /// <summary>
    /// Stays null when the system is not open at construction; then no handler is registered.
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> m_msgHandlerDic;

    private FamilyGodBlessSysData m_data =new FamilyGodBlessSysData();

    /// <summary>
    /// Invoked when a reward reply reports that the activity no longer exists.
    /// </summary>
    private Action m_call;

    /// <summary>
    /// Id of the last touched chest, compared with BoxItem ids when the reward reply arrives.
    /// </summary>
    private int TriggerMaker = -1;

    private int m_startTimerId = -1;

    private int m_overTimerId = -1;

    /// <summary>
    /// False during the 5-second cooldown after a start-bless reply; onClickHandleBtn refuses while
    /// it is false.
    /// </summary>
    private bool m_StarBlessMark = true;

    public FamilyGodBlessSys()
    {
        if (instance != null)
            throw new Exception("单例");

        InitMsgHandler();
    }

    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = (FromServerData)evt.Para;
            if (m_msgHandlerDic != null)
            {
                // Commands with no entry are ignored, yet the event still counts as handled once
                // the table exists.
                if (m_msgHandlerDic.ContainsKey(serverData.m_cmd))
                {
                    m_msgHandlerDic[serverData.m_cmd].Invoke(serverData);
                }

                return true;
            }
        }

        return false;
    }

    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        // Claims every event, so all filtering happens in HandleMessage.
        return true;
    }

    public static FamilyGodBlessSys GetInstance()
    {
        if (instance == null)
        {
            instance = new FamilyGodBlessSys();
        }

        return instance;
    }

    public void SetCallBack(Action callBack)
    {
        m_call = callBack;
    }

    public void Enter()
    {
        // Any earlier poll is killed so that only one StartFunc timer runs.
        if (m_startTimerId != -1)
        {
            TimerHelper.KillTimer(m_startTimerId);
            m_startTimerId = -1;
        }

        m_startTimerId = TimerHelper.SetRepeatTimer(StartFunc, 10f);

        if (m_ui == null)
        {
            m_ui = new FamilyGodBlessSysUI();
        }
    }

    void InitMsgHandler()
    {
        // 如果未开通则不需要注册监听
        bool isOpen = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_FAMILY_GOD_BLESSING) == null;
        // A null from CheckOpen means open. Otherwise any server-close message is flashed and
        // setup stops without registering for events.
        if (!isOpen)
        {
            string tmp = PubMethod.IsServerCloseSys(ELimitSystemType.ELST_FAMILY_GOD_BLESSING);
            if (tmp != string.Empty)
                PublicDialogSys.GetInstance().ShowFlashDialog(tmp);

            return;
        }

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(
            this , EventMainType.FromServer);

        // Each entry unpacks m_paraList by position and type, and the casts must match what the
        // message carries. For example, the player-info reply holds an int, a List<int>, three
        // ints and a bool.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            { "handleFamilyEnterActiveRspCmd" , serverData => handleFamilyEnterBlessRspCmd(
                (int)serverData.m_paraList[0], (int)serverData.m_paraList[1]) },
            { "handleFamilyChestRewardRspCmd" , serverData => handleFamilyChestRewardRspCmd ( 
                (int)serverData.m_paraList[0], (List<PlayerReward>)serverData.m_paraList[1]) },
            { "handleFamilyBlesssPlayerInfoRspCmd" , serverData => handleFamilyBlesssPlayerInfoRspCmd ( 
                (int)serverData.m_paraList[0], (List<int>)serverData.m_paraList[1],
                (int)serverData.m_paraList[2], (int)serverData.m_paraList[3],
                (int)serverData.m_paraList[4], (bool)serverData.m_paraList[5]) },
            { "handleFamilyStartBless" , serverData => handleFamilyStartBless ( 
                (int)serverData.m_paraList[0], (int)serverData.m_paraList[1],
                (int)serverData.m_paraList[2], (int)serverData.m_paraList[3],
                (List<SCardDisplayInfo>)serverData.m_paraList[4]) },
            { "HandleEnterSceneCmd" , serverData => HandleEnterSceneCmd ( 
                (SGamePlayer)serverData.m_paraList[0]) },
        };
    }

    void ShowGodNpc()
    {
        if (m_npcMgr == null)
        {
            m_npcMgr = new FamilyGodBlessNpcMgr();
        }

        m_npcMgr.ShowGodNpc();
    }

    /// <summary>
    /// Relies on ShowGodNpc having created m_npcMgr; the spawn map has to be built before
    /// RefreshBox reads it.
    /// </summary>
    void OpenActivity()
    {
        m_npcMgr.InitGodBlessNpcMgr();
        m_npcMgr.RefreshBox();
    }

    void StartFunc()
    {
        // Once the activity is open, the enter request goes out and this poll stops itself.
        bool open = game_client_.GetFamilyActiveOpen((byte)FamilyActivityType.BLESS) == 1;

        if(open)
        {
            SendBlessMsg(PactType.Enter);
            TimerHelper.KillTimer(m_startTimerId);
            m_startTimerId = -1;
        }
    }

    void OverFunc()
    {
        bool open = game_client_.GetFamilyActiveOpen((byte)FamilyActivityType.BLESS) == 1;

        // Teardown happens only when the activity is closed and the player is in the family lobby;
        // otherwise the poll keeps running.
        if (!open && LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
        {
            if (m_npcMgr != null)
            {
                m_npcMgr.HideGodNpc();
            }

            // ExitSys also kills both timers, and Enter then restarts the open poll for the next
            // session.
            ExitSys();

            LobbySceneMgr.GetInstance().HideParticle();

            TimerHelper.KillTimer(m_overTimerId);
            m_overTimerId = -1;

            Enter();
        }
    }

    public FamilyGodBlessSysData GetBaseData()
    {
        return m_data;
    }

    public void onClickHandleBtn(int nameInx)
    {
        // Blocks challenges during the cooldown set by handleFamilyStartBless.
        if(!m_StarBlessMark)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("挑战战神冷却时间5秒");
            return;
        }
        if (game_client_.GetFamilyActiveOpen((byte)FamilyActivityType.BLESS) != 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("活动已结束");
        }
        // nameInx is appended to the ActiveType command text.
        SendBlessMsg(PactType.ActiveType, true, nameInx);
    }

    public void OnTriggerBox(string name)
    {
        int id = -1;

        // True only when a chest object with that name exists and its suffix parses as an id.
        bool inRange = m_npcMgr.TriggerBox(name, ref id);
        TriggerMaker = id;

        if (inRange)
        {
            SendBlessMsg(PactType.GetReward, true, id);
        }
    }

    public static void SendBlessMsg(PactType pactType ,bool isPara = false, object para = null)
    { 
        // Enter and Exit are dropped while the activity is closed; the other commands are always
        // sent.
        if (pactType == PactType.Enter ||
            pactType == PactType.Exit)
        {
            int open = game_client_.GetFamilyActiveOpen(
                (byte)FamilyActivityType.BLESS);

            if (open != 1) { return; }
        }

        string pactStr = m_SysPact[(int)pactType];
        if (isPara)
        {
            // When isPara is true, para must be a boxed int, or the cast throws.
            pactStr += ((int)para).ToString();
        }

        EldaRaCore.HandleGMCmd(pactStr);
    }

    void handleFamilyEnterBlessRspCmd(int ret, int active)
    {
        bool open = game_client_.GetFamilyActiveOpen((byte)FamilyActivityType.BLESS) == 1;

        // The reply is acted on only while the activity is open and the player is in the family
        // lobby subsystem; ret and active are not read.
        if (open
            && EldaRaCore.GetIntance().CurSubSys == ESubSys.LOBBY 
            && LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
        {
            SendBlessMsg(PactType.GetInfo);

            m_data.m_sysStatus = true;

            ShowGodNpc();

            // Restarting the timer keeps a single OverFunc poll.
            if (m_overTimerId != -1)
            {
                TimerHelper.KillTimer(m_overTimerId);
                m_overTimerId = -1;
            }

            m_overTimerId = TimerHelper.SetRepeatTimer(OverFunc, 10f);
        }
    }

    void handleFamilyLeaveBlessRspCmd(int ret,int active)
    {
        if (m_npcMgr == null) { return; }

        m_npcMgr.HideGodNpc();
        m_npcMgr.DestoryAllBox();
    }

    void handleFamilyChestRewardRspCmd(int ret , List<PlayerReward> rewards)
    {
        // Every non-OK code flashes a message. Only the no-such-activity case also marks the
        // system closed, hides the statue and invokes m_call, which must have been set through
        // SetCallBack.
        if (ret != (int)EOperateBlessChestRet.FAMILY_ACTIVE_CHEST_OK)
        {
            if (ret == (int)EOperateBlessChestRet.FAMILY_ACTIVE_CHEST_GETED)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("宝箱已经打开过，将好运留给其他团员吧。");
            }
            else if (ret == (int)EOperateBlessChestRet.FAMILY_ACTIVE_CHEST_OPEN_ALL_BEYOND)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("本次活动开启宝箱次数已达上限。");
            }
            else if( ret == (int)EOperateBlessChestRet.FAMILY_ACTIVE_CHEST_ACTIVE_NONEXIST)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("本次活动已经结束。");
                m_data.m_sysStatus = false;
                m_npcMgr.HideGodNpc();
                m_call();
            }
        }
        else
        {
            // On success the rewards are shown, and every chest whose id equals TriggerMaker plays
            // its open clip.
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, true ,null);

            List<BoxItem> box = m_npcMgr.m_boxs;

            for (int i = 0; i < box.Count; i++)
            {
                if (box[i].GetId() == TriggerMaker)
                {
                    box[i].PlayAnim(ChestAnimType.Open);
                }
            }
        }
    }

    void handleFamilyBlesssPlayerInfoRspCmd(int ret,
        List<int> openedChests , int wash_count , int fix_count , int plating_count ,
        bool cur_have_chest)
    {
        // Any result except activity-nonexistent stores the counts and, in the family lobby,
        // rebuilds the chests.
        if ( ret != (int)EOperateBlessChestRet.FAMILY_ACTIVE_CHEST_ACTIVE_NONEXIST)
        {
            m_data.m_rewardStatus = cur_have_chest;
            m_data.WashCount = wash_count;
            m_data.FixCount = fix_count;
            m_data.GlobCount = plating_count;

            if (EldaRaCore.GetIntance().CurSubSys == ESubSys.LOBBY
                && LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
            {
                OpenActivity();
            }
        }
    }

    void handleFamilyStartBless(int id , int lev , int bless_type , int fight_ability , List<SCardDisplayInfo> display_infos)
    {
        // When the activity is open the panel is filled; otherwise OverFunc handles the close.
        bool open = game_client_.GetFamilyActiveOpen((byte)FamilyActivityType.BLESS) == 1;   
        if (open)
        {
            m_ui.ShowUI(id, lev, bless_type, fight_ability, display_infos);
        }
        else
        {
            OverFunc();
        }

        // The cooldown starts whether or not the UI opened. The lambda reads timerId after
        // SetTimer has assigned it, so the timer kills itself when it fires 5 seconds later.
        m_StarBlessMark = false;
        int timerId = 0;
        timerId = TimerHelper.SetTimer(() =>
        {
            TimerHelper.KillTimer(timerId);
            m_StarBlessMark = true;
        }, 5f);
    }
    void HandleEnterSceneCmd(SGamePlayer player)
    {
    }

    public void ExitSys()
    {
        // Each part is released only if present, so a second call does nothing further.
        if (m_npcMgr != null)
        {
            m_npcMgr.DestoryAllBox();
            m_npcMgr = null;
        }

        if(m_ui != null)
        {
            m_ui.DestoryPanel();
            m_ui = null;
        }

        if( m_overTimerId != -1)
        {
            TimerHelper.KillTimer(m_overTimerId);
            m_overTimerId = -1;
        }

        if( m_startTimerId != -1)
        {
            TimerHelper.KillTimer(m_startTimerId);
            m_startTimerId = -1;
        }
    }
}
