/// <summary>
/// What EBattleHeroStateType's members declare of their state: the hero's animation clip, a speed
/// factor for it and whether the player controls the hero in that state.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Field)]
public class BattleHeroStatePropertyAttribute : System.Attribute
{
    public readonly string m_clipName;
    public readonly float m_speed;
    public readonly BattleHeroStateFlag m_flag;

    public BattleHeroStatePropertyAttribute(string clipName, float speed, BattleHeroStateFlag flag)
    {
        m_clipName = clipName;
        m_speed = speed;
        m_flag = flag;
    }
}
