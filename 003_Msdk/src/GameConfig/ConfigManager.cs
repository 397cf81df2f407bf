namespace GameConfig
{
    /// <summary>
    /// Game-wide switches that one screen sets for the next: ShowMapSelectedUI tells whether the
    /// field being entered shows its map-select screen (ChatDialogMgr sets it for a battle replay).
    /// </summary>
    public static class ConfigManager
    {
        public static bool ShowMapSelectedUI;
    }
}
