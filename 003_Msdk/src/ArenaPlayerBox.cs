/*
 * Drives one arena player card. The constructor finds the card's child widgets by name and wires
 * the defend, attack, worship and player-body buttons to IArenaRankEventCall. Each of these
 * buttons passes the player DB id that the last Show stored. Show fills the card from an
 * ArenaPlayerBoxData, and null data hides it. ArenaPlayerBoxData is a plain carrier whose Scale
 * defaults to 1 and whose DefaulPos defaults to zero.
 */
using UnityEngine;

public class ArenaPlayerBoxUI
{
    GameObject m_gameObject;
    Transform m_transform;
    IArenaRankEventCall m_callBack;
    Transform m_scaleBox;
    UISpriteLabel m_normalRank;
    UISprite m_topRank;
    UILabel m_playerName;
    UILabel m_battleValue;
    GameObject m_talkBox;
    UILabel m_talkContent;
    GameObject m_defendBtn;
    GameObject m_attackBtn;
    GameObject m_worshipBtn;
    GameObject m_alreadyWorship;
    int m_index;
    /// <summary>
    /// Captured in Show and read by the click handlers; before the first Show it is 0.
    /// </summary>
    long m_playerDBId;

    public ArenaPlayerBoxUI(GameObject gameObject, IArenaRankEventCall callBack)
    {
        m_gameObject = gameObject;
        m_transform = m_gameObject.transform;
        m_callBack = callBack;

        m_scaleBox = TGCommonFunc.GetComponentByName<Transform>(m_gameObject, "ScaleBox");
        m_normalRank = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_gameObject, "SpriteLabel_Rank");
        m_topRank = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_TopRank");
        m_playerName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_PlayerName");
        m_battleValue = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "SpriteLabel_BattleValue");
        m_talkBox = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_Talk");
        m_talkContent = TGCommonFunc.GetComponentByName<UILabel>(m_talkBox, "Label_TalkContent");
        m_defendBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Defend");
        TGCommonFunc.AddBtnMsg(m_defendBtn, OnDefendClick);
        m_attackBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Attack");
        TGCommonFunc.AddBtnMsg(m_attackBtn, OnAttackClick);
        m_worshipBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_WorShip");
        TGCommonFunc.AddBtnMsg(m_worshipBtn, OnWarshipClick);
        m_alreadyWorship = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_AlreadyWarShip");
        GameObject btnPlayer = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Player");
        TGCommonFunc.AddBtnMsg(btnPlayer, OnPlayerClick);
    }

    public void Show(ArenaPlayerBoxData boxData)
    {
        if (boxData == null)
        {
            SetActive(false);
            return;
        }
        m_index = boxData.Index;
        m_playerDBId = boxData.PlayerDBId;
        SetActive(true);
        // Only the ScaleBox child is scaled, so the card's root position is unaffected.
        m_scaleBox.localScale = Vector3.one * boxData.Scale;
        m_normalRank.gameObject.SetActive(false);
        m_topRank.gameObject.SetActive(true);
        // Ranks above 3 show the number label. Any other rank, including 0, uses the sprite, so
        // rank 2 selects "ranking_no2".
        if (boxData.Rank > 3)
        {
            m_normalRank.gameObject.SetActive(true);
            m_topRank.gameObject.SetActive(false);
            m_normalRank.text = boxData.Rank.ToString();
        }
        else
        {
            m_topRank.spriteName = "ranking_no" + boxData.Rank;
        }
        m_playerName.text = boxData.PlayerName;
        m_battleValue.text = boxData.BattleValue;
        m_talkContent.text = boxData.TalkContent;
        // The talk bubble is hidden on every Show; only ShowTalk reveals it.
        m_talkBox.SetActive(false);
        m_defendBtn.SetActive(boxData.ShowDefend);
        m_attackBtn.SetActive(boxData.ShowAttack);
        m_worshipBtn.SetActive(boxData.ShowWarship);
        m_alreadyWorship.SetActive(boxData.AlreadyWarship);
        // The world position is reset to DefaulPos, which is the origin when the caller leaves it
        // unset; SetPos can move the card afterwards until the next Show.
        m_transform.transform.position = boxData.DefaulPos;
    }

    public void ShowTalk(bool show)
    {
        m_talkBox.SetActive(show);
    }

    public void SetPos(Vector3 pos)
    {
        m_transform.position = pos;
    }

    public void SetActive(bool show)
    {
        // Because of the null check, SetActive can still be called after Destroy.
        if (m_gameObject != null)
        {
            m_gameObject.SetActive(show);
        }
    }

    public void Destroy()
    {
        GameObject.Destroy(m_gameObject);
        m_gameObject = null;
    }

    #region 响应

    void OnDefendClick(GameObject go)
    {
        m_callBack.OnShowDefensiveFormation(m_playerDBId);
    }

    void OnAttackClick(GameObject go)
    {
        m_callBack.OnAttack(m_playerDBId);
    }

    void OnWarshipClick(GameObject go)
    {
        m_callBack.OnWarship(m_playerDBId);
    }

    void OnPlayerClick(GameObject go)
    {
        // Tapping the player body raises the same defensive-formation callback as the defend
        // button.
        m_callBack.OnShowDefensiveFormation(m_playerDBId);
    }
    #endregion

}


public class ArenaPlayerBoxData
{
    public long PlayerDBId;
    public int Index;
    public int Rank;
    public string PlayerName;
    public string TalkContent;
    public string BattleValue;
    public bool ShowDefend;
    public bool ShowWarship;
    public bool ShowAttack;
    public bool AlreadyWarship;
    public float Scale = 1.0f;
    public Vector3 DefaulPos = Vector3.zero;
}
