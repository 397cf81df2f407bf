/*
 * Sound events reach HandleMessage through the event manager, and the constructor registers with
 * it, so EldaRaCore's instance and its event manager must exist before this class is built. Music
 * uses one looping source whose track is CurMusic, and EnableMusic uses the music switch and
 * CurMusic to decide whether it plays. Path sounds are cached by path in m_sounds, one source
 * each.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The audio manager that EldaRaCore.GetAudioMgr() returns. It plays what the Sound events
/// (AudioEventData) ask for: a type below the UI sounds (30) is background music, one at a time
/// (CurMusic, MaxCount when none); a sound by path is loaded and played on a source of its own.
/// The player's switches turn music and sounds off and on.
/// </summary>
public class GameAudioMgr : IEventHandler
{
    GameObject m_audioGo;
    AudioSource m_music;
    Dictionary<string, AudioSource> m_sounds = new Dictionary<string, AudioSource>();
    /// <summary>
    /// Both switches start on until EnableByPreserveSetting applies the player's saved choices.
    /// </summary>
    bool m_audioOn = true;
    bool m_musicOn = true;

    public AudioType CurMusic { get; private set; } = AudioType.MaxCount;

    public GameAudioMgr()
    {
        m_audioGo = new GameObject("GameAudio");
        GameObject.DontDestroyOnLoad(m_audioGo);
        m_music = m_audioGo.AddComponent<AudioSource>();
        m_music.loop = true;
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.Sound);
    }

    public void PlaySound(string path, float volume)
    {
        // With sounds off, the call neither creates a source nor plays; sounds already playing
        // were stopped when EnableAudio(false) turned them off.
        if (!m_audioOn)
        {
            return;
        }
        AudioSource source;
        // Each path gets one source, created and loaded only once; playing the same path again
        // restarts that source.
        if (!m_sounds.TryGetValue(path, out source))
        {
            m_sounds[path] = source = m_audioGo.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>(path);
        }
        // A negative volume means full volume: OnByPath passes -1, so it plays at 1.
        source.volume = volume < 0 ? 1f : volume;
        source.Play();
    }

    public void EnableAudio(bool on)
    {
        m_audioOn = on;
        if (!on)
        {
            ClearSound();
        }
    }

    public void EnableMusic(bool on)
    {
        m_musicOn = on;
        // Music plays only when the switch is on and a track is chosen; MaxCount means no track,
        // so it stops.
        if (on && CurMusic != AudioType.MaxCount)
        {
            m_music.Play();
        }
        else
        {
            m_music.Stop();
        }
    }

    public void EnableByPreserveSetting()
    {
        EnableAudio(PreserveSetting.GetInstance().GameAudioOpen);
        EnableMusic(PreserveSetting.GetInstance().GameMusicOpen);
    }

    void ClearSound()
    {
        foreach (AudioSource source in m_sounds.Values)
        {
            source.Stop();
        }
    }

    public bool HandleMessage(GameEvent evt)
    {
        AudioEventData data = evt.Para as AudioEventData;
        if (evt.EvtType != EventMainType.Sound || data == null)
        {
            return false;
        }
        switch (data.m_audioSwitch)
        {
            case AudioSwitch.On:
                // Types from BtnClick up are not music and are ignored here; EnableMusic then
                // plays or stays silent according to the music switch.
                if (data.m_audioType < AudioType.BtnClick)
                {
                    CurMusic = data.m_audioType;
                    EnableMusic(m_musicOn);
                }
                break;
            case AudioSwitch.Off:
                // Resetting CurMusic to MaxCount keeps a later EnableMusic(true) silent, unlike
                // Pause, which keeps CurMusic so the music can start again.
                if (data.m_closeAudoiList.Contains(CurMusic))
                {
                    CurMusic = AudioType.MaxCount;
                    m_music.Stop();
                }
                break;
            case AudioSwitch.Pause:
                if (data.m_audioType == CurMusic)
                {
                    m_music.Stop();
                }
                break;
            case AudioSwitch.SetVolume:
                if (data.m_audioType == CurMusic)
                {
                    m_music.volume = data.m_audioVolume;
                }
                break;
            case AudioSwitch.ClearSound:
                ClearSound();
                break;
            case AudioSwitch.OnByPath:
                PlaySound(data.m_audioPath, -1f);
                break;
            case AudioSwitch.OffByPath:
                if (m_sounds.ContainsKey(data.m_audioPath))
                {
                    m_sounds[data.m_audioPath].Stop();
                }
                break;
        }
        // Every Sound event carrying AudioEventData counts as handled, even when its case changed
        // nothing.
        return true;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        return evt.EvtType == EventMainType.Sound;
    }
}
