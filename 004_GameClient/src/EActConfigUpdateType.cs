/// <summary>
/// Type_Max follows the last real value and counts them, four here.
/// </summary>
public enum EActConfigUpdateType
{
    No_Config,
    Config_Equal,
    Req_Update,
    Res_Update,
    Type_Max
}
