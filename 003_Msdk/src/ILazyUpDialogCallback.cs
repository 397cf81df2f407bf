/// <summary>
/// Callbacks that run or close an ELazyUpEvent and show the left or right side.
/// </summary>
public interface ILazyUpDialogCallBack
{
	void DoLazyUpEvent(ELazyUpEvent eventType);

	void CloseLazyUpEvent(ELazyUpEvent eventType);

	void ShowLeft();

	void ShowRight();
}
