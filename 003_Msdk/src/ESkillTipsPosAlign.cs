/// <summary>
/// Two anchor choices: TopCenter is 0 and BottomCenter is 1.
/// </summary>
public enum ESkillTipsPosAlign
{
    TopCenter,
    BottomCenter
}
