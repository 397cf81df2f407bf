/*
 * Runs a timed PvP activity. It reads the current activity window and configuration into shared
 * static open info, loads the PvP scene and can play an opening sequence, then moves the player
 * through the idle, matching and matched stages. From there it either hands off to a hero-choose
 * system or returns to the lobby. Named server messages, mapped in RegisterHandler, refresh the
 * cached arena record in m_pvpInfo and update the UI. Button callbacks from PVPSysUI and the
 * ranking dialog send text commands through EldaRaCore.HandleGMCmd. SetPVPStage starts and stops
 * the repeat timers and keeps their ids, so ClearAllTimeId and ExitSys can stop them;
 * InitPvpOpenInfo must fill the static info before PVPHasOpen or EnterSys read it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
#region 枚举
/// <summary>
/// Members are cast to byte and used as keys into m_typeP2LDict, PVPUiInfoMap and
/// PVPMatchingTextMap. HuLao is also tested as (byte)m_type == 0, so reordering the members changes
/// every one of those lookups.
/// </summary>
public enum EPVPSysType : byte
{
    HuLao = 0,   //虎牢关
    FeastTheArmy,//犒赏三军
    TopGenerals, //天下无双
    /// <summary>
    /// None has the value 3, which has no entry in m_typeP2LDict, so PVPHasOpen returns false
    /// whenever the open info holds None.
    /// </summary>
    None,
}


/// <summary>
/// GetERecordType produces these values from a record's raw type byte. The value's name joined with
/// the current m_type is the cache key used in GetRecordText, and the value also selects text rows
/// from PvpRecordTextMap.
/// </summary>
public enum ERecordType 
{
    None = 0,
    /// <summary>
    /// Win and Lose are chosen when GetRecordText is called with isFight false, which is the path
    /// GetRecordInfo uses for the player's own record list.
    /// </summary>
    Win,
    /// <summary>
    /// FightWin and FightLose are chosen when isFight is true, which is the path GetRollRecordInfo
    /// uses for marquee entries.
    /// </summary>
    FightWin,
    Lose , 
    FightLose,
    Meat,
    SerialWin,
    ShutDownSerial,
    /// <summary>
    /// FirstBlood and HolyShit each cover three raw record types; GetERecordType maps 5, 7 and 9 to
    /// FirstBlood and 6, 8 and 10 to HolyShit.
    /// </summary>
    FirstBlood,
    HolyShit,
}
#endregion

namespace PVPNew
{
    /// <summary>
    /// Implements both IPVPSysCallBack, used by the PVPSysUI built with this instance, and
    /// IRankingDialogCallback, used by RankingDialogUI. Both interfaces declare
    /// OverBoundaryRankList, so explicit implementations keep the two behaviours apart.
    /// </summary>
    public class PVPSys : SubSysBase, IPVPSysCallBack, IRankingDialogCallback
    {
        #region 变量

        #region 静态变量

        /// <summary>
        /// Period in seconds of the repeat timer that SetPVPStage(Matching) starts to call
        /// RefreshMatchText.
        /// </summary>
        const float m_matchTextInterval = 1.5f;   //滚动匹配说明的间隔  
        /// <summary>
        /// Delay in seconds before ShowVSDialog runs after a match, and before the reward dialog
        /// opens in HandlePvpExReward.
        /// </summary>
        const float m_matchedShow = 2.0f;   //匹配成功后的停留时间

        /// <summary>
        /// Maps the server's pvp_type_ to the client enum. InitPvpOpenInfo leaves the previous open
        /// info unchanged when a server type has no entry here.
        /// </summary>
        static Dictionary<int, EPVPSysType> m_typeS2CDict = new Dictionary<int, EPVPSysType>() { { 1, EPVPSysType.HuLao }, { 2, EPVPSysType.FeastTheArmy }, { 3, EPVPSysType.TopGenerals }, };
        /// <summary>
        /// Keyed by the byte value of EPVPSysType, from 0 to 2. It gives the limit-system type that
        /// PVPHasOpen passes to PubMethod.CheckSysOpen, and IsPvpLimitType searches its values.
        /// </summary>
        public static Dictionary<int, GameClient.ELimitSystemType> m_typeP2LDict = new Dictionary<int, GameClient.ELimitSystemType>() { { 0, GameClient.ELimitSystemType.JJC_TYPE_OPEN }, { 1, GameClient.ELimitSystemType.XFJQ_TYPE_OPEN }, { 2, GameClient.ELimitSystemType.TSWS_TYPE_OPEN } };
        /// <summary>
        /// Caps the number of random-name marquee rounds in UpdateSys for one stay; ExitSys resets
        /// the counter.
        /// </summary>
        const int MAXRANDOMCOUNT = 50;

        /// <summary>
        /// 段位对应图片
        /// </summary>
        Dictionary<int, string> m_rankSprite = new Dictionary<int, string>() 
        {
            { 1, "ranking_no1" }, 
            { 2, "ranking_no2" }, 
            { 3, "ranking_no3" }
        };

        /// <summary>
        /// 段位对应颜色
        /// </summary>
        Dictionary<int, string> m_rankColor = new Dictionary<int, string>()
        {
            { 1, "[ffe957]" }, 
            { 2, "[e052fe]" }, 
            { 3, "[17c6ff]" }
        };
      
        /// <summary>
        /// Passed to EldaRaCore.EnterScene once the PvP level has finished loading.
        /// </summary>
        string m_sendSceneName = "MatchPkScene";            //场景名（"MatchPkScene"）

        #endregion

        #region 需要维护

        //UI
        PVPSysUI m_pvpSysUi;
        RankingDialogUI m_rankingDialogUi;
        RewardRollDialogUI m_rewardRollDialogUI;
      
        //服务器数据
        public static PVPOpenInfo m_pvpOpenInfo;
        /// <summary>
        /// Static, so the welcome dialog in PVPHasOpen appears once per open period across
        /// instances. The constructor resets it, and so does every false result of PVPHasOpen.
        /// </summary>
        public static bool m_pvpOpenNotice = false;

        //流程控制
        int m_ticktackTimeId = -1;
        /// <summary>
        /// Each timer id is -1 while no timer is held. SetPVPStage(Idle) relies on m_ticktackTimeId
        /// being -1 to decide whether to start the ticking timer.
        /// </summary>
        int m_matchTextTimeId = -1;
        int m_matchedHoldTimeId = -1;
        int m_matchTimeTimeId = -1;     //匹配时间TimeId
        /// <summary>
        /// OnClickBack and EnterSys also write this field directly. Every other stage change goes
        /// through SetPVPStage, which runs that stage's side effects.
        /// </summary>
        EPVPStage m_pvpStage;           //pvp流程状态
        /// <summary>
        /// Taken from the child-system type of the PVPSysPara in EnterSys, so it holds the raw enum
        /// value the caller passed.
        /// </summary>
        EPVPSysType m_type;
        /// <summary>
        /// Set in OpStart from the server camp flag. GetRollRecordInfo uses it to filter HuLao win
        /// and lose entries, and HandleRandomName stamps it on generated records.
        /// </summary>
        GameClient.EHuLaoCamp m_myCamp;

        /// <summary>
        /// Starts true. ExitSys sets it to false, so a later entry plays the opening only when
        /// EnterSys turns it on again at the HuLao fight-count milestone.
        /// </summary>
        bool m_needShowOp = true;       //是否需要OP
        /// <summary>
        /// Passed to every PVPSceneMgr load and state call, so the scene manager can choose the
        /// enhanced variant.
        /// </summary>
        bool m_exOp = false;            //是否是加强Op（连胜礼包数达标后）
        /// <summary>
        /// ExitSys does not reset this, so the milestone opening is forced at most once for this
        /// instance.
        /// </summary>
        bool m_hasShowExOp = false;     //是否x已经显示过一次加强OP
        /// <summary>
        /// Filled in HandleStartPvp from the current target data and shown by ShowVSDialog.
        /// </summary>
        PlayerVSDialogData m_enemyVSInfo;        //"VS"界面显示信息
        /// <summary>
        /// Seconds until the activity closes. EnterSys sets it and Ticktack counts it down once per
        /// second.
        /// </summary>
        int m_timeLeft;                 //pvp剩余时间

        //匹配
        PVPMatchingTextMap m_pvpMatchingTextMap;
        /// <summary>
        /// Read from the global variables in EnterSys on each entry.
        /// </summary>
        int m_matchWaitTime1;           //保底匹配对手的等待时间阈值（秒）
        int m_matchWaitTime2;           //超过该时间每隔这么多秒往下降一级
        /// <summary>
        /// OnClickMatch sets this to 0 and sends it as the match command argument.
        /// </summary>
        int m_matchIndex;               //从集合随机出的匹配名单下标
        /// <summary>
        /// HandlePvpExReward sets this to 1 for drop type 3, and HandleFailedMatch sets it back to
        /// 0. The value 1 is also the matching-text index shown at that moment.
        /// </summary>
        int m_freshMeat;                //为零只有死亡没有匹配；为1表示新匹配等待战斗；为-1表示已经成功匹配过一次；
        /// <summary>
        /// Seconds spent matching. SetPVPStage(Matching) resets it and RefreshMatchTime advances
        /// it.
        /// </summary>
        int m_matchTime;                //匹配所需时长

        /// <summary>
        /// Current ranking page, kept between MINRANKLISTGROUPINDEX (0) and MAXRANKLISTGROUPINDEX
        /// (8). SendGetRankListCmd requests offset index * RANKLISTREFRESHCOUNT, so index 3 sends
        /// "getPvpboard 30".
        /// </summary>
        int m_rankListGroupIndex;
        int MINRANKLISTGROUPINDEX = 0;
        int MAXRANKLISTGROUPINDEX = 8;
        /// <summary>
        /// A page with at least this many rows sets m_isEnough4rankList, which lets a downward
        /// over-scroll request the next page.
        /// </summary>
        int RANKLISTGROUPITEMCOUNT = 20;    //排行榜每组显示数量
        int RANKLISTREFRESHCOUNT = 10;        //排行榜每次更新的数量
        /// <summary>
        /// False after entry and after an empty page, which stops further downward paging.
        /// </summary>
        bool m_isEnough4rankList;
        /// <summary>
        /// Built in HandleStartPvp and consumed by Forward when HandleEnterPvpPick receives flag 1.
        /// </summary>
        PVPHeroChooseSysPara m_forwardPara;

        /// <summary>
        /// Remaining escape-penalty seconds: black_time_ minus server time, so a past time gives a
        /// negative value. Any value above 0 blocks matching and drives the countdown in Ticktack.
        /// </summary>
        int m_blackTime;                //跑路惩罚时间

        /// <summary>
        /// HandleRandomName collects these two names, one per reply, and clears both once a marquee
        /// line is built from the pair.
        /// </summary>
        string m_randomName1;
        string m_randomName2;
        /// <summary>
        /// Absolute time after which UpdateSys starts the next name round. -1 turns rounds off
        /// because UpdateSys requires a positive value.
        /// </summary>
        double m_randomInterval = -1;
        int m_randomCount;

        //跑马灯
        List<string> m_lastRollRecords;
        PVPRollRecordPanel m_PVPRollRecordPanel;
        /// <summary>
        /// Set by Forward, so the next OpStart also pulls the match's current roll records after
        /// returning from the hero-choose system.
        /// </summary>
        bool m_needGetNowRollRecord = false;
    
        //进入pvp流程时缓存的服务器数据
        GameClient.SPlayerArena m_pvpInfo;
        GameClient.SArena m_rankNo1;
        float m_buffNum;
        /// <summary>
        /// Cost type and amount for clearing the penalty. OnClickMatch computes them and
        /// HandleMessageImpl checks them again before sending the clear command.
        /// </summary>
        byte m_blackCostType;
        int m_blackCostValue;

        //缓存一些数据，加快取数据的速度
        PVPUiInfoData m_pvpUiInfoData;
        /// <summary>
        /// Keyed by the ERecordType name joined with the m_type name, for example "WinHuLao". Each
        /// entry is filled once from PvpRecordTextMap and reused afterwards.
        /// </summary>
        Dictionary<string, List<PvpRecordTextData>> m_recordTextCache = new Dictionary<string, List<PvpRecordTextData>>();
        #endregion

        #region 过程中缓存的辅助数据

        #endregion

        #endregion

        /// <summary>
        /// Resets the static notice flag, so a new instance can show the welcome dialog again.
        /// </summary>
        public PVPSys() : base(ESubSys.PVPSystem)
        {
            m_pvpOpenNotice = false;
        }

        #region 回调

        /// <summary>
        /// PVPSysUI's over-scroll is ignored; ranking pages change only through the ranking
        /// dialog's callback below.
        /// </summary>
        void IPVPSysCallBack.OverBoundaryRankList(UIScrollView.OverBoundary direction)
        {
            // no need
        }

        /// <summary>
        /// Moves one ranking page and requests it. Up goes back while above page 0. Down goes
        /// forward only when the last page was full and the index is below 8. Example: at page 2
        /// after a 20-row page, Down sets 3 and requests offset 30.
        /// </summary>
        void IRankingDialogCallback.OverBoundaryRankList(UIScrollView.OverBoundary direction)
        {
            if (direction == UIScrollView.OverBoundary.Up)
            {
                if (m_rankListGroupIndex > MINRANKLISTGROUPINDEX)
                {
                    m_rankListGroupIndex--;
                    SendGetRankListCmd();
                }
            }
            else if (direction == UIScrollView.OverBoundary.Down)
            {
                if (m_isEnough4rankList && m_rankListGroupIndex < MAXRANKLISTGROUPINDEX)
                {
                    m_rankListGroupIndex++;
                    SendGetRankListCmd();
                }
            }
        }

        /// <summary>
        /// Only hides the dialog. The instance stays alive and HandleShowPvpBoardList reuses it
        /// until ExitSys destroys it.
        /// </summary>
        void IRankingDialogCallback.OnExit()
        {
            if (m_rankingDialogUi != null)
            {
                m_rankingDialogUi.Enable(false);
            }
        }
        #endregion

        #region 使用接口
        /// <summary>
        /// 初始化pvp开放信息（immediately）
        /// </summary>
        public static void InitPvpOpenInfo()
        {
            // Filled by reference with the current match type and its start and end times, which
            // are converted below with GameClient.getDateTime.
            byte type = 0;
            long stime = 0, etime = 0;
            EldaRaCore.GetIntance().getNowMatchPvpData(ref type, ref stime, ref etime);
            // Reads the per-type activity data at index 0 for the type just returned.
            GameClient.SPvpData spvpData = EldaRaCore.GetIntance().getPvpData(type, 0);
            
            // Created lazily; as a static it survives across instances and entries.
            if (m_pvpOpenInfo == null)
            {
                m_pvpOpenInfo = new PVPOpenInfo();
            }
            if (spvpData != null)
            {
                // A server type with no mapping leaves every field of the open info as it was.
                if (m_typeS2CDict.ContainsKey(spvpData.pvp_type_))
                {
                    m_pvpOpenInfo.type = m_typeS2CDict[spvpData.pvp_type_];
                    // The enum cast to byte gives 0 to 2, which is the key range of m_typeP2LDict.
                    if (m_typeP2LDict.ContainsKey((byte)m_pvpOpenInfo.type))
                    {
                        m_pvpOpenInfo.limitType = m_typeP2LDict[(byte)m_pvpOpenInfo.type];
                    }
                    
                    m_pvpOpenInfo.openTime = GameClient.getDateTime(stime);
                    m_pvpOpenInfo.closeTime = GameClient.getDateTime(etime);
                    m_pvpOpenInfo.week = spvpData.open_day_;
                    m_pvpOpenInfo.exWinCount = spvpData.ex_win_;
                    // ClickGift indexes rewardIndex by EGiftIndex, so these two slots must line up
                    // with the gift order.
                    m_pvpOpenInfo.rewardIndex[0] = spvpData.drop_type1_;
                    m_pvpOpenInfo.rewardIndex[1] = spvpData.drop_type2_;
                }
            }
            else
            {
                // With no activity data the type becomes None, which makes PVPHasOpen return
                // false.
                m_pvpOpenInfo.type = EPVPSysType.None;
            }
            
            
        }

        /// <summary>
        /// 判断pvp可不可以进入（参考掠夺战判断方式）
        /// </summary>
        /// <returns></returns>
        public static bool PVPHasOpen()
        {
            // Lazy fill. After this call m_pvpOpenInfo is never null, because InitPvpOpenInfo
            // creates it when missing.
            if (m_pvpOpenInfo == null)
            {
                InitPvpOpenInfo();
            }
            // None and any unmapped type fall through to the false result below.
            if (m_typeP2LDict.ContainsKey((byte)m_pvpOpenInfo.type))
            {
                if (PubMethod.CheckSysOpen(m_typeP2LDict[(byte)m_pvpOpenInfo.type], true))
                {
                    // Shows the welcome text once. The flag is set even when the UI config or the
                    // text row is missing, so the check is not retried.
                    if (!m_pvpOpenNotice)
                    {
                        PVPUiInfoMap pvpUiInfoMap = TGLocalDataManager.getInstance().GetDataMap<PVPUiInfoMap>();
                        if (pvpUiInfoMap != null)
                        {
                            PVPUiInfoData pvpUiInfoData = pvpUiInfoMap.GetPVPUiInfoData((byte)m_pvpOpenInfo.type);
                            if (pvpUiInfoData != null)
                            {
                                string text = pvpUiInfoData.welcome;
                                // The one-button dialog closes itself when its center button is
                                // pressed.
                                PublicDialogSys.GetInstance().ShowTextDialog(text, (type, o) =>
                                {
                                    if (type == DialogEventType.CenterBtn)
                                    {
                                        PublicDialogSys.GetInstance().HideTextDialog();
                                    }
                                }, TextDialogType.OneBtn, 200, false, false, false, false, "确定");
                            }   
                        }
                        m_pvpOpenNotice = true;
                    }
                   
                    return true;
                }
                
            }
            // Resetting here lets the welcome text show again the next time the activity becomes
            // open.
            m_pvpOpenNotice = false;
            return false;
        }

        /// <summary>
        /// 传入的系统限制类型是不是PVP
        /// </summary>
        /// <param name="limitType"></param>
        /// <returns></returns>
        public static bool IsPvpLimitType(GameClient.ELimitSystemType limitType)
        {
            // True when the limit type is any of the mapped PvP types; this is a linear search
            // over the dictionary values.
            bool isPVP = m_typeP2LDict.ContainsValue(limitType);
            return isPVP;
        }
        #endregion

        #region 逻辑

        /// <summary>
        /// Maps each server message name to a lambda that unpacks m_paraList by position. The
        /// positions and boxed types must match the sender exactly, because unboxing an object to a
        /// different value type throws InvalidCastException.
        /// </summary>
        protected override void RegisterHandler()
        {
            base.RegisterHandler();
            m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
            {
                { "handleStartPvp", serverData =>
                    {
                        HandleStartPvp((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]);
                    }
                },
                { "handleFailedMatch", serverData =>
                    {
                        HandleFailedMatch();
                    }
                },
                { "handleShowPvpBoardList", serverData =>
                    {
                        HandleShowPvpBoardList((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (List<GameClient.SArena>)serverData.m_paraList[2]);
                    }
                },
                { "handlePvpExReward", serverData =>
                    {
                        HandlePvpExReward((byte)serverData.m_paraList[0], (List<GameClient.PlayerReward>)serverData.m_paraList[1]);
                    }
                },
                { "HandlePvpCoinChangeCmd", serverData => 
                    {
                        HandlePvpCoinChangeCmd((int)serverData.m_paraList[0]);
                    }
                },
                { "handleEnterPvpPick", serverData => 
                    {
                        HandleEnterPvpPick((byte)serverData.m_paraList[0]);
                    }
                },
                { "handleInitArenaSuccess", serverData => 
                    {
                        HandleInitArenaSuccess();
                    }
                },
                { "handleReportPvpCampScore", serverData => 
                    {
                        HandleReportPvpCampScore((Dictionary<int, int>)serverData.m_paraList[0]);
                    }
                },
                { "handleReportPvpRollRecord", serverData => 
                    {
                        HandleReportPvpRollRecord();
                    }
                },
                { "HandleRandomName", serverData => 
                    {
                        HandleRandomName((string)serverData.m_paraList[0]);
                    }
                },
                { "handleRivalLeave", serverData => 
                    {
                        HandleRivalLeave((byte)serverData.m_paraList[0]);
                    }
                },
                { "handleClearPvpDead", serverData => 
                    {
                        handleClearPvpDead();
                    }
                }
            };
            // Subscribes to CommonAlertWinEvent so HandleMessageImpl can receive the confirmation
            // from the clear-penalty window opened in OnClickMatch.
            EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[1] { EventMainType.CommonAlertWinEvent });   
        }

        /// <summary>
        /// Entry sequence: refresh the open info and config, refresh the cached arena data, decide
        /// whether to play the opening, then either time out at once or start loading the PvP
        /// level.
        /// </summary>
        public override void EnterSys(double time, ChangeSysPara changeSysPara)
        {
            base.EnterSys(time, changeSysPara);

            if (changeSysPara != null && changeSysPara is PVPSysPara)
            {
                // The first name round fires 3 to 5 seconds after entry, because Random.Range with
                // integers excludes the upper bound.
                m_randomInterval = m_enterTime + UnityEngine.Random.Range(3, 6);
                
                m_type = (EPVPSysType)changeSysPara.m_childSysType;
                
                // Re-read on every entry, so a change of activity between visits is picked up.
                InitPvpOpenInfo();
                m_pvpMatchingTextMap = TGLocalDataManager.getInstance().GetDataMap<PVPMatchingTextMap>();
                PVPUiInfoMap pvpUiInfoMap = TGLocalDataManager.getInstance().GetDataMap<PVPUiInfoMap>();
                m_pvpUiInfoData = pvpUiInfoMap != null ? pvpUiInfoMap.GetPVPUiInfoData((byte)m_type) : new PVPUiInfoData();
            
                // Global variables are cast to int here, so they must hold whole-second values.
                m_matchWaitTime1 = (int)GameClient.game_client_.getGlobalVar("GV_MatchWaitTime1");
                m_matchWaitTime2 = (int)GameClient.game_client_.getGlobalVar("GV_MatchWaitTime2");

                // Must run before the fight-count check, because GetFightCount reads m_pvpInfo.
                RefreshPvpInfoFromServer();
                
                if (m_pvpInfo != null)
                {
                    // Example: with exWinCount 10, a fight count of exactly 10 forces the opening
                    // once and turns on m_exOp. A count of 12 turns on m_exOp without forcing the
                    // opening.
                    if (m_type == EPVPSysType.HuLao)// 单独统计虎牢关战斗场次
                    {
                        int fightCount = GetFightCount();
                        if (!m_hasShowExOp && fightCount == m_pvpOpenInfo.exWinCount)
                        {
                            m_needShowOp = true;
                            m_hasShowExOp = true;
                        } 
                        if (fightCount >= m_pvpOpenInfo.exWinCount)
                        {
                            m_exOp = true;
                        }
                    }
                    else
                    {
                        m_exOp = false;
                    }
                }

                // When the close time has already passed, TimeOut returns to the lobby and no
                // level is loaded.
                TimeSpan ts = m_pvpOpenInfo.closeTime - GameClient.server_time;
                m_timeLeft = (int)ts.TotalSeconds;
                if (m_timeLeft <= 0)
                {
                    SetPVPStage(EPVPStage.TimeOut);
                }
                else
                {
                    // Cleared first so the stage log shows None->Loading instead of a stale stage
                    // from a previous entry.
                    m_pvpStage = EPVPStage.None;
                    SetPVPStage(EPVPStage.Loading);
                    
                    // Paging restarts at the first page on every entry.
                    m_rankListGroupIndex = MINRANKLISTGROUPINDEX;
                    m_isEnough4rankList = false;
                    // Uses JJC_TYPE_OPEN for every PvP type; BackToLobby makes the matching
                    // LeaveCheckSys call.
                    EldaRaCore.EnterCheckSys(GameClient.ELimitSystemType.JJC_TYPE_OPEN);
                }
            }
            else
            {
                EldaRaCore.LogError("Debug  :ChangeSysPara is null, or is not PVPSysPara");
            }
            
        }

        /// <summary>
        /// Each frame: run at most MAXRANDOMCOUNT marquee name rounds on a random schedule, and
        /// pump the ranking dialog.
        /// </summary>
        public override void UpdateSys(double time)
        {
            base.UpdateSys(time);

            if (m_randomCount < MAXRANDOMCOUNT)
            {
                if (m_randomInterval > 0 && time > m_randomInterval)
                {
                    if (m_pvpSysUi != null)
                    {
                        //随机产生匹配名字单词作为跑马灯
                        EldaRaCore.HandleGMCmd("randomName " + UnityEngine.Random.Range(1, 3));
                        EldaRaCore.HandleGMCmd("randomName " + UnityEngine.Random.Range(1, 3));
                    }
                
                    // The next round comes 3 to 9 seconds after m_stateTime. The round counts
                    // toward the cap even when no UI exists.
                    m_randomInterval = m_stateTime + UnityEngine.Random.Range(3, 10);
                    m_randomCount++;
                }       
            } 
            if (m_rankingDialogUi != null)
            {
                // The ranking dialog needs this per-frame Update while it exists.
                m_rankingDialogUi.Update();
            }
        }
     
        /// <summary>
        /// Resets the marquee and opening flags, stops every timer, saves the marquee, and destroys
        /// each UI before the base exit runs.
        /// </summary>
        public override void ExitSys()
        {
            m_randomCount = 0;
            m_randomInterval = -1;
            m_needShowOp = false;
            m_exOp = false;
            ClearAllTimeId();

            if (m_rewardRollDialogUI != null)
            {
                m_rewardRollDialogUI.Destroy();
                m_rewardRollDialogUI = null;
            }
            if (m_PVPRollRecordPanel != null)
            {
                // Must run before Destroy so the marquee lines can be replayed on the next entry.
                m_lastRollRecords = m_PVPRollRecordPanel.GetCurInfos();//记录这次的跑马灯信息，下次进来时继续使用
                m_PVPRollRecordPanel.Destroy();
                m_PVPRollRecordPanel = null;
            }

            if (m_pvpSysUi != null)
            {
                m_pvpSysUi.Destroy();
                m_pvpSysUi = null;
            }

            if (m_rankingDialogUi != null)
            {
                m_rankingDialogUi.Destroy();
                m_rankingDialogUi = null;
            }
            // Cleared so the next ranking dialog rebuilds the first-place model instead of
            // skipping it as unchanged.
            m_rankNo1 = null;
            
            RewardBoxDialogUIMgr.GetInstance().HideUI();

            base.ExitSys();
        }

        #region 辅助逻辑
    
        /// <summary>
        /// 清除所有定时器
        /// </summary>
        void ClearAllTimeId()
        {
            TimerHelper.KillTimer(m_matchedHoldTimeId);
            TimerHelper.KillTimer(m_matchTextTimeId);
            TimerHelper.KillTimer(m_ticktackTimeId);
            TimerHelper.KillTimer(m_matchTimeTimeId);
            // Ids go back to -1 so SetPVPStage(Idle) will start a new ticking timer on the next
            // entry.
            m_matchedHoldTimeId = -1;
            m_matchTextTimeId = -1;
            m_ticktackTimeId = -1;
            m_matchTimeTimeId = -1;
        }

        /// <summary>
        /// 设置pvp流程状态
        /// </summary>
        /// <param name="stage"></param>
        void SetPVPStage(EPVPStage stage)
        {
            Debug.Log("------" + m_pvpStage + "->" + stage + "------");
            m_pvpStage = stage;
            // The stage is stored before the switch, so callbacks started here already see the new
            // stage.
            switch (m_pvpStage)
            {
                // Shows the loading screen and loads the level; PVPSceneLoaded continues the flow
                // when loading completes.
                case EPVPStage.Loading:
                    LoadingUIMgr.GetInstance().ShowLoading(true);
                    PVPSceneMgr.GetInstance().LoadPVPLevel(m_type, PVPSceneLoaded, m_exOp);
                    break;
                // Hides the loading screen and offers the skip panel. OPEnd runs either as the
                // opening's completion callback or from OnClickSkipOp.
                case EPVPStage.OP:
                    LoadingUIMgr.GetInstance().ShowLoading(false);
                    if (m_pvpSysUi != null)
                    {
                        m_pvpSysUi.EnableSkipOpPanel(true);
                    }
                    PVPSceneMgr.GetInstance().LoadPVPOp(OPEnd, m_exOp);
                    break;
                // The one-second Ticktack timer is created only once and keeps running through
                // later Idle entries. The matching-text and match-time timers are stopped, and the
                // match button is enabled only when no penalty remains.
                case EPVPStage.Idle:
                    if (m_ticktackTimeId == -1)
                    {
                        m_ticktackTimeId = TimerHelper.SetRepeatTimer(Ticktack, 1.0f);
                    }
                    TimerHelper.KillTimer(m_matchTextTimeId);
                    m_matchTextTimeId = -1;
                    if (m_pvpSysUi != null)
                    {
                        m_pvpSysUi.EnableSkipOpPanel(false);
                        m_pvpSysUi.EnableMainPanel(true);
                        
                        m_pvpSysUi.SetMatchBtnStage(EPVPStage.Idle);
                        m_pvpSysUi.RefreshMatchText(string.Empty);
                        m_pvpSysUi.EnableMatchTime(false);
                        TimerHelper.KillTimer(m_matchTimeTimeId);
                        m_matchTimeTimeId = -1;
                        m_pvpSysUi.EnableMatchBtn(m_blackTime<=0);
                        PVPSceneMgr.GetInstance().ChangePlayersState(EPlayerState.Idle, m_exOp);
                        m_pvpSysUi.SetBuffNum(m_buffNum);
                    }
                    break;
                // Resets the match counter and starts the one-second time display and the
                // 1.5-second matching-text rotation. All of this runs only when the UI exists.
                case EPVPStage.Matching:
                    if (m_pvpSysUi != null)
                    {
                        m_pvpSysUi.EnableMatchTime(true);
                        m_matchTime = 0;
                        m_matchTimeTimeId = TimerHelper.SetRepeatTimer(RefreshMatchTime, 1.0f);
                        
                        m_pvpSysUi.SetMatchBtnStage(EPVPStage.Matching);
                       
                        m_matchTextTimeId = TimerHelper.SetRepeatTimer(RefreshMatchText, m_matchTextInterval);
                        PVPSceneMgr.GetInstance().ChangePlayersState(EPlayerState.Matching, m_exOp);
                    }
                    break;
                // Stops the hold, text and time timers and shows matching text 0, the slot that
                // RefreshMatchText never picks.
                case EPVPStage.Matched:
                    if (m_pvpSysUi != null)
                    {
                        m_pvpSysUi.EnableMatchTime(false);
                        TimerHelper.KillTimer(m_matchedHoldTimeId);
                        m_matchedHoldTimeId = -1;
                        TimerHelper.KillTimer(m_matchTextTimeId);
                        m_matchTextTimeId = -1;
                        TimerHelper.KillTimer(m_matchTimeTimeId);
                        m_matchTimeTimeId = -1;
                        m_pvpSysUi.SetMatchBtnStage(EPVPStage.Matched);
                        m_pvpSysUi.RefreshMatchText(m_pvpMatchingTextMap.GetMatchingText((byte)m_type, 0));
                    }
                    break;
                // Stops every timer, so Ticktack cannot request TimeOut again, then returns to the
                // lobby.
                case EPVPStage.TimeOut:
                    if (m_pvpSysUi != null)
                    {
                        m_pvpSysUi.EnableMatchTime(false);
                    }
                    ClearAllTimeId();

                    PublicDialogSys.GetInstance().ShowFlashDialog("活动已结束");
                    BackToLobby();
                    break;
            }
        }

        void ShowLastRollRecord()
        {
            if (m_lastRollRecords != null && m_PVPRollRecordPanel != null)
            {
                // Replays the lines saved in ExitSys, passing true as the panel's second argument.
                m_PVPRollRecordPanel.AddData(m_lastRollRecords, true);
            }
            
        }

        void ShowRollRecord()
        {
            if (m_PVPRollRecordPanel != null)
            {
               m_PVPRollRecordPanel.AddData(GetNowMatchPvpRollRecordInfos());
            }
        }

        /// <summary>
        /// Converts each roll record of the current match to text and drops those that
        /// GetRollRecordInfo filtered out as empty.
        /// </summary>
        List<string> GetNowMatchPvpRollRecordInfos()
        {
            List<string> infos = new List<string>();
            List<GameClient.SPvpRollRecord> roolRecords;
            EldaRaCore.GetIntance().getNowMatchPvpRollRecord(out roolRecords);
            foreach (var rollRecord in roolRecords)
            {
                string realStr = GetRollRecordInfo(rollRecord);
                if (!string.IsNullOrEmpty(realStr))
                {
                    infos.Add(realStr);
                }
            }
            return infos;
        }

        /// <summary>
        /// 计时器的更新逻辑
        /// </summary>
        void Ticktack()
        {
            // Example: with 125 seconds left the label shows "02:05" and the counter becomes 124.
            // At 0 the stage switches to TimeOut once.
            if (m_timeLeft > 0)
            {
                if (m_pvpSysUi != null)
                {
                    m_pvpSysUi.RefreshTime(GetTimeStr(m_timeLeft));
                }
                m_timeLeft--;
            }
            else
            {
                if (m_pvpStage != EPVPStage.TimeOut)
                {
                    SetPVPStage(EPVPStage.TimeOut);
                }
            }
            
            // The penalty counter is shown in the match-time label and decremented only while the
            // UI exists. Once it reaches 0, an Idle stage re-enables the match button.
            if (m_blackTime > 0)
            {
                if (m_pvpSysUi != null)
                {
                    m_pvpSysUi.RefreshMatchTime("[ff3a68]逃跑惩罚：" + GetTimeStr(m_blackTime));      
                    m_blackTime--;
                }
            }
            else
            {
                if (m_pvpSysUi != null && m_pvpStage == EPVPStage.Idle)
                {
                    m_pvpSysUi.EnableMatchBtn(true);
                }
            }
        }

        /// <summary>
        /// 刷新滚动匹配文本
        /// </summary>
        void RefreshMatchText()
        {
            if (m_pvpMatchingTextMap != null)
            {
                if (m_pvpSysUi != null)
                {
                    // Index 0 is the matched message. For FeastTheArmy, index 1 is also reserved,
                    // for the text shown in HandlePvpExReward.
                    int startIndex = m_type == EPVPSysType.FeastTheArmy ? 2 : 1;
                    // The integer Random.Range excludes its upper bound, so the index runs from
                    // startIndex to count-1. Example: with 6 texts the index runs from 1 to 5, or
                    // from 2 to 5 for FeastTheArmy.
                    int index = UnityEngine.Random.Range(startIndex, m_pvpMatchingTextMap.GetMatchingTextCount((byte)m_type));
                    string text = m_pvpMatchingTextMap.GetMatchingText((byte)m_type, index);
                    m_pvpSysUi.RefreshMatchText(text);
                }
            }
        }

        void RefreshMatchTime()
        {
            string temp = string.Empty;
            // Draws 0 to 3 dots in a cycle. Example: at m_matchTime 6 the text gets two dots and
            // "6s".
            for (int i = 0; i < m_matchTime % 4; i++)
            {
                temp += ".";
            }
            string text = string.Format("匹配中{0}([32ffd1]{1}s[-])", temp, m_matchTime);
            m_pvpSysUi.RefreshMatchTime(text);
            m_matchTime++;
        }

        void PVPSceneLoaded(string levelName)
        {
            // The scene is entered before OpStart, so the UI built there belongs to the new scene.
            EldaRaCore.EnterScene(m_sendSceneName);
            if (m_pvpInfo != null)
            {
                UnityEngine.Debug.Log("阵营：" + m_pvpInfo.camp_flag_);
                // A camp flag of 0 means no camp info. OpStart is then skipped here, and the stage
                // stays Loading until another call such as HandleInitArenaSuccess runs OpStart.
                if (m_pvpInfo.camp_flag_ != 0)
                {
                    OpStart();
                }
                else
                {
                    EldaRaCore.LogWarning("获取不到阵营信息");
                }

                // Only HuLao asks for the camp score; HandleReportPvpCampScore receives the
                // result.
                if ((byte)m_type == 0)
                {
                    Debug.Log("send requestCampScore");
                    EldaRaCore.HandleGMCmd("requestCampScore");//会发给服务器，获取阵营比分
                }
            }
            else
            {
                EldaRaCore.LogError("m_pvpInfo is null ");
            }
        }

        /// <summary>
        /// Builds the UI once, with both panels hidden until a stage shows them. It then plays the
        /// opening or jumps to OPEnd, and finally replays saved and current marquee lines.
        /// </summary>
        private void OpStart()
        {
            if (m_pvpSysUi == null)
            {
                PVPSysUIData data = GetPVPSysUiDataByType(m_type);
                m_pvpSysUi = new PVPSysUI(this, data.m_pvpSysType, data.m_myCamp);
                m_pvpSysUi.SetData(data);
                RefreshFWS();
                m_pvpSysUi.EnableMainPanel(false);
                m_pvpSysUi.EnableSkipOpPanel(false);
                // Set here from the UI data, before marquee lines are filtered by camp.
                m_myCamp = data.m_myCamp;
                m_PVPRollRecordPanel = new PVPRollRecordPanel(m_pvpSysUi.m_mainPanelGo);
            }
            if (m_needShowOp)
            {
                ChatDialogMgr.GetInstance().Show(false);
                SetPVPStage(EPVPStage.OP);
            }
            else
            {
                OPEnd();
            }
            ShowLastRollRecord();

            // The flag is consumed here, so current roll records are fetched only on the first
            // OpStart after Forward.
            if (m_needGetNowRollRecord)
            {
                ShowRollRecord();
                m_needGetNowRollRecord = false;
            }
           
        }

        int GetFightCount()
        {
            // Total fights are wins plus fails plus draws; 0 when there is no arena data.
            return m_pvpInfo != null ? m_pvpInfo.win_count_ + m_pvpInfo.fail_count_ + m_pvpInfo.draw_count_ : 0;
        }

        void RefreshFWS()
        {
            if (m_pvpInfo != null)
            {
                if (m_pvpSysUi != null)
                {
                    string f = null, w = null, s = null;
                    // FeastTheArmy packs two numbers into arena_score_. Example: 1234 shows "12"
                    // and "34", and the third field is a random 20 to 39 percent.
                    if (m_type == EPVPSysType.FeastTheArmy)
                    {
                        f = (m_pvpInfo.arena_score_ / 100).ToString();
                        w = (m_pvpInfo.arena_score_ % 100).ToString();
                        int percent = UnityEngine.Random.Range(20, 40);
                        s = percent + "%";
                    }
                    else
                    {
                        f = GetFightCount().ToString();
                        w = m_pvpInfo.win_count_.ToString();
                        // Non-positive serial win counts display as "0".
                        s = m_pvpInfo.serial_win_count_ > 0 ? m_pvpInfo.serial_win_count_.ToString() : "0";
                    }
                    m_pvpSysUi.RefreshFWS(f, w, s);
                }
            }
        }

        /// <summary>
        /// Builds the UI setup data. As a side effect it also recomputes m_blackTime from the
        /// penalty time stored in the arena data.
        /// </summary>
        PVPSysUIData GetPVPSysUiDataByType(EPVPSysType type)
        {
            PVPSysUIData data = new PVPSysUIData();
            if (m_pvpInfo != null)
            {
                data.m_pvpSysType = type;
                data.m_myCamp = (GameClient.EHuLaoCamp)m_pvpInfo.camp_flag_;
                // giftNames is indexed by the EGiftIndex byte, so the config array must hold an
                // entry for each gift.
                data.m_firstBloodLabel = m_pvpUiInfoData.giftNames[(byte)EGiftIndex.FirstBlood];
                data.m_holyShitLabel = m_pvpUiInfoData.giftNames[(byte)EGiftIndex.HolyShit];
                data.m_firstBloodState = GetGiftState(EGiftIndex.FirstBlood);
                data.m_holyShitState = GetGiftState(EGiftIndex.HolyShit);
                data.m_matchText = string.Empty;
                data.m_timeLeft = GetTimeStr(m_timeLeft);
                if (EldaRaCore.GetIntance().player_ != null)
                {
                    data.m_pvpCoin = EldaRaCore.GetIntance().player_.pvp_coin_.ToString();
                }
                else
                {
                    EldaRaCore.LogError("EldaRaCore.GetIntance().player_ is null");
                }
               
                // Example: a penalty time 30 seconds ahead gives 30. A past time gives a negative
                // value, which does not block matching.
                TimeSpan ts = GameClient.getDateTime(m_pvpInfo.black_time_) - GameClient.server_time;
                m_blackTime = (int)ts.TotalSeconds;
            }
            else
            {
                EldaRaCore.LogError("m_pvpInfo is null");
            }
            return data;
        }

        /// <summary>
        /// 获取礼包领取状态
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        EGiftState GetGiftState(EGiftIndex index)
        {
            // FirstBlood becomes Empty when claimed and Activate after at least one win. HolyShit
            // becomes Empty when finished, and Activate once the count reaches exWinCount or the
            // player's VIP level grants function 26. Both are otherwise Normal.
            EGiftState state = EGiftState.Normal;
            if (m_pvpInfo != null)
            {
                switch (index)
                {
                    case EGiftIndex.FirstBlood:
                        if (m_pvpInfo.get_fb_flag_ == 1)
                        {
                            state = EGiftState.Empty;
                        }
                        else if (m_pvpInfo.win_count_ >= 1)
                        {
                            state = EGiftState.Activate;
                        }
                        else
                        {
                            state = EGiftState.Normal;
                        }
                        break;
                    case EGiftIndex.HolyShit:
                        bool hasAutoAward =  GameClient.game_client_.player_ != null && GameClient.game_client_.getVipFuncNum(GameClient.game_client_.player_.player_vip_level_, 26) > 0 ;
                        // Example: with exWinCount 10, a FeastTheArmy score of 1005 gives a count
                        // of 10 and activates the gift. Other types count total fights instead.
                        int count = m_type == EPVPSysType.FeastTheArmy ? m_pvpInfo.arena_score_/100 : GetFightCount();
                        if (m_pvpInfo.finish_flag_ == 1)
                        {
                            state = EGiftState.Empty;
                        }
                        else if (count >= m_pvpOpenInfo.exWinCount || hasAutoAward)
                        {
                            state = EGiftState.Activate;
                        }
                        else
                        {
                            state = EGiftState.Normal;
                        }
                        break;
                }
            }
            else
            {
                EldaRaCore.LogError("m_pvpInfo is null");
            }
            return state;
        }
        /// <summary>
        /// 获取time对应的显示格式
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        string GetTimeStr(int time)
        {
            // Minutes are not capped at 59. Example: 3725 seconds shows "62:05".
            return (time / 60).ToString("D2") + ":" + (time % 60).ToString("D2");
        }

        /// <summary>
        /// 返回大厅
        /// </summary>
        void BackToLobby()
        {
            // Undoes the EnterCheckSys from EnterSys, then leaves the scene and loads the lobby
            // behind the loading screen.
            EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.JJC_TYPE_OPEN);
            LoadingUIMgr.GetInstance().ShowLoading(true);
            EldaRaCore.LeaveScene();
            PVPSceneMgr.GetInstance().LoadLobbyLevel(LobbySceneLoaded);
        }

        void LobbySceneLoaded(int levelIdx)
        {
            LoadingUIMgr.GetInstance().ShowLoading(false);
            // Runs after the lobby level is loaded and returns to the previous system.
            PubMethod.NormalBackToLastSysCall();
        }

        /// <summary>
        /// Builds the player's own row. The column order must match the titles in
        /// HandleShowPvpBoardList: camp for HuLao only, name, column 3, column 4.
        /// </summary>
        RankingDialogItemData GetMyRankInfo(int rank)
        {
            RankingDialogItemData itemData = new RankingDialogItemData();
            itemData.isMyself = true;
            if (m_pvpInfo != null)
            {
                itemData.rank = rank;
                bool isHuLao = m_type == EPVPSysType.HuLao;
                if (isHuLao)
                {
                    // Camp flag 2 gets one label and every other value gets the other.
                    string camp = m_pvpInfo.camp_flag_ == 2 ? "吕布军" : "群雄军";
                    itemData.otherInfoList.Add(camp);
                }
           
                itemData.otherInfoList.Add(EldaRaCore.GetIntance().player_.playerName_);
                itemData.otherInfoList.Add(GetRankCol3Str(m_pvpInfo.win_count_, m_pvpInfo.arena_score_, m_pvpInfo.fail_count_));
                itemData.otherInfoList.Add(GetRankCol4Str(m_pvpInfo.clear_time_, m_pvpInfo.arena_score_, m_pvpInfo.max_serial_win_count_, m_pvpInfo.fail_count_));
            }
            else
            {
                EldaRaCore.LogError("m_pvpInfo is null");
            }
            return itemData;
        }

        List<RankingDialogItemData> GetRankListInfo(List<GameClient.SArena> show_list)
        {
            List<RankingDialogItemData> rankListInfo = new List<RankingDialogItemData>();
            foreach (GameClient.SArena arena in show_list)
            {
                rankListInfo.Add(GetRankInfo(arena));
            }
            return rankListInfo;
        }

        RankingDialogItemData GetRankInfo(GameClient.SArena arena)
        {
            RankingDialogItemData itemData = new RankingDialogItemData();
            // A row is marked as the player's own when its player id matches the local player; it
            // is false when there is no player.
            itemData.isMyself = EldaRaCore.GetIntance().player_ != null ? arena.player_id_ == EldaRaCore.GetIntance().player_.playerID_ : false;
            itemData.rank = arena.sort_index_;
            bool isHuLao = m_type == EPVPSysType.HuLao;
            if (isHuLao)
            {
                string camp = arena.camp_flag_ == 2 ? "吕布军" : "群雄军";
                itemData.otherInfoList.Add(camp);
            }
            itemData.otherInfoList.Add(arena.playerName_);
            itemData.otherInfoList.Add(GetRankCol3Str(arena.win_count_, arena.arena_score_, arena.fail_count_));
            itemData.otherInfoList.Add(GetRankCol4Str(arena.clear_time_, arena.arena_score_, arena.max_serial_win_count_, arena.fail_count_));

            return itemData;
        }

        string GetRankCol3Str(int winCount, int score, int failCount)
        {
            string winStr = string.Empty;
            switch (m_type)
            {
                case EPVPSysType.HuLao:
                case EPVPSysType.TopGenerals:
                    winStr = winCount.ToString();
                    break;
                case EPVPSysType.FeastTheArmy:
                    // For FeastTheArmy the third column is the hundreds part of the score.
                    // Example: 1234 shows "12".
                    winStr = (score / 100).ToString();
                    break;
                default:
                    EldaRaCore.LogError("unknown pvpsysType, type is " + m_type);
                    break;
            }
            return winStr;
        }

        string GetRankCol4Str(long clear_time_, int score, byte maxSerialWinCount_, int failCount)
        {
            string pointStr = string.Empty;
            switch (m_type)
            {
                case EPVPSysType.FeastTheArmy:
                    // For FeastTheArmy the fourth column is the score's last two digits. Example:
                    // 1234 shows "34".
                    pointStr = (score % 100).ToString();
                    break;
                case EPVPSysType.HuLao:
                case EPVPSysType.TopGenerals:
                    pointStr = failCount.ToString();
                    break;
                default:
                    EldaRaCore.LogError("unknown pvpsysType, type is " + m_type);
                    break;
            }
            return pointStr;
        }

        /// <summary>
        /// Ends the opening. When it was played, chat is restored, the camera fades and the opening
        /// is destroyed. When it was skipped, the loading screen still shown from Loading is
        /// hidden. Both paths then load the idle scene and enter Idle.
        /// </summary>
        void OPEnd()
        {
            if (m_needShowOp)
            {
                ChatDialogMgr.GetInstance().Show(true);
                m_pvpSysUi.PlayCameraFade(1f, 0f, 1.0f, null);
                PVPSceneMgr.GetInstance().DestroyOp();
            }
            else
            {
                LoadingUIMgr.GetInstance().ShowLoading(false);
            }
            PVPSceneMgr.GetInstance().LoadPVPIdle(m_exOp);
            SetPVPStage(EPVPStage.Idle);
        }

        /// <summary>
        /// Normal opens a reward preview, Empty shows a notice, and Activate sends a claim command
        /// with the gift's reward index. HandlePvpExReward handles the claim's reply.
        /// </summary>
        void ClickGift(EGiftIndex index)
        {
            EGiftState state = GetGiftState(index);
            switch (state)
            {
                case EGiftState.Normal:
                    List<GameClient.PlayerReward> rewardList;
                    // The reward list is filled by the out parameter before the preview panel is
                    // built from it.
                    EldaRaCore.GetIntance().showHuLaoExReward((byte)m_pvpOpenInfo.rewardIndex[(byte)index], out rewardList);
                    RewardPanelData rewardData = new RewardPanelData();
                    rewardData.title = m_pvpUiInfoData.giftNames[(byte)index];
                    rewardData.describe = m_pvpUiInfoData.giftDescs[(byte)index];
                    rewardData.rewardDatas = PubMethod.GetItemNormalDataList(rewardList, false, "Plan1");
                    m_pvpSysUi.ShowRewardPanel(rewardData);
                    break;
                case EGiftState.Empty:
                    PublicDialogSys.GetInstance().ShowFlashDialog("已经拿走了喂");
                    break;
                case EGiftState.Activate:
                    EldaRaCore.HandleGMCmd("getPvpExReward "+m_pvpOpenInfo.rewardIndex[(byte)index]);
                    break;
            }
        }

        bool ClickWhenMatching()
        {
            // Blocks features such as the shop while a match is in progress or has been found.
            if (m_pvpStage == EPVPStage.Matching || m_pvpStage == EPVPStage.Matched)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("匹配战斗时无法开启");
                return true;
            }
            return false;
        }

        void Forward()
        {
            // Set before the null check, so marquee records are fetched on return even if the
            // handoff is not sent.
            m_needGetNowRollRecord = true;
            if (m_forwardPara != null)
            {
                // An empty level is loaded before the system-change event carries the saved
                // hero-choose parameters.
                PVPSceneMgr.GetInstance().LoadEmptyLevel(null);

                GameEvent evt = new GameEvent { EvtType = EventMainType.ChangeSys, Para = m_forwardPara };
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            else
            {
                EldaRaCore.LogError("m_forwardPara is null");
            }
        }

        void SendEndPvpAnimation()
        {
            // Sent when the VS dialog closes.
            EldaRaCore.HandleGMCmd("endPvpAnimation");
        }

        /// <summary>
        /// 发送匹配命令
        /// </summary>
        /// <param name="index">发送第几个匹配命令</param>
        void SendMatchCmd(int index)
        {
            string str = "startPvpMatch " + index;
            Debug.Log(str);
            EldaRaCore.HandleGMCmd(str);
        }

        void SendGetRankListCmd()
        {
            
            // Rejects indices outside 0 to 8 before building the offset command.
            if (m_rankListGroupIndex > MAXRANKLISTGROUPINDEX || m_rankListGroupIndex < MINRANKLISTGROUPINDEX)
            {
                EldaRaCore.LogError("when getPvpboard error, para is " + m_rankListGroupIndex);
            }
            else
            {
                EldaRaCore.HandleGMCmd(string.Format("getPvpboard {0}", m_rankListGroupIndex * RANKLISTREFRESHCOUNT));
            }
        }

        string GetRecordInfo(GameClient.SPvpRecord record)
        {
            //0 普攻赢 1普攻输 2击杀喂肉数 3 连胜数 4终结连胜数
            string str = string.Empty;
            // Serial-win and shutdown records (types 3 and 4) are dropped when their count is
            // below 2, so a streak of 1 is never listed.
            if (record.record_type_ == 3 || record.record_type_ == 4)
            {
                if (record.record_parama_ < 2)
                {
                    return str;
                }
            }
            string recordText = GetRecordText(record.record_type_ , false);
            if (record.record_type_ == 3)
            {
                // The format slots differ by type. Type 3 leaves {0} empty and puts the count in
                // {1}. Type 4 adds the record string in {1} and the count in {2}. Others use only
                // {0}.
                str = string.Format(recordText, string.Empty, record.record_parama_);
            }
            else if (record.record_type_ == 4)
            {
                str = string.Format(recordText, string.Empty, record.record_str_, record.record_parama_);
            }
            else
            {
                str = string.Format(recordText, record.record_str_);
            }
           

            return str;
        }

        string GetRollRecordInfo(GameClient.SPvpRollRecord record)
        {
            
            //0 普攻赢 1普攻输 2击杀喂肉数 3 连胜数 4终结连胜数
            string str = string.Empty;
            // Applies the same below-2 streak filter as GetRecordInfo before the type and camp
            // filters.
            if (record.record_type_ == 3 || record.record_type_ == 4)
            {
                if (record.record_parama_ < 2)
                {
                    return str;
                }
            }
            if (m_type != EPVPSysType.HuLao && record.record_type_ == 1) //犒赏三军和天下无双不用显示普攻输了
            {
                return str;
            }
            // In HuLao, win and lose lines (types 0 and 1) are kept only for the player's own
            // camp.
            if (m_type == EPVPSysType.HuLao)//虎牢关显示本阵营的跑马灯
            {
                if (record.record_type_ == 1 || record.record_type_ == 0)
                {
                    if (record.camp_flag_ != (byte)m_myCamp)
                    {
                        return str;
                    }
                }
            }
            

            string recordText = GetRecordText(record.record_type_ , true);
            if (record.record_type_ == 3)
            {
                // Roll-record text uses the source name in {0}. Type 4 also puts the target in {1}
                // and the count in {2}, and other types use source and target.
                str = string.Format(recordText, record.src_name_, record.record_parama_);
            }
            else if (record.record_type_ == 4)
            {
                str = string.Format(recordText, record.src_name_, record.target_name_, record.record_parama_);
            }
            else
            {
                str = string.Format(recordText, record.src_name_, record.target_name_);
            }
           

            return str;
        }

        string GetRecordText(byte record_type_ , bool isFight)
        {
            string text = string.Empty;
            ERecordType eRecordType = GetERecordType(record_type_ , isFight);
            PvpRecordTextMap map = TGLocalDataManager.getInstance().GetDataMap<PvpRecordTextMap>();
            if (map != null)
            {
                // Builds the cache entry on first use, so the map is queried at most once for each
                // record type and PvP type.
                if (!m_recordTextCache.ContainsKey(eRecordType.ToString() + m_type))
                {
                    m_recordTextCache[eRecordType.ToString() + m_type] = map.GetDataListByType(eRecordType, m_type);
                }
                List<PvpRecordTextData> list = m_recordTextCache[eRecordType.ToString() + m_type];
                if (list.Count > 0)
                {
                    // Picks one template at random, so repeated events can read differently. When
                    // no template exists the text stays empty and the entry is dropped by its
                    // caller.
                    text = list[UnityEngine.Random.Range(0, list.Count)].text;
                }
            }
            else
            {
                EldaRaCore.LogError("TGLocalDataManager.getInstance().GetDataMap<PvpRecordTextMap>() is null");   
            }
            return text;
        }

        ERecordType GetERecordType(byte record_type_ , bool isFight)
        {
            ERecordType type = ERecordType.None;
            // Types 0 and 1 depend on isFight. Types 2 to 4 map one to one, 5/7/9 map to
            // FirstBlood and 6/8/10 to HolyShit, and anything else gives None.
            switch (record_type_)
            {
                case (byte)0:
                    type = isFight ? ERecordType.FightWin : ERecordType.Win;
                    break;
                case (byte)1:
                    type = isFight ? ERecordType.FightLose : ERecordType.Lose;
                    break;
                case (byte)2:
                    type = ERecordType.Meat;
                    break;
                case (byte)3:
                    type = ERecordType.SerialWin;
                    break;
                case (byte)4:
                    type = ERecordType.ShutDownSerial;
                    break;
                case (byte)5:
                case (byte)7:
                case (byte)9:
                    type = ERecordType.FirstBlood;
                    break;
                case (byte)6:
                case (byte)8:
                case (byte)10:
                    type = ERecordType.HolyShit;
                    break;
            }
            return type;
        }

        #endregion
        #region 辅助逻辑 “界面相关”

        void ShowVSDialog()
        {
            // When the VS dialog closes, the end-animation command is sent.
            PubMethod.ShowVSDialog(m_enemyVSInfo, delegate
            {
                SendEndPvpAnimation();
            });
            
        }

        void RefreshPvpInfoFromServer()
        {
            // When no arena data is returned, m_blackTime keeps its last value, while the buff
            // value is still refreshed.
            m_pvpInfo = GameClient.game_client_.getHuLaoPvpInfo();
            if (m_pvpInfo != null)
            {
                TimeSpan ts = GameClient.getDateTime(m_pvpInfo.black_time_) - GameClient.server_time;
                m_blackTime = (int)ts.TotalSeconds;
            }
            m_buffNum = EldaRaCore.GetIntance().getEnhanceParama(108);//战场鼓舞
        }

        #endregion

        #region 收服务器消息 “一定要记录维护的变量”

        void handleClearPvpDead()
        {
            // Re-reads the penalty time and re-enables matching once no penalty remains.
            RefreshPvpInfoFromServer();
            m_pvpSysUi.EnableMatchBtn(m_blackTime <= 0);
        }

        private void HandleInitArenaSuccess()
        {
            RefreshPvpInfoFromServer();
            // Refreshes the data before OpStart, so the UI is built from the latest arena record.
            OpStart();
        }

        void HandleReportPvpCampScore(Dictionary<int, int> camp_score)
        {
            if ((byte)m_type == 0)//虎牢关原为m_type == EPVPSysType.HuLao， 副本模式使用同一个jjc ，所以需要用(byte)m_type == 0
            {
                if (m_pvpSysUi != null)
                {
                    m_pvpSysUi.SetCampScore(camp_score);
                }
            }
        }

        void HandleReportPvpRollRecord()
        {
            ShowRollRecord();
        }

        void HandleRandomName(string name)
        {
            // Pairs names across two replies. The first fills slot 1 and the second fills slot 2;
            // a reply arriving while both are set is dropped.
            if (string.IsNullOrEmpty(m_randomName1))
            {
                m_randomName1 = name;
            }
            else if (!string.IsNullOrEmpty(m_randomName1) && string.IsNullOrEmpty(m_randomName2))
            {
                m_randomName2 = name;
            }

            if (!string.IsNullOrEmpty(m_randomName1) && !string.IsNullOrEmpty(m_randomName2))
            {
                GameClient.SPvpRollRecord rollRecord = new GameClient.SPvpRollRecord();
                // HuLao lines get a random type 0 or 1, and other types always get 0. Stamping the
                // player's own camp lets the HuLao camp filter in GetRollRecordInfo keep the line.
                int roolType = UnityEngine.Random.Range(0, 2);
                rollRecord.record_type_ = (byte)m_type == 0 ? (byte)roolType : (byte)0;
                rollRecord.src_name_ = m_randomName1;
                rollRecord.target_name_ = m_randomName2;
                rollRecord.camp_flag_ = (byte)m_myCamp;
                string realStr = GetRollRecordInfo(rollRecord);
                if (m_PVPRollRecordPanel != null)
                {
                    m_PVPRollRecordPanel.AddData(realStr);
                }
                // Both slots are cleared so the next two replies form a fresh pair.
                m_randomName1 = string.Empty;
                m_randomName2 = string.Empty;
            }
        }
    
        void HandleRivalLeave(byte isWin)
        {
            // Refreshes the record, gifts and counters, returns to Idle, cancels any pending VS
            // timer and closes the VS dialog. The escape notice appears only when the player has
            // no penalty.
            RefreshPvpInfoFromServer();

            if (m_pvpSysUi != null)
            {
                m_pvpSysUi.SetGiftState(EGiftIndex.FirstBlood, GetGiftState(EGiftIndex.FirstBlood));
                m_pvpSysUi.SetGiftState(EGiftIndex.HolyShit, GetGiftState(EGiftIndex.HolyShit));
            }

            RefreshFWS();
            SetPVPStage(EPVPStage.Idle);

            if (m_matchedHoldTimeId != -1)
            {
                TimerHelper.KillTimer(m_matchedHoldTimeId);
                m_matchedHoldTimeId = -1;
            }
            
            PublicDialogSys.GetInstance().OutVSDialog(null);
            if (m_blackTime <= 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("对手逃跑了！");
            }
        
        }

        void HandleEnterPvpPick(byte enter_pick_flag)
        {
            Debug.Log("receive HandleEnterPvpPick, enter_pick_flag == " + enter_pick_flag);
            
            // Only flag 1 moves on to the hero-choose system; other values leave the stage
            // unchanged.
            if (enter_pick_flag == 1)
            {
                Forward();
            }

        }

        void HandleStartPvp(int playerId, byte pick_flag)
        {
            // Matched stops the matching timers before the VS flow starts.
            SetPVPStage(EPVPStage.Matched);
            m_enemyVSInfo = PubMethod.GetVSDialogData(EldaRaCore.GetIntance().getPvpTargetData());

            // TopGenerals lets the scene manager play a matched sequence and then show VS. Other
            // types wait m_matchedShow seconds on a timer whose id HandleRivalLeave can cancel.
            if (m_type == EPVPSysType.TopGenerals)
            {
                PVPSceneMgr.GetInstance().LoadPVPMatched(m_enemyVSInfo, ShowVSDialog);
            }
            else
            {
                m_matchedHoldTimeId = TimerHelper.SetTimer(ShowVSDialog, m_matchedShow);
            }
            
            // Saved for Forward, which sends it once HandleEnterPvpPick receives flag 1.
            m_forwardPara = new PVPHeroChooseSysPara(true, pick_flag, playerId, FieldEnterType.PVP_Player, 103);
        }

        void HandleFailedMatch()
        {
            // Only acts while matching. With m_freshMeat 0 the stage goes back to Idle. With 1 the
            // time display stops and the button shows Matched, and the flag returns to 0.
            if (m_pvpStage == EPVPStage.Matching)
            {
                if (m_freshMeat == 0)//死亡后没有匹配
                {
                    SetPVPStage(EPVPStage.Idle);
                }
                else if (m_freshMeat > 0)
                {
                    m_pvpSysUi.EnableMatchTime(false);
                    TimerHelper.KillTimer(m_matchTimeTimeId);
                    m_matchTimeTimeId = -1;
                    m_freshMeat = 0;
                    m_pvpSysUi.SetMatchBtnStage(EPVPStage.Matched);
                }
            }
        }

        void HandleShowPvpBoardList(int user_pos, int pos, List<GameClient.SArena> show_list)
        {
            // The dialog and its column titles are built once. Later pages reuse it and only
            // replace the model and rows.
            if (m_rankingDialogUi == null)
            {
                m_rankingDialogUi = new RankingDialogUI(this);

                string titleIconName = m_type == EPVPSysType.HuLao ? "txt_top_ranking6" : m_type == EPVPSysType.FeastTheArmy ? "txt_top_ranking7" : m_type == EPVPSysType.TopGenerals ? "txt_top_ranking8" : "ranking_setting_txt";
                m_rankingDialogUi.SetTitle(titleIconName);
                List<string> titleStrs = new List<string>();

                titleStrs.Add("排名");
                if (m_type == EPVPSysType.HuLao)
                {
                    titleStrs.Add("阵营");
                }
                titleStrs.Add("玩家昵称");
              
                // The third and fourth titles come from the UI config and must describe the values
                // written by GetRankCol3Str and GetRankCol4Str.
                titleStrs.Add(m_pvpUiInfoData.rankCol3);
                titleStrs.Add(m_pvpUiInfoData.rankCol4);

                m_rankingDialogUi.SetRankingListTitle(titleStrs);
            }
            //设置模型信息
            if (show_list != null)
            {
                for (int i = 0; i < show_list.Count; i++)
                {
                    // Only the first-place row drives the model. It is rebuilt only when the
                    // first-place player differs from the cached one, and the scan stops at that
                    // row.
                    if (show_list[i].sort_index_ == 1)
                    {
                        if (m_rankNo1 == null || m_rankNo1.player_id_ != show_list[i].player_id_)//如果没有刷新过m_rankNo1或新的m_rankNo1与原来的不同
                        {
                            m_rankNo1 = show_list[i];
                            PlayerModelInfoData info = new PlayerModelInfoData();
                            info.PlayerRes = PubMethod.GetPlayerResByProfession((GameClient.EPlayerProfession)m_rankNo1.pro_id_);
                            info.AnimationPathList.Add(info.PlayerRes + "_Panel_Idle");
                            info.PlayerDBId = m_rankNo1.db_player_id;
                            PlayerFashion fashion = new PlayerFashion();
                            fashion.id_ = m_rankNo1.fashion_id_;
                            fashion.guid_ = m_rankNo1.fashion_id_;
                            fashion.hair_plant_id_ = (short)m_rankNo1.hair_id_;
                            fashion.custom_hair_color_ = m_rankNo1.hair_color_;
                            fashion.body_plant_id_ = (short)m_rankNo1.body_id_;
                            fashion.custom_body_color_ = m_rankNo1.body_color_;
                            info.PlayerFashionData = fashion;
                            info.ProfId = m_rankNo1.pro_id_;
                            info.WingId = m_rankNo1.wing_id_;
                            info.artifactLv = m_rankNo1.weapon_level_;
                            info.UseDefautController = false;
                            m_rankingDialogUi.SetModel(info);
                        }
                        break;
                    }
                }

                
            }
            // With no known first place the model is cleared instead of keeping a stale one.
            if (m_rankNo1 == null)
            {
                m_rankingDialogUi.SetModel(null);
            }
            m_rankingDialogUi.Enable(true);
            m_rankingDialogUi.SetMyRankingInfo(GetMyRankInfo(user_pos));
            // A non-empty page replaces the rows. An empty page after page 0 steps the index back
            // and stops downward paging. Example: requesting page 4 with no rows returns the index
            // to 3.
            if (show_list != null && show_list.Count > 0)
            {
                m_rankingDialogUi.SetRankingList(GetRankListInfo(show_list));
                m_isEnough4rankList = show_list.Count >= RANKLISTGROUPITEMCOUNT;
            }
            else if (m_rankListGroupIndex > MINRANKLISTGROUPINDEX)
            {
                m_rankListGroupIndex--;
                m_isEnough4rankList = false;
            }
            // Rows are cleared only when the first page itself is empty; an empty later page keeps
            // the rows already shown.
            if (show_list == null || show_list.Count == 0)
            {
                if (m_rankListGroupIndex == MINRANKLISTGROUPINDEX)
                {
                    m_rankingDialogUi.SetRankingList(null);
                }
            }
        }

        void HandlePvpExReward(byte drop_type, List<GameClient.PlayerReward> reward_list)
        {
            RefreshPvpInfoFromServer();
            if (reward_list != null && reward_list.Count > 0)
            {
                // Drop type 3 shows the matching text at index 1 and an effect, and m_freshMeat
                // becomes 1. After m_matchedShow seconds it opens the reward dialog, updates the
                // gifts and the first counter, and returns to Idle.
                if (drop_type == 3)
                {
                    int meatCount = 0;
                    if (m_pvpInfo != null)
                    {
                        // Computed before the delay and captured by the delegate, so the counter
                        // shown later uses this value.
                        meatCount = m_pvpInfo.arena_score_/100;
                    }
                    else
                    {
                        EldaRaCore.LogError("get meatCount error, m_pvpInfo is null");
                    }
                    m_freshMeat = 1;

                    TimerHelper.KillTimer(m_matchTextTimeId);
                    m_matchTextTimeId = -1;

                    if (m_pvpSysUi != null)
                    {
                        m_pvpSysUi.RefreshMatchText(m_pvpMatchingTextMap.GetMatchingText((byte)m_type, m_freshMeat));
                    }
                    
                    PVPSceneMgr.GetInstance().ShowMeatFX();
                    
                    // The id is stored in the hold slot, so ClearAllTimeId or a Matched stage
                    // change stops this callback.
                    m_matchedHoldTimeId = TimerHelper.SetTimer(delegate
                    {
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(reward_list, false, null, "Plan1", false, false);
                        if (m_pvpSysUi != null)
                        {
                            m_pvpSysUi.SetGiftState(EGiftIndex.FirstBlood, GetGiftState(EGiftIndex.FirstBlood));
                            m_pvpSysUi.SetGiftState(EGiftIndex.HolyShit, GetGiftState(EGiftIndex.HolyShit));
                            m_pvpSysUi.RefreshFWS(meatCount.ToString(), null, null);
                            SetPVPStage(EPVPStage.Idle);
                        }
                    }, m_matchedShow);

                }
                else
                {
                    // Other drop types show the rewards at once and refresh only the gift states.
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(reward_list, false, null, "Plan1", false, false);
                    if (m_pvpSysUi != null)
                    {
                        m_pvpSysUi.SetGiftState(EGiftIndex.FirstBlood, GetGiftState(EGiftIndex.FirstBlood));
                        m_pvpSysUi.SetGiftState(EGiftIndex.HolyShit, GetGiftState(EGiftIndex.HolyShit));
                    }
                }
            }
            else
            {
                EldaRaCore.LogError("reward_list is null or reward_list's count <= 0");
            }
        }

        void HandlePvpCoinChangeCmd(int pvp_coin)
        {
            if (m_pvpSysUi != null)
            {
                m_pvpSysUi.RefreshPCoin(pvp_coin.ToString());
            }
        }

        #endregion

        #region 客户端回复

        public void OnClickBack()
        {
            // Ignored once a match is found. Otherwise the stage is cleared directly, without
            // SetPVPStage, and every timer stops before returning to the lobby.
            if (m_pvpStage != EPVPStage.Matched)
            {
                m_pvpStage = EPVPStage.None;
                ClearAllTimeId();
                BackToLobby();
            }
        }

        public void OnClickRecord()
        {
            List<GameClient.SPvpRecord> recordList;
            EldaRaCore.GetIntance().getPvpFightRecord(out recordList);

            List<RecordInfoBoxData> recordInfoList = new List<RecordInfoBoxData>();
            // Records whose text comes out empty, such as streaks below 2 or types without a
            // template, are skipped.
            foreach (GameClient.SPvpRecord record in recordList)
            {
                string realRecord = GetRecordInfo(record);
                if (string.IsNullOrEmpty(realRecord))
                {
                    continue;
                }
                RecordInfoBoxData infoData = new RecordInfoBoxData();
                infoData.info = realRecord;
                recordInfoList.Add(infoData);
            }
            
            m_pvpSysUi.ShowRecordPanel(recordInfoList);
        }

        public void OnClickRankList()
        {
            //发送获取排行榜的命令
            SendGetRankListCmd();
        }

        public void OnClickFirstBlood()
        {
            ClickGift(EGiftIndex.FirstBlood);
        }

        public void OnClickHolyShit()
        {
            ClickGift(EGiftIndex.HolyShit);

        }

        public void OnClickMatch()
        {
            if (m_pvpStage == EPVPStage.Idle)
            {
                // With a penalty still running, matching is replaced by a cost window for clearing
                // it.
                if (m_blackTime > 0)
                {
                    if (m_pvpInfo != null)
                    {
                        m_blackCostType = (byte)GameClient.ECostType.ECONSUME_TYPE_SILVER;
                        // The cost depends on remain_reborn_time. m_blackCostType is passed by
                        // reference, so the call can change which currency is charged.
                        m_blackCostValue = EldaRaCore.GetIntance().getPlayerBuyCurrencyCost((byte)ENUM_BUY_CURRENCY_TYPE.ENUM_BUY_CURRENCY_PERMANENCE,
                            (int)m_pvpInfo.remain_reborn_time,
                            0,
                            ref m_blackCostType);
                        string iconName = string.Empty;
                        UIAtlas ia = null;
                        string des = string.Empty;
                        PubMethod.GetIconNameAndAtlas((GameClient.ECostType)m_blackCostType, 0, out iconName, out ia, out des);
                        List<string> funcNames = new List<string>()
                        {
                            m_blackCostValue.ToString(), "清除惩罚时间",
                        };
                        List<string> iconNames = new List<string>()
                        {
                            iconName
                        };
                        // The window's tag "ClearBlackTime" comes back in the CommonAlertWinEvent
                        // parameter list that HandleMessageImpl checks.
                        ResourcesLackSys.GetInstance().ShowFunctionWindow((int)EFunctionUnlockType.PVPSysBlackTime,
                            funcNames, iconNames , "清除惩罚", "ClearBlackTime");
                    }
                }
                else
                {
                    // Sends index 0 and then enters Matching, which starts the time and text
                    // timers.
                    m_matchIndex = 0;//寻找列表第一个人匹配
                    SendMatchCmd(m_matchIndex);
                    SetPVPStage(EPVPStage.Matching);
                }
            }
        }

        public void OnClickCancel()
        {
            // Only sends the cancel command while matching; the stage is not changed here.
            if (m_pvpStage == EPVPStage.Matching)
            {
                //向服务器发送取消匹配的命令
                EldaRaCore.HandleGMCmd("cancelMatch");
            }
        }

        public void OnClickShop()
        {
            if (ClickWhenMatching())
            {
                return;
            }
            // Opens the limit shop for the activity type through a system-change event;
            // ClickWhenMatching blocks it during a match.
            ChangeSysPara changeSysPara = new ChangeSysPara(true, ESubSys.LimitShop, (int)ELimitActivityType.LAT_XIANGFANG_EX);
            GameEvent evt = new GameEvent { EvtType = EventMainType.ChangeSys, Para = changeSysPara };
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }

        public void OnClickSkipOp()
        {
            // Skipping runs the same path as the opening's completion callback.
            OPEnd();
        }

        #endregion
        #endregion

        protected override bool HandleMessageImpl(GameEvent evt)
        {
            if (evt.EvtType == EventMainType.CommonAlertWinEvent)
            {
                // The event payload is a list: [0] is the confirm flag and [1] the window tag. The
                // cost is checked again before the clear command, and handleClearPvpDead handles
                // the reply. The event is then always passed to the base class.
                List<object> paraList = (List<object>)evt.Para;
                bool sureClick = (bool)paraList[0];
                if (sureClick)
                {
                    if (paraList[1].ToString() == "ClearBlackTime")
                    {
                        if (PubMethod.CheckCanCost((GameClient.ECostType)m_blackCostType, m_blackCostValue))
                        {
                            EldaRaCore.HandleGMCmd("clearPvpDeadFlag");
                        }
                    }
                }
            }
            return base.HandleMessageImpl(evt);
        }

        protected override bool IsHasHandlerImpl(GameEvent evt)
        {
            // Claims CommonAlertWinEvent so the event manager sends it here, matching the
            // registration in RegisterHandler.
            if (evt.EvtType == EventMainType.CommonAlertWinEvent)
            {
                return true;
            }
            return base.IsHasHandlerImpl(evt);
        }
    }
}
