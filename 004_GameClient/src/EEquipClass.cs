/// <summary>
/// Equipment slot kinds; EEquipClass_Max counts them, which gives six.
/// </summary>
public enum EEquipClass
{
    EEquipClass_Weapon,
    EEquipClass_Helmet,
    EEquipClass_Dress,
    EEquipClass_Shoe,
    EEquipClass_Token,
    EEquipClass_Esoterica,
    EEquipClass_Max
}
