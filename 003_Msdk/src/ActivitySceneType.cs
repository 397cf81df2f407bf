/// <summary>
/// Byte-backed; MaxType pins 255 as the sentinel beyond the real scene kinds.
/// </summary>
public enum ActivitySceneType : byte
{
    ItemActivityScene,
    RuneActivityScene,
    FreeExplore,                    // the expedition's free exploration (DoubleRevenueSys's jump)
    MaxType = 255
}
