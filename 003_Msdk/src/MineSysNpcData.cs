/// <summary>
/// Names used to attach the NPC pickaxe: a hand bone name and a prefab path.
/// </summary>
public class MineSysNpcData
{
    public static readonly string m_bonePoint = "Bip01 R Hand";
    public static readonly string m_pickAxe = "MineSystem/PickAxe";
}
