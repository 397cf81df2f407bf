/// <summary>
/// Callbacks for drawing, closing, and the end of the draw's display.
/// </summary>
public interface IPointLotteryDialogCallBack
{
	void OnLotteryClick();

	void OnCloseClick();

	void OnLotteryShowFinish();
}
