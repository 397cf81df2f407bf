/*
 * Four values, Friend through None, numbered 0 to 3.
 */
using Engine;

public enum InvirationFriendType
{
	Friend,
	family,
	Nearby,
	None
}
