/*
 * Runs the lucky cat activity screen as a subsystem. Entering it builds the panel under the UI
 * camera, creates a LuckyCatUI wired back to OnBtnClick and sends a requestFortuneCat command, and
 * server replies arrive through the handlers set up in RegisterHandler. Detail and purchase
 * replies that come in before the UI exists are held in fields, and Rander replays them once
 * CallBack0 has built the panel. UpdateSys drives the UI every frame, and DestroyDialog tears it
 * down on exit, on a cancel alert or on re-login.
 */
using static GameClient;
using Proto;
using ProtoTable;
using System.Collections.Generic;
using UnityEngine;

public class LuckyCatSys : SubSysBase
{
    const string m_luckyCatPrefabPath = "LuckyCatSys/LuckyCatPanel";

    /// <summary>
    /// The constructor sets this field, so GetInstance returns null until a LuckyCatSys has been
    /// constructed.
    /// </summary>
    static LuckyCatSys m_luckyCatInstance = null;
    public static LuckyCatSys GetInstance()
    {
        // The first call after start, or after ReLoginInit, sends the index-0 request once, even
        // while the instance is still null.
        if (!isFrist)
        {
            isFrist = true;
            EldaRaCore.HandleGMCmd("requestFortuneCat 0 0");
        }
        return m_luckyCatInstance;
    }

    static private bool isFrist = false;
    public bool isShow = false;

    LuckyCatUI m_luckyCatUI;
    GameObject m_luckycatgo;
    /// <summary>
    /// m_fcInfo and the four ints below hold a server reply that arrived while m_luckyCatUI was
    /// null; -1 marks an int as not yet set.
    /// </summary>
    FontuneCatInfo m_fcInfo;

    int m_ret = -1;
    int m_failedType = -1;
    int m_fortune_index = -1;
    int m_current_diamond = -1;

    public LuckyCatSys()
        : base(ESubSys.LuckyCat)
    {
        m_luckyCatInstance = this;
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        GameObject camaragameobj = EldaRaCore.GetIntance().GetUICameraGO();
        m_luckycatgo = PubMethod.GetInstanceGObyPath(m_luckyCatPrefabPath, camaragameobj);
        // m_luckyCatUI is assigned here, so replies arriving after this go straight to the UI
        // instead of being held.
        m_luckyCatUI = new LuckyCatUI(m_luckycatgo, OnBtnClick);
        EldaRaCore.EnterCheckSys(ELimitSystemType.ELimitSystemType_Fortune);

        // The new-mark flag is set only once, so only the first entry refreshes the lobby mark.
        if (!PreserveSetting.GetInstance().GetActivityNewMark(ActivityType.AT_FontuneCat))
        {
            PreserveSetting.GetInstance().SetActivityNewMark(ActivityType.AT_FontuneCat);
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.LobbyRefreshNewMark;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }

        EldaRaCore.HandleGMCmd("requestFortuneCat 1 0");
    }

    /// <summary>
    /// Builds the panel from a loaded asset. A null asset leaves the system without a UI, so
    /// replies keep being held in the fields.
    /// </summary>
    void CallBack0(Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        GameObject camaragameobj = EldaRaCore.GetIntance().GetUICameraGO();
        m_luckycatgo = Object.Instantiate(obj as GameObject) as GameObject;
        PubMethod.DefineChildPosition(m_luckycatgo, camaragameobj);
        m_luckyCatUI = new LuckyCatUI(m_luckycatgo, OnBtnClick);
        EldaRaCore.EnterCheckSys(ELimitSystemType.ELimitSystemType_Fortune);

        if (!PreserveSetting.GetInstance().GetActivityNewMark(ActivityType.AT_FontuneCat))
        {
            PreserveSetting.GetInstance().SetActivityNewMark(ActivityType.AT_FontuneCat);
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.LobbyRefreshNewMark;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
        }

        EldaRaCore.HandleGMCmd("requestFortuneCat 1 0");
        // Replays any held reply now that m_luckyCatUI exists.
        Rander();
    }

    private void Rander()
    {
        if (m_fcInfo != null)
        {
            RefreshUIInfo(m_fcInfo);
        }

        // Only a successful purchase (ret 1) is ever held, so only that case is replayed.
        if (m_ret == 1)
        {
            BuyFortueCate(m_ret, m_failedType, m_fortune_index, m_current_diamond);
        }
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(
             this,
             new EventMainType[]
         {
             EventMainType.CommonAlertWinEvent,
         }
        );

        // Keys are server message names. Each handler casts m_paraList by position, so detail info
        // must be at index 0, and purchase data at indices 0 to 3 in the order ret, failedType,
        // fortune_index, current_diamond.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate> {
            {"handleFortueCateDetailInfo", delegate(FromServerData serverData){
                this.RefreshUIInfo((FontuneCatInfo)serverData.m_paraList[0]);
            }},
            {"handleBuyFortueCate",delegate(FromServerData serverData){
              this.BuyFortueCate((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2],(int)serverData.m_paraList[3]);
            }},
         };
    }

    protected override bool HandleMessageImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            // A null parameter list returns true without calling the base handler. Otherwise the
            // first element is read as a cancel flag, and true closes the dialog.
            List<object> paralist = (List<object>)evt.Para;
            if (paralist == null)
            {
                return true;
            }
            bool isCancel = (bool)paralist[0];
            if (isCancel)
            {
                DestroyDialog();
            }
        }
        return base.HandleMessageImpl(evt);
    }

    void RefreshUIInfo(FontuneCatInfo fcInfo)
    {
        if (m_luckyCatUI == null)
        {
            m_fcInfo = fcInfo;
            return;
        }
        m_luckyCatUI.RefreshUI(fcInfo);
    }

    void BuyFortueCate(int ret, int failedType, int fortune_index, int current_diamond)
    {
        // Any ret other than 1 is dropped here; failedType is only stored for the replay.
        if (ret == 1)
        {
            if (m_luckyCatUI == null)
            {
                m_ret = ret;
                m_failedType = failedType;
                m_fortune_index = fortune_index;
                m_current_diamond = current_diamond;
            }
            else
            {
                m_luckyCatUI.getLuckyDiamond(fortune_index, current_diamond);
            }
        }
    }

    public override void ExitSys()
    {
        DestroyDialog();
        base.ExitSys();
    }

    public override void UpdateSys(double time)
    {
        if (m_luckyCatUI==null)
        {
            return;
        }
        m_luckyCatUI.Update();
    }

    public void DestroyDialog()
    {
        // The null check makes repeated calls harmless, because ExitSys, a cancel alert and
        // ReLoginInit can each reach this method.
        if (m_luckyCatUI != null)
        {
            m_luckyCatUI.Destory();
            m_luckycatgo = null;
            m_luckyCatUI = null;
            EldaRaCore.GetIntance().GetResourceMgr().ClearResources(false);
        }
    }

    void OnBtnClick(LuckyCatSysEventType eventType, object para)
    {
        // Close leaves the fortune check system, returns to the previous system and stops the
        // lucky cat sound. Tips has no branch here, so it does nothing at this level.
        if (eventType == LuckyCatSysEventType.Close)
        {
            EldaRaCore.LeaveCheckSys(ELimitSystemType.ELimitSystemType_Fortune);
            PubMethod.NormalBackToLastSysCall();
            PubMethod.CloseSound(AudioType.Sound_LuckyCat);
        }
        else if (eventType == LuckyCatSysEventType.BuyClick)
        {
            // The request carries the UI's current tier index, which LuckyCatUI takes from the
            // server info.
            string gmStr = "requestFortuneCat 2 " + m_luckyCatUI.currentIndex;
            EldaRaCore.HandleGMCmd(gmStr);
            PubMethod.PlaySound(AudioType.Sound_LuckyCatClick);
        }
    }

    //sdk重连初始化
    public void ReLoginInit()
    {
        // Clearing isFrist makes the next GetInstance send the initial request again.
        isFrist = false;
        isShow = false;
        DestroyDialog();
    }
}
