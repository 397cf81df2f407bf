namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of a location lookup (LocateDelegate), handed to its callback
    /// delegate. No code reads its fields.
    /// </summary>
    public class LocationRet
    {
    }
}
