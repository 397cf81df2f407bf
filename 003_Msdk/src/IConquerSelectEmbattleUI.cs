/// <summary>
/// Callbacks for selecting a hero by id and embattling that hero in the conquer selection UI.
/// </summary>
public interface IConquerSelectEmbattleUI
{
	void ClickConquerSelectHero(int id);

	void ConquerSelectHeroInfoEmbattle(int id);
}
