/*
 * Builds and fills the badge selection window. The constructor loads the window prefab
 * asynchronously. OverLoadBundle then instantiates it under the UI camera, wires both close
 * controls and replays any list that arrived before the load. SetBadgeList shows the window and
 * starts the AddBadgeList coroutine on the core object. That coroutine reuses existing
 * FamilyBadgeInfo cells, creates missing ones one per frame and hides surplus ones.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EVDEFEN.Data;
using UnityEngine;
using UObject = UnityEngine.Object;

public class FamilyBadgeUI
{
    private const string m_badegUIPath = "FamilySys/FamilyListSys/FamilyBadgeUI";
    GameObject m_ui;

    const string m_closeBgBtnStr = "Button_Background";
    const string m_clostBtnStr = "Button_Close";
    const string m_scrollViewStr = "ScrollView";

    public const string m_badgeInfoPath = "FamilySys/FamilyListSys/BadgeInfo";

    public const string m_badgeSprStr = "Sprite_Badge";

    GameObject m_scrollView;

    List<FamilySysBadgeData> m_badgeList;

    List<FamilyBadgeInfo> m_badgeUIList = null;

    Action<int> m_callBack = null;

    /// <summary>
    /// Set when SetBadgeList is called before the prefab has loaded; m_badgeList then holds the
    /// list to show once the load completes.
    /// </summary>
    bool m_showPending = false;

    public FamilyBadgeUI(Action<int> callBack)
    {
        m_callBack = callBack;
        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(
            m_badegUIPath, AssetType.AT_Ui, OverLoadBundle);
    }

    private void OverLoadBundle(UObject bundle, params object[] _params)
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        m_ui = PubMethod.GetInstanceGobyPrefab((GameObject)bundle, parent);

        m_badgeUIList = new List<FamilyBadgeInfo>();

        m_scrollView = TGCommonFunc.GetGameObjectByName(m_ui, m_scrollViewStr);

        GameObject close = TGCommonFunc.GetGameObjectByName(m_ui, m_closeBgBtnStr);

        TGCommonFunc.AddBtnMsg(close, delegate (GameObject obj)
        {
            SetActive(false);
        });

        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_clostBtnStr);

        TGCommonFunc.AddBtnMsg(closeBtn, delegate (GameObject obj)
        {
            SetActive(false);
        });

        // Replays the list stored during the load. Each earlier call overwrote the stored list, so
        // only the last one is shown.
        if (m_showPending)
        {
            m_showPending = false;
            SetBadgeList(m_badgeList);
        }
    }

    public void Destroy()
    {
        // This stops every coroutine running on the core object, not only AddBadgeList. Destroying
        // m_ui also destroys the badge cells under it.
        EldaRaCore.GetIntance().StopAllCoroutine();
        if (m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    public void SetBadgeList(List<FamilySysBadgeData> badgeList)
    {
        if (m_ui == null)
        {
            m_showPending = true;
            m_badgeList = badgeList;
            return;
        }
        // The window is shown even for a null or empty list. Such a list is only logged, and the
        // old cells stay as they were.
        SetActive(true);
        if (badgeList == null || badgeList.Count == 0)
        {
            EldaRaCore.LogError("badgeList is null or empty!!");
            return;
        }

        m_badgeList = badgeList;
        EldaRaCore.GetIntance().StartCoroutine(AddBadgeList());
    }

    IEnumerator AddBadgeList()
    {
        // Example: with 2 cells and 5 badges, cells 0 and 1 are updated and cells 2 to 4 are
        // created. With 5 cells and 2 badges, cells 2 to 4 receive null and hide.
        if (m_badgeUIList.Count < m_badgeList.Count)
        {
            for (int i = 0; i < m_badgeList.Count; ++i)
            {
                if (i < m_badgeUIList.Count)
                {
                    m_badgeUIList[i].SetBadgeData(m_badgeList[i]);
                }
                else
                {
                    FamilyBadgeInfo info = new FamilyBadgeInfo(m_scrollView, m_badgeList[i], m_callBack);

                    m_badgeUIList.Add(info);

                    // After each new cell, the grid is asked to reposition and the coroutine waits
                    // a frame. The cell's own data is applied later, when its prefab load
                    // completes.
                    m_scrollView.GetComponent<UIGrid>().repositionNow = true;
                    yield return 1;
                }
            }
        }
        else
        {
            for (int i = 0; i < m_badgeUIList.Count; ++i)
            {
                FamilySysBadgeData data = null;
                if (i < m_badgeList.Count)
                {
                    data = m_badgeList[i];
                }

                m_badgeUIList[i].SetBadgeData(data);
            }
        }

        yield return 1;
    }

    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
    }
}
