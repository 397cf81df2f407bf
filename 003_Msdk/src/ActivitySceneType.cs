/// <summary>
/// Byte-backed; MaxType pins 255 as the sentinel beyond the real scene kinds.
/// </summary>
public enum ActivitySceneType : byte
{
    ItemActivityScene,
    RuneActivityScene,
    FreeExplore,                    // the expedition's free exploration (DoubleRevenueSys's jump)
    // FieldSys's names for the scene it goes back to; entered backward, the screen keeps its type.
    BOSS = ItemActivityScene,
    ACTIVITY = ItemActivityScene,
    MaxType = 255
}
