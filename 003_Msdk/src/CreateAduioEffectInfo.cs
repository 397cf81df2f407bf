/*
 * Serializable timeline entry naming an audio clip and its volume, tagged with the Audio type.
 */
using System;
using UnityEngine;

[Serializable]
public class CreateAduioEffectInfo : CreateRoleEffectInfoBase
{
    public string m_audioName;               // 音频
    public float m_volume;                     // 音量

    public CreateAduioEffectInfo(float startTime, float endTime, string audioName, float volume) :
        base(CreateRoleEffectMgr.CreateRoleEffectType.Audio, startTime, endTime)
    {
        m_audioName = audioName;
        m_volume = volume;
    }

    /// <summary>
    /// Copies name and volume; the base copy resets the section to WAITING.
    /// </summary>
    public CreateAduioEffectInfo(CreateAduioEffectInfo other) :
        base(other as CreateRoleEffectInfoBase)
    {
        m_audioName = other.m_audioName;
        m_volume = other.m_volume;
    }
}
