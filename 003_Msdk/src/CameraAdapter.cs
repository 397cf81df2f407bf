using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a game camera (battle, lobby, expedition) and shows its image effect, the fast bloom
/// that AddFastBloom gives it, only while the player's setting PreserveSetting.OpenCameraEffect is
/// on. ChangeCameraEffectEvent, sent when the setting is set, makes every live camera follow it.
/// Nothing is drawn here, so m_bloomOn keeps whether the bloom shows.
/// </summary>
public class CameraAdapter : MonoBehaviour
{
    private static List<CameraAdapter> m_adapters = new List<CameraAdapter>();

    public bool m_hasBloom;

    public bool m_bloomOn;

    void Awake()
    {
        m_adapters.Add(this);
    }

    void OnDestroy()
    {
        m_adapters.Remove(this);
    }

    public static void AddFastBloom(GameObject camera)
    {
        CameraAdapter adapter = TGCommonFunc.AddSingleComponent<CameraAdapter>(camera);
        adapter.m_hasBloom = true;
        adapter.ApplySetting();
    }

    public static void ChangeCameraEffectEvent()
    {
        foreach (CameraAdapter adapter in m_adapters)
        {
            adapter.ApplySetting();
        }
    }

    void ApplySetting()
    {
        m_bloomOn = m_hasBloom && PreserveSetting.GetInstance().OpenCameraEffect;
    }
}
