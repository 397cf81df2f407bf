/*
 * Holds one lobby player's data and maps its profession to animation clip names, a prefab name and
 * a spawn point. Two static tables hold the clip names for each profession: one as an ordered
 * list, one keyed by PlayerSkill value. The instance properties look up the current m_playerType
 * in those tables and in PubMethod.m_playerInfoDic. RoleInitPos also reads the static
 * m_playerAINode position table, which must be assigned before it is called.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// 玩家信息类，作为NPC对象的数据存储单元
/// </summary>
public class LobbyPlayerInfo
{	
	// 玩家姓名
	public string		m_playerName;
	// 玩家等级
	public int 			m_playerLv;
    // 玩家战斗力
    public int m_playerPower;
	// 玩家初始位置索引
	public int 			m_initPosIndex;
	// 玩家职业类型
	public GameClient.EPlayerProfession 		m_playerType;
	// 玩家ID
	public int 			m_playerID;
	public long 		m_dbPlayerID;
	/// <summary>
	/// Refresh in LobbyPlayerHeadUI passes this to IsFighting to show or hide the attack picture.
	/// </summary>
	public bool 		m_isFight;
    public List<SCardDisplayInfo> m_displayInfoList;
    public EMinePlayerStatus m_MineStatus;

    public byte showFashion;
    public int wingId;
    public int fashionId;
    public byte hairPlantId;
    public int customHairColor;
    public byte bodyPlantId;
    public int customBodyColor;
    public int relationValue;
	//状态
	public TGEnum.PlayerStateEnum state;
	public int m_vipLevel;

    public int familyId;
	public string faminlyName;
    public int headIconId;
    //称号
    public string titleName;
    public int m_ability = -1;
	/// <summary>
	/// Integer values are used as keys in m_eSkillNameDic; Default has no entry there, so a lookup
	/// for it finds nothing.
	/// </summary>
	public enum PlayerSkill
	{
		Default = 0,
		Idle = 1,
		Run = 2,
		Mining = 3,
		Dead = 4,
		Win = 5,
        Mining_RobbedOne = 6,
        Mining_RobbedOneMore = 7
	}
    /// <summary>
    /// Each list has seven clips in the order Idle, Run, Mining, Mining_RobbedOne,
    /// Mining_RobbedOneMore, Dead, Win. This differs from the enum order (Dead is 4 but sits at
    /// index 5 here), so list positions are not PlayerSkill values. XiaoQiao reuses the Boy01 run
    /// clip and DiaoChan the Girl01 run clip.
    /// </summary>
    public static readonly Dictionary<EPlayerProfession, List<string>> m_animClipNameDic = new Dictionary<EPlayerProfession, List<string>>()
    {
        {
            EPlayerProfession.LuoHan,
            new List<string>()
            {
                "Player_Boy01_Scene_Idle",
                "Player_Boy01_Run",
                "All_Generic_Dig",
                "Generic_Dig02",
                "Generic_Dig04",
                "All_Generic_Dead",
                "All_Generic_Win",
            }
        },

        {
            EPlayerProfession.KongQue,
            new List<string>()
            {
                "Player_Girl01_Scene_Idle",
                "Player_Girl01_Run",
                "All_Generic_Dig",
                "Generic_Dig02",
                "Generic_Dig04",
                "All_Generic_Dead",
                "All_Generic_Win",
            }
        },

        {
            EPlayerProfession.XiaoQiao,
            new List<string>()
            {
                "Player_Boy02_Scene_Idle",
                "Player_Boy01_Run",
                "All_Generic_Dig",
                "Generic_Dig02",
                "Generic_Dig04",
                "All_Generic_Dead",
                "All_Generic_Win",
            }
        },
        {
            EPlayerProfession.DiaoChan,
            new List<string>()
            {
                "Player_Girl02_Scene_Idle",
                "Player_Girl01_Run",
                "All_Generic_Dig",
                "Generic_Dig02",
                "Generic_Dig04",
                "All_Generic_Dead",
                "All_Generic_Win",
            }
        }
    };

    public List<string> AnimClipNameList
    {
        get
        {
            // A known profession returns the shared static list itself, so editing it changes the
            // clips for every player of that profession. An unknown one is logged and gets a fresh
            // empty list on each call.
            if (m_animClipNameDic.ContainsKey(m_playerType))
            {
                return m_animClipNameDic[m_playerType];
            }

            EldaRaCore.LogError(m_playerType+"   职业不存在m_animClipNameDic");
            return new List<string>();
        }
    }

    /// <summary>
    /// Keyed by (int)PlayerSkill: for LuoHan, key 4 (Dead) gives All_Generic_Dead and key 6
    /// (Mining_RobbedOne) gives Generic_Dig02. The mining, dead and win clips are the same for all
    /// four professions.
    /// </summary>
    public static readonly Dictionary<EPlayerProfession, Dictionary<int, string>> m_eSkillNameDic = new Dictionary<EPlayerProfession, Dictionary<int, string>>()
    {
        {
            EPlayerProfession.LuoHan,
            new Dictionary<int, string>()
            {
                {(int)LobbyPlayerInfo.PlayerSkill.Idle , "Player_Boy01_Scene_Idle"},
                {(int)LobbyPlayerInfo.PlayerSkill.Run ,"Player_Boy01_Run" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining,"All_Generic_Dig" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining_RobbedOne,"Generic_Dig02" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining_RobbedOneMore,"Generic_Dig04" },
                {(int)LobbyPlayerInfo.PlayerSkill.Dead,"All_Generic_Dead" },
                {(int)LobbyPlayerInfo.PlayerSkill.Win,"All_Generic_Win" },
            }
        },
        {
            EPlayerProfession.KongQue,
            new Dictionary<int, string>()
            {
                {(int)LobbyPlayerInfo.PlayerSkill.Idle , "Player_Girl01_Scene_Idle"},
                {(int)LobbyPlayerInfo.PlayerSkill.Run ,"Player_Girl01_Run" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining,"All_Generic_Dig" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining_RobbedOne,"Generic_Dig02" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining_RobbedOneMore,"Generic_Dig04" },
                {(int)LobbyPlayerInfo.PlayerSkill.Dead,"All_Generic_Dead" },
                {(int)LobbyPlayerInfo.PlayerSkill.Win,"All_Generic_Win" },
            }
        },
        {
            EPlayerProfession.XiaoQiao,
            new Dictionary<int, string>()
            {
                {(int)LobbyPlayerInfo.PlayerSkill.Idle , "Player_Boy02_Scene_Idle"},
                {(int)LobbyPlayerInfo.PlayerSkill.Run ,"Player_Boy01_Run" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining,"All_Generic_Dig" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining_RobbedOne,"Generic_Dig02" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining_RobbedOneMore,"Generic_Dig04" },
                {(int)LobbyPlayerInfo.PlayerSkill.Dead,"All_Generic_Dead" },
                {(int)LobbyPlayerInfo.PlayerSkill.Win,"All_Generic_Win" },
            }
        },
        {
            EPlayerProfession.DiaoChan,
            new Dictionary<int, string>()
            {
                {(int)LobbyPlayerInfo.PlayerSkill.Idle , "Player_Girl02_Scene_Idle"},
                {(int)LobbyPlayerInfo.PlayerSkill.Run ,"Player_Girl01_Run" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining,"All_Generic_Dig" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining_RobbedOne,"Generic_Dig02" },
                {(int)LobbyPlayerInfo.PlayerSkill.Mining_RobbedOneMore,"Generic_Dig04" },
                {(int)LobbyPlayerInfo.PlayerSkill.Dead,"All_Generic_Dead" },
                {(int)LobbyPlayerInfo.PlayerSkill.Win,"All_Generic_Win" },
            }
        }
    };
	
	public Dictionary<int, string> SkillToNameMap
	{
		get
		{
			// Unlike AnimClipNameList, an unknown profession gives null without logging, so
			// callers must check before indexing.
			if(m_eSkillNameDic.ContainsKey(m_playerType))
			{
				return m_eSkillNameDic[m_playerType];
			}
			return null;
		}
	}

	public string RoleResName
	{
		get
		{
			// Uses the profession's integer value as the key into the shared player table; an
			// unknown profession gives an empty string.
			if(PubMethod.m_playerInfoDic.ContainsKey((int)m_playerType))
			{
				return PubMethod.m_playerInfoDic[(int)m_playerType].PrefabName;
			}
			return string.Empty;
		}
	}

	
	public Vector3 RoleInitPos
	{
		get
		{
			// The index is read as a dictionary key but compared with the entry count, so it fits
			// tables keyed 0 to Count-1. With 5 nodes, index 3 returns node 3 and index 5 returns
			// the origin.
			if( m_initPosIndex < m_playerAINode.Count )
			{
				return m_playerAINode[m_initPosIndex];
			}
			return Vector3.zero;
		}
	}
	/// <summary>
	/// Shared by every instance; RoleInitPos reads it, but nothing in this class fills it.
	/// </summary>
	public static Dictionary<int, Vector3>	m_playerAINode;

	public string ObjName
	{
		get
		{
			return m_playerName;
		}
	}

    public Vector3 startPos = Vector3.zero;
    public PetCharacterInfo m_petCharacterInfo = null;
}
