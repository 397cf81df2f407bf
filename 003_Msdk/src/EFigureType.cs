/// <summary>
/// A figure's type in the figure table (FingureMapData.FingureType): the boss's is the one whose
/// hit and beaten points FingureMap sends to the boss's own.
/// </summary>
public enum EFigureType
{
    E_BOSS = 1,
}
