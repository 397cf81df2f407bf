/// <summary>
/// Receives key input packed into a GameBtnDatas value.
/// </summary>
public interface IInputEventListener
{
	void OnInputKeysEvent(GameBtnDatas btnDatas);
}
