using UnityEngine;

/// <summary>
/// One row of the ranking list: the rank number or a medal sprite, the player's name, level and
/// fight value.
/// </summary>
public class FightRankRankInfoBox
{
    public GameObject gameObject;

    private UISprite Sprite_Rank;
    private UILabel Label_Rank;
    private UILabel Label_Name;
    private UILabel Label_Level;
    private UILabel Label_FightNum;

    public FightRankRankInfoBox(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/RankInfoBox", parent);
        Sprite_Rank = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Rank");
        Label_Rank = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Rank");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Level");
        Label_FightNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_FightNum");
    }

    public void SetData(FightRankRankInfoBoxData data)
    {
        if (data != null)
        {
            // Ranks 1 to 3 show the sprite named "ranking_no" plus the rank, so rank 2 uses
            // "ranking_no2". Any other value, including 0 or a negative number, is shown as plain
            // text.
            bool showSprite = data.rank > 0 && data.rank <= 3;
            Label_Rank.gameObject.SetActive(!showSprite);
            Sprite_Rank.gameObject.SetActive(showSprite);
            if (showSprite)
            {
                Sprite_Rank.spriteName = "ranking_no" + data.rank;
            }
            else
            {
                Label_Rank.text = data.rank.ToString();
            }
            Label_Name.text = data.name;
            Label_Level.text = data.level;
            Label_FightNum.text = data.fightNum;
        }
    }
}
