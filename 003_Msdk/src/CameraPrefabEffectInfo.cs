/*
 * Holds a resource name plus a position offset and a rotation. These come either from a plain name
 * or from a seven-field '|' string, or are copied from another instance.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// 摄像机预设效果
/// </summary>
[System.Serializable]
public class CameraPrefabEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 资源名称
    /// </summary>
    public string m_resourceName;
    public Vector3 m_relativePosition;
    public Vector3 m_relativeRotation;

    public CameraPrefabEffectInfo(double startTime, double endTime, string resourceName)
        : base(TGSkillEffectType.CameraPrefab, startTime, endTime)
    {
        // Any '|' switches to the form "name|px|py|pz|rx|ry|rz". For example, "Fx|0|1.5|0|0|90|0"
        // gives position (0,1.5,0) and rotation (0,90,0). A missing or non-numeric field makes
        // float.Parse or the index throw.
        if (resourceName.Contains("|"))
        {
            string[] strs = resourceName.Split('|');
            m_resourceName = strs[0];
            float x = float.Parse(strs[1], CultureInfo.InvariantCulture);
            float y = float.Parse(strs[2], CultureInfo.InvariantCulture);
            float z = float.Parse(strs[3], CultureInfo.InvariantCulture);
            m_relativePosition = new Vector3(x,y,z);
            x = float.Parse(strs[4], CultureInfo.InvariantCulture);
            y = float.Parse(strs[5], CultureInfo.InvariantCulture);
            z = float.Parse(strs[6], CultureInfo.InvariantCulture);
            m_relativeRotation = new Vector3(x, y, z);
        }
        else
        {
            // A plain name gets zero position and rotation.
            m_resourceName = resourceName;
            m_relativePosition = Vector3.zero;
            m_relativeRotation = Vector3.zero;
        }
    }

    public CameraPrefabEffectInfo(CameraPrefabEffectInfo other)
        : base(other)
    {
        m_resourceName = other.m_resourceName;
        m_relativePosition = other.m_relativePosition;
        m_relativeRotation = other.m_relativeRotation;
    }
}
