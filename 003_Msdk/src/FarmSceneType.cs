/// <summary>
/// Default is 0, the ground scene.
/// </summary>
public enum FarmSceneType
{
    Default = 0,//地面场景
    Land,//地块场景
    WishTree,//许愿树场景
    Fishing,//钓鱼场景
}
