// Stand-in for NGUI's UIRect: the base of widgets and panels (alpha, cached transform, anchors).
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }

    // The rectangle's corners in world space: bottom-left, top-left, top-right, bottom-right.
    public abstract Vector3[] worldCorners { get; }

    // Alpha with the alpha of the nearest rectangle above multiplied in, as NGUI shows it.
    public float finalAlpha
    {
        get
        {
            Transform up = transform.parent;
            UIRect parent = up != null ? NGUITools.FindInParents<UIRect>(up.gameObject) : null;
            return parent != null ? alpha * parent.finalAlpha : alpha;
        }
    }

    public Transform cachedTransform { get { return transform; } }

    // Anchors tie a rectangle's edges to other rectangles as the prefab sets them; no prefab data is
    // here and the game sets none, so there is nothing to follow.
    public void UpdateAnchors() { }
    public void ResetAnchors() { }
}
