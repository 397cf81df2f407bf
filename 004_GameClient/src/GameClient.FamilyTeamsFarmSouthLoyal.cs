/*
 * Wraps native ClientImport calls for family, team, dungeon, farm, South battle, loyalty and
 * reward tables, and turns what they return into managed objects and lists. Most methods follow
 * one of three patterns: a single pointer turned into a structure, or null when the pointer is
 * zero; a count call followed by an index loop; or a fixed-size IntPtr buffer that the native side
 * fills and the method then unpacks slot by slot. Instance methods pass this client's
 * local_client_id_. Some static methods reach the same id through the static game_client_
 * reference, and the rest take only table keys. Every structure returned is a copy made by
 * Marshal.PtrToStructure, so changing it does not touch native memory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public abstract partial class GameClient
{
	/// <summary>
	/// A zero pointer means the native side has no row for lev, and this returns null. Otherwise
	/// PtrToStructure builds a new FamilyTableCell from the native memory, so callers must
	/// null-check the result.
	/// </summary>
	public FamilyTableCell getFamilyTableCell(int lev)
	{
		IntPtr p = ClientImport.getFamilyTableCell( lev );
		if(p == IntPtr.Zero)
		{
			return null;
		}
		FamilyTableCell item = ( FamilyTableCell )Marshal.PtrToStructure( p, typeof(FamilyTableCell) );
		return item;
	}
	
	/// <summary>
	/// Uses the same pointer-or-null lookup as getFamilyTableCell, applied to the prayer table at
	/// level lev.
	/// </summary>
	public FamilyPrayCell getFamilyPrayCell(int lev)
	{
		IntPtr p = ClientImport.getFamilyPrayCell( lev );
		if(p == IntPtr.Zero)
		{
			return null;
		}
		FamilyPrayCell item = ( FamilyPrayCell )Marshal.PtrToStructure( p, typeof(FamilyPrayCell) );
		return item;
	}
	
	/// <summary>
	/// Passes the native result through unchanged; no range check is done on build here.
	/// </summary>
	public int getFamilyBuildMaxLev(int build)
	{
		return ClientImport.getFamilyBuildMaxLev( build );
	}

	/// <summary>
	/// Reports how many entries getPracticedData can be asked for by index on the native side.
	/// </summary>
	public int getPracticedDataCount()
	{
		return ClientImport.getPracticedDataCount();
	}

	public int getChestDataCount()
	{
		return ClientImport.getChestDataCount();
	}
	
	/// <summary>
	/// Looks up by index rather than by id; an index the native side rejects comes back as a zero
	/// pointer and is returned as null.
	/// </summary>
	public SPracticedData getPracticedData(int index)
	{
		IntPtr p = ClientImport.getPracticedData( index );
		if(p == IntPtr.Zero)
		{
			return null;
		}
		SPracticedData item = ( SPracticedData )Marshal.PtrToStructure( p, typeof(SPracticedData) );
		return item;
	}

	/// <summary>
	/// Uses the same index lookup as getPracticedData; getChestDataCount gives the native count.
	/// </summary>
	public SChestData getChestData(int index)
	{
		IntPtr p = ClientImport.getChestData( index );
		if(p == IntPtr.Zero)
		{
			return null;
		}
		SChestData item = ( SChestData )Marshal.PtrToStructure( p, typeof(SChestData) );
		return item;
	}

	/// <summary>
	/// 过滤敏感词
	/// </summary>
	public string filterSensitiveWords(string content)
	{
		// The text is decoded with PtrToStringAnsi, so the native reply is read as ANSI. A zero
		// pointer gives string.Empty rather than null.
		IntPtr p = ClientImport.filterSensitiveWords(content);
		
		if (p != IntPtr.Zero) {
			return Marshal.PtrToStringAnsi(p);
		}
		
		return string.Empty;
	}

	/// <summary>
	/// Returns true only when filtering left the text unchanged, meaning nothing was replaced;
	/// content is overwritten with the filtered text either way. If the native call yields no
	/// pointer, filterSensitiveWords gives an empty string, so any non-empty input becomes empty
	/// and the method returns false.
	/// </summary>
	public bool FilterWords(ref string content)
	{
		string v = this.filterSensitiveWords(content);
		if (v.Equals(content)) {
			content = v;
			return true;
		}
		content = v;
		
		return false;
	}

	/// <summary>
	/// Is static and uses no client id; it only resolves the table row for id, or null.
	/// </summary>
	public static ActiveOpenAtCell getActiveOpenAtCell(int id)
	{
		IntPtr p = ClientImport.getActiveOpenAtCell( id );
		if(p == IntPtr.Zero)
		{
			return null;
		}
		ActiveOpenAtCell item = ( ActiveOpenAtCell )Marshal.PtrToStructure( p, typeof(ActiveOpenAtCell) );
		return item;
	}

	public static TeamMatchCell getTeamMatchCell(int id)
	{
		IntPtr p = ClientImport.getTeamMatchCell( id );
		if(p == IntPtr.Zero)
		{
			return null;
		}
		TeamMatchCell item = ( TeamMatchCell )Marshal.PtrToStructure( p, typeof(TeamMatchCell) );
		return item;
	}

	/// <summary>
	/// Returns null when the native side knows no team with teamId.
	/// </summary>
	public static KTeamInfo_Pack getTeamInfo(int teamId)
	{
		IntPtr p = ClientImport.getTeamInfo( teamId );
		if(p == IntPtr.Zero)
		{
			return null;
		}
		KTeamInfo_Pack item = ( KTeamInfo_Pack )Marshal.PtrToStructure( p, typeof(KTeamInfo_Pack) );
		return item;
	}

	/// <summary>
	/// Asks for the partner count first, then fetches each index. Zero pointers are skipped, so the
	/// list can hold fewer than count entries, and it is empty rather than null when there are
	/// none.
	/// </summary>
	public static List<KTeamPartner_Pack> getTeamPartnerList(int id)
	{
		List<KTeamPartner_Pack> list = new List<KTeamPartner_Pack>();
		int count = ClientImport.getTeamPartnerCount( id );
		for (int i = 0; i < count; ++i)
		{
			IntPtr p = ClientImport.getTeamPartner( id, i );
			if(p == IntPtr.Zero)
			{
				continue;
			}
			KTeamPartner_Pack item = ( KTeamPartner_Pack )Marshal.PtrToStructure( p, typeof(KTeamPartner_Pack) );
			list.Add( item );
		}
		
		return list;
	}

	/// <summary>
	/// Maps a mineral type to its reward row, or null if the native side has none.
	/// </summary>
	public static PlayerReward getMiningReward(int mineral_type)
	{
		IntPtr p = ClientImport.getMiningReward( mineral_type );
		if(p == IntPtr.Zero)
		{
			return null;
		}
		PlayerReward item = ( PlayerReward )Marshal.PtrToStructure( p, typeof(PlayerReward) );
		return item;
	}

    /// <summary>
    /// Looks up a miner by 64-bit player id; a zero pointer returns null.
    /// </summary>
    public static SMineMiner_Pack getMiner(Int64 p_id)
    {
        IntPtr p = ClientImport.getMiner(p_id);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        SMineMiner_Pack item = (SMineMiner_Pack)Marshal.PtrToStructure(p, typeof(SMineMiner_Pack));
        return item;
    }

    /// <summary>
    /// Probes reward slots 0 to 5 for num and stops at the first zero pointer instead of skipping
    /// it. If slot 2 is empty, for example, only slots 0 and 1 are returned, even if later slots
    /// exist.
    /// </summary>
    public static List<PlayerReward> getSlotReward(int num)
    {
        List<PlayerReward> list = new List<PlayerReward>();

        for( int i=0; i<6; ++i )
        {
            IntPtr p = ClientImport.getSlotReward(num, i);
            if (p == IntPtr.Zero)
            {
                break;
            }
            PlayerReward item = (PlayerReward)Marshal.PtrToStructure(p, typeof(PlayerReward));
            list.Add(item);
        }

        return list;
    }

    /// <summary>
    /// Both counts are written by the native call through ref; the bool result is passed straight
    /// back, so callers should check it before trusting the values.
    /// </summary>
    public bool getSlotNum(ref int play_num, ref int reset_num)
    {
        return ClientImport.getSlotNum(local_client_id_, ref play_num, ref reset_num);
    }

    /// <summary>
    /// Works like getSlotNum but fills the maxima for the given level.
    /// </summary>
    public bool getSlotMaxNum(int level, ref int play_num, ref int reset_num)
    {
        return ClientImport.getSlotMaxNum(local_client_id_, level, ref play_num, ref reset_num);
    }

    /// <summary>
    /// The native call fills up to five pointers in p and also writes ex_para. Its return is the
    /// number of filled slots.
    /// </summary>
    public int getRoundDropRewardByType(byte type, ref byte ex_para, ref List<PlayerReward> reward_list)
    {
        IntPtr[] p = new IntPtr[5];
        int ret = ClientImport.getRoundDropRewardByType(local_client_id_, type, ref ex_para, p);
        // reward_list is replaced before the range check, so callers always get a non-null list,
        // even on failure.
        reward_list = new List<PlayerReward>();
        // A count outside 1 to 5 returns -1 and leaves the list empty. On success the method
        // returns 1 rather than the count, and zero pointers within the count are skipped.
        if (ret <= 0 || ret > 5)
        {
            return -1;
        }
        for (int i = 0; i < ret; i++)
        {
            if (p[i] == IntPtr.Zero)
            {
                continue;
            }
            PlayerReward reward = (PlayerReward)Marshal.PtrToStructure(p[i], typeof(PlayerReward));
            reward_list.Add(reward);
        }

        return 1;
    }

	/// <summary>
	/// Returns null when the dungeon id has no native entry.
	/// </summary>
	public static Dungeon_Info getDungeonInfo(int id)
	{
		IntPtr p = ClientImport.getDungeonInfo( id );
		
		if(p == IntPtr.Zero)
		{
			return null;
		}
		Dungeon_Info item = ( Dungeon_Info )Marshal.PtrToStructure( p, typeof(Dungeon_Info) );
		return item;
	}

	public static List<Dungeon_Monster> getDungeonMonstersList(int id)
	{
		List<Dungeon_Monster> list = new List<Dungeon_Monster>();
		
		// No count call exists here, so a fixed 50 indices are probed and zero pointers are
		// skipped.
		for (int i = 0; i < 50; ++i)
		{
			IntPtr p = ClientImport.getDungeonMonster( id, i );
			if(p == IntPtr.Zero)
			{
				continue;
			}
			Dungeon_Monster item = ( Dungeon_Monster )Marshal.PtrToStructure( p, typeof(Dungeon_Monster) );
			
			// A monster whose field_id_ is 0 is dropped as well, so only rows with a non-zero
			// field id reach the list.
			if( item.field_id_ == 0)
			{
				continue;
			}
			
			list.Add( item );
		}
		
		return list;
	}

	/// <summary>
	/// Uses a count-then-index loop like getTeamPartnerList, skipping zero pointers.
	/// </summary>
	public static List<Dungeon_Warrior> getDungeonWarriorsList(int id)
	{
		List<Dungeon_Warrior> list = new List<Dungeon_Warrior>();
		
		int count = ClientImport.getDungeonWarriorCount( id );
		for (int i = 0; i < count; ++i)
		{
			IntPtr p = ClientImport.getDungeonWarrior( id, i );
			if(p == IntPtr.Zero)
			{
				continue;
			}
			Dungeon_Warrior item = ( Dungeon_Warrior )Marshal.PtrToStructure( p, typeof(Dungeon_Warrior) );
			list.Add( item );
		}
		
		return list;
	}

	/// <summary>
	/// Returns null when the dungeon has no boss entry.
	/// </summary>
	public static Dungeon_Boss getDungeonBoss(int dungeonId)
	{
		Dungeon_Boss boss = null;
		IntPtr p = ClientImport.getDungeonBoss(dungeonId);
		if( p == IntPtr.Zero)
		{
			return null;
		}
		boss = (Dungeon_Boss)Marshal.PtrToStructure( p, typeof(Dungeon_Boss) );
		
		return boss;
	}

	/// <summary>
	/// Returns null when the dungeon has no stats entry.
	/// </summary>
	public static Dungeon_Stats getDungeonStats(int dungeonId)
	{
		Dungeon_Stats stats = null;
		IntPtr p = ClientImport.getDungeonStats(dungeonId);
		if( p == IntPtr.Zero)
		{
			return null;
		}
		stats = (Dungeon_Stats)Marshal.PtrToStructure( p, typeof(Dungeon_Stats) );
		
		return stats;
	}

	/// <summary>
	/// Returns null when the player id has no native entry.
	/// </summary>
	public static SPersonalInfo_Pack getPersonalInfo(Int64 p_id)
	{
		IntPtr p = ClientImport.getPersonalInfo( p_id );
		
		if(p == IntPtr.Zero)
		{
			return null;
		}
		SPersonalInfo_Pack item = ( SPersonalInfo_Pack )Marshal.PtrToStructure( p, typeof(SPersonalInfo_Pack) );
		return item;
	}

	/// <summary>
	/// The card count and each card are keyed by both player id and army, so the same army value
	/// must be used for both calls; zero pointers are skipped.
	/// </summary>
	public static List<PersonCardDetail> getPersonalLineupList(Int64 p_id, byte army)
	{
		List<PersonCardDetail> list = new List<PersonCardDetail>();
		int count = ClientImport.getPersonalLineupCardNum( p_id, army );
		for (int i = 0; i < count; ++i)
		{
			IntPtr p = ClientImport.getPersonalLineupCard( p_id, army, i );
			if(p == IntPtr.Zero)
			{
				continue;
			}
			PersonCardDetail item = ( PersonCardDetail )Marshal.PtrToStructure( p, typeof(PersonCardDetail) );
			list.Add( item );
		}
		
		return list;
	}

	/// <summary>
	/// Checks the field against this client's own progress through local_client_id_.
	/// </summary>
	public bool fightFieldPassed(int field_id)
	{
		bool ret = ClientImport.fightFieldPassed( this.local_client_id_, field_id );
		
		return ret;
	}

    /// <summary>
    /// The native call writes reputation and fills up to six reward pointers, returning how many it
    /// filled.
    /// </summary>
    public List<PlayerReward> getChallegeEverydayReward(byte guid, ref int reputation)
    {
        IntPtr[] p = new IntPtr[6];
        int ret = ClientImport.getChallegeEverydayReward(guid, ref reputation, p);
        List<PlayerReward> list = new List<PlayerReward>();
        // A count outside 1 to 6 gives an empty list instead of an error code, unlike
        // getRoundDropRewardByType.
        if (ret <= 0 || ret > 6)
        {
            return list;
        }
        for (int i = 0; i < ret; i++)
        {
            if (p[i] == IntPtr.Zero)
            {
                continue;
            }
            PlayerReward card_para = (PlayerReward)Marshal.PtrToStructure(p[i], typeof(PlayerReward));
            list.Add(card_para);
        }

        return list;
    }

	/// <summary>
	/// Returns the native float for this client and scene type as is.
	/// </summary>
	public float getEnhanceParama(byte scene_type)
	{
		float ret = ClientImport.getEnhanceParama( this.local_client_id_, scene_type );
		
		return ret;
	}

	/// <summary>
	/// 获取QQ特权物品信息
	/// </summary>
	public QQAwardGroup getQQVipAwardCell( int type )
	{
		// The group keeps its default values when the native call fails. The six-slot buffer has a
		// fixed layout: slots 0 to 2 are strings and slots 3 to 5 are rewards.
		QQAwardGroup group = new QQAwardGroup ();
		IntPtr[] p = new IntPtr[ 6 ];
		if(ClientImport.getQQVipAwardItem(type, p ))
		{
			// Each slot is checked on its own, so a missing string leaves that field at its
			// default while the other slots are still read.
			if (p[0] != IntPtr.Zero)
			{
				group.new_title = Marshal.PtrToStringAnsi(p[0]);
			}
			if (p[1] != IntPtr.Zero)
			{
				group.privilege_title = Marshal.PtrToStringAnsi(p[1]);
			}
			if (p[2] != IntPtr.Zero)
			{
				group.privilege_des = Marshal.PtrToStringAnsi(p[2]);
			}

			// Rewards are appended in slot order 3, 4, 5, skipping empty slots, so the list holds
			// between zero and three entries.
			if (p[3] != IntPtr.Zero)
			{
				group.m_award_list.Add( ( PlayerReward )Marshal.PtrToStructure( p[3], typeof(PlayerReward) ) );
				
			}
			if (p[4] != IntPtr.Zero)
			{
				group.m_award_list.Add( ( PlayerReward )Marshal.PtrToStructure( p[4], typeof(PlayerReward) ) );
				
			}
			if (p[5] != IntPtr.Zero)
			{
				group.m_award_list.Add( ( PlayerReward )Marshal.PtrToStructure( p[5], typeof(PlayerReward) ) );
				
			}

		}


		return group;
	}

	public MiniGameData getSceneGameCell(int type)
	{
		MiniGameData item = new MiniGameData ();
		// Slots 0 to 3 carry plain integers packed into the pointer values rather than addresses,
		// so they are read with ToInt32 and never dereferenced.
		IntPtr[] p = new IntPtr[ 10 ];
		if(ClientImport.getSceneGameItem(type, p ))
		{
			item.m_type = p[ 0 ].ToInt32();
			item.m_duration = p[ 1 ].ToInt32();
			item.m_moneyType = p[ 2 ].ToInt32();
			item.m_moneyCount = p[ 3 ].ToInt32();

			// Slots 4 to 8 are ANSI string pointers; a zero slot leaves that field unset.
			if (p[4] != IntPtr.Zero)
			{
				item.game_name = Marshal.PtrToStringAnsi(p[4]);
			}

			if (p[5] != IntPtr.Zero)
			{
				item.game_icon = Marshal.PtrToStringAnsi(p[5]);
			}

			if (p[6] != IntPtr.Zero)
			{
				item.game_desc = Marshal.PtrToStringAnsi(p[6]);
			}

			if (p[7] != IntPtr.Zero)
			{
				item.game_name_img = Marshal.PtrToStringAnsi(p[7]);
			}

			if (p[8] != IntPtr.Zero)
			{
				item.game_desc_img = Marshal.PtrToStringAnsi(p[8]);
			}
		}


		return item;
	}

    public WeaponQualityItem getWeaponQualityCell(int type)
    {
        WeaponQualityItem item = new WeaponQualityItem();
        // The native call gets a 50-slot buffer, but only slot 0 is read, as the whole structure.
        IntPtr[] p = new IntPtr[50];
        if (ClientImport.getWeaponQualityItem(type, p))
        {
            // Replaces the default item with the marshalled copy. The three calls after it run on
            // that copy, so they happen only when the native lookup succeeds.
            item = (WeaponQualityItem)Marshal.PtrToStructure(p[0], typeof(WeaponQualityItem));
            item.getItemCost();
            item.getAttrs();
            item.getSoaringCost();

        }

        return item;

    }

    /// <summary>
    /// Slot positions come from WeaponTalentAttr.EIdx, so the buffer layout and that enum must stay
    /// in step. The 50-slot buffer must also cover IDX_TALENT_ATTR_END.
    /// </summary>
    public WeaponTalentAttr getWeaponTalentCell(int type, int line_idx, int attr_idx)
    {
        WeaponTalentAttr item = new WeaponTalentAttr();
        IntPtr[] p = new IntPtr[50];
        if (ClientImport.getWeaponTalentItem(type, line_idx, attr_idx, p))
        {
            if (p[(int)WeaponTalentAttr.EIdx.IDX_TALENT_NAME] != IntPtr.Zero)
            {
                item.m_attr_name = Marshal.PtrToStringAnsi(p[(int)WeaponTalentAttr.EIdx.IDX_TALENT_NAME]);
            }
            // The operator slot holds an integer value rather than an address, so it is read with
            // ToInt32.
            item.m_attr_oper = p[(int)WeaponTalentAttr.EIdx.IDX_TALENT_OPERATOR].ToInt32();
            if (p[(int)WeaponTalentAttr.EIdx.IDX_TALENT_DESC] != IntPtr.Zero)
            {
                item.m_attr_desc = Marshal.PtrToStringAnsi(p[(int)WeaponTalentAttr.EIdx.IDX_TALENT_DESC]);
            }
            // Attribute levels fill the slots from ATTR_START up to, but not including, ATTR_END,
            // and reading stops at the first zero slot.
            for (int i = (int)WeaponTalentAttr.EIdx.IDX_TALENT_ATTR_START; i < (int)WeaponTalentAttr.EIdx.IDX_TALENT_ATTR_END; i++)
            {
                if (p[i] == IntPtr.Zero)
                {
                    break;
                }
                WeaponTalentAttrLevel attr_level = (WeaponTalentAttrLevel)Marshal.PtrToStructure(p[i], typeof(WeaponTalentAttrLevel));
                item.m_attr_list.Add(attr_level);
            }

        }

        return item;

    }

	///小游戏奖励cell

	public List<PlayerReward> getSceneGameRewardCell(int type, int level, int result)
	{
		List<PlayerReward> list = new List<PlayerReward>();
		IntPtr[] p = new IntPtr[ 6 ];
		// All six slots are scanned whatever their order, and zero pointers are skipped.
		if(ClientImport.getSceneGameReward(type, level, result, p ))
		{
			for (int i = 0; i < 6; ++i)
			{
				if (p[i] == IntPtr.Zero)
				{
					continue;
				}
				PlayerReward item = ( PlayerReward )Marshal.PtrToStructure( p[i], typeof(PlayerReward) );
				// Only rewards whose reward_type_ is between 0 and 36 are kept; a row with type 37
				// or above is skipped.
				if( item.reward_type_ <= -1 ||
					item.reward_type_ >= 37)
				{
					continue;
				}
				
				list.Add( item );
				
			}

		}

		return list;
	}

	/// <summary>
	/// 掉落列表cell.
	/// </summary>
	public List<PlayerReward> getAllDropItemCell(int drop_id)
	{
		List<PlayerReward> list = new List<PlayerReward>();
		int nSize = 0;
		// The native call fills three parallel arrays: p1 holds reward types, p2 ids and p3
		// counts, all sharing index i.
		int[] p1 = new int[ 10 ];
		int[] p2 = new int[ 10 ];
		int[] p3 = new int[ 10 ];

		if(ClientImport.getDropItem(drop_id, ref nSize, p1, p2, p3 ))
		{
			// nSize comes from the native side, and the extra i < 10 check keeps the loop inside
			// the ten-element arrays; if nSize is 12, for example, only 10 rewards are built.
			for (int i = 0; i < nSize && i < 10; ++i)
			{
				PlayerReward item = new PlayerReward();
				// The cast to byte keeps only the low 8 bits in an unchecked context, so a type of
				// 258 would become 2.
				item.reward_type_ = ( byte )( p1[i] );
				item.reward_id_ = p2[i];
				item.reward_count_ = p3[i];
				list.Add( item );
				
			}
			
		}
		
		return list;
	}

	///////田地信息
	/// <summary>
	/// 获取农场信息
	/// </summary>
	/// <param name="player_db_id">玩家数据库ID</param>
	public List<FarmDataInfo> getFarmInfo(int player_db_id)
	{
		List<FarmDataInfo> list = new List<FarmDataInfo>();
		int nSize = 0;
		IntPtr[] p1 = new IntPtr[ 20 ];
		// Keyed by the given player database id rather than local_client_id_, so any player's farm
		// can be read. nSize entries of the 20-slot buffer are read, and zero pointers are
		// skipped.
		if(ClientImport.getFarmInfo(player_db_id, ref nSize,p1 ))
		{
			for (int i = 0; i < nSize; ++i)
			{
				if (p1[i] == IntPtr.Zero)
				{
					continue;
				}
				FarmDataInfo item = ( FarmDataInfo )Marshal.PtrToStructure( p1[i], typeof(FarmDataInfo) );
				list.Add( item );
				
			}
			
		}
		
		return list;
	}

    /////偷肥日志
    public List<StealMuckData> getStealLog()
    {
        List<StealMuckData> list = new List<StealMuckData>();
        int nSize = 0;
        IntPtr[] p1 = new IntPtr[20];
        // Uses this client's id. The first nSize slots are read and zero slots are skipped, as in
        // getFarmInfo.
        if (ClientImport.getStealLog(local_client_id_, ref nSize, p1))
        {
            for (int i = 0; i < nSize; ++i)
            {
                if (p1[i] == IntPtr.Zero)
                {
                    continue;
                }
                StealMuckData item = (StealMuckData)Marshal.PtrToStructure(p1[i], typeof(StealMuckData));
                list.Add(item);

            }

        }

        return list;
    }

    //////挨偷日志
    public List<StealMuckData> getMuckLog()
    {
        List<StealMuckData> list = new List<StealMuckData>();
        int nSize = 0;
        IntPtr[] p1 = new IntPtr[20];
        // Works like getStealLog but reads the other log; both produce StealMuckData entries.
        if (ClientImport.getMuckLog(local_client_id_, ref nSize, p1))
        {
            for (int i = 0; i < nSize; ++i)
            {
                if (p1[i] == IntPtr.Zero)
                {
                    continue;
                }
                StealMuckData item = (StealMuckData)Marshal.PtrToStructure(p1[i], typeof(StealMuckData));
                list.Add(item);

            }

        }

        return list;
    }

    /// <summary>
    /// Reads the farm buffs for this client through the same nSize-and-buffer pattern as the logs.
    /// </summary>
    public List<SBuffData> getFarmBuff()
    {
        List<SBuffData> list = new List<SBuffData>();
        int nSize = 0;
        IntPtr[] p1 = new IntPtr[20];
        if (ClientImport.getFarmBuffer(local_client_id_, ref nSize, p1))
        {
            for (int i = 0; i < nSize; ++i)
            {
                if (p1[i] == IntPtr.Zero)
                {
                    continue;
                }
                SBuffData item = (SBuffData)Marshal.PtrToStructure(p1[i], typeof(SBuffData));
                list.Add(item);

            }

        }

        return list;
    }

    //配置文件
    public static SFarmBuffer getFarmBufferTable(int nID)
    {
        SFarmBuffer pData = null;
        // Static table lookup by row id; returns null when the row is missing.
        IntPtr p = ClientImport.getFarmBufferTable(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (SFarmBuffer)Marshal.PtrToStructure(p, typeof(SFarmBuffer));

        return pData;
    }

    /// <summary>
    /// Static config lookup by nID; returns null when no row exists.
    /// </summary>
    public static SFarmConfig getFarmConfigData(int nID)
    {
        SFarmConfig pData = null;
        IntPtr p = ClientImport.getFarmConfigData(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (SFarmConfig)Marshal.PtrToStructure(p, typeof(SFarmConfig));

        return pData;
    }

    /// <summary>
    /// Passes through the native count of config rows; getFarmConfigData is still looked up by nID
    /// and can return null.
    /// </summary>
    public static int getFarmConfigSize()
    {
        return ClientImport.getFarmConfigSize();
    }

    /// <summary>
    /// Static plant-table lookup; returns null when no row exists.
    /// </summary>
    public static FarmData getFarmPlantsData(int nID)
    {
        FarmData pData = null;
        IntPtr p = ClientImport.getFarmPlantsData(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (FarmData)Marshal.PtrToStructure(p, typeof(FarmData));

        return pData;
    }

    public static int getFarmPlantsSize()
    {
        return ClientImport.getFarmPlantsSize();
    }
    /// <summary>
    /// Static, but reads game_client_.local_client_id_, so game_client_ must be set before any of
    /// these South helpers that need a client id are called.
    /// </summary>
    public static int getCurFightingStatus()
    {
        return ClientImport.getCurFightingStatus(game_client_.local_client_id_);
    }

    public static int getSouthArmyForm()
    {
        return ClientImport.getSouthArmyForm(game_client_.local_client_id_);
    }

    /// <summary>
    /// Writes nothing itself; the native call fills nSecectRandom and status for the given battle
    /// index through the ref parameters.
    /// </summary>
    public static void getSouthSecret(int nBattleIndex, ref int nSecectRandom, ref byte status)
    {
        ClientImport.getSouthSecret(game_client_.local_client_id_, nBattleIndex, ref nSecectRandom, ref status);
    }

    /// <summary>
    /// Static table lookup with no client id; returns null when nID has no row.
    /// </summary>
    public static SouthSecretRandom getSouthSecretRandom(int nID)
    {
        SouthSecretRandom pData = null;
        IntPtr p = ClientImport.getSouthSecretRandom(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (SouthSecretRandom)Marshal.PtrToStructure(p, typeof(SouthSecretRandom));

        return pData;
    }

    /// <summary>
    /// Unlike the other South table lookups, this one is scoped to the current client's id as well
    /// as nID.
    /// </summary>
    public static SouthArchData getSouthArchData(int nID)
    {
        SouthArchData pData = null;
        IntPtr p = ClientImport.getSouthArchData(game_client_.local_client_id_, nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (SouthArchData)Marshal.PtrToStructure(p, typeof(SouthArchData));

        return pData;
    }

    /// <summary>
    /// Static lookup by nID; returns null when the row is missing.
    /// </summary>
    public static SouthAchment getSouthAchmentData(int nID)
    {
        SouthAchment pData = null;
        IntPtr p = ClientImport.getSouthAchmentData(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (SouthAchment)Marshal.PtrToStructure(p, typeof(SouthAchment));

        return pData;
    }

    /// <summary>
    /// Passes through the native row count for the achievement table.
    /// </summary>
    public static int getSouthAchmentSize()
    {
        return ClientImport.getSouthAchmentSize();
    }

    /// <summary>
    /// Static lookup by nID; returns null when the row is missing.
    /// </summary>
    public static SSouthAttack getSouthAttackData(int nID)
    {
        SSouthAttack pData = null;
        IntPtr p = ClientImport.getSouthAttackData(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (SSouthAttack)Marshal.PtrToStructure(p, typeof(SSouthAttack));

        return pData;
    }

    public static int getSouthAttackSize()
    {
        return ClientImport.getSouthAttackSize();
    }

    /// <summary>
    /// Returns how many rewards were unpacked. A negative native result gives 0 with an empty,
    /// non-null list.
    /// </summary>
    public static int getSouthAttackReward(int field_id, ref List<PlayerReward> rewards)
    {
        int experience_result,reputation_result;
        experience_result = reputation_result = 0;
        IntPtr[] reward = new IntPtr[10];
        rewards = new List<PlayerReward>();

        // The native call fills up to ten reward pointers and returns the count; each of the first
        // ret slots is marshalled without a zero check.
        int ret = ClientImport.getSouthAttackReward(field_id, ref experience_result, ref reputation_result, reward);
        if (ret < 0)
        {
            return 0;
        }
        for (int i = 0; i < ret; ++i)
        {
            PlayerReward card_para = (PlayerReward)Marshal.PtrToStructure(reward[i], typeof(PlayerReward));
            rewards.Add(card_para);
        }

        return ret;
    }

    /// <summary>
    /// An instance method, though it passes no client id; returns null when field_sid is unknown.
    /// </summary>
    public SFightFieldData getSouthField(int field_sid)
    {
        IntPtr p = ClientImport.getSouthField(field_sid);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        SFightFieldData item = (SFightFieldData)Marshal.PtrToStructure(p, typeof(SFightFieldData));
        return item;
    }

    public static int getSouthAttackRewardSize()
    {
        return ClientImport.getSouthAttackRewardSize();
    }

    /// <summary>
    /// Scoped to this client through local_client_id_; returns null when the battle has no data.
    /// </summary>
    public SouthData getSouthData(int nBattle)
    {
        SouthData pData = null;
        IntPtr p = ClientImport.getSouthData(local_client_id_, nBattle);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (SouthData)Marshal.PtrToStructure(p, typeof(SouthData));
        return pData;
    }

    /// <summary>
    /// Same lookup pattern as getSouthData, applied to the trunk data for this client and battle.
    /// </summary>
    public SouthTrunkData getSouthTrunkData(int nBattle)
    {
        SouthTrunkData pData = null;
        IntPtr p = ClientImport.getSouthTrunkData(local_client_id_, nBattle);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (SouthTrunkData)Marshal.PtrToStructure(p, typeof(SouthTrunkData));
        return pData;
    }
    //////////家族事件记录
    public int getFamilyProcess(out List<FamilyProcess> data)
    {
        IntPtr[] reward = new IntPtr[40];
        data = new List<FamilyProcess>();
        int nCount = 0;
        // The native return value is ignored and the count is read only from nCount. Up to 40
        // event pointers are placed in reward, which here holds family events.
        ClientImport.getFamilyProcess(local_client_id_, ref nCount, reward);

        // A negative count returns 0 with data already set to an empty list; otherwise the first
        // nCount slots are marshalled without zero checks.
        if (nCount < 0)
            return 0;
        for (int i = 0; i < nCount; ++i)
        {
            FamilyProcess item = (FamilyProcess)Marshal.PtrToStructure(reward[i], typeof(FamilyProcess));
            data.Add(item);
        }

        return nCount;
    }
    /// <summary>
    /// Static lookup by nID; returns null when the level row is missing.
    /// </summary>
    public static GeneralLevelData getLoyalLevelData(int nID)
    {
        GeneralLevelData pData = null;
        IntPtr p = ClientImport.getLoyalLevelData(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (GeneralLevelData)Marshal.PtrToStructure(p, typeof(GeneralLevelData));

        return pData;
    }

    /// <summary>
    /// Copies the stage and both gender fields into a new CLoyalField. The five pointers in
    /// m_sReard are then followed one by one, and zero slots are skipped, so items holds zero to
    /// five rewards.
    /// </summary>
    public static CLoyalField getLoyalData(int nID)
    {
        CLoyalField cData = new CLoyalField();
        LoyalField pData = null;
        IntPtr p = ClientImport.getLoyalData(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (LoyalField)Marshal.PtrToStructure(p, typeof(LoyalField));
        cData.m_nStage = pData.m_nStage;
        cData.male = pData.male;
        cData.famale = pData.famale;
        cData.items = new List<LoyalReward>();
        for (int i = 0; i < 5; ++i )
        {
            if (pData.m_sReard[i] == IntPtr.Zero)
            {
                continue;
            }
            LoyalReward item = (LoyalReward)Marshal.PtrToStructure(pData.m_sReard[i], typeof(LoyalReward));
            cData.items.Add(item);

        }

        return cData;
    }

    /// <summary>
    /// Flattens the native team row into GeneralTeamData. Up to three gift pointers fill the
    /// numbered general, food and icon fields.
    /// </summary>
    public static GeneralTeamData getLoyalTeamData(int nID)
    {
        GeneralTeamData cData = new GeneralTeamData();
        LoyalTeamField pData = null;
        IntPtr p = ClientImport.getLoyalTeamData(nID);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        pData = (LoyalTeamField)Marshal.PtrToStructure(p, typeof(LoyalTeamField));
        cData.groupId = pData.m_nGroup;
        cData.teamId = pData.m_nTeam;
        cData.teamName = pData.teamName;
        for (int i = 0; i < 3; ++i)
        {
            if (pData.m_sGenGift[i] == IntPtr.Zero)
            {
                continue;
            }
            GeneralGift item = (GeneralGift)Marshal.PtrToStructure(pData.m_sGenGift[i], typeof(GeneralGift));

            // The slot index picks which numbered fields are filled, so a skipped slot leaves its
            // set at default values. Icons are stored as the ToString of m_nIcon.
            if (i == 0)
            {
                cData.genrralId1 = item.m_nGeneral;
                cData.foodId1 = item.m_nGift;
                cData.foodIcon1 = item.m_nIcon.ToString();
            }
            else if (i == 1)
            {
                cData.genrralId2 = item.m_nGeneral;
                cData.foodId2 = item.m_nGift;
                cData.foodIcon2 = item.m_nIcon.ToString();
            }
            else if (i == 2)
            {
                cData.genrralId3 = item.m_nGeneral;
                cData.foodId3 = item.m_nGift;
                cData.foodIcon3 = item.m_nIcon.ToString();
            }
        }

        return cData;
    }

    /// <summary>
    /// Passes through the native counts of the three loyalty tables.
    /// </summary>
    public static int getLoyalLevelDataCount()
    {
        return ClientImport.getLoyalLevelDataCount();
    }

    public static int getLoyalDataCount()
    {
        return ClientImport.getLoyalDataCount();
    }

    public static int getLoyalTeamDataCount()
    {
        return ClientImport.getLoyalTeamDataCount();
    }

    public static SFateData getFateData(int card_id, int index, int level)
    {
        IntPtr p = ClientImport.getFateData(card_id, index, level);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        SFateData item = (SFateData)Marshal.PtrToStructure(p, typeof(SFateData));
        return item;
    }

    public static SAttributeField getCardAttrData(int guid, int star)
    {
        IntPtr p = ClientImport.getCardAttrData(guid, star);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        SAttributeField item = (SAttributeField)Marshal.PtrToStructure(p, typeof(SAttributeField));
        return item;
    }

    /// <summary>
    /// Any positive native result counts as true; zero or negative gives false.
    /// </summary>
    public static bool isFieldNeedLockAccelerate(int scene_type)
    {
        return ClientImport.isFieldNeedLockAccelerate(scene_type) > 0;
    }

    /// <summary>
    /// Scans all six slots for the given rank type and value, skipping zero pointers; when the
    /// native call fails, an empty list is returned.
    /// </summary>
    public List<PlayerReward> getFightRankReward(int type, int value)
    {
        List<PlayerReward> lReward = new List<PlayerReward>();

       IntPtr[] p = new IntPtr[6];
        if (ClientImport.getFightRankReward(type, value, p))
        {
            for (int i = 0; i < 6; ++i)
            {
                if (p[i] == IntPtr.Zero)
                {
                    continue;
                }
                PlayerReward card_para = (PlayerReward)Marshal.PtrToStructure(p[i], typeof(PlayerReward));

                lReward.Add(card_para);

            }

        }

        return lReward;
    }
}
