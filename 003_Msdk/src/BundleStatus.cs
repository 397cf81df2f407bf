using UnityEngine;


/// <summary>
/// BS_None is 0, the default before loading starts.
/// </summary>
public enum BundleStatus
{
    BS_None = 0,
    BS_Loading,
    BS_Loaded,

    /// <summary>
    /// The bundle manager's name for a bundle not started yet.
    /// </summary>
    BS_Disable = BS_None,
}
