namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of a wake-up by another app (WakeupDelegate), handed to its callback
    /// delegate. No code reads its fields.
    /// </summary>
    public class WakeupRet
    {
    }
}
