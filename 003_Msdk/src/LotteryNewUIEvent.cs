/// <summary>
/// Three revert events: left, right and hunXia.
/// </summary>
public enum LotteryNewUIEvent
{
	leftRevert,
	rightRevert,
	hunXiaRevert
}
