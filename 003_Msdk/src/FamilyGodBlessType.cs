/// <summary>
/// Each member carries a doc comment naming the activity it selects.
/// </summary>
public enum FamilyGodBlessType
{
    ///< 洗刷刷
    Wash_Cleanning,
    ///<  修修补补
    Fix_Up,
    ///<  金碧辉煌
    Gold_Plating
}
