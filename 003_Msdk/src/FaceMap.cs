/*
 * Maps each FaceType, by its int value, to a name suffix string; the dictionary is filled once by
 * the static constructor.
 */
using System.Collections.Generic;

public static class FaceMap
{
    public enum FaceType
    {
        Default = 0,
        Angry = 1,
        CloseEye = 2,
        Cry = 3,
        Happy = 4,
        Scared = 5,
        Skill = 6,
        /// <summary>
        /// Max has no entry in m_faceMap, so looking it up there throws KeyNotFoundException.
        /// </summary>
        Max = 7,
        NORMAL = Default,   // the PK player's name for the plain face
    }

    public static Dictionary<int, string> m_faceMap;
    static FaceMap()
    {
        m_faceMap = new Dictionary<int, string>();
        // Default and its alias NORMAL share key 0, so both resolve to this entry.
        m_faceMap.Add((int)FaceType.Default, string.Empty);
        m_faceMap.Add((int)FaceType.Angry, "_Angry");
        m_faceMap.Add((int)FaceType.CloseEye, "_Closeeye");
        m_faceMap.Add((int)FaceType.Cry, "_Cry");
        m_faceMap.Add((int)FaceType.Happy, "_Happy");
        m_faceMap.Add((int)FaceType.Scared, "_Scared");
        m_faceMap.Add((int)FaceType.Skill, "_Skill");

    }
}
