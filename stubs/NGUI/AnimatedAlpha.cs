// Stand-in for NGUI's AnimatedAlpha: an alpha (driven by an animation or by the code) that it puts
// on the widget or panel of its object every frame.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;

    protected void OnEnable() { LateUpdate(); }

    protected void LateUpdate()
    {
        UIRect rect = NGUITools.Get<UIRect>(gameObject);
        if (rect != null) rect.alpha = alpha;
    }
}
