/// <summary>
/// Lifecycle: none, running, awarding, over.
/// </summary>
public enum EFirstChargeStatus
{
    EFirstChargeStatus_None,
    EFirstChargeStatus_Running,
    EFirstChargeStatus_Awarding,
    EFirstChargeStatus_Over
}
