/*
 * Runs the client side of the family robber activity as a singleton event handler. Enter loads the
 * attack image, then starts a repeating timer that sends the enter command once activity flag 2
 * reads open. The server's enter reply creates the NPC manager, requests robber info and starts a
 * second timer that watches for the activity closing. Server replies arrive through HandleMessage,
 * which dispatches by command name. The robber list they deliver drives NPC refreshes and, after a
 * fight request, the switch to hero selection. ExitSys stops both timers, clears the NPCs and
 * sends the exit command.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class FamilyRobberSys : IEventHandler
{
    static FamilyRobberSys m_instance;

    public bool m_SysStatus;
    public FamilyRobberNpcMgr m_robberNpcMgr;

    /// <summary>
    /// Maps server command names to handlers that unpack m_paraList by position, so each cast
    /// assumes that command's parameter order and types. Stays null when the system is not open at
    /// construction.
    /// </summary>
    private Dictionary<string, ServerMsgHandlerDelegate> m_serverMsgEventDic;

    /// <summary>
    /// Latest robber list from the server; handleReqFightRobber searches it to find the challenged
    /// robber.
    /// </summary>
    List<SFamily_RobberInfo> robbers; 

    UnityEngine.Object m_roober;
    UnityEngine.Object m_attack;

    
    public bool m_isOnlyEnter = true;


    /// <summary>
    /// Id of the robber last tapped in OnTriggerRobber. It is -1 until then, or when the name
    /// matched nothing.
    /// </summary>
    private int m_robberId = -1;

    /// <summary>
    /// Timer ids are -1 when no timer is running. Each start kills the previous timer first, so at
    /// most one of each kind runs.
    /// </summary>
    private int m_startTimerId = -1;
    private int m_overTimerId = -1; 

    public FamilyRobberSys()
    {
        if (m_instance != null)
        {
            // Guards against a second construction once getinstance has stored an instance.
            throw (new System.Exception("单例"));
        }

        initEventHandler();
    }

    void initEventHandler()
    {
        // CheckOpen returning null means the system is available. Otherwise a server-side close
        // message is flashed when it is non-empty, and no handlers are registered.
        bool tmpBol = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.eLimitSys_FamilyActiveRobber) == null;

        if (!tmpBol)
        {
            var mesStr = PubMethod.IsServerCloseSys(ELimitSystemType.eLimitSys_FamilyActiveRobber);

            if (mesStr != string.Empty)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog(mesStr);
            }

            return;
        }
        
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.ChangeSys);

        m_serverMsgEventDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            //进入家族战活动
            {
                "handleFamilyEnterActiveRspCmd", (ServerData) =>
                {
                    handleFamilyEnterActiveRspCmd((int)ServerData.m_paraList[0],(int)ServerData.m_paraList[1]);
                }
            },

            //强盗列表
            {
                "handleRobberInfoRspCmd", (ServerData) =>
                {
                    handleRobberInfoRspCmd((int)ServerData.m_paraList[0],(int)ServerData.m_paraList[1],(int)ServerData.m_paraList[2],(List<SFamily_RobberInfo>)ServerData.m_paraList[3]);
                }
            },

            //切磋
            {
                "handleReqFightRobber", (ServerData) =>
                {
                    handleReqFightRobber((int)ServerData.m_paraList[0]);
                }
            },

        };
    }

    public static FamilyRobberSys getinstance()
    {
        if (m_instance == null)
        {
            m_instance = new FamilyRobberSys();
        }

        return m_instance;
    }
    public void Enter(bool showUI = false)
    {

        // Loading is asynchronous; polling for the activity only starts in bundleCall once the
        // attack image has arrived.
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(RobberConstPath.AttackPicPath, AssetType.AT_Ui, bundleCall);
    }

    void bundleCall(UnityEngine.Object Dic, object[] _param)
    {
        m_attack = Dic;

        if (m_startTimerId != -1)
        {
            TimerHelper.KillTimer(m_startTimerId);
            m_startTimerId = -1;
        }

        // StartFunx keeps firing until it sees the activity open and sends the enter command, then
        // kills this timer.
        m_startTimerId = TimerHelper.SetRepeatTimer(StartFunx, 10);
        m_isOnlyEnter = false;
    }

    /// <summary>
    /// 处理消息通知函数
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData tmpServerData = (FromServerData)evt.Para;

            // Commands without an entry return false so other handlers can process the event.
            if (m_serverMsgEventDic.ContainsKey(tmpServerData.m_cmd))
            {
                m_serverMsgEventDic[tmpServerData.m_cmd](tmpServerData);
                
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 处理消息询问函数
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
       
        return false;
    }


    void handleFamilyEnterActiveRspCmd(int ret, int active)
    {
        // Acts only while activity 2 is open. The NPC manager is created once and reused across
        // later enter replies.
        bool IsOpenRobber = GameClient.game_client_.GetFamilyActiveOpen(2) == 1;

        if (IsOpenRobber)
        {
            if (m_robberNpcMgr == null)
            {
                m_robberNpcMgr = new FamilyRobberNpcMgr();
                m_robberNpcMgr.m_getUObjCal = GetUObject;
            }
            m_SysStatus = true;
            EldaRaCore.HandleGMCmd(RobberConstPath.Pact_GetInfo);

            if (m_overTimerId != -1)
            {
                TimerHelper.KillTimer(m_overTimerId);
                m_overTimerId = -1;
            }


            // OverFunc polls for the activity closing. Any previous watch timer is killed first so
            // two never run at once.
            m_overTimerId = TimerHelper.SetRepeatTimer(OverFunc, 10);
            RobberCoutdate.GetInstance().SendRobberCoutdateCMd0();

        }
    }

    void handleFamilyLeaveActiveRspCmd(int p, int active)
    {
        if (m_robberNpcMgr != null)
        {
            m_robberNpcMgr.DestoryAllNpc();
        }

    }
    void handleRobberInfoRspCmd(int activeOpen, int group, int size, List<SFamily_RobberInfo> robber_infos)
    {
        // The list is stored only when activeOpen is not 1. The NPC rebuild additionally requires
        // the lobby subsystem to be on the family level.
        if (activeOpen != 1)
        {
            robbers = null;
            robbers = robber_infos;
            if (m_robberNpcMgr != null && EldaRaCore.GetIntance().CurSubSys == ESubSys.LOBBY &&
                LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
            {
                m_robberNpcMgr.RefreshRobber();

            }
        }
    }
    void handleReqFightRobber(int ret)
    {
        // Result 72 shows the challenge-limit message. Any other result proceeds to hero selection
        // for the robber matching m_robberId.
        if (ret == 72)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("挑战次数已达上限，无法再次攻击！");
        }
        else
        {
            for (int i = 0; i < robbers.Count; i++)
            {
                if (robbers[i].robber_id == m_robberId)
                {
                    // Leaving the robber system first stops the timers and removes the NPCs. Only
                    // then does it switch to RobberHeroChooseSys with this robber's record.
                    ExitSys();

                    m_isOnlyEnter = true;
                    ChangeSysPara para = new RobberPara(FieldEnterType.FamilyRobber, robbers[i], ESubSys.RobberHeroChooseSys);
                    GameEvent evt = new GameEvent();
                    evt.EvtType = EventMainType.ChangeSys;
                    evt.Para = para;
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                }
            }
        }
    }

    /// <summary>
    /// 发送服务器消息
    /// </summary>
    /// <param name="pact">指令.</param>
    /// <param name="isFormat">If set to <c>true</c> is format.</param>
    public static void SendMessage(string pact, bool isFormat = false, string pactSuffix = "")
    {
        // Enter and exit commands are dropped while activity 2 is closed; other commands always go
        // out.
        if (string.Equals(pact, RobberConstPath.Pact_Enter) || string.Equals(pact, RobberConstPath.Pact_Exit))
        {
            if (game_client_.GetFamilyActiveOpen(2) != 1)
            {
                return;
            }
        }

        string tmpPact = string.Empty;
        if (isFormat)
        {
            // Example: Pact_Trigger with suffix "7" yields "familyReqFightRobber 7", since the
            // constant already ends with a space.
            tmpPact = string.Format("{0}{1}", pact, pactSuffix);
        }

        else
        {
            tmpPact = pact;
        }

        EldaRaCore.HandleGMCmd(tmpPact);
    }

    public void OnTriggerRobber(string GoName)
    {
        if (GoName != null)
        {
            // The id is stored even for a busy robber. A name that matches nothing gives -1 and is
            // reported as busy by IsFightingByName.
            m_robberId = m_robberNpcMgr.GetSingleItemIdByName(GoName);

            if (m_robberNpcMgr.IsFightingByName(GoName))
            {

                PublicDialogSys.GetInstance().ShowFlashDialog("当前已有军团兄弟与其死磕！另外找个强盗做你的对手吧！");
            }
            else
            {
               
                var ID = m_robberNpcMgr.GetSingleItemIdByName(GoName);
                SendMessage(RobberConstPath.Pact_Trigger,true, ID.ToString());

               
            }
        }

    }

    public void ExitSys()
    {
        if (m_robberNpcMgr != null)
        {
            m_robberNpcMgr.DestoryAllNpc();
            m_robberNpcMgr = null;
        }

        // Goes through SendMessage, so the exit command is sent only while the activity is still
        // open.
        SendMessage(RobberConstPath.Pact_Exit);

        if (m_overTimerId != -1)
        {
            TimerHelper.KillTimer(m_overTimerId);
            m_overTimerId = -1;
        }

        if (m_startTimerId != -1)
        {
            TimerHelper.KillTimer(m_startTimerId);
            m_startTimerId = -1;
        }

        LobbySceneMgr.GetInstance().RemoveNpc("Robber");

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(RobberConstPath.AttackPicPath);
    }


    void GetUObject(out UnityEngine.Object robber, out UnityEngine.Object attack)
    {
        // Unity's object truth test also fails for destroyed objects. Both outputs are null unless
        // both references are live.
        if (m_roober && m_attack)
        {
            robber = m_roober;
            attack = m_attack;
        }
        else
        {
            robber = null;
            attack = null;
        }
    }

    void OverFunc()
    {
        var tmpOpen = GameClient.game_client_.GetFamilyActiveOpen(2) == 1;

        if (!tmpOpen)
        {

            // On close, and only while on the family level, everything is torn down and Enter runs
            // again, so StartFunx waits for the next opening.
            if (LobbySceneMgr.m_curIdx == LevelIdx.FAMILY)
            {
                ExitSys();

                TimerHelper.KillTimer(m_overTimerId);
                m_overTimerId = -1;

                Enter();
            }
        }


    }

    void StartFunx()
    {
        var tmpOpen = GameClient.game_client_.GetFamilyActiveOpen(2) == 1;

        if (tmpOpen)
        {
            SendMessage(RobberConstPath.Pact_Enter);

            TimerHelper.KillTimer(m_startTimerId);
            m_startTimerId = -1;
        }
    }
}
