/*
 * Shows the family ranking in a UIGrid from a pool of FamilyRankBox rows. ShowRankList fills one
 * row per item and creates rows only as needed. ShowEmpty instead fills four numbered placeholder
 * rows. Both then hide the rows past what they used and ask the grid to lay out again. The pool
 * only grows, so spare rows stay hidden rather than destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyRankScrollView
{
    private const int m_emptyMaxCount = 4;
    private GameObject m_gameObject;
    private GameObject m_familyRankPrefab;

    private UIScrollView m_scrollView;
    private UIGrid m_grid;

    private List<FamilyRankBox> m_rankList;

    public FamilyRankScrollView(GameObject gameObject, GameObject familyRankPrefab)
    {
        m_gameObject = gameObject;
        m_familyRankPrefab = familyRankPrefab;
        
        m_rankList = new List<FamilyRankBox>();
        m_scrollView = m_gameObject.GetComponent<UIScrollView>();
        m_grid = m_gameObject.GetComponent<UIGrid>();
    }

    public void ShowRankList(List<FamilyRankBoxData> dataList, bool repos)
    {
        m_gameObject.SetActive(true);

        int i = 0;
        for (; i < dataList.Count; i ++ )
        {
            if (i == m_rankList.Count)
            {
                // This adds exactly one box, and it lands at index i because i equals the count.
                AddOneBox();
            }
            m_rankList[i].ShowInfo(dataList[i]);
        }

        HideUnused(i);

        ReposScrollView(repos);
    }

    void AddOneBox()
    {
        GameObject recordGO = PubMethod.GetInstanceGobyPrefab(m_familyRankPrefab, m_gameObject);
        FamilyRankBox recordBox = new FamilyRankBox(recordGO);
        m_rankList.Add(recordBox);
    }

    void HideUnused(int start)
    {
        for (int i = start; i < m_rankList.Count; i ++ )
        {
            m_rankList[i].SetActive(false);
        }
    }

    void ReposScrollView(bool repos) 
    {
        // Clearing first means that when repos is false, no ResetPosition left over from an
        // earlier call fires.
        m_grid.onReposition = null;
        if (repos)
        {
            m_grid.onReposition = m_scrollView.ResetPosition;
        }
       
        m_grid.repositionNow = true;
    }

    public void ShowEmpty()
    {
        m_gameObject.SetActive(true);

        int i = 0;

        // Shows ranks 1 to 4 as placeholders. With an empty pool this creates four rows; with six
        // pooled rows, rows 4 and 5 are then hidden.
        for (; i < m_emptyMaxCount; i ++ )
        {
            if (i == m_rankList.Count)
            {
                AddOneBox();
            }
            m_rankList[i].ShowRankEmpty(i + 1);
        }

        HideUnused(i);

        // Placeholders always reset the scroll position.
        ReposScrollView(true);
    }

    public void Hide()
    {
        m_gameObject.SetActive(false);
    }
}
