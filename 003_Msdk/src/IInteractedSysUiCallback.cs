/// <summary>
/// Two callbacks: switch on or off with a bool, and destroy.
/// </summary>
public interface IInteractedSysUiCallback
{
	void Enable(bool enable);

	void Destroy();
}
