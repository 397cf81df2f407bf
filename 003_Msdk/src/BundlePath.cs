/*
 * Holds static path fragments for resource folders. Each fragment starts and ends with a slash, so
 * a caller can put it after a root folder and then add a file name. The fields are not readonly,
 * so any code can change them at run time.
 */
using UnityEngine;

public class BundlePath
{
    public static string ModelPath = "/RResources/Prefab/GamePlayerPrefab/";
    public static string MaterialPath = "/RResources/Material/";
    public static string NpcPath = "/RResources/Prefab/Npc/";
    /// <summary>
    /// Wing, pet and weapon prefabs all point to the general prefab folder, not to a subfolder of
    /// their own.
    /// </summary>
    public static string WingPath = "/RResources/Prefab/";
    public static string PetPath = "/RResources/Prefab/";
    public static string WeaponPath = "/RResources/Prefab/";

    public static string OperaPath = "/RResources/Prefab/OperaPrefab/";

    public static string effectPath = "/RResources/Effect/";
    public static string UiPath = "/RResources/Ui/";
    public static string ControllerPath = "/RResources/Prefab/Controller/";
    public static string AtlasLoadPath = "/UI/";
    public static string CommonLoadPath = "/Common/";
    public static string ModelLoadPath = "/Model/";
    public static string FBXLoadPath = "/RResources/Prefab/Fbx/";
    public static string CliploadPath = "/RResources/Prefab/AnimatorClip/";
    public static string SoundPath = "/RResources/Audio/";
}
