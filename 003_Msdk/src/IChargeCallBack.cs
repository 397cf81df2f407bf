/// <summary>
/// Callbacks a charge panel raises for charging by id, priority, paging, closing and buying VIP
/// items.
/// </summary>
public interface IChargeCallBack
{
	void OnCharge(int id);

	void OnPriority();

	void OnClose();

	void OnPageUpDown(EPageUpDown _normal);

	void OnBuyVipItems();
}
