/// <summary>
/// Logging callback taking a level, a format string and its arguments.
/// </summary>
public delegate void LogDelegate(GameClient.EGameLogLevel level, string format, params object[] args);
