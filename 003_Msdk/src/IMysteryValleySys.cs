/// <summary>
/// Callbacks to enter a scene or field by id, go back, and page left or right.
/// </summary>
public interface IMysteryValleySys
{
	void OnEnterScene(int sceneID);

	void OnEnterField(int fieldID);

	void OnBakcToLastSys();

	void OnLeftRightBtn(bool left);
}
