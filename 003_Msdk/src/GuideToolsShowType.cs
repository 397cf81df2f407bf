/// <summary>
/// Ten display modes, None 0 through ShowHandDown 9.
/// </summary>
public enum GuideToolsShowType
{
    None,
    ShowHand,
    AnyClickClose,
    ShowArrow,
    AnyClickCloseWithHand,
    ShowCenterCollider,
    ShowHandNoCircle,
    ShowHandLeft,
    ShowHandUp,
    ShowHandDown,
}
