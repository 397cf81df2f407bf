/// <summary>
/// Three slot states: Lock is 0, Empty is 1, Equip is 2.
/// </summary>
public enum FashionEquipType
{
    Lock,
    Empty,
    Equip
}
