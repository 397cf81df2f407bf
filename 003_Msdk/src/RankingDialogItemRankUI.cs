/*
 * Holds one ranking row's data and renders its rank. Each row view builds a
 * RankingDialogItemRankUI over its own root, which finds the icon and label by child name and
 * shows exactly one of the two on each SetRank call.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingDialogItemData
{
    public bool isMyself;
    public int rank;
    public List<string> otherInfoList;

    public RankingDialogItemData()
    {
        otherInfoList = new List<string>();
    }
}

public class RankingDialogItemRankUI
{
    private UISprite Rank_Icon;
    private UILabel Label_Rank;

    public RankingDialogItemRankUI(GameObject go)
    {
        Rank_Icon = TGCommonFunc.GetComponentByName<UISprite>(go, "Rank_Icon");
        Label_Rank = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_Rank");
    }

    public void SetRank(int rank)
    {
        // Ranks with an entry in the sprite table get an icon; any other rank, including 0 or a
        // negative one, uses the label.
        if (RankingSysPredefine.RankingSpriteDic.ContainsKey(rank))
        {
            Rank_Icon.gameObject.SetActive(true);
            Label_Rank.gameObject.SetActive(false);
            Rank_Icon.spriteName = RankingSysPredefine.RankingSpriteDic[rank];
        }
        else
        {
            Rank_Icon.gameObject.SetActive(false);
            Label_Rank.gameObject.SetActive(true);

            // A rank of zero or below shows a fixed unranked text instead of a number.
            if (rank <= 0)
            {
                Label_Rank.text = "未上榜";
            }
            else
            {
                Label_Rank.text = rank.ToString();
            }
        }
    }
}
