/// <summary>
/// Passes the entered name to the rename handler.
/// </summary>
public interface IPetChangeNameCallback
{
	void OnChangeName(string name);
}
