/*
 * Loads team skill data from CSV rows into a dictionary keyed by each row's first column.
 * SetMapCsv turns each row into a TGTeamSkillInfo holding a total length, a camera setup, a scene
 * animation and up to twelve per-character placements, each kept in its own small class. The small
 * classes have copy constructors. TGTeamSkillInfo's copy constructor uses them to make a deep
 * copy, so a caller can change a copy without touching the map's entries.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class TGTeamSkillMap : LocalDataMapBase
{
    /// <summary>
    /// Keyed by the row's first column; SetMapCsv clears it before refilling.
    /// </summary>
    public Dictionary<string, TGTeamSkillInfo> m_teamSkills;
    public TGTeamSkillMap()
    {
        m_teamSkills = new Dictionary<string, TGTeamSkillInfo>();
    }

    /// <summary>
    /// Row 0 is skipped as a header. A row with a key and a valid time needs at least 16
    /// comma-separated columns: key, time length, camera "fov|flag", scene "animation|startTime",
    /// then 12 character slots. A shorter row throws IndexOutOfRangeException.
    /// </summary>
    public void SetMapCsv(string[] rows)
    {
        const char csvSplit = ',';
        const char charSplit = '|';
        string key = string.Empty;
        m_teamSkills.Clear();
        int sKillItemNum = 12;
        for (int i = 1; i < rows.Length; i++)
        {
            string[] st = rows[i].Split(csvSplit);
            //解析key;
            if (!string.IsNullOrEmpty(st[0]))
            {
                key = st[0];
                //解析value(TGTeamSkillInfo)
                TGTeamSkillInfo info = new TGTeamSkillInfo();
                float time = 0f;
                // A row whose second column is not a float is logged and left out of the map.
                if (float.TryParse(st[1], NumberStyles.Float, CultureInfo.InvariantCulture, out time))
                {
                    //解析TGTeamSkillCharInfo
                    float x = 0f;
                    float y = 0f;
                    float rot = 0f;
                    float stTime = 0f;//starttime
                    int animName = 0;
                    //解析TGTeamCameraInfo
                    string[] cmrInfo = st[2].Split(charSplit);
                    // float.Parse throws on a malformed fov or scene start time, which aborts the
                    // rest of the load. A flag of "1" makes positiveHero true; any other value
                    // makes it false.
                    float fov = float.Parse(cmrInfo[0], CultureInfo.InvariantCulture);
                    var positiveHero = cmrInfo[1] == "1";
                    TGTeamCameraInfo teamCamera = new TGTeamCameraInfo(fov, positiveHero);
                    //解析TGTeamSceneInfo
                    string[] scnInfo = st[3].Split(charSplit);
                    TGTeamSceneInfo sceneInfo = new TGTeamSceneInfo(scnInfo[0], float.Parse(scnInfo[1], CultureInfo.InvariantCulture));
                    List<TGTeamSkillCharInfo> charInfo = new List<TGTeamSkillCharInfo>();
                    // Columns 4 to 15 are the twelve slots. Empty slots are skipped, so charInfo
                    // holds only the filled ones, in column order. Example: slot "1.5|-2|90|3|0.4"
                    // gives x 1.5, z -2, rotation 90, animation 3 and start 0.4.
                    for (int j = 4; j < (sKillItemNum + 4); j++)
                    {
                        if (st[j] != string.Empty)
                        {
                            string[] tmp = st[j].Split(charSplit);
                            //解析TGTeamSkillCharInfo
                            if (!float.TryParse(tmp[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x))
                            {
                                EldaRaCore.LogError("Debug  :skillInfos[0] :" + tmp[0]);
                            }
                            if (!float.TryParse(tmp[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                            {
                                EldaRaCore.LogError("Debug  :skillInfos[1] :" + tmp[1]);
                            }
                            if (!float.TryParse(tmp[2], NumberStyles.Float, CultureInfo.InvariantCulture, out rot))
                            {
                                EldaRaCore.LogError("Debug  :skillInfos[2] :" + tmp[2]);
                            }
                            // An empty fourth field skips the parse, so animName keeps whatever
                            // value it last had in this row, or 0 for the first slot.
                            if (!string.IsNullOrEmpty(tmp[3]))
                            {
                                bool t=int.TryParse(tmp[3], out animName);
                                if (!t)
                                {
                                    EldaRaCore.LogError("Debug  :skillInfos[3] :" + tmp[3]);
                                }
                            }
                            if (!float.TryParse(tmp[4], NumberStyles.Float, CultureInfo.InvariantCulture, out stTime))
                            {
                                EldaRaCore.LogError("Debug  :skillInfos[4] :" + tmp[4]);
                            }
                            // y is passed as the second argument and is therefore stored in
                            // m_posZ.
                            TGTeamSkillCharInfo tmpInfo = new TGTeamSkillCharInfo(x, y, rot, animName, stTime);
                            charInfo.Add(tmpInfo);
                        }
                        
                    }
                    info.m_timeLength = time;
                    info.m_teamSkills = charInfo;
                    info.m_cameraInfo = new TGTeamCameraInfo(teamCamera);
                    info.m_scene = new TGTeamSceneInfo(sceneInfo);
                    // Dictionary.Add throws ArgumentException on a repeated key, which stops the
                    // load with the earlier rows already added.
                    m_teamSkills.Add(key, info);
                }
                else 
                {
                    EldaRaCore.LogError("Debug  :str[1] :" + st[1]);
                }
            }
            else
            {
                // Rows with an empty first column, including blank lines, are logged and skipped.
                EldaRaCore.LogError("Debug  :str[0] :" + st[0]);
            }
        }
    }
}

public class TGTeamSceneInfo
{
    public string m_animationName;
    public float m_startTime;
    public TGTeamSceneInfo(string animation,float startTime)
    {
        m_animationName = animation;
        m_startTime = startTime;
    }

    public TGTeamSceneInfo(TGTeamSceneInfo other)
    {
        m_animationName = other.m_animationName;
        m_startTime = other.m_startTime;
    }
}

public class TGTeamSkillCharInfo
{
    public float m_posX;
    public float m_posZ;
    public float m_rotY;
    public int m_animationName;
    public float m_startTime;

    public TGTeamSkillCharInfo(float posX, float posZ, float rotY, int animName,float startTime)
    {
        m_posX = posX;
        m_posZ = posZ;
        m_rotY = rotY;
        m_animationName = animName;
        m_startTime = startTime;
    }

    public TGTeamSkillCharInfo(TGTeamSkillCharInfo other)
    {
        m_posZ = other.m_posZ;
        m_posX = other.m_posX;
        m_rotY = other.m_rotY;
        m_animationName = other.m_animationName;
        m_startTime = other.m_startTime;
    }
   
}
public class TGTeamSkillInfo
{
    public List<TGTeamSkillCharInfo> m_teamSkills;
    public TGTeamCameraInfo m_cameraInfo;
    public TGTeamSceneInfo m_scene;
    public float m_timeLength;
    public TGTeamSkillInfo()
    {
        m_timeLength = 0;
        m_teamSkills = new List<TGTeamSkillCharInfo>();
    }
    /// <summary>
    /// Makes a deep copy: each character entry, the camera and the scene are copied. other must
    /// have a non-null camera and scene, which the parameterless constructor leaves null.
    /// </summary>
    public TGTeamSkillInfo(TGTeamSkillInfo other)
    {
        m_teamSkills = new List<TGTeamSkillCharInfo>();
        foreach (TGTeamSkillCharInfo c in other.m_teamSkills)
        {
            m_teamSkills.Add(new TGTeamSkillCharInfo(c));
        }
        m_cameraInfo = new TGTeamCameraInfo(other.m_cameraInfo);
        m_scene = new TGTeamSceneInfo(other.m_scene);
        m_timeLength = other.m_timeLength;
    }

}
public class TGTeamCameraInfo
{
    public float m_fov;
    public bool m_positiveHero;

    public TGTeamCameraInfo(float fov, bool positiveHero)
    {
        m_fov = fov;
        m_positiveHero = positiveHero;
    }

    public TGTeamCameraInfo(TGTeamCameraInfo other)
    {
        m_fov = other.m_fov;
        m_positiveHero = other.m_positiveHero;
    }
}
