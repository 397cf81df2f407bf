namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of the unified real-name authentication (RealNameAuthDelegate), handed
    /// to its callback delegate. No code reads its fields.
    /// </summary>
    public class RealNameAuthRet
    {
    }
}
