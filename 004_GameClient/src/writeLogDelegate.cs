/// <summary>
/// Log callback with the same parameters as LogDelegate: level, format, arguments.
/// </summary>
public delegate void writeLogDelegate(GameClient.EGameLogLevel log_level, string fmt, params object[] args);
