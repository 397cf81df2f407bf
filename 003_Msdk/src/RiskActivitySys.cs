/*
 * Runs the risk-activity hub screen as a sub-system. On entry it hides the top UI bar,
 * instantiates the hub prefab under the UI camera and gives each of the eight box buttons a state
 * from CheckOpen. On exit it restores the bar and destroys the prefab. CheckOpen encodes 0 (closed
 * or no scene data), 1 (inside today's window) or 2 (no schedule), the codes
 * RiskActivitySysUI.SetBtnType renders. Clicks come back through OnBtnClick, which checks the
 * schedule again at click time.
 */
using System;
using Network;
using static GameClient;
using UnityEngine;
using Engine.Utility;
using Engine;
public class RiskActivitySys : SubSysBase
{

    public RiskActivitySys() : base(ESubSys.RiskActivity)
    {

    }

    const string m_riskPrefabName = "RiskActivitySystemPrefab/RiskActivitySystem";

    private GameObject m_sysGO;
    private RiskActivitySysUI m_sysUI;

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(CommonEventData.CreateShowTopUIEvent(false));
        GameObject ui_camera = EldaRaCore.GetIntance().GetUICameraGO();
        m_sysGO = PubMethod.GetInstanceGObyPath(m_riskPrefabName, ui_camera);
        m_sysUI = new RiskActivitySysUI(m_sysGO, OnBtnClick);
        // Covers Button0 through Button7; Back gets no state.
        for (RiskActivitySysUI.RiskActivityBtnType type = RiskActivitySysUI.RiskActivityBtnType.Button0;
            type <= RiskActivitySysUI.RiskActivityBtnType.Button7;
            type++)
        {
            m_sysUI.SetBtnType(type, CheckOpen(type));
        }
    }

    public override void ExitSys()
    {
        base.ExitSys();
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(CommonEventData.CreateShowTopUIEvent(true));
        // Destroys the prefab at once, and the references are cleared so a later EnterSys builds a
        // fresh UI.
        UnityEngine.GameObject.DestroyImmediate(m_sysGO);
        m_sysGO = null;
        m_sysUI = null;
    }

    /// <summary>
    /// Only Button0 (NodePKScene) and Button1 (PKScene) have schedules; both bounds are inclusive
    /// against server_time, and a missing scene yields 0.
    /// </summary>
    private byte CheckOpen(RiskActivitySysUI.RiskActivityBtnType type)
    {
        byte open = 0;
        // Comparing with 0 matches Button0, the first enum value.
        if (type == 0)
        {
            GameClient.SSceneData sceneData = game_client_.getSceneData("NodePKScene");
            if(sceneData != null)
            {
                DateTime startTime = getDateTimeFromDailySec(sceneData.daily_begin_);
                DateTime endTime = getDateTimeFromDailySec(sceneData.daily_end_);
                if (server_time >= startTime && server_time <= endTime)
                {
                    open = 1;
                }
            }
        }
        else if (type == RiskActivitySysUI.RiskActivityBtnType.Button1)
        {
            GameClient.SSceneData sceneData = game_client_.getSceneData("PKScene");
            if (sceneData != null)
            {
                DateTime startTime = getDateTimeFromDailySec(sceneData.daily_begin_);
                DateTime endTime = getDateTimeFromDailySec(sceneData.daily_end_);
                if (server_time >= startTime && server_time <= endTime)
                {
                    open = 1;
                }
            }
        }
        else
        {
            open = 2;
        }
        return open;
    }

    private void OnBtnClick(RiskActivitySysUI.RiskActivityBtnType btnType)
    {
        if (btnType == RiskActivitySysUI.RiskActivityBtnType.Back)
        {
            PubMethod.NormalBackToLastSysCall();
        }
        else if (btnType == RiskActivitySysUI.RiskActivityBtnType.Button0)
        {
            // Re-checks at click time, because the state shown on entry may be stale.
            byte open = CheckOpen(RiskActivitySysUI.RiskActivityBtnType.Button0);
            if (open == 1)
            {
                PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELMT_NODERISK);
            }
            else if(open == 0)
            {
                // When the window is closed, the daily start and end times are shown as HH:mm:ss.
                GameClient.SSceneData sceneData = game_client_.getSceneData("NodePKScene");
                if(sceneData != null)
                {
                    DateTime startTime = getDateTimeFromDailySec(sceneData.daily_begin_);
                    DateTime endTime = getDateTimeFromDailySec(sceneData.daily_end_);
                    PublicDialogSys.GetInstance().ShowFlashDialog("每天" + startTime.ToString("HH:mm:ss") + "到" + endTime.ToString("HH:mm:ss") + "开启");
                }
            }
        }
        else if (btnType != RiskActivitySysUI.RiskActivityBtnType.Button1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("暂未开放，敬请期待");
        }
    }
}
