/*
 * Declares a controller that maps message names to command types, executes messages, and binds or
 * unbinds a view to a set of command names.
 */
using System;

public interface IController
{
	/// <summary>
	/// commandType is a System.Type, so commands are registered by type and not as ready-made
	/// instances.
	/// </summary>
	void RegisterCommand(string messageName, Type commandType);

	void RegisterViewCommand(IView view, string[] commandNames);

	void ExecuteCommand(IMessage message);

	void RemoveCommand(string messageName);

	void RemoveViewCommand(IView view, string[] commandNames);

	bool HasCommand(string messageName);
}
