/// <summary>
/// Pet detail callbacks: paging left and right, renaming, decomposing, strengthening items by index
/// with separate press and release, rotating the model by a float, preview and follow.
/// </summary>
public interface IPetInfoCallback
{
	void OnBack();

	void OnToggle(int index);

	void OnDecomposition();

	void OnLeft();

	void OnRight();

	void OnChangeName();

	void OnStrengthenItem(int index);

	void OnPressStrengthenItem(int index);

	void OnReleaseStrengthenItem(int index);

	void OnCommonUpBtn();

	void RotateRole(float x);

	void OnPreview();

	void OnSetFollow();
}
