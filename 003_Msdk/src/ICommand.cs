/// <summary>
/// A command that acts on one IMessage; IController registers command types by message name and
/// takes messages to execute.
/// </summary>
public interface ICommand
{
	void Execute(IMessage message);
}
