/*
 * Defines a state text paired with its display color, and four byte values distinguishing login
 * kinds.
 */
using UnityEngine;
using Proto;

public class StateInfo
{
    public string State;
    public Color StateColor;
}

public static class LoginType
{
    public static byte NormalLogin = 0;
    public static byte ReLogin = 1;
    public static byte ShowSceneToLogin = 2;
    public static byte ExceptionToLogin = 3;
}
