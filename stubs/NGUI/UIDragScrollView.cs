// Stand-in for NGUI's UIDragScrollView: passes the presses, drags and wheel scrolls on its object
// to a scroll view (the nearest one above it unless one is set).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    protected void Start() { Find(); }

    UIScrollView Find()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        return scrollView;
    }

    public void OnPress(bool pressed)
    {
        if (enabled && gameObject.activeInHierarchy && Find() != null) scrollView.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (enabled && gameObject.activeInHierarchy && Find() != null) scrollView.Drag();
    }

    void OnScroll(float delta)
    {
        if (enabled && gameObject.activeInHierarchy && Find() != null) scrollView.Scroll(delta);
    }
}
