/*
 * Shows a list of battle records in a UITable and reuses its row boxes across calls. A
 * FamilyBattleRecordBox is built from the record prefab only when the data outgrows the pool, one
 * row is refreshed per item and leftover rows are hidden. After filling, it asks the table to lay
 * out again and, when asked, scrolls back to the start once layout ends.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyBattleRecordsScrollView
{
    private GameObject m_gameObject;
    private GameObject m_recordPrefab;
    private GameObject m_vsPrefab;
    private UIScrollView m_scrollView;
    private UITable m_table;

    private List<FamilyBattleRecordBox> m_recordList;

    public FamilyBattleRecordsScrollView(GameObject gameObject, GameObject recordPrefab, GameObject vsPrefab)
    {
        m_gameObject = gameObject;
        m_recordPrefab = recordPrefab;
        m_vsPrefab = vsPrefab;
        m_recordList = new List<FamilyBattleRecordBox>();

        m_scrollView = m_gameObject.GetComponent<UIScrollView>();
        m_table = m_gameObject.GetComponent<UITable>();
    }

    public void Show(List<FamilyBattleRecordData> dataList, bool showBig, bool repos)
    {
        m_gameObject.SetActive(true);
        int i = 0;
        for (; i < dataList.Count; i ++ )
        {
            // The pool grows one box at a time: with 2 pooled boxes and 5 items, items 2, 3 and 4
            // each add a box. Boxes are never removed here, only hidden.
            if (i == m_recordList.Count)
            {
                GameObject recordGO = PubMethod.GetInstanceGobyPrefab(m_recordPrefab, m_gameObject);
                FamilyBattleRecordBox recordBox = new FamilyBattleRecordBox(recordGO, m_vsPrefab);
                m_recordList.Add(recordBox);
            }
            m_recordList[i].ShowBattleRecord(dataList[i], showBig);
        }
        // This loop starts at the first unused index, so with 5 boxes and 3 items, boxes 3 and 4
        // are hidden.
        for (; i < m_recordList.Count; i ++ )
        {
            m_recordList[i].Hide();
        }
        // The callback is cleared first so that a ResetPosition hooked by an earlier call with
        // repos true does not fire when repos is false.
        m_table.onReposition = null;
        if (repos)
        {
            m_table.onReposition = m_scrollView.ResetPosition;
        }

        m_table.repositionNow = true;
    }

    public void Hide()
    {
        m_gameObject.SetActive(false);
    }
}
