/*
 * Defines the shared base of a game client as an abstract class that holds public constants for
 * item ids, scene id ranges and size limits, a large set of mostly public fields, and a long list
 * of abstract handler methods. The fields hold account, player, inventory, battle-round, social,
 * activity and socket state. No method here has a body, so a concrete subclass must override every
 * abstract member before it can be instantiated. The handlers only fix signatures; what each does,
 * and in what order they run, is decided by the subclass and its callers. Many reference-type
 * fields have no initializer and read as null until something assigns them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Net.Sockets;

using UnityEngine;

public abstract partial class GameClient 
{
	
	/// <summary>
	/// Public const values are copied into every caller at compile time, so a changed value here
	/// reaches code in another assembly only after that assembly is rebuilt.
	/// </summary>
	public const int UNIT_PROP_MAX = 100;
    /// <summary>
    /// Declared as int, unlike the ushort item constants below, so it compares with int values
    /// without a cast.
    /// </summary>
    public const int LEADER_CARD_BEGIN = 1989;

    /// <summary>
    /// The four constants 30013 to 30016 are consecutive. Stepping by one from LOWER_EXP_DAN to
    /// SUPER_EXP_DAN inclusive visits exactly four ids.
    /// </summary>
    public const ushort LOWER_EXP_DAN = 30013;
    public const ushort MID_EXP_DAN = 30014;
    public const ushort ADVANCED_EXP_DAN = 30015;
    public const ushort SUPER_EXP_DAN = 30016;

    /// <summary>
    /// MOP_UP_VOUCHER, 30017, is the id right after SUPER_EXP_DAN. An inclusive range test from
    /// LOWER_EXP_DAN to SUPER_EXP_DAN therefore does not match it.
    /// </summary>
    public const ushort MOP_UP_VOUCHER = 30017;

    /// <summary>
    /// The scene id bounds leave no gap between groups: normal ends at 200 and hard begins at 201.
    /// For example, 250 is above NORMAL_SCENEID_MAX and within 201..300.
    /// </summary>
    public const ushort NORMAL_SCENEID_MAX = 200;
    public const ushort HARD_SCENEID_MIN = 201;
    public const ushort HARD_SCENEID_MAX = 300;
    /// <summary>
    /// The activity group spans 301..400, 100 ids, the same width as the hard group.
    /// </summary>
    public const ushort ACTIVITY_SCENEID_MIN = 301;
    public const ushort ACTIVITY_SCENEID_MAX = 400;

    /// <summary>
    /// This group spans 401..450, 50 ids, half the width of the two groups before it. It starts
    /// right after ACTIVITY_SCENEID_MAX.
    /// </summary>
    public const ushort ACTIVITY_SKILL_SCENEID_MIN = 401;
    public const ushort ACTIVITY_SKILL_SCENEID_MAX = 450;

    /// <summary>
    /// 4001 is well above every bound declared above, so no test against those ranges matches it,
    /// and it has to be compared on its own.
    /// </summary>
    public const ushort EXPEDITION_SCENE_ID = 4001;


    /// <summary>
    /// If both ends count, the range 1001..1003 holds three ids, and ACT_POINT_ID_MAIN is its
    /// lowest.
    /// </summary>
    public const ushort ACT_POINT_ID_MAIN = 1001;
    public const ushort ACT_POINT_ID_MAX = 1003;

    /// <summary>
    /// The pet items 30055 to 30058 are consecutive, like the earlier EXP_DAN group, and all of
    /// them fit in a ushort, whose maximum is 65535.
    /// </summary>
    public const ushort LOWER_PET_EXP_DAN = 30055;
    public const ushort MID_PET_EXP_DAN = 30056;
    public const ushort ADVANCED_PET_EXP_DAN = 30057;
    public const ushort SUPER_PET_EXP_DAN = 30058;

    /// <summary>
    /// MONSTER_SOUL, 30059, directly follows SUPER_PET_EXP_DAN. An inclusive test from
    /// LOWER_PET_EXP_DAN to SUPER_PET_EXP_DAN excludes it.
    /// </summary>
    public const ushort MONSTER_SOUL = 30059;

    /// <summary>
    /// UInt16 is the same type as ushort, so 512 sits well inside its 0..65535 range.
    /// </summary>
    public const UInt16 TABLE_MAX_NUM    = 512;

    public const int MAX_FATE_NUM = 6;

    //通用
    public const int MAX_REWARD = 5;

     // 组队人数
    public const int MAX_TEAM_GENERAL = 3;

    /// <summary>
    /// Typed by a nested class of GameClient and left without an initializer, so it reads as null
    /// until assigned.
    /// </summary>
    public GameClient.CommerceActivityManager commerceActMgr;
    /// <summary>
    /// These path fields are static, so they are shared by every GameClient instance. An assignment
    /// made through one client is seen by all of them.
    /// </summary>
    public static string rd_path_;
    public static string rd_pre_path_;       // prefix path
    public static string wr_path_;

    /// <summary>
    /// Static DateTime fields with no initializer hold default(DateTime) until assigned. The two
    /// static doubles below start at 0.0.
    /// </summary>
    public static DateTime base_date_;
    public static DateTime date_1970_;
    public static double zone_offset_;
    public static double server_time_offset_;

    /// <summary>
    /// An enum field with no initializer starts at the EWorkState member whose value is 0, or at
    /// plain 0 if no member has that value.
    /// </summary>
    public GameClient.EWorkState client_work_state_;

	// client network connection
	public int local_client_id_;							// connection id
	/// <summary>
	/// These account strings start as null, not as empty text, until something assigns them.
	/// </summary>
	public string account_name_;							// account name
	public string account_pwd_;								// account pwd

    // item datas
    public Dictionary<UInt16, GameClient.ItemData> item_datas_;

    //战斗中的数据
    public int round_count_;
    /// <summary>
    /// Together with round_count_, these ints start at 0 when the object is built.
    /// </summary>
    public int round_unit_id_;

	// game data
	public EClientMode client_mode_;						// client mode 
	/// <summary>
	/// Built with the default string comparer, such a dictionary matches keys by exact,
	/// case-sensitive ordinal text. It is null here until assigned.
	/// </summary>
	public Dictionary<string, int> state_variables_;		// state variables
	/// <summary>
	/// An IntPtr field starts as IntPtr.Zero. It is kept beside player_, which it does not replace.
	/// </summary>
	public IntPtr player_ptr_;							    // player data ptr
	public SUserPlayer player_;								// player data
	public GameScene game_scene_;							// scene data
	/// <summary>
	/// Has no initializer, unlike last_recv_msg_, so it holds default(DateTime) until first set.
	/// </summary>
	public DateTime last_update_time_;
    public int local_corp_id_;								// corp id of local player
    /// <summary>
    /// All the bag fields from here to war_soul_bag_ lack initializers and read as null until
    /// assigned.
    /// </summary>
    public GameItemBag item_bag_;							// item bag
	public CardBag card_bag_;								// card bag
	public PetBag pet_bag_;									// pet bag
	public MailBag mail_bag_;								// mail bag
    public RuneBag rune_bag_;								// rune bag
	public FashionBag Fashion_bag_;							// Fashion bag
	public WingsBag wings_bag_;								// wings bag
	public WarSoulBag war_soul_bag_;								// war_soul bag
	/// <summary>
	/// Keyed by string, so lookups follow the dictionary's comparer: ordinal and case-sensitive
	/// when the default comparer is used.
	/// </summary>
	public Dictionary<string, RuneInst> show_runes_;		// 查看玩家阵容上的符文

	/// <summary>
	/// Both system references are null until assigned.
	/// </summary>
	public FriendSystem friend_sys_;
	public GeneralSystem general_sys_;

    /// <summary>
    /// The field, formation, chat and cacher references below are all uninitialized here.
    /// </summary>
    public SFightFieldData field_data_;
	public CardFormation card_formation_;					// 布阵信息
	public ChatSystem chat_system_;
	public ClientCacher client_cacher_;
	/// <summary>
	/// Main quests are keyed by int, while the two dictionaries below are keyed by byte, which
	/// allows at most 256 distinct keys (0..255).
	/// </summary>
	public Dictionary<int, PlayerQuest> quests_;			// 主线quest字典
	public Dictionary<byte, int> achievements;						//成就进度
	public Dictionary<byte, int> branch_quests_;			// 支线quest字典

    /// <summary>
    /// Each byte key maps to its own list. A key can be present with an empty list or with no list
    /// at all, so check both before iterating.
    /// </summary>
    public Dictionary<byte, List<SShopRefreshedItem>> shop_items_;

	/// <summary>
	/// A list of byte values, null until assigned. It can hold duplicates because List does not
	/// check for them.
	/// </summary>
	public List<byte> shop_notify_;							// shop notify type
	/// <summary>
	/// A byte flag that starts at 0. Byte arithmetic that passes 255 wraps back to 0 in an
	/// unchecked context.
	/// </summary>
	public byte delay_state_flag_;							// delay state flag
    /// <summary>
    /// None of the delay lists from here to delay_mopUpRewardHandlers is initialized, so each must
    /// be created before Add is called on it.
    /// </summary>
    public List<DelayStateHandler> delay_statehandlers_;
    public List<DelayDeadUnit> delay_deadhandlers_;
    public List<int> delay_revivehandlers_;
    public List<DelayUnitPropChange> delay_prophandlers_;
    public List<FieldReward> delay_mopUpRewardHandlers;
    /// <summary>
    /// A single reward held apart from the delay_mopUpRewardHandlers list above, not one of its
    /// entries.
    /// </summary>
    public FieldReward delay_mopUpLastReward_;
    /// <summary>
    /// Two separate lists, one for the current round and one for the next; neither is created here.
    /// </summary>
    public List<GameClientUnit> round_units_;					// units of current round, index 0 is cur_unit
    public List<GameClientUnit> next_round_units_;				// units of next round
    /// <summary>
    /// Both of these system lists start as null.
    /// </summary>
    public List<int> close_system_;						//记录关闭的系统的guid
    public List<IDIPForbiddenSystem> idip_forbid_system_;	//记录idip的系统封禁的列表

    //------------符文好友挖矿
    public int mine_rob_win_;  //是否赢
    /// <summary>
    /// Every mine_rob_ value below is an int or long with no initializer, so each starts at 0 until
    /// assigned.
    /// </summary>
    public int mine_rob_money_; //得了多少钱
    public int mine_rob_rand_item_id_;//随机得了什么物品 id
    public int mine_rob_rand_item_num_; //随机得了什么物品 number
    public int mine_rob_is_coin_;//是得了钱还是道具
    public int mine_rob_item_id_;//得了什么物品 id
    public int mine_rob_num_;//得了什么物品 number
    /// <summary>
    /// Stored as long, as are the keys of range_mine_players and mine_player_cards_info below.
    /// </summary>
    public long mine_rob_user_id_;//抢劫玩家的id
    public long miner_db_id_;//矿主的符文id
    /// <summary>
    /// Keyed by long. Adding a key that already exists with Dictionary.Add throws, while assigning
    /// through the indexer replaces the entry.
    /// </summary>
    public Dictionary<long, SMineMiner_Pack> range_mine_players;//符文矿工
    public Dictionary<long, int> mine_player_cards_info;//符文矿工上阵
    /// <summary>
    /// Set explicitly to 0, which is also the default for a byte field.
    /// </summary>
    public byte m_ucSended = 0; //防沉迷状态 = 0 没状态 = 1 还剩下多久（小于2小时）并且时间没过 =2 已经过时了 = 3 游戏时间结束（40以后是毫无状态）	
	/// <summary>
	/// Explicitly 0, the same as the int default.
	/// </summary>
	public int m_nTotalSec = 0; //剩余总时间 
	
	/// <summary>
	/// Created with an initializer, so Add works at once with no null check, unlike most list
	/// fields in this class.
	/// </summary>
	public List<WaitDialog> wait_dialogs_ = new List<WaitDialog>();		// 等待显示的JDialog

	// 记录谁谁谁要会变成idle状态
	public byte delay_unit_state_ = (byte)EUnitStatus.USTATUS_IDLE;
    /// <summary>
    /// Keyed by int, so a lookup with an absent key through the indexer throws
    /// KeyNotFoundException, while TryGetValue returns false.
    /// </summary>
    public Dictionary<int, GameClientUnit> client_units_;			// unit datas, key is unit sid, only alloc wait dead units
	/// <summary>
	/// Built eagerly at construction by passing null to the DamageShowInfos constructor.
	/// </summary>
	public DamageShowInfos damage_show_infos_ = new DamageShowInfos(null);	// 加伤减伤信息
    // field info
	public int delay_close_field_;							// delay_close_field flag

    // action data
    public SSkillData cur_show_skill_;

    // 本地存储
    public LocalSave local_save_;

	//最后战斗时间
    public DateTime last_fight_time_;

    // #### 家族信息 ####
    public SQQGroupInfo family_qq_group;                                        // qq group信息
    public SFamilyPlayer_Active family_player_active_;							// 家族玩家活动数据
    public SFamily_Active family_active_;										// 家族活动数据
    public FamilyPray_Active family_pray_;										// 祈祷
    public Family_PlayerActiveSet family_player_activeset_;						// 玩家家族活动数据
    public SFamilyPlayer_Pack family_player_;									// 玩家信息
    public List<SFamilyPlayer_Pack> family_members_;							// 家族成员
    public SFamily_FamilyInfo_Pack family_data_;								// 家族信息
	public SFamily_FamilyInfo_Pack family_data_old_;							// 原家族信息
	/// <summary>
	/// A Queue hands out invites in first-in, first-out order: the first enqueued is the first
	/// returned by Dequeue. It starts empty, not null.
	/// </summary>
	public Queue<FamilyInviteDef> family_invite_queue_ = new Queue<FamilyInviteDef>();	// 家族邀请队列
    /// <summary>
    /// The chest and robber lists start as null, unlike team_members_ just below.
    /// </summary>
    public List<SFamily_ChestInfo> family_chests;                               // 家族宝藏信息
    public List<SFamily_RobberInfo> family_robbers;                             // 家族劫匪信息
    /// <summary>
    /// Initialized empty, so team_members_ is never null at construction. team_info_ on the next
    /// line has no initializer.
    /// </summary>
    public List<KTeamPartner_Pack> team_members_ = new List<KTeamPartner_Pack>();
    public KTeamInfo_Pack team_info_;

    // 增加次数数据
    public AddTimesData m_addTimesData = new AddTimesData();
    /// <summary>
    /// Null until assigned, unlike the two data objects around it, which are created at
    /// construction.
    /// </summary>
    public ConquerSystem conquer_system_;

    //限时折扣数据
    public STimeLimitDiscountData m_timeLimitDiscountData = new STimeLimitDiscountData();
    //#####家园#####//
    public List<HomeLandWishTreeInfo> m_homeWishTreesInfo;
    /// <summary>
    /// Both the list above and this single entry are typed HomeLandWishTreeInfo and both start as
    /// null.
    /// </summary>
    public HomeLandWishTreeInfo m_homeWishTreeInfo;
    /// <summary>
    /// Int64 and long are the same type, so this key type matches the long keys used elsewhere.
    /// </summary>
    public Dictionary<Int64, int> m_homeWishPlayerStateDic;
    /// <summary>
    /// Both the key and the value are bytes, so each holds 0..255 and at most 256 entries can
    /// exist.
    /// </summary>
    public Dictionary<byte, byte> challege_everyday_states_;	// 每日挑战: guid -> state

    /// <summary>
    /// One of the few string fields given an initializer, so it is non-null at construction.
    /// </summary>
    public string bind_friend_open_id_ = "";
    public SBackflowInfo backflow_info;//回流信息
    /// <summary>
    /// Two separate int-to-int dictionaries, both null until assigned.
    /// </summary>
    public Dictionary<int, int> activity_type_progress;
    public Dictionary<int, int> activity_type_done;

    /// <summary>
    /// Single-level byte map; the nested map below is built on the same SBackflowData value type.
    /// </summary>
    public Dictionary<byte, SBackflowData> backflow_datas_;
    //活动类型 子项  值 数据
    public Dictionary<byte, Dictionary<byte, Dictionary<byte, SBackflowData>>> backflow_datas_by_value_;

    /// <summary>
    /// A list of strings, null until assigned.
    /// </summary>
    public List<string> backflow_credit_tips;

    /// <summary>
    /// Starts as its type's default, with no initializer.
    /// </summary>
    public SPlatformComentInfo plat_comment_info;


    /********服信息*********/

    public int svr_open_days_;
    /***********************/

    /* - 欢乐扫雷数据 - */
    public int dungeon_id_;                  
    /// <summary>
    /// Both reward lists are created at construction, so they can be appended to at once.
    /// </summary>
    public List<PlayerReward> dungeon_win_rewards_ = new List<PlayerReward>();
    public List<PlayerReward> dungeon_kill_rewards_ = new List<PlayerReward>();
    /// <summary>
    /// long and Int64 are the same type, so the key and the value here are both 64-bit. Created
    /// empty at construction.
    /// </summary>
    public Dictionary<long, Int64> apply_pvp_list_ = new Dictionary<long,long> ();//发出pk申请的列表
    /// <summary>
    /// Created empty at construction and keyed by long, matching apply_pvp_list_ above.
    /// </summary>
    public Dictionary<long, Locate_PlayerInfo_Pack> receive_pvp_list_ = new Dictionary<long,Locate_PlayerInfo_Pack>();//接收pk申请的列表


    //PVP战斗统计数据
    public AttackRecorder attack_recorder_;

	// #### client network ####
	private NetSession net_session_;							// net session
    /// <summary>
    /// An int with no initializer, so it starts at 0.
    /// </summary>
    public int client_net_id_;	// record unit id

    /// <summary>
    /// A System.Net.Sockets.TcpClient reference, null until a connection object is assigned.
    /// </summary>
    public TcpClient client_connect_;
	/// <summary>
	/// Created once when the object is built, so its length is fixed from then on unless the field
	/// itself is reassigned.
	/// </summary>
	public byte[] recv_msg_buff_ = new byte[C.PACKET_MAX_SIZE];
	/// <summary>
	/// IAsyncResult is the handle that .NET Begin... calls return and their matching End... calls
	/// take. It starts as null here.
	/// </summary>
	public IAsyncResult recv_result_ = null;
	/// <summary>
	/// Starts false. It is a plain bool with no locking, so a change made on one thread carries no
	/// ordering guarantee to another.
	/// </summary>
	public bool begin_read_flag_ = false;

    /// <summary>
    /// connected_ip_ and connected_port_ form one pair; ip_str_ and port_ below form a second,
    /// separate pair.
    /// </summary>
    public string connected_ip_;
    public int connected_port_;
	/// <summary>
	/// Starts at 0. An int counter that is only ever incremented wraps to a negative value after
	/// int.MaxValue in an unchecked context.
	/// </summary>
	public int reconnect_count_;
    /// <summary>
    /// A double with no initializer, so it starts at 0.0.
    /// </summary>
    public double next_try_connect_time_;
    public string ip_str_;
    public int port_;
    /// <summary>
    /// Initialized to DateTime.Now at construction, so it holds the local construction time rather
    /// than default(DateTime) until first updated.
    /// </summary>
    public DateTime last_recv_msg_ = DateTime.Now;

	// ######################

	// ###### 接口 need implement ######
    public abstract void HandleGameExceptionCmd(string func_api);

    /// <summary>
    /// From here on, every member is abstract with no body, so a concrete subclass has to override
    /// each one or be abstract itself.
    /// </summary>
    public abstract void HandleGameClosedCmd();

    /// <summary>
    /// Takes no arguments, so all of its input has to come from the fields above.
    /// </summary>
    public abstract void HandleNetworkDrop();

    /// <summary>
    /// Parameterless, like HandleNetworkDrop above.
    /// </summary>
    public abstract void HandleReconnectCmd();

	/// <summary>
	/// Another parameterless network handler.
	/// </summary>
	public abstract void HandleDisconnection();

    /// <summary>
    /// Takes one finished string, unlike the two writers below, which take a format and arguments.
    /// </summary>
    public abstract void errorLog(string str);

    /// <summary>
    /// params lets callers pass any number of trailing arguments. For example, writeLog(level,
    /// "{0}", 5) gives an args array of length 1, a call with none gives an empty array, and an
    /// explicit null gives null.
    /// </summary>
    public abstract void writeLog(EGameLogLevel log_level, string fmt, params object[] args);

    /// <summary>
    /// Has the same parameter list as writeLog, so the two cannot be told apart by signature.
    /// </summary>
    public abstract void writeLineLog(EGameLogLevel log_level, string fmt, params object[] args);
	// ##########################

	// ###### 处理事件接口 ######
	public abstract void ShowClientHint( EHintType h_type, string hint_str );
	
	/////////////// 网络类处理事件

    public abstract void handleRobberInfoRspCmd(int active_open, int group, int size, List<SFamily_RobberInfo> robber_infos);
    /// <summary>
    /// Two int counts with no list. The list of robbers comes through handleRobberInfoRspCmd above
    /// instead.
    /// </summary>
    public abstract void handleRobberDetailsRsp(int player_count, int guid_count);
    /// <summary>
    /// A single int result code.
    /// </summary>
    public abstract void handleReqFightRobber(int ret);

	/// <summary>
	/// Receives an int client id. local_client_id_ above is an int field of the same type.
	/// </summary>
	public abstract void HandleConnectOKCmd( int client_id );

	/// <summary>
	/// Parameterless counterpart of HandleConnectOKCmd.
	/// </summary>
	public abstract void HandleConnectFailCmd();

    /// <summary>
    /// Has the same shape as HandleConnectOKCmd, taking one int client id.
    /// </summary>
    public abstract void HandleReconnectOKCmd(int client_id);
	
	/// <summary>
	/// The error arrives as a byte, so its value is limited to 0..255.
	/// </summary>
	public abstract void HandleClientCloseCmd( int client_id, byte disconn_error );


	/////////////// 请求消息
	public abstract void handleProtocolResponseCmd(string context_str, int result);

	/// <summary>
	/// Only an int result is passed.
	/// </summary>
	public abstract void HandlePlayerLoginCmd(int result);

    /// <summary>
    /// Parameterless, so any user data must already be in fields before the call.
    /// </summary>
    public abstract void handleUserDataCmd();

	/// <summary>
	/// Pairs the name string with a byte result.
	/// </summary>
	public abstract void HandleCreatePlayerCmd( string player_name, byte result );

	/// <summary>
	/// Parameterless refresh.
	/// </summary>
	public abstract void HandleRefreshPlayerCmd();

	/////////////// 场景消息
	public abstract void HandleCreateSceneCmd( int scene_id, SSceneData scene_data );
	
	/// <summary>
	/// Takes the same SGamePlayer type as HandleLeaveSceneCmd below.
	/// </summary>
	public abstract void HandleEnterSceneCmd( SGamePlayer player );
	
	/// <summary>
	/// Mirrors HandleEnterSceneCmd with the same parameter type.
	/// </summary>
	public abstract void HandleLeaveSceneCmd( SGamePlayer player );

	////////// 战场信息
	public abstract void HandleCreateFieldCmd(SFightFieldData field_data, int corp_id, int player_id_0, int player_id_1);
	
	/// <summary>
	/// An int id and a name string.
	/// </summary>
	public abstract void HandleEnterFieldCmd( int player_id, string player_name );

	/// <summary>
	/// A byte id, so 0..255.
	/// </summary>
	public abstract void HandleCameraCmd( byte camera_id );
	
	/// <summary>
	/// This and the two handlers after it differ only in their names and parameters.
	/// </summary>
	public abstract void HandleFieldOKCmd();
	
	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void HandleFieldCloseCmd();
	
	/// <summary>
	/// One int id.
	/// </summary>
	public abstract void HandleBackgroundCmd( int background_id );

	/// <summary>
	/// The units list arrives as a List reference. round_units_ above is a field of the same type,
	/// which these signatures do not tie to.
	/// </summary>
	public abstract void HandleRoundBeginCmd( int round_count, int wait_sec, List<GameClientUnit> units);

	/// <summary>
	/// Takes an int id and a single GameClientUnit.
	/// </summary>
	public abstract void handleAddRoundUnitCmd( int back_unit_id, GameClientUnit unit );

	// 将单位移到某个位置
	public abstract void HandleRefreshRoundUnitCmd(int mov_unit, byte mov_up);

	//技能效果OK  
	public abstract void handlePrepareSkillOKCmd(int cur_unit_id, int next_unit_id);   

	/// <summary>
	/// Both of these handlers are parameterless.
	/// </summary>
	public abstract void handleFinishSelectSkill();

	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void handleRoundActionOKCmd();
	
	/// <summary>
	/// An int unit id plus skill data.
	/// </summary>
	public abstract void HandleCastOKCmd(int unit_id, SSkillData skill_data );
	
	/// <summary>
	/// The skill data comes with an int count named in rounds.
	/// </summary>
	public abstract void HandleCastTeamSkillCmd( SSkillData skill_data, int duration_round );

	/// <summary>
	/// Takes only the skill data that HandleCastTeamSkillCmd also receives.
	/// </summary>
	public abstract void HandleTeamSkillEndCmd( SSkillData skill_data );
	
	/// <summary>
	/// Receives two separate lists, damages and state operations. Nothing in the signature says
	/// they have the same length.
	/// </summary>
	public abstract void ShowAttackCmd( int arc_id, SSkillData skill_data, List<DamageShowData> damages, List<SStateOperation> state_ops );
	
	/// <summary>
	/// Gives the damage both as an int and as a string.
	/// </summary>
	public abstract void ShowStateDamageCmd(int unit_id, int damage, string damage_str);
	
	/// <summary>
	/// Takes an attacker id and an SDamageInfo.
	/// </summary>
	public abstract void ShowExtraDamageCmd(int attacker, SDamageInfo damage);

	/// <summary>
	/// An attacker id plus skill data.
	/// </summary>
	public abstract void ShowSkipAttackCmd( int attacker_id, SSkillData skill_data );

	/// <summary>
	/// Same parameter shape as ShowAttackBackCmd below.
	/// </summary>
	public abstract void ShowAttackerEndCmd( int src_id, SSkillData skill_data );
	
	/// <summary>
	/// Same parameter shape as ShowAttackerEndCmd.
	/// </summary>
	public abstract void ShowAttackBackCmd( int src_id, SSkillData skill_data );
	
	/// <summary>
	/// Carries two separate kill counts, one for each of two corps, as plain ints.
	/// </summary>
	public abstract void ShowAttackEndCmd( int src_id, int target_id, int corp0_kill, int corp1_kill, SSkillData skill_data );

	/// <summary>
	/// One int source id.
	/// </summary>
	public abstract void HandleUnitAttackEndCmd( int src_id);
	
	/// <summary>
	/// Takes a source id, a target id and a SkillState.
	/// </summary>
	public abstract void HandleAddStateCmd( int src_id, int target_id, SkillState state );
	
	/// <summary>
	/// Identifies the state by two ints, a sid and an id, as handleStateRoundChangeCmd below also
	/// does.
	/// </summary>
	public abstract void HandleRemoveStateCmd( int target_id, int state_sid, int state_id);

    /// <summary>
    /// Adds an int round count to the ids that HandleRemoveStateCmd uses.
    /// </summary>
    public abstract void handleStateRoundChangeCmd(int target_id, int state_sid, int state_id, int left_round);
	
	/// <summary>
	/// Four of the parameters are bytes, so corps, slot, force and attribute values are each
	/// limited to 0..255.
	/// </summary>
	public abstract void AddClientUnitCmd(int unit_id, SCardData card_data, byte corps_id, byte slot_id, byte force, byte attribute, byte add_type);
	
	/// <summary>
	/// The removal type is a byte.
	/// </summary>
	public abstract void RemoveClientUnitCmd(int unit_id, byte remove_type);

    /// <summary>
    /// One unit id, like HandleUnitReviveCmd below.
    /// </summary>
    public abstract void HandleUnitDeadCmd(int unit_id);
    
    /// <summary>
    /// Paired in shape with HandleUnitDeadCmd.
    /// </summary>
    public abstract void HandleUnitReviveCmd( int unit_id );

	/// <summary>
	/// A byte flag.
	/// </summary>
	public abstract void HandleAutoFightCmd( byte auto_fight_flag );

	/// <summary>
	/// Three ints describe points for one corp and one unit.
	/// </summary>
	public abstract void HandleFightPointCmd( int corp_id, int fight_point, int add_point, int unit_id );

	/// <summary>
	/// The array carries its own Length, so count and skills.Length can disagree, and an override
	/// has to decide which one to rely on.
	/// </summary>
	public abstract void HandleUnitSkillInitCmd( int unit_id, int count, SSkillData[] skills );
	
	/// <summary>
	/// Takes only an array, with no separate count.
	/// </summary>
	public abstract void HandleTeamSkillInitCmd( SSkillData[] skills );
	
	/// <summary>
	/// One SSkillData.
	/// </summary>
	public abstract void HandleEquipTeamSkillCmd( SSkillData skill_data );
	
	/// <summary>
	/// Adds a rounds count to the unit and skill.
	/// </summary>
	public abstract void HandleCoolDownCmd( int unit_id, SSkillData skill_data, int left_round );
	
	/// <summary>
	/// Time comes as a float here.
	/// </summary>
	public abstract void HandleUnitSkillBeginCmd( int unit_id, float pvp_time );
	
	/// <summary>
	/// One unit id.
	/// </summary>
	public abstract void HandleUnitBeginCmd( int unit_id );
	
	/// <summary>
	/// Mixes a byte score, an int count, one FieldReward and a float rate.
	/// </summary>
	public abstract void HandleFieldResultsCmd( byte field_score, int normal_reward_count, FieldReward rewards, float criRate );
	
	/// <summary>
	/// Two reward lists of the same element type, passed in separately.
	/// </summary>
	public abstract void HandlePvpSerialResultCmd( List<PlayerReward> serial_rewards, List<PlayerReward> shut_rewards );

	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void handleEndPVPTimerCmd();

    /// <summary>
    /// An int result type.
    /// </summary>
    public abstract void HandleDelayRewardsCmd(int result_type);
    
    /// <summary>
    /// Has exactly the same parameters as HandleUnitPropChangeCmd, (int, string, double), and the
    /// value is a double rather than an int.
    /// </summary>
    public abstract void setUnitPropCmd(int unit_id, string prop_name, double prop_val);
    
    /// <summary>
    /// Same signature as setUnitPropCmd above.
    /// </summary>
    public abstract void HandleUnitPropChangeCmd(int unit_id, string prop_name, double prop_val);
    
	/// <summary>
	/// Gives the new state as an int and the texture as a string.
	/// </summary>
	public abstract void HandleUnitDisplayStateCmd( int unit_id, int new_state, string new_texture );
	
	/// <summary>
	/// A log string with an int type, unlike the EGameLogLevel used by writeLog.
	/// </summary>
	public abstract void GameOutputLogCmd( string log_str, int log_type );
	
    /// <summary>
    /// Both amounts are long, so they go beyond the int range.
    /// </summary>
    public abstract void HandleMoneyChangeCmd( long money, long charged_total_money );
    
    /// <summary>
    /// One int count.
    /// </summary>
    public abstract void HandleArriveAccountCmd(int arrive_count);
	//皮肤券
	public abstract void HandleAppearaceTicketChangeCmd(long appearace_ticket_num);
    
    /// <summary>
    /// A single byte value.
    /// </summary>
    public abstract void HandleSetShowAppearaceCmd(byte show_appearace);
    
    /// <summary>
    /// Same shape as HandleConnectOKCmd.
    /// </summary>
    public abstract void HandleSkipLoginCmd(int client_id);

    /// <summary>
    /// long coin, unlike the int coin amounts in several handlers below.
    /// </summary>
    public abstract void HandleCoinChangeCmd(long coin);
    
    /// <summary>
    /// uint cannot hold a negative value, so an int source has to be converted before the call.
    /// </summary>
    public abstract void HandlePetSoulNumChangeCmd(uint num);

    /// <summary>
    /// long, like HandleCoinChangeCmd.
    /// </summary>
    public abstract void HandleSoulChangeCmd(long soul);
    
    /// <summary>
    /// An int amount.
    /// </summary>
    public abstract void HandleTreasureCoinChangeCmd(int coin);

	/// <summary>
	/// A result code plus an int number.
	/// </summary>
	public abstract void handleMineUpdateFoodCmd(int ret, int num);

    /// <summary>
    /// An int credit value.
    /// </summary>
    public abstract void HandleCreditChangeCmd(int credit);
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleHunShiChangeCmd( int hunshi );
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleRiskCoinChangeCmd( int risk_coin );

	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandlePvpCoinChangeCmd( int pvp_coin );

	/// <summary>
	/// The parameter is named pvp_coin here as well, the same name HandlePvpCoinChangeCmd uses.
	/// </summary>
	public abstract void HandleFamilyPrayCoinChangeCmd( int pvp_coin );
	
	/// <summary>
	/// Three separate int coin totals arrive in one call.
	/// </summary>
	public abstract void HandleFamilyCoinChangeCmd( int coin, int weekly_coin, int history_coin );
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleActPointChangeCmd( int act_point );
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleInspectCoinChangeCmd( int inspect_coin );
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleInspectSeniorCoinChangeCmd( int inspect_seniorcoin );
	
	/// <summary>
	/// Two ticket counts in one call.
	/// </summary>
	public abstract void HandleLotteryTicketChangeCmd( int ticket1_num, int ticket10_num );
	
	/// <summary>
	/// Takes a whole SGameCard.
	/// </summary>
	public abstract void HandleAddCardCmd( SGameCard card );
	
	/// <summary>
	/// Three ints: card, index and level.
	/// </summary>
	public abstract void HandleFateActiveCmd( int card_id, int index, int level );
	
	/// <summary>
	/// One card id.
	/// </summary>
	public abstract void HandleDelCardCmd( int card_id );
	
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void HandleChangeGeneralState(int field_id, int state);

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleResetGeneralState();

    /// <summary>
    /// The formation and slot ids are bytes, limited to 0..255.
    /// </summary>
    public abstract void HandleEquipCardCmd( byte army_formation_id, int card_id, byte slot_id );
	
	/// <summary>
	/// Mirrors HandleEquipCardCmd without the card id.
	/// </summary>
	public abstract void HandleUnequipCardCmd( byte army_formation_id, byte slot_id );
	
	// 强化符文
    public abstract void HandleAddRuneInstCmd(int rune_id, byte color, byte level, byte prefix_id, byte number, byte suit, int gen_timer);

    /// <summary>
    /// Uses byte for the slot, as the other equip handlers do.
    /// </summary>
    public abstract void HandleEquipRuneInstCmd( int rune_id, int card_sid, byte equip_slot );

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleEquipAutoRuneInstCmd();

    /// <summary>
    /// Card sid and byte slot.
    /// </summary>
    public abstract void HandleUnequipRuneInstCmd( int card_sid, byte equip_slot );

    /// <summary>
    /// One rune id.
    /// </summary>
    public abstract void HandleDelRuneInstCmd( int rune_id );
	
	/// <summary>
	/// The value is a float, while the type and index are bytes.
	/// </summary>
	public abstract void HandleRunePropAddCmd( int rune_id, byte type, byte prop_index, float value );
	
	/// <summary>
	/// An int experience value.
	/// </summary>
	public abstract void HandleRuneExpChange( int rune_id, int cur_exp ); 

    /// <summary>
    /// One rune id.
    /// </summary>
    public abstract void HandleSellRuneInstCmd(int rune_id);

    /// <summary>
    /// Passes the level change as an int next to the new byte level.
    /// </summary>
    public abstract void HandleRuneInstStrengthenCmd(int rune_id, byte level, byte color, int level_change);

	/// <summary>
	/// The new star is a byte and the old star an int.
	/// </summary>
	public abstract void HandleRuneStarUpCmd( int rune_id, byte star, int old_star );

	// 符文融合
	public abstract void HandleRuneExplode(List<int> ids, List<int> nums);
    /* 符文洗练 */
	public abstract void HandleRuneRecast(int rune_id, List<int> props, List<float> values);
    /* 洗练选择 */
    public abstract void HandleRuneRecastSelect(int rune_id);
	/* 关闭了的系统 */
	public abstract void HandleCloseSystemArray(List<int> guid);
	/// <summary>
	/// A single byte flag.
	/// </summary>
	public abstract void HandleiOSTestFlag(byte flag);
    /// <summary>
    /// A list of the same element type as the idip_forbid_system_ field.
    /// </summary>
    public abstract void HandleIDIPForbiddenCmd(List<IDIPForbiddenSystem> items);
    
    /// <summary>
    /// One rune id.
    /// </summary>
    public abstract void HandleRuneMerge( int rune_id);
    
    /// <summary>
    /// One inst id.
    /// </summary>
    public abstract void HandleRuneNewMerge( int inst_id);
    
    /// <summary>
    /// A count is passed alongside the list, and the two can differ.
    /// </summary>
    public abstract void HandleRuneNewMerges( int merge_num, List<int> new_runes);
	//皮肤
	public abstract void HandleAddFashionCmd(int id);
	/// <summary>
	/// The same parameter shape as HandleBaptizeRefineWingsCmd.
	/// </summary>
	public abstract void HandleBaptizeRefineFashionCmd(byte baptize_refine, int id, byte suc);
	/// <summary>
	/// Mirrors the fashion variant above.
	/// </summary>
	public abstract void HandleBaptizeRefineWingsCmd(byte baptize_refine, int id, byte suc);
	/// <summary>
	/// A byte-to-byte dictionary, so both keys and values are limited to 0..255.
	/// </summary>
	public abstract void HandleFuwenSlotsLimit(byte cur_level, Dictionary<byte, byte> slots_limit);

	/// <summary>
	/// Int64 time alongside two score ints, a score dictionary and a top list.
	/// </summary>
	public abstract void HandlePlayerGodCardActDataCmd(Int64 time, int player_score, int server_score, Dictionary<int, int> god_act_scores, List<PlayerGodCardActTopItem> top_list);


	/// <summary>
	/// Success and failure ids come as two separate lists.
	/// </summary>
	public abstract void HandleFuseWingsArrayCmd(List<int> accept_suc_appearace_inst_id, List<int> accept_faile_appearace_inst_id);
	/// <summary>
	/// Same two-list shape as the wings variant.
	/// </summary>
	public abstract void HandleFuseFashionArrayCmd(List<int> accept_suc_appearace_inst_id, List<int> accept_faile_appearace_inst_id);
	/// <summary>
	/// One list of ids.
	/// </summary>
	public abstract void HandleBuyFashionCmd(List<int> accept_appearace_inst_i);
	/// <summary>
	/// A byte quality and an int id.
	/// </summary>
	public abstract void HandleFuseFashionCmd(byte quality_type, int id);
	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void HandleDeleteFashionCmd(int id, int time_out, int guid_id);
	/// <summary>
	/// One id.
	/// </summary>
	public abstract void HandleSellFashionCmd(int id);
	/// <summary>
	/// Five ints.
	/// </summary>
	public abstract void HandleFuseAppearaceStoneCmd(int fuse_id, int fuse_num, int old_id, int num, int suc);
	/// <summary>
	/// Takes a byte index and four ints.
	/// </summary>
	public abstract void HandleEquipFashionCmd(byte index, int old_id, int new_id, int time_out, int guid_id);
	/// <summary>
	/// One byte index.
	/// </summary>
	public abstract void HandleUnequipFashionCmd(byte index);
	/// <summary>
	/// A size int passed beside effect_ids, whose Count it may not match.
	/// </summary>
	public abstract void HandleLockListCmd(byte limit, byte type, int id, int size, List<int> effect_ids);
	/// <summary>
	/// The signature spans two lines: its colors are ints, while the plant ids and the dyeing flag
	/// are bytes.
	/// </summary>
	public abstract void HandleSetFashionColorCmd(int id, int guid, byte state, byte hair_plant_id, int custom_hair_color, byte body_plant_id,
		int custom_body_color, byte dyeing);
	//皮肤 翅膀
	public abstract void HandleBuyWingsArrayCmd(List<int> accept_appearace_inst_id);

	/// <summary>
	/// One id list.
	/// </summary>
	public abstract void HandleAddWingsArrayCmd(List<int> accept_appearace_inst_id);

	/// <summary>
	/// One id list, the same shape as HandleAddWingsArrayCmd.
	/// </summary>
	public abstract void HandleAddFashionArrayCmd(List<int> accept_appearace_inst_id);

	//外观反外挂
	public abstract void handleAntiData(int anti_data_len, IntPtr anti_data);
	
	/// <summary>
	/// A byte quality plus an inst id.
	/// </summary>
	public abstract void HandleFuseWingsCmd(byte quality_type, int inst_id);
	/// <summary>
	/// One inst id.
	/// </summary>
	public abstract void HandleAddWingsCmd(int inst_id);
	/// <summary>
	/// One id.
	/// </summary>
	public abstract void HandleDelWingsCmd(int id);
	/// <summary>
	/// One id.
	/// </summary>
	public abstract void HandleSellWingsCmd(int id);
	/// <summary>
	/// Same index, old and new ids as HandleEquipFashionCmd without its last two ints.
	/// </summary>
	public abstract void HandleEquipWingsCmd(byte index, int old_id, int new_id);
	/// <summary>
	/// Adds timeout and guid values to the index and old id.
	/// </summary>
	public abstract void HandleRemoveEquipWingsCmd(byte index, int old_id, int time_out, int old_guid, int wear_time_out);
	//皮肤交换
	public abstract void HandleDragEquipApperanceCmd(int type, int result, byte src_index, byte tar_index);

	//战魂
	public abstract void handleCloseSystem(int guid);
	/// <summary>
	/// Takes one int guid.
	/// </summary>
	public abstract void handleOpenSystem(int guid);
	/// <summary>
	/// Five separate byte flags.
	/// </summary>
	public abstract void handleSetWarSoulState(int id, byte leader_level_can, byte card_quality_can, byte scene_star_all_num_can, byte card_num_can, byte the_sence_can);
	/// <summary>
	/// One id.
	/// </summary>
	public abstract void handleActiveWarSoulSuc(int id);
	/// <summary>
	/// Parameterless, like handleAllWarSoulState below.
	/// </summary>
	public abstract void handleAllWarSoulStateClose();
	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void handleAllWarSoulState();
	/// <summary>
	/// Two separate time ints.
	/// </summary>
	public abstract void handleSetOneWarSoul(int id, byte type, int suc_time, int fail_time);
	/// <summary>
	/// A byte type and an int index.
	/// </summary>
	public abstract void handleResonanceWarSoul(byte type, int index);
	/// <summary>
	/// One id.
	/// </summary>
	public abstract void handleSetOneWarSoulState(int id);
	
    /////////////// 物品类处理事件
	public abstract void HandleAddItemCmd( int item_id, int item_sid, int count );

	/// <summary>
	/// An item id and a count.
	/// </summary>
	public abstract void HandleChangeItemCmd( int item_id, int count );

    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleUpdatePFieldID(int field_id);
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleDelItemCmd( int item_id );

	/// <summary>
	/// Byte slot, as in the other equip calls.
	/// </summary>
	public abstract void HandleEquipItemCmd( int item_id, int card_id, byte equip_slot );

	/// <summary>
	/// Card and byte slot.
	/// </summary>
	public abstract void HandleUnequipItemCmd( int card_id, byte equip_slot );
	
	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void HandleEquipAllItemsCmd();

	/// <summary>
	/// A float experience value.
	/// </summary>
	public abstract void HandlePlayerExpChangeCmd( float exp );

	/// <summary>
	/// Three ints: old level, current level and added points.
	/// </summary>
	public abstract void HandlePlayerLevelUpCmd(int old_level, int cur_level, int added_play_point);
	
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void HandlePlayerStarUpCmd( int star_level, int image_index );
    
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandlePlayerFieldScoreChangeCmd( int field_score );

    //--------------副本扫荡相关事件处理-------------------
    public abstract void HandleMopUpNodeEndCmd(MopUpReward mopUpReward);
    
    /// <summary>
    /// One int cost.
    /// </summary>
    public abstract void HandleMopGenerlStoryNotify(int cost_money);

    /// <summary>
    /// A single FieldReward, the same type as delay_mopUpLastReward_.
    /// </summary>
    public abstract void HandleMopUpNodeLastRewardCmd(FieldReward reward);
	
	/// <summary>
	/// A float point value.
	/// </summary>
	public abstract void HandlePlayPointCmd( float play_point );

    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleUpdateBuyPlayPointTimeCmd(int point_buy_time);

    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleUpdateBuySkillPointTimeCmd(int point_buy_time);

	/// <summary>
	/// A double value.
	/// </summary>
	public abstract void HandleCardExpPoolCmd( double card_exp_pool );

	/// <summary>
	/// Level is a byte, so it is limited to 0..255.
	/// </summary>
	public abstract void HandleCardLevelUpCmd( int card_id, byte level );

	/// <summary>
	/// A float experience value.
	/// </summary>
	public abstract void HandleCardExpChangeCmd( int card_sid, float exp );
	
	/// <summary>
	/// A byte star level.
	/// </summary>
	public abstract void HandleCardStarCmd( int card_id, byte star_level );
	
	/// <summary>
	/// One card sid.
	/// </summary>
	public abstract void HandleCardActiveOkCmd( int card_sid );
	
	/// <summary>
	/// Two ranks as ints.
	/// </summary>
	public abstract void HandleCardOfficialRankUpCmd( int card_id, int old_rank, int new_rank );

	//////////////////////////////////////////////////
	public abstract void HandleNewMailCmd();

	/// <summary>
	/// Parameterless, like the other mail handlers around it.
	/// </summary>
	public abstract void HandleModMailStateCmd();

	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void HandleDelMailCmd();

	/// <summary>
	/// A reward list.
	/// </summary>
	public abstract void HandleMailAccessoryCmd( List<PlayerReward> accessorys );

	///////////////////////////////////////////////////
	public abstract void HandleGetSkillPoint( float skill_Point_num, long internal_time );

	/// <summary>
	/// Takes the slot as an ESkillSlot enum, while HandleSkillOpen below takes a byte slot, so
	/// passing one to the other needs an explicit cast.
	/// </summary>
	public abstract void HandleSkillLevelUp( int card_sid, ESkillSlot skill_slot );

    /// <summary>
    /// A byte slot, unlike the ESkillSlot enum above.
    /// </summary>
    public abstract void HandleSkillOpen(int card_sid, byte skill_slot);
	
    ////////////////// 战场对话 ///////////////////

	public abstract void HandleDialog( SDialogData dialog, int unit_id, int context_id, byte type );

	///////////////// npc系统 /////////////////
	public abstract void HandleChangeCardFragment( int card_sid, int change_num );
	
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void HandleUseItem( int item_sid, int item_count );
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleSellItem( int item_sid );
	
	/// <summary>
	/// An item sid and a code.
	/// </summary>
	public abstract void HandleBuyItem( int item_sid, int code );

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleSellArtwareItem();

	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void HandleSynthEquip( int num, int item_sid, int synth_type );

	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleMultilevelSynthEquip( int item_sid );

	/// <summary>
	/// One string.
	/// </summary>
	public abstract void HandleRandomName( string random_name );

	//////////////////////////////////////////////////
	public abstract void HandleAddQuestCmd( SQuestData quest_data );
	
	/// <summary>
	/// Three counts plus a state, all ints.
	/// </summary>
	public abstract void HandleQuestCountCmd( SQuestData quest_data, int count_id, int count, int count_max, int quest_state );
	
	/// <summary>
	/// A PlayerQuest, the same type as the values of quests_.
	/// </summary>
	public abstract void HandleQuestStateCmd( PlayerQuest quest, int quest_state );

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleBuyWarSoulSuccessCmd();

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleBuyCustomColorSuccessCmd();

	/// <summary>
	/// A PlayerQuest.
	/// </summary>
	public abstract void HandleFinishQuestCmd( PlayerQuest quest );
	
	/// <summary>
	/// SQuestData.
	/// </summary>
	public abstract void HandleRemoveQuestCmd( SQuestData quest_data );

	/// <summary>
	/// Has exactly the same parameter list as HandleBranchCmd below.
	/// </summary>
	public abstract void HandleAchievementCmd( SQuestData quest_data, byte achievement_id, int achievement_val, int quest_state );
	
	/// <summary>
	/// Same signature as HandleAchievementCmd.
	/// </summary>
	public abstract void HandleBranchCmd( SQuestData quest_data, byte achievement_id, int achievement_val, int quest_state );

	//////////////////////////////////////////////////
	public abstract void HandlePlayerBaseInfoCmd( SChatPlayer info );
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleVipChangeCmd( int vip_level );
	
	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void HandleSignInCmd( int sign_today, int vip_reward, int sign_num );
	
	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void HandleBuyRechargeItemOkCmd();
	
	/// <summary>
	/// An int refresh value.
	/// </summary>
	public abstract void HandleEnterShopCmd( int is_refresh );
	
	/// <summary>
	/// A byte shop type, the same key type as shop_items_.
	/// </summary>
	public abstract void HandleShopItemsRefreshedCmd( byte shop_type );

	/////////////////////////////////////////////////////

    public abstract void HandleLotteryResultCmd(List<SLotteryResultItem> items, int need_times, byte type);

	/// <summary>
	/// An int count and a byte type.
	/// </summary>
	public abstract void HandleLotteryMustDataCmd( int need_times, byte type );

    /// <summary>
    /// Six separate ints precede the dictionary; each key maps to its own list.
    /// </summary>
    public abstract void HandleLotteryActivitySoulBoxDataCmd(int msgType, int errCode, int count, int costType, int costNum, int soulBoxcount, int restTime, Dictionary<int, List<SLotteryResultItem>> items);
	/////////////////////////////////////////////////////

    public abstract void HandleSendTreasureChestInfoCmd(STreasureChest chest_info);

	/// <summary>
	/// Two parallel lists whose lengths are not tied together by the signature.
	/// </summary>
	public abstract void HandleOpenTreasureChestCmd(List<PlayerReward> rewards, List<int> reward_size);
	
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void HandleTreasureKeyChangeCmd( int key_type, int num );
	
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void HandleTreasureSysInfoCmd( int gold_key, int silver_key );

    /////////////////////////////////////////////////////

    public abstract void HandleSendLectureSysInfoCmd(int player_hp, int day_times, int deal_card_times, int cost);

	/// <summary>
	/// Two reward lists.
	/// </summary>
	public abstract void HandleSettleFightResultCmd( List<PlayerReward> normal_rewards, List<PlayerReward> extra_rewards );

    /////////////////////////////////////////////////////

    public abstract void HandleSendRolePlatformInfoCmd(SRolePlatform platform_data);

	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void HandlePracticedSysInfoCmd();
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleUnlcokPlatformCmd( int platform_id );
	
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleSettlePracticeCmd( int exp );
    /////////////////////////////////////////////////////
	
	public abstract void HandleSetCardCmd();
	
	/// <summary>
	/// One ChatMessage.
	/// </summary>
	public abstract void HandleAddChatMessage(ChatMessage msg);

	///////////////////////////////////////////////////// 
	
	public abstract void HandleResetDailyCounterCmd();

    /// <summary>
    /// A reward list.
    /// </summary>
    public abstract void HandleGetSceneChestReward(List<PlayerReward> rewards);

	/// <summary>
	/// A reward list.
	/// </summary>
	public abstract void HandleAutoGetFightRewardCmd(List<PlayerReward> rewards);
	
	/// <summary>
	/// Four ints.
	/// </summary>
	public abstract void HandleCarnivalItemStatusCmd(int guid, int status, int value, int cur_total_weight);
	
	/// <summary>
	/// Six ints.
	/// </summary>
	public abstract void HandleCarnivalGlobaleStatusCmd(int system_status, int cur_total_weight, int award_flag, int period_day, int over_cd_time, int stage_reward_counts);
	
	/// <summary>
	/// One data object.
	/// </summary>
	public abstract void HandleMondayWelfareStatusCmd( MondayWelfareData monday_welfare_data );
	
	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void HandleMondayWelfareSingleStatusCmd( int activity_type, int id, int i_ret);


	//称号系统
	public abstract void HandleAddSmartName();
	/// <summary>
	/// A byte type.
	/// </summary>
	public abstract void HandleRemoveSmartName(byte type);
	/// <summary>
	/// An int id and a byte type.
	/// </summary>
	public abstract void HandleChangeActiveState(int name_id, byte type);
	/// <summary>
	/// One int id.
	/// </summary>
	public abstract void HandleEuipSmartName(int name_id);
	
	///////////////////////////////////////////////////// VIP信息接口
	public abstract void HandleVipFirstButStatus(Dictionary<int, int> vipFirstButStatusDic);
	
	/// <summary>
	/// An int-to-int dictionary.
	/// </summary>
	public abstract void HandleVipExtraShopStatusCmd(Dictionary<int, int> vipShopBuyStatusdic);

	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void HandleSendVipWelfareSingleStatusCmd(int money_index, int i_ret);
	
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void HandleSendVipShopSingleStatusCmd(int vip_index, int i_ret);
	
	// 在线抽奖协议////////
	public abstract void HandleLoadOnlineRewardStatusCmd(OnlineRewardData onlineRewardData);
	
	/// <summary>
	/// A single status item.
	/// </summary>
	public abstract void HandleSingleOnlineRewardStatusCmd(OnlineRewardStatusItem onlineRewardItem);
	
	///-----------------下载活动配置////////////////////
	public abstract void ReceieveConfigFileFormServer(EActConfigUpdateType updateType, string file_name, int file_version, string file_content);
	////////// 今日折扣协议
	public abstract void HandleDailyDiscountTotalStatusCmd(int sys_on, long end_second, int day_index, int normal_buy_limit, int normal_buy_count, int vip_buy_limit, int vip_buy_count);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void HandleBuyDailyDiscountItemCmd(int item_index, int i_ret);

  
    /////消费活动协议
	public abstract void HandleConsumeTotalStatusCmd(int type, int status, long end_time, List<SConsumeRewardData> items, int consume_value);
	/// <summary>
	/// One reward item plus an int value.
	/// </summary>
	public abstract void HandleConsumeItemStatusCmd(int type, SConsumeRewardData item, int consume_value);
	/// <summary>
	/// One reward item.
	/// </summary>
	public abstract void HandleGetActivityRewardCmd(SConsumeRewardData item);
    ////累加充值
    public abstract void HandleMonthCardSysInfoCmd(int state, byte is_first_time);
    /// <summary>
    /// Seven values, with duration as a long and the day count as a separate int.
    /// </summary>
    public abstract void HandleMonthCardInfoCmd(int card_id, int state, long duration, int get_money, int cost_money, int duratoin_days, int reward_money);
    ////集卡有礼
    public abstract void handleGatherCardStatusCmd(int open, long end_time, Dictionary<int, int> award_state);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleGatherCardRewardCmd(int card_id, int result);
    ////登录豪礼
    public abstract void handleTimeLimitedLoginStatusCmd(int open, int login_days, Dictionary<int, int> award_state, long end_time);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleTimeLimitedLoginRewardCmd(int days, int result);
    ////战力排名
    public abstract void HandleFightRankStatusCmd(SFightRankData data, Dictionary<int, byte> states);
    /// <summary>
    /// A score int and a byte result.
    /// </summary>
    public abstract void HandleFightRankRewardCmd(int score, byte result);
    ////每日声望奖励
    public abstract void HandleChallegeEverydayStatusCmd(int reputation, Dictionary<byte, byte> states);    
    /// <summary>
    /// One list of states.
    /// </summary>
    public abstract void HandleChallegeEverydayRewardCmd(List<SChallegeEverydayState> states); 


	/// <summary>
	/// An int type and a reward list.
	/// </summary>
	public abstract void HandleRewardsCmd( int type, List<PlayerReward> rewards );

    //好友系统
    public abstract void HandleSearchFriendsResultCmd();

    /// <summary>
    /// One result int.
    /// </summary>
    public abstract void HandleSearchFriendResultCmd( int result );

    /// <summary>
    /// This and the three handlers below take no arguments.
    /// </summary>
    public abstract void HandleAddApplyInfoCmd();

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleDelApplyInfoCmd();

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleDelAllApplyInfoCmd();

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleAddFriendInfoCmd();

    /// <summary>
    /// A name string.
    /// </summary>
    public abstract void HandleUpdateFriendInfoCmd(string name);

    /// <summary>
    /// A name string.
    /// </summary>
    public abstract void HandleUpdateRecentContactsCmd(string name);

    /// <summary>
    /// A name string.
    /// </summary>
    public abstract void HandleUpdateQQFriendsCmd(string name);

    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleGeneralUpdateInfoCmd(int nGeneral);

    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void HandleGeneralRstCmd(int nGeneral, int nRst);

    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void HandleGeneralAutoRstCmd(int nGeneral, int nOldStage, int nCurState );

    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleRefreshGeneralCmd( int nRst);
    
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleRefreshSouthCmd(int palyer_db_id);
    
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleRefreshFarmCmd(int palyer_db_id);
    
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void HandleRefreshSeedInfoCmd(int normal_seed, int advance_seed);

	/// <summary>
	/// Its parameter types, byte and int, match those of the m_ucSended and m_nTotalSec fields.
	/// </summary>
	public abstract void HandleUpdatePreventionInfoCmd(byte ucSended, int nTotalSec);
	
    /// <summary>
    /// A long id.
    /// </summary>
    public abstract void HandleDelFriendInfoCmd(long p_id);

    /// <summary>
    /// A long id and an int state.
    /// </summary>
    public abstract void HandleReceievePowerCmd(long p_id, int state);
    
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleFriendSysResetDailyCmd();
    
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleSendFriendPowerCmd(int oper);
    
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleSendAllFriendsPowerCmd(int state);
    
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void HandleReceieveAllPowerCmd(int state, int type);

    /// <summary>
    /// A long id with three ints.
    /// </summary>
    public abstract void HandleUpdateFriendPowerCmd(long p_id, int num, int state, int type);

    /***************符文挖矿**************************/
    public abstract void handleSearchMinersRspCmd(int kind, SMineMiner_Pack infos, List<SCardDisplayInfo> cards);
    
    /// <summary>
    /// A result plus one miner pack.
    /// </summary>
    public abstract void handleUpdateMiningRspCmd(int ret, SMineMiner_Pack miner);
    
    /// <summary>
    /// The begin time is a long and the result a byte.
    /// </summary>
    public abstract void handleMineBeginMiningRspCmd(byte result, int mineral_type, long begin_time);
    
    /// <summary>
    /// The eight parameters split over two lines, with types that match the mine_rob_ fields: seven
    /// ints ending in a long user id.
    /// </summary>
    public abstract void HandleMineRobPlayerResultCmd(int is_win, int is_coin, int profit_id, 
        int profit_num, int money_num, int rand_item_id, int rand_item_num, long user_id);
    
    /// <summary>
    /// The miner pack and card list are split over two lines.
    /// </summary>
    public abstract void handleMineRobTargetFreshRspCmd(int ret, SMineMiner_Pack miner, 
        List<SCardDisplayInfo> cards);
    
    /// <summary>
    /// One log list.
    /// </summary>
    public abstract void handleMineGetRobLogsRspCmd(List<SMineRobbedLog_Pack> logs);
    
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleMineBeginRobRspCmd(int ret, int food);
    
    /// <summary>
    /// An int and a long id.
    /// </summary>
    public abstract void handleMineRevengeRspCmd(int ret, long revenge_id);
    
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleMineLockTargetRspCmd(int ret);
    
    /// <summary>
    /// A reward list and a count.
    /// </summary>
    public abstract void HandleMinePlayerMiningRewardCmd(List<PlayerReward> rewards, int lottoryCnt);

	/// <summary>
	/// A result, a count and a reward list.
	/// </summary>
	public abstract void handleMineMinerLottoryRsp(int ret, int remainLottoryCnt, List<PlayerReward> rewards);
	
    /// <summary>
    /// A long time value.
    /// </summary>
    public abstract void HandleMinePlayerRobedCmd(long stop_time);
        
    /// <summary>
    /// An int slot, an info object and a card list.
    /// </summary>
    public abstract void HandleChallegeInfoCmd(int slot, SChallegeInfo challege_info, List<ChallegeCardInfo> cards);
    
    /// <summary>
    /// One log list.
    /// </summary>
    public abstract void HandleChallegeLogsCmd(List<SChallegeLog> logs);
   
    /// <summary>
    /// One list.
    /// </summary>
    public abstract void handleChallegeTopCmd(List<SChallegeInfo> ch_list);
    
    /// <summary>
    /// An info object plus a card list.
    /// </summary>
    public abstract void handleChallegeTopInfoCmd(SChallegeInfo challege_info, List<ChallegeCardInfo> cards);

    /// <summary>
    /// Six ints.
    /// </summary>
    public abstract void handleChallegeHistoryRankCmd(int old_grade, int new_grade, int old_sort, int new_sort, int old_sort_max, int reward_money);
   
    /// <summary>
    /// Parameterless, like the three handlers below it.
    /// </summary>
    public abstract void clearChallegeCoolDownCmd();
    
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void resetChallegeCountCmd();
    
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void ChallegeAchievedAwardCmd();
    
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleChallegeInitCmd();

    /* 副本活动协议 */
    public abstract void HandleTrueCoinReward(int count, List<BuyCoinReward> reward_rate);
    /// <summary>
    /// One reward object.
    /// </summary>
    public abstract void HandleDivinationReward(DivinationReward reward);
    // 远征
    public abstract void HandleExpeditionSelectInfoCmd();
    
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void HandleResetExpeditionCmd();

    // 摩拉娜之环
    public abstract void HandleFinishCreateExpedition();
    /// <summary>
    /// One card sid.
    /// </summary>
    public abstract void handleExpeditionAddHpEnd(int card_sid);
    /// <summary>
    /// One card sid.
    /// </summary>
    public abstract void handleExpeditionReviveCard(int card_sid);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleExpeditionRoundReward();
    /// <summary>
    /// A byte notice flag and a star list.
    /// </summary>
    public abstract void handleExpeditionStarReward(byte is_notice, List<int> stars);
    /* 每日计数 */
	public abstract void handleDailyCount(int count_key, byte count);
    /* 占领服务器副本队伍erase */
    public abstract void handleSetNodeOwnerCmd(int node_id, int owner_player_id);
    /// <summary>
    /// One node id.
    /// </summary>
    public abstract void handleClearNodeOwnerCmd(int node_id);
    /// <summary>
    /// The time is a float.
    /// </summary>
    public abstract void handleSetNodeTimerCmd(int node_id, float left_sec);
    /// <summary>
    /// One node id.
    /// </summary>
    public abstract void handlePauseNodeTimerCmd(int node_id);
    /* 巅锋对决积分更新 */
    public abstract void handleDianFengScore(int old_score, int cur_score, int win_count);
    /* 黑市pvp */
    public abstract void handleFightCooldown(byte fight_cooldown);
    /* 秘宝宝箱 */
    public abstract void handleUseRuneBox(List<int> runes);
    /* 经验宝箱 */
    public abstract void handleUseGiftBox(List<PlayerReward> items);
	/* 经验本奖励卡 */
	public abstract void handleExpReward(int nType, List<PlayerReward> items);
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void handleExpRefresh(int nType);
    //每日23:55 更新活动属性
    public abstract void handleDailyUpdateProp();
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleStrikeGuide(int guide_id, int scene_id, int scene_node_id);
    /* 更换玩家头像返回 */
    public abstract void handleChangeHeadIcon(int head_icon, int is_success);
    /* 返回玩家更改后的姓名 */
    public abstract void handlePlayerRenameRsp(string new_name, int is_success);
    /* 巅峰对决排行榜列表 */
    public abstract void handleBillBoardTop(List<SBillBoardData> billboard_list);
    /* 更新我的阵容信息 */
    public abstract void handlePvpSortInfo(long target_db_id, List<SCardDisplayInfo> cards_list);
    /* 处理匹配到了和双方准备结果 */
	public abstract void handleReportPvpMatch(byte pvp_type);
    /// <summary>
    /// Takes three values, ending with a byte flag.
    /// </summary>
    public abstract void handleSuccessMatchPvp(int target_id, Locate_PlayerInfo_Pack target_info, byte attack_flag);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleFailedMatch();
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleRivalReady();
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void handleRefreshQQVipUI(int vipflag, int awardflag);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleShowChallegeUI();
    /// <summary>
    /// One event list.
    /// </summary>
    public abstract void handleAllSceneEvent( List<SEventData> list);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleNewSceneEvent(int type);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleNewSceneEventNum(int num);
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleSceneGameResult(int type, int answer, int result);
    /// <summary>
    /// An int type and an info object.
    /// </summary>
    public abstract void HandleGetTuHaoCatData(int type, tuhaoCatInfoAttr info);

	//运营活动返回协议
    public abstract void handleSignActReward(List<PlayerReward> reward_list);//每日签到
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleRefreshLuckActivity();       //幸运活动刷新
    /// <summary>
    /// A single reward.
    /// </summary>
    public abstract void handleLuckActivityReward(PlayerReward reward); //幸运活动宝箱返回
    /// <summary>
    /// An int type and a byte flag.
    /// </summary>
    public abstract void handleSetLuckActivityOpenFlag(int act_type, byte open_flag);   //幸运活动打开开关
    /// <summary>
    /// A reward list.
    /// </summary>
    public abstract void handleActPointReward(List<PlayerReward> reward_list);   //活跃奖励返回
    /// <summary>
    /// A size int passed beside the list, with which it may not agree.
    /// </summary>
    public abstract void handlePlayerFirstChargeAward(int state, int size, List<PlayerReward> reward_list); //首冲奖励
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handlePlayerFirstChargeData(int state, int id);  //首冲数据返回
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handlePlayerGodCardActStateClose();
    /// <summary>
    /// Three Int64 time values are mixed in with ints and a list.
    /// </summary>
    public abstract void handlePlayerChargeTotalItems(int limit, int curr_act_open, int curr_act_charge_money, Int64 end_time, List<SPlayerChargeTotalItems> ids,Int64 time_begin, Int64 time_end); //累计充值数据
    /// <summary>
    /// Includes a size next to the list.
    /// </summary>
    public abstract void handlePlayerLargeChargeAward(int item_id, int state, int size, List<PlayerReward> reward_list); //累计充值每项奖励的领取情况
    /// <summary>
    /// One Int64 time.
    /// </summary>
    public abstract void handlePlayerDropDoubleState(int open, Int64 time, int item_id);  //掉落双倍活动每种道具是否打开开关

    /// <summary>
    /// Two separate arena lists.
    /// </summary>
    public abstract void handleRefreshArenaList(byte type, List<SArena> top_arena_list, List<SArena> near_arena_list); //刷新竞技场名次条目(前3名和附近)
    /// <summary>
    /// A byte flag and a card list.
    /// </summary>
    public abstract void handleShowPvpPickList(byte ready_flag, List<SCardDisplayInfo> card_list); // 显示挑选列表
    /// <summary>
    /// An int-to-int dictionary.
    /// </summary>
    public abstract void handleReportPvpCampScore(Dictionary<int, int> camp_score);
    /// <summary>
    /// Keyed by SCardDisplayInfo, so lookups depend on that type's own equality and hash code.
    /// </summary>
    public abstract void handleGetPvpAiInfo(Dictionary<SCardDisplayInfo, int> card_list);// 获取战斗Ai数据
    /// <summary>
    /// An info object and a byte flag.
    /// </summary>
    public abstract void handleShowPvpAiInfo(SArenaAiInfo ai_info, byte is_fight);
    /// <summary>
    /// One byte.
    /// </summary>
    public abstract void handleRivalLeave(byte is_win);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleInitArenaSuccess();
    /// <summary>
    /// An int id and a byte flag.
    /// </summary>
    public abstract void handleStartPvp(int target_id, byte pick_flag); // 准备战斗前同步双方的数据
    /// <summary>
    /// A byte flag and an Int64 time.
    /// </summary>
    public abstract void handleChangeAiState(byte is_fight, Int64 ai_dead_time);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleShowPvpListRewardScore(int get_score);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleShowPvpFightRewardScore(int get_score);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleTimeOutAttackAi();
    /// <summary>
    /// Two bytes.
    /// </summary>
    public abstract void handleShowFormationReady(byte rival_ready, byte attack_flag);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleSetPvpRebornTime();
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleClearPvpDead();
    /// <summary>
    /// One byte.
    /// </summary>
    public abstract void handleEnterPvpPick(byte enter_pick_flag);
    /// <summary>
    /// One Int64 value.
    /// </summary>
    public abstract void handlePickEndTime(Int64 end_time);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleEnterFormation();
    /// <summary>
    /// Two ints plus a list.
    /// </summary>
    public abstract void handleShowPvpBoardList(int user_pos, int pos, List<SArena> show_list);
    /// <summary>
    /// A byte type plus a reward list.
    /// </summary>
    public abstract void handlePvpExReward(byte drop_type, List<PlayerReward> reward_list);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleReportPvpRollRecord();
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleUpdatePvpReceiveList();
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleResetApplyPvpSetting();

    /*********************  世界喇叭 ***********************************/
	public abstract void handleWorldBroadCast( string bc_msg, int priority );

    /********************* 家族相关 *************************************/
	public abstract void handleFamilyCreateRsp(int ret);
	/// <summary>
	/// A result plus two Int64 ids.
	/// </summary>
	public abstract void handleFamilyLeaderChangeRsp(int ret, Int64 old_leader, Int64 new_leader);
	/// <summary>
	/// A result, a flag int, a player pack and an active object.
	/// </summary>
	public abstract void handleFamilyPlayerInfoRsp(int ret, int self_flag, SFamilyPlayer_Pack info, SFamilyPlayer_Active active);
	/// <summary>
	/// A result and a player pack.
	/// </summary>
	public abstract void handleFamilyAcceptInviteRsp(int ret, SFamilyPlayer_Pack info);
	/// <summary>
	/// Two packs.
	/// </summary>
	public abstract void handleFamilyInviteJoinRequest(SFamilyPlayer_Pack invite, SFamily_FamilyInfo_Pack family);
    /// <summary>
    /// One family pack.
    /// </summary>
    public abstract void handleFreshFamily(SFamily_FamilyInfo_Pack family);
	/// <summary>
	/// A result, info and active data.
	/// </summary>
	public abstract void handleFamilyFamilyInfoRsp(int ret, SFamily_FamilyInfo_Pack info, SFamily_Active active);
	/// <summary>
	/// A result and an Int64 id.
	/// </summary>
	public abstract void handleFamilyJoinRsp(int ret, Int64 familyId);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleFamilyRndJoinRsp(int ret);
	/// <summary>
	/// A result and two Int64 ids.
	/// </summary>
	public abstract void handleFamilyAcceptJoinRsp(int ret, Int64 p_id, Int64 guid);
	/// <summary>
	/// A result and one Int64.
	/// </summary>
	public abstract void handleFamilyRejectJoinRsp(int ret, Int64 guid);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilyLeaveRsp(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilyMemberRankAppointRsp(int ret);
	/// <summary>
	/// A total int passed with the list, whose Count may not equal it.
	/// </summary>
	public abstract void handleBrowseFamiliesRsp(int ret, int total, List<SFamily_FamilyBase> families_list);
	/// <summary>
	/// A result and a list.
	/// </summary>
	public abstract void handleSearchFamilyRsp(int ret, List<SFamily_FamilyBase> families_list);
	/// <summary>
	/// A result and a list.
	/// </summary>
	public abstract void handleFamilyBrowseJoinAppliesRsp(int ret, List<SFamilyPlayer_Pack> player_list);
	/// <summary>
	/// An int version with a list.
	/// </summary>
	public abstract void handleFamilyBrowseMembersRsp(int ret, int ver, List<SFamilyPlayer_Pack> player_list);
	/// <summary>
	/// An int version with a log list.
	/// </summary>
	public abstract void handleFamilyBrowseLogRsp(int ret, int ver, List<SFamily_Log_Pack> log_list);
	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void handleFamilyLevUpRsp(int ret, int build, int newLev);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilyStartPrayRsp(int ret);
	/// <summary>
	/// A result and an Int64 list.
	/// </summary>
	public abstract void handleFamilyDismissMembersRsp(int ret, List<Int64> player_list);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilyRetireRsp(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilySetNoticeRsp(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilySetNameRsp(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilyInviteJoinRsp(int ret);
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void handleFamilyObtainSalaryRsp(int ret, int val);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilyDonateRsp(int ret);
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void handleFamilySetIconRsp(int ret, int icon);
	/// <summary>
	/// A result and an Int64 list.
	/// </summary>
	public abstract void handleFamilyMyAppliesRsp(int ret, List<Int64> family_lst);
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void handleFamilyQuerySalaryRsp(int ret, int val);
	/// <summary>
	/// A result and a pray object of the same type as family_pray_.
	/// </summary>
	public abstract void handleFamilyEnterPrayRsp(int ret, FamilyPray_Active pray);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleFamilyInitPrayRsp(int ret);
	/// <summary>
	/// Parameterless.
	/// </summary>
	public abstract void handleFamilyActiveData();
	/// <summary>
	/// An Int64 id, a name, a count and a list.
	/// </summary>
	public abstract void handleFamilyPrayLog(Int64 prayer_id, string prayer_name, int pray_count, List<PlayerReward> award_list);
	/// <summary>
	/// A result and a list.
	/// </summary>
	public abstract void handleFamilyPrayAwardRsp(int ret, List<PlayerReward> award_list);
	/// <summary>
	/// One order list.
	/// </summary>
	public abstract void handleFamilyActiveOrder(List<FamilyActiveOrder> order_list);
	/// <summary>
	/// A pray object and an active object.
	/// </summary>
	public abstract void handleFamilyPrayActiveCmd(FamilyPray_Active pray, SFamily_Active active);
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void handleFamilyEnterActiveRspCmd(int ret, int active_type);
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void handleFamilyLeaveActiveRspCmd(int ret, int active_type);
    /// <summary>
    /// A result and a reward list.
    /// </summary>
    public abstract void handleFamilyChestRewardRspCmd(int ret, List<PlayerReward> rewards);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleFamilyFreshChestsRspCmd();
	/// <summary>
	/// Ends with a bool, where most handlers here use byte or int flags.
	/// </summary>
	public abstract void handleFamilyBlesssPlayerInfoRspCmd(int ret, List<int> openedChests, int wash_count, int fix_count, int plating_count, bool cur_have_chest);

    /// <summary>
    /// Takes a size alongside its list.
    /// </summary>
    public abstract void handleDonateChest(int ret, int size, List<PlayerReward> rewards);
    /// <summary>
    /// Each of the three lists comes with its own size int, and none of those sizes is checked
    /// against the list's Count here.
    /// </summary>
    public abstract void handleDonateChestInfo(int ret, int max_value, int cur_value, int chest_value_size, List<int> chest_value, int reward_counts_size, List<int> reward_counts, int rewards_size, List<PlayerReward> rewards);
	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void handleSpecialWeaponAttr(int type,int result,int hitcnt);

	/// <summary>
	/// Five ints.
	/// </summary>
	public abstract void handlePrayLotsMessage(int type,int cur_num,int max_num,int rank_idx,int hit_cnt);
	/// <summary>
	/// An int and a rank list.
	/// </summary>
	public abstract void handlePrayLotsRankInfo(int luckyNumber,List<SPrayLotsRankInfo> rankList);
	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void handlePrayLotsActivityInfo(int bgnTime,int endTime,int isOpen);

	//共享位置
	public abstract void handleLocatePlayerGotoInfo(Int64 p_id, int scene, float x, float y, Locate_PlayerInfo_Pack gps_player);
	/// <summary>
	/// One sync object.
	/// </summary>
	public abstract void handleLocatePlayerSync(Locate_PlayerSync data);
	/// <summary>
	/// The position is passed as two floats beside a scene int.
	/// </summary>
	public abstract void handleLocatePlayerGotoRsp(int ret, int scene, float x, float y);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleLocateFreshNearbyRsp(int ret);
	//组队
	public abstract void handleTeamJoinRsp(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamCreateRsp(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamInviteRsp(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamAcceptInviteRsp(int ret);
	/// <summary>
	/// A result and an Int64 id.
	/// </summary>
	public abstract void handleTeamRejectApplierRsp(int ret, Int64 p_id);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamKicked(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamKickPartnerRsp(int ret);
	/// <summary>
	/// Two ints and an Int64.
	/// </summary>
	public abstract void handleTeamAutoMatchRsp(int ret, int cls, Int64 err_player);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamLeaveRsp(int ret);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamChangeLeaderRsp(int ret);
	/// <summary>
	/// A result and an Int64 id.
	/// </summary>
	public abstract void handleTeamJoinAcceptRsp(int ret, Int64 p_id);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamBroadcastInviteRsp(int ret);
	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void handleTeamFreshMatchInfoRsp(int ret, int teamNum, int partnerNum);
	/// <summary>
	/// One result.
	/// </summary>
	public abstract void handleTeamClearAppliesRsp(int ret);
	/// <summary>
	/// A result and an Int64 id.
	/// </summary>
	public abstract void handleTeamInitReadyCheckRsp(int ret, Int64 p_id);
	/// <summary>
	/// One team pack, the same type as team_info_.
	/// </summary>
	public abstract void handleTeamInvitePartner(KTeamInfo_Pack team);
	/// <summary>
	/// Six values, including a bool and a byte flag.
	/// </summary>
	public abstract void handleTeamTeamInfo(int ret, KTeamInfo_Pack team, List<KTeamPartner_Pack> members, bool myTeamFlag, Int64 memberId, byte joinFlag);
	/// <summary>
	/// A member list of the same type as team_members_.
	/// </summary>
	public abstract void handleTeamShowReadyCheck(List<KTeamPartner_Pack> members);
	/// <summary>
	/// A member list.
	/// </summary>
	public abstract void handleTeamReadyUpdate(List<KTeamPartner_Pack> members);
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void handleTeamMembersUpdate(int teamId);
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void handleTeamInfoUpdate(int teamId);
	/// <summary>
	/// A result and a team list.
	/// </summary>
	public abstract void handleTeamBrowseTeamsRsp(int ret, List<KTeamInfo_Pack> teams_list);
	/// <summary>
	/// A result and an applier list.
	/// </summary>
	public abstract void handleTeamAppliersRsp(int ret, List<KTeamPartner_Pack> applier_list);
	//family bless timeout
	public abstract void handleFamilyStartBless(int pro_id, int lev, int bless_type, int fight_ability, List<SCardDisplayInfo> display_infos);
    
    /// <summary>
    /// Three ints and a reward list.
    /// </summary>
    public abstract void handleSlotResultCmd(int num, int left_play_num, int left_reset_num, List<PlayerReward> list);
    
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleRewardSlotCmd(int ret);

    /* 查看剧情界面宝箱 */
    public abstract void handleGeneralStoryOpenChestCmd(int ret, string scene_name, int field_id, List<PlayerReward> reward);

    /* 欢乐扫雷协议 */
    public abstract void handleDungeonMatchWaiting(int ret);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleDungeonInfo(int ret);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleDungeonStartGame(int ret);
    /// <summary>
    /// Parameterless, like the next handler.
    /// </summary>
    public abstract void handleDungeonWarriorsSync();
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleDungeonMonstersSync();
    /// <summary>
    /// A result and an Int64.
    /// </summary>
    public abstract void handleDungeonRuneUseRsp(int ret, Int64 p_id);
    /// <summary>
    /// Two Int64 ids and an int.
    /// </summary>
    public abstract void handleDungeonRuneUseShow(Int64 src, Int64 des, int item);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleDungeonCancelMatchRsp(int ret, int teamId);
    /// <summary>
    /// Two ints and an Int64.
    /// </summary>
    public abstract void handleDungeonCancelMatchReason(int ret, int teamId, Int64 p_id);
    /// <summary>
    /// Four ints.
    /// </summary>
    public abstract void handleDungeonLockMonsterRsp(int ret, int dungeonId, int monsterPos, int lockInterval);
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleDungeonFightMonsterRsp(int ret, int dungeonId, int monsterPos);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleDungeonFightBossRsp(int ret);
    /// <summary>
    /// One Int64.
    /// </summary>
    public abstract void handleDungeonWarriorRevive(Int64 p_id);
    /// <summary>
    /// The id is a long here, while the dungeon id and position are ints.
    /// </summary>
    public abstract void handleDungeonFightMonsterResult(int dungeonId, long p_id, int monsterPos);
    /// <summary>
    /// A long id with two ints.
    /// </summary>
    public abstract void handleDungeonFightBossResult(int dungeonId, long p_id, int damageVal);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleDungeonQueryRsp(int ret);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handlePersonalLineupRsp(int ret);

    /// <summary>
    /// A count plus a list.
    /// </summary>
    public abstract void handleDungeonShowLotteryRsp(int count, List<PlayerReward> reward_list);
    /// <summary>
    /// An index and one reward.
    /// </summary>
    public abstract void handleDungeonLotteryRsp(int index, PlayerReward reward);
    /// <summary>
    /// An Int64 coin value.
    /// </summary>
    public abstract void handleDungeonLotteryCoinChange(Int64 coin);
    /// <summary>
    /// One stats object.
    /// </summary>
    public abstract void handleDungeonReward(Dungeon_Stats stats);

    /* 处理服务器ping返回 */
    public abstract void handlePingRsp(double dv);

    /* 处理活动排序 */
    public abstract void handleActivitySortIndex(Dictionary<int, ActivityInfo> activitySortMap);

	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void handleDealCards(int deal_card_times_, int cost, int code);

    /// <summary>
    /// Two Int64 values.
    /// </summary>
    public abstract void handleTRankedArenaWorship(Int64 worship_val, Int64 p_id);
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleWorshipReward(int RewardType, int RewardID, int RewardNum);
    /// <summary>
    /// Two Int64 values and four ints.
    /// </summary>
    public abstract void handleRankedArenaWorship(Int64 worship_val, Int64 p_id, int RewardType, int RewardID, int RewardNum, int RewardFlag);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleRankedArenaWorshipNum(int worship_num);
    /// <summary>
    /// One string.
    /// </summary>
    public abstract void handleRankedArenaDeclaration(string declaration_val);
    /// <summary>
    /// One string.
    /// </summary>
    public abstract void handleRankedArenaSignature(string signature_val);
    /// <summary>
    /// Nested dictionaries: an outer Int64 key leads to an inner int-keyed map, and the indexer
    /// throws at either level if the key is missing.
    /// </summary>
    public abstract void handleRankedArenaChallengeList(List<SChallegeInfo> ch_list, Dictionary<Int64, Dictionary<int, ChallegeCardInfo>> cd_dictionary);

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleNetConnectFail();

    /// <summary>
    /// Passes the same AddTimesData type as the m_addTimesData field.
    /// </summary>
    public abstract void handleAddTimesData(AddTimesData atd);

    /// <summary>
    /// A long end time with ints and a list.
    /// </summary>
    public abstract void handleCompetitiveActivityInfo(int activity_type, int state_, long end_time, List<SActivityReward> items);

    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleGetActivityReward(int activity_type, int index, int opr);

    /// <summary>
    /// An int and one reward item.
    /// </summary>
    public abstract void handleSendItemState(int activity_type, SActivityReward item);

    /// <summary>
    /// One store data object.
    /// </summary>
    public abstract void handleRefreshShop(VarietyStoreData atd);

    /// <summary>
    /// A data object and an int status.
    /// </summary>
    public abstract void handleShareAGiftAllInfo(ShareAGiftData atd, int cur_gift_status);

    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleShareAGiftStatus(int cur_gift_status);

    /// <summary>
    /// Same parameter shape as handleCompetitiveActivityInfo.
    /// </summary>
    public abstract void handleSpurtInfo(int activity_type, int state_, long end_time, List<SActivityReward> items);

    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleSpurtRewardRet(int index, int opr_ret);

    /// <summary>
    /// One list.
    /// </summary>
    public abstract void freshItemsComplete(List<SActivityReward> items);
	//单笔充值
	public abstract void handleSynSingleConsumeStat(int activityId, int activityType, int actStat, long endTime, List<SActivityReward> list);
	/// <summary>
	/// Three ints.
	/// </summary>
	public abstract void handleSingleConsumeReward(int activityId, int activityType, int guid);
	/// <summary>
	/// One unit.
	/// </summary>
	public abstract void handleSynSingleConsumeUnit(SActivityReward unitStat);
	//累计vip
	public abstract void handleSynDailyVipStat(int activityId, int activityType, int actStat, long endTime, List<SActivityReward> list);
	/// <summary>
	/// Three ints, the same shape as handleSingleConsumeReward.
	/// </summary>
	public abstract void handleDailyVipReward(int activityId, int activityType, int guid);
	/// <summary>
	/// One unit.
	/// </summary>
	public abstract void handleSynDailyVipUnit(SActivityReward unitStat);

    //限时折扣客户端相关
    public abstract void handleShopDiscountTimeInfo(string begin_time, string end_time,long leftTime);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleTimeLimitDiscountReaminTimes(int reamin_times);
    /// <summary>
    /// A bool followed by an int and three long times.
    /// </summary>
    public abstract void handleFortueCateSimpleInfo(bool bActivityOpen, int limitType, long beginTime, long endTime, long currentTime);
    /// <summary>
    /// One info object.
    /// </summary>
    public abstract void handleFortueCateDetailInfo(FontuneCatInfo fcInfo);
    /// <summary>
    /// Four ints.
    /// </summary>
    public abstract void handleBuyFortueCate(int ret, int failedType, int fortune_index, int current_diamond);
    /// <summary>
    /// An int, three longs and an id list.
    /// </summary>
    public abstract void handleEnhancePromotion(int open, long start_time, long end_time, long remainTime, List<int> subIDs);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleEnhancePromotionRatio(int type, int ratio);
    /// <summary>
    /// One status object.
    /// </summary>
    public abstract void handleTimeLimitDiscountStatus(STimeLimitDiscountStatus status);
    /// <summary>
    /// Passes the same type as the m_timeLimitDiscountData field.
    /// </summary>
    public abstract void handleTimeLimitDiscountData(STimeLimitDiscountData data);
    
    //幸运红包活动
    public abstract void handleRedPacketRebate(int stage, int subID, int cur_day, long remainTime, List<SRedPacketRebateDayData> rebates);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleDrawRedPacketRebateReward(int error, int day);

    //寻宝活动数据
    public abstract void handleSnatchAwardSingleRespone(int ret, int lucky_value, int be_final, PlayerReward player_reward);
    /// <summary>
    /// The multi variant takes a reward list where the single variant takes one reward.
    /// </summary>
    public abstract void handleSnatchAwardMultiRespone(int ret, int lucky_value, int be_final, List<PlayerReward> player_rewards);
    /// <summary>
    /// A result and a list.
    /// </summary>
    public abstract void handleSnatchBoxRespone(int ret, List<PlayerReward> player_rewards);
    /// <summary>
    /// Four ints and three long times.
    /// </summary>
    public abstract void handleSnatchSimpleInfoRespone(int activity_id, int activity_state, int snatch_times, long activity_begin_time, long activity_end_time, long current_time, int lucky_value);
    /// <summary>
    /// One info object.
    /// </summary>
    public abstract void handleSnatchAwardInfoRespone(SnatchAwardInfo saInfo);

    /// <summary>
    /// An Int64 time and a record list.
    /// </summary>
    public abstract void handleGetGroupPurchaseInfo(Int64 time, List<GroupPurchaseRecord> record);
    /// <summary>
    /// An index and one record.
    /// </summary>
    public abstract void handleBuyGroupPurchaseItem(int index, GroupPurchaseRecord record);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleSendGroupPuchase(int state, int id);
    
    
    //掉落排行活动
    public abstract void handleDropRankActivityInfo(int state, int activity_id, long begin_time, long expire_time, long end_time, long remain_time, int gather_item_sid, int cur_item_num, List<SDropRankItem> items);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleGetDropRankActivityReward(int index, int opr);
    /// <summary>
    /// One item.
    /// </summary>
    public abstract void handleDropRankItemData(SDropRankItem item);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleDropRankInfoChange(int cur_num);

    /*（33.4）进阶宝箱*/
    public abstract void handleSeniorChestData(int activity_id_, int can_buy_chest_count_, Int64 activity_end_time_, int total_counts);
    /// <summary>
    /// A result and a reward list.
    /// </summary>
    public abstract void handleSeniorChestRequest(int result, List<PlayerReward> reward_list);

    /*双倍掉落活动数据处理*/
    public abstract void handleDoubleDropActivityData(int open_activity_id_, long activity_begin_time_, long activity_end_time_, int remain_time, int sys_type);
    
    /* 家园许愿树活动处理 */
    public abstract void handleWishingTreeInfo(Int64 p_id, HomeLandWishTreeInfo wish_tree_info);
    /// <summary>
    /// A count passed beside the log list.
    /// </summary>
    public abstract void handleWishingTreeBrowseLogs(int ret, int count, List<HomeLandWishTreeLog> logs);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleDoWishingTree(int ret);
    /// <summary>
    /// An int type and a reward list.
    /// </summary>
    public abstract void handleDoWishingTreeRewards(int trigger_type, List<PlayerReward> reward_list);
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleReqWishingFriendsStat();
    
    /*道具兑换活动*/
    public abstract void handleItemExchangeActivityInfo(Int64 countdown, List<SItemExchange> item_exchanges);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleItemExchangeActivityReward(int index, int opr);

    /*限时神将*/
    public abstract void handleTimeLimitGodCardInfo(STimeLimitGodCardInfo info);

    //豪气嘉年华
    public abstract void handleHoildayCarnivalInfo( HoildayActInfo act_info );
    /// <summary>
    /// One detail object.
    /// </summary>
    public abstract void handleHoildayDetailInfo( HoildayDeTialInfo detail_info );
    /// <summary>
    /// Has the same four int parameters as HandleCarnivalItemStatusCmd.
    /// </summary>
    public abstract void HandleHoildayCarnivalItemStatusCmd(int guid, int status, int value, int cur_total_weight);
    /// <summary>
    /// Six ints, matching the shape of HandleCarnivalGlobaleStatusCmd.
    /// </summary>
    public abstract void HandleHoildayCarnivalGlobaleStatusCmd(int system_status, int cur_total_weight, int award_flag, int period_day, int over_cd_time, int overed_times);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void HandleHoildayCarnGlobalRewardStatusCmd(int system_status);

    //摇一摇
    public abstract void handleShakeHeartAppear();
    /// <summary>
    /// One reward and three ints.
    /// </summary>
    public abstract void handleGetShakeReward(PlayerReward reward,int mutiNum ,int rec_status , int range_index);

    /// <summary>
    /// One info object.
    /// </summary>
    public abstract void handleCarnivalGlobalDetailInfo(CarnivalGlobalInfo global_reward_info);

    //前往成都
    public abstract void handleBuyTravelChinaTimes(int result, int buy_times);
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleChooseTravelChinaReward(int result, int index, int total_round);
    /// <summary>
    /// A result and one data object.
    /// </summary>
    public abstract void handleRollTravelChinaDice(int result, CTravelChinaData data);


    //钓鱼系统
    public abstract void handleFishPondConfiginfo( int vitality, int showGuide , int single_refresh_cost,int vitality_upper_bound,int vitality_possess_upper_bound,int buy_one_vitality_cost, int buy_advancedfishingrod_cost, int free_refresh_rod_times);
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleFishingRodInfo( int rod_type, int item_type, int refresh_times );
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleFishingRewards( int opr, int reward_id );
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleBuyFishPondVitality(int opr);

    /*累计充值变成通用数据，由类型值来判断是哪个活动*/
    public abstract void handleSynFortuneGiftStat(int activityId, int activityType, int actStat, long endTime, List<FortuneGiftUnitStat> list);
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleFortuneGiftReward(int activityId, int activityType, int guid);
    /// <summary>
    /// One unit.
    /// </summary>
    public abstract void handleSynFortuneGiftUnit(FortuneGiftUnitStat unitStat);

    public abstract void handleSynConsumeGiftStat(int activityId, int activityType, int actStat, long endTime, List<ConsumeGiftUnitStat> list);
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleConsumeGiftReward(int activityId, int activityType, int guid);
    /// <summary>
    /// One unit.
    /// </summary>
    public abstract void handleSynConsumeGiftUnit(ConsumeGiftUnitStat unitStat);
    
    //装备培养
    public abstract void handleEquipStrengthen(int ret, int card_id, byte equip_slot, int effect_time);
    /// <summary>
    /// The slot is a byte, as in handleEquipStrengthen.
    /// </summary>
    public abstract void handleEquipStrengthenBreak(int ret, int card_id, byte equip_slot);
    /// <summary>
    /// An int result, an int card id and a byte slot.
    /// </summary>
    public abstract void handleEquipFeedExp(int ret, int card_id, byte equip_slot);
    /// <summary>
    /// Same shape as handleEquipFeedExp.
    /// </summary>
    public abstract void handleEquipAwaken(int ret, int card_id, byte equip_slot);
    /// <summary>
    /// Same shape as handleEquipFeedExp.
    /// </summary>
    public abstract void handleEquipDropStar(int ret, int card_id, byte equip_slot);
    /// <summary>
    /// Takes several slots as a byte list, where the single-slot handlers take one byte.
    /// </summary>
    public abstract void handleEquipStrengthenAll(int ret, int card_id, List<byte> equip_slots);
    /// <summary>
    /// Same list shape as handleEquipStrengthenAll.
    /// </summary>
    public abstract void handleEquipStrengthenBreakAll(int ret, int card_id, List<byte> equip_slots);
    
	//灵兽//
	public abstract void HandlePetDecomposeCmd(int pet_pid, List<PlayerReward> rewards);
	/// <summary>
	/// A whole pet object.
	/// </summary>
	public abstract void HandleAddPetCmd(SGamePet pet);
	/// <summary>
	/// A float experience value.
	/// </summary>
	public abstract void HandlePetExpChangeCmd(int pet_sid, float exp);
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void HandlePetLevelUpCmd(int pet_sid, int level);
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void HandlePetStarUpCmd(int pet_sid, int star_level);
	/// <summary>
	/// Two ints.
	/// </summary>
	public abstract void HandlePetAwakenRankUpCmd(int pet_sid, int awaken_rank);
	/// <summary>
	/// One int.
	/// </summary>
	public abstract void HandleDelPetCmd(int pet_sid);
	/// <summary>
	/// Two ints and a byte slot.
	/// </summary>
	public abstract void HandlePetCombineCardCmd(int card_sid, int pet_sid, byte slot);
	/// <summary>
	/// An int and a byte slot.
	/// </summary>
	public abstract void HandlePetUncombineCardCmd(int card_sid, byte slot);
	/// <summary>
	/// One int list.
	/// </summary>
	public abstract void HandleActivePetCmd(List<int> pet_pids);
	/// <summary>
	/// An int and a name string.
	/// </summary>
	public abstract void HandlePetRenameCmd(int pet_pid, string pet_name);

    //充值返回
    public abstract void handleRechargeActInfo(int activity_type, int state_, long end_time, List<SActivityReward> items);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleRechargeRewardRet(int index, int opr_ret);
    /// <summary>
    /// One list.
    /// </summary>
    public abstract void freshRechargeActItems(List<SActivityReward> items);
    //折扣协议
    public abstract void handleShopDiscountStat(byte shoptype);

    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handlePlayerLotteryLimitUpdate();

    //道具兑换活动
    public abstract void handleDropItemsActivityInfo(Int64 countdown, int item_id, int ItemCnt, List<SActivityDropItemsInfo>  exchange_items);
    /// <summary>
    /// Takes an int count, a byte index, a byte result and a list.
    /// </summary>
    public abstract void handleDropRewardInfo(int ItemRemainCnt, byte index, byte opr_ret, List<SActivityDropItemsInfo> ret_exchanges);
    /// <summary>
    /// One bool.
    /// </summary>
    public abstract void handleDropRedTipsFresh(bool redTipsFresh);

    //商业化返回
    public abstract void handleLoginQueueInfo(int pos);
    /// <summary>
    /// A file name and a list of byte types.
    /// </summary>
    public abstract void handleCommerceConfigFileHotUpdate(string filename, List<byte> actTypeList);
    /// <summary>
    /// Ten parameters, with two long times among ints and a reward list.
    /// </summary>
    public abstract void handleSelectGiveActivity(int state_, long left_time, long end_time, int act_id, int money, int inter_type, int today_selected, int tomor_selected, int result, List<PlayerReward> reward_list);
    /**********************服务器回流活动相关处理***************************/
    /* - 信用相关- */
    public abstract void handleBackflowCreditChange(int value);
    /* - 回流好友 - */
    public abstract void handleFriendCallback( int result, string open_id, string key);
    /// <summary>
    /// A result and one string.
    /// </summary>
    public abstract void handleFriendBind(int result, string open_id);
    /// <summary>
    /// A string, a name, and two ints.
    /// </summary>
    public abstract void handleFriendBindQueryResult(string open_id, string player_name, int level, int head_icon);

    /* - 服务器通知信用相关 - */
    public abstract void handleBackflowShopTips(List<string> tips);

    /* 服务器上线天数 */
    public abstract void handleServerOpenDays(int last_days, int days);
    /* 返利和分享领奖 */
	public abstract void handleBackFlowReqRward(List<SBackflowAwardInfo> info);
    /* 回流特权领取 */
    public abstract void handleBackFlowPrivilegeState(byte guid, byte state);
    /* 同步各个BY的状态 */
    public abstract void handleBackflowSynState();
    /* 服务器通知关闭 */
    public abstract void handleBackFlowEndState(int is_open);
    /* CSV加载 */
    public abstract void handleBackFlowCsvUpdate();

    /***********************防沉迷******************/
    public abstract void handleResetRealNameFlag();
    /// <summary>
    /// One reward list.
    /// </summary>
    public abstract void handleRealNameRewards(List<PlayerReward> rewards);
    /* 兑换码礼包 */
    public abstract void handleActivateCodeExchange(E_ActivateCodeExchangeErrorType rtCode, List<PlayerReward> rewards);

    /*平台点评*/
    public abstract void handlePlatformComment();

    /* 游戏服拉取开关# */
    public abstract void handleXGModifySwitchRsp(int ret);

    /// <summary>
    /// One list of ints.
    /// </summary>
    public abstract void handleXGRequestSwitchRsp(List<int> rewards);

    //争霸赛系统处理接口部分
    public abstract void handleConquerSyncInfo();
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleConquerJoin(int ret);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleConquerGetFormation(int ret);
    /// <summary>
    /// Two ints plus two objects.
    /// </summary>
    public abstract void handleConquerGetConqueror(int ret, int stage, ConquerorInfo conqueror, ConquerFormation formation);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleConquerEmbattle(int ret);
    /// <summary>
    /// This and the three handlers below are parameterless.
    /// </summary>
    public abstract void handleConquerBeginElim();
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleConquerEndElim();
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleConquerBeginPeak();
    /// <summary>
    /// Parameterless.
    /// </summary>
    public abstract void handleConquerEndPeak();
    /// <summary>
    /// The stage is an EConquerStage enum and the round a byte, so round values are limited to
    /// 0..255.
    /// </summary>
    public abstract void handleConquerBeginRound(EConquerStage stage, byte round, int battleId);
    /// <summary>
    /// Same parameter shape as handleConquerBeginRound.
    /// </summary>
    public abstract void handleConquerEndRound(EConquerStage stage, byte round, int battleId);
    /// <summary>
    /// One battle id.
    /// </summary>
    public abstract void handleConquerStartBattle(int battleId);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleConquerSyncBattleInfo(int ret, int battleId);
    /// <summary>
    /// Two ints and a reward list.
    /// </summary>
    public abstract void handleConquerDrawReward(int ret, int battleId, List<PlayerReward> rewards);
    /// <summary>
    /// A starting index and a list.
    /// </summary>
    public abstract void handleConquerLogInfo(int log_begin_index, List<SConquerLogInfo> loginfos);
    /// <summary>
    /// One int.
    /// </summary>
    public abstract void handleConquerGetBetInfo(int bet_ret);
    /// <summary>
    /// Three ints.
    /// </summary>
    public abstract void handleConquerBetIn(int bet_index, int bet_type, int bet_ret);
    /// <summary>
    /// One code.
    /// </summary>
    public abstract void handleConquerRankList(int err_code);
    /// <summary>
    /// One code.
    /// </summary>
    public abstract void handleConquerShareVideo(int err_code);
    /// <summary>
    /// A code and a list.
    /// </summary>
    public abstract void handleConquerShopInfo(int err_code, List<SConquerShopInfo> shopItems);
    /// <summary>
    /// Two ints.
    /// </summary>
    public abstract void handleConquerShopBuy(int err_code, int item_sid);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleConquerSyncPeakInfo(int ret);

    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleQueryQQGroupInfo(int result);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleBindQQGroupResp(int result);
    /// <summary>
    /// One result.
    /// </summary>
    public abstract void handleUnbindQQGroup(int result);
    /// <summary>
    /// Has the same one-int shape as HandleConnectOKCmd, so both exist side by side as separate
    /// abstract members.
    /// </summary>
    public abstract void handleNetConnectOK(int client_id);
    /// <summary>
    /// Same shape as HandleReconnectOKCmd and handleNetConnectOK.
    /// </summary>
    public abstract void handleNetReconnectOK(int client_id);

	// ############################
}
