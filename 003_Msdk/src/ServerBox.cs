/*
 * Wraps the prefab instances shown on the server selection screen. ServerRangeBox is a clickable
 * range tab with a highlight background that reports its range's MinServerId on click.
 * ServerListBox is one row holding two ServerBox children. It fills them from a ServerListData
 * and, on click, finds which child was hit and reports that server's ServerId. ServerBox fills
 * three labels in one colour and turns off its collider for negative ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class ServerRangeBox
{
    private const string m_rangeLabelName = "Label_ServerRange";
    private const string m_checkBgName = "Sprite_LeftBg";

    private GameObject m_boxGO;
    private UILabel m_rangeLabel;
    private GameObject m_checkBg;

    private ServerRangeBoxData m_boxData;
    /// <summary>
    /// Receives the MinServerId of the current data, or 0 if SetData has not been called yet.
    /// </summary>
    private System.Action<int> m_clickCall;

    public ServerRangeBox(GameObject boxGO, System.Action<int> clickCall)
    {
        m_boxGO = boxGO;
        m_clickCall = clickCall;

        TGCommonFunc.AddBtnMsg(m_boxGO, OnBtnClick, UIButtonMsg.Trigger.OnClick);

        m_rangeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_rangeLabelName);
        m_checkBg = TGCommonFunc.GetGameObjectByName(m_boxGO, m_checkBgName);
    }

    void OnBtnClick(GameObject go)
    {
        int minIndex = 0;
        if (m_boxData != null)
            minIndex = m_boxData.MinServerId;

        m_clickCall(minIndex);
    }

    public void SetData(ServerRangeBoxData boxData)
    {
        // Always reactivates the box, which undoes an earlier Hide.
        m_boxGO.SetActive(true);

        m_boxData = boxData;

        // Label examples: MinIndex "1" with MaxIndex "10" gives "1-10", and an equal or empty
        // MaxIndex gives "1". An empty MinIndex leaves the previous label text in place.
        if (!string.IsNullOrEmpty(m_boxData.MinIndex))
        {
            string maxIndex = string.Empty;

            if (!string.IsNullOrEmpty(m_boxData.MaxIndex) && !m_boxData.MinIndex.Equals(m_boxData.MaxIndex))
            {
                maxIndex = "-" + m_boxData.MaxIndex;
            }

            m_rangeLabel.text = m_boxData.MinIndex + maxIndex;
        }

        // The highlight background follows Check whether or not the label changed.
        m_checkBg.SetActive(m_boxData.Check);
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }

    #region 提供外部访问成员变量
    public GameObject BoxGO
    {
        get { return m_boxGO; }
    }

    public ServerRangeBoxData BoxData
    {
        get { return m_boxData; }
    }
    #endregion
}

public class ServerListBox
{
    private const string m_severBoxPre = "LastServerBox";
    /// <summary>
    /// Children are looked up as LastServerBox0 and LastServerBox1, and SetData indexes both
    /// directly.
    /// </summary>
    private const int m_eachCount = 2;

    private GameObject m_listGO;
    private List<ServerBox> m_boxList;

    private System.Action<int> m_onBoxClick;

    public ServerListBox(GameObject listGO, System.Action<int> onBoxClick)
    {
        m_onBoxClick = onBoxClick;
        m_listGO = listGO;

        m_boxList = new List<ServerBox>();

        for (int i = 0; i < m_eachCount; i++)
        {
            GameObject go = TGCommonFunc.GetGameObjectByName(m_listGO, m_severBoxPre + i);
            TGCommonFunc.AddBtnMsg(go, OnBoxClick, UIButtonMsg.Trigger.OnClick);
            ServerBox box = new ServerBox(go);
            m_boxList.Add(box);
        }
    }

    public void SetData(ServerListData boxDataList)
    {
        m_listGO.SetActive(true);

        // The first box is always filled. The second is hidden and shown again only when BoxData1
        // is set, so a row can hold a single server.
        m_boxList[0].SetData(boxDataList.BoxData0);

        m_boxList[1].Hide();

        if(boxDataList.BoxData1 != null)
        {
            m_boxList[1].SetData(boxDataList.BoxData1);
        }
    }

    public void Hide()
    {
        m_listGO.SetActive(false);
    }

    void OnBoxClick(GameObject go)
    {
        for(int i = 0; i < m_boxList.Count; i++)
        {
            if(m_boxList[i].BoxGO == go)
            {
                // Compares the clicked object with each box, reports the first match's ServerId
                // and stops.
                m_onBoxClick.Invoke(m_boxList[i].BoxData.ServerId);
                break;
            }
        }
    }
}

public class ServerBox
{
    private const string m_serverNoName = "Label_ServerNo";
    private const string m_serverNameName = "Label_ServerName";
    private const string m_serverStateName = "Label_ServerState";

    private GameObject m_boxGO;
    private UILabel m_serverNo;
    private UILabel m_serverName;
    private UILabel m_serverState;

    private BoxCollider2D m_collider;
    private ServerBoxData m_boxData;

    public ServerBox(GameObject boxGO)
    {
        m_boxGO = boxGO;

        m_collider = m_boxGO.GetComponent<BoxCollider2D>();
        m_serverNo = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_serverNoName);
        m_serverName = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_serverNameName);
        m_serverState = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, m_serverStateName);
    }

    public void SetData(ServerBoxData boxData)
    {
        m_boxData = boxData;

        m_boxGO.SetActive(true);

        if(m_collider != null)
        {
            // A negative ServerId disables the collider so the box stops receiving clicks. A box
            // without a BoxCollider2D is left as it was.
            m_collider.enabled = boxData.ServerId < 0 ? false : true;
        }

        m_serverNo.text = m_boxData.ServerNo;
        m_serverName.text = m_boxData.ServerName;
        m_serverState.text = m_boxData.ServerState;

        m_serverNo.color = m_boxData.ShowColor;
        m_serverName.color = m_boxData.ShowColor;
        m_serverState.color = m_boxData.ShowColor;
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }

    #region 提供外部访问成员变量
    public GameObject BoxGO
    {
        get { return m_boxGO; }
    }

    public ServerBoxData BoxData
    {
        get { return m_boxData; }
    }
    #endregion
}
