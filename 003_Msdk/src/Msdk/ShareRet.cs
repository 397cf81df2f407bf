namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of a share (ShareDelegate), handed to its callback delegate. No code
    /// reads its fields.
    /// </summary>
    public class ShareRet
    {
    }
}
