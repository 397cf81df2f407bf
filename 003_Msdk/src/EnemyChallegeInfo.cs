/*
 * Pairs a server challenge info record with the card display entries for one enemy.
 */
using System.Collections.Generic;
using static GameClient;

public class EnemyChallegeInfo
{
	public SChallegeInfo m_scallegeInfo;

	public List<SCardDisplayInfo> m_scardDisplay;
}
