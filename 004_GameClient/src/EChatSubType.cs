/// <summary>
/// Order sets the numeric values, so insert new values only at the end.
/// </summary>
public enum EChatSubType
{
    EChatSubType_System,
    EChatSubType_Chat,
    EChatSubType_IDIPClear,
    EChatSubType_Voip
}
