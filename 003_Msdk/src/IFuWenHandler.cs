/*
 * Declares what the Fuwen views call on their handler: equipping and unequipping by slot, single
 * and multi synthesis, strengthening once or ten times with guard and success items, smelting,
 * filtering and sorting, and playing the fight value change. Several selection callbacks carry a
 * firstSet flag beside the rune id and index, and the auto-add callbacks take a dialog type with
 * an on or off flag.
 */
using static GameClient;
using System.Collections.Generic;

public interface IFuWenHandler
{
	void OnBackBtn();

	void OnClickSynthBtn(int type);

	void OnClickBagBtn();

	void OnClickReSelectBtn();

	void OnClickEquipedRune(ERuneSlot slot);

	void OnSelectCard(int cardID);

	void OnSynthFuWen();

	void OnStrengthFuWen(int runeID, int guardItem, int successItem);

	void OnClickStrengthBtn();

	void OnClickUnEquipBtn();

	void OnClickEquipBtn();

	void OnClickSelectBtn();

	void OnCloseSynhtUI();

	void OnSelectRune(int runeID, int index, bool firstSet);

	void OnSelectSynthItem(int leftRight);

	void OnCloseStrengthUI();

	void SelectCardAttackType(string name);

	void OnClickGuardItemCall();

	void OnClickSuccessItemCall();

	void OnSmeltFuWen();

	void OnClickSelectItemBtn();

	void OnSelectItem(int runeID, int index);

	void OnClickMultiSynthBtn();

	void OnClickFuwenQuality(ERuneQuality quality);

	void OnSelectMultiSynthRune(int runeID, int index, bool firstSet);

	void OnMultiSynthFuwen();

	void OnAutoAddSuccessItem(int dialogType, bool select);

	void OnAutoAddProtectItem(int dialogType, bool select);

	void OnAutoStrengthErrorStop();

	/// <summary>
	/// Takes the same three arguments as OnStrengthFuWen.
	/// </summary>
	void OnTenTimesStrength(int runeID, int guardItem, int successItem);

	void OnStrengthAnimEndCall();

	void OnKeyEquipRune();

	void OnKeyUnEquipRune();

	void ShowFiltrate();

	/// <summary>
	/// Matches IFuwenFiltrate.StartFiltrate parameter for parameter.
	/// </summary>
	void StartFiltrate(List<string> includeProp, EFuWenSortType sortType, int suitID, bool includeEquipRune);

	void OnClickFuncBtn(EFuwenFuncType type);

	void OnFiltrate();

	void SetTenStrengthFalse();

	void CancelFiltrate();

	/// <summary>
	/// Its List&lt;object&gt; parameter matches OnFuwenSysnItemClickHandler, so this method can be
	/// bound to that delegate.
	/// </summary>
	void OnFuwenPlayTween(List<object> param);

	void FuWenSelect(int num);

	/// <summary>
	/// showCollider is false whenever the caller leaves it out.
	/// </summary>
	void ShowFightValue(int from, int to, float time, int recordFightNum, bool showCollider = false);
}
