/// <summary>
/// Player is 0; the others follow in declaration order.
/// </summary>
public enum UpgradeSelfBtnType
{
    Player = 0,//武将
    Card,//神书
    Rune,//符石
    Equipment = Player, // FieldSys's name for the player button, which opens the equipment
}
