/*
 * Drives the rune list in the function bag: one FuwenFunctionItemUI per data entry, instantiated
 * under the scroll view, whose grid lays them out. SetFuwenFuncList keeps the existing items when
 * the count matches and only rebinds their data; otherwise it destroys them all and a coroutine on
 * the core object builds new ones. After a rebuild a second coroutine repositions the grid and
 * resets the scroll view a few frames later. Item clicks pass the rune ID to the owner's callback
 * and then advance the guide.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using static GameClient;
using Protocol;

public class FuwenFunctionBagUI
{
    const string m_functionItemPath = "FuWenSys/FuwenFunctionUI/FuWenFuncItem";

    const string m_scrollViewStr = "ScrollView";

    GameObject m_ui;

    UIScrollView m_scrollView;

    UIGrid m_grid;

    List<FuwenFunctionItemUI> m_itemList;

    Action<int> m_callBack;

    UIPlayTween m_playTween;

    public FuwenFunctionBagUI(GameObject go,Action<int> callBack)
    {
        m_callBack = callBack;
        m_ui = go;
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_ui, m_scrollViewStr);
        m_grid = m_scrollView.gameObject.GetComponent<UIGrid>();
        m_itemList = new List<FuwenFunctionItemUI>();
        m_playTween = m_ui.GetComponent<UIPlayTween>();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="dataList"></param>
    public void SetFuwenFuncList(List<FuwenFunctionItemData> dataList)
    {
        bool bNeedReset = false;
        if (m_itemList == null)
        {
            m_itemList = new List<FuwenFunctionItemUI>();
        }
        // Only a change in count causes a rebuild; a list of the same length with different runes
        // reuses the existing item objects.
        if (m_itemList.Count != dataList.Count)    //data改变，或不存在时
        {
            if (m_itemList.Count > 0)
            {
                for (int i = 0; i < m_itemList.Count; i++)
                {
                    m_itemList[i].Destroy();
                    m_itemList[i] = null;
                }
                m_itemList.Clear();
            }
            bNeedReset = true;
        }

        // The coroutine runs on the core object, since this class is not a MonoBehaviour.
        EldaRaCore.GetIntance().StartCoroutine(NewFunwenFunctionItemUI(dataList, bNeedReset));
    }

    IEnumerator<int> NewFunwenFunctionItemUI(List<FuwenFunctionItemData> dataList, bool needReset)
    {
        if (needReset && m_itemList.Count > 0)
        {
            yield return 0;
        }

        for (int i = 0; i < dataList.Count; i++)
        {
            // Example: after a clear with three entries, each pass adds one item named "0", "1",
            // "2" and binds entry i; with equal counts the loop only rebinds.
            if (m_itemList.Count != dataList.Count)    //data改变，或不存在时
            {
                var go = PubMethod.GetInstanceGObyPath(m_functionItemPath, m_scrollView.gameObject);
                if (go == null)
                {
                    continue;
                }
                go.name = i.ToString();
                FuwenFunctionItemUI ui = new FuwenFunctionItemUI(go, OnSelectItem);
                m_itemList.Add(ui);
            }
            m_itemList[i].SetData(dataList[i]);
        }
        // Layout is redone only after a rebuild; plain rebinding leaves item positions as they
        // are.
        if (needReset)
            EldaRaCore.GetIntance().StartCoroutine(WaitForTime());
        else
            Debug.Log("needReset=false");

    }

    /// <summary>
    /// Each yielded int waits one frame, so the grid repositions after two frames and the scroll
    /// view resets two frames after that, once the grid has moved the new items.
    /// </summary>
    IEnumerator<int> WaitForTime()
    {
        yield return 0;

        yield return 1;
        m_grid.Reposition();
        yield return 2;

        yield return 3;
        m_scrollView.ResetPosition();
    }

    /// <summary>
    /// Unlike WaitForTime, the grid repositions on its next update while the scroll view resets at
    /// once.
    /// </summary>
    public void Reset()
    {
        m_grid.repositionNow = true;
        m_scrollView.ResetPosition();
    }

    void OnSelectItem(int fuwenId)
    {
        if (m_callBack != null)
        {
            m_callBack(fuwenId);
        }
        // The guide advances on every selection, even when no callback is set.
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    public void PlayTween(bool forward)
    {
        m_playTween.Play(forward);
    }
}
