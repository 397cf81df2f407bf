/// <summary>
/// Attach point names; COUNT equals the number of points (24).
/// </summary>
public enum EffectAttachPoint
{
    FX_POINT0,
    FX_POINT1,
    FX_POINT2,
    FX_POINT3,
    FX_POINT4,
    FX_POINT5,
    FX_POINT6,
    FX_POINT7,
    FX_POINT8,
    FX_POINT9,
    FX_POINT10,
    FX_POINT11,
    FX_POINT12,
    FX_Hand_L,
    FX_Hand_R,
    FX_Head,
    FX_Hit,
    FX_Position,
    POSITION_BEATEN,
    FX_Hit_Boss,
    POSITION_BEATEN_BOSS,
    HEAD,
    CameraBone,
    POSITION_BLOOD,
    /// <summary>
    /// COUNT can size arrays indexed by this enum.
    /// </summary>
    COUNT,
    // FingureMap's names for the points of a normal figure, which it sends to the boss's.
    FX_Hit_Nomal = FX_Hit,
    POSITION_BEATEN_NOMAL = POSITION_BEATEN,
    // The role creation's name for the count of points.
    FX_POINT_TOTAL = COUNT,
}
