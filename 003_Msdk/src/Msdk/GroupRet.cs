namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of a QQ or WeChat group call (query, create, join, bind, unbind, the
    /// QQ group key), handed to its callback delegate. No code reads its fields.
    /// </summary>
    public class GroupRet
    {
    }
}
