/// <summary>
/// The mini game of the old version (guessing big or small), whose reward screen shows the old
/// result sprites. None of the core's scene games (GameClient.ESceneObjGameType, 1-7) stands for
/// it: a value after them.
/// </summary>
public enum MiniGameType
{
    Big_Small = 8,
}
