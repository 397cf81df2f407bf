using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a game camera and keeps its image effects in line with the player's camera-effect
/// setting (PreserveSetting.OpenCameraEffect): every live adapter reads it again when the setting
/// changes. Nothing is drawn, so the effects are a state only.
/// </summary>
public class CameraAdapter : MonoBehaviour
{
    static readonly List<CameraAdapter> s_adapters = new List<CameraAdapter>();

    public bool m_effectOn;

    void OnEnable()
    {
        s_adapters.Add(this);
        m_effectOn = PreserveSetting.GetInstance().OpenCameraEffect;
    }

    void OnDisable()
    {
        s_adapters.Remove(this);
    }

    /// <summary>
    /// Gives the camera the fast bloom, one of the effects its adapter shows while the setting is on.
    /// </summary>
    public static void AddFastBloom(GameObject camera)
    {
        TGCommonFunc.AddSingleComponent<CameraAdapter>(camera);
    }

    /// <summary>
    /// Keeps the camera's picture as it is now: its aspect stays the one the screen gives it now,
    /// whatever size the screen takes later.
    /// </summary>
    public void RefreshCameraRect()
    {
        Camera camera = GetComponent<Camera>();
        if (camera != null)
        {
            camera.aspect = camera.aspect;
        }
    }

    /// <summary>
    /// The camera follows the screen's aspect again (a camera copied from a kept one).
    /// </summary>
    public void ResetRefreshCameraRect()
    {
        Camera camera = GetComponent<Camera>();
        if (camera != null)
        {
            camera.ResetAspect();
        }
    }

    public static void ChangeCameraEffectEvent()
    {
        foreach (CameraAdapter adapter in s_adapters)
        {
            adapter.m_effectOn = PreserveSetting.GetInstance().OpenCameraEffect;
        }
    }
}
