/// <summary>
/// The item a fight is played for (FieldSysPara.m_getItemId); invalid, -1, is none.
/// </summary>
public static class EInconType
{
    public const int eIconType_Invaild = -1;
}
