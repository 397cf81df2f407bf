/// <summary>
/// The hero bag's lookups of card tables that the bag calls by this name.
/// </summary>
public static class CardsInfoDlg
{
    /// <summary>
    /// The experience row of a card level (next_exp_ is what the level needs), null when the core
    /// has none.
    /// </summary>
    public static GameClient.SCardExpData GetCardExpData(int level)
    {
        return GameClient.game_client_.getCardExpData(level);
    }
}
