/// <summary>
/// Rows of the function windows' table (CommonWindowTipsDataMap) that ResourcesLackSys shows by
/// id: BuyFbCount, buying a field's attempts again, under the number of that purchase (2).
/// </summary>
public enum ECommonFunctionDialogType
{
    BuyFbCount = 2,
}
