namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of a sign-in (LoginDelegate), handed to its callback delegate. No code
    /// reads its fields.
    /// </summary>
    public class LoginRet
    {
    }
}
