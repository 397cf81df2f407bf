/// <summary>
/// Open and close events, 0 and 1.
/// </summary>
public enum LotteryNewUIEvent2
{
	open,
	close
}
