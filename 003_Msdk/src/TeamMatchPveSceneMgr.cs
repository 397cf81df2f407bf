/*
 * Manages a 3v3 PvE scene. The constructor reads the "PosNodes" object once to collect numbered
 * enemy slots, two start points and a boss anchor. Monsters go into slots by their pos_ index, and
 * the boss is created asynchronously under the anchor. The local player is added through
 * CommonBuildingsMgr at a start point chosen by team. Clicks on monsters or the boss are matched
 * by object name to decide whether the player must walk first. Destoy tears down the boss, the
 * monsters and the shared manager, and returns the player's position.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

/// <summary>
/// 3v3 Pve场景管理类
/// </summary>
public class TeamMatchPveSceneMgr
{
	private GameObject m_sceneGO;
	private Transform m_posParent;
	/// <summary>
	/// Slot list indexed by a monster's pos_. Slot n is the n-th "NodeX" child actually found, not
	/// necessarily the child named "Node"+n.
	/// </summary>
	private List<TeamMatchMonsterSceneInfo> m_monsterPosList;
	private Transform m_startPos0;
	private Transform m_startPos1;
    private Transform m_bossPos;

    /// <summary>
    /// Stays null until the character factory callback runs, so IsBoss returns false and SetBoss
    /// may start creation again until then.
    /// </summary>
    private GameObject m_bossGo;

	public TeamMatchPveSceneMgr(GameObject sceneGO)
	{
		m_sceneGO = sceneGO;
		m_monsterPosList = new List<TeamMatchMonsterSceneInfo>();
		GameObject posNodes = GameObject.Find("PosNodes");
		m_posParent = TGCommonFunc.GetComponentByName<Transform>(posNodes, "EnemeyPosNodes");
		// Children are looked up by name, from "Node0" to "Node{childCount-1}". For example, with
		// three children named Node0, Node2 and Node3, only Node0 and Node2 are found, and Node2
		// lands at list index 1.
		for (int i = 0; i < m_posParent.childCount; i++)
		{
			Transform tempInfo = TGCommonFunc.GetComponentByName<Transform>(m_posParent.gameObject, "Node" + i);
			if (tempInfo != null)
			{
				m_monsterPosList.Add(new TeamMatchMonsterSceneInfo(tempInfo));
			}
		}
		m_startPos0 = TGCommonFunc.GetComponentByName<Transform>(posNodes, "StartPos0");
		m_startPos1 = TGCommonFunc.GetComponentByName<Transform>(posNodes, "StartPos1");
        m_bossPos = TGCommonFunc.GetComponentByName<Transform>(posNodes, "BossPos");
	}

	public void SetMoster(ShowModelFieldData fieldData, Dungeon_Monster monsterData)
	{
		// A pos_ outside the slot range is logged, not applied. With 6 slots, pos_ 6 or -1 only
		// writes the error.
		if (monsterData.pos_ >= 0  && monsterData.pos_ < m_monsterPosList.Count)
		{
			m_monsterPosList[monsterData.pos_].SetMonster(fieldData, monsterData);
		}
		else
		{
			EldaRaCore.LogError("Debug : 怪物位置信息错误 monsterData.pos_ = " + monsterData.pos_ + "  monsterData.fieldId =" + monsterData.field_id_);
		}
	}

	/// <summary>
	/// Players whose team id matches the dungeon's red team start at StartPos1. Everyone else,
	/// including the case where there is no dungeon info, starts at StartPos0.
	/// </summary>
	public Vector3 GetStartPos()
	{
		Dungeon_Info info = PubMethod.GetDungeonInfo();
		Vector3 startPos = m_startPos0.transform.position;
		if (info != null && GameClient.game_client_.team_info_.id_ == info.red_team_id_)
		{
			startPos = m_startPos1.transform.position;
		}
		return startPos;
	}

	public void InitPlayerMgr(Vector3 startPos)
	{
		// The scene is registered with the shared buildings manager before the local player is
		// added to it.
		CommonBuildingsMgr.getInstance().setSecneData(false, m_sceneGO, LevelIdx.TypeMax, String.Empty);
		CommonBuildingsMgr.getInstance().ShowCamera(true);
		LobbyPlayerInfo l_info = PubMethod.GetLocalLobbyPlayerInfo();
		l_info.startPos	= startPos;
		// Visibility and placement run in the completion callback, after the player has been
		// added. startPos is captured by the closure.
		CommonBuildingsMgr.getInstance().addPlayerInfo(TGEnum.PlayerSceneEnum.TeamPve, l_info, true, true, delegate()
		{
			CommonBuildingsMgr.getInstance().SetAllPlayer(true);
			CommonBuildingsMgr.getInstance().SetMyPlayerShow(true);
			SetPlayerPos(startPos);
		});
	}

	public void SetPlayerPos(Vector3 pos)
	{
		CommonBuildingsMgr.getInstance().SetLocalPlayerPosNoMove(pos);
	}

    public void SetBoss(Dungeon_Boss boss, ShowModelFieldData fieldData)
    {
        // Creation only starts while no boss object exists. Once the callback has assigned
        // m_bossGo, later calls do nothing.
        if (m_bossGo == null)
        {
			EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, fieldData.ModelRes, null, 0, 0,0,0, true, true, (_obj) =>
			{
				if (null == _obj)
				{
					return;
				}
				
				m_bossGo = _obj as GameObject;
				// The boss is parented to the BossPos anchor with zero local offset and unit
				// scale, so it sits exactly on the anchor.
				m_bossGo.transform.parent = m_bossPos;
				m_bossGo.transform.localPosition = Vector3.zero;
				m_bossGo.transform.localScale = Vector3.one;
                m_bossGo.layer = LayerMask.NameToLayer("NPC");
			});
        }
    }

	public void Update(double time)
	{
		CommonBuildingsMgr.getInstance().Update(time);
	}

	public void LateUpdateSys(double time)
	{
		CommonBuildingsMgr.getInstance().LateUpdate(time);
	}

	/// <summary>
	/// Returns false only when the clicked name is the boss or a slot monster within 1 world unit
	/// of the player. Unknown names return true. Example: boss at (3,0,4) and player at the origin
	/// gives a distance of 5, so true.
	/// </summary>
	public bool CheckNeedMove(Vector3 localPlayerPos, string clickObj)
	{
		bool needMove = true;
		if (IsBoss(clickObj))
		{
			// IsBoss returned true, so m_bossGo is non-null here.
			Vector3 bossPos = m_bossGo.transform.position;
			Vector3 distance = bossPos - localPlayerPos;
			if (distance.magnitude <= 1)
			{
				needMove = false;
			}
		}
		else
		{
			for (int i = 0; i < m_monsterPosList.Count;i++)
			{
				// The first slot whose monster name matches decides the result, and the loop stops
				// there even when that monster is out of range.
				if (m_monsterPosList[i].GetMonsterName().Equals(clickObj))
				{
					Vector3 monsterPos = m_monsterPosList[i].GetMonsterPos();
					if ((monsterPos - localPlayerPos).magnitude <= 1)
					{
						needMove = false;
					}
					break;
				}
			}
		}
		return needMove;
	}

	/// <summary>
	/// Returns null when no slot's monster has this name.
	/// </summary>
	public Dungeon_Monster GetMonsterData(string monsterName)
	{
		Dungeon_Monster monsterData = null;
		for (int i = 0; i < m_monsterPosList.Count; i++)
		{
			if (m_monsterPosList[i].GetMonsterName().Equals(monsterName))
			{
				monsterData = m_monsterPosList[i].GetMonsterData();
				break;
			}
		}
		return monsterData;
	}

    public bool IsBoss(string bossName)
    {
        bool bossRet = false;
        if (m_bossGo != null)
        {
			bossRet = m_bossGo.name.Equals(bossName);
        }
        return bossRet;
    }

    public void DestroyBoss()
    {
        GameObject.Destroy(m_bossGo);
    }

	public Vector3 GetStartPos0()
	{
		return m_startPos0.position;
	}

	public Vector3 GetStartPos1()
	{
		return m_startPos1.position;
	}

	public Vector3 Destoy(Vector3 localPos)
	{
		// The boss and the monsters are destroyed and the slots cleared before the manager is
		// reset. The player position is read from the manager before Uninitiate runs.
		DestroyBoss();
		for (int i = 0; i < m_monsterPosList.Count; i++)
		{
			m_monsterPosList[i].DestroyMonster();
		}
		m_monsterPosList.Clear();
		m_sceneGO = null;
		m_posParent = null;
		m_startPos0 = null;
		m_startPos1 = null;
		Vector3 retPos = CommonBuildingsMgr.getInstance().GetLocalPlayerPos(localPos);
		CommonBuildingsMgr.getInstance().SetCurSceneEnum(TGEnum.PlayerSceneEnum.None);
		CommonBuildingsMgr.getInstance().Uninitiate();
		return retPos;
	}
}
