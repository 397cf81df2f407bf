/*
 * Holds fixed camera settings for the mining scenes: a static position and a static rotation
 * vector, plus a factory that returns one preset CameraValue.
 */
using UnityEngine;

public class MineCameraInfo
{
    public struct CameraValue
    {
        /// <summary>
        /// 镜头视野,x是宽,yz分别是俯视及平视的fov
        /// </summary>
       public Vector3 m_fov;
        /// <summary>
        /// 镜头位置
        /// </summary>
       public Vector3 m_pos;
        /// <summary>
        /// 镜头角度
        /// </summary>
       public Vector3 m_rot;
    }

    /// <summary>
    /// 镜头位置
    /// </summary>
    public static readonly Vector3 m_cameraPos = new Vector3(5.2f, 23.5f, 29f);
    /// <summary>
    /// 镜头角度
    /// </summary>
    public static readonly Vector3 m_cameraRot = new Vector3(32.3f, -169.4f, 8.3f);

    /// <summary>
    /// Builds a new CameraValue on each call. Going by the struct's field comment, m_fov carries a
    /// width of 20, a top-down fov of 45 and a level fov of 60.
    /// </summary>
    public static CameraValue PlunderPlaceInfo()
    {
        CameraValue tCamera = new CameraValue()
        {
            m_fov = new Vector3(20f,45f, 60f),
            m_pos = new Vector3(0f,6f,10f),
            m_rot = new Vector3(25f,180f,0f),
        };
        return tCamera;
     }
	 
	
}
