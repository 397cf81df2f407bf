/*
 * Log levels numbered 0 to 6, from Log to LogException.
 */
using Engine;
using Engine.Utility;
using UnityEngine;

public enum LogSeverity
{
	Log,
	LogDebug,
	LogInfo,
	LogWarning,
	LogAssert,
	LogError,
	LogException
}
