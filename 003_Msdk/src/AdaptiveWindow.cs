//窗口大小自适配

using UnityEngine;
/// <summary>
/// Grows the background sprite's height to fit the content, keeps the content anchored to its
/// starting top edge, and pins the close button to the top-right corner.
/// </summary>
public class AdaptiveWindow : MonoBehaviour
{
    public Vector3 BorderSize = Vector2.zero; // the Border to the Sprite
    public Vector3 Offset; // the offset of theclose to the sprite, it depend on your close's pivot point

    public UISprite BgSprite; // the bg sprite
    public Transform ContenTransform; // the content transform
    public Transform CloseBtn;	//the close button

    private Vector2 m_startSize; // the size of the content 
    private Vector3 m_startPosition; // the position of the content 

    private void Awake()
    {
        // Records the content size and position at startup; ReSize measures every later change
        // against this baseline.
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(ContenTransform);
        m_startSize = bounds.size;
        m_startPosition = ContenTransform.localPosition;
    }

    // this is for test
    [ContextMenu("Execute")]
    public void ReSize()
    {
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(ContenTransform);
        var newPanelSize = (Vector2)(bounds.size + BorderSize);
        ReSizeHeight((int)newPanelSize.y);
        // Moves the content up by half its height growth. Example: starting height 200, new height
        // 260 shifts it up by 30.
        ContenTransform.transform.localPosition = m_startPosition + new Vector3(0, (bounds.size.y - m_startSize.y) / 2);
        RePositonCloseBtn();
    }

    private void ReSizeHeight(int height)
    {
        BgSprite.height = height;
    }

    private void ReSizeWidth(int width)
    {
        BgSprite.width = width;
    }

    private void RePositonCloseBtn()
    {
        Vector2 panelSize = new Vector2(BgSprite.width, BgSprite.height);
        
        // Puts the button at the sprite's top-right corner, assuming the sprite is centre-pivoted;
        // Offset adjusts for the button's own pivot.
        CloseBtn.localPosition = new Vector3(panelSize.x / 2, panelSize.y / 2) + Offset;
    }
}
