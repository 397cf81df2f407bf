/*
 * Shows the personal ranking in a UIGrid using a growing pool of FamilySelfRankBox rows.
 * ShowRankList writes one row per item and ShowEmpty writes four numbered placeholders. Each then
 * hides the remaining pooled rows and triggers a grid reposition. Rows are only ever added to the
 * pool, never destroyed here.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilySelfRankScrollView
{
    private const int m_emptyMaxCount = 4;
    private GameObject m_gameObject;
    private GameObject m_selfRankPrefab;

    private UIScrollView m_scrollView;
    private UIGrid m_grid;

    private List<FamilySelfRankBox> m_rankList;

    public FamilySelfRankScrollView(GameObject gameObject, GameObject selfRankPrefab)
    {
        m_gameObject = gameObject;
        m_selfRankPrefab = selfRankPrefab;

        m_rankList = new List<FamilySelfRankBox>();
        m_scrollView = m_gameObject.GetComponent<UIScrollView>();
        m_grid = m_gameObject.GetComponent<UIGrid>();
    }

    public void ShowRankList(List<FamilySelfRankBoxData> dataList, bool repos)
    {
        m_gameObject.SetActive(true);

        int i = 0;
        for (; i < dataList.Count; i++)
        {
            // When i reaches the pool size, one new box is appended, so it sits at index i.
            if (i == m_rankList.Count)
            {
                AddOneBox();
            }
            m_rankList[i].ShowInfo(dataList[i]);
        }

        HideUnused(i);

        ReposScrollView(repos);
    }

    void AddOneBox()
    {
        GameObject recordGO = PubMethod.GetInstanceGobyPrefab(m_selfRankPrefab, m_gameObject);
        FamilySelfRankBox recordBox = new FamilySelfRankBox(recordGO);
        m_rankList.Add(recordBox);
    }

    void HideUnused(int start)
    {
        for (int i = start; i < m_rankList.Count; i++)
        {
            // Hidden rows keep their old contents until they are shown again and refilled.
            m_rankList[i].ShowBox(false);
        }
    }

    void ReposScrollView(bool repos)
    {
        // The callback is reset before the check so that repos false leaves no earlier
        // ResetPosition callback attached.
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

        // There are always four placeholders, ranked 1 to 4 by i + 1.
        for (; i < m_emptyMaxCount; i++)
        {
            if (i == m_rankList.Count)
            {
                AddOneBox();
            }
            m_rankList[i].ShowRankEmpty(i + 1);
        }

        HideUnused(i);

        ReposScrollView(true);
    }

    public void Hide()
    {
        m_gameObject.SetActive(false);
    }
}
