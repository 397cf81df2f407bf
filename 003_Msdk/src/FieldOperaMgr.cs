/*
 * Loads an opera prefab asynchronously, shows it at the origin and swaps the audio while it is up.
 * The load callback mutes the current music and starts every sound listed in the info. Destroy
 * reverses this by restarting the info's music and stopping the same sounds. Destroy also sets a
 * flag that the callback checks, so a load that finishes after Destroy creates nothing.
 */
using System;
using UnityEngine;

public class FieldOperaMgr 
{
    public FieldOperaMgr(string normalPath, string prefabNamePath, TGPrefabOperaInfo operaInfo)
    {
        m_resourcesMgr = EldaRaCore.GetIntance().GetResourceMgr();

        EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(normalPath, AssetType.AT_Opera, (UnityEngine.Object _asset, object[] _params) =>
            {
                // A null asset or an earlier Destroy call ends the callback here, leaving m_go
                // null and GetActive false.
                if (_asset == null || m_destroyed)
                {
                    return;
                }


                m_go = UnityEngine.Object.Instantiate(_asset, Vector3.zero, Quaternion.identity) as GameObject;
                m_active = true;
                m_operaInfo = operaInfo;
                //暂停当前背景音乐
                AudioType cuAuiod = EldaRaCore.GetIntance().GetAudioMgr().CurMusic;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOffEvent(cuAuiod));

                //接下来播放剧情动画相关的音乐

                string[] soundAry = m_operaInfo.m_sound.Split('|');
                // m_sound is split on '|' and empty pieces are skipped, so "a||b" starts two
                // sounds; Destroy stops the same list.
                for (int i = 0; i < soundAry.Length; ++i)
                {
                    if (!string.IsNullOrEmpty(soundAry[i]))
                        EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnByPathEvent(soundAry[i]));

                }

            });
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destroy()
    {
        if (m_go != null)
        {
            UnityEngine.Object.Destroy(m_go);
            // The music restarted is the one named by m_music, not the track that was muted when
            // the opera appeared.
            AudioType audio = AudioTypeConvert.GetAudioTyepByEnumName(m_operaInfo.m_music);
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnEvent(audio));


            string[] soundAry = m_operaInfo.m_sound.Split('|');
            for (int i = 0; i < soundAry.Length; ++i)
			{
                if (!string.IsNullOrEmpty(soundAry[i]))
                    EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOffByPathEvent(soundAry[i]));
			}
        }
        m_go = null;
        m_active = false;
        m_destroyed = true;
    }
    public bool GetActive()
    {
        return m_active;
    }

    public void ReleaseResources()
    {
    }


    private GameObject m_prefab;
    private GameObject m_go;
    private GameResourceMgr m_resourcesMgr;
    private bool m_active;
    private bool m_destroyed;

    private TGPrefabOperaInfo m_operaInfo;
    
}
