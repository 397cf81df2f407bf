using System.Runtime.InteropServices;

/// <summary>
/// Sequential layout packed to 4: the fourteen ints lie in declared order with no padding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 4)]
public class GeneralLevelData
{
    public int id;   //id
    public int stage;//武将阶级
    public int level;//武将等级
    public int loyalty;//武将忠诚度
    public int speed;//速度
    public int allspeed;//队伍速度
    public int hp;//气血
    public int phyAttack;//物攻
    public int magAttack;//法攻
    public int phyDefence;//物防
    public int magDefence;//法防
    public int crit;//暴击率
    public int hit;//命中率
    public int dodge;//防爆
}
