/// <summary>
/// Three dungeon rune kinds, numbered with fixed codes 30160 to 30162.
/// </summary>
public enum DUNGEON_RUNES_TYPE
{
    DRUNES_TYPE_FIRE = 30160,
    DRUNES_TYPE_WATER = 30161,
    DRUNES_TYPE_WIND = 30162
}
