/*
 * Builds and tracks the robber NPCs in the family lobby scene. InitRobberPath instantiates a path
 * root under the scene object and collects its children as spawn points. RefreshRobber tears
 * everything down, rebuilds that list when needed, and creates one RobberItem per server robber
 * record at the spawn point given by its pos_id. Name lookups, status changes and DestoryAllNpc
 * all work on the shared m_allRobberList, which stays null until the first refresh.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class FamilyRobberNpcMgr
{
    GameObject m_sceneGO;
    GameObject m_robberGo;

    /// <summary>
    /// Spawn points in the child order of the instantiated path root; a robber's pos_id indexes
    /// this list directly, so pos_id 2 is the third child.
    /// </summary>
    List<GameObject> m_allRobberPathList;
    List<RobberItem> m_allRobberList;


    
    /// <summary>
    /// Set by FamilyRobberSys to its GetUObject when it creates this manager.
    /// </summary>
    public GetTheSysUObj m_getUObjCal;

    public delegate void GetTheSysUObj(out UnityEngine.Object robber, out UnityEngine.Object attack);

    public FamilyRobberNpcMgr()
    {

    }
    /// <summary>
    /// AutoCheckPath must find a scene object first, because the path prefab is instantiated under
    /// m_sceneGO. Points are appended to any existing list rather than replacing it.
    /// </summary>
    public void InitRobberPath()
    {
        if (m_allRobberPathList == null)
        {
            m_allRobberPathList = new List<GameObject>();
        }

        AutoCheckPath();

        m_robberGo = PubMethod.GetInstanceGObyPath(RobberConstPath.RobberPath, m_sceneGO);


        for (int i = 0, iMax = m_robberGo.transform.childCount; i < iMax; i++)
        {
            var tmpIcon = m_robberGo.transform.GetChild(i);
            // Each spawn point is scaled by 3, so a robber placed under it with unit local scale
            // appears three times larger.
            tmpIcon.transform.localScale = new Vector3(3, 3, 3);
            
            m_allRobberPathList.Add(tmpIcon.gameObject);
        }

    }
    public void RefreshRobber()
    {
        // Clearing first also nulls the path list whenever the path root existed. That forces
        // InitRobberPath below to instantiate a fresh root.
        DestoryAllNpc();

        if (m_allRobberPathList == null)
        {
            InitRobberPath();
        }
        if (m_allRobberList == null)
        {
            m_allRobberList = new List<RobberItem>();
        }

        List<SFamily_RobberInfo> tmpRobber = game_client_.family_robbers;



        for (int i = 0, iMax = tmpRobber.Count; i < iMax; i++)
        {
            SFightFieldData field = game_client_.getFieldData(tmpRobber[i].node_id);
            SFamily_RobberInfo tmpInfo = null;
            tmpInfo = tmpRobber[i];
            // A robber whose node_id has no field data is skipped entirely, including the
            // fighting-player update below.
            if (field == null)
            {
                continue;
            }

            // pos_id must be a valid index into the spawn list or this throws. An is_primary_
            // value of 1 selects the primary robber prefab.
            RobberItem item = new RobberItem(tmpInfo.robber_id, field.icon_, (RobberStatus)tmpInfo.robber_state, m_allRobberPathList[tmpInfo.pos_id], field.is_primary_ == 1);
            if (item != null)
            {
                item.ChangeStatus((RobberStatus)tmpInfo.robber_state);
                m_allRobberList.Add(item);
            }

            // The challenging player's lobby avatar is flagged as fighting only when robber_state
            // is 1.
            LobbyPlayerBase tmpPlayerBase = CommonBuildingsMgr.getInstance().GetOtherPlayerBase(tmpInfo.fight_playerID, TGEnum.PlayerSceneEnum.FamilyPlayer);
           
            if (tmpPlayerBase != null)
            {
                tmpPlayerBase.IsFighting((tmpInfo.robber_state == 1));
            }
        }
       
    }
    public void AutoCheckPath()
    {
        if (null == m_sceneGO)
        {
            m_sceneGO = GameObject.Find("Scene_Dating");
        }

        // When Scene_Dating is absent, an object named RobberPath becomes the parent for the path
        // prefab.
        if (null == m_robberGo && m_sceneGO == null)
        {
            m_sceneGO = GameObject.Find("RobberPath");
        }

    }
    public void ChangeSingleStatusById(int ID , RobberStatus Status)
    {
        if (m_allRobberList == null)
        {
            return;
        }


        for (int i = 0; i < m_allRobberList.Count; i++)
        {
            if (m_allRobberList[i].m_id == ID)
            {
                m_allRobberList[i].ChangeStatus(Status);
            }
        }
    }
    /// <summary>
    /// Matches against the GameObject name, which RobberItem sets to "Robber" plus the id. Returns
    /// -1 when no robber matches or the list is null.
    /// </summary>
    public int GetSingleItemIdByName(string name)
    {
        if (m_allRobberList != null)
        {
            for (int i = 0; i < m_allRobberList.Count; i++)
            {
                if (name == m_allRobberList[i].GetName())
                {
                    return m_allRobberList[i].m_id;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Unknown names and a null list return true, so callers treat an unmatched robber as busy.
    /// </summary>
    public bool IsFightingByName(string name)
    {
        if (m_allRobberList != null)
        {
            for (int i = 0; i < m_allRobberList.Count; i++)
            {
                if (name == m_allRobberList[i].GetName())
                {
                    return m_allRobberList[i].m_status == RobberStatus.Fighting;
                }
            }
        }

        return true;
    }

    public void DestoryAllNpc()
    {

        if (m_allRobberList != null)
        {
            for (int i = 0; i < m_allRobberList.Count; i++)
            {
                m_allRobberList[i].Destory();
            }
            // Nulling the list makes RefreshRobber allocate a new one and makes the lookups fall
            // through to their defaults.
            m_allRobberList = null;
        }

        if (null != m_robberGo)
        {
            GameObject.Destroy(m_robberGo);

            // The scene reference and spawn list are dropped together with the path root. The next
            // InitRobberPath therefore searches the scene again and rebuilds the points.
            m_sceneGO = null;
            m_robberGo = null;
            m_allRobberPathList = null;
        }
    }

}
