/*
 * Display data for one plunder-log row. MineRecordUI.addItemData fills it from a server log entry,
 * and MineRecordItem.SetRecordItem consumes it.
 */
using System.Collections.Generic;

public class MineRecordDialogInfo
{
    public List<ItemNormalData> m_rewardInfoBox;

    public string m_result;

    public bool m_realResult;

    public string m_playerIcon;

    public string m_circleIcon;

    public string m_playerLevel;

    public string m_playerName;

    public string m_info;

    public long m_playerID;

    public long revangeId;

    public byte revenge_flag;

    public int headId;
}
