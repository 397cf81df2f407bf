/*
 * Runs the treasure-snatch subsystem. Entering loads the panel prefab asynchronously, builds the
 * IndianaUI hidden and asks the server for the snatch info; the info response then fills and
 * reveals the panel. Server replies arrive through the handler table in RegisterHandler, which
 * unpacks m_paraList by position and forwards to the UI. Panel buttons come back through
 * OnBtnClick and become command strings sent with HandleGMCmd. The instance registers itself as
 * the static singleton in its constructor, and GetInstance also sends a one-time info request
 * until ReLoginInit clears that flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mono.Xml;
using static GameClient;
using ProtoBuf;


public class IndianaSys : SubSysBase
{
    //const define
    const string m_IndianaPrefabPath = "IndianaSys/IndianaPanel";
    static bool m_isFrist = false;
	/// <summary>
	/// Set by the single and multi reply handlers before their success check, so it reflects the
	/// kind of the latest reply even when that reply failed.
	/// </summary>
	public static bool is_multiRespone;

    //界面是否已经显示
    public bool isShow = false;
    //member variable
    IndianaUI m_IndianaUI = null;
    GameObject m_Indianago = null;
    private SnatchAwardInfo m_info = null;

    List<string> paths = new List<string> { m_IndianaPrefabPath };
    public static Dictionary<string, UnityEngine.Object> m_ObjDic = null;
    private int m_loadCount;


    #region 构造
    public IndianaSys()
        : base(ESubSys.Indiana)
    {
        // The constructor, not GetInstance, sets the singleton, so GetInstance returns null until
        // an instance has been constructed.
        m_IndianaInstance = this;
    }
    #endregion

    #region 单例
    private static IndianaSys m_IndianaInstance = null;
    public static IndianaSys GetInstance()
    {
        // The "requestSnatchInfo 0" request goes out only on the first call after start-up or
        // after ReLoginInit.
        if (!m_isFrist)
        {
            m_isFrist = true;
            EldaRaCore.HandleGMCmd("requestSnatchInfo 0");
        }
        return m_IndianaInstance;
    }
    #endregion

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // A new dictionary is made on every entry. EnterCallBack runs right after the load
        // requests and again from the load callback, so the panel is built once the prefab is stored.
        m_ObjDic = new Dictionary<string, UnityEngine.Object>();

        for (int i = 0; i < paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i], AssetType.AT_Ui, this.OverLoadBundle, i);
        }
        EnterCallBack();
    }

    void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        if (bundle == null)
        {
            return;
        }
        // The index is the loop counter passed as the extra argument in EnterSys, so it points
        // back into paths; a null bundle is dropped and the panel is then never built.
        int index = (int)_params[0];
        if (!m_ObjDic.ContainsKey(paths[index]))
        {
            m_ObjDic.Add(paths[index], bundle);
        }
        EnterCallBack();
    }

    void EnterCallBack()
    {
        // Skips work when the panel already exists or the prefab has not been stored yet, so the
        // two calls from EnterSys and the load callback build it at most once.
        if (m_IndianaUI != null || !m_ObjDic.ContainsKey(m_IndianaPrefabPath))
        {
            return;
        }
        m_Indianago = PubMethod.GetInstanceGobyPrefab((GameObject)m_ObjDic[m_IndianaPrefabPath], EldaRaCore.GetIntance().GetUICameraGO());
        m_IndianaUI = new IndianaUI(m_Indianago, OnBtnClick);

        // Kept hidden until the info reply arrives; RefreshUIInfo makes it visible.
        m_IndianaUI.SetUIUNVisible(false);

        EldaRaCore.EnterCheckSys(ELimitSystemType.ELST_IndianaSys);

        // The new-mark flag is set once and a lobby event is sent so the lobby can refresh its
        // marker.
        if (!PreserveSetting.GetInstance().GetActivityNewMark(ActivityType.ACTIVITY_3))
        {
            PreserveSetting.GetInstance().SetActivityNewMark(ActivityType.ACTIVITY_3);
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.LobbyRefreshNewMark;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
        EldaRaCore.HandleGMCmd("requestSnatchInfo 1");
    }
    #region Handle Server Response
    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Each key names a server reply; arguments are cast from m_paraList by position, so the
        // order there must match these signatures.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate> {
            {"handleSnatchAwardInfoRespone", (FromServerData serverData)=>{RefreshUIInfo((SnatchAwardInfo)serverData.m_paraList[0]);}},
            {"handleSnatchBoxRespone", (FromServerData serverData)=>{BoxRespone((int)serverData.m_paraList[0],(List<PlayerReward>)serverData.m_paraList[1]);}},
            {"handleSnatchAwardSingleRespone", (FromServerData serverData)=>{SingleRespone((int)serverData.m_paraList[0], (int)serverData.m_paraList[1], (int)serverData.m_paraList[2],(PlayerReward)serverData.m_paraList[3]);}},
            {"handleSnatchAwardMultiRespone", (FromServerData serverData)=>{MultiRespone((int)serverData.m_paraList[0],(int)serverData.m_paraList[1],(int)serverData.m_paraList[2],(List<PlayerReward>)serverData.m_paraList[3]);}},
            {"handlePlayerLotteryLimitUpdate",(FromServerData ServerData) =>{ if(m_IndianaUI != null) { m_IndianaUI.SetLimitCountVisible(); }}},
        };
    }

    void BoxRespone(int ret, List<PlayerReward> player_rewards)
    {
        // A ret of 1 counts as success; anything else shows a centre tip.
        if (ret == 1)
        {

            m_IndianaUI.refreshBoxinfo();
            m_IndianaUI.refreshBoxTimes();
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(player_rewards);
        }
        else
        {
            m_IndianaUI.ShowCenterTip();
        }
    }

	private void MultiRespone(int ret, int curluckCount, int be_final, List<PlayerReward> player_rewards)
	{
		is_multiRespone =  true;
		if (ret == 1) 
		{
			m_IndianaUI.SingleRespone (player_rewards);
			m_IndianaUI.UpdateLuckyCount(curluckCount, be_final, player_rewards);
		}
	}

    void SingleRespone(int ret, int curluckCount, int be_final, PlayerReward player_reward)
    {
		is_multiRespone = false;
        if (ret == 1)
        {
            // A single reward is wrapped in a list so one UI path serves both single and ten-times
            // draws.
            List<PlayerReward> reward_lst = new List<PlayerReward>();
            reward_lst.Add(player_reward);
            m_IndianaUI.SingleRespone(reward_lst);
            m_IndianaUI.UpdateLuckyCount(curluckCount, be_final, reward_lst);
        }
    }

    void RefreshUIInfo(SnatchAwardInfo saInfo)
    {
        // If the reply comes before the panel exists, it is kept in m_info and nothing is shown.
        if (m_IndianaUI == null)//数据未初始化，回到首页后重新进入获取界面数据
        {
            m_info = saInfo;
            return;
        }
        m_IndianaUI.RefreshUIInfo(saInfo);
        m_IndianaUI.SetUIUNVisible(true);
    }
    #endregion

    #region ExitSys
    public override void ExitSys()
    {
        // The dialog is torn down before the base exit, then the prefab's asset bundle is released
        // by its path.
        DestroyDialog();
        base.ExitSys();
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_IndianaPrefabPath);
    }
    #endregion

    public override void UpdateSys(double time)
    {
        if (m_IndianaUI == null)
        {
            return;
        }

        m_IndianaUI.Update();
    }

    public bool HotUpdate()
    {
        bool isSuccess = false;
        // A re-request is sent only while this subsystem is current and its panel exists; the
        // return value tells the caller whether it was sent.
        if (EldaRaCore.GetIntance().CurSubSys == ESubSys.Indiana && m_IndianaUI != null)
        {
            EldaRaCore.HandleGMCmd("requestSnatchInfo 1");
            isSuccess = true;
        }
        return isSuccess;
    }



    public void DestroyDialog()
    {
        // Resources are cleared only when a panel had been built.
        if (m_IndianaUI != null)
        {
            m_IndianaUI.Destory();
            m_Indianago = null;
            m_IndianaUI = null;

            EldaRaCore.GetIntance().GetResourceMgr().ClearResources();
        }
    }

    #region OnBtnClick
    void OnBtnClick(IndianaEventType eventType, object para)
    {
        // The checks are independent ifs; each event type matches at most one.
        if (eventType == IndianaEventType.Back)
        {
            EldaRaCore.LeaveCheckSys(ELimitSystemType.ELST_IndianaSys);
            PubMethod.NormalBackToLastSysCall();
        }
        if (eventType == IndianaEventType.One)//夺宝一次
        {
            EldaRaCore.HandleGMCmd("requestSnatchAward 1");
        }
        if (eventType == IndianaEventType.Ten)// 夺宝10次
        {
            EldaRaCore.HandleGMCmd("requestSnatchAward 10");
        }
    }
    #endregion

    public void ReLoginInit()
    {
        // Clearing the flag makes the next GetInstance send the initial info request again.
        m_isFrist = false;
        DestroyDialog();
        isShow = false;
    }
}
