using UnityEngine;
using Xunit;

// The family lists page through UIScrollViewHelper: a list dragged past its first row asks for the
// earlier page (forward = true), and springs back into its panel.
public class UIScrollViewHelperTests
{
    [Fact]
    public void DragPastTheFirstRowAsksForTheEarlierPage()
    {
        EngineLoop.Reset();
        var list = new GameObject("AppliesList");
        UIScrollViewHelper helper = list.AddComponent<UIScrollViewHelper>();
        list.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, 400f, 300f);
        helper.ScrollView.movement = UIScrollView.Movement.Vertical;
        GameObject row = null;
        for (int i = 0; i < 5; ++i)
        {
            row = new GameObject("Row" + i);
            row.transform.SetParent(list.transform, false);
            row.transform.localPosition = new Vector3(0f, 100f - 100f * i, 0f);
            row.AddComponent<UISprite>();
            row.AddComponent<UIDragScrollView>();
        }
        helper.ScrollView.ResetPosition();
        bool? forward = null;
        helper.m_forwardFreshCall = f => forward = f;

        Assert.True(UICamera.Drag(row, new Vector2(0f, -80f), 4));

        Assert.Equal(true, forward);
        Assert.Equal(0f, list.transform.localPosition.y, 3);
    }
}
