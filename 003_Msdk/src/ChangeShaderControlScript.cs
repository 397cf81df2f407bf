using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on a model and keeps its outline shader in line with the player's outline setting
/// (PreserveSetting.OpenOutLine): every live script reads it again when the setting changes.
/// Nothing is drawn, so the outline is a state only.
/// </summary>
public class ChangeShaderControlScript : MonoBehaviour
{
    static readonly List<ChangeShaderControlScript> s_scripts = new List<ChangeShaderControlScript>();

    public bool m_outLineOn;

    void OnEnable()
    {
        s_scripts.Add(this);
        m_outLineOn = PreserveSetting.GetInstance().OpenOutLine;
    }

    void OnDisable()
    {
        s_scripts.Remove(this);
    }

    public static void ChangeShaderEvent()
    {
        foreach (ChangeShaderControlScript script in s_scripts)
        {
            script.m_outLineOn = PreserveSetting.GetInstance().OpenOutLine;
        }
    }
}
