/*
 * Keeps per-card resources and pooled card GameObjects alive across field battles through one
 * shared instance. Init prunes cached cards missing from the chosen formation and opens an empty
 * path list for each new card; AddCachePath fills those lists and AddCache turns them into loaded
 * assets, so calls run Init, AddCachePath, AddCache. AddCardInstancePath counts how many objects
 * each side and card need, and AddCache pre-instantiates them inactive. GetRemoveInstance and
 * AddCardInstance take objects from that pool and return them to it. A switch to the lobby drops
 * the asset caches, and ClearCardInstance destroys the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class FieldResCacheMgr : IEventHandler
{
	private static FieldResCacheMgr    instance = null;

	/// <summary>
	/// Maps card sid to (resource name to loaded asset); references held here keep
	/// UnloadUnusedAssets from freeing these assets.
	/// </summary>
	Dictionary<int, Dictionary<string, Object>> m_cardCache = null;
	/// <summary>
	/// Maps card sid to paths waiting for AddCache; only sids that Init opened accept paths.
	/// </summary>
	Dictionary<int, List<string>> m_addResPath = null;

	//实例化
	//isSelf->(cardSID->实例列表)
	Dictionary<bool, Dictionary<int, List<GameObject>>> m_cardInstanceCache = null;
	Dictionary<bool, Dictionary<int, CardInstanceInfo>> m_cardInstanceResPath = null;

	public FieldResCacheMgr()
	{
		m_cardCache = new Dictionary<int, Dictionary<string, Object>>();
		m_addResPath = new Dictionary<int, List<string>>();

		m_cardInstanceCache = new Dictionary<bool, Dictionary<int, List<GameObject>>>();

		m_cardInstanceResPath = new Dictionary<bool, Dictionary<int, CardInstanceInfo>>();

		// Registers for ChangeSysReal, the event HandleMessage acts on.
		EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]{
			EventMainType.ChangeSysReal
		});
		
	}
	bool IEventHandler.HandleMessage(GameEvent evt)
	{
		bool bDealed = false;
		// Any ChangeSysReal event counts as handled, whatever its target; only a switch to LOBBY
		// clears the caches.
		if (evt.EvtType == EventMainType.ChangeSysReal)
		{
			bDealed = true;
			ChangeSysPara changeSysEvent = evt.Para as ChangeSysPara;
			if (changeSysEvent != null)
			{
				if (changeSysEvent.m_targetSys == ESubSys.LOBBY)
				{
					Clear();
				}
			}
		}
		
		return bDealed;
	}

	bool IEventHandler.IsHasHandler(GameEvent evt)
	{
		// Reports a handler for every event; HandleMessage filters by type itself.
		return true;
	}

	public static FieldResCacheMgr getInstance()
	{
		if (instance == null)
		{
			instance = new FieldResCacheMgr();
		}
		return instance;
	}

	/// <summary>
	/// 进入单场景战斗检查avatar缓存
	/// </summary>
	public void Init(GameClient.EArmyForm m_formationId)
	{
		//卸载无用的预设
		Dictionary<int, GameCard> guardList = GameClient.game_client_.getArmyFormation((byte)m_formationId);
		if (guardList != null)
		{
			List<int> nowCardList = new List<int>();
			Dictionary<int, GameCard>.Enumerator it = guardList.GetEnumerator();

			while (it.MoveNext())
			{
				int cardId = it.Current.Value.card_data_.card_sid_;
				if (!nowCardList.Contains(cardId))
				{
					nowCardList.Add(cardId);
				}
			}

			// 这个预设使用最后释放掉
			Dictionary<int, Dictionary<string, Object>>.Enumerator guardIt = m_cardCache.GetEnumerator();

			List<int> listRemove = new List<int>();
			while (guardIt.MoveNext())
			{
				int key = guardIt.Current.Key;
				// Cards not in the formation are removed after the loop, since removing entries
				// while enumerating m_cardCache would invalidate the enumerator.
				if (!nowCardList.Contains(key))
				{
					listRemove.Add(key);
				}
				else
				{
					Dictionary<string, Object>.Enumerator itScene = guardIt.Current.Value.GetEnumerator();
					while (itScene.MoveNext())
					{
						GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
						// Kept cards pass each cached asset back to the resource manager under its
						// name.
						resourceMgr.AddResourceByName(itScene.Current.Key, itScene.Current.Value);
					}
				}
			}

			for (int i = 0; i < listRemove.Count; ++i)
			{
				m_cardCache.Remove(listRemove[i]);
			}

			//卸载后添加了新的可卸载项目，卸载过程中不能添加
			m_addResPath.Clear();

			for (int i = 0; i < nowCardList.Count; ++i)
			{
				int cardId = nowCardList[i];
				// Only cards without a cache entry get a path list, so AddCachePath ignores ids
				// that are already cached or outside the formation; for example, formation
				// {101,102} with 101 cached opens a list only for 102.
				if (!m_cardCache.ContainsKey(cardId))
				{
					//防止添加和移除了占用资源的时间内的操作
					m_addResPath.Add(cardId, new List<string>());
				}
			}

			//释放另一个层的data
			System.GC.Collect();
			// Runs after the removals so that assets no longer referenced from m_cardCache can be
			// freed.
			Resources.UnloadUnusedAssets();
		}
	}
	public void Clear()
	{
		m_cardCache.Clear();
		m_addResPath.Clear();
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
	}
	public void AddCachePath(int id, string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			Debug.Log(id + "  传入空路径");
			return;
		}
		// Paths for unopened ids are dropped silently, and a duplicate path is stored once.
		if (m_addResPath.ContainsKey(id) && !m_addResPath[id].Contains(path))
		{
			m_addResPath[id].Add(path);
		}
	}
	/// <summary>
	/// 创建对象的时候记录实例化
	/// </summary>
	public void AddCardInstancePath(bool self, int cardSid, string path)
	{
		if (!m_cardInstanceResPath.ContainsKey(self))
		{
			m_cardInstanceResPath[self] = new Dictionary<int, CardInstanceInfo>();
		}
		if (!m_cardInstanceResPath[self].ContainsKey(cardSid))
		{
			m_cardInstanceResPath[self][cardSid] = new CardInstanceInfo();
			// Path is set only on the first call for each side and card; later calls just raise
			// Count, so three calls for (true, 101) pre-instantiate three copies of the first
			// path.
			m_cardInstanceResPath[self][cardSid].Path = path;
		}
		m_cardInstanceResPath[self][cardSid].Count++;
	}

	public void AddCache()
	{
		if (m_addResPath != null)
		{
			Dictionary<int, List<string>>.Enumerator it = m_addResPath.GetEnumerator();
			while (it.MoveNext())
			{
				int cardID = it.Current.Key;
				// Ids already cached keep their old dictionary; names the resource manager cannot
				// return are left out.
				if (!m_cardCache.ContainsKey(cardID))
				{
					List<string> listNew = it.Current.Value;

					GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
					//在这个字典下存储cardSID相关的资源
					Dictionary<string, Object> dic = new Dictionary<string, Object>();
					for (int i = 0; i < listNew.Count; ++i)
					{

						Object value = resourceMgr.GetResourceByName<Object>(listNew[i]);

						if (value != null)
						{
							dic.Add(listNew[i], value);
						}
						
					}
					m_cardCache.Add(cardID, dic);
				}
			}
			// The pending lists are consumed here, so paths added later need Init to open their
			// ids again.
			m_addResPath.Clear();
		}

		//实例化
		Dictionary<bool, Dictionary<int, CardInstanceInfo>>.Enumerator itInstance = m_cardInstanceResPath.GetEnumerator();

		// m_cardInstanceResPath is not emptied by this loop, so a second call adds another Count
		// inactive copies per card; only ClearCardInstance resets it.
		while (itInstance.MoveNext())
		{
			bool bKey = false;
			bKey = itInstance.Current.Key;
			if (!m_cardInstanceCache.ContainsKey(bKey))
			{
				m_cardInstanceCache[bKey] = new Dictionary<int, List<GameObject>>();
			}
			Dictionary<int, CardInstanceInfo>.Enumerator itCardSID = itInstance.Current.Value.GetEnumerator();

			while (itCardSID.MoveNext())
			{
				GameObject resourceObj = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<GameObject>(itCardSID.Current.Value.Path);

				if (resourceObj != null)
				{
					if (!m_cardInstanceCache[bKey].ContainsKey(itCardSID.Current.Key))
					{
						m_cardInstanceCache[bKey][itCardSID.Current.Key] = new List<GameObject>();
					}
					for (int i = 0; i < itCardSID.Current.Value.Count; ++i)
					{
						GameObject insObj = PubMethod.GetInstanceGobyPrefab(resourceObj, null);


						insObj.SetActive(false);
						m_cardInstanceCache[bKey][itCardSID.Current.Key].Add(insObj);
					}
				}

			}
			// This unload and collection run once per side key, inside the loop.
			Resources.UnloadUnusedAssets();
			System.GC.Collect();
		}
	}

	public GameObject GetRemoveInstance(bool isSelf, int cardSid)
	{
		GameObject retInstance = null;
		if (m_cardInstanceCache.ContainsKey(isSelf) &&
			m_cardInstanceCache[isSelf].ContainsKey(cardSid))
		{
			// An empty list is removed and null returned; a returned object is inactive and stays
			// out of the pool until AddCardInstance puts it back.
			if (m_cardInstanceCache[isSelf][cardSid].Count == 0)
			{
				m_cardInstanceCache[isSelf].Remove(cardSid);
			}
			else
			{
				retInstance = m_cardInstanceCache[isSelf][cardSid][0];

				m_cardInstanceCache[isSelf][cardSid].Remove(retInstance);
			}
		}
		return retInstance;
	}

	//添加一个实例
	public void AddCardInstance(bool isSelf, int cardSid, GameObject instanceGO)
	{
		if (!m_cardInstanceCache.ContainsKey(isSelf))
		{
			m_cardInstanceCache[isSelf] = new Dictionary<int, List<GameObject>>();

		}
		if (!m_cardInstanceCache[isSelf].ContainsKey(cardSid))
		{
			m_cardInstanceCache[isSelf][cardSid] = new List<GameObject>();
		}
		// Returned objects are deactivated so that pooled instances stay hidden.
		instanceGO.SetActive(false);
		m_cardInstanceCache[isSelf][cardSid].Add(instanceGO);
	}

	public void ClearCardInstance()
	{
		Dictionary<bool, Dictionary<int, List<GameObject>>>.Enumerator it = m_cardInstanceCache.GetEnumerator();

		while (it.MoveNext())
		{
			Dictionary<int, List<GameObject>>.Enumerator it2 = it.Current.Value.GetEnumerator();

			while (it2.MoveNext())
			{
				for (int i = 0; i < it2.Current.Value.Count; ++i)
				{
					GameObject.Destroy(it2.Current.Value[i]);
				}
			}
		}

		// Both the pool and the recorded counts are emptied, so the next AddCache instantiates
		// nothing until AddCardInstancePath records again.
		m_cardInstanceCache.Clear();
		m_cardInstanceResPath.Clear();
	}

	public class CardInstanceInfo
	{
		public string Path;

		public int Count;
	}

}
