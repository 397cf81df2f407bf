/// <summary>
/// Callbacks for Fuwen functions: select a rune by id, synthesize, decompose, recast, toggle, and
/// tear down.
/// </summary>
public interface IFuwenFunctionSys
{
	void OnSelectRune(int runeID);

	void OnSynthsisFuwen();

	void OnToggleChange();

	void OnDecomposeFuwen();

	void OnRecastFuwen();

	void OnDestroyFunctionSys();
}
