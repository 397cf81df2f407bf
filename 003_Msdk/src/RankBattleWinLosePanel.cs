/*
 * Shows the ranked-battle result: two player heads and a rank box that shows the new rank with an
 * up or down marker. RankResultBox colours and labels a rank or point change.
 * PlayerBattleResultHead fills in a player's icon, name, level and battle value. If the prefab has
 * an upgrade button, its clicks go to the upgradeCall passed at construction.
 */
using System;
using UnityEngine;

public class RankBattleWinLosePanel : BattleResultBase
{
    private RankResultBox m_rank;
    private RankResultBox m_point;
    private PlayerBattleResultHead m_self;
    private PlayerBattleResultHead m_other;
    private System.Action m_btnUpgradeCall;
    private BattleResultHeadInfo m_vmyself;
    private BattleResultHeadInfo m_vothers;
    private RankResultInfo m_vrank;
    private bool m_vwin;

    public RankBattleWinLosePanel(string path, System.Action statisticsCall, System.Action continueCall, System.Action upgradeCall)
        : base(path, statisticsCall, continueCall)
    {
        m_rank = new RankResultBox(TGCommonFunc.GetGameObjectByName(m_gameObject, "Box0"));
        m_point = new RankResultBox(TGCommonFunc.GetGameObjectByName(m_gameObject, "Box1"));
        m_self = new PlayerBattleResultHead(TGCommonFunc.GetGameObjectByName(m_gameObject, "RankHero0"));
        m_other = new PlayerBattleResultHead(TGCommonFunc.GetGameObjectByName(m_gameObject, "RankHero1"));
        m_btnUpgradeCall = upgradeCall;
        GameObject upgradeBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Upgrade");
        // The upgrade button is optional; without it no click handler is registered.
        if (null != upgradeBtn)
        {
            TGCommonFunc.AddBtnMsg(upgradeBtn, OnUpgrade, UIButtonMsg.Trigger.OnClick, AudioType.AUDIO_TYPE_2D);
        }
        // The point box starts hidden, and Show fills only the rank box.
        m_point.Hide();
    }

    public void Show(BattleResultHeadInfo myself, BattleResultHeadInfo others, RankResultInfo rank, bool win)
    {
        m_gameObject.SetActive(true);
        m_self.Show(myself);
        m_other.Show(others);
        // isPoint is false, so the rank box uses the rising and falling sprites.
        m_rank.Show(rank.RankNo, rank.RankChangeNo, false, win);
    }

    private void OnUpgrade(GameObject go)
    {
        if (null != m_btnUpgradeCall)
        {
            m_btnUpgradeCall();
        }
    }
}

/// <summary>
/// Rank and point numbers for one result; Show reads RankNo and RankChangeNo.
/// </summary>
public class RankResultInfo
{
    public int RankNo;
    public int RankChangeNo;
    public int RankPoint;
    public int ChangePoint;
}

public class RankResultBox
{
    private GameObject m_boxGO;
    private UILabel m_noLabel;
    private UILabel m_leftLabel;
    private UISprite m_stateSprite;
    private UILabel m_changeLabel;

    public RankResultBox(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_noLabel = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Count");
        m_leftLabel = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Left");
        m_stateSprite = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Change");
        m_changeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_AddCount");
    }

    public void Show(int no, int changeCount, bool isPoint, bool win)
    {

        m_boxGO.SetActive(true);
        m_noLabel.text = no.ToString();
        // The label shows only the size of the change followed by a closing bracket; the direction
        // comes from the sprite and colour.
        int absCount = Math.Abs(changeCount);
        m_changeLabel.text = absCount.ToString() + ")";
        // A change of zero counts as positive only on a win: 0 with a win shows rising in green, 0
        // with a loss shows falling in red, and -3 shows "3)" falling in red.
        bool positive = changeCount > 0 || (changeCount == 0 && win);
        string spriteName = positive ? "rising" : "falling";
        if (isPoint)
        {
            spriteName = positive ? "plus" : "minus";
        }
        m_stateSprite.spriteName = spriteName;
        // Green for an improvement and red otherwise, applied to both labels.
        Color c = positive ? new Color32(90, 255, 125, 255) : new Color32(255, 58, 104, 255);
        m_leftLabel.color = c;
        m_changeLabel.color = c;
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }
}

public class PlayerBattleResultHead
{
    private GameObject m_boxGO;
    private UITexture m_head;
    private UILabel m_name;
    private UILabel m_level;
    private UILabel m_battleValue;

    public PlayerBattleResultHead(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_head = TGCommonFunc.GetComponentByName<UITexture>(m_boxGO, "Sprite_HeadIcon");
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Name");
        m_level = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Level");
        m_battleValue = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_BattleValue");
    }

    public void Show(BattleResultHeadInfo headInfo)
    {
        m_boxGO.SetActive(true);
        // Clears any texture left from a previous Show before the new player material is set.
        m_head.mainTexture = null;
        m_head.material = PubMethod.GetPlayerIconMaterialByName(headInfo.HeadIcon);
        m_name.text = headInfo.PlayerName;
        m_level.text = headInfo.Level.ToString();
        m_battleValue.text = "战斗力:" + headInfo.BattleValue.ToString();
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }
}
