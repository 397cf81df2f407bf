/*
 * Draws one row of a personal ranking in one of two states. A filled row shows a player name
 * beside a family name and points; an empty placeholder shows only its rank number. SetRankNo
 * picks a sprite badge for ranks up to 3 and a colored number label above that.
 * FamilySelfRankBoxData carries the values, and its font color defaults to white.
 */
using UnityEngine;

public class FamilySelfRankBox
{
    protected GameObject m_gameObject;

    protected UISprite m_rankTopNo;

    protected UILabel m_rankNo;

    protected GameObject m_infoGO;
    protected UILabel m_familyName;
    protected UILabel m_point;


    protected GameObject m_empty;

    protected UILabel m_playerName;

    public FamilySelfRankBox(GameObject gameObject)
    {
        m_gameObject = gameObject;
        m_rankTopNo = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_RankNo");
        m_rankNo = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_RankNo");
        m_playerName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_PlayerName");
        m_infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "InfoBox");
        m_familyName = TGCommonFunc.GetComponentByName<UILabel>(m_infoGO, "Label_FamilyName");
        m_point = TGCommonFunc.GetComponentByName<UILabel>(m_infoGO, "Label_Point");
        m_empty = TGCommonFunc.GetGameObjectByName(m_gameObject, "EmptyBox");
    }

    public void ShowBox(bool show)
    {
        m_gameObject.SetActive(show);
    }

    /// <summary>
    /// The player name is set here and cleared on an empty row, since that name
    /// sits outside the info part.
    /// </summary>
    public void ShowInfo(FamilySelfRankBoxData boxData)
    {
        // The info part is shown and the empty part hidden, the reverse of ShowRankEmpty, so a
        // reused row never shows both.
        ShowBox(true);
        m_infoGO.SetActive(true);
        m_empty.SetActive(false);

        SetRankNo(boxData.RankNo, boxData.FontColor);

        m_familyName.text = boxData.FamilyName;
        m_familyName.color = boxData.FontColor;

        m_point.text = boxData.Point;
        m_point.color = boxData.FontColor;

        m_playerName.text = boxData.PlayerName;

    }

    void SetRankNo(int rankNo, Color fontColor)
    {
        // Hiding both first leaves only the display chosen below visible.
        m_rankTopNo.gameObject.SetActive(false);
        m_rankNo.gameObject.SetActive(false);

        // Ranks of 3 or less use a sprite, so rank 1 gives "ranking_no1"; zero or negative ranks
        // also land here. Unlike FamilyRankBox, this row has no rank background to toggle.
        if (rankNo <= 3)
        {
            m_rankTopNo.gameObject.SetActive(true);
            m_rankTopNo.spriteName = "ranking_no" + rankNo;
        }
        else
        {
            m_rankNo.gameObject.SetActive(true);
            m_rankNo.text = rankNo.ToString();
            m_rankNo.color = fontColor;
        }
    }
    public void ShowRankEmpty(int rankNo)
    {
        ShowBox(true);
        m_infoGO.SetActive(false);
        m_empty.SetActive(true);
        m_playerName.text = string.Empty;

        // Placeholders show their position number in white.
        SetRankNo(rankNo, Color.white);
    }
}

/// <summary>
/// Plain data for one row. FontColor colors the rank number, family name and points, but ShowInfo
/// never colors the player name.
/// </summary>
public class FamilySelfRankBoxData
{
    public string PlayerName;

    public int RankNo;

    public string FamilyName;

    public string Point;

    public Color FontColor = Color.white;
}
