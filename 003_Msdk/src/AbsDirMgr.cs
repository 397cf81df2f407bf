/*
 * Converts eight-way button directions into absolute direction values and unit vectors on the XZ
 * plane. The static constructor builds three lookup tables before any member is used: an ordered
 * list of the eight AbsDir values, a map from AbsDir to a normalized Vector3, and a map from
 * BtnDir to AbsDir. GetVec3ByBtn chains the last two maps. Any lookup that misses returns
 * Vector3.zero or AbsDir.MAX instead of throwing.
 */
using UnityEngine;
using System.Collections.Generic;

public static class AbsDirMgr {
    static List<AbsDir> m_directionList8;
    /// <summary>
    /// Keys are AbsDir values cast to int. Every value is a length-1 vector with y = 0.
    /// </summary>
    static Dictionary<int, Vector3> m_directionStateMap8;
    /// <summary>
    /// Keys are BtnDir values cast to int. ALL_UP is included and maps to AbsDir.MAX.
    /// </summary>
    static Dictionary<int, AbsDir> m_btnToDirDic;
    
    /// <summary>
    /// A static constructor runs once, before the first call into the class. The fields are still
    /// null at that point, so every block below runs exactly once.
    /// </summary>
    static AbsDirMgr() {
        //绝对方向8向
        if (m_directionList8 == null) {
            m_directionList8 = new List<AbsDir>();
            m_directionList8.Add(AbsDir.PLUS_Z);
            m_directionList8.Add(AbsDir.PLUS_Z_NEGATIVE_X);
            m_directionList8.Add(AbsDir.NEGATIVE_X);
            m_directionList8.Add(AbsDir.NEGATIVE_X_NEGATIVE_Z);
            m_directionList8.Add(AbsDir.NEGATIVE_Z);
            m_directionList8.Add(AbsDir.NEGATIVE_Z_PLUS_X);
            m_directionList8.Add(AbsDir.PLUS_X);
            m_directionList8.Add(AbsDir.PLUS_X_PLUS_Z);
        }
        if (m_directionStateMap8 == null) {
            m_directionStateMap8 = new Dictionary<int, Vector3>();
            //上
            Vector3 v3 = new Vector3(0, 0, 1);
            // Each key is paired with the vector exactly as written here. NEGATIVE_Z gets +Z,
            // (0,0,1), and PLUS_Z further down gets (0,0,-1). The direction words in the comments
            // above each vector describe the vector, not the key name.
            m_directionStateMap8.Add((int)AbsDir.NEGATIVE_Z, v3.normalized);
            //上右
            v3 = new Vector3(1, 0, 1);
            m_directionStateMap8.Add((int)AbsDir.NEGATIVE_Z_PLUS_X, v3.normalized);
            //右
            v3 = new Vector3(1, 0, 0);
            m_directionStateMap8.Add((int)AbsDir.PLUS_X, v3.normalized);
            //右下
            v3 = new Vector3(1, 0, -1);
            m_directionStateMap8.Add((int)AbsDir.PLUS_X_PLUS_Z, v3.normalized);
            //下
            v3 = new Vector3(0, 0, -1);
            m_directionStateMap8.Add((int)AbsDir.PLUS_Z, v3.normalized);
            //下左
            v3 = new Vector3(-1, 0, -1);
            m_directionStateMap8.Add((int)AbsDir.PLUS_Z_NEGATIVE_X, v3.normalized);
            //左
            v3 = new Vector3(-1, 0, 0);
            m_directionStateMap8.Add((int)AbsDir.NEGATIVE_X, v3.normalized);
            //左上
            v3 = new Vector3(-1, 0, 1);
            m_directionStateMap8.Add((int)AbsDir.NEGATIVE_X_NEGATIVE_Z, v3.normalized);
        }
        /****************按钮转向量*********************************/
        if (m_btnToDirDic == null) {
            m_btnToDirDic = new Dictionary<int, AbsDir>();
            // Worked trace through GetVec3ByBtn: BtnDir.UP maps to AbsDir.PLUS_Z, and PLUS_Z maps
            // to (0,0,-1).
            m_btnToDirDic.Add((int)BtnDir.UP, AbsDir.PLUS_Z);
            m_btnToDirDic.Add((int)BtnDir.UP_RIGHT, AbsDir.PLUS_Z_NEGATIVE_X);
            m_btnToDirDic.Add((int)BtnDir.RIGHT, AbsDir.NEGATIVE_X);
            m_btnToDirDic.Add((int)BtnDir.RIGHT_DOWN, AbsDir.NEGATIVE_X_NEGATIVE_Z);
            m_btnToDirDic.Add((int)BtnDir.DOWN, AbsDir.NEGATIVE_Z);
            m_btnToDirDic.Add((int)BtnDir.DOWN_LEFT, AbsDir.NEGATIVE_Z_PLUS_X);
            m_btnToDirDic.Add((int)BtnDir.LEFT, AbsDir.PLUS_X);
            m_btnToDirDic.Add((int)BtnDir.LEFT_UP, AbsDir.PLUS_X_PLUS_Z);
            // AbsDir.MAX has no entry in the vector map, so releasing every button yields
            // Vector3.zero from GetVec3ByBtn.
            m_btnToDirDic.Add((int)BtnDir.ALL_UP, AbsDir.MAX);
        }
    }

    /// <summary>
    /// 获取对应的绝对方向向量
    /// </summary>
    /// <param name="dir"></param>
    /// <returns></returns>
    public static Vector3 GetVec3ByAbsDir(AbsDir dir) {
        // This default is returned for any AbsDir without a vector entry, such as MAX.
        Vector3 curValue = Vector3.zero;
        if (m_directionStateMap8.ContainsKey((int)dir)) {
            curValue = m_directionStateMap8[(int)dir];
        }
        return curValue;
    }

    public static AbsDir GetAbsDirByBtn(BtnDir btnDir) {
        // AbsDir.MAX is returned for any button value missing from the table.
        AbsDir dir = AbsDir.MAX;
        if (m_btnToDirDic.ContainsKey((int)btnDir)) {
            dir = m_btnToDirDic[(int)btnDir];
        }
        return dir;
    }

    /// <summary>
    /// 根据按钮方向转换成绝对方向的向量
    /// </summary>
    /// <param name="btnDir"></param>
    /// <returns></returns>
    public static Vector3 GetVec3ByBtn(BtnDir btnDir) {
        Vector3 curValue = Vector3.zero;
        // This is a two-step lookup. A miss at either step leaves the result at Vector3.zero.
        if (m_btnToDirDic.ContainsKey((int)btnDir)) {
            AbsDir dir = m_btnToDirDic[(int)btnDir];
            if (m_directionStateMap8.ContainsKey((int)dir)) {
                curValue = m_directionStateMap8[(int)dir];
            }
        }
        return curValue;
    }
}
