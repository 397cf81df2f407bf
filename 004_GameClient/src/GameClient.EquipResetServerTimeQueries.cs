/*
 * Bridges the game UI to a native game core and keeps the client-side session state that the UI
 * reads. Equipment and reward lookups call ClientImport, treat IntPtr.Zero as "no entry" and
 * otherwise copy the native record into a new managed object. Equipment actions are sent as
 * space-separated text commands through setCommand. Instance methods read and mutate shared fields
 * such as client_units_, wait_dialogs_, delay_unit_state_ and m_addTimesData, which
 * resetGameClient re-creates. Time helpers derive server time from the local clock plus
 * server_time_offset_.
 */
using System.Collections.Generic;
using System;
using System.Runtime.InteropServices;
using System.Text;
using UnityEngine;

public abstract partial class GameClient
{
    public static GameClient game_client_ = null;
    /// <summary>
    /// Seconds until the next play point arrives; getNextPointTime and getAllPointTime add it
    /// directly as a seconds offset.
    /// </summary>
    public static double player_point_cd_ = 0;
    public static int player_point_last_level_ = 0;
    public static int player_point_last_max_ = 0;

    public static string[] unitPropsDict_ = new string[100];
    public static Dictionary<string, int> unitPropsIndexes_ = null;
    public static Dictionary<string, string> Prefix_Name_Map = new Dictionary<string, string>();
    public static int client_load_state_ = 0;
    public static int load_file_index_ = -1;
    public static int load_file_max_ = 0;
    public static bool USE_NETSESSION = true;
	static Dictionary<int, SEnhancePromotion> enhance_promotion_data_map_ = new Dictionary<int, SEnhancePromotion>();    
    /// <summary>
    /// Returns null when the native side has no record for equip_id; otherwise
    /// Marshal.PtrToStructure builds a fresh managed copy, so editing the result does not change
    /// native data.
    /// </summary>
    public static SEquipConf getEquipConf(int equip_id)
    {
        var ptr = ClientImport.getSEquipConf(equip_id);
        if (ptr == IntPtr.Zero)
            return null;

        SEquipConf data = (SEquipConf)Marshal.PtrToStructure(ptr, typeof(SEquipConf));
        return data;
    }
    /// <summary>
    /// Same null-or-copy pattern as getEquipConf, keyed by equipment id and strengthen level.
    /// </summary>
    public static SEquipStrengthen getEquipStrengthenByID(int equip_id, int level)
    {
        var ptr = ClientImport.getSEquipStrengthenByID(equip_id, level);
        if (ptr == IntPtr.Zero)
            return null;

        SEquipStrengthen data = (SEquipStrengthen)Marshal.PtrToStructure(ptr, typeof(SEquipStrengthen));
        return data;
    }
    /// <summary>
    /// Same null-or-copy pattern, keyed by equipment id and the level at which a break is
    /// performed.
    /// </summary>
    public static SEquipStrengthenBreak getEquipStrengthenBreakByID(int equip_id, int level)
    {
        var ptr = ClientImport.getSEquipStrengthenBreakByID(equip_id, level);
        if (ptr == IntPtr.Zero)
            return null;

        SEquipStrengthenBreak data = (SEquipStrengthenBreak)Marshal.PtrToStructure(ptr, typeof(SEquipStrengthenBreak));
        return data;
    }
    /// <summary>
    /// Same null-or-copy pattern, keyed by equipment id and star count.
    /// </summary>
    public static SEquipAwaken getEquipAwakenByID(int equip_id, int star)
    {
        var ptr = ClientImport.getSEquipAwakenByID(equip_id, star);
        if (ptr == IntPtr.Zero)
            return null;

        SEquipAwaken data = (SEquipAwaken)Marshal.PtrToStructure(ptr, typeof(SEquipAwaken));
        return data;
    }
    /// <summary>
    /// The attribute value is computed entirely on the native side from id, level, star and
    /// attribute index; nothing is cached here.
    /// </summary>
    public static float calcEquipAttr(int equip_id, byte level, byte star, int attr_index)
    {
        return ClientImport.calcSEquipAttr(equip_id, level, star, attr_index);
    }
	/// <summary>
	/// Each argument is appended in order with single spaces, e.g. (12, 3, 40, 1) sends
	/// "equipStrengthen 12 3 40 1"; the receiver parses by position, so argument order must not
	/// change.
	/// </summary>
	public static void sendEquipStrengthenMessage(int card_id, byte equip_slot, byte cur_level, int time)
	{
		GameClient.setCommand("equipStrengthen " + card_id + " " + equip_slot + " " + cur_level + " " + time);
	}

	public static void sendEquipStrengthenBreakMessage(int card_id, byte equip_slot, byte cur_level)
	{
		GameClient.setCommand("equipStrengthenBreak " + card_id + " " + equip_slot + " " + cur_level);
	}

	/// <summary>
	/// Writes the fixed fields, then the item count, then each key/value pair, e.g. (7, 2, 10, 350,
	/// {101:3}) gives "equipFeedExp 7 2 10 350 1 101 3". The count lets the reader know how many
	/// pairs follow, and the pairs appear in dictionary enumeration order.
	/// </summary>
	public static void sendEquipFeedExpMessage(int card_id, byte equip_slot, byte cur_level, int cur_exp, Dictionary<int, int> items)
	{
        string msg = "equipFeedExp " + card_id + " " + equip_slot + " " + cur_level + " " + cur_exp;
        msg += " " + items.Count;
        foreach( KeyValuePair<int, int> pair in items)
        {
            msg += " " + pair.Key + " " + pair.Value;
        }
		GameClient.setCommand(msg);
	}

	public static void sendEquipAwakenMessage(int card_id, byte equip_slot, byte cur_star)
	{
		GameClient.setCommand("equipAwaken " + card_id + " " + equip_slot + " " + cur_star);
	}

	public static void sendEquipDropStarMessage(int card_id, byte equip_slot, byte cur_star)
	{
		GameClient.setCommand("equipDropStar " + card_id + " " + equip_slot + " " + cur_star);
	}

	/// <summary>
	/// Writes the card id, the number of entries, then each byte pair in list order, e.g.
	/// [(1,5),(2,6)] for card 9 gives "equipStrengthenAll 9 2 1 5 2 6".
	/// </summary>
	public static void sendEquipStrengthenAllMessage(int card_id, List<KeyValuePair<byte, byte>> equips)
	{
		string msg = "equipStrengthenAll " + card_id;
		msg += " " + equips.Count;
		foreach (KeyValuePair<byte, byte> pair in equips)
		{
			msg += " " + pair.Key + " " + pair.Value;
		}
		GameClient.setCommand(msg);
	}

	/// <summary>
	/// Same layout as sendEquipStrengthenAllMessage under a different command word.
	/// </summary>
	public static void sendEquipStrengthenBreakAllMessage(int card_id, List<KeyValuePair<byte, byte>> equips)
	{
		string msg = "equipStrengthenBreakAll " + card_id;
		msg += " " + equips.Count;
		foreach (KeyValuePair<byte, byte> pair in equips)
		{
			msg += " " + pair.Key + " " + pair.Value;
		}
		GameClient.setCommand(msg);
	}
    /// <summary>
    /// Returns a field's own open flag only while the global open_flag is false; when the global
    /// flag is set, or the field has no entry, the result is false.
    /// </summary>
    public bool GetAddTimesActivityState(int field_type)
    {
		if (m_addTimesData != null && !m_addTimesData.open_flag && m_addTimesData.field_types != null && m_addTimesData.field_types.ContainsKey(field_type))
		{
			return (m_addTimesData.field_types[field_type].open_flag_ == 1);
		}
		return false;
    }
    public bool GetAddTimesActivityState()
    {
        return m_addTimesData.open_flag;
    }
    /// <summary>
    /// Returns 0 unless the global flag or the field's own flag is on and the field has an entry.
    /// The value returned is the entry's mulitiple_flag_, which GetAddTimesDailyMax treats as 1 for
    /// "multiply" and anything else for "add".
    /// </summary>
    public int getRestCounts(int fieldtype)
    {
        int count = 0;
        if (m_addTimesData == null)
        {
            return count;
        }
        if (!m_addTimesData.open_flag && !GetAddTimesActivityState(fieldtype))
        {
            return count;
        }
        if (m_addTimesData.field_types == null)
        {
            return count;
        }

        if (m_addTimesData.field_types.ContainsKey(fieldtype))
        {
            count = m_addTimesData.field_types[fieldtype].mulitiple_flag_;
        }

        return count;
    }
    /// <summary>
    /// Starts from the field's own daily maximum and applies the activity bonus only when the
    /// global open_flag is set and the field has an entry. A daily maximum outside 0..1000 falls
    /// back to 1. Example: daily max 5 with multiple_ 2 under flag 1 gives 10; with add_times_ 3
    /// under any other flag it gives 8. A multiplier or addition outside its accepted range leaves
    /// the base value.
    /// </summary>
    public int GetAddTimesDailyMax(SFightFieldData field_data)
    {
        int nMaxTimes = 1;
        if (field_data.daily_count_max_ < 0 || field_data.daily_count_max_ > 1000)
        {
            return nMaxTimes;
        }
        nMaxTimes = field_data.daily_count_max_;
        if (m_addTimesData == null || m_addTimesData.field_types == null)
        {
            return nMaxTimes;
        }
        if (!m_addTimesData.open_flag)
        {
            return nMaxTimes;
        }

        // While the global open_flag is set, any field with its own entry takes the bonus.
        bool bInAddTimes = m_addTimesData.field_types.ContainsKey((int)field_data.field_type_);
        if (bInAddTimes)
        {
            if (m_addTimesData.field_types[(int)field_data.field_type_].mulitiple_flag_ == 1)
            {
                if (field_data.multiple_ > 0 && field_data.multiple_ < 50)
                {
                    nMaxTimes = field_data.daily_count_max_ * field_data.multiple_;
                }
            }
            else
            {
                if (field_data.add_times_ > 0 && field_data.add_times_ < UNIT_PROP_MAX)
                {
                    nMaxTimes = field_data.daily_count_max_ + field_data.add_times_;
                }
            }
        }

        return nMaxTimes;
    }
    /// <summary>
    /// Returns the instance to an idle, offline, empty state by replacing each bag, list and
    /// dictionary with a new instance, so any outside references to the old collections stop seeing
    /// updates. An open client_connect_ is closed first. net_session_ is created only when it is
    /// null, so an existing session object survives the reset.
    /// </summary>
    public void resetGameClient()
    {
        client_work_state_ = EWorkState.EWorkState_Idle;
        local_client_id_ = 0;
        item_datas_ = new Dictionary<ushort, ItemData>();
        round_count_ = 0;
        client_mode_ = EClientMode.EClientMode_OfflineDirect;
        state_variables_ = new Dictionary<string, int>();
        player_ptr_ = IntPtr.Zero;
        player_ = null;
        game_scene_ = null;
        round_unit_id_ = 0;
        item_bag_ = new GameItemBag(this);
        card_bag_ = new CardBag();
        mail_bag_ = new MailBag();
        rune_bag_ = new RuneBag(this);
        Fashion_bag_ = new FashionBag();
        wings_bag_ = new WingsBag();
        show_runes_ = new Dictionary<string, RuneInst>();
        war_soul_bag_ = new WarSoulBag();
        pet_bag_ = new PetBag();
        friend_sys_ = new FriendSystem();
        general_sys_ = new GeneralSystem();
        field_data_ = null;
        card_formation_ = new CardFormation(this);
        chat_system_ = new ChatSystem(this);
        client_cacher_ = new ClientCacher();
        quests_ = new Dictionary<int, PlayerQuest>();
        achievements = new Dictionary<byte, int>();
        branch_quests_ = new Dictionary<byte, int>();
        shop_items_ = new Dictionary<byte, List<SShopRefreshedItem>>();
        shop_notify_ = new List<byte>();
        round_units_ = new List<GameClientUnit>();
        next_round_units_ = new List<GameClientUnit>();
        delay_state_flag_ = 0;
        delay_statehandlers_ = new List<DelayStateHandler>();
        delay_deadhandlers_ = new List<DelayDeadUnit>();
        delay_revivehandlers_ = new List<int>();
        delay_prophandlers_ = new List<DelayUnitPropChange>();
        delay_mopUpRewardHandlers = new List<FieldReward>();
        local_save_ = new LocalSave();
        delay_mopUpLastReward_ = null;
        close_system_ = new List<int>();
        idip_forbid_system_ = new List<IDIPForbiddenSystem>();
        activity_type_progress = new Dictionary<int, int>();
        activity_type_done = new Dictionary<int, int>();
        challege_everyday_states_ = null;
        backflow_datas_ = new Dictionary<byte, SBackflowData>();
        backflow_datas_by_value_ = new Dictionary<byte, Dictionary<byte, Dictionary<byte, SBackflowData>>>();
        backflow_credit_tips = new List<string>();
        backflow_info = new SBackflowInfo();

        // Runs in the middle of the reset and receives this instance, so it sees the fields
        // cleared above but not the ones reset below.
        commerceActMgr.resetActMgr(this);

        mine_rob_win_ = 0;
        mine_rob_money_ = 0;
        mine_rob_is_coin_ = 0;
        mine_rob_num_ = 0;
        mine_rob_user_id_ = 0;
        range_mine_players = new Dictionary<long, SMineMiner_Pack>();
        mine_player_cards_info = new Dictionary<long, int>();

        m_ucSended = 0;
        m_nTotalSec = 0;
        apply_pvp_list_ = new Dictionary<long, long>();
        receive_pvp_list_ = new Dictionary<long, Locate_PlayerInfo_Pack>();

        wait_dialogs_ = new List<WaitDialog>();
        delay_unit_state_ = 0;
        client_units_ = new Dictionary<int, GameClientUnit>();
        damage_show_infos_ = new DamageShowInfos(this);
        delay_close_field_ = 0;
        attack_recorder_ = null;
        if (client_connect_ != null)
        {
            client_connect_.Close();
            client_connect_ = null;
        }
        recv_msg_buff_ = null;
        recv_result_ = null;
        if (net_session_ == null)
        {
            net_session_ = new NetSession(this);
        }
        cur_show_skill_ = null;

        family_player_ = null;
        family_data_ = null;
        family_data_old_ = null;
        family_chests = new List<SFamily_ChestInfo>();
        family_robbers = new List<SFamily_RobberInfo>();
        team_members_ = null;
        team_info_ = null;
        svr_open_days_ = 0; 
        conquer_system_ = new ConquerSystem(this);
    }
    /// <summary>
    /// Local wall clock shifted by server_time_offset_ seconds; every server-time helper below
    /// derives from this value.
    /// </summary>
    public static DateTime server_time
    {
        get
        {
            return DateTime.Now.AddSeconds(server_time_offset_);
        }
    }

    public String DayOfWeek
    {
        get
        {
            return server_time.DayOfWeek.ToString();
        }
    }

    /// <summary>
    /// Treats nts_time as seconds after date_1970_; e.g. 86400 gives one day after that base date.
    /// </summary>
    public static DateTime getDateTime(double nts_time)
    {
        var date = date_1970_;
        return date.AddSeconds(nts_time);
    }

    /// <summary>
    /// Seconds from date_1970_ to the current server time; this is the base for the point-timer
    /// helpers.
    /// </summary>
    public static double getDateSec()
    {
        return (server_time - date_1970_).TotalSeconds;
    }

    /// <summary>
    /// Round-trips through getDateSec, so it yields the current server time expressed relative to
    /// date_1970_.
    /// </summary>
    public static DateTime getLocalDateTime()
    {
        return getDateTime(getDateSec());
    }

    /// <summary>
    /// Uses the local clock's midnight rather than server_time, then adds daily_sec; e.g. 3600
    /// gives 01:00 today on the local clock.
    /// </summary>
    public static DateTime getDateTimeFromDailySec(double daily_sec)
    {
        DateTime date = DateTime.Now;
        date -= date.TimeOfDay;
        date = date.AddSeconds(daily_sec);

        return date;
    }

    /// <summary>
    /// Routes through GameClientAdapter's static cur_local_client_id_, not an instance's
    /// local_client_id_, so the static send helpers can use it without an instance.
    /// </summary>
    public static bool setCommand(string cmd_str)
    {
        return GameClientAdapter.setCommand(GameClientAdapter.cur_local_client_id_, cmd_str);
    }

    public GameClientUnit getGameUnit(int unit_id)
    {
        if (client_units_.ContainsKey(unit_id))
            return client_units_[unit_id];

        return null;
    }
    /// <summary>
    /// Linear scan over client_units_; it returns the first unit whose corps and slot both match,
    /// or null.
    /// </summary>
    public GameClientUnit getGameUnitBySlotId(byte corps_id, byte slot_id)
    {
        foreach (var unit_data in client_units_)
        {
            if (unit_data.Value.corps_id_ == corps_id && unit_data.Value.slot_id_ == slot_id)
                return unit_data.Value;
        }
        return null;
    }    

    public int getAchievement(byte achievement_id)
    {
        if (achievements.ContainsKey(achievement_id))
            return achievements[achievement_id];

        return 0;
    }
    public int getBranch(byte achievement_id)
    {
        if (branch_quests_.ContainsKey(achievement_id))
            return branch_quests_[achievement_id];

        return 0;
    }
    public bool isPlayerCard(SCardData card_data)
    {
        return (card_data.card_sid_ == getPlayerCardSid());
    }
    /// <summary>
    /// The leader card id is LEADER_CARD_BEGIN offset by the player's profession id, so it requires
    /// player_ to be set.
    /// </summary>
    public int getPlayerCardSid()
    {
        return LEADER_CARD_BEGIN + player_.player_pro_id_;
    }
    public GameCard getPlayerGameCard()
    {
        return card_bag_.getGameCard(getPlayerCardSid());
    }

    /// <summary>
    /// Drains wait_dialogs_ in FIFO order but stops at the first entry whose unit or context unit
    /// is missing or not yet marked created (client_state_ 0), which keeps later dialogs behind it.
    /// Ids of 0 or less skip that check. Each entry is removed before HandleDialog runs.
    /// </summary>
    void tryDialog()
    {
        while (wait_dialogs_.Count > 0)
        {
            var handler = wait_dialogs_[0];
            if (handler.unit_id_ > 0)
            {
                var unit = getGameUnit(handler.unit_id_);
                if (unit == null || unit.client_state_ == 0)
                    break;
            }
            if (handler.context_id_ > 0)
            {
                var unit = getGameUnit(handler.context_id_);
                if (unit == null || unit.client_state_ == 0)
                    break;
            }

            wait_dialogs_.RemoveAt(0);
            HandleDialog(handler.dialog_data_, handler.unit_id_, handler.context_id_, handler.type_);
        }
    }
    /// <summary>
    /// Copies at most UNIT_PROP_MAX key/value pairs from local_save_ into parallel arrays and
    /// passes their count to native code; entries beyond that limit are not saved.
    /// </summary>
    public void saveNativeSaves()
    {        
        var k_strs = new string[UNIT_PROP_MAX];
        var v_strs = new string[UNIT_PROP_MAX];
        var str_count = 0;
        foreach(var kv in local_save_.nodes_)
        {
            k_strs[str_count] = kv.Key;
            v_strs[str_count] = kv.Value;
            ++str_count;
            if (str_count >= UNIT_PROP_MAX)
                break;
        }
        ClientImport.saveNativeSaves(local_client_id_, str_count, k_strs, v_strs);
    }
    public long getPlayerDBId()
    {
        return ClientImport.getPlayerDBId(local_client_id_);
    }
    /// <summary>
    /// Marks a unit as created once it is confirmed. An unknown id is answered with
    /// RemoveClientUnitCmd, and a repeat call is ignored. After marking, it unlocks unit adding on
    /// the native side and retries queued dialogs that may have been waiting for this unit.
    /// </summary>
    public void createUnitOK(int unit_id)
    {
        var unit = getGameUnit(unit_id);
        if (unit == null)
        {
            RemoveClientUnitCmd(unit_id, 0);
            return;
        }
        if (unit.client_state_ == 1)
            return;

        unit.client_state_ = 1;

        ClientImport.handleTextInput(local_client_id_, "unlockAddUnit");

        if (wait_dialogs_.Count > 0)
            tryDialog();
    }
    /// <summary>
    /// A negative stored scene id is returned as its absolute value with result 0; a non-negative
    /// id is returned as is with result 1. For example, -12 yields trunk_scene_id 12 and returns 0.
    /// </summary>
    public int getCurNormalScene(ref int trunk_scene_id, ref int trunk_node_id)
    {
        if (player_.trank_scene_id_ < 0)
        {
            trunk_scene_id = -player_.trank_scene_id_;
            trunk_node_id = player_.trunk_node_id_;
            return 0;
        }

        trunk_scene_id = player_.trank_scene_id_;
        trunk_node_id = player_.trunk_node_id_;
        return 1;
    }
    /// <summary>
    /// Same sign convention as getCurNormalScene, applied to the hard scene fields.
    /// </summary>
    public int getCurHardScene(ref int hard_scene_id, ref int hard_node_id)
    {
        if (player_.hard_scene_id_ < 0)
        {
            hard_scene_id = -player_.hard_scene_id_;
            hard_node_id = player_.hard_node_id_;
            return 0;
        }

        hard_scene_id = player_.hard_scene_id_;
        hard_node_id = player_.hard_node_id_;
        return 1;
    }

    /// <summary>
    /// Outside online mode the native send hook is cleared and a connect-OK with 1 is reported at
    /// once; only online mode opens a network connection.
    /// </summary>
    public void setClientMode(EClientMode client_mode, string ip_str, int port, EGatePlatform platform, string openId)
    {
        client_mode_ = client_mode;
		if (client_mode_ != EClientMode.EClientMode_Online)
		{
			ClientImport.setSendGameMessage(null);
			HandleConnectOKCmd(1);
		}
		else
		{ // EClientMode_Online
			initNetWork(ip_str, port, platform, openId);
		}
    }

    /// <summary>
    /// The native call fills at most 64 bytes, and only read_count of them are decoded as UTF-8.
    /// </summary>
    public string getRandName(int sex_type)
    {
        var str_buf = new byte[64];
        int read_count = ClientImport.getRandName(1, str_buf);
        return Encoding.UTF8.GetString(str_buf, 0, read_count);
    }

    public int canCastSkill(int unit_id, int skill_raw_id)
    {
        return ClientImport.canCastSkill(local_client_id_, unit_id, skill_raw_id);
    }

    public int isSkipUnitRound(int unit_id)
    {
        return ClientImport.isSkipUnitRound(local_client_id_, unit_id);
    }

    /// <summary>
    /// A val of -1 removes the key and returns -1; otherwise the value is stored, returning 1 if it
    /// replaced an existing key and 0 if it was new.
    /// </summary>
    public int setStateVariable(string key_str, int val)
    {
        var loaded = state_variables_.ContainsKey(key_str);
        if (val == -1)
        {
            if (loaded)
                state_variables_.Remove(key_str);
            return -1;
        }

        state_variables_[key_str] = val;
        return loaded ? 1 : 0;
    }

    /// <summary>
    /// Returns false with val 0 when the key is absent, so callers can tell a missing key from a
    /// stored 0.
    /// </summary>
    public bool getStateVariable(string key_str, out int val)
    {
        val = 0;
        if (!state_variables_.ContainsKey(key_str))
            return false;

        val = state_variables_[key_str];
        return true;
    }

    /// <summary>
    /// Acts only when delay_unit_state_ is exactly 2. The values 1 and anything above 2 become 3
    /// and return, and 0 does nothing. When it runs, it clears the state and re-adds each unit
    /// without a parent together with its skills. It then signals that the field is ready and
    /// applies a stored "FieldBackGround" variable if present.
    /// </summary>
    public void doDelayUnitMsg()
    {
        if (delay_unit_state_ == 0)
            return;
        if (delay_unit_state_ == 1 ||
            delay_unit_state_ > 2)
        {
            delay_unit_state_ = 3;
            return;
        }

        delay_unit_state_ = 0;
        foreach (var unit_data in client_units_)
        {
            if (unit_data.Value.parent_unit_id_ == 0)
            {
                AddClientUnitCmd(unit_data.Value.unit_id_, unit_data.Value.card_data_,
                    unit_data.Value.corps_id_, unit_data.Value.slot_id_, unit_data.Value.force_, unit_data.Value.attribute_, 0);
                if (unit_data.Value.skills_ != null)
                    HandleUnitSkillInitCmd(unit_data.Value.unit_id_, unit_data.Value.skills_.Length, unit_data.Value.skills_);
            }
        }
        //战斗UI开始显示
        HandleFieldOKCmd();
        int bk_img;
        if (getStateVariable("FieldBackGround", out bk_img))
            HandleBackgroundCmd(bk_img);
    }

    /// <summary>
    /// A null cur_show_skill_ does not count as a normal attack, so the unit's state names are
    /// still collected. States with an empty attackedName_ are skipped.
    /// </summary>
    public List<string> getAttackedState(GameClientUnit unit)
    {
        var skill_state_names = new List<string>();
        //普通攻击只显示小伤害，大伤害和反击等字符
        if (cur_show_skill_ != null && cur_show_skill_.aggression_ <= 0)
        {
            return skill_state_names;
        }

        foreach (var state_data in unit.unit_states_)
        {
            if (state_data.Value.state_data_.attackedName_.Length == 0)
                continue;

            skill_state_names.Add(state_data.Value.state_data_.attackedName_);
        }
        return skill_state_names;
    }

    /// <summary>
    /// delay_close_field_ 0 returns 0. A value of 1 is consumed and returns 1. Values of 2 or more
    /// close the field now and return 0 without clearing the value. Negative values return -1.
    /// </summary>
    public int requestCloseField()
    {
        if (delay_close_field_ == 0)
            return 0;
        if (delay_close_field_ == 1)
        {
            delay_close_field_ = 0;
            return 1;
        }
        if (delay_close_field_ >= 2)
        {
            HandleFieldCloseCmd();
            return 0;
        }
        return -1;
    }

    public DateTime getNextPointTime()
    {
        return getDateTime(getDateSec() + player_point_cd_);
    }
    /// <summary>
    /// Time until the play points are full is the cooldown for the first point plus
    /// GV_PlayerPointGrowUpHz seconds for each further point. With max 100, current 90, a 300 s
    /// interval and cd 120, that is 300*9+120 = 2820 seconds. Already full returns the current
    /// server time.
    /// </summary>
    public DateTime getAllPointTime()
    {
        if (player_.play_point_ >= getPlayerExpData(player_.player_level_).play_point_max_)
        {
            return getLocalDateTime();
        }
        else
        {
            float need_point = getPlayerExpData(player_.player_level_).play_point_max_ - player_.play_point_;
            double need_second = getGlobalVar("GV_PlayerPointGrowUpHz") * (need_point - 1.0f) + player_point_cd_;
            return getDateTime(getDateSec() + need_second);
        }
    }

    /// <summary>
    /// Integer division of the per-point seconds by 60 gives whole minutes: 300 gives 5, and 90
    /// gives 1.
    /// </summary>
    public int getOnePointTimeInterval()
    {
        int val = (int)getGlobalVar("GV_PlayerPointGrowUpHz");
        return (val / 60);
    }

    public string getBulletinBoard()
    {
        return GameClientAdapter.bulletin_board_;
    }

    public void SetBulletinBoard(string content)
    {
        GameClientAdapter.bulletin_board_ = content;
    }

    /// <summary>
    /// Read-and-clear: each field is copied out and then zeroed, so a second call returns all zeros
    /// until new results arrive.
    /// </summary>
    public void getMineRobPlayerResult(ref int is_win, ref int money, ref int is_coin, ref int num, ref long user_id)
    {
        is_win = mine_rob_win_;
        mine_rob_win_ = 0;
        money = mine_rob_money_;
        mine_rob_money_ = 0;
        is_coin = mine_rob_is_coin_;
        mine_rob_is_coin_ = 0;
        num = mine_rob_num_;
        mine_rob_num_ = 0;
        user_id = mine_rob_user_id_;
        mine_rob_user_id_ = 0;
    }

    /// <summary>
    /// Child ids are appended in call order, and that order defines the 1-based child indexes used
    /// below. An unknown parent is ignored.
    /// </summary>
    public void addUnitChildUnit(int parent_unit_id, int unit_id)
    {
        if (!client_units_.ContainsKey(parent_unit_id))
            return;
        var unit = client_units_[parent_unit_id];
        unit.child_units_.Add(unit_id);
    }

    public bool isUnitHasParentUnit(int unit_id)
    {
        if (!client_units_.ContainsKey(unit_id))
            return false;
        var unit = client_units_[unit_id];
        return (unit.parent_unit_id_ != 0);
    }

    /// <summary>
    /// child_index is 1-based. If the parent does not list this unit, IndexOf gives -1, so
    /// child_index becomes 0 while the method still returns true. A missing unit or parent returns
    /// false.
    /// </summary>
    public bool getUnitParentData(int unit_id, ref int parent_unit_id, ref int child_index)
    {
        if (!client_units_.ContainsKey(unit_id))
            return false;

        var unit = client_units_[unit_id];
        parent_unit_id = unit.parent_unit_id_;
        if (!client_units_.ContainsKey(parent_unit_id))
            return false;

        var parent_unit = client_units_[parent_unit_id];
        child_index = parent_unit.child_units_.IndexOf(unit_id) + 1;
        return true;
    }

    public bool isUnitHasChildUnit(int unit_id)
    {
        if (!client_units_.ContainsKey(unit_id))
            return false;
        var unit = client_units_[unit_id];

        return (unit.child_units_.Count > 0);
    }

    /// <summary>
    /// index is 1-based, matching getUnitParentData, so 1 returns the first child. An unknown unit
    /// or an index past the count returns 0.
    /// </summary>
    public int getUnitChildUnit(int unit_id, int index)
    {
        if (!client_units_.ContainsKey(unit_id))
            return 0;
        var unit = client_units_[unit_id];
        if (index > unit.child_units_.Count)
            return 0;
        return unit.child_units_[index - 1];
    }

    public void doStateOperation(SStateOperation state_op)
    {
        GameClientAdapter.doStateOperation(local_client_id_, state_op);
    }

    public void clearChallegeMaxReward()
    {
        client_cacher_.challege_reward_ = null;
    }
    public ChallegeMaxReward getChallegeMaxReward()
    {
        return client_cacher_.challege_reward_;
    }

    /// <summary>
    /// Same null-or-copy pattern as the equipment lookups, but scoped to this client's
    /// local_client_id_.
    /// </summary>
    public SSignInData getSignInData(int num)
    {
        var ptr = ClientImport.getSignInData(local_client_id_, num);
        if (ptr == IntPtr.Zero)
            return null;

        var data = (SSignInData)Marshal.PtrToStructure(ptr, typeof(SSignInData));
        return data;
    }

    public int getCurVipNeedMoney()
    {
        return ClientImport.getCurVipNeedMoney(local_client_id_);
    }

    public int getFriendGiftIds(int[] ids)
    {
        return ClientImport.getFriendGiftIds(ids);
    }

    public SFriendGiftData getFriendGiftData(int guid)
    {
        var ptr = ClientImport.getFriendGiftData(guid);
        if (ptr == IntPtr.Zero)
            return null;

        var data = (SFriendGiftData)Marshal.PtrToStructure(ptr, typeof(SFriendGiftData));
        return data;
    }
    public SRechargeData getRechargeData(int guid)
    {
        var ptr = ClientImport.getRechargeData(guid);
        if (ptr == IntPtr.Zero)
            return null;

        var data = (SRechargeData)Marshal.PtrToStructure(ptr, typeof(SRechargeData));
        return data;
    }

    public int getRechargeItems(int[] items)
    {
        return ClientImport.getRechargeItems(items);
    }
    /// <summary>
    /// The native call reports a purchase by returning 0, so 0 becomes true here.
    /// </summary>
    public bool getRechargeItemHadBuy(int guid)
    {
        return (ClientImport.getRechargeItemHadBuy(local_client_id_, guid) == 0);
    }

    // ChallegeMaxAwardRuleData
    public int getChallegeAwardRuleDataBeginGuid()
    {
        return ClientImport.getChallegeAwardRuleDataBeginGuid();
    }
    public int getChallegeAwardRuleDataNum()
    {
        return ClientImport.getChallegeAwardRuleDataNum();
    }
    public SChallegeAwardRuleData getChallegeAwardRuleDataByGuid(int guid)
    {
        IntPtr ptr = ClientImport.getChallegeAwardRuleDataByGuid(guid);
        if (ptr == IntPtr.Zero)
            return null;
        return (SChallegeAwardRuleData)Marshal.PtrToStructure(ptr, typeof(SChallegeAwardRuleData));
    }
    public int getMyChallegeAwardRuleDataGuid()
    {
        return ClientImport.getMyChallegeAwardRuleDataGuid(local_client_id_);
    }

    // ChallegeMaxSortReward
    public SChallegeMaxSortReward getChallegeMaxSortRewardByGuid(int guid)
    {
        IntPtr ptr = ClientImport.getChallegeMaxSortRewardByGuid(guid);
        if (ptr == IntPtr.Zero)
            return null;
        return (SChallegeMaxSortReward)Marshal.PtrToStructure(ptr, typeof(SChallegeMaxSortReward));
    }
    public int getChallegeMaxSortRewardNum()
    {
        return ClientImport.getChallegeMaxSortRewardNum();
    }
    /// <summary>
    /// A guid of 0 from the native index lookup means there is no entry and returns null.
    /// </summary>
    public SChallegeMaxSortReward getChallegeMaxSortRewardGuidByIndex(int index)
    {
        int guid = ClientImport.getChallegeMaxSortRewardGuidByIndex(index);
        if (guid == 0)
            return null;
        return getChallegeMaxSortRewardByGuid(guid);
    }
    /// <summary>
    /// The native side fills up to UNIT_PROP_MAX pointers and returns how many it wrote. Null
    /// pointers are skipped, so rewards.Count can be smaller than the returned count.
    /// </summary>
    public int getChallegeMaxSortRewardAll(out List<SChallegeMaxSortReward> rewards)
    {
        int ret = 0;
        IntPtr[] pointers = new IntPtr[UNIT_PROP_MAX];
        rewards = new List<SChallegeMaxSortReward>();

        ret = ClientImport.getChallegeMaxSortRewardAll(pointers);
        for (int i = 0; i < ret; i++)
        {
            if (pointers[i] == IntPtr.Zero)
                continue;
            SChallegeMaxSortReward data = (SChallegeMaxSortReward)Marshal.PtrToStructure(pointers[i], typeof(SChallegeMaxSortReward));
            rewards.Add(data);
        }
        return ret;
    }

    // chellege all sort reward The priod without date 
    public int getChallegeEverydayRewardAll(out List<SChallegeEverydayReward> rewards)
    {
        int ret = 0;
        IntPtr[] pointers = new IntPtr[UNIT_PROP_MAX];
        rewards = new List<SChallegeEverydayReward>();

        ret = ClientImport.getChallegeEverydayRewardAll(pointers);
        for (int i = 0; i < ret; i++)
        {
            if (pointers[i] == IntPtr.Zero)
                continue;
            SChallegeEverydayReward data = (SChallegeEverydayReward)Marshal.PtrToStructure(pointers[i], typeof(SChallegeEverydayReward));
            rewards.Add(data);
        }
        return ret;
    }

    // chellegeAchieved Reward
    public int getChallegeAchievedAwardNum()
    {
        return ClientImport.getChallegeAchievedAwardNum(local_client_id_);
    }
    /**取成就奖励数据id*/
    public int getChallegeAchievedGuidByIndex(int index, ref int guid, ref int flag)
    {
        return ClientImport.getChallegeAchievedGuidByIndex(local_client_id_, index, ref guid, ref flag);
    }

    // get All buy currency
    /* 体力购买time
     *  int buy_currency_type : SBuyCurrency 中的 e_Buy_CurrentCy_Type
     */
    public int getPlayerBuyCurrencyTime(int buy_currency_type)
    {
        return ClientImport.getPlayerBuyCurrencyTime(local_client_id_, buy_currency_type);
    }

    /* 取体力购买cost
     *  int buy_currency_type : SBuyCurrency 中的 e_Buy_CurrentCy_Type
     *  int is_serial : 是否连续购买
     *  int field_id : 副本id; -1时为主城或者养成
     *  ref byte type : 0：失败; 1: 成功
     */
    public int getPlayerBuyCurrencyCost(int buy_currency_type, int is_serial, int field_id, ref byte type)
    {
        return ClientImport.getPlayerBuyCurrencyCost(local_client_id_, buy_currency_type, is_serial, field_id, ref type);
    }

    /* 取体力购买cost
     *  int buy_currency_type : SBuyCurrency 中的 e_Buy_CurrentCy_Type
     *  int is_serial : 是否连续购买
     *  int field_id : 副本id; -1时为主城或者养成
     *  ref byte type : 0：失败; 1: 成功
     *  int discount_time : 是否限时打折默认:0 不在打折期间
     *  float discount_rate : 限时打折默认无限时打折：1.0
     */
    public int getPlayerBuyCurrencyCostWithDiscount(int buy_currency_type, int is_serial, int field_id, ref byte type, int discount_time, float discount_rate)
    {
        return ClientImport.getPlayerBuyCurrencyCostWithDiscount(local_client_id_, buy_currency_type, is_serial, field_id, ref type, discount_time, discount_rate);
    }

    /// <summary>
    /// These buy-currency wrappers forward to the native side with this client's local_client_id_,
    /// so the results reflect this client's player state.
    /// </summary>
    public int getBuyCoinSerialTime()
    {
        return ClientImport.getBuyCoinSerialTime(local_client_id_);
    }
    public int getBuyCurrencySerialTime(int buy_time, int serial_time, int buy_type)
    {
        return ClientImport.getBuyCurrencySerialTime(local_client_id_, buy_time, serial_time, buy_type);
    }
    public int getAllBuyCurrencyTime(int vip_func_type)
    {
        return ClientImport.getAllBuyCurrencyTime(local_client_id_, vip_func_type);
    }
}
