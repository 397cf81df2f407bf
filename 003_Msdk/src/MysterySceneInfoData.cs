/// <summary>
/// Per-scene data: id, role, open label text, and whether the scene is open; as a struct, each copy
/// is separate.
/// </summary>
public struct MysterySceneInfoData
{
	public int m_sceneID;

	public string m_role;

	public string m_openLabel;

	public bool m_open;
}
