/*
 * 家族场景类型数据
 */

public class FamilySceneData
{
	public const string m_homeSceneNameStr = "Scene_Home";

	/// <summary>
	/// Fixed home-scene camera values (field of view, position and rotation), held in one shared
	/// static instance.
	/// </summary>
	public static MineCameraInfo.CameraValue m_cameraValue = new MineCameraInfo.CameraValue
	{
		m_fov = new UnityEngine.Vector3(60f, 60f, 60f),
		m_pos = new UnityEngine.Vector3(-4f, 5.7f, 6.2f),
		m_rot = new UnityEngine.Vector3(16.5f, 180f, 0f),
	};
}
