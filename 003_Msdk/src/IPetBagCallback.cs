/// <summary>
/// Pet bag callbacks, most keyed by list index: toggle, pet click, synthesis, get, and back.
/// </summary>
public interface IPetBagCallback
{
	void OnBack();

	void OnToggle(int index);

	void OnClickPet(int index);

	void OnSynthesis(int index);

	void OnGet(int index);
}
