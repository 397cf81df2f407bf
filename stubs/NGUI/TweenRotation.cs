// Stand-in for NGUI's TweenRotation: turns its object from the Euler angles `from` to `to` (local
// rotation). A tween added at run time (no prefab data here) starts with both at the current angles.
using UnityEngine;

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value { get { return transform.localRotation; } set { transform.localRotation = value; } }

    [SerializeField] bool mHasValues;

    protected void Awake()
    {
        if (mHasValues) return;
        mHasValues = true;
        from = to = value.eulerAngles;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(new Vector3(Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
    }
}
