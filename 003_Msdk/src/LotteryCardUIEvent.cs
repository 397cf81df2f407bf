/// <summary>
/// Card lottery UI events: back, one or ten draws by coin or money, again, and reward panels.
/// </summary>
public enum LotteryCardUIEvent
{
	Back,
	CoinOne,
	CoinTen,
	MoneyOne,
	MoneyTen,
	Again,
	CloseReward,
	LeftRewardShow,
	RightRewardShow,
	RevertToLeftPanel,
	RevertToRightPanel
}
