/// <summary>
/// Callbacks a card preview raises for going back, picking a skill by index, checking source or
/// properties and moving to another card.
/// </summary>
public interface ICardPreviewSysCallback
{
	void OnBack();

	void OnSelectSkill(int index);

	void OnCheckSource();

	void OnCheckProperty();

	void OnShowNextCard(int next);
}
