/*
 * Plays a sound for the character creation effect timeline. StartEffect asks the core audio
 * manager to play the named clip at the configured volume and keeps no handle to it.
 */
using UnityEngine;

public class CreateAduioEffect : CreateRoleEffectBase
{
    public GameObject m_audioResourceGo;	//音频资源
    public AudioSource m_audioSource;	//音频播放器
    public GameObject m_hero;                  // 角色
    public CreateAduioEffectInfo m_effectInfo;

    public CreateAduioEffect(GameObject avatar, CreateRoleEffectInfoBase effectInfo)
        : base(CreateRoleEffectMgr.CreateRoleEffectType.BoneCamera)
    {
        m_hero = avatar;
        m_effectInfo = new CreateAduioEffectInfo(effectInfo as CreateAduioEffectInfo);
        m_audioSource = null;
        // Offsets the copied times by Time.time, so 0.5 to 2.0 created at time 10 becomes 10.5 to
        // 12.0.
        m_effectInfo.m_startTime += Time.time;
        m_effectInfo.m_endTime += Time.time;
    }

    public override void StartEffect(double time)
    {
        EldaRaCore.GetIntance().GetAudioMgr().PlaySound(m_effectInfo.m_audioName, m_effectInfo.m_volume);
    }

    public override void UpdateEffect(double time)
    {

    }

    public override void EndEffect()
    {
        if (m_audioSource != null && m_audioResourceGo != null)
        {
            m_audioSource.Stop();
            GameObject.Destroy(m_audioResourceGo);
        }
    }

    public override CreateRoleEffectInfoBase GetEffectInfo()
    {
        return m_effectInfo;
    }

};
