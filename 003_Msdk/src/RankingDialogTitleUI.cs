/*
 * Renders the header row of the ranking list. The constructor collects the UILabel children of
 * Label_Cols in child order, and SetData writes one title into each label.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行榜调整标题
/// </summary>
public class RankingDialogTitleUI : UIBase
{
    private List<UILabel> m_labelColArray;

    public RankingDialogTitleUI(string prefabPath, GameObject parentGo)
        : base(prefabPath, parentGo)
    {
        m_labelColArray = new List<UILabel>();
        GameObject root_Labels = TGCommonFunc.GetGameObjectByName(m_root, "Label_Cols");
        for (int i = 0; i < root_Labels.transform.childCount; ++i)
        {
            m_labelColArray.Add(root_Labels.transform.GetChild(i).GetComponent<UILabel>());
        }
    }

    public void SetData(List<string> titleList)
    {
        int colShowCount = 0;
        if (titleList != null)
        {
            for (; colShowCount < titleList.Count; ++colShowCount)
            {
                if (colShowCount < m_labelColArray.Count)
                {
                    m_labelColArray[colShowCount].text = titleList[colShowCount];
                }
            }
        }
        // Labels beyond the title count are blanked, so a shorter title list, or null, clears
        // leftover headers; titles beyond the label count are ignored.
        for (; colShowCount < m_labelColArray.Count; ++colShowCount)
        {
            m_labelColArray[colShowCount].text = string.Empty;
        }
    }
}
