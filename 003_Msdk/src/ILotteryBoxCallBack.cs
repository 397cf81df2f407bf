/// <summary>
/// Callbacks for a lottery box: draw by id with an isOne flag, preview by id, go to the shop, or go
/// back.
/// </summary>
public interface ILotteryBoxCallBack
{
	void OnLottery(int id, bool isOne);

	void OnGoShop();

	void OnBack();

	void OnPreview(int id);
}
