namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of adding a WeChat card (AddWXCardDelegate), handed to its callback
    /// delegate. No code reads its fields.
    /// </summary>
    public class CardRet
    {
    }
}
