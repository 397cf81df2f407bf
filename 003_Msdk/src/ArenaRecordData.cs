/*
 * Holds the display values for one challenge record row, mostly preformatted text and sprite
 * names, which ChallegeRecordInfoUI.SetRecordInfo copies into its widgets.
 */
using UnityEngine;

public class ArenaRecordData
{
	public long m_id;

	public string m_result;

	public string m_arrow;

	public Vector3 m_arrowPos;

	public string m_changeNum;

	public string m_curNumValue;

	public string m_playerLevel;

	public string m_icon;

	public string m_playerName;

	public string m_challegeTime;

	public int m_vipInfo;

	public string m_resultLabel;

	public string m_revengeLabel;

	public string m_revengeSprite;

	public bool m_showReveng;

	public bool m_revengeFlag;

	public bool m_revenged;
}
