using System.Text;
using UnityEngine;
using static GameClient;

/// <summary>
/// The time-limited god-card event. The lobby's TimeGod button enters it while the server reports
/// it open (handleTimeLimitGodCardInfo, whose info LobbySys turns into m_isOpen), and a commerce
/// configuration update rebuilds it. Written from those callers and the info the server sends: the
/// screen shows the time left, the player's and the server's scores and the top list. Its buttons
/// reach OnClick by TimeGodBtnType; no command for a draw or a score reward stands in the code, so
/// ShowReward (the rewards panel) and the close button are the ones that act.
/// </summary>
public class TimeGodSys : IEventHandler, ITimeGod
{
    private const string m_PrefabPath = "TimeGodSysPrefab/TimeGodSysPanel";
    private const string m_RewardsPrefabPath = "TimeGodSysPrefab/TimeGodRewardsPanel";

    private static TimeGodSys m_instance;

    public bool m_isOpen;

    private STimeLimitGodCardInfo m_info;
    private GameObject m_root;
    private GameObject m_rewardsPanel;

    private TimeGodSys()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    public static TimeGodSys GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new TimeGodSys();
        }
        return m_instance;
    }

    public void Enter()
    {
        if (m_root == null)
        {
            m_root = PubMethod.GetInstanceGObyPath(m_PrefabPath, EldaRaCore.GetIntance().GetUICameraGO());
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_root, "Btn_Close"), go => Exit());
            foreach (TimeGodBtnType type in System.Enum.GetValues(typeof(TimeGodBtnType)))
            {
                TimeGodBtnType btnType = type;
                TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_root, "Btn_" + type), go => OnClick(btnType, go.name));
            }
        }
        RefreshClick();
    }

    /// <summary>
    /// True when the screen is up and was rebuilt.
    /// </summary>
    public bool HotUpdate()
    {
        if (m_root == null)
        {
            return false;
        }
        RefreshClick();
        return true;
    }

    public void Exit()
    {
        if (m_root != null)
        {
            Object.Destroy(m_root);
            m_root = null;
            m_rewardsPanel = null;
        }
    }

    public void OnClick(TimeGodBtnType type, string Name)
    {
        if (type == TimeGodBtnType.ShowReward && m_rewardsPanel == null)
        {
            m_rewardsPanel = PubMethod.GetInstanceGObyPath(m_RewardsPrefabPath, m_root);
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_rewardsPanel, "Btn_Close"), go =>
            {
                Object.Destroy(m_rewardsPanel);
                m_rewardsPanel = null;
            });
        }
    }

    /// <summary>
    /// Fills the screen from the last info the server sent; nothing before the first one.
    /// </summary>
    public void RefreshClick()
    {
        if (m_root == null || m_info == null)
        {
            return;
        }
        long remain = m_info.end_time_ - (long)GameClient.getDateSec();
        TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Time").text = PubMethod.GetTimeDesBySeconds(remain > 0 ? remain : 0);
        TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_PlayerScore").text = m_info.player_score_.ToString();
        TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_ServerScore").text = m_info.server_score_.ToString();
        StringBuilder top = new StringBuilder();
        if (m_info.top_list_ != null)
        {
            for (int i = 0; i < m_info.top_list_.Count; i++)
            {
                top.AppendFormat("{0} {1} {2}\n", m_info.top_list_[i].top_, m_info.top_list_[i].name_, m_info.top_list_[i].score_);
            }
        }
        TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_TopList").text = top.ToString();
    }

    public bool HandleMessage(GameEvent evt)
    {
        FromServerData data = evt.Para as FromServerData;
        if (data != null && data.m_cmd == "handleTimeLimitGodCardInfo")
        {
            m_info = (STimeLimitGodCardInfo)data.m_paraList[0];
            // The screen closes when the event ends while it is up.
            if (m_info.open_ == 0)
            {
                Exit();
            }
            RefreshClick();
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return false;
    }
}
