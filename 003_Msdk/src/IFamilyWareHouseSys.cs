/// <summary>
/// Family warehouse callbacks: donating by type with noTime and noMoney flags, hiding the donate
/// UI, viewing logs, and adding coin or diamond.
/// </summary>
public interface IFamilyWareHouseSys
{
	void Destroy();

	void Donate(FamilyDonateItemType type, bool noTime, bool noMoney);

	void HideDonateUI();

	void ClickLog(int ver);

	void AddCoin();

	void AddDiamond();
}
