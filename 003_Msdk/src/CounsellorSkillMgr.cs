/*
 * Holds the counsellor skill lists and per-skill round counters for a battle. The collections are
 * created once in the constructor and only emptied afterwards, so the references returned by the
 * getters stay valid and show later changes, including ClearSkills.
 */
using static GameClient;
using System.Collections.Generic;
using UnityEngine;

public class CounsellorSkillMgr
{
    List<SSkillData> m_myCounsellorSkills;
    List<SSkillData> m_curCounsellorSkills;
    Dictionary<int, int> m_leftRound;
    Dictionary<int, int> m_totalRound;
    public CounsellorSkillMgr()
    {
        m_myCounsellorSkills = new List<SSkillData>();
        m_curCounsellorSkills = new List<SSkillData>();
        m_leftRound = new Dictionary<int, int>();
        m_totalRound = new Dictionary<int, int>();
    }

    public void Initiate()
    {
    }

    /// <summary>
    /// Returns the live list itself, so the caller sees later changes made through this manager.
    /// </summary>
    public List<SSkillData> GetCurCounsellorSkills()
    {
        return m_curCounsellorSkills;
    }

    /// <summary>
    /// Clears in place, so lists and dictionaries already handed out by the getters become empty
    /// too.
    /// </summary>
    public void ClearSkills()
    {
        m_myCounsellorSkills.Clear();
        m_curCounsellorSkills.Clear();
        m_leftRound.Clear();
        m_totalRound.Clear();
    }

    public void SetMyCounsellorSkills(SSkillData[] counsellorSkills)
    {
    }
    
    public List<SSkillData> GetMyCounsellorSkills()
    {
        return m_myCounsellorSkills;
    }

    public Dictionary<int, int> GetLeftRound()
    {
        return m_leftRound;
    }

    public Dictionary<int, int> GetTotalRound()
    {
        return m_totalRound;
    }

    public void HandleRoundBeginCmd(int roundCount)
    {
    }

    public void SetCounsellorSkill(SSkillData skill, int durationRound)
    {
    }

    public void EndCounsellorSkill(SSkillData skill)
    {
    }
}
