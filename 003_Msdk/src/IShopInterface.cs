/// <summary>
/// Shop callbacks: back, refresh, buy from item data, change shop, and show money tips.
/// </summary>
public interface IShopInterface
{
	void OnBtnBack();

	void OnRefresh();

	void OnBuyItem(ContentItemData data);

	void ChangeShop(ShopTypeData typeData);

	void ShowMoneyTips(bool show);
}
