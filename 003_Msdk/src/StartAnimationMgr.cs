/*
 * Instantiates the start prefab under a parent, waits the length of its animation clip, then calls
 * the finish callback and destroys the instance.
 */
using UnityEngine;
using System.Collections;
using Config;
using System;



public class StartAnimationMgr
{
    GameObject m_gameObject;
    Action m_finishCall;

    public StartAnimationMgr(GameObject parent, Action finishCall)
    {
        m_finishCall = finishCall;

        m_gameObject = PubMethod.GetInstanceGObyPath("StartPrefab/StartPrefab",parent);
        UIPanel up = m_gameObject.GetComponent<UIPanel>();
        Animation ani = m_gameObject.GetComponent<Animation>();

        // The wait runs as a coroutine on the prefab's own panel.
        up.StartCoroutine(TimeDown(ani.clip.length));
        
    }

    IEnumerator TimeDown(float timeLength)
    {
        yield return new WaitForSeconds(timeLength);
        m_finishCall();
        // Waits one more frame after the callback before destroying the prefab.
        yield return 1;
        GameObject.Destroy(m_gameObject);
        m_gameObject = null;
    }
}
