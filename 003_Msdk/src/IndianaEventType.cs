/// <summary>
/// Close is 0, One is 1, Ten is 2 and Help is 3.
/// </summary>
public enum IndianaEventType
{
	Close,
	One,
	Ten,
	Help,
	Back = Close,	// IndianaSys's name for the close button
}
