/*
 * Singleton that plays a randomly chosen voice clip for a hero, found by card id or resource name
 * through HeroSoundDataMap. Yo does nothing while isPlaying is set. Otherwise it records the pick
 * in m_curPlay and loads the clip asynchronously. The load callback sends an audio-on event, sets
 * isPlaying, and starts a timer for the clip length that clears it again. ShutUp sends the
 * matching audio-off event for m_curPlay.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Proto;


public class HeroSoundMgr 
{
    private static HeroSoundMgr m_instance;

    public bool isPlaying;

	public int m_timerId;

	public HeroSoundData m_curPlay;
    //音效管理器实例
    private HeroSoundMgr()
    {
        isPlaying = false;
		m_timerId = -1;
		m_curPlay = null;
    }
    /// <summary>
    /// 获取音乐管理器实例
    /// </summary>
    /// <returns></returns>
    public static HeroSoundMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new HeroSoundMgr();
        }
        return m_instance;
    }

	/// <summary>
	/// Resolves the card through the client's card bag and plays by its resource name; an unknown
	/// card id does nothing.
	/// </summary>
	public void Yo(int cardId)
	{
		GameCard card = GameClient.game_client_.card_bag_.getGameCard(cardId);
		if(card != null)
		{
			Yo(card.card_data_.cardRes_);
		}
	}

    public void Yo(string resName)
    {
        if (!isPlaying)
        {
			HeroSoundDataMap dataMap = TGLocalDataManager.getInstance().GetDataMap<HeroSoundDataMap>();
			if(dataMap != null)
			{
				List<HeroSoundData> list = dataMap.GetHeroSoundListByResName(resName);
				if(list != null)
				{
					// Random.Range with int bounds excludes the upper bound, so three entries give
					// index 0, 1 or 2.
					int index = UnityEngine.Random.Range(0, list.Count);
					string resPath = list[index].sound;
                    m_curPlay = list[index];
					EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath( resPath, AssetType.AT_Audio, (UnityEngine.Object clip, object[] _params)=>
                        {
							AudioClip newClip = clip as AudioClip;
							if (newClip != null)
							{
								EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOnByPathEvent(resPath));
								isPlaying = true;
								// Clears isPlaying after the clip's length in seconds, which lets
								// Yo play the next line.
								m_timerId = TimerHelper.SetTimer(()=>{
									isPlaying = false;
								}, newClip.length);
							}
							else
							{
								EldaRaCore.LogWarning("need sound: " + resPath);
							}
                        });
				}
				else
				{
					EldaRaCore.LogWarning("need sound for " + resName);
				}
			}
			else
			{
				EldaRaCore.LogError("need data: HeroSoundDataMap");
			}
        }
    }

	public void ShutUp()
	{
        if (m_curPlay != null && !String.IsNullOrEmpty(m_curPlay.sound) && isPlaying)
        {
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(AudioEventData.CreateAudioOffByPathEvent(m_curPlay.sound));
            isPlaying = false;
        }
	}
}
