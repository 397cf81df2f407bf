/*
 * Draws one family ranking row in one of two states. A filled row shows the name and points in the
 * given font color; an empty row is a placeholder. Both paths go through SetRankNo, which shows a
 * sprite badge for the top three ranks and a number label otherwise. FamilyRankBoxData carries the
 * values, and its font color defaults to white.
 */
using UnityEngine;

public class FamilyRankBox
{
    protected GameObject m_gameObject;

    protected UISprite m_rankTopNo;

    protected UILabel m_rankNo;

    protected GameObject m_infoGO;
    protected UILabel m_familyName;
    protected UILabel m_point;


    protected GameObject m_empty;

    protected GameObject m_rankNoBg;

    public FamilyRankBox(GameObject gameObject)
    {
        m_gameObject = gameObject;
        m_rankTopNo = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_RankNo");
        m_rankNo = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_RankNo");
        m_rankNoBg = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_RankBg");
        m_infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "InfoBox");
        m_familyName = TGCommonFunc.GetComponentByName<UILabel>(m_infoGO, "Label_FamilyName");
        m_point = TGCommonFunc.GetComponentByName<UILabel>(m_infoGO, "Label_Point");
        m_empty = TGCommonFunc.GetGameObjectByName(m_gameObject, "EmptyBox");
    }

    public void SetActive(bool active)
    {
        m_gameObject.SetActive(active);
    }

    public void ShowInfo(FamilyRankBoxData boxData)
    {
        // The info part is shown and the empty part hidden, the reverse of ShowRankEmpty, so a
        // reused row never shows both.
        SetActive(true);
        m_infoGO.SetActive(true);
        m_empty.SetActive(false);

        SetRankNo(boxData.RankNo, boxData.FontColor);
       
        m_familyName.text = boxData.FamilyName;
        m_familyName.color = boxData.FontColor;

        m_point.text = boxData.Point;
        m_point.color = boxData.FontColor;
        
    }

    void SetRankNo(int rankNo, Color fontColor) 
    {
        // Both rank displays are hidden first, so only the one chosen below is visible.
        m_rankTopNo.gameObject.SetActive(false);
        m_rankNo.gameObject.SetActive(false);

        // Any rank of 3 or less takes the sprite path, so rank 2 gives "stage_2". A zero or
        // negative rank also lands here.
        if (rankNo <= 3)
        {
            m_rankTopNo.gameObject.SetActive(true);
            m_rankTopNo.spriteName = "stage_" + rankNo;
        }
        else
        {
            m_rankNo.gameObject.SetActive(true);
            m_rankNo.text = rankNo.ToString();
            m_rankNo.color = fontColor;
            // Ranks 4 to 8 show the rank background; ranks 9 and above hide it.
            m_rankNoBg.SetActive(rankNo <= 8);
        }
    }
    public void ShowRankEmpty(int rankNo)
    {
        SetActive(true);
        m_infoGO.SetActive(false);
        m_empty.SetActive(true);

        // Empty rows still show their position number, in white.
        SetRankNo(rankNo, Color.white);
    }
}

public class FamilyRankBoxData
{
    public int RankNo;

    public string FamilyName;

    public string Point;

    public Color FontColor = Color.white;
}
