/// <summary>
/// Which line-up a hero choice screen shows: the upper one is the player's fixed line-up.
/// </summary>
public static class ArmyShowPosType
{
    public const GameClient.EArmyForm UPPER_LINEUP = GameClient.EArmyForm.Fixed;
}
