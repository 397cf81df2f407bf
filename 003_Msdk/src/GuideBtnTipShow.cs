/// <summary>
/// Five tip placements, None 0 through LeftBottom 4.
/// </summary>
public enum GuideBtnTipShow
{
    None,
    Left,
    Right,
    RightRight,
    LeftBottom,
}
