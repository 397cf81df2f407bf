using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a model whose outline shader follows the player's setting PreserveSetting.OpenOutLine;
/// ChangeShaderEvent, sent when the setting changes, makes every live model follow it. Nothing is
/// drawn here, so m_outLineOn keeps whether the outline shows.
/// </summary>
public class ChangeShaderControlScript : MonoBehaviour
{
    private static List<ChangeShaderControlScript> m_scripts = new List<ChangeShaderControlScript>();

    public bool m_outLineOn;

    void Awake()
    {
        m_scripts.Add(this);
        m_outLineOn = PreserveSetting.GetInstance().OpenOutLine;
    }

    void OnDestroy()
    {
        m_scripts.Remove(this);
    }

    public static void ChangeShaderEvent()
    {
        foreach (ChangeShaderControlScript script in m_scripts)
        {
            script.m_outLineOn = PreserveSetting.GetInstance().OpenOutLine;
        }
    }
}
