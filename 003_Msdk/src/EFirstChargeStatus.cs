/// <summary>
/// Lifecycle: none, running, awarding, over.
/// </summary>
public enum EFirstChargeStatus
{
    EFirstChargeStatus_None,
    EFirstChargeStatus_Running,
    EFirstChargeStatus_Awarding,
    EFirstChargeStatus_Over,
    EFirstChargeStatus_Closed = EFirstChargeStatus_None,    // no first-charge activity: the panel hides
}
