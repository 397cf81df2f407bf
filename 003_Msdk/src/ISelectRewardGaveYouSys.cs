/// <summary>
/// One button callback keyed by theSysBtnType and an id.
/// </summary>
public interface ISelectRewardGaveYouSys
{
	void OnClickBtn(theSysBtnType type, int id);
}
