/// <summary>
/// A friend's wish tree as the core reports it for this player (m_homeWishPlayerStateDic): 0 still
/// open to a wish.
/// </summary>
public enum EWishStat
{
    EFWS_UnFinish = 0,
}
