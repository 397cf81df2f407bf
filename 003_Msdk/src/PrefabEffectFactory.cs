/*
 * Keeps one ResourcePool per prefab name, all under a shared "PrefabFactory" parent. Pools are
 * built up front from the constructor list, or on first request in GetPrefabEffect. Pool size
 * comes from the PrefabMaxCount table, defaults to 2 and is capped at effectMax. GetPrefabEffect
 * hands out instances, and DestroyPrefabEffect returns one to the pool matching its name.
 * ReCycleAll returns every active instance, while Uninitiate destroys all pooled objects and the
 * parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefabEffectFactory 
{
    /// <summary>
    /// Upper limit on the preloaded instances per prefab; a larger table value is cut down to this.
    /// </summary>
    private int effectMax = 6;

    /// <summary>
    /// prefab 预设资源缓冲池
    /// </summary>
    private Dictionary<string, ResourcePool> m_prefabEffects;

    /// <summary>
    /// 特效 工厂
    /// </summary>
    private GameObject m_parentGameObject;

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="prefabEffects"></param>
    public PrefabEffectFactory(List<string> prefabEffects) 
    {
        m_parentGameObject = new GameObject();
        m_parentGameObject.name = "PrefabFactory";

        m_prefabEffects = new Dictionary<string, ResourcePool>();

        //读取配置表格
        PrefabMaxCount countMap = TGLocalDataManager.GetLocalDataMap<PrefabMaxCount>();

        // A null or empty list builds no pools; every pool is then created on demand.
        if (prefabEffects != null && prefabEffects.Count > 0)
        {
            for (int i = 0; i < prefabEffects.Count; i++)
            {
                GameObject go = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<GameObject>(prefabEffects[i]);
                if (go != null)
                {
                    // Sizing example: no table entry gives 2, and an entry of 10 becomes 6. An
                    // entry of 0 passes here, and ResourcePool then raises it to 2.
                    int maxCount = 2;
                    if (countMap != null && countMap.m_prefabMaxCount.ContainsKey(prefabEffects[i]))
                    {
                        maxCount = countMap.m_prefabMaxCount[prefabEffects[i]];
                        if (maxCount >= effectMax)
                        {
                            maxCount = effectMax;
                        }
                    }
                    // A name listed twice makes Dictionary.Add throw.
                    m_prefabEffects.Add(prefabEffects[i],new ResourcePool(go,maxCount, m_parentGameObject));
                }
                else
                {
                    // Prefabs the resource manager cannot find are logged and skipped.
                    EldaRaCore.LogError( "Debug  :prefabEffect:  " + prefabEffects[i]);
                }
            }
        }
    }
    
    /// <summary>
    /// 销毁
    /// </summary>
    public void Uninitiate()
    {
        foreach (KeyValuePair<string, ResourcePool> kv in m_prefabEffects)
        {
            // Each pool destroys its instances before the dictionary is cleared and the parent is
            // destroyed.
            kv.Value.Uninitiate();
        }
        m_prefabEffects.Clear();
        GameObject.Destroy(m_parentGameObject);
    }

    /// <summary>
    /// 根据名称获取特效
    /// </summary>
    /// <param name="effectName"></param>
    /// <returns></returns>
    public GameObject GetPrefabEffect( string effectName)
    {
        GameObject effectGO = null;
        if (m_prefabEffects.ContainsKey(effectName))
        {
            ResourcePool pool = m_prefabEffects[effectName];
            if (pool != null)
            {
                // The pool returns an instance even when every preloaded one is in use, because it
                // instantiates an extra one.
                effectGO = pool.ActiveGameObject();
            }
        }
        else
        {
            // An unknown name gets a pool sized by the same rules as in the constructor, and its
            // first instance is returned. A missing prefab is logged and yields null.
            PrefabMaxCount countMap = TGLocalDataManager.GetLocalDataMap<PrefabMaxCount>();
            GameObject go =EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<GameObject>(effectName);
            if (go != null)
            {
                int maxCount = 2;
                if (countMap != null && countMap.m_prefabMaxCount.ContainsKey(effectName))
                {
                    maxCount = countMap.m_prefabMaxCount[effectName];
                    if (maxCount >= effectMax)
                    {
                        maxCount = effectMax;
                    }
                }
                m_prefabEffects.Add(effectName, new ResourcePool(go, maxCount, m_parentGameObject));

                ResourcePool pool = m_prefabEffects[effectName];
                if (pool != null)
                {
                    effectGO = pool.ActiveGameObject();
                }
            }
            else
            {
                EldaRaCore.LogError("Debug  :prefabEffect:  " + effectName);
            }
        }

        return effectGO;
    }

    /// <summary>
    /// 销毁预设特效
    /// </summary>
    /// <param name="go"></param>
    public void DestroyPrefabEffect(GameObject go)
    {
        // The pool is found by the object's name, which ResourcePool sets to the prefab name. A
        // renamed object, or one with no matching pool, is ignored.
        if (go != null && m_prefabEffects.ContainsKey(go.name))
        {
            ResourcePool pool = m_prefabEffects[go.name];
            if (pool != null)
            {
                pool.InActiveGameObject(go);
            }
        }
    }

    /// <summary>
    /// 进入缓冲池
    /// </summary>
    public void ReCycleAll()
    {
        foreach (KeyValuePair<string, ResourcePool> kv in m_prefabEffects)
        {
            // Every pool returns its active instances, but the pools themselves stay alive for
            // reuse.
            kv.Value.InActiveAll();
        }  
    }
}
