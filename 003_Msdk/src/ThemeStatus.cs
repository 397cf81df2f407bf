#region Data
/// <summary>
/// Values are explicit 0-3, so their numbers hold if members are reordered.
/// </summary>
public enum ThemeStatus
{
    TS_None = 0,   //状态为无
    TS_Flash = 1,  //状态为未保存
    TS_Save = 2,  //状态为已保存
    TS_Extend = 3,//状态为已敲击
}
#endregion
