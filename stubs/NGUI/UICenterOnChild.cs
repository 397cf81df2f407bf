// Stand-in for NGUI's UICenterOnChild: moves the scroll view above it so that the child (of this
// object) nearest the view's centre sits at the centre, when enabled and when a drag of the scroll
// view ends, and reports that child through onCenter.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
    public delegate void OnCenterCallback(GameObject centeredObject);

    public OnCenterCallback onCenter;

    UIScrollView mScrollView;

    protected void OnEnable() { Recenter(); }

    void OnDragFinished() { if (enabled) Recenter(); }

    UIScrollView ScrollView()
    {
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
            if (mScrollView != null) mScrollView.onDragFinished += OnDragFinished;
        }
        return mScrollView;
    }

    public void Recenter()
    {
        UIScrollView sv = ScrollView();
        if (sv == null) return;
        Vector4 clip = sv.panel != null ? sv.panel.finalClipRegion : Vector4.zero;
        Transform closest = null;
        float best = float.MaxValue;
        foreach (Transform t in transform)
        {
            if (!t.gameObject.activeInHierarchy) continue;
            Vector3 p = sv.transform.InverseTransformPoint(t.position);
            float d = new Vector2(p.x - clip.x, p.y - clip.y).sqrMagnitude;
            if (d < best)
            {
                best = d;
                closest = t;
            }
        }
        if (closest != null) CenterOn(closest);
    }

    public void CenterOn(Transform target)
    {
        UIScrollView sv = ScrollView();
        if (sv == null || target == null) return;
        Vector4 clip = sv.panel != null ? sv.panel.finalClipRegion : Vector4.zero;
        Vector3 p = sv.transform.InverseTransformPoint(target.position);
        sv.MoveRelative(new Vector3(sv.canMoveHorizontally ? clip.x - p.x : 0f, sv.canMoveVertically ? clip.y - p.y : 0f, 0f));
        if (onCenter != null) onCenter(target.gameObject);
    }
}
