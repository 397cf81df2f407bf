/*
 * Plays one sound for a skill. The constructor moves the info's start and end times onto the
 * skill's timeline. StartEffect asks the audio factory to play the named clip at the configured
 * volume and keeps the object it returns. EndEffect hands that object back to the factory to stop
 * it.
 */
using UnityEngine;

public class AudioEffect : EffectBase
{
    private AudioEffectInfo m_info;
    private GameObject m_audioResourceGO;
    private AudioSource m_audioResource;

    private AudioEffectFactory m_factory;

    public AudioEffect(EffectInfoBase info , double skillStartTime, AudioEffectFactory factory)
        : base(TGSkillEffectType.Audio)
    {
        AudioEffectInfo audioEffectInfo = (AudioEffectInfo)info;
        m_info = new AudioEffectInfo(audioEffectInfo);

        m_info.m_startTime += skillStartTime;
        m_info.m_endTime += skillStartTime;

        m_factory = factory;
    }

    public override EffectInfoBase GetEffectInfo()
    {
        return m_info;
    }

    public override void StartEffect(double time)
    {
        // A source name of "0" means no sound. m_audioResourceGO then stays null, and EndEffect
        // passes that null to StopAudio.
        if (m_info != null && m_info.m_audioSourceName != "0")
        {
            m_audioResourceGO = m_factory.PlayAudio(m_info.m_audioSourceName,m_info.m_volume);
        }
    }

    public override void UpdateEffect(double time)
    {

    }

    public override void EndEffect()
    {
        if (m_info != null)
        {
            m_factory.StopAudio(m_audioResourceGO);
        }
    }
}
