/// <summary>
/// Five tree kinds, 0 to 4, passed to IArtifactSys.ShowDowerTree.
/// </summary>
public enum DowerTreeEnum
{
    ZhenFa,
    ZhiYe,
    ShiLi,
    YuanSu,
    TeXing
}
