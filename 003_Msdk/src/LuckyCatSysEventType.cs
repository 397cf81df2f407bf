/// <summary>
/// Lucky cat events: close, buy click, and tips.
/// </summary>
public enum LuckyCatSysEventType
{
	Close,
	BuyClick,
	Tips
}
