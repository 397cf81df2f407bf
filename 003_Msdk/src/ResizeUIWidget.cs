/*
 * Every LateUpdate, including in the editor, resizes the sprite on this object to enclose _content
 * plus the four borders and then repositions the content inside it according to the sprite's
 * pivot. Labels are measured by their printed text size rather than their widget rectangle, and
 * only the width has a minimum.
 */
using UnityEngine;
[ExecuteInEditMode]
public class ResizeUIWidget : MonoBehaviour
{
    [SerializeField]
    private UIWidget _content;
    [SerializeField]
    private int _borderLeft;
    [SerializeField]
    private int _borderRight;
    [SerializeField]
    public int _borderTop;
    [SerializeField]
    private int _borderBottom;

    /// <summary>
    /// Filled in Start from the UISprite on the same object; LateUpdate depends on it.
    /// </summary>
    private UIWidget _widget;
    [SerializeField]
    private int _minWidth;

    void Start()
    {
        _widget = GetComponent<UISprite>();
    }

    void LateUpdate()
    {
        if (_content == null) return;
        float width = _content.width;
        float height = _content.height;
        if (_content is UILabel)
        {
            UILabel l = _content as UILabel;
            // printedSize is the size the text actually takes, which can be smaller than the
            // label's rectangle.
            width = l.printedSize.x;
            height = l.printedSize.y;
        }
        // Borders 10 and 10 around a printed width of 35.6 give 10 + 35 + 10 = 55, raised to 80 if
        // _minWidth is 80.
        _widget.width = Mathf.Max(_minWidth, _borderLeft + (int)(width)+_borderRight);
        _widget.height = _borderTop + (int)(height)+_borderBottom;

        Vector3 v = _content.transform.localPosition;
        // Offsets use the content's widget size, not its printed size. For TopLeft with
        // _borderLeft 10 and content width 40, x = 30; with _borderBottom 5, content height 20 and
        // sprite height 40, y = -25. Other pivots leave the position unchanged.
        if (_widget.pivot == UIWidget.Pivot.TopRight)
        {
            v.x = _borderLeft + _content.width / 2f - _widget.width;
            v.y = _borderBottom + _content.height / 2f - _widget.height;
        }
        else if (_widget.pivot == UIWidget.Pivot.TopLeft)
        {
            v.x = _borderLeft + _content.width / 2f;
            v.y = _borderBottom + _content.height / 2f - _widget.height;
        }
        else if (_widget.pivot == UIWidget.Pivot.Center)
        {
            v.x = _borderLeft + _content.width / 2f - _widget.width / 2f;
            v.y = _borderBottom + _content.height / 2f - _widget.height / 2f;
        }
        _content.transform.localPosition = v;
    }
}
