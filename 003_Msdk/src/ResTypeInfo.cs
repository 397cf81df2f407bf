/// <summary>
/// Pairs an AssetType with a path string to describe one resource.
/// </summary>
public struct ResTypeInfo
{
    public AssetType Type;
    public string Path;
}
