/// <summary>
/// The status that the shake event's reward answer (handleGetShakeReward) carries: kCanRec when the
/// reward was given. The core sends the answer only on success ("领取二次摇奖励成功") and the code
/// names no other value, so kCanRec is 0.
/// </summary>
public enum RecStatus
{
    kCanRec = 0,
}
