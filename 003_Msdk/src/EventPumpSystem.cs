/*
 * Builds sound GameEvents and maps game names to audio types. Each AudioEventData carries the
 * parameters of one sound request. Its static factories each return a GameEvent of type Sound
 * whose Para is a new AudioEventData with only the fields that request needs. AudioTypeConvert
 * turns subsystem, scene, cost and button names into AudioType values through a fixed table,
 * parses AudioType names directly, and reports whether a type is in the force-clear list. Lookups
 * that find nothing return AudioType.MaxCount.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class AudioEventData
{
    public AudioType m_audioType;
    public AudioSwitch m_audioSwitch;
    /// <summary>
    /// Only CreateAudioOffEvent fills this; the other factories leave it null.
    /// </summary>
    public List<AudioType> m_closeAudoiList = null;
    public float m_audioVolume;
    public string m_audioPath;


    #region 构造函数
    /// <summary>
    /// Sets only the audio type, so m_audioSwitch keeps its default enum value and volume and path
    /// stay unset.
    /// </summary>
    public static GameEvent CreateAudioOnEvent(AudioType audioType)
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.Sound;
        evt.Para = new AudioEventData()
        {
            m_audioType = audioType,
        };
        return evt;
    }

    /// <summary>
    /// A null or empty argument list gives an empty, non-null close list. The items are copied into
    /// a new list, so later changes to the array do not change the event.
    /// </summary>
    public static GameEvent CreateAudioOffEvent(params AudioType[] audioCloseList)
    {
        List<AudioType> audioCloseInList = new List<AudioType>();
        if (audioCloseList != null)
        {
            for (int i = 0; i < audioCloseList.Length; i++)
            {
                audioCloseInList.Add(audioCloseList[i]);
            }
        }

        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.Sound;
        evt.Para = new AudioEventData()
        {
            m_audioSwitch = AudioSwitch.Off,
            m_closeAudoiList = audioCloseInList
        };
        return evt;
    }

    public static GameEvent CreateAudioPauseEvent(AudioType audioType)
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.Sound;
        evt.Para = new AudioEventData()
        {
            m_audioSwitch = AudioSwitch.Pause,
            m_audioType = audioType
        };

        return evt;
    }

    /// <summary>
    /// 设置音量
    /// </summary>
    /// <param name="audioType"></param>
    /// <param name="volume"></param>
    /// <returns></returns>
    public static GameEvent CreateAudioSetVolumeEvent(AudioType audioType, float volume)
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.Sound;
        evt.Para = new AudioEventData()
        {
            m_audioSwitch = AudioSwitch.SetVolume,
            m_audioType = audioType,
            m_audioVolume = volume
        };
        return evt;
    }

    /// <summary>
    /// 清空所有音效
    /// </summary>
    /// <returns></returns>
    public static GameEvent CreateAudioClearSoundEvent()
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.Sound;
        evt.Para = new AudioEventData()
        {
            m_audioSwitch = AudioSwitch.ClearSound
        };
        return evt;
    }

    /// <summary>
    /// 根据音效路径打开音效
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static GameEvent CreateAudioOnByPathEvent(string path)
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.Sound;
        evt.Para = new AudioEventData()
        {
            m_audioSwitch = AudioSwitch.OnByPath,
            m_audioPath = path
        };
        return evt;
    }

    /// <summary>
    /// 根据音效路径关闭音效
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static GameEvent CreateAudioOffByPathEvent(string path)
    {
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.Sound;
        evt.Para = new AudioEventData()
        {
            m_audioSwitch = AudioSwitch.OffByPath,
            m_audioPath = path
        };
        return evt;
    }
    #endregion
}

/// <summary>
/// m_subSysDict keys are enum names from several enums, some with a 1 or 2 suffix to tell PVPSystem
/// and FightFieldMapSys variants apart: PVPSystem maps to XMasScoreBgMusic, PVPSystem1 to PvpBg and
/// PVPSystem2 to PvpMatched. The collection initializer calls Add, so a repeated key would throw
/// when the class is first used.
/// </summary>
public class AudioTypeConvert
{
    /*注意:键值直接引用ESubSys.XXX.ToString()，如ESubSys.LOGIN.ToString()*/

    public static Dictionary<string, AudioType> m_subSysDict = new Dictionary<string, AudioType> {
            {ESubSys.LOGIN.ToString(), AudioType.SystemMenu},
            {ESubSys.CREATE_ROLE.ToString(), AudioType.SystemMenu},
            {ESubSys.LOBBY.ToString(), AudioType.FightBgMusic},
            {ESubSys.PVPSystem.ToString() + "1", AudioType.PvpBg},
            {ESubSys.MineSys.ToString(), AudioType.MineBgMusic},
            {ESubSys.FightFieldMapSys.ToString() + "1", AudioType.FightBgMusic},
            {ESubSys.PVPSystem.ToString(), AudioType.XMasScoreBgMusic},
            {ESubSys.Expedition.ToString(), AudioType.BattleInstanceBgMusic},
            {ESubSys.PVPSystem.ToString() + "2", AudioType.PvpMatched},
            {ESubSys.Arena.ToString(), AudioType.FightBgMusic},
            {ESubSys.ActivityScene.ToString(), AudioType.FightBgMusic},
            {ESubSys.MysteryValley.ToString(), AudioType.FightBgMusic},
            {ESubSys.SwearingPkSys.ToString(),AudioType.SwearingPkBgMusic},
            {ESubSys.Barbarianbreakout.ToString(),AudioType.BarbarianbreakoutBgMusic},
            {ESceneType.Main.ToString(),AudioType.MainBgMusic},  
            {ESceneType.Battle.ToString(),AudioType.BattleBgMusic},
            {ECostType.Gold.ToString(),AudioType.CoinIncome},
            {ECostType.Coin.ToString(),AudioType.DimaondIncome},                    
            {UIButtonMsg.Trigger.OnPress.ToString(),AudioType.CommonButtonClick},   
        };

    /// <summary>
    /// These are the force variants of the main and battle background music; IsClearForce reports
    /// membership in this list.
    /// </summary>
    public static List<AudioType> m_clearForceList = new List<AudioType> { 
        AudioType.MainBgMusicForce , AudioType.BattleBgMusicForce
    };

    /// <summary>
    /// Exact, case-sensitive key lookup, so str must not be null; an unknown key such as PVPSystem3
    /// returns the MaxCount sentinel.
    /// </summary>
    public static AudioType GetAudioTyep(string str)
    {
        AudioType audioType = AudioType.MaxCount;
        if (m_subSysDict.ContainsKey(str))
        {
            audioType = m_subSysDict[str];
        }

        return audioType;
    }
    /// <summary>
    /// Trims first, so str must not be null. The trimmed text must match an AudioType member name
    /// exactly, including case, or MaxCount is returned: " PvpBg " gives PvpBg, while "pvpbg" or a
    /// numeric string gives MaxCount.
    /// </summary>
    public static AudioType GetAudioTyepByEnumName(string str)
    {
        AudioType audioType = AudioType.MaxCount;
        str = str.Trim();
        if (!string.IsNullOrEmpty(str) && System.Enum.GetNames(typeof(AudioType)).Contains(str))
        {
            audioType = (AudioType)System.Enum.Parse(typeof(AudioType), str);
        }

        return audioType;
    }

    public static bool IsClearForce(AudioType audioType)
    {
        return m_clearForceList.Contains(audioType);
    }
}
