/*
 * Carries the parameters for switching into the Formation subsystem: the base is built with
 * ESubSys.Formation, and the fields hold the entry type, a command string, a formation id, an
 * optional item and wait time, and a warning text. The first constructor leaves the warning empty
 * and takes optional plot ids and two team forms; the second takes a warning string and leaves
 * plotIDs null and the team forms at the enum's default.
 */
using System.Collections.Generic;

public class FormationSysPara : ChangeSysPara
{
    public FieldEnterType m_enterType;
    public string m_cmdStr;
    public int m_formationID;
    public int m_getItemId = -1;
    public int m_getItemCount = 1;
    public string m_warningStr;
    public int m_waitingTime = -1;
    public List<int> plotIDs;
    public GameClient.EArmyForm southTeam2;
    public GameClient.EArmyForm southTeam3;
    /// <summary>
    /// Neither constructor sets this; it stays null unless assigned.
    /// </summary>
    public ChangeSysPara m_specialExitSysPara;

    public FormationSysPara(bool forward, FieldEnterType enterType, string cmdStr, int formationID,
        int getItemId = -1, int getItemCount = 1, int waitingTime = -1, List<int> cardIds = null, GameClient.EArmyForm team2 = GameClient.EArmyForm.eArmyForm_Null, GameClient.EArmyForm team3 = GameClient.EArmyForm.eArmyForm_Null) : base(forward, ESubSys.Formation)
    {
        m_enterType = enterType;
        m_cmdStr = cmdStr;
        m_formationID = formationID;
        m_getItemId = getItemId;
        m_getItemCount = getItemCount;
        m_waitingTime = waitingTime;
        m_warningStr = string.Empty;
        plotIDs = cardIds;
        southTeam2 = team2;
        southTeam3 = team3;
    }

    /// <summary>
    /// Unlike the first constructor, item id and count have no defaults here.
    /// </summary>
    public FormationSysPara(bool forward, FieldEnterType enterType, string cmdStr, int formationID,
        int getItemId, int getItemCount, string warningStr, int waitingTime = -1) : base(forward, ESubSys.Formation)
    {
        m_enterType = enterType;
        m_cmdStr = cmdStr;
        m_formationID = formationID;
        m_getItemId = getItemId;
        m_getItemCount = getItemCount;
        m_waitingTime = waitingTime;
        m_warningStr = warningStr;
    }
}
