/*
 * Builds the family-battle formation screen from a scene object. It holds a stage-button strip
 * under AnimTop, a person-count label and three team boxes found as FormationBox0 to
 * FormationBox2. Callers push display strings and per-team data through index-based setters, which
 * forward to the matching team box.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyBattleFormationPanel
{
    GameObject m_gameObject;
    FamilyBattleStageBtnBox m_stageBtns;
    UILabel m_personCount;

    List<FamilyBattleFormationTeamBox> m_teams;

    public FamilyBattleFormationPanel(GameObject gameObject)
    {
        m_gameObject = gameObject;

        GameObject top = TGCommonFunc.GetGameObjectByName(m_gameObject, "AnimTop");
        m_stageBtns = new FamilyBattleStageBtnBox(top);
        m_personCount = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_PersonCount");

        m_teams = new List<FamilyBattleFormationTeamBox>();
        // Exactly three team boxes are created, so valid team indices are 0 to 2.
        for (int i = 0; i < 3; i++)
        {
            GameObject box = TGCommonFunc.GetGameObjectByName(m_gameObject, "FormationBox" + i);
            FamilyBattleFormationTeamBox teamBox = new FamilyBattleFormationTeamBox(box);

            m_teams.Add(teamBox);
        }
    }

    public void SetTeamPersonCount(string personCount)
    {
        m_personCount.text = personCount;
    }

    public void SeCurSelectBtn(GameObject go)
    {
        // Highlighting is left entirely to the stage-button strip.
        m_stageBtns.ShowSelectBtn(go);
    }

    public void SetTeamBasicInfo(int teamIndex, string teamName,bool showFormationBtn)
    {
        // Out-of-range indices are ignored without error, and the same guard protects every
        // per-team setter below.
        if (teamIndex >= 0 && teamIndex < m_teams.Count)
        {
            m_teams[teamIndex].SetBasicInfo(teamName, showFormationBtn);
        }
    }

    public void SetTeamBattleValue(int teamIndex, string battleValue)
    {
        if (teamIndex >= 0 && teamIndex < m_teams.Count)
        {
            m_teams[teamIndex].SetBattleValue(battleValue);
        }
    }

    public void SetTeamCardsInfo(int teamIndex, Dictionary<int, FamilyBattleFormationSlotData> cardDic)
    {
        if (teamIndex >=0 && teamIndex<m_teams.Count)
        {
            m_teams[teamIndex].SetSlotCardInfo(cardDic);
        }
    }
}
