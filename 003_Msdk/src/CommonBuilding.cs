/*
 * Collects the world positions of children named Node0, Node1 and so on under PathNodes, keyed by
 * their number. GetPathNodes hands out the dictionary itself, so callers share it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonBuilding
{
    public CommonBuilding(GameObject go)
    {
        m_pathNodeDic = new Dictionary<int, Vector3>();
        m_pathRoot = TGCommonFunc.GetGameObjectByName(go, "PathNodes");
        if (m_pathRoot != null)
        {
            List<GameObject> listResult = TGCommonFunc.GetGameObjectsByName(m_pathRoot, "Node");
            // Index i runs only up to the number of nodes found, and missing numbers are skipped.
            // Example: with Node0 and Node2, only key 0 is stored, because Node2 is never searched
            // for.
            for (int i = 0; i < listResult.Count; i++)
            {
                GameObject targetObj = null;
                for (int j = 0; j < listResult.Count; j++)
                {
                    if (listResult[j].name == "Node" + (i).ToString())
                    {
                        targetObj = listResult[j];
                        break;
                    }
                }
                if (targetObj != null)
                {
                    m_pathNodeDic[i] = new Vector3(targetObj.transform.position.x, targetObj.transform.position.y, targetObj.transform.position.z);
                }
            }
        }
    }

    public Dictionary<int, Vector3> GetPathNodes()
    {
        return m_pathNodeDic;
    }

    public void Uninitiate()
    {
        
    }

    #region Fields
    private GameObject m_pathRoot;
    private Dictionary<int, Vector3> m_pathNodeDic;
    #endregion
}
