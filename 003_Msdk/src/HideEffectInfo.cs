using UnityEngine;

/// <summary>
/// 隐藏
/// </summary>
[System.Serializable]
public class HideEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 隐藏的类型
    /// </summary>
    public enum HIDE_TYPE
    {
        /// <summary>
        /// 场景
        /// </summary>
        FIELD,

        /// <summary>
        /// 己方队员
        /// </summary>
        TEAMMATES_EXCEPT_ATTACKER,

        /// <summary>
        /// 敌方玩家
        /// </summary>
        ENEMY_EXCEPT_TARGET,

        /// <summary>
        /// UI
        /// </summary>
        UI,
    }

    public HIDE_TYPE m_hideType;

    /// <summary>
    /// paraString  解析  to HIDE_TYPE
    /// </summary>
    /// <param name="startTime"></param>
    /// <param name="endTime"></param>
    /// <param name="paraString"></param>
    public HideEffectInfo(double startTime, double endTime, string paraString)
        : base(TGSkillEffectType.Hide, startTime, endTime)
    {

        // Quote marks are removed first, so a value given as "\"2\"" still parses as 2.
        paraString = paraString.Replace("\"", string.Empty);
        int index = 0;
        if (!string.IsNullOrEmpty(paraString) && int.TryParse(paraString, out index))
        {
            // The cast does not check the range; for example 7 is stored as an undefined HIDE_TYPE
            // value.
            m_hideType = (HIDE_TYPE)index;
        }
        else
        {
            // On an empty or non-numeric value m_hideType stays at its default, FIELD.
            EldaRaCore.LogError("Debug  :paraString:  " + paraString);
        }
    }

    public HideEffectInfo(double startTime, double endTime, HIDE_TYPE hideType)
        : base(TGSkillEffectType.Hide, startTime, endTime)
    {
        m_hideType = hideType;
    }

    public HideEffectInfo(HideEffectInfo other)
        : base(other)
    {
        m_hideType = other.m_hideType;
    }
}
