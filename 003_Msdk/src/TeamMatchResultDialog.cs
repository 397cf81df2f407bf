using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team dungeon's result, shown when the server sends the dungeon's rewards or when the screen
/// opens on a finished dungeon (status 1 won, 2 lost): the win or the loss, and one box for each
/// member of the player's team (TeamMatchResultPersonBoxUI), the player's own with the rewards it
/// won and took for kills. The toggle turns the boxes to their damage bars and back; the close
/// button hides the dialog. Its art is not in the tree, so it opens as a blank placeholder.
/// </summary>
public class TeamMatchResultDialog
{
    const string m_dialogPath = "TeamMatchPveSys/TeamMatchResultDialog";
    const int m_statusWin = 1;

    static TeamMatchResultDialog s_instance;

    GameObject m_dialogGO;
    GameObject m_winGO;
    GameObject m_loseGO;
    GameObject m_boxGrid;
    List<TeamMatchResultPersonBoxUI> m_boxList = new List<TeamMatchResultPersonBoxUI>();
    bool m_showDamage;

    public static TeamMatchResultDialog GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = new TeamMatchResultDialog();
        }
        return s_instance;
    }

    public void ShowWinLose()
    {
        if (m_dialogGO == null)
        {
            m_dialogGO = PubMethod.GetInstanceGObyPath(m_dialogPath, EldaRaCore.GetIntance().GetUICameraGO());
            m_winGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_Win");
            m_loseGO = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_Lose");
            m_boxGrid = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Grid_Person");
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialogGO, "Btn_Close"), go => Hide());
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialogGO, "Btn_Damage"), go => ShowBoxes(!m_showDamage));
        }
        m_dialogGO.SetActive(true);
        GameClient.Dungeon_Info dungeon = PubMethod.GetDungeonInfo();
        bool win = dungeon != null && dungeon.status_ == m_statusWin;
        m_winGO.SetActive(win);
        m_loseGO.SetActive(!win);

        GameClient client = GameClient.game_client_;
        List<GameClient.KTeamPartner_Pack> partners = client.team_info_ != null ? GameClient.getTeamPartnerList(client.team_info_.id_) : null;
        if (partners == null)
        {
            partners = new List<GameClient.KTeamPartner_Pack>();
        }
        long myId = ClientImport.getPlayerDBId(client.local_client_id_);
        for (int i = 0; i < partners.Count; i++)
        {
            if (i >= m_boxList.Count)
            {
                GameObject boxGO = PubMethod.GetInstanceGObyPath("TeamMatchPveSys/TeamMatchResultPersonBox", m_boxGrid);
                m_boxList.Add(new TeamMatchResultPersonBoxUI(boxGO));
            }
            TeamMatchResultPersonData data = new TeamMatchResultPersonData();
            data.PersonData.Head = PubMethod.GetPlayerIconMaterialById(PubMethod.CheckHeadIconId(partners[i].head_icon_));
            data.PersonData.Name = partners[i].playerName_;
            data.PersonData.Level = partners[i].lev_;
            data.PersonData.Vip = partners[i].vip_;
            if (partners[i].p_id_ == myId)
            {
                data.ItemList.AddRange(PubMethod.GetItemNormalDataList(client.dungeon_win_rewards_, false, "Plan1"));
                data.ItemList.AddRange(PubMethod.GetItemNormalDataList(client.dungeon_kill_rewards_, false, "Plan1"));
            }
            m_boxList[i].SetData(data);
        }
        for (int i = partners.Count; i < m_boxList.Count; i++)
        {
            m_boxList[i].Hide();
        }
        ShowBoxes(false);
    }

    void ShowBoxes(bool showDamage)
    {
        m_showDamage = showDamage;
        for (int i = 0; i < m_boxList.Count; i++)
        {
            m_boxList[i].Show(showDamage);
        }
    }

    void Hide()
    {
        if (m_dialogGO != null)
        {
            m_dialogGO.SetActive(false);
        }
    }

    public void Destroy()
    {
        if (m_dialogGO != null)
        {
            GameObject.Destroy(m_dialogGO);
        }
        s_instance = null;
    }
}
