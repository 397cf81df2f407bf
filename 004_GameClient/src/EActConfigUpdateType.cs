/// <summary>
/// Type_Max follows the last real value and counts them, four here.
/// </summary>
public enum EActConfigUpdateType
{
    No_Config,
    Config_Equal,
    Req_Update,
    Res_Update,
    Type_Max,

    // The operations ActivityConfigUpdataManager reads: a file the server pushes (Req_Update)
    // replaces the local one; the others have values of their own.
    replace = Req_Update,
    full_delete = Type_Max + 1, delete, full_replace, additional_finish,
}
