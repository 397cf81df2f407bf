/*
 * Pools crop objects in one queue per resource path, reusing deactivated instances before loading
 * and instantiating new ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class FarmCropPool
{
    private Dictionary<string, Queue<GameObject>> m_cropDic;
    public FarmCropPool()
    {
        m_cropDic = new Dictionary<string, Queue<GameObject>>();
    }

    public GameObject GetCrop(string name)
    {
        Queue<GameObject> q;
        if (m_cropDic.TryGetValue(name, out q))
        {
            if (q.Count > 0)
            {
                GameObject go = q.Dequeue();
                go.SetActive(true);

                return go;
            }
            else
            {
                return Create(name);
            }
        }
        else
        {
            return Create(name);
        }
    }

    /// <summary>
    /// Returns null when the resource is missing. The copy is renamed to the path, so ReCycle files
    /// it under the same key that GetCrop looks up.
    /// </summary>
    private GameObject Create(string name)
    {
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject go = resMgr.GetResourceByPath<GameObject>(name);
        if (null != go)
        {
            GameObject copy = Object.Instantiate(go) as GameObject;
            copy.name = name;
            return copy;
        }

        return null;
    }

    /// <summary>
    /// 回收物体
    /// </summary>
    public void ReCycle(GameObject go)
    {
        if (null != go)
        {
            if (!m_cropDic.ContainsKey(go.name))
            {
                m_cropDic[go.name] = new Queue<GameObject>();
            }
            go.SetActive(false);

            m_cropDic[go.name].Enqueue(go);
        }
    }
}
