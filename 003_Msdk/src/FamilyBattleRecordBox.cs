/*
 * Shows either a remaining-time message or a battle record, inside a draggable area whose size
 * follows the content. A record is made of up to two text lines followed by versus rows. Versus
 * boxes are made from a prefab on demand and kept for reuse. The list's starting y and the drag
 * area's starting height are captured once here, so every layout is computed from those baselines
 * rather than from the previous call.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyBattleRecordBox {

    GameObject m_gameObject;
    GameObject m_vsPrefab;
    GameObject m_battleInfoBox;
    List<FamilyBattleWordBox> m_wordList;
    FamilyBattleWordBox m_timeBox;
    UIWidget m_dragWidget;

    GameObject m_vsParent;
    Transform m_vsParentTrans;
    UIGrid m_vsGrid;
    List<FamilyBattleVSBox> m_vsBoxList;
    float m_vsParentDefaultPos;
    int m_defaulDragHeight;
    
    public FamilyBattleRecordBox(GameObject gameObject, GameObject vsPrefab)
    {
        m_gameObject = gameObject;
        m_vsPrefab = vsPrefab;

        m_vsBoxList = new List<FamilyBattleVSBox>();
        m_battleInfoBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "BattleInfoBox");
        m_wordList = new List<FamilyBattleWordBox>();
        // Only two word boxes exist, which caps how many text lines a record can show.
        for (int i = 0; i < 2; i++)
        {
            FamilyBattleWordBox wordBox = new FamilyBattleWordBox();
            wordBox.WordBox = TGCommonFunc.GetGameObjectByName(m_battleInfoBox, "WordBox" + i);
            wordBox.WordLabel = TGCommonFunc.GetComponentByName<UILabel>(wordBox.WordBox, "Label_Word");
            m_wordList.Add(wordBox);
        }

        m_timeBox = new FamilyBattleWordBox();
        m_timeBox.WordBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "RemainTimeBox");
        m_timeBox.WordLabel = TGCommonFunc.GetComponentByName<UILabel>(m_timeBox.WordBox, "Label_RemainTime");
        m_dragWidget = TGCommonFunc.GetComponentByName<UIWidget>(m_gameObject, "DragCollider");

        m_vsParent = TGCommonFunc.GetGameObjectByName(m_battleInfoBox, "BattleRecordList");
        m_vsParentTrans = m_vsParent.GetComponent<Transform>();
        m_vsGrid = m_vsParent.GetComponent<UIGrid>();
        m_vsParentDefaultPos = m_vsParentTrans.localPosition.y;
        m_defaulDragHeight = m_dragWidget.height;
    }

    public void ShowRemainTime(string time)
    {
        m_gameObject.SetActive(true);
        m_battleInfoBox.SetActive(false);
        m_timeBox.WordBox.SetActive(true);
        m_timeBox.WordLabel.text = time;

        // While the time message is shown, the drag area is 60 taller than its baseline.
        m_dragWidget.height = m_defaulDragHeight+60;
    }

    public void ShowBattleRecord(FamilyBattleRecordData recordData,bool showBig)
    {
        m_gameObject.SetActive(true);
        m_battleInfoBox.SetActive(true);
        m_timeBox.WordBox.SetActive(false);
        // Words beyond the available boxes are dropped; for example, three words show only the
        // first two.
        int wordCount = Mathf.Min(recordData.Words.Count, m_wordList.Count);
        for (int i = 0; i < m_wordList.Count; i++)
        {
            if (i < wordCount)
            {
                m_wordList[i].WordBox.SetActive(true);
                m_wordList[i].WordLabel.text = recordData.Words[i];
            }
            else
            {
                m_wordList[i].WordBox.SetActive(false);
            }
        }

        // Each shown line pushes the versus list down by 60, so with two lines the list sits 120
        // below its baseline.
        int textHeight = 60 * wordCount;
        m_vsParentTrans.localPosition = new Vector3(0, m_vsParentDefaultPos - textHeight);
        int i1 = 0;
        for (; i1 < recordData.VsDataList.Count; i1++)
        {
            // The pool grows by one box exactly when the index reaches its current size, so
            // existing boxes are reused first.
            if (i1 == m_vsBoxList.Count)
            {
                GameObject VsGo = PubMethod.GetInstanceGobyPrefab(m_vsPrefab, m_vsParent);
                FamilyBattleVSBox vsbox = new FamilyBattleVSBox(VsGo);
                m_vsBoxList.Add(vsbox);
            }
            m_vsBoxList[i1].Show(recordData.VsDataList[i1], showBig);
        }
        m_dragWidget.width = showBig ? 1090 : 750;
        // After the loop, i1 equals the versus count. For example, two lines and three rows give a
        // height of baseline plus 120 plus 405.
        m_dragWidget.height = m_defaulDragHeight + textHeight + i1* 135;
        // Continues from the first unused index, hiding the pooled boxes beyond this record.
        for (; i1 < m_vsBoxList.Count; i1++)
        {
            m_vsBoxList[i1].Hide();
        }
        // Asks the grid to lay out its children again now that boxes were shown or hidden.
        m_vsGrid.repositionNow = true;
    }

    public void Hide()
    {
        m_gameObject.SetActive(false);
    }
}

public class FamilyBattleRecordData
{
    public List<string> Words = new List<string>();
    public List<FamilyBattleVSData> VsDataList = new List<FamilyBattleVSData>();
}
