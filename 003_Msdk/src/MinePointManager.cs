/*
 * Indexes the mining points in the current scene by mineral type. ResetPointDic reads a named
 * scene object and pairs, by child position, each particle object with a collider and a stand
 * position, then stores the pairs per type. The lookup methods search these lists by collider
 * name, by parsed index, or for the first point not marked m_isEnough. ResetPointDic must run
 * before any other method, because the dictionary is created there. A single instance is kept
 * through getInstance.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MinePointManager {

    const string m_mineSysPointInfoStr = "MineSysPointInfo";
    const string m_particlePositionsStr = "ParticlePositions";
    const string m_collidersStr = "Colliders";
    const string m_standPositionsStr = "StandPositions";

    /// <summary>
    /// The keys serve both as child object names under each group and as prefixes of collider
    /// names. No key contains another, so the Contains search in GetMinePointInfo(string) matches
    /// at most one type.
    /// </summary>
    private static readonly Dictionary<string, EMineralType> m_mineralTypeDic = new Dictionary<string, EMineralType>()
    {
        {"EMineralType_Mushroom",EMineralType.EMineralType_Mushroom},
        {"EMineralType_Crystal",EMineralType.EMineralType_Crystal},
        {"EMineralType_SkillStone",EMineralType.EMineralType_SkillStone},
        {"EMineralType_RuneStone",EMineralType.EMineralType_RuneStone}
    };

    private static MinePointManager instance;

    private Dictionary<int, List<MinePointInfo>> m_minePointInfoDic;

    /// <summary>
    /// The constructor throws once an instance exists, so after the first one getInstance is the
    /// only way to get it.
    /// </summary>
    public MinePointManager(){
        if (instance != null)
        {
            throw new Exception();
        }
    }


    public static MinePointManager getInstance()
    {
        if (instance == null)
        {
            instance = new MinePointManager();
        }
        return instance;
    }

    public void ResetPointDic()
    {
        if (m_minePointInfoDic == null)
        {
            m_minePointInfoDic = new Dictionary<int, List<MinePointInfo>>();
        }
        // The lists are cleared on each call, so calling it again rebuilds them. If the scene
        // object is missing, the dictionary stays empty and lookups return null or 0.
        m_minePointInfoDic.Clear();

        GameObject pointInfoGo = GameObject.Find(m_mineSysPointInfoStr);
        if (pointInfoGo != null)
        {

            GameObject partPosParent = TGCommonFunc.GetGameObjectByName(pointInfoGo, m_particlePositionsStr);
            GameObject colliderParent = TGCommonFunc.GetGameObjectByName(pointInfoGo, m_collidersStr);
            GameObject playMinePos = TGCommonFunc.GetGameObjectByName(pointInfoGo, m_standPositionsStr);


            foreach (var key in m_mineralTypeDic.Keys)
            {
                List<MinePointInfo> infoGolist = new List<MinePointInfo>();
                GameObject pointsGo = TGCommonFunc.GetGameObjectByName(partPosParent, key);
                GameObject colliderGo = TGCommonFunc.GetGameObjectByName(colliderParent, key);
                GameObject playPointParent = TGCommonFunc.GetGameObjectByName(playMinePos, key);
                // The particle group's child count drives the loop, so the collider and stand
                // groups need at least as many children, in the same order.
                int count = pointsGo.transform.childCount;
                for (int i = 0; i < count; i++)
                {
                    MinePointInfo info = new MinePointInfo();
                    info.m_particleGo = pointsGo.transform.GetChild(i).gameObject;
                    info.m_boxCollider = colliderGo.transform.GetChild(i).gameObject;
                    TGCommonFunc.AddSingleComponent<LobbyPawn>(info.m_boxCollider);
                    info.m_playMinePos = playPointParent.transform.GetChild(i);
                    info.m_mineraType = m_mineralTypeDic[key];

                    string playMineIndex = colliderGo.transform.GetChild(i).gameObject.name;
                    // For example, collider EMineralType_Crystal3 gives m_index 3; int.Parse
                    // throws if what remains is not a number.
                    info.m_index = int.Parse(playMineIndex.Replace(key, string.Empty));
                    info.m_isEnough = false;
                    infoGolist.Add(info);
                }

                m_minePointInfoDic.Add((int)m_mineralTypeDic[key], infoGolist);
            }


        }

    }

    public void SetAllParticleActive(bool active)
    {
        foreach (var item in m_minePointInfoDic.Keys)
        {
            for (int i = 0; i < m_minePointInfoDic[(int)item].Count; i++)
            {
                m_minePointInfoDic[(int)item][i].m_particleGo.SetActive(active);
            }
        }
    }

    /// <summary>
    /// The type comes from the first key contained in goName. A name matching no key gives
    /// EMineralType_Null, which has no list, so the result is null.
    /// </summary>
    public MinePointInfo GetMinePointInfo(string goName)
    {
        EMineralType type = EMineralType.EMineralType_Null;
        foreach (var item in m_mineralTypeDic.Keys)
        {
            if (goName.Contains(item))
            {
                type = m_mineralTypeDic[item];
                break;
            }
        }

        if (m_minePointInfoDic.ContainsKey((int)type))
        {
            for (int i = 0; i < m_minePointInfoDic[(int)type].Count; i++)
            {
                if (m_minePointInfoDic[(int)type][i].m_boxCollider.name == goName)
                {
                    return m_minePointInfoDic[(int)type][i];
                }

            }
        }

        return null;
    }

    /// <summary>
    /// Counts points whose m_isEnough is false, and returns 0 for a type with no list.
    /// </summary>
    public int getMineLeftCountByType(EMineralType type)
    {
        int pointCount = 0;
        if (m_minePointInfoDic.ContainsKey((int)type))
        {
            for (int i = 0; i < m_minePointInfoDic[(int)type].Count; i++)
            {
                if (!m_minePointInfoDic[(int)type][i].m_isEnough)
                {
                    pointCount += 1;
                }
            }
        }
        return pointCount;
    }

    public MinePointInfo GetMinePointInfo(EMineralType type, int index = -1)
    {
        if (m_minePointInfoDic.ContainsKey((int)type))
        {
            // With an index, the list count is compared with index, but the point is then found by
            // its parsed m_index. If that point is missing or already enough, the search falls
            // back to the first free point. An index not below the count returns null; for
            // example, with 5 points, index 7 returns null.
            if (index != -1)
            {
                if (m_minePointInfoDic[(int)type].Count > index)
                {
                    MinePointInfo info = GetMinePointByInfo(type, index);
                    if (info != null && !info.m_isEnough)
                    {
                        return info;
                    }
                    else
                    {
                        return GetMinePointInfo(type, -1);
                    }
                }
            }
            else
            {
                // The default search skips the stand positions named EMineralType_Mushroom6 and
                // EMineralType_Crystal10.
                for (int i = 0; i < m_minePointInfoDic[(int)type].Count; i++)
                {
                    if (!m_minePointInfoDic[(int)type][i].m_isEnough 
                        && m_minePointInfoDic[(int)type][i].m_playMinePos.name != "EMineralType_Mushroom6"
                        && m_minePointInfoDic[(int)type][i].m_playMinePos.name != "EMineralType_Crystal10"
                        )
                    {
                        return m_minePointInfoDic[(int)type][i];
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Searches linearly by parsed m_index, not by list position, and returns null when nothing
    /// matches.
    /// </summary>
    public MinePointInfo GetMinePointByInfo(EMineralType type, int index)
    {
        if (m_minePointInfoDic.ContainsKey((int)type))
        {
            for (int i = 0; i < m_minePointInfoDic[(int)type].Count; i++)
            {
                if (m_minePointInfoDic[(int)type][i].m_index == index)
                {
                    return m_minePointInfoDic[(int)type][i];
                }

            }
        }

        return null;
    }

}
