/*
 * Holds the resource name of a camera mask effect together with the timing kept by the base class.
 * The string is stored exactly as given, without any splitting.
 */
using UnityEngine;

/// <summary>
/// 摄像机蒙版效果
/// </summary>
[System.Serializable]
public class CameraMaskEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 资源名称
    /// </summary>
    public string m_resourceName;

    public CameraMaskEffectInfo(double startTime, double endTime, string resourceName)
        : base(TGSkillEffectType.CameraMask, startTime, endTime)
    {
        m_resourceName = resourceName;
    }

    public CameraMaskEffectInfo(CameraMaskEffectInfo other)
        : base(other)
    {
        m_resourceName = other.m_resourceName;
    }
}
