// 排行榜系统参数 
public class RankingListSysPara : ChangeSysPara
{
	public RankingListSysPara() : base(true, ESubSys.ET_RANKING_SYS, 0)
	{
	}
	/// <summary>
	/// Passes the billboard type as the subsystem's integer parameter; the parameterless
	/// constructor passes 0.
	/// </summary>
	public RankingListSysPara(GameClient.EBillBoardType type) : base(true, ESubSys.ET_RANKING_SYS, (int)type)
	{
	}
}
