/*
 * Displays a placeholder ranking row that carries only a rank, drawn by the shared rank widget,
 * and that MoveToLast can push after the real rows.
 */
using UnityEngine;

public class RankingDialogItemForNoneUI : UIBase
{
    //排名
    private RankingDialogItemRankUI m_rankUi;

    public RankingDialogItemForNoneUI(string prefabPath, GameObject parentGo)
        : base(prefabPath, parentGo)
    {
        m_rankUi = new RankingDialogItemRankUI(m_root);
    }

    public void SetData(int rank)
    {
        m_rankUi.SetRank(rank);
    }

    public void MoveToLast()
    {
        m_root.transform.SetAsLastSibling();
    }
}
