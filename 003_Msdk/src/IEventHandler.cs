/*
 * Lets an object handle a GameEvent and say whether it has a handler for it, both answering with a
 * bool.
 */
using static GameClient;

public interface IEventHandler
{
	bool HandleMessage(GameEvent evt);

	bool IsHasHandler(GameEvent evt);
}
