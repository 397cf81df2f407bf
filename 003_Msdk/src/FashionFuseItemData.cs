/*
 * Holds the id, icon, atlas, quality, count and types of one fuse item.
 */
using static GameClient;

public class FashionFuseItemData
{
    public int Id;
    public string Icon;
    public string Atlas;
    public int Quality;
    public int Count;
    public EDisplayType Type;
    public EAppearaceFuseType FuseType;
}
