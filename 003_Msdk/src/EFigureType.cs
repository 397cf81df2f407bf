/// <summary>
/// A model's figure kind (FingureMapData.FingureType): the boss figure has its own hit and beaten
/// attach points (FingureMap.m_normalBoneToBossBoneMap); 0 is none.
/// </summary>
public enum EFigureType
{
    E_BOSS = 1,
}
