/// <summary>
/// Lets the battle scene report back once an animation has finished.
/// </summary>
public interface IBattleSceneCallBack
{
	void OnAnimationFinished();
}
