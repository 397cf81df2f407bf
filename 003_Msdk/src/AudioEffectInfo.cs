/*
 * Holds an audio effect for a timed skill effect: the name of the clip to play and its volume. It
 * can be built from values, from a "name|volume" string, or by copying another instance.
 */
using UnityEngine;
using System.Globalization;

[System.Serializable]
public class AudioEffectInfo : EffectInfoBase 
{
    /// <summary>
    /// 音源名称
    /// </summary>
    public string m_audioSourceName;
    /// <summary>
    /// 音量
    /// </summary>
    public float m_volume;

    public AudioEffectInfo(double startTime, double endTime, string audioSourceName, float volume)
        : base(TGSkillEffectType.Audio, startTime, endTime)
    {
        m_audioSourceName = audioSourceName;
        // Volume is kept in 0..1; for example, 1.5 becomes 1 and -0.2 becomes 0.
        m_volume = Mathf.Clamp(volume, 0f, 1f);
    }

    public AudioEffectInfo(double startTime, double endTime, string para)
        : base(TGSkillEffectType.Audio, startTime, endTime)
    {
        char[] type = { '|' };
        // The string needs at least two '|' fields, because strs[1] is read without a length
        // check.
        string[] strs = para.Split(type);

        if (!string.IsNullOrEmpty(strs[0]))
        {
            m_audioSourceName = strs[0];
        }
        // An empty volume field leaves m_volume at 0, and a failed parse sets it to 0 and logs the
        // text. A parsed value is stored without clamping.
        if (!string.IsNullOrEmpty(strs[1]) && !float.TryParse(strs[1], NumberStyles.Float, CultureInfo.InvariantCulture, out m_volume))
        {
            EldaRaCore.LogError("Debug  :strs[1]    " + strs[1]);
        }
    }

    public AudioEffectInfo(AudioEffectInfo other)
        : base(other)
    {
        m_audioSourceName = other.m_audioSourceName;
        // Copying clamps the volume into 0..1 again.
        m_volume = Mathf.Clamp(other.m_volume, 0f, 1f);
    }

}
