/*
 * Pools instances of one prefab under a holder object named "Pool_" plus the prefab name. Inactive
 * instances wait in a queue, and handed-out ones are tracked in a list. The constructor prebuilds
 * a clamped number of instances. ActiveGameObject takes from the queue, or instantiates more when
 * it is empty. InActiveGameObject and InActiveAll move instances back, reparent them under the
 * holder and deactivate them. Uninitiate destroys every tracked instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResourcePool
{
    //
    //池
    //
    private Queue<GameObject> m_inactitveGameObjects;
    /// <summary>
    /// Instances currently handed out; its count is what GetActiveObjectCount reports.
    /// </summary>
    private List<GameObject> m_actitveGameObjects;

    //空物体
    private GameObject m_poolGameObject;

    //
    //池的物体
    //
    private GameObject m_prefab;

    //
    //构造
    //
	public ResourcePool(GameObject prefab, int count,GameObject parentGameObject)  
	{
        m_prefab = prefab;

        // Keeps the preload size in 2..100; for example, 0 becomes 2 and 150 becomes 100.
        count = Mathf.Clamp(count, 2, 100);

        //
        //有父亲的时候再添加到父亲的下面
        //
        m_poolGameObject = new GameObject();
        m_poolGameObject.name = "Pool_" + prefab.name;
        // Without a parent, the holder stays at the scene root.
        if (parentGameObject != null)
        {
            m_poolGameObject.transform.parent = parentGameObject.transform;
        }
        m_poolGameObject.transform.localPosition = Vector3.zero;
        m_poolGameObject.transform.localScale = Vector3.one;

        //
        //按数量初始化进去
        //
        m_inactitveGameObjects = new Queue<GameObject>();

        //
        //设置池层级
        //
        m_poolGameObject.layer = prefab.layer;
        for (int i = 0; i < count; i++ )
        {
            // Prebuilt copies take the prefab's name, which PrefabEffectFactory uses to find their
            // pool again. They sit inactive under the holder.
            GameObject go = GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            go.name = prefab.name;
            go.transform.parent = m_poolGameObject.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            go.SetActive(false) ;

            m_inactitveGameObjects.Enqueue(go);
        }

        m_actitveGameObjects = new List<GameObject>();
	}

    /// <summary>
    /// 销毁
    /// </summary>
    public void Uninitiate()
    {
        // Both the queued and the active instances are destroyed, and then both collections are
        // emptied.
        foreach(GameObject go in m_inactitveGameObjects)
        {
            GameObject.Destroy(go);
        }
        for (int i = 0; i < m_actitveGameObjects.Count;i++ )
        {
            GameObject.Destroy(m_actitveGameObjects[i]);
        }

        m_inactitveGameObjects.Clear();
        m_actitveGameObjects.Clear() ;
    }



    /// <summary>
    /// 获取当前激活的物体数目
    /// </summary>
    /// <returns></returns>
    public int GetActiveObjectCount()
    {
        return m_actitveGameObjects.Count;
    }

    /// <summary>
    /// 激活对象
    /// </summary>
    public GameObject ActiveGameObject()
    {
        GameObject go = null;

        // The queue hands out first the instance that has waited longest.
        if (m_inactitveGameObjects.Count>0)
        {
            //
            //激活一个，反回出去
            //
            go = m_inactitveGameObjects.Dequeue();
        }
        else
        {
            // Extra instances are made only when the queue is empty. They have no parent until
            // they are returned, and the log line reports how many are in use.
            go = GameObject.Instantiate(m_prefab) as GameObject;
            go.name = m_prefab.name;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;

            EldaRaCore.Log("实例化数量不够m_prefab:  "+m_prefab.name+" 当前正在使用数量 ："+m_actitveGameObjects.Count) ;
        } 
        go.SetActive(true);
        // Instances are tracked as active whichever branch produced them.
        m_actitveGameObjects.Add(go);
        return go;
    }

    /// <summary>
    /// 退活
    /// </summary>
    /// <param name="go"></param>
    public void InActiveGameObject (GameObject go)
    {
        if (go!=null)
        {
            if (m_actitveGameObjects.Contains(go))
            {
                m_actitveGameObjects.Remove(go);
            }

            // The queue check keeps a repeated release from queuing the same object twice.
            if (!m_inactitveGameObjects.Contains(go))
            {
                m_inactitveGameObjects.Enqueue(go);
            }

            //
            //只有当父亲对象不为空的时候再添加
            //
            if (m_poolGameObject!=null)
            {
                // Returned objects are moved back under the holder before being deactivated,
                // including extras created with no parent.
                go.transform.parent = m_poolGameObject.transform;
            }

            go.SetActive(false);
        }

    }

    /// <summary>
    /// 退活所有物体
    /// </summary>
    public void InActiveAll()
    {
        // A copy is iterated because InActiveGameObject removes items from m_actitveGameObjects.
        List<GameObject> cacheActivelGo = new List<GameObject>(m_actitveGameObjects);
        for (int i = 0; i < cacheActivelGo.Count; i++)
        {
            InActiveGameObject(cacheActivelGo[i]);
        }
    }

    /// <summary>
    /// 设置池激活状态
    /// </summary>
    /// <param name="show"></param>
    public void SetPoolGOActive(bool show)
    {
        // Shows or hides all queued instances at once through their shared holder.
        m_poolGameObject.SetActive(show);
    }
}
