/// <summary>
/// Log callback taking a level, a format text and any number of arguments.
/// </summary>
public delegate void LogDelegate(GameClient.EGameLogLevel log_level, string fmt, params object[] args);
