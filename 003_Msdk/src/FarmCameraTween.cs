/*
 * Tweens the object's local position, rotation and camera field of view between two CameraData
 * snapshots as the UITweener factor moves from from to to.
 */
using UnityEngine;
public class FarmCameraTween : UITweener
{
    public class CameraData
    {
        public Vector3 Position;
        public Quaternion Quaternion;
        public float FieldOfView;
    }
    public CameraData from;
    public CameraData to;
    private Camera m_camera;
    private void Awake()
    {
        m_camera = this.gameObject.GetComponent<Camera>();
    }
    protected override void OnUpdate(float factor, bool isFinished)
    {
        // Nothing moves until both ends are set. Field of view changes only when Awake found a
        // Camera on the same object.
        if (null != from && null != to)
        {
            Vector3 pos = Vector3.Lerp(from.Position, to.Position, factor);
            Quaternion quaternion = Quaternion.Slerp(from.Quaternion, to.Quaternion, factor);
            this.transform.localPosition = pos;
            this.transform.localRotation = quaternion;
            if (m_camera != null)
            {
                float fieldOfView = Mathf.Lerp(from.FieldOfView, to.FieldOfView, factor);
                m_camera.fieldOfView = fieldOfView;
            }
        }
    }
}
