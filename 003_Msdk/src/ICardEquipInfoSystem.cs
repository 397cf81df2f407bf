/*
 * Declares what a card equipment view calls on its system: tab switches, selecting equipment by
 * id, the intensify add-item panel and its item counts, recording the fight number, and a shared
 * intensify lock that can be set and read.
 */
using static GameClient;
using System.Collections.Generic;

public interface ICardEquipInfoSystem
{
	void ChangeTab(CardEquipType type, bool bSelect);

	void SelectedEquip(int id);

	void OpenIntensifyAddItemPanel();

	void UpdataObj_Intensify(Dictionary<int, int> items);

	void RecordFightNum();

	void SetAllIntensifyLock();

	bool GetAllIntensifyLock();
}
