// Stand-in for NGUI's TweenAlpha: fades the widget or panel on its object from `from` to `to`.
// A tween added at run time (no prefab data here) starts with both at the current alpha.
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float mAlpha = 1f;

    public float value
    {
        get { UIRect rect = NGUITools.Get<UIRect>(gameObject); return rect != null ? rect.alpha : mAlpha; }
        set { UIRect rect = NGUITools.Get<UIRect>(gameObject); if (rect != null) rect.alpha = value; else mAlpha = value; }
    }

    [SerializeField] bool mHasValues;

    protected void Awake()
    {
        if (mHasValues) return;
        mHasValues = true;
        from = to = value;
    }

    protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
