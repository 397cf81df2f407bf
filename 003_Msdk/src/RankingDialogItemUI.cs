/*
 * Renders one full ranking row: the background, the rank, a self marker and a set of text columns.
 * The constructor gathers the column labels once from the children of Label_Cols. SetData then
 * fills those labels from the row data's string list and tints them by rank.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行榜行
/// </summary>
public class RankingDialogItemUI : UIBase 
{
    // 控件
    private UISprite Sprite_BG;
    
    //排名
    private RankingDialogItemRankUI m_rankUi;
    private UISprite Sprite_Self;
    private List<UILabel> m_labelColArray;

    public RankingDialogItemUI(string prefabPath, GameObject parentGo)
        : base(prefabPath, parentGo)
    {
        Sprite_BG = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_BG");

        m_rankUi = new RankingDialogItemRankUI(m_root);
        Sprite_Self = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Self");

        m_labelColArray = new List<UILabel>();
        GameObject root_Labels = TGCommonFunc.GetGameObjectByName(m_root, "Label_Cols");
        for (int i = 0; i < root_Labels.transform.childCount; ++i)
        {
            // Child order under Label_Cols is column order; a child without a UILabel adds a null
            // entry.
            m_labelColArray.Add(root_Labels.transform.GetChild(i).GetComponent<UILabel>());
        }
    }

    public void SetData(RankingDialogItemData data)
    {
        // Null data leaves the row showing whatever it held before.
        if (data != null)
        {
            Sprite_BG.spriteName = data.isMyself ? "ranking_setting_4" : "ranking_setting_3";
            m_rankUi.SetRank(data.rank);
            Sprite_Self.gameObject.SetActive(data.isMyself);

            Color color = Color.white;
            if (RankingSysPredefine.RankingColorDic.ContainsKey(data.rank))
            {
                color = RankingSysPredefine.RankingColorDic[data.rank];
            }

            int colShowCount = 0;
            if (data.otherInfoList != null)
            {
                // The counter runs to the full list length, even past the label count, so extra
                // strings are dropped. For example, 3 strings and 5 labels fill labels 0 to 2, and
                // the next loop blanks labels 3 and 4.
                for (; colShowCount < data.otherInfoList.Count; ++colShowCount)
                {
                    if (colShowCount < m_labelColArray.Count)
                    {
                        m_labelColArray[colShowCount].text = data.otherInfoList[colShowCount];
                        m_labelColArray[colShowCount].color = color;
                    }
                }
            }
            for (; colShowCount < m_labelColArray.Count; ++colShowCount)
            {
                // Blanked labels keep their previous color.
                m_labelColArray[colShowCount].text = string.Empty;
            }
        }
    }
}
