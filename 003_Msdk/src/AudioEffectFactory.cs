/*
 * Plays named sound clips on a fixed set of 20 AudioSource objects kept under one parent, reusing
 * the oldest playing source when none is free. Clips come from the resource manager and are cached
 * by name, either up front in the constructor or the first time PlayAudio meets a name. Each
 * source sits in one of two lists: PlayAudio takes the first free source and appends it to the
 * playing list, and StopAudio moves it back to the free list. Uninitiate destroys the sources and
 * the parent, unloads the cached clips and empties every collection, so the factory cannot play
 * anything afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioEffectFactory 
{
    /// <summary>
    /// 激活的池
    /// </summary>
    private List<GameObject> m_inplayingAudios;

    /// <summary>
    /// 已经播放的池
    /// </summary>
    private List<GameObject> m_playingAudios;

    /// <summary>
    /// 缓存的声音
    /// </summary>
    private Dictionary<string, AudioClip> m_audioClips;

    /// <summary>
    /// Parent object for all pooled sources, created first in the constructor and destroyed last in
    /// Uninitiate.
    /// </summary>
    private GameObject m_audioFactory;

    public AudioEffectFactory(List<string> audioList) 
    {
        m_audioFactory = new GameObject();
        m_audioFactory.name = "AudioFactory";

        m_inplayingAudios = new List<GameObject>();
        m_playingAudios = new List<GameObject>();

        m_audioClips = new Dictionary<string, AudioClip>();
        // Twenty sources are built here; apart from Uninitiate, later calls never create or
        // destroy sources and only move them between the two lists.
        for (int i = 0; i < 20; i++)
        {
            GameObject go = new GameObject();
            go.name = "AudioSource";
            AudioSource audioSource = go.AddComponent<AudioSource>();
            // With playOnAwake off and no clip, a source stays silent until PlayAudio gives it a
            // clip.
            audioSource.playOnAwake = false;
            audioSource.clip = null;

            m_inplayingAudios.Add(go);
            go.transform.parent = m_audioFactory.transform;
        }

        if (audioList != null && audioList.Count > 0)
        {
            for (int i = 0; i < audioList.Count; i++)
            {
                // Names the resource manager cannot find are skipped, and a name listed twice
                // makes Dictionary.Add throw.
                AudioClip clip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<AudioClip>(audioList[i]);
                if (clip != null)
                {
                    m_audioClips.Add(audioList[i], clip);
                }
            }
        }
    }
    
    /// <summary>
    /// 销毁
    /// </summary>
    public void Uninitiate()
    {
        for (int i = 0; i < m_playingAudios.Count;i++)
        {
            GameObject.Destroy(m_playingAudios[i]) ;
        }

        for (int i = 0; i < m_inplayingAudios.Count; i++)
        {
            GameObject.Destroy(m_inplayingAudios[i]);
        }

        foreach (KeyValuePair<string, AudioClip> kvResourceMap in m_audioClips)
        {
            // Cached clips are released with Resources.UnloadAsset before the dictionary is
            // cleared.
            Resources.UnloadAsset(kvResourceMap.Value) ;
        }

        m_playingAudios.Clear() ;
        m_inplayingAudios.Clear() ;
        m_audioClips.Clear() ;

        GameObject.Destroy(m_audioFactory);
    }

    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="audioName"></param>
    /// <param name="volume"></param>
    /// <returns>播放声音的GameObject 主要用于 停止声音使用</returns>
    public GameObject PlayAudio(string audioName, float volume)
    {
        GameObject playAudio = null;

        if (m_audioClips.ContainsKey(audioName))
        {
            // When all 20 sources are busy, the head of the playing list is stopped and moved back
            // to the free list so it can be reused at once. This is the source that started
            // earliest among those still listed.
            if (m_inplayingAudios.Count == 0)
            {
                GameObject backAudio = m_playingAudios[0];
                AudioSource backSource = backAudio.GetComponent<AudioSource>();
                backSource.Stop();
                m_playingAudios.RemoveAt(0);
                m_inplayingAudios.Add(backAudio);
            }

            // The first free source gets the clip and the volume, then goes to the end of the
            // playing list, which keeps that list in order of start time.
            playAudio = m_inplayingAudios[0];
            AudioSource audioSource = playAudio.GetComponent<AudioSource>();
            audioSource.clip = m_audioClips[audioName];
            audioSource.volume = volume;
            audioSource.Play();

            m_playingAudios.Add(playAudio);
            m_inplayingAudios.RemoveAt(0);
        }
        else 
        {
            // An unknown name is loaded on demand and cached, so later calls take the first
            // branch. If the manager returns null, nothing plays and null is returned.
            AudioClip clip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<AudioClip>(audioName);
            if (clip != null)
            {
                 m_audioClips.Add(audioName, clip);

                 if (m_inplayingAudios.Count == 0)
                 {
                     GameObject backAudio = m_playingAudios[0];
                     AudioSource backSource = backAudio.GetComponent<AudioSource>();
                     backSource.Stop();
                     m_playingAudios.RemoveAt(0);
                     m_inplayingAudios.Add(backAudio);
                 }

                 playAudio = m_inplayingAudios[0];
                 AudioSource audioSource = playAudio.GetComponent<AudioSource>();
                 audioSource.clip = m_audioClips[audioName];
                 audioSource.volume = volume;
                 audioSource.Play();

                 m_playingAudios.Add(playAudio);
                 m_inplayingAudios.RemoveAt(0);
            }
        }

        // Null means no clip could be found for the name; otherwise this is the object to hand to
        // StopAudio.
        return playAudio;
    }

    /// <summary>
    /// 停止声音
    /// </summary>
    /// <param name="go"></param>
    public void StopAudio(GameObject go)
    {
        // Objects not in the playing list are ignored, so stopping the same object twice has no
        // further effect.
        if (m_playingAudios.Contains(go))
        {
            if (go != null)
            {
                AudioSource audioSource = go.GetComponent<AudioSource>();
                audioSource.Stop();
            }

            // Returned sources go to the end of the free list while PlayAudio takes from the
            // front, so the source that has been free longest is reused first.
            m_playingAudios.Remove(go);
            m_inplayingAudios.Add(go);
        }
    }
}
