/*
 * Wraps an existing soul-slot UI object by finding its icon, lock, unlock effect and red dot, and
 * can attach an avatar particle effect to the icon. SetData shows the slot as locked or unlocked
 * from server or config data. UnLock plays the lock animation. A timer then hides the lock and
 * shows the unlock effect, and a second timer hides that effect after one second.
 * SoulSysPredefine.m_uLockList is shared by all items and records which ids have already been seen
 * activated.
 */
using UnityEngine;
using static GameClient;
using System.Collections.Generic;

public class SoulItem 
{
	public GameObject m_go;
	private UISprite m_icon;
	private GameObject m_lock;
	private GameObject m_fux;
	private Animation m_ani;
	private GameObject m_ulockFux;
	private GameObject m_redPoint;
	/// <summary>
	/// Stays -1 until a SetData overload assigns a soul id.
	/// </summary>
	public int m_id = -1;
	/// <summary>
	/// Timer handles, with -1 meaning no timer is pending.
	/// </summary>
	private int m_lockId = -1;
	private int m_destroyFxuId = -1;
	public SoulItem(Transform obj, int fuxIndex)
	{
		if(obj != null)
		{
			m_go = obj.gameObject;
			m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_go, "Sprite_ItemIcon");
			// fuxIndex selects the avatar effect prefab. Zero or less attaches none, so m_fux
			// stays null and later code checks for that.
			if(fuxIndex > 0)
			{
				m_fux = PubMethod.GetInstanceGObyPath("ParticleUIPrefab/FXU_SouLPanel_Avatar_" + fuxIndex, m_icon.gameObject);
				ParticleRenderQSetter prqs = TGCommonFunc.GetGameObjectByName(m_fux, "FXU_SouLPanel_Avatar").GetComponent<ParticleRenderQSetter>();
				if(prqs != null)
				{
					prqs.m_useSprite = m_icon;
					prqs.m_isGreater = true;
				}
				if(m_fux != null)
				{
					m_fux.SetActive(false);
					m_fux.transform.localPosition = Vector3.zero;
				}
			}
			m_lock = TGCommonFunc.GetGameObjectByName(m_go, "Sprite_Lock");
			m_ulockFux = TGCommonFunc.GetGameObjectByName(m_go, "FXU_Ulock");
			if(m_ulockFux != null)
			{
				m_ulockFux.SetActive(false);
			}
			m_redPoint = TGCommonFunc.GetGameObjectByName(m_go, "RedPoint");
			// m_lock must exist here, because its Animation is what UnLock plays.
			m_ani = m_lock.GetComponent<Animation>();
		}
	}

	public void SetData(int activate, playerWarSoul soul)
	{
		List<SWarSoulActive> content;
		// The icon comes from the entry whose id matches the soul's id, and if several match, the
		// last one wins.
		game_client_.getWarSoulActiveAll(out content);
		if(content != null)
		{
			for(int i = 0; i < content.Count; i++)
			{
				if(content[i].id_ == soul.id_)
				{
					m_icon.spriteName = content[i].icon_;
				}
			}
		}

		m_id = soul.id_;
		// With activate 1, the first call for an id only records it in m_uLockList and leaves the
		// lock as it is. Later calls for the same id hide the lock and show the effect.
		if(activate == 1)
		{
			if(!SoulSysPredefine.m_uLockList.Contains(m_id))
			{
				SoulSysPredefine.m_uLockList.Add(m_id);
			}
			else
			{
				m_lock.SetActive(false);
				if(m_fux != null)
				{
					m_fux.SetActive(true);
				}
			}
		}
		else
		{
			m_lock.SetActive(true);
			if(m_fux != null)
			{
				m_fux.SetActive(false);
			}
		}
	}

	public void UnLock()
	{
		m_ani.CrossFade("FXU_SoulUnlock");
		// The timer delay equals the clip length, so the lock hides when the animation finishes.
		float t = m_ani.clip.length;
		m_lockId = TimerHelper.SetTimer(DestoryLockGo, t);
	}

	private void DestoryLockGo()
	{
		m_ulockFux.SetActive(true);
		m_lock.SetActive(false);
		TimerHelper.KillTimer(m_lockId);
		m_lockId = -1;
		m_destroyFxuId = TimerHelper.SetTimer(DestoryFxuGo, 1);
	}

	private void DestoryFxuGo()
	{
		m_ulockFux.SetActive(false);
		if(m_destroyFxuId != -1)
		{
			TimerHelper.KillTimer(m_destroyFxuId);
			m_destroyFxuId = -1;
		}
	}

	/// <summary>
	/// The slot is shown unlocked only when the war soul bag already holds this id. Otherwise the
	/// lock and effect keep their current state.
	/// </summary>
	public void SetData(GameClient.SWarSoulActive data)
	{
		if(game_client_.war_soul_bag_.all_war_soul_.ContainsKey(data.id_))
		{
			if(m_lock != null)
			{
				m_lock.SetActive(false);
			}
			if(m_fux != null)
			{
				m_fux.SetActive(true);
			}
		}
		
		m_id = data.id_;
		if(m_icon != null)
		{
			m_icon.spriteName = data.icon_;
		}
	}

	public void SetRedPoint(bool show)
	{
		if(m_redPoint != null)
		{
			m_redPoint.SetActive(show);
		}
	}

	/// <summary>
	/// Only drops references. The GameObject is not destroyed and pending timers are not killed.
	/// </summary>
	public void Destory()
	{
		m_go = null;
		m_icon = null;
		m_lock = null;
		m_fux = null;
		m_ani = null;
		m_ulockFux = null;
		m_redPoint = null;
	}
}
