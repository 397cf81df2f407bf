/*
 * Runs the server selection box: a recommended range tab, a left scroll list of range tabs and a
 * right scroll list of two-server rows. Tabs and rows are cloned from the given prefabs only when
 * first needed and are then kept for reuse. Each list call fills as many as the data needs and
 * hides the rest. Clicks from tabs, rows, the recommended tab and the back button are all
 * forwarded to the ILoginSysCallback. After each list refresh the grid is laid out again and its
 * scroll view is reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerSelectPanel
{
    private const string m_lastBoxName = "LastServerBox";

    /// <summary>
    /// 所有服务器按钮名字。
    /// </summary>
    private const string m_allServerBtnName = "Btn_AllSever";

    /// <summary>
    /// 推荐服务器按钮名字。
    /// </summary>
    private const string m_recommendBtnName = "Btn_RecommendSever";

    private const string m_leftPanelName = "Panel_Left";
    private const string m_rightBottomPanelName = "Panel_RightBottom";

    /// <summary>
    /// Wraps the recommended-server button as a range tab, so its click reports the MinServerId set
    /// by SerRecommnedRange.
    /// </summary>
    private ServerRangeBox m_commendServer;    //默认推荐封装

    private GameObject m_serverRangePrefab;
    private GameObject m_serverListPrefab;

    //服务器选择界面
    private GameObject m_serverSelectPanel;

    private GameObject m_leftPanel;
    private UIScrollView m_leftScrollView;
    private UIGrid m_leftGrid;

    /// <summary>
    /// Pool of range tabs under the left panel. It only grows, and hidden entries keep their last
    /// data.
    /// </summary>
    private List<ServerRangeBox> m_rangeBoxList;


    private GameObject m_rightBottomPanel;
    private UIScrollView m_rightScrollView;
    private UIGrid m_rightGrid;

    /// <summary>
    /// Pool of rows under the right panel, reused in the same way as the range tabs.
    /// </summary>
    private List<ServerListBox> m_serverList;

    private ILoginSysCallback m_callBack;

    public ServerSelectPanel(GameObject panelGO, GameObject serverRange, GameObject serverList, ILoginSysCallback callBack)
    {
        m_serverSelectPanel = panelGO;

        m_callBack = callBack;

        m_serverRangePrefab = serverRange;
        m_serverListPrefab = serverList;

        GameObject go = TGCommonFunc.GetGameObjectByName(m_serverSelectPanel, m_recommendBtnName);
        m_commendServer = new ServerRangeBox(go, RecommendServerClick);

        m_leftPanel = TGCommonFunc.GetGameObjectByName(m_serverSelectPanel, m_leftPanelName);
        m_leftScrollView = m_leftPanel.GetComponent<UIScrollView>();
        m_leftGrid = m_leftPanel.GetComponent<UIGrid>();

        m_rangeBoxList = new List<ServerRangeBox>();

        m_rightBottomPanel = TGCommonFunc.GetGameObjectByName(m_serverSelectPanel, m_rightBottomPanelName);
        m_rightScrollView = m_rightBottomPanel.GetComponent<UIScrollView>();
        m_rightGrid = m_rightBottomPanel.GetComponent<UIGrid>();

        m_serverList = new List<ServerListBox>();

        GameObject backBtn = TGCommonFunc.GetGameObjectByName(m_serverSelectPanel, "Sprite_BackBtn");
        TGCommonFunc.AddBtnMsg(backBtn, BackBtnClick, UIButtonMsg.Trigger.OnClick);
    }

    public void ShowServerRangeList(List<ServerRangeBoxData> rangeDataList)
    {
        for (int i = 0; i < rangeDataList.Count; i++)
        {
            if (i >= m_rangeBoxList.Count)
            {
                // New tabs are cloned into the left panel only when the data outgrows the pool.
                // For example, 8 existing tabs and 5 entries reuse 5 tabs and hide the other 3.
                m_rangeBoxList.Add(new ServerRangeBox(PubMethod.GetInstanceGobyPrefab(m_serverRangePrefab, m_leftPanel), ServerRangeClick));
            }

            m_rangeBoxList[i].SetData(rangeDataList[i]);
        }

        for (int i = rangeDataList.Count; i < m_rangeBoxList.Count; i++)
        {
            m_rangeBoxList[i].Hide();
        }

        // Once the grid finishes laying out the visible tabs, the scroll view is reset to its
        // start. Setting repositionNow makes this happen on the grid's next update.
        m_leftGrid.onReposition = m_leftScrollView.ResetPosition;
        m_leftGrid.repositionNow = true;
    }

    /// <summary>
    /// Finds the first pooled tab whose current MinServerId equals serverId and replaces its data
    /// only if that tab is active, so hidden leftovers are not revealed. The search stops at the
    /// first match either way.
    /// </summary>
    public void SetSpecialRange(int serverId, ServerRangeBoxData boxData)
    {
        for(int i = 0; i < m_rangeBoxList.Count; ++i)
        {
            if(m_rangeBoxList[i].BoxData.MinServerId == serverId)
            {
                if(m_rangeBoxList[i].BoxGO.activeSelf)
                {
                    m_rangeBoxList[i].SetData(boxData);
                }
                break;
            }
        }
    }

    public void SerRecommnedRange(ServerRangeBoxData boxData)
    {
        m_commendServer.SetData(boxData);
    }

    public void ShowServerList(List<ServerListData> serverListData)
    {
        for (int i = 0; i < serverListData.Count; i++)
        {
            if (i >= m_serverList.Count)
            {
                // Rows are pooled like the tabs, but their clicks report a ServerId instead of a
                // range start.
                m_serverList.Add(new ServerListBox(PubMethod.GetInstanceGobyPrefab(m_serverListPrefab, m_rightBottomPanel), ServerListClick));
            }

            m_serverList[i].SetData(serverListData[i]);
        }

        for (int i = serverListData.Count; i < m_serverList.Count; i++)
        {
            m_serverList[i].Hide();
        }

        m_rightGrid.onReposition = m_rightScrollView.ResetPosition;
        m_rightGrid.repositionNow = true;
    }

    /// <summary>
    /// Show and Active both use the box's own active flag.
    /// </summary>
    public void Show(bool show)
    {
        m_serverSelectPanel.SetActive(show);
    }

    public bool Active()
    {
        return m_serverSelectPanel.activeSelf;
    }


    /// <summary>
    /// These handlers pass on the index they receive from the box wrappers unchanged.
    /// </summary>
    void ServerRangeClick(int index)
    {
        m_callBack.ServerRangeClick(index);
    }

    void ServerListClick(int index)
    {
        m_callBack.ServerListClick(index);
    }

    void RecommendServerClick(int index)
    {
        m_callBack.RecommendServerClick(index);
    }

    void AllServerClick(int index)
    {
        m_callBack.AllServerClick(index);
    }

    /// <summary>
    /// Forwards to BackToEnterGame. This class does not hide itself here.
    /// </summary>
    void BackBtnClick(GameObject btnGO)
    {
        m_callBack.BackToEnterGame();
    }
}
