/*
 * Hooks a UIScrollView's over-boundary event and passes it on to m_forwardFreshCall as a bool. The
 * bool is true for the left or top edge and false for any other edge. Awake finds or adds the
 * scroll view and registers the handler, so the callback can be set or changed at any time
 * afterward.
 */
using System;
using UnityEngine;

/// <summary>
/// 扩展UIScrollView.
/// UIScrollView: 回弹 边界约束改动
/// </summary>
[RequireComponent(typeof(UIPanel))]
[RequireComponent(typeof(UIScrollView))]
public class UIScrollViewHelper : MonoBehaviour {
    private UIScrollView m_scrollView;

    public UIScrollView ScrollView
    {
        get { return this.m_scrollView; }
    }

    //当开始拖动的时候, 注册前拉, 后拉回调
    public Action<bool> m_forwardFreshCall = null;

    private void Awake()
    {
        UIScrollView scrollView = this.gameObject.GetComponent<UIScrollView>();
        // If the scroll view is missing, this branch adds both a panel and a scroll view.
        if (scrollView == null)
        {
            this.gameObject.AddComponent<UIPanel>();
            this.m_scrollView = this.gameObject.AddComponent<UIScrollView>();
        }
        else
        {
            this.m_scrollView = this.gameObject.GetComponent<UIScrollView>();

        }
        // Plain assignment replaces any handler already set on onOverBoundary.
        m_scrollView.onOverBoundary = OnOverBoundary;
    }

    private void OnOverBoundary(UIScrollView.OverBoundary overBoundary)
    {
        if(m_forwardFreshCall == null)
        {
            return;
        }
        m_forwardFreshCall(overBoundary == UIScrollView.OverBoundary.Left || overBoundary == UIScrollView.OverBoundary.Up);
    }

    public void destroy()
    {
        // Only the reference is dropped; the handler stays registered on the scroll view.
        m_scrollView = null;
    }
}
