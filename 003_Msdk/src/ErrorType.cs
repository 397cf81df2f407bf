/*
 * None is explicitly 0, and the five failure kinds follow as 1 to 5.
 */
using UnityEngine;


public enum ErrorType
{
    None = 0,
    LoadPkgInfoFileFail,
    DownLoadServerVersion,
    AppVersionNotEqual,
    DownLoadNewFile,
    ApplyPatch,
}
