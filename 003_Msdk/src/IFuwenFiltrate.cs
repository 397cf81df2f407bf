/*
 * Declares a Fuwen filter panel's callbacks for suit and sort buttons, submitting and closing a
 * filter type, resetting, and starting the filter.
 */
using System.Collections.Generic;

public interface IFuwenFiltrate
{
	void ShowIncludeSuitBtn();

	void ShowSortFuWenBtn();

	void StartFiltrate(List<string> includeProp, EFuWenSortType sortType, int suitID, bool includeEquipRune);

	void SubmitFiltrateType(int index);

	void CloseFiltrateType();

	void OnResetUI();
}
