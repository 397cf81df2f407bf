/// <summary>
/// Ways to strengthen equipment: direct, or by experience; Max counts them.
/// </summary>
public enum EEquipStrengthenFlag
{
    EEquipStrengthenFlag_Direct,
    EEquipStrengthenFlag_Exp,
    EEquipStrengthenFlag_Max
}
