/*
 * Wraps one robber NPC placed under a spawn point. The constructor instantiates the primary or
 * normal robber prefab, sets up its lobby NPC display, and registers it with the lobby scene under
 * the name "Robber" plus its id. Status changes toggle the fighting warning. Destory removes the
 * instance and resets the id and status.
 */
using static GameClient;
using ProtoBuf;
using UnityEngine;

public class RobberItem
{
    private GameObject m_robberParenGo;
    private GameObject m_robberGoNpc;
    private LobbyNpc m_lobbyNpc;

    /// <summary>
    /// Set only in the constructor's UI branch, so an item built with isUI false keeps -1 and its
    /// prefab name.
    /// </summary>
    public int m_id = -1;
    public RobberStatus m_status = RobberStatus.Null;

    public RobberItem(int id, string type, RobberStatus status, GameObject ParentGo, bool isPrimary, bool isUI = true)
    {
        m_robberParenGo = ParentGo;

        m_status = status;


        if (isPrimary)
        {
            m_robberGoNpc = PubMethod.GetInstanceGObyPath("Npc_Home_Robber1", ParentGo);
        }
        else
        {
            m_robberGoNpc = PubMethod.GetInstanceGObyPath(RobberConstPath.RobberName, ParentGo);
        }

        // Setup needs both a created instance and isUI.
        if (null != m_robberGoNpc && isUI)
        {
            m_robberGoNpc.transform.localPosition = Vector3.zero;
            m_robberGoNpc.transform.localScale = Vector3.one;
            m_lobbyNpc = TGCommonFunc.AddSingleComponent<LobbyNpc>(m_robberGoNpc);

            if (isPrimary)
            {
                m_lobbyNpc.Init(type, CommonBuildingsMgr.getInstance().Get3DCamera(), NpcData.GetInfo("Npc_Home_Robber1"));
            }
            else
            {
                m_lobbyNpc.Init(type, CommonBuildingsMgr.getInstance().Get3DCamera(), NpcData.GetInfo("Npc_Home_Robber"));
            }

            m_lobbyNpc.SetPosition(m_robberGoNpc.transform.position);
            m_lobbyNpc.ShowWarning(false, false);
            m_lobbyNpc.SetWarningOffsetAndSize(new Vector3(0f, -1f, 0), new Vector3(0.6f, 0.6f, 0.6f));
            m_lobbyNpc.ShowUiObj(true);
            m_lobbyNpc.SetLabelColor(Color.red);
            m_id = id;
            // This name is the key FamilyRobberNpcMgr matches on to find the robber's id.
            m_robberGoNpc.name = "Robber" + m_id;

            LobbySceneMgr.GetInstance().CheckNpc(m_robberGoNpc.name, m_lobbyNpc);
            LobbySceneMgr.GetInstance().AddLobbyNpc(m_robberGoNpc.name, m_lobbyNpc);
        }
    }

    public void ShowAttackUI(bool show)
    {
        if (null != m_lobbyNpc)
        {
            m_lobbyNpc.ShowWarning(false, show);
        }
    }

    public void ChangeStatus(RobberStatus status)
    {
        m_status = status;

        if (null != m_lobbyNpc)
        {
            // The warning is visible only in the Fighting state.
            m_lobbyNpc.ShowWarning(false, status == RobberStatus.Fighting);
        }
    }
    
    public void Destory()
    {
        if (m_robberGoNpc != null)
        {
            GameObject.Destroy(m_robberGoNpc);
            m_robberGoNpc = null;
        }

        if (m_robberParenGo != null)
        {
            m_robberParenGo = null;
        }

        // After the reset, lookups by id ignore this item, and GetName returns an empty string
        // because the instance is gone.
        m_id = -1;
        m_status = RobberStatus.Null;

        if (m_lobbyNpc != null)
        {
            m_lobbyNpc.DestroyAll();
        }
    }

    public string GetName()
    {
        if (null != m_robberGoNpc)
        {
            return m_robberGoNpc.name;
        }

        return string.Empty;
    }
}
