namespace Msdk
{
    /// <summary>
    /// The platform SDK's result of a relation query or a face-to-face group (RelationDelegate,
    /// NearbyDelegate), handed to its callback delegate. No code reads its fields.
    /// </summary>
    public class RelationRet
    {
    }
}
