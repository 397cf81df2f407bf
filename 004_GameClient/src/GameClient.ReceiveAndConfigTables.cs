/*
 * Runs two jobs for the game client: it polls a socket read, and it turns native config-table
 * records into managed objects. recvMessage finishes one pending asynchronous read per call and
 * hands the bytes to the native message handler. It then either re-arms the read or closes the
 * stream and moves client_work_state_ into reconnect or shutdown; begin_read_flag_ and
 * recv_result_ carry the pending read between calls. Nearly every other method wraps a
 * ClientImport call that returns a native pointer. A zero pointer becomes null, and anything else
 * becomes a managed copy through Marshal.PtrToStructure. List-style getters pass a fixed-size
 * buffer, receive a count back and read at most the buffer length of entries.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Sockets;
using System.Runtime.InteropServices;

public abstract partial class GameClient {
	/// <summary>
	/// Returns false in one case only: the read failed while the client was not Running, and
	/// HandleGameClosedCmd has been called. Every other path, including early exits and a drop that
	/// starts a reconnect, returns true.
	/// </summary>
	public bool recvMessage() {
        // With USE_NETSESSION set, this socket path is skipped entirely.
        if (USE_NETSESSION) {
            return true;
        }
		// No stream access while reconnecting; the socket may already be closed.
		if(client_work_state_ == GameClient.EWorkState.EWorkState_Reconnect) {
			return true;
		}
		// A read is still in flight, so return now; calling EndRead on an incomplete result would
		// block this call until data arrives.
		if(recv_result_ != null && !recv_result_.IsCompleted) {
			return true;
		}
		NetworkStream net_stream = client_connect_.GetStream();
		bool need_reconnection = false;
		// begin_read_flag_ means a BeginRead is outstanding and its handle sits in recv_result_.
		// Without it, this call neither reads nor starts a read.
		if(begin_read_flag_) {
			try {
				// EndRead gives the number of bytes received. Zero means the remote side closed
				// the connection, and a socket error surfaces as an exception caught below.
				int numberOfBytesRead = net_stream.EndRead(recv_result_);
				writeLineLog(EGameLogLevel.EGameLogLevel_Normal, "numberOfBytesRead={0}", numberOfBytesRead);
				// Both fields are cleared before the bytes are handled, so a failure further down
				// never leaves a stale result to be ended twice.
				begin_read_flag_ = false;
				recv_result_ = null;
				if(numberOfBytesRead > 0) {
					this.last_recv_msg_ = DateTime.Now;
					// The native handler gets the shared receive buffer and only the first
					// numberOfBytesRead bytes of it; any nonzero return is treated as a broken
					// session.
					int handle_message_return = ClientImport.handleGameMessage(this.local_client_id_, this.recv_msg_buff_, numberOfBytesRead);
					if (handle_message_return != 0) {
						need_reconnection = true;
					} else {
						// The next read is armed only after a successful handle, into the same
						// buffer, for up to C.PACKET_MAX_SIZE bytes. After any failure no read is
						// pending and begin_read_flag_ stays false.
						recv_result_ = net_stream.BeginRead(recv_msg_buff_, 0, C.PACKET_MAX_SIZE, null, null);
						begin_read_flag_ = true;
					}
				} else {
					// Zero bytes read means end of stream, handled the same way as a handler
					// error.
					need_reconnection = true;
				}
			}
			catch(System.Exception exception) {
				// Any exception from EndRead, the handler or the next BeginRead leads to the same
				// reconnect-or-close decision.
				need_reconnection = true;
				writeLineLog(EGameLogLevel.EGameLogLevel_0, exception.ToString());
			}
		}
		if (need_reconnection) {
			net_stream.Close();
			// Only a Running client moves to reconnect; from any other state the drop ends the
			// game.
			if(this.client_work_state_ == GameClient.EWorkState.EWorkState_Running) {
				this.client_work_state_ = GameClient.EWorkState.EWorkState_Reconnect;
				// The retry time is five seconds past getDateSec(); for example, 1000 gives a next
				// attempt at 1005.
				this.next_try_connect_time_ = getDateSec() + 5;
				HandleNetworkDrop();
				return true;
			} else {
				HandleGameClosedCmd();
				return false;
			}
		}
		return true;
	}

	public virtual void client_tick() {
	}

	public int GetFamilyActiveOpen(int activityType) {
		return ClientImport.getFamilyActivityOpen(this.local_client_id_, activityType);
	}
	/// <summary>
	/// Packs r into bits 0–7, g into bits 8–15 and b into bits 16–23; for example, r=0x12, g=0x34,
	/// b=0x56 gives 0x563412. Inputs are not masked, so the three parts stay separate only when
	/// each is within 0–255.
	/// </summary>
	public int serialRGB(int r, int g, int b) {
		return b << 16 | g << 8 | r;
	}
	/// <summary>
	/// Inverse of serialRGB: 0x563412 gives r=0x12, g=0x34 and b=0x56 through the byte masks and
	/// shifts. Bits above 23 are dropped.
	/// </summary>
	public void unserialRGB(int rgb, ref int r, ref int g, ref int b) {
		r = rgb & 255;
		g = (rgb & 65280) >> 8;
		b = (rgb & 0xFF0000) >> 16;
	} 	


	/// <summary>
	/// Returns its argument unchanged, so callers such as transSkillStateData get back the same
	/// strings.
	/// </summary>
	public string transToUTF8(string wstr) {
		return wstr;
	}

	/// <summary>
	/// A null input returns null. Otherwise the string is encoded as UTF-16 little-endian bytes,
	/// cut at the first zero byte, and that prefix is decoded as UTF-8.
	/// </summary>
	public static string _transToUTF8(string wstr) {
		if (wstr == null) {
			return null;
		}
		byte[] bs = Encoding.Unicode.GetBytes(wstr);

		int len = 0;
		for (; len < bs.Length; ++len) {
			if (bs[len] == 0) {
				break;
			}
		}
		return Encoding.UTF8.GetString(bs, 0, len);
	}

	/// <summary>
	/// Passes each of the three name fields through transToUTF8 and writes the result back into the
	/// same fields.
	/// </summary>
	public void transSkillStateData(SSkillStateData state_data) {
		state_data.damageName_ = this.transToUTF8(state_data.damageName_);
		state_data.stateName_ = this.transToUTF8(state_data.stateName_);
		state_data.attackedName_ = this.transToUTF8(state_data.attackedName_);
	} 

	/// <summary>
	/// Two native lookups, scene id to scene name and then scene name plus node to field, return
	/// field_id_. A missing scene or missing node both give 0.
	/// </summary>
	public int getFieldSidBySceneNode(int scene_id, int node_id) {
		SSceneData scene_data = this.getSceneData(scene_id);
		if (scene_data == null) {
			return 0;
		}
		SFightFieldData node_data = this.getNodeField(scene_data.sceneName_, node_id);
		if (node_data == null) {
			return 0;
		}
		return node_data.field_id_;
	}

	/// <summary>
	/// Looks the field up natively by scene name and node id; a zero pointer returns null, and
	/// otherwise a managed copy of the record is built from native memory.
	/// </summary>
	public SFightFieldData getNodeField(string scene_name, int node_id) {
		IntPtr field_ptr = ClientImport.getSNodeField(scene_name, node_id);
		if(field_ptr == IntPtr.Zero) {
			return null;
		}
		SFightFieldData field_data = (SFightFieldData)Marshal.PtrToStructure(field_ptr, typeof(SFightFieldData));
		return field_data;
	} 

	/// <summary>
	/// Same pattern as getNodeField but keyed by the field id alone.
	/// </summary>
	public SFightFieldData getFieldData(int field_sid) {
		IntPtr field_ptr = ClientImport.getSFightField(field_sid);
		if(field_ptr == IntPtr.Zero) {
			return null;
		}
		SFightFieldData field_data = (SFightFieldData)Marshal.PtrToStructure(field_ptr, typeof(SFightFieldData));
		return field_data;
	} 

	/// <summary>
	/// Keyed by card id plus a one-byte rank. This method and the next two differ only in which
	/// native table they read.
	/// </summary>
	public SOfficialRankData getOfficialRankData(int card_id, byte official_rank) {
		IntPtr rank_ptr = ClientImport.getSOfficialRankData(card_id, official_rank);
		if(rank_ptr == IntPtr.Zero) {
			return null;
		}
		SOfficialRankData rank_data = (SOfficialRankData)Marshal.PtrToStructure(rank_ptr, typeof(SOfficialRankData));
		return rank_data;
	} 

	public SOfficialRankUp getOfficialRankUp(int card_id, byte official_rank) {
		IntPtr rank_up_ptr = ClientImport.getSOfficialRankUp(card_id, official_rank);
		if(rank_up_ptr == IntPtr.Zero) {
			return null;
		}
		SOfficialRankUp rank_up_data = (SOfficialRankUp)Marshal.PtrToStructure(rank_up_ptr, typeof(SOfficialRankUp));
		return rank_up_data;
	} 

	public SOfficialRankProp getOfficialRankProp(int card_id, byte official_rank) {
		IntPtr rank_prop_ptr = ClientImport.getSOfficialRankProp(card_id, official_rank);
		if(rank_prop_ptr == IntPtr.Zero) {
			return null;
		}
		SOfficialRankProp rank_prop_data = (SOfficialRankProp)Marshal.PtrToStructure(rank_prop_ptr, typeof(SOfficialRankProp));
		return rank_prop_data;
	} 

	/// <summary>
	/// Per-level lookup; a level with no row returns null.
	/// </summary>
	public SPlayerExpData getPlayerExpData(int level) {
		IntPtr p_ptr = ClientImport.getSPlayerExpData(level);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SPlayerExpData data = (SPlayerExpData)Marshal.PtrToStructure(p_ptr, typeof(SPlayerExpData));
		return data;
	} 

	public SCardExpData getCardExpData(int level) {
		IntPtr p_ptr = ClientImport.getSCardExpData(level);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SCardExpData data = (SCardExpData)Marshal.PtrToStructure(p_ptr, typeof(SCardExpData));
		return data;
	} 

	public SCardData getCardData(int card_sid) {
		IntPtr card_ptr = ClientImport.getSCardData(card_sid);
		if(card_ptr == IntPtr.Zero) {
			return null;
		}
		SCardData card = (SCardData)Marshal.PtrToStructure(card_ptr, typeof(SCardData));
		return card;
	} 

	/// <summary>
	/// Keyed by card id like getCardData but read from a separate native table.
	/// </summary>
	public AIExData getAIExData(int card_sid) {
		IntPtr card_ptr = ClientImport.getAIExData(card_sid);
		if(card_ptr == IntPtr.Zero) {
			return null;
		}
		AIExData card = (AIExData)Marshal.PtrToStructure(card_ptr, typeof(AIExData));
		return card;
	} 

	/// <summary>
	/// The count is computed natively for this client's own state, not read from a static table.
	/// </summary>
	public int getCardCanLevelUpMaxNum(int card_sid) {
		return ClientImport.getCardCanLevelUpMaxNum(local_client_id_, card_sid);
	}


	public SCardStarData getCardStarData(byte star_level) {
		IntPtr star_ptr = ClientImport.getSCardStarData(star_level);
		if(star_ptr == IntPtr.Zero) {
			return null;
		}
		SCardStarData star_data = (SCardStarData)Marshal.PtrToStructure(star_ptr, typeof(SCardStarData));
		return star_data;
	} 

	/// <summary>
	/// Any native result above zero counts as true. The two ref values are filled by the native
	/// call for the next star level.
	/// </summary>
	public bool getCardStarStatus(int card_sid, byte cur_star_level, ref int next_star_fragment, ref int next_star_coin) {
		return ClientImport.getCardStarStatus(card_sid, cur_star_level, ref next_star_fragment, ref next_star_coin) > 0 ? true : false;
	}

	/// <summary>
	/// The native call fills parallel arrays, so poses[i] is the slot of card ids[i], and the count
	/// is capped at the 20-entry buffer. Cards missing from card_bag_ are skipped. A repeated
	/// position keeps the last card, because the indexer overwrites.
	/// </summary>
	public Dictionary<int, GameCard> getArmyFormation(byte army_formation_id) {
		int[] ids = new int[20];
		int[] poses = new int[20];
		int num = ClientImport.getSArmyFormation(this.local_client_id_, army_formation_id, poses, ids);
		Dictionary<int, GameCard> find_cards = new Dictionary<int, GameCard>();
		if (num == 0) {
			return find_cards;
		}
		for (int i = 0; i < num && i < 20; ++i) {
			GameCard card = this.card_bag_.getGameCard(ids[i]);
			if (card != null) {
				find_cards[poses[i]] = card;
			}
		}
		return find_cards;
	} 

	/// <summary>
	/// Appends up to 12 targets to the caller's list without clearing it first, so the list must
	/// already exist. The native count arrives through target_ptrs_num, and the native return code
	/// is passed back unchanged.
	/// </summary>
	public int getSkillTargets(int unit_id, int skill_id, ref List<SSkillTarget> targets) {
		IntPtr[] target_ptrs = new IntPtr[12];
		int target_ptrs_num = 0;
		int ret = ClientImport.getSkillTargets(this.local_client_id_, unit_id, skill_id, ref target_ptrs_num, target_ptrs);
		for (int i = 0; i < target_ptrs_num && i < 12; ++i) {
			targets.Add((SSkillTarget)Marshal.PtrToStructure(target_ptrs[i], typeof(SSkillTarget)));
		}
		return ret;
	}
	/// <summary>
	/// Fetches a unit's buff block for this client; a unit with no buff data gives null.
	/// </summary>
	public SkillBuffData getUnitBuffData(int uint_id) {
		IntPtr unit_buff_ptr = ClientImport.getBuffInfo(this.local_client_id_, uint_id);
		if(unit_buff_ptr == IntPtr.Zero) {
			return null;
		}
		SkillBuffData unit_buff = (SkillBuffData)Marshal.PtrToStructure(unit_buff_ptr, typeof(SkillBuffData));
		return unit_buff;
	} 
	/// <summary>
	/// Returns a 10-slot array filled from the start until the first zero state pointer. Later
	/// slots stay null, so callers must stop at the first null rather than rely on Length.
	/// </summary>
	public BuffStateData[] getUnitBuffStateData(int uint_id) {
		IntPtr unit_buff_ptr = ClientImport.getBuffInfo(this.local_client_id_, uint_id);
		if(unit_buff_ptr == IntPtr.Zero) {
			return null;
		}
		SkillBuffData unit_buff = (SkillBuffData)Marshal.PtrToStructure(unit_buff_ptr, typeof(SkillBuffData));
		BuffStateData[] buff_states = new BuffStateData[10];
		for(int i = 0; i < 10; ++i) {
			if(unit_buff.m_buffSate[i] != System.IntPtr.Zero) {
				buff_states[i] = (BuffStateData)Marshal.PtrToStructure(unit_buff.m_buffSate[i], typeof(BuffStateData));
			} else {
				break;
			}
		}
		return buff_states;
	} 

	/// <summary>
	/// Copies at most 64 reward records. The first num pointers are dereferenced without a zero
	/// check, so the native side must fill each of them.
	/// </summary>
	public List<PlayerReward> getRewards(int quest_id) {
		List<PlayerReward> rewards_to = new List<PlayerReward>();
		IntPtr[] reward_list = new IntPtr[64];
		int num = ClientImport.getQuestReward(this.local_client_id_, quest_id, reward_list);
		for(int i = 0; i < num && i < 64; ++i) {
			PlayerReward to = (PlayerReward)Marshal.PtrToStructure(reward_list[i], typeof(PlayerReward));
			rewards_to.Add(to);
		}
		return rewards_to;
	}

	public string getQuestDesc(int quest_id) {
		IntPtr desc_ptr = ClientImport.getQuestDesc(this.local_client_id_, quest_id);
		// Marshal.PtrToStringAnsi returns null for a zero pointer, so an unknown quest gives a
		// null description.
		string desc = Marshal.PtrToStringAnsi(desc_ptr);
		return desc;
	}

	/// <summary>
	/// Builds a 20-slot array that ends at the first zero pointer or at the first story whose
	/// method_name_ is null; that story's slot is reset to null. Unused trailing slots stay null.
	/// </summary>
	public SGeneralStory[] getGeneralStoryList(ESceneType scene_type) {
		IntPtr story_ptr = ClientImport.getGeneralStory(this.local_client_id_, (int)scene_type);
		if(story_ptr == System.IntPtr.Zero) {
			return null;
		}
		GeneralStory story = (GeneralStory)Marshal.PtrToStructure(story_ptr, typeof(GeneralStory));
		SGeneralStory[] story_list = new SGeneralStory[20];
		for(int i = 0; i < 20; ++i) {
			if(story.story_list_[i] == System.IntPtr.Zero) {
				break;
			}
			story_list[i] = (SGeneralStory)Marshal.PtrToStructure(story.story_list_[i], typeof(SGeneralStory));
			if (story_list[i].method_name_ == null) {
				story_list[i] = null;
				break;
			}
		}
		return story_list;
	}

	public int getGeneralStoryOpenChestCost(string scene_name, int field_id, int times) {
		return ClientImport.getGeneralStoryOpenChestCost(this.local_client_id_, scene_name, field_id, times);
	}

	public int getGeneralStoryPassedLayerCount() {
		return ClientImport.getGeneralStoryPassedLayerCount(this.local_client_id_);
	}

	/// <summary>
	/// From here on, most getters are static and take no client id, so they read shared tables
	/// rather than per-client state.
	/// </summary>
	public static SChallegePlayer getChallegeInfo() {
		IntPtr p_ptr = ClientImport.getChallegeInfo();
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SChallegePlayer d = (SChallegePlayer)Marshal.PtrToStructure(p_ptr, typeof(SChallegePlayer));
		return d;
	} 

	public static SFightRankConfig getFightRankConfig(string t) {
		IntPtr p_ptr = ClientImport.getFightRankConfig(t);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SFightRankConfig d = (SFightRankConfig)Marshal.PtrToStructure(p_ptr, typeof(SFightRankConfig));
		return d;
	} 

	public static SSpurtActivityItem getSpurtGiftData(int guid) {
		IntPtr p_ptr = ClientImport.getSpurtGiftData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SSpurtActivityItem d = (SSpurtActivityItem)Marshal.PtrToStructure(p_ptr, typeof(SSpurtActivityItem));
		return d;
	}

	/// <summary>
	/// An instance method, unlike its siblings, with a buffer sized by TABLE_MAX_NUM instead of
	/// 500. The ids are copied in the order the native call wrote them.
	/// </summary>
	public List<int> getSpurtGiftDataIds() {
		int[] datas = new int[TABLE_MAX_NUM];
		for(int i = 0; i < TABLE_MAX_NUM; ++ i) 
		     datas[i] = 0;
		
		List<int> ids = new List<int>();
		int num = ClientImport.getSpurtGiftDataIds(datas);
		for (int i = 0; i < num; ++i) {
			ids.Add(datas[i]);			
		}
		return ids;
	}

	public static SFortuneGift_Reward getFortuneGiftData(int guid) {
		IntPtr p_ptr = ClientImport.getFortuneGiftData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SFortuneGift_Reward d = (SFortuneGift_Reward)Marshal.PtrToStructure(p_ptr, typeof(SFortuneGift_Reward));
		return d;
	}

	/// <summary>
	/// An id list for getFortuneGiftData: the native call writes ids into the 500-slot buffer and
	/// returns how many, and at most 500 are copied.
	/// </summary>
	public static List<int> getFortuneGiftDataIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getFortuneGiftDataIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	public static SSingleConsumeUnitData getSingleConsumeData(int guid) {
		IntPtr p_ptr = ClientImport.getSingleConsumeData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SSingleConsumeUnitData d = (SSingleConsumeUnitData)Marshal.PtrToStructure(p_ptr, typeof(SSingleConsumeUnitData));
		return d;
	}

	public static List<int> getSingleConsumeDataIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getSingleConsumeDataIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	public static SConsumeGiftUnitData getConsumeGiftData(int guid) {
		IntPtr p_ptr = ClientImport.getConsumeGiftData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SConsumeGiftUnitData d = (SConsumeGiftUnitData)Marshal.PtrToStructure(p_ptr, typeof(SConsumeGiftUnitData));
		return d;
	}

	public static List<int> getConsumeGiftDataIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getConsumeGiftDataIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	public static SDailyVipActivityUnitData getDailyVipData(int guid) {
		IntPtr p_ptr = ClientImport.getDailyVipData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SDailyVipActivityUnitData d = (SDailyVipActivityUnitData)Marshal.PtrToStructure(p_ptr, typeof(SDailyVipActivityUnitData));
		return d;
	}

	public static List<int> getDailyVipDataIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getDailyVipDataIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	/// <summary>
	/// A new list each call holding up to 500 records, in the order the native side returned them.
	/// </summary>
	public static List<SGroupPurchaseConfigInfo> getGroupPurchaseDatas() {
        IntPtr[] datas = new IntPtr[500];
        var arrlist = new List<SGroupPurchaseConfigInfo>();
        for (int i = 0, count = ClientImport.getGroupPurchaseDatas(datas); i < count && i < 500; ++i)
        {
            var to = (SGroupPurchaseConfigInfo)Marshal.PtrToStructure(datas[i], typeof(SGroupPurchaseConfigInfo));
            arrlist.Add(to);
		}
		return arrlist;
	}

    public static List<STimeGodCardData> getTimeGodCardDatas()
    {
        IntPtr[] datas = new IntPtr[500];
        var arrlist = new List<STimeGodCardData>();
        for (int i = 0, count = ClientImport.getTimeGodCardDatas(datas); i < count && i < 500; ++i)
        {
            var to = (STimeGodCardData)Marshal.PtrToStructure(datas[i], typeof(STimeGodCardData));
            arrlist.Add(to);
        }
        return arrlist;
    }

    public static List<SCollectMasterData> getCollectMasterDatas()
    {
        IntPtr[] datas = new IntPtr[500];
        var arrlist = new List<SCollectMasterData>();
        for (int i = 0, count = ClientImport.getCollectMasterDatas(datas); i < count && i < 500; ++i)
        {
            var to = (SCollectMasterData)Marshal.PtrToStructure(datas[i], typeof(SCollectMasterData));
            arrlist.Add(to);
        }
        return arrlist;
    }

    public static List<SRedPacketRebate> getRedPacketRebateDatas()
    {
        IntPtr[] datas = new IntPtr[500];
        var arrlist = new List<SRedPacketRebate>();
        for (int i = 0, count = ClientImport.getRedPacketRebateDatas(datas); i < count && i < 500; ++i)
        {
            var to = (SRedPacketRebate)Marshal.PtrToStructure(datas[i], typeof(SRedPacketRebate));
            arrlist.Add(to);
        }
        return arrlist;
    }

    public static List<STimeLimitDiscount> getTimeLimitDiscountDatas()
    {
        IntPtr[] datas = new IntPtr[500];
        var arrlist = new List<STimeLimitDiscount>();
        for (int i = 0, count = ClientImport.getTimeLimitDiscountDatas(datas); i < count && i < 500; ++i)
        {
            var to = (STimeLimitDiscount)Marshal.PtrToStructure(datas[i], typeof(STimeLimitDiscount));
            arrlist.Add(to);
        }
        return arrlist;
    }

    /// <summary>
    /// Unlike the list getters, this clears and refills the shared static
    /// enhance_promotion_data_map_ and returns that same instance. A dictionary from an earlier
    /// call therefore changes too, and Dictionary.Add throws ArgumentException if two records share
    /// an id_.
    /// </summary>
    public static Dictionary<int, SEnhancePromotion> getEnhancePromotionDatas()
    {
        IntPtr[] datas = new IntPtr[500];
        enhance_promotion_data_map_.Clear();
        for (int i = 0, count = ClientImport.getEnhancePromotionDatas(datas); i < count && i < 500; ++i)
        {
            var to = (SEnhancePromotion)Marshal.PtrToStructure(datas[i], typeof(SEnhancePromotion));
            enhance_promotion_data_map_.Add(to.id_,to);
        }
        return enhance_promotion_data_map_;
    }

	/// <summary>
	/// Groups records by mainType_ and then by secondType_, keeping native order within each list.
	/// For example, items typed (1,2), (1,2) and (1,3) become {1: {2: [first, second], 3:
	/// [third]}}.
	/// </summary>
	public static Dictionary<int, Dictionary<int, List<SCarnivalItemsData>>> getCarnivalItemDatas()
	{
		var main_types2main = new Dictionary<int, Dictionary<int, List<SCarnivalItemsData>>>();

		IntPtr[] datas = new IntPtr[500];
		for (int i = 0, count = ClientImport.getCarnivalItemDatas(datas); i < count && i < 500; ++i)
		{
			var to = (SCarnivalItemsData)Marshal.PtrToStructure(datas[i], typeof(SCarnivalItemsData));
			if (!main_types2main.ContainsKey(to.mainType_))
			{
				main_types2main[to.mainType_] = new Dictionary<int, List<SCarnivalItemsData>>();
			}

			if (!main_types2main[to.mainType_].ContainsKey(to.secondType_))
			{
				main_types2main[to.mainType_][to.secondType_] = new List<SCarnivalItemsData>();
			}

			main_types2main[to.mainType_][to.secondType_].Add(to);
		}
		return main_types2main;
	}

	/// <summary>
	/// Reads into a single-slot buffer and returns the first record, or null when the native count
	/// is zero.
	/// </summary>
	public static SCarnivalConfigData getCarnivalConfigData()
	{
		IntPtr[] datas = new IntPtr[1];
		int count = ClientImport.getCarnivalConfigData(datas);
		for (int i = 0; i < count && i < datas.Length; ++i)
		{
			var to = (SCarnivalConfigData)Marshal.PtrToStructure(datas[i], typeof(SCarnivalConfigData));
			return to;
		}
		return null;
	}



/// <summary>
/// The same two-level grouping as getCarnivalItemDatas, applied to the holiday table.
/// </summary>
public static Dictionary<int, Dictionary<int, List<SHolidayCarnivalItemsData>>> getHolidayCarnivalItemDatas()
{
var main_types2main = new Dictionary<int, Dictionary<int, List<SHolidayCarnivalItemsData>>>();

IntPtr[] datas = new IntPtr[500];
for (int i = 0, count = ClientImport.getHolidayCarnivalItemDatas(datas); i < count && i < 500; ++i)
{
var to = (SHolidayCarnivalItemsData)Marshal.PtrToStructure(datas[i], typeof(SHolidayCarnivalItemsData));
if (!main_types2main.ContainsKey(to.mainType_))
{
main_types2main[to.mainType_] = new Dictionary<int, List<SHolidayCarnivalItemsData>>();
}
if (!main_types2main[to.mainType_].ContainsKey(to.secondType_))
{
main_types2main[to.mainType_][to.secondType_] = new List<SHolidayCarnivalItemsData>();
}
main_types2main[to.mainType_][to.secondType_].Add(to);
}
return main_types2main;
}

/// <summary>
/// Returns every config record, up to the 500-slot buffer, in native order rather than only the
/// first one.
/// </summary>
public static List<SHolidayCarnivalConfigData> getHolidayCarnivalConfigData()
{
IntPtr[] datas = new IntPtr[500];
var id_list = new List<SHolidayCarnivalConfigData>();
int count = ClientImport.getHolidayCarnivalConfigData(datas);
for (int i = 0; i < count && i < datas.Length; ++i)
{
var to = (SHolidayCarnivalConfigData)Marshal.PtrToStructure(datas[i], typeof(SHolidayCarnivalConfigData));
id_list.Add(to);
}
return id_list;
}

	/// <summary>
	/// A guid lookup paired with the id list below, which gives the guids this table holds.
	/// </summary>
	public static SDropRankRewardData getDropRankRewardData(int guid) {
		IntPtr p_ptr = ClientImport.getDropRankRewardData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SDropRankRewardData d = (SDropRankRewardData)Marshal.PtrToStructure(p_ptr, typeof(SDropRankRewardData));
		return d;
	}

	public static List<int> getDropRankRewardDataIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getDropRankRewardDataIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	/// <summary>
	/// Item-level counterpart of getDropRankRewardData, keyed the same way.
	/// </summary>
	public static SDropRankItemData getDropRankItem(int guid) {
		IntPtr p_ptr = ClientImport.getDropRankItem(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SDropRankItemData d = (SDropRankItemData)Marshal.PtrToStructure(p_ptr, typeof(SDropRankItemData));
		return d;
	}

	public static List<int> getDropRankItemIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getDropRankItemIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	/// <summary>
	/// Cost rows of the senior chest, kept separate from the item rows fetched by
	/// getSeniorChestItem.
	/// </summary>
	public static SSeniorChestCostItem getSeniorChestCostData(int guid) {
		IntPtr p_ptr = ClientImport.getSeniorChestCostData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SSeniorChestCostItem d = (SSeniorChestCostItem)Marshal.PtrToStructure(p_ptr, typeof(SSeniorChestCostItem));
		return d;
	}

	public static List<int> getSeniorChestCostDataIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getSeniorChestCostDataIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	public static SSeniorChestItem getSeniorChestItem(int guid) {
		IntPtr p_ptr = ClientImport.getSeniorChestItem(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SSeniorChestItem d = (SSeniorChestItem)Marshal.PtrToStructure(p_ptr, typeof(SSeniorChestItem));
		return d;
	}

	public static List<int> getSeniorChestItemIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getSeniorChestItemIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	/// <summary>
	/// A record lookup by guid; a missing guid gives null.
	/// </summary>
	public static SShareGiftRewards getShareAGiftData(int guid) {
		IntPtr p_ptr = ClientImport.getShareAGiftData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SShareGiftRewards d = (SShareGiftRewards)Marshal.PtrToStructure(p_ptr, typeof(SShareGiftRewards));
		return d;
	}

	public static List<int> getShareAGiftDataIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getShareAGiftDataIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	/// <summary>
	/// Monthly card rows, fetched one at a time by the guids from getMonthCardItemIds.
	/// </summary>
	public static SMonthCardItem getMonthCardItem(int guid) {
		IntPtr p_ptr = ClientImport.getMonthCardItem(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SMonthCardItem d = (SMonthCardItem)Marshal.PtrToStructure(p_ptr, typeof(SMonthCardItem));
		return d;
	}

	public static List<int> getMonthCardItemIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getMonthCardItemIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}



	/// <summary>
	/// An online-reward entry by guid, with getOnlineRewardDataIds listing the valid guids.
	/// </summary>
	public static SOnlineRewardActivityItem getOnlineRewardData(int guid) {
		IntPtr p_ptr = ClientImport.getOnlineRewardData(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SOnlineRewardActivityItem d = (SOnlineRewardActivityItem)Marshal.PtrToStructure(p_ptr, typeof(SOnlineRewardActivityItem));
		return d;
	}

	public static List<int> getOnlineRewardDataIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getOnlineRewardDataIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	/// <summary>
	/// Keyed by day rather than guid; a day without a row gives null.
	/// </summary>
	public static SDailyDiscountDayItem getSDailyDiscountDayItem(int day) {
		IntPtr p_ptr = ClientImport.getSDailyDiscountDayItem(day);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SDailyDiscountDayItem d = (SDailyDiscountDayItem)Marshal.PtrToStructure(p_ptr, typeof(SDailyDiscountDayItem));
		return d;
	}

	public static List<int> getSDailyDiscountDayItemIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getSDailyDiscountDayItemIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}

	/// <summary>
	/// Detail rows of the daily discount, looked up by guid; the ids come from
	/// getSDailyDiscountDetailItemIds.
	/// </summary>
	public static SDailyDiscountDetailItem getSDailyDiscountDetailItem(int guid) {
		IntPtr p_ptr = ClientImport.getSDailyDiscountDetailItem(guid);
		if(p_ptr == System.IntPtr.Zero) {
			return null;
		}
		SDailyDiscountDetailItem d = (SDailyDiscountDetailItem)Marshal.PtrToStructure(p_ptr, typeof(SDailyDiscountDetailItem));
		return d;
	}

	/// <summary>
	/// Copies at most 500 detail ids in the order the native call wrote them.
	/// </summary>
	public static List<int> getSDailyDiscountDetailItemIds() {
		int[] datas = new int[500];
		List<int> ids = new List<int>();
		int num = ClientImport.getSDailyDiscountDetailItemIds(datas);
		for (int i = 0; i < num && i < 500; ++i) {
			ids.Add(datas[i]);
		}
		return ids;
	}
}
