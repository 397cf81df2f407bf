namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of an advertisement's result (ShowADDelegate, ADBackPressedDelegate),
    /// handed to its callback delegate. No code reads its fields.
    /// </summary>
    public class ADRet
    {
    }
}
