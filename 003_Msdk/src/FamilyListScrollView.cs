/*
 * Lists family names in a UIGrid and reuses FamilyNameBox rows. Rows are created from the prefab
 * only when the data outgrows the pool, and extra rows are hidden. Every call re-lays the grid and
 * scrolls back to the start.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyListScrollView
{
    private GameObject m_gameObject;
    private UIScrollView m_scrollView;
    private UIGrid m_grid;
    private List<FamilyNameBox> m_familyList;
    private GameObject m_boxPrefab;
    public FamilyListScrollView(GameObject gameObject, GameObject boxPrefab)
    {
        m_gameObject = gameObject;
        m_boxPrefab = boxPrefab;
        m_familyList = new List<FamilyNameBox>();
        m_scrollView = m_gameObject.GetComponent<UIScrollView>();
        m_grid = m_gameObject.GetComponent<UIGrid>();
    }

    public void Show(List<FamilyNameData> dataList)
    {
        m_gameObject.SetActive(true);
        int i = 0;
        for (; i < dataList.Count; i++)
        {
            if (i == m_familyList.Count)
            {
                GameObject recordGO = PubMethod.GetInstanceGobyPrefab(m_boxPrefab, m_gameObject);
                FamilyNameBox recordBox = new FamilyNameBox(recordGO);
                m_familyList.Add(recordBox);
            }
            // Even indices show the row background and odd ones hide it, which gives striped rows:
            // items 0, 2 and 4 are shaded.
            m_familyList[i].Show(dataList[i], (i % 2) == 0);
        }
        for (; i < m_familyList.Count; i++)
        {
            m_familyList[i].Hide();
        }

        // Unlike the record and rank lists, this list always resets the scroll position after
        // layout.
        m_grid.onReposition = m_scrollView.ResetPosition;

        m_grid.repositionNow = true;
    }

    public void Hide()
    {
        m_gameObject.SetActive(false);
    }
}
