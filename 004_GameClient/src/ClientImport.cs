/*
 * Binds managed code to a native library. Apart from two constants, every member is a static
 * extern method whose DllImport names the library through dllPath and an EntryPoint string
 * matching the method name. The native export, not the C# name, is what each call reaches. The
 * calls come in three shapes: lifecycle and per-frame calls that drive the native side; queries
 * that answer through return values, ref variables, caller-owned arrays or raw IntPtr addresses;
 * and set-prefixed registrations that mostly hand managed delegates to native code as callbacks.
 * The class keeps no state, and no call order is enforced by these declarations.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;
using vector3f = UnityEngine.Vector3;
using vector2f = UnityEngine.Vector2;

public partial class ClientImport
{
    /// <summary>
    /// Library name without prefix or extension. The runtime's library loader tries the platform's
    /// usual decorations when it searches, so this one name can resolve to a differently named file
    /// on each platform. As a const it is baked into every DllImport attribute at compile time, so
    /// changing it rebinds all entry points at once.
    /// </summary>
    public const string dllPath = "ClientDll";
    /// <summary>
    /// Element count used as SizeConst for the four guid buffers near the end of the class. It is
    /// declared ushort but converts implicitly to the int the attribute expects. The arrays passed
    /// to those calls are the actual memory the native code writes into, so sizing them from this
    /// constant (512 ints, 2048 bytes) keeps them in step with the declaration.
    /// </summary>
    public const ushort TABLE_MAX_NUM = 512;

    /// <summary>
    /// The int argument here is the same kind of value that most calls below take as
    /// local_client_id in first position. closeGameClient takes that same single int, which makes
    /// the two a matched pair around a client's lifetime on the managed side.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "createGameClient")]
    public static extern int createGameClient (int local_client_id);

    /// <summary>
    /// Returns a raw address into native memory. The marshaler neither copies nor frees what it
    /// points to, so decoding it (for example with Marshal.PtrToStructure), checking it against
    /// IntPtr.Zero and knowing how long it stays valid all fall to the caller and the library. The
    /// first parameter is spelled local_cleint_id here; only its position matters to the native
    /// call.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getBuffInfo")]
    public static extern IntPtr getBuffInfo(int local_cleint_id, int uint_id);

    /// <summary>
    /// Same pointer contract as getBuffInfo. scene_type crosses as a plain 32-bit int, so no enum
    /// range checking happens on the managed side.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getGeneralStory")]
    public static extern IntPtr getGeneralStory(int local_cleint_id, int scene_type);

    /// <summary>
    /// Returns nothing, so a caller cannot learn from this call whether the id was known to the
    /// native side or what was released.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "closeGameClient")]
    public static extern void closeGameClient (int local_client_id);

    /// <summary>
    /// Takes no client id and no arguments at all, so its effect is not tied to any
    /// local_client_id. The int result is the only feedback the declaration offers.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "loadConfigs")]
    public static extern int loadConfigs ();

	/// <summary>
	/// Takes a single index instead of doing everything in one call like loadConfigs. How indexes
	/// map to configurations, and what the int result signals, are defined in the library.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "doLoadConfig")]
	public static extern int doLoadConfig (int index);

	/// <summary>
	/// Each of the three strings is converted to a native null-terminated copy that exists only for
	/// the duration of the call, so native code that keeps a path must copy it. With no CharSet on
	/// the attribute, the default string marshaling is used.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "initGameWork")]
	public static extern void initGameWork (string rd_path, string wr_path, string rd_pre_path);

    /// <summary>
    /// Parameterless and void, so there is nothing to check afterwards. It takes no client id,
    /// matching the shape of initGameWork rather than closeGameClient.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "closeGameWork")]
    public static extern void closeGameWork ();

    /// <summary>
    /// The directory and file name travel as two separate temporary string copies, so joining them
    /// into one path is done by the native side, not by this declaration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "reloadFileDataRes")]
    public static extern void reloadFileDataRes (string rd_path, string filename);

    /// <summary>
    /// Identical in shape to reloadFileDataRes: two temporary string copies and no result. A caller
    /// has no return value to tell whether the reload succeeded.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "reloadActivityConfigFile")]
    public static extern void reloadActivityConfigFile (string rd_path, string filename);

    /// <summary>
    /// Per-client and void, so any outcome has to reach managed code some other way, such as
    /// through a callback registered with set_handleReconnectOK.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "startReconnect")]
    public static extern void startReconnect (int local_client_id);

    /// <summary>
    /// Per-client and void. set_handleConnectOK registers a callback with a connect-related name,
    /// and that registered callback, not a return value, is the route back to managed code.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "sendCSConnect")]
    public static extern void sendCSConnect (int local_client_id);

    /// <summary>
    /// Returns a full 64-bit id. The mine calls and getPersonalInfo take Int64 ids of the same
    /// width, while getFarmInfo takes a 32-bit player_db_id, so that one needs an explicit cast.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPlayerDBId")]
    public static extern Int64 getPlayerDBId (int local_client_id);

    /// <summary>
    /// names and values are string arrays, which are not blittable. The marshaler builds a native
    /// array of string pointers, copies each element in, frees the copies after the call, and
    /// carries no change back. SizeConst 100 does not pad or cap arrays on the way in; the managed
    /// lengths decide how many strings are copied. count is how many entries native code is told to
    /// read, so with two-element arrays a count of 3 would point it past the copies.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "saveNativeSaves")]
    public static extern void saveNativeSaves (int local_client_id, int count, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] string[] names, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] string[] values);

    /// <summary>
    /// absolute_sec crosses as a 64-bit double. At one day (86400 s) a double still resolves about
    /// 1.5e-11 seconds, whereas a float at that magnitude steps in units of about 8 ms. The
    /// declaration therefore keeps fine time resolution over long sessions.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "gameWorkUpdate")]
    public static extern void gameWorkUpdate (int local_client_id, double absolute_sec);

    /// <summary>
    /// The string goes in as a temporary native copy. The int return is the only output; there is
    /// no buffer for the native side to write text back into.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "checkResponseProtocol")]
    public static extern int checkResponseProtocol (string constext_str);

    /// <summary>
    /// Takes only the client id and returns nothing. set_adjustTime separately registers a
    /// TadjustTime callback, which is the only other adjust-time path declared in this class.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "adjustTime")]
    public static extern void adjustTime (int local_client_id);

    /// <summary>
    /// m_second is a double, like the time passed to gameWorkUpdate. endStopGame takes the
    /// identical pair of arguments, so both calls carry the same client id and a time value of the
    /// same width.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "beginStopGame")]
    public static extern void beginStopGame (int local_client_id, double m_second);

    /// <summary>
    /// Mirror of beginStopGame with the same argument types. The declarations do not enforce that
    /// begin precedes end; any such rule is kept by the library.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "endStopGame")]
    public static extern void endStopGame (int local_client_id, double m_second);

    /// <summary>
    /// The byte array is blittable, so it is pinned and its address passed with no copy. msg_len,
    /// not msg_data.Length, tells native code where the message ends. A 4096-byte pooled buffer
    /// holding a 300-byte message is passed with msg_len 300, and a msg_len larger than the array
    /// would let native code read past it, since it cannot see the managed length.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "handleGameMessage")]
    public static extern int handleGameMessage (int local_client_id, byte[] msg_data, int msg_len);

    /// <summary>
    /// account and pwd are each copied to temporary native strings that are freed when the call
    /// returns, so the library has to copy them if it keeps them. online_flag is a plain int, not a
    /// bool, so any value the caller passes reaches the native side unchanged.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "loginPlayer")]
    public static extern int loginPlayer (int local_client_id, string account, string pwd, int online_flag);

	/// <summary>
	/// Same shape as loginPlayer except that the third argument is named login_data, and it is
	/// likewise a temporary native string copy released after the call.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "tloginPlayer")]
    public static extern int tloginPlayer (int local_client_id, string account, string login_data, int online_flag);


    /// <summary>
    /// name_bs is an output buffer: pinned and written in place, so after the call it holds
    /// whatever native code stored. SizeConst 64 records the expected capacity, but the memory
    /// handed over is the array as allocated, so an array shorter than 64 bytes does not bound
    /// native writes. Finding where the name ends inside the bytes and turning them into a string
    /// are left to the caller.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRandName")]
    public static extern int getRandName (int sex_type, [MarshalAs (UnmanagedType.LPArray, SizeConst = 64)] byte[] name_bs);

    /// <summary>
    /// pstr is copied to a temporary native string for the call. The int return is the only result,
    /// so no filtered text comes back through this entry point.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "handleTextInput")]
    public static extern int handleTextInput (int local_client_id, string pstr);

    /// <summary>
    /// The answer is an int rather than a bool, so no 4-byte BOOL conversion is applied and the
    /// caller compares the raw value itself.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "isSkipUnitRound")]
    public static extern int isSkipUnitRound (int local_client_id, int unit_id);

    /// <summary>
    /// Maps a string to an int through the library. The declaration gives no separate failure
    /// signal, so any reserved value meaning "unknown" is defined natively.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getProtocolID")]
    public static extern int getProtocolID (string protocol_str);

    /// <summary>
    /// Works on data from start_index for data_len bytes. Start 4 with length 100 covers bytes 4
    /// through 103, so the array needs at least 104 bytes. Native code cannot see the managed
    /// length, so the caller keeps start_index + data_len within it. Because the array is pinned
    /// rather than copied, anything native code writes lands in the caller's array.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "encode")]
    public static extern int encode(byte[] data, int start_index, int data_len);
    
    /// <summary>
    /// Same buffer contract as encode: pinned in place, with the span given by start_index and
    /// data_len. The bounds are the caller's responsibility.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "decode")]
    public static extern int decode(byte[] data, int start_index, int data_len);


    // 效果 ：用于客户端引导判定
    [DllImport (dllPath, EntryPoint = "canCastSkill")]
    public static extern int canCastSkill(int local_client_id, int unit_id, int skill_raw_id);

    /// <summary>
    /// slot_id is a byte, so it covers 0 to 255 and an int needs an explicit cast. An unchecked
    /// cast of 300 would arrive as 44. The call returns nothing, so whether the action was accepted
    /// is not reported here.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "skillAttack")]
    public static extern void skillAttack(int local_client_id, int unit_id, int skill_id, int target_id, byte slot_id);
    
    /// <summary>
    /// Keyed by a numeric id. getSceneDataFromName on the next declaration reaches scene data by
    /// name instead, and both return unconverted native pointers.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSceneData")]
    public static extern IntPtr getSceneData (int scene_sid);
	
    /// <summary>
    /// The name is a temporary native string copy for the lookup. The returned address is not tied
    /// to that copy's lifetime, because the copy is released as soon as the call ends.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSceneDataFromName")]
    public static extern IntPtr getSceneDataFromName (string scene_name);
   
	
    /// <summary>
    /// node is passed by reference, so native code writes into the caller's variable and the result
    /// is visible after return. The marshaler lays the value out from GameClient.SSceneNode's
    /// managed declaration, so that layout has to match the native one field for field. The int
    /// return is separate from the filled node.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSceneNode")]
    public static extern int getSceneNode (string scene_name, ref GameClient.SSceneNode node);

 	/// <summary>
 	/// prop_val is passed by reference, so native code writes straight into the caller's double. C#
 	/// requires it to be assigned before the call, and if the native side leaves it alone the
 	/// caller sees its own starting value. The int return is reported separately from the value.
 	/// </summary>
 	[DllImport (dllPath, EntryPoint = "getUnitProp")]
	public static extern int getUnitProp (int local_client_id, int unit_id, string prop_name, ref double prop_val);

	/// <summary>
	/// Both outputs are bytes written through pointers, so each holds 0 to 255. The call returns
	/// nothing, so there is no separate success indicator beyond the two values.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getUserFieldInfo")]
    public static extern void getUserFieldInfo (int local_client_id, int field_sid, ref byte field_score, ref byte daily_count);

    /// <summary>
    /// Returns Int32, the same as int. This one takes only the client id, with no field id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFieldHistoryScore")]
    public static extern Int32 getFieldHistoryScore(int local_client_id);





    /// <summary>
    /// Combines a scene name string with an int node id. getSceneNode above reads node data by name
    /// into a ref value, while this returns a native pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSNodeField")]
    public static extern IntPtr getSNodeField (string scene_name, int node_id);



    /// <summary>
    /// Keyed by a field sid alone, with no client id, so it reaches data that does not depend on
    /// which local client asks.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSFightField")]
    public static extern IntPtr getSFightField (int field_sid);
	
    /// <summary>
    /// Same single-int key as getSFightField, with a different entry point. The result is another
    /// unconverted native pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSouthField")]
    public static extern IntPtr getSouthField (int field_sid);


    /// <summary>
    /// official_rank is a byte, so ranks 0 to 255 are expressible. getSOfficialRankUp and
    /// getSOfficialRankProp take the same card_sid and byte pair.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOfficialRankData")]
    public static extern IntPtr getSOfficialRankData (int card_sid, byte official_rank);

    /// <summary>
    /// Same key pair as getSOfficialRankData. All three calls leave reading the returned memory to
    /// the caller.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOfficialRankUp")]
    public static extern IntPtr getSOfficialRankUp (int card_sid, byte official_rank);

    /// <summary>
    /// Third lookup on the card_sid and byte rank pair. A rank above 255 cannot be requested
    /// through this signature.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOfficialRankProp")]
    public static extern IntPtr getSOfficialRankProp (int card_sid, byte official_rank);


    /// <summary>
    /// Keyed by an int level with no client id. getSCardExpData below takes the same single
    /// argument.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSPlayerExpData")]
    public static extern IntPtr getSPlayerExpData (int level);

    /// <summary>
    /// Same shape as getSPlayerExpData; only the entry point differs.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSCardExpData")]
    public static extern IntPtr getSCardExpData (int level);



    /// <summary>
    /// Keyed by card_sid alone. Many per-client calls in this class also take a card_sid after the
    /// client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSCardData")]
    public static extern IntPtr getSCardData (int card_sid);

	/// <summary>
	/// Needs both a client id and a card sid, unlike getSCardData, so the answer can depend on the
	/// local client's state kept natively.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getCardCanLevelUpMaxNum")]
    public static extern int getCardCanLevelUpMaxNum (int local_client_id, int card_sid);



    /// <summary>
    /// Returns a native pointer tied to a client id and unit id. The pointed-to memory belongs to
    /// the library.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDefaultSkill")]
    public static extern IntPtr getDefaultSkill(int local_client_id, int unit_id);

    /// <summary>
    /// level is a byte here, so skill levels from 0 to 255 are expressible. getSSkillDataByRawId
    /// takes the same byte level but a different kind of id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSSkillData")]
    public static extern IntPtr getSSkillData(int skill_id, byte level);

    /// <summary>
    /// Returns a plain int for a skill id, so there is no pointer or lifetime to manage.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSSkillMoudleId")]
    public static extern int getSSkillMoudleId(int skill_id);

    /// <summary>
    /// Parallel to getSSkillData but keyed by a raw id. The two lookups are separate entry points,
    /// so the library decides how raw ids and skill ids relate.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSSkillDataByRawId")]
    public static extern IntPtr getSSkillDataByRawId(int skill_raw_id, byte level);


    /// <summary>
    /// open_flag is a plain int, not a bool, so no BOOL conversion happens and the library sees
    /// exactly the integer passed.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "setAddTimesActivityOpenflag")]
    public static extern void setAddTimesActivityOpenflag(int local_client_id, int open_flag);

    /// <summary>
    /// The struct-like argument is passed by value. The marshaler builds the native copy from
    /// GameClient.fieldInfo's managed declaration, and any change native code makes to it is not
    /// seen by the caller.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "setAddTimesSubActFlag")]
    public static extern void setAddTimesSubActFlag(int local_client_id, GameClient.fieldInfo m_filed_info);



    /// <summary>
    /// The result is a single byte rather than a bool, so the caller interprets the raw value.
    /// skill_slot is an int here, while equip_slot elsewhere is a byte.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "isMaxLevelSkill")]
    public static extern byte isMaxLevelSkill(int local_client_id, int card_sid, int skill_slot);
   

    /// <summary>
    /// Takes a scene id and node id as ints, whereas getSNodeField identifies a scene by name.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "checkNodeField")]
    public static extern int checkNodeField (int local_client_id, int scene_id, int node_id);


    /// <summary>
    /// item_sid is an unsigned 16-bit ref, the same type getSItemData takes as its key. A value
    /// written here can be passed to getSItemData without widening or truncation; its range is 0 to
    /// 65535.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "checkEquipItem")]
    public static extern int checkEquipItem(int local_client_id, int card_sid, byte equip_slot, ref UInt16 item_sid);

    /// <summary>
    /// equip_slot is a byte, as in checkEquipItem, so slot numbers above 255 cannot be passed.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getEquipItemMaxNum")]
    public static extern int getEquipItemMaxNum(int local_client_id, int card_sid, byte equip_slot);

    /// <summary>
    /// item_sid is an int here although checkEquipItem and getSItemData use UInt16. A value from
    /// those calls widens into this parameter without a cast.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUseExpItemMaxNum")]
    public static extern int getUseExpItemMaxNum(int local_client_id, int card_sid, int item_sid);


    /// <summary>
    /// Keyed only by a byte star level, so it takes no card id and covers levels 0 to 255.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSCardStarData")]
    public static extern IntPtr getSCardStarData(byte star_level);

    /// <summary>
    /// Both costs are written through pointers into the caller's ints, and cur_star_level is a
    /// byte. The int return is separate from the two outputs.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getCardStarStatus")]
    public static extern int getCardStarStatus(int card_sid, byte cur_star_level, ref int next_star_fragment, ref int next_star_coin);

    /// <summary>
    /// Returns a count as a plain int. getStarImageData below takes a client id and an image_index.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getCurStarImageNum")]
    public static extern int getCurStarImageNum(int local_client_id);

    /// <summary>
    /// Indexed lookup returning a native pointer. The index range comes from the library; nothing
    /// in the declaration checks it.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getStarImageData")]
    public static extern IntPtr getStarImageData(int local_client_id, int image_index);

    /// <summary>
    /// Reaches the same kind of data by guid, without a client id, instead of by position.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getStarImageDataByGuid")]
    public static extern IntPtr getStarImageDataByGuid(int image_guid);

    /// <summary>
    /// Returns void, so the two ref ints are the whole result. If native code skips writing one,
    /// the caller keeps the value it assigned before the call.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getStarImageCurProgress")]
    public static extern void getStarImageCurProgress(int local_client_id, ref int curNum, ref int totalNum);

    /// <summary>
    /// Five doubles come back through five pointers in one call. Each ref must be a definitely
    /// assigned variable before the call, and the int return reports separately from the values.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getCardPropsGrowth")]
    public static extern int getCardPropsGrowth(int local_client_id, int card_sid, ref double hp, ref double attack_phy, ref double attack_mag, ref double defence_phy, ref double defence_mag);

    /// <summary>
    /// Unlike getCardPropsStarNum just below, whose command, strengh and intellect are doubles,
    /// these three are 4-byte floats. Each declared width has to match the native signature, or the
    /// values would be read from the wrong number of bytes.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getCardPropsStarGrowth")]
    public static extern int getCardPropsStarGrowth(int local_client_id, int card_sid, int star, ref float command, ref float strengh, ref float intellect);

    /// <summary>
    /// Same arguments as getCardPropsStarGrowth but the three outputs are 8-byte doubles.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getCardPropsStarNum")]
    public static extern int getCardPropsStarNum(int local_client_id, int card_sid, int star, ref double command, ref double strengh, ref double intellect);

    /// <summary>
    /// prop_types and prop_values are parallel 20-element buffers, pinned and written in place.
    /// Slots native code leaves untouched keep their earlier contents, such as zeros in a freshly
    /// allocated array.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getStarImageAddProps")]
    public static extern int getStarImageAddProps(int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] prop_types, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] double[] prop_values);


    /// <summary>
    /// Extends getUserFieldInfo's two byte outputs with two int outputs, open_flag and chest_flag.
    /// Void return, so the four refs are the entire result.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUserFieldData")]
    public static extern void getUserFieldData(int local_client_id, int field_sid, ref byte field_score, ref byte daily_count, ref int open_flag, ref int chest_flag);



    /// <summary>
    /// Two rank positions go in, and two grades come back through pointers into the caller's ints.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeReward")]
    public static extern int getChallegeReward(int local_client_id, int self_sort, int target_sort, ref int win_grade, ref int fail_grade);




    /// <summary>
    /// The key is a UInt16, so ids above 65535 cannot be requested, and an int id needs an explicit
    /// cast.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSItemData")]
    public static extern IntPtr getSItemData (UInt16 item_sid);

    /// <summary>
    /// slots and sids are parallel 20-slot buffers filled in place, and army_formation_id is a byte
    /// (0 to 255). The arrays carry no marker for how many entries were written, so that has to
    /// come from the int return or the library's conventions.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSArmyFormation")]
    public static extern int getSArmyFormation(int local_client_id, byte army_formation_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] slots, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] sids);

    /// <summary>
    /// Takes a unit id and a target id for the same client, and answers with a plain int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getKindomRelation")]
	public static extern int getKindomRelation (int local_client_id, int unit_id, int target_id);


    /// <summary>
    /// targets is a pinned array of 12 addresses written in place, and count is written through a
    /// pointer. On a 64-bit process the array occupies 96 bytes. Slots native code does not write
    /// keep prior contents (IntPtr.Zero in a new array), so the caller bounds reads with count.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSkillTargets")]
    public static extern int getSkillTargets(int local_client_id, int unit_id, int skill_id, ref int count, [MarshalAs (UnmanagedType.LPArray, SizeConst = 12)] IntPtr[] targets);

    /// <summary>
    /// Two parallel 100-slot buffers, one of ints and one of native addresses. No client id is
    /// taken, so the contents do not depend on which client asks.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPropDictionary")]
    public static extern int getPropDictionary([MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] int[] prop_indexes, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] props);

    
    /// <summary>
    /// Per-client value for a card. getAIZhanLi below has no client id, and getUnitRankZhanLi adds
    /// a rank argument.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUnitZhanLi")]
    public static extern int getUnitZhanLi(int local_client_id, int card_sid);

    /// <summary>
    /// Same int result from card_sid alone. This suits data that does not depend on a local client.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getAIZhanLi")]
    public static extern int getAIZhanLi(int card_sid);

    /// <summary>
    /// Adds an int rank to the getUnitZhanLi arguments, so a value for a rank other than the
    /// current one can be asked for.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUnitRankZhanLi")]
    public static extern int getUnitRankZhanLi(int local_client_id, int card_sid, int rank);

    /// <summary>
    /// show_skill_params is an 8-slot double buffer filled in place (64 bytes), and skill_animation
    /// is written through a pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSkillDescParams")]
    public static extern int getSkillDescParams(int local_client_id, int card_sid, int skill_id, ref int skill_animation, [MarshalAs (UnmanagedType.LPArray, SizeConst = 8)] double[] show_skill_params);

    /// <summary>
    /// Same outputs as getSkillDescParams but keyed by card_sid and a level instead of a client id,
    /// so a level can be supplied directly.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSkillDescParams2")]
    public static extern int getSkillDescParams2(int card_sid, int lev, int skill_id, ref int skill_animation, [MarshalAs (UnmanagedType.LPArray, SizeConst = 8)] double[] show_skill_params);

    /// <summary>
    /// Per-client int lookup by card and skill. getWarSoulAddOnAppearace below takes only the
    /// client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSkillAddOnAppearace")]
    public static extern int getSkillAddOnAppearace(int local_client_id, int card_sid, int skill_id);

	/// <summary>
	/// Only the client id goes in, so the answer is for the client as a whole.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getWarSoulAddOnAppearace")]
	public static extern int getWarSoulAddOnAppearace(int local_client_id);

	/// <summary>
	/// skills is a 10-slot buffer written in place. The int return is the only count the signature
	/// provides for how many slots are meaningful.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getCardSkills")]
    public static extern int getCardSkills(int card_sid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] int[] skills);

    /// <summary>
    /// Four pinned 100-slot double buffers, each 800 bytes, are all filled in one native call.
    /// Passing arrays shorter than 100 would leave the native writes unbounded by managed lengths.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFieldUnitProps")]
    public static extern int getFieldUnitProps(int local_client_id, int unit_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] double[] base_props, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] double[] diff_props, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] double[] per_props, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] double[] cur_props);

    /// <summary>
    /// Two of the four buffers used by getFieldUnitProps, keyed by card_sid rather than a unit id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUnitProps")]
    public static extern int getUnitProps(int local_client_id, int card_sid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] double[] base_props, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] double[] cur_props);

    /// <summary>
    /// nZhanli comes back through a pointer alongside the 100-slot base_props buffer. The int
    /// return is separate from both.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUnitInitProps")]
    public static extern int getUnitInitProps(int local_client_id, int card_sid, ref int nZhanli, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] double[] base_props);

	/// <summary>
	/// Takes the property name as a temporary native string and returns an int. getUnitProp returns
	/// its value through a ref double instead. The rank parameter is spelled rnak; only position
	/// matters.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getUnitRankProp")]
	public static extern int getUnitRankProp(int local_client_id, int card_sid, int rnak, string prop_name);


	// 战斗逻辑
	[DllImport (dllPath, EntryPoint = "getFightPointRoundMax")]
	public static extern int getFightPointRoundMax (int local_client_id);

	/// <summary>
	/// Takes only card_sid, with no client id.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getCardSpeed")]
	public static extern int getCardSpeed (int card_sid);

	/// <summary>
	/// Same int plus byte-level shape as getSSkillData, but the first argument is named suit_id.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSSkillLevelData")]
	public static extern IntPtr getSSkillLevelData (int suit_id, byte level);

    /// <summary>
    /// Void, so the 10-slot pointer array is the only output. Slots native code leaves untouched
    /// keep whatever the caller put in them.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUserTeamSkills")]
    public static extern void getUserTeamSkills(int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] pteamskills);

    /// <summary>
    /// Same output buffer as getUserTeamSkills, with a byte formation id selecting which set,
    /// limited to 0 to 255.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getTeamSkills")]
    public static extern void getTeamSkills(int local_client_id, byte army_formation_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] pteamskills);



    /// <summary>
    /// Two parallel 32-slot int buffers written in place, one for each side named src and tar.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFieldUnits")]
    public static extern int getFieldUnits(int local_client_id, int field_sid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 32)] int[] src_units, [MarshalAs (UnmanagedType.LPArray, SizeConst = 32)] int[] tar_units);

    /// <summary>
    /// Same buffers and arguments as getFieldUnits, through a different entry point.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPvpFieldUnits")]
    public static extern int getPvpFieldUnits(int local_client_id, int field_sid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 32)] int[] src_units, [MarshalAs (UnmanagedType.LPArray, SizeConst = 32)] int[] tar_units);


    /// <summary>
    /// A 10-slot int buffer for the field's skills, filled in place.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFieldSkills")]
    public static extern int getFieldSkills(int local_client_id, int field_sid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] int[] skills);

    /// <summary>
    /// Takes no client id; the answer depends only on the field and card sids.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFieldUnitKingdom")]
    public static extern int getFieldUnitKingdom(int field_sid, int card_sid);

    /// <summary>
    /// boss_id and stage_num come back through pointers. The int return is reported separately from
    /// both.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFieldBossId")]
    public static extern int getFieldBossId(int field_sid, ref int boss_id, ref int stage_num);

    /// <summary>
    /// Takes a stage number and fills a 5-slot int buffer. That buffer is smaller than most skill
    /// buffers here, so passing a longer array is harmless while a shorter one is not.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFieldBossSkills")]
    public static extern int getFieldBossSkills(int field_sid, int stage, [MarshalAs (UnmanagedType.LPArray, SizeConst = 5)] int[] skills);


    /// <summary>
    /// Keyed only by field_sid, so it returns the same kind of unconverted native pointer for any
    /// client.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getActivityFieldAward")]
    public static extern IntPtr getActivityFieldAward(int field_sid);

    /// <summary>
    /// size is written through a pointer, and types and ids are parallel 20-slot buffers. Entries
    /// beyond what native code writes keep their earlier values.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFightFieldDropItems")]
    public static extern int getFightFieldDropItems(int local_client_id, int field_sid, ref int size, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] types, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] ids);
    

    /// <summary>
    /// Up to 50 native addresses are written into the pinned array. The int return is the only
    /// count offered.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSmartNameList")]
    public static extern int getSmartNameList(int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] name_list);

    /// <summary>
    /// Returns a pointer rather than an id, so the caller has to decode what it addresses.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getEuipSmartName")]
    public static extern IntPtr getEuipSmartName(int local_client_id);

    /// <summary>
    /// Returns a single byte, 0 to 255, rather than an int or bool.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSmartNameActiveType")]
    public static extern Byte getSmartNameActiveType(int local_client_id, int name_id);

    /// <summary>
    /// Keyed by name_id with no client id. Lookups in this class that omit the client id take only
    /// keys like this one.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSmartNameData")]
    public static extern IntPtr getSmartNameData(int name_id);




    /// <summary>
    /// Keyed by quest_sid alone; getQuestReward and getQuestDesc add a client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSQuestData")]
    public static extern IntPtr getSQuestData(int quest_sid);


    /// <summary>
    /// Int32 is int; the guid is the only key.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopItemData")]
    public static extern IntPtr getShopItemData(Int32 guid);

    /// <summary>
    /// shop_type is a byte here but an int in getShopRefreshCost, getShopRefreshCostType and
    /// getShopRefreshSubstitudeItem, and a byte again in getShopTimeCd. A value held as int needs a
    /// cast for this call. Void return, so cost_type and price are the whole result.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopItemPrice")]
    public static extern void getShopItemPrice(byte shop_type, int item_id, ref int cost_type, ref int price);

    /// <summary>
    /// int shop_type, unlike getShopItemPrice and getShopTimeCd, which take a byte.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopRefreshCost")]
    public static extern int getShopRefreshCost(int local_client_id, int shop_type);

    /// <summary>
    /// No client id, so the cost type depends only on the shop type passed.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopRefreshCostType")]
    public static extern int getShopRefreshCostType(int shop_type);


    /// <summary>
    /// Returns a native pointer for the client and shop type. Reading and lifetime are the caller's
    /// and library's concern, as with the other IntPtr returns.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopRefreshSubstitudeItem")]
    public static extern IntPtr getShopRefreshSubstitudeItem(int local_client_id, int shop_type);




    /// <summary>
    /// rewards holds up to 64 addresses written in place. That is larger than most reward buffers
    /// in this class, which hold 4 to 10.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getQuestReward")]
    public static extern int getQuestReward(int local_client_id, int quest_sid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 64)] IntPtr[] rewards);

    /// <summary>
    /// The result is an unconverted pointer. If it addresses text, turning it into a managed string
    /// is the caller's job.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getQuestDesc")]
    public static extern IntPtr getQuestDesc(int local_client_id, int quest_sid);



    /// <summary>
    /// suit_ids is a 20-slot buffer filled in place, and the int return is the only count provided.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRuneSuitIds")]
    public static extern int getRuneSuitIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] suit_ids);

    /// <summary>
    /// Keyed by a suit id, such as one read from getRuneSuitIds.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRuneSuitData")]
    public static extern IntPtr getRuneSuitData(int suit_id);

    /// <summary>
    /// Keyed only by an int star, with no client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRuneStarData")]
    public static extern IntPtr getRuneStarData(int star);

    /// <summary>
    /// Keyed by level. getRuneStrengthenMaxLevel below returns the upper value as an int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRuneStrengthenData")]
    public static extern IntPtr getRuneStrengthenData(int level);

    /// <summary>
    /// Parameterless int, so the same value comes back regardless of client.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRuneStrengthenMaxLevel")]
    public static extern int getRuneStrengthenMaxLevel();

    /// <summary>
    /// Returns a 4-byte float directly, so the caller receives single precision, not a double.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRuneStrengthenMainGrowth")]
    public static extern float getRuneStrengthenMainGrowth(int local_client_id, int rune_id, int prop_index);

    /// <summary>
    /// min and max are floats written through pointers. The int return is separate from the range.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRunePropRange")]
    public static extern int getRunePropRange(int color, int prop_index, ref float min, ref float max);

    /// <summary>
    /// Four int arguments in and one float out. op_type is only an int here, so no enum check
    /// happens on the managed side.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRuneStarPropValue")]
    public static extern float getRuneStarPropValue(int star, int type, int prop_index, int op_type);
    

    /// <summary>
    /// Keyed by color. item_id and item_num come back through pointers into the caller's ints.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRuneRecastCostItem")]
    public static extern int getRuneRecastCostItem(int color, ref int item_id, ref int item_num);
    

    /// <summary>
    /// Six ints written through six pointers in one void call, with no client id. Each must be a
    /// distinct, assigned variable in C#.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getLotteryCardCostNum")]
    public static extern void getLotteryCardCostNum(ref int coin_num1, ref int coin_num10, ref int money_num1, ref int money_num10, ref int activity_num1, ref int activity_num10);

    /// <summary>
    /// Per-client int. The three Cd calls below share this shape.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getLotteryCoinCardFreeNum")]
    public static extern int getLotteryCoinCardFreeNum(int local_client_id);

    /// <summary>
    /// Returns an int with no unit stated in the declaration; the library defines what the number
    /// measures.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getLotteryCoinCardFreeCd")]
    public static extern int getLotteryCoinCardFreeCd(int local_client_id);
    
    /// <summary>
    /// Same shape as getLotteryCoinCardFreeCd.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getLotteryMoneyCardFreeCd")]
    public static extern int getLotteryMoneyCardFreeCd(int local_client_id);
    
    /// <summary>
    /// Third of the same per-client int lookups.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getLotteryActivityCardFreeCd")]
    public static extern int getLotteryActivityCardFreeCd(int local_client_id);



    /// <summary>
    /// Keyed by a 64-bit player id rather than a local client id, so another player's value can be
    /// asked for.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMineLastTime")]
    public static extern int getMineLastTime(Int64 p_id);

    /// <summary>
    /// Takes an int id, not the 64-bit p_id the surrounding mine calls use.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMinerLottoryCost")]
    public static extern int getMinerLottoryCost(int id);

    /// <summary>
    /// Same Int64 key as getMineLastTime, with a plain int result.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMinePastTime")] 
    public static extern int getMinePastTime(Int64 p_id);

    /// <summary>
    /// Int64 key in, int state out. The numbering of states is defined natively.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMineCurState")]
    public static extern int getMineCurState(Int64 p_id);

    /// <summary>
    /// Three ints written through pointers, with a void return. is_coin is an int, not a bool, so
    /// the caller compares the raw value.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMineCurAward")]
    public static extern void getMineCurAward(Int64 p_id, ref int is_coin, ref int id, ref int num);

    /// <summary>
    /// Same Int64-keyed int lookup as its neighbours.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMineAwardSpeed")]
    public static extern int getMineAwardSpeed(Int64 p_id);

    /// <summary>
    /// Takes both a local client id and a 64-bit player id, so it pairs the local client with
    /// another player.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMineRobResNum")]
    public static extern int getMineRobResNum(int local_client_id, Int64 p_id);

    /// <summary>
    /// Per-client int. The two remain-sec calls below share the shape.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMineFoodNum")]
    public static extern int getMineFoodNum(int local_client_id);

    /// <summary>
    /// Per-client int; the unit is given only by the name.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMineFoodRemainTotalSec")]
    public static extern int getMineFoodRemainTotalSec(int local_client_id);

    /// <summary>
    /// Same shape as getMineFoodRemainTotalSec.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMineFoodRemainSec")]
    public static extern int getMineFoodRemainSec(int local_client_id);

    /// <summary>
    /// delta is a double, like the time passed to gameWorkUpdate, and an int comes back.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "tickIncreaseMineFood")]
    public static extern int tickIncreaseMineFood(int local_client_id, double delta);

    /// <summary>
    /// Keyed by a mineral type int, with no client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMiningReward")]
    public static extern IntPtr getMiningReward(int mineral_type);

    /// <summary>
    /// Int64 key in, native pointer out, as with other pointer lookups.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getMiner")]
    public static extern IntPtr getMiner(Int64 p_id);

    /// <summary>
    /// shop_type is a byte here, as in getShopItemPrice, while getShopRefreshCost takes an int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopTimeCd")]
    public static extern int getShopTimeCd(int local_client_id, byte shop_type);


    /// <summary>
    /// Looks up by string key and returns a double with no separate status, so a missing key cannot
    /// be told apart from a stored value through this signature alone.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getGlobalVar")]
    public static extern Double getGlobalVar(string key_str);

    /// <summary>
    /// Same string key style as getGlobalVar, filling up to 5 reward addresses in place.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getGlobalRewards")]
    public static extern int getGlobalRewards(string key_str, [MarshalAs (UnmanagedType.LPArray, SizeConst = 5)] IntPtr[] rewards);

    /// <summary>
    /// Parameterless int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getVersionBuildID")]
    public static extern int getVersionBuildID();

    /// <summary>
    /// The build string comes back as a raw pointer, so the caller converts it to text.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getVersionBuildStr")]
    public static extern IntPtr getVersionBuildStr();




    /// <summary>
    /// The parameter is named scene_data_id, like getSceneChestState and getActivityRemainTime.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSActiviryData")]
    public static extern IntPtr getSActiviryData (int scene_data_id);



    /// <summary>
    /// Takes a client id and an int num and returns a native pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSignInData")]
    public static extern IntPtr getSignInData(int local_client_id, int num);



    /// <summary>
    /// Per-client int result.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getCurVipNeedMoney")]
    public static extern int getCurVipNeedMoney(int local_client_id);


    /// <summary>
    /// Keyed by guid. getRechargeItems below fills a buffer of ints.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRechargeData")]
    public static extern IntPtr getRechargeData(int guid);

    /// <summary>
    /// items is a 32-slot buffer written in place, and the int return is the only count given.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRechargeItems")]
    public static extern int getRechargeItems([MarshalAs (UnmanagedType.LPArray, SizeConst = 32)] int[] items);
    
    /// <summary>
    /// Per-client answer for one guid, returned as an int rather than a bool.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRechargeItemHadBuy")]
    public static extern int getRechargeItemHadBuy(int local_client_id, int guid);




	/// <summary>
	/// Parameterless. getChallegeAwardRuleDataNum and getChallegeAwardRuleDataByGuid complete a
	/// trio of begin-guid, count and by-guid lookups.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getChallegeAwardRuleDataBeginGuid")]
    public static extern int getChallegeAwardRuleDataBeginGuid();
    
    /// <summary>
    /// Parameterless int; the library decides how it relates to the begin guid above.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeAwardRuleDataNum")]
    public static extern int getChallegeAwardRuleDataNum();

	/// <summary>
	/// Guid-keyed pointer lookup, with no client id.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getChallegeAwardRuleDataByGuid")]
    public static extern IntPtr getChallegeAwardRuleDataByGuid(int guid);


	/// <summary>
	/// Per-client: returns a guid that can be fed to getChallegeAwardRuleDataByGuid.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getMyChallegeAwardRuleDataGuid")]
    public static extern int getMyChallegeAwardRuleDataGuid(int local_client_id);






    /// <summary>
    /// Guid-keyed pointer. The two calls below give a count and an index-to-guid mapping.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeMaxSortRewardByGuid")]
    public static extern IntPtr getChallegeMaxSortRewardByGuid(int guid);
    
    /// <summary>
    /// Parameterless count.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeMaxSortRewardNum")]
    public static extern int getChallegeMaxSortRewardNum();

    /// <summary>
    /// Maps an int position to a guid, so position and guid are distinct values.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeMaxSortRewardGuidByIndex")]
    public static extern int getChallegeMaxSortRewardGuidByIndex(int index);

    /// <summary>
    /// Fills up to 100 addresses in place in one call, in place of looping with the index calls.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeMaxSortRewardAll")]
    public static extern int getChallegeMaxSortRewardAll([MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] rewards);


    /// <summary>
    /// Same 100-slot pointer buffer shape as getChallegeMaxSortRewardAll.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeEverydayRewardAll")]
    public static extern int getChallegeEverydayRewardAll([MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] rewards);




    /// <summary>
    /// Per-client count. getChallegeAchievedGuidByIndex below takes the client id and a position.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeAchievedAwardNum")]
    public static extern int getChallegeAchievedAwardNum(int local_client_id);
    
    /// <summary>
    /// guid and flag come back through pointers for one position. The int return is reported apart
    /// from them.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeAchievedGuidByIndex")]
    public static extern int getChallegeAchievedGuidByIndex(int local_client_id, int index, ref int guid, ref int flag);
    


	
    /// <summary>
    /// Returns a single byte, 0 to 255.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSceneChestState")]
    public static extern byte getSceneChestState(int local_client_id, int scene_data_id);


    /// <summary>
    /// Byte result per client and field id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDailyResetTimes")]
    public static extern byte getDailyResetTimes(int local_client_id, int field_id);

    /// <summary>
    /// Per-client int keyed by a currency type int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPlayerBuyCurrencyTime")]
    public static extern int getPlayerBuyCurrencyTime(int local_client_id, int buy_currency_type);

    /// <summary>
    /// type is a byte written through a pointer, and is_serial is a plain int, not a bool.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPlayerBuyCurrencyCost")]
    public static extern int getPlayerBuyCurrencyCost(int local_client_id, int buy_currency_type, int is_serial, int field_id, ref Byte type);

    /// <summary>
    /// Same as getPlayerBuyCurrencyCost plus discount_time and a 4-byte float rate. A rate of 0.8
    /// arrives as the nearest float, about 0.800000012, so any rounding of the cost happens
    /// natively.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPlayerBuyCurrencyCostWithDiscount")] 
    public static extern int getPlayerBuyCurrencyCostWithDiscount(int local_client_id, int buy_currency_type, int is_serial, int field_id, ref Byte type, int discount_time, float discount_rate); 
   

    /// <summary>
    /// Per-client int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getBuyCoinSerialTime")]
    public static extern int getBuyCoinSerialTime(int local_client_id);

    /// <summary>
    /// Per-client, with a vip function type int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getAllBuyCurrencyTime")]
    public static extern int getAllBuyCurrencyTime(int local_client_id, int vip_func_type);

    /// <summary>
    /// Takes three ints besides the client id and returns one int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getBuyCurrencySerialTime")]
    public static extern int getBuyCurrencySerialTime(int local_client_id, int buy_time, int serial_time, int buy_type);

    
    /// <summary>
    /// Keyed by card_sid alone.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getAIExData")]
    public static extern IntPtr getAIExData (int card_sid);



    /// <summary>
    /// Per-client, keyed by a scene data id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getActivityRemainTime")]
    public static extern int getActivityRemainTime (int local_client_id, int scene_data_id);



    /// <summary>
    /// ids is a 10-slot buffer filled in place, with no client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFriendGiftIds")]
    public static extern int getFriendGiftIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] int[] ids);

    /// <summary>
    /// Guid-keyed pointer lookup.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFriendGiftData")]
    public static extern IntPtr getFriendGiftData(int guid);

    /// <summary>
    /// army_formation_id is an int here, while getSArmyFormation and getTeamSkills take it as a
    /// byte.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "checkArmyFormation")]
    public static extern int checkArmyFormation(int local_client_id, int army_formation_id, int card_sid);

    /// <summary>
    /// Per-client with a serial time int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getAllRewardCoin")]
    public static extern int getAllRewardCoin(int local_client_id, int serial_time);

    /// <summary>
    /// Per-client int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPlayerGuideIndex")]
    public static extern int getPlayerGuideIndex (int local_client_id);

    /// <summary>
    /// Per-client int.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getNextExpeditionFlag")]
    public static extern int getNextExpeditionFlag(int local_client_id);

    /// <summary>
    /// Returns a pointer and also fills up to 8 addresses plus a count, so one call yields both.
    /// Entries past what native code writes keep earlier contents.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getExpeditionInfo")]
    public static extern IntPtr getExpeditionInfo(int local_client_id, int node_id, ref int count, [MarshalAs (UnmanagedType.LPArray, SizeConst = 8)] IntPtr[] card_display_info);

    /// <summary>
    /// Indexed pointer lookup per client.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getExpeditionSelectInfo")]
    public static extern IntPtr getExpeditionSelectInfo(int local_client_id, int nIndex);

    /// <summary>
    /// skills is a 100-slot int buffer written in place.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSkillList")]
    public static extern int getSkillList(int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] int[] skills);

    /// <summary>
    /// Per-client int.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getExpTotalStar")]
    public static extern int getExpTotalStar(int local_client_id);

    // 当前扫荡到哪里了
    [DllImport(dllPath, EntryPoint = "getMopupNode")]
    public static extern int getMopupNode(int local_client_id);

    // 当前可扫荡最大位置
    [DllImport(dllPath, EntryPoint = "getMopupEndNode")]
    public static extern int getMopupEndNode(int local_client_id);
    


    
    /// <summary>
    /// Per-client, indexed by nIndex, returning a native pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getExpeditionSkillTable")]
    public static extern IntPtr getExpeditionSkillTable(int local_client_id, int nIndex);

    /// <summary>
    /// Adds a level argument to the indexed lookup.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getExpeditionBoxTable")]
    public static extern IntPtr getExpeditionBoxTable(int local_client_id, int nIndex, int nLv);

    /// <summary>
    /// Same per-client indexed pointer shape.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getExpeditionDropTable")]
    public static extern IntPtr getExpeditionDropTable(int local_client_id, int nIndex);

    /// <summary>
    /// Int result per client and index.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getExpSkillSelID")]
    public static extern int getExpSkillSelID(int local_client_id, int nIndex);
    

    /// <summary>
    /// Per-client int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDivinationTime")]
    public static extern int getDivinationTime(int local_client_id);

    /// <summary>
    /// No client id. rewards holds up to 6 addresses, and gift_flag is written through a pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getExpeditionReward")]
    public static extern int getExpeditionReward(int node_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] rewards, ref int gift_flag);


    /// <summary>
    /// Returns a byte count (0 to 255) for a count id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDailyCount")]
    public static extern Byte getDailyCount(int local_client_id, int count_id);


    /// <summary>
    /// Same byte shape as getDailyCount, through a separate entry point.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDailyExtendCount")]
    public static extern Byte getDailyExtendCount(int local_client_id, int count_id);

	/// <summary>
	/// Returns a 4-byte float, so the caller receives a fractional value rather than an int or
	/// bool. The third argument is named crop.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getPlayerCardDeadFlag")]
	public static extern float getPlayerCardDeadFlag(int local_client_id, int card_sid, int crop);

	/// <summary>
	/// The tip key goes in as a temporary native string, and the int result is the only output.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getTipsFlagNotHappened")]
	public static extern int getTipsFlagNotHappened(int local_client_id, string tip_str);


    /// <summary>
    /// Takes the vip level explicitly rather than using the client's own level.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getVipFuncNum")]
    public static extern int getVipFuncNum(int local_client_id, int vip_level, int func_type);

    /// <summary>
    /// Fills up to 30 addresses in place for the given vip level.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSVipFunc")]
    public static extern int getSVipFunc(int local_client_id, int vip_level, [MarshalAs (UnmanagedType.LPArray, SizeConst=30)] IntPtr[] svip_func_list);

    /// <summary>
    /// Per-client int keyed by billboard type.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUserBillBoardProp")]
    public static extern int getUserBillBoardProp(int local_client_id, int billboard_type);

    /// <summary>
    /// value1 and value2 come back through pointers beside the int return.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getUserPVPBillBoardProp")]
    public static extern int getUserPVPBillBoardProp (int local_client_id, int pvp_type, ref int value1, ref int value2);


    /// <summary>
    /// rewards holds up to 10 addresses, and gift_flag comes back through a pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getActivityReward")]
    public static extern int getActivityReward(int local_client_id, int day, int act_type, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards, ref int gift_flag);

    /// <summary>
    /// Same 10-slot reward buffer, keyed by field id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getGeneralReward")]
    public static extern int getGeneralReward(int local_client_id, int field_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards);

    /// <summary>
    /// scene_name is a temporary native string, combined with field id and times ints.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getGeneralStoryOpenChestCost")]
    public static extern int getGeneralStoryOpenChestCost(int local_client_id, string scene_name, int field_id, int times);

    /// <summary>
    /// Per-client int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getGeneralStoryPassedLayerCount")]
	public static extern int getGeneralStoryPassedLayerCount (int local_client_id);


    /// <summary>
    /// Same 10-slot reward buffer shape as getGeneralReward.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDisplayRewards")]
    public static extern int getDisplayRewards(int local_client_id, int field_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards);

    // 精灵分解
    [DllImport (dllPath, EntryPoint = "getDecomposeRewards")]
    public static extern int getDecomposeRewards(int local_client_id, int pet_pid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] rewards);


    /// <summary>
    /// Guid-keyed pointer. getAllLimitSystemDataIds further down supplies guids.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getLimitSystemData")]
    public static extern IntPtr getLimitSystemData(int guid);


    /// <summary>
    /// Two int keys, activity id and guid.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getTopListData")]
    public static extern IntPtr getTopListData(int activity_id, int guid);
    
    /// <summary>
    /// Same two-key shape as getTopListData.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getGodCardOneScoreReward")]
    public static extern IntPtr getGodCardOneScoreReward(int activity_id, int guid);
    


    [DllImport (dllPath, EntryPoint = "getActivityIndexItemSum")]
    public static extern int getActivityIndexItemSum();  // 通过 `getActivityIndexItemSum` 函数，获取活动总数量

    /// <summary>
    /// Unlike most arrays in this class, activity_ids has no MarshalAs and its length travels in
    /// activity_id_length. With a sum of 37 the caller allocates new int[37] and passes 37; a
    /// larger length than the array would let native code write past it. The array is pinned, so
    /// the ids land in it directly.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getActivityIndexIDs")]
    public static extern void getActivityIndexIDs(int[] activity_ids, int activity_id_length);  // 通过 `getActivityIndexIDs` 函数，根据第三步获取的活动总数量，就可以通过这个函数获取所有的活动ID

    /// <summary>
    /// The returned pointer is not converted here; the library owns the memory it addresses.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getActivityIndexItemByActivityID")]
    public static extern IntPtr getActivityIndexItemByActivityID(int activity_id);  // 通过 `getActivityIndexItemByActivityID` 函数，根据第四步获取的活动ID，获取对应的活动信息


    [DllImport (dllPath, EntryPoint = "getActivityItemSum")]
    public static extern int getActivityItemSum(); // 通过 `getActivityItemSum` 函数，获取子项总数量

    /// <summary>
    /// Same pattern as getActivityIndexIDs: no MarshalAs, and item_id_length must not exceed
    /// item_ids.Length, since native code is given only the pinned address and this number.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getActivityItemIDs")]
    public static extern void getActivityItemIDs(int[] item_ids, int item_id_length);  // 通过 `getActivityItemIDs` 函数，根据第六步获取的子项总数量，就可以通过这个函数获取所有的子项ID

    [DllImport (dllPath, EntryPoint = "getActivityItemByItemID")]
    public static extern IntPtr getActivityItemByItemID(int item_id);  // 通过 `getActivityItemByItemID` 函数，根据第七步获取的子项ID，获取对应的子项信息



	/// <summary>
	/// shoptype is a byte and activityID an int. The parameter order puts the shop type first,
	/// unlike the per-client calls.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getShopDiscountActivityItemByShopType")]
    public static extern IntPtr getShopDiscountActivityItemByShopType(Byte shoptype, int activityID);

	/// <summary>
	/// progress and stat come back through pointers in a void call.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getShopDiscountActivityStateByShopType")]
    public static extern void getShopDiscountActivityStateByShopType(int local_client_id, Byte shoptype, ref int progress, ref int stat);

    /// <summary>
    /// Per-client int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopDiscountStat")]
    public static extern int getShopDiscountStat (int local_client_id);

    /// <summary>
    /// Returns a 64-bit value, the same width as getServerOpenTime and the begin and end times of
    /// getNowMatchPvpData.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopDiscountEndTime")]
    public static extern Int64 getShopDiscountEndTime(int local_client_id);

    /// <summary>
    /// Per-client int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getShopDiscountActivityID")]
    public static extern int getShopDiscountActivityID(int local_client_id);

	/// <summary>
	/// Returns a pointer; conversion to text, if it is text, is left to the caller.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getTowardsPlayerName")]
    public static extern IntPtr getTowardsPlayerName(int local_client_id);



	
	/// <summary>
	/// ids is a 128-slot buffer written in place, larger than the 10 to 32 slot id buffers
	/// elsewhere.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getAllLimitSystemDataIds")]
    public static extern int getAllLimitSystemDataIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 128)] int[] ids);
    

	/// <summary>
	/// Same 128-slot buffer keyed by activity id.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getAllOneScoreOfGodActivity")]
    public static extern int getAllOneScoreOfGodActivity(int activity_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 128)] int[] ids);
    
	/// <summary>
	/// The int score comes after the buffer in the argument list, and parameter order must match
	/// the native signature exactly.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getAllGodCardOneScoreIds")]
    public static extern int getAllGodCardOneScoreIds(int activity_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 128)] int[] ids, int score);
    
	/// <summary>
	/// Takes an activity id and returns an int.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getAllGodCardTopListActivitys")]
    public static extern int getAllGodCardTopListActivitys(int activity_id);
    
	
	/// <summary>
	/// Returns an int rather than a bool, so no BOOL conversion applies. fightFieldPassed below
	/// answers a similarly named question with a Boolean.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "isPassTheFieldNode")]
    public static extern int isPassTheFieldNode(int local_client_id, int field_sid);
    
    
	/// <summary>
	/// Keyed by guid plus a byte type.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearaceFuseOdds")]
	public static extern IntPtr getSAppearaceFuseOdds(int guid, Byte type);    
    
	/// <summary>
	/// Guid-keyed pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearaceFuseFix")]
	public static extern IntPtr getSAppearaceFuseFix(int guid);    
    
	/// <summary>
	/// Guid-keyed pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearanceShop")]
	public static extern IntPtr getSAppearanceShop(int guid);    
    
	/// <summary>
	/// Guid-keyed pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSFashionData")]
	public static extern IntPtr getSFashionData(int guid);

	/// <summary>
	/// Takes two ints with no client id.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getDisplayEffectsNum")]
	public static extern int getDisplayEffectsNum(int app_type, int quality);
    
	/// <summary>
	/// Three int keys in, one pointer out.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSColorStyleData")]
	public static extern IntPtr getSColorStyleData(int Fashion_id, int style_type, int plan_id);

	/// <summary>
	/// Three int keys in, one pointer out, with no client id.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearanceAttriValue")]
	public static extern IntPtr getSAppearanceAttriValue(int type, int quality, int attri_type);

	/// <summary>
	/// Besides the returned pointer it fills two counts, a 4-slot address buffer and two parallel
	/// 20-slot buffers. The small effect_data array needs its own bound separate from the property
	/// arrays, and slots native code does not write keep earlier contents.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearanceItems")]
    public static extern IntPtr getSAppearanceItems(int guid, ref int num, [MarshalAs (UnmanagedType.LPArray, SizeConst = 4)] IntPtr[] effect_data, ref int prop_num, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] prop_types, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] double[] prop_values);

	/// <summary>
	/// item holds up to 5 addresses, filled in place.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearaceFuseStoneAll")]
	public static extern int getSAppearaceFuseStoneAll([MarshalAs (UnmanagedType.LPArray, SizeConst = 5)] IntPtr[] item);

    /// <summary>
    /// Up to 10 addresses, with no client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulActiveAll")]
    public static extern int getSWarSoulActiveAll([MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] items); 
    
	/// <summary>
	/// index and value are parallel 20-slot int buffers; the parameter named index here is an
	/// array, not a position.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAllWarSoulAttri")] 
	public static extern int getSAllWarSoulAttri(int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] index, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] value); 

    /// <summary>
    /// Int-keyed pointer lookup.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulActive")]
    public static extern IntPtr getSWarSoulActive(int id);

	/// <summary>
	/// Takes an int num and returns a pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearanceLockEffect")]
    public static extern IntPtr getSAppearanceLockEffect(int num);
    

	/// <summary>
	/// Two int keys, quality and type.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearaceBaptizeRefine")]
	public static extern IntPtr getSAppearaceBaptizeRefine(int quality, int type);
    
	/// <summary>
	/// Guid-keyed pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearaceFuseStone")]
	public static extern IntPtr getSAppearaceFuseStone(int guid);    
	

	/// <summary>
	/// quality holds 10 ints while param_x and param_i hold only 2 each, so those two need arrays
	/// of at least 2 elements. quality_num comes back through a pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSAppearaceEffects")]
	public static extern IntPtr getSAppearaceEffects(int guid, ref int quality_num, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] int[] quality, [MarshalAs (UnmanagedType.LPArray, SizeConst = 2)] int[] param_x, [MarshalAs (UnmanagedType.LPArray, SizeConst = 2)] int[] param_i);


    /// <summary>
    /// Two int keys, id and rank.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulAwaken")]
    public static extern IntPtr getSWarSoulAwaken(int id, int rank);

    /// <summary>
    /// Two int keys, id and star level.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulStar")]
    public static extern IntPtr getSWarSoulStar(int id, int star_level);

    /// <summary>
    /// Keyed by star level alone. getSWarSoulStarResonanceOnIndex below keys by position instead.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulStarResonance")]
    public static extern IntPtr getSWarSoulStarResonance(int star_level);

    /// <summary>
    /// Position-keyed counterpart to getSWarSoulStarResonance.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulStarResonanceOnIndex")]
    public static extern IntPtr getSWarSoulStarResonanceOnIndex(int index);

    /// <summary>
    /// Keyed by id. The OnLevel variant below keys by level.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulStrengthenResonance")]
    public static extern IntPtr getSWarSoulStrengthenResonance(int id);

    /// <summary>
    /// Level-keyed counterpart to getSWarSoulStrengthenResonance.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulStrengthenResonanceOnLevel")]
    public static extern IntPtr getSWarSoulStrengthenResonanceOnLevel(int level);

    /// <summary>
    /// Two int keys, id and level.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulStrengthen")]
    public static extern IntPtr getSWarSoulStrengthen(int id, int level);

	
	/// <summary>
	/// types and values are parallel 20-slot buffers, one int and one double, filled in place.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getWingsProps")]
    public static extern int getWingsProps(int guid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] types, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] double[] values);
    	
    
	/// <summary>
	/// Same parallel buffers as getWingsProps, keyed by guid.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getFashionProps")]
    public static extern int getFashionProps (int guid, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] types, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] double[] values);

	/// <summary>
	/// Three int keys, with the third named prof.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getColorStyleDataNumOnProf")]
	public static extern int getColorStyleDataNumOnProf(int Fashion_id, int style_type, int prof);
    
    
	/// <summary>
	/// Per-client pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getHuLaoPvpInfo")]
    public static extern IntPtr getHuLaoPvpInfo(int local_client_id);
    
	/// <summary>
	/// revenge_list is a 100-slot int buffer written in place.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getHuLaoRevengeList")]
    public static extern int getHuLaoRevengeList(int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] int[] revenge_list);
    
	/// <summary>
	/// Returns a float, like getPlayerCardDeadFlag, but takes no third argument.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getHuLaoCardDeadFlag")]
    public static extern float getHuLaoCardDeadFlag(int local_client_id, int card_sid);
    
	/// <summary>
	/// Per-client with a guid, returning a pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "showHuLaoSortReward")]
    public static extern IntPtr showHuLaoSortReward(int local_client_id, int guid);

    /// <summary>
    /// record_list holds up to 50 addresses.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPvpFightRecord")]
    public static extern int getPvpFightRecord (int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] record_list);
	
	/// <summary>
	/// type is a byte, and reward_list holds up to 10 addresses.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "showHuLaoExReward")]
    public static extern int showHuLaoExReward(int local_client_id, Byte type, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] reward_list);


	/// <summary>
	/// pvp_type is a byte, and begin_time and end_time are 64-bit, all written through pointers.
	/// Each must be assigned before the call, and unwritten ones keep their starting values.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getNowMatchPvpData")]
    public static extern int getNowMatchPvpData(int local_client_id, ref Byte pvp_type, ref Int64 begin_time, ref Int64 end_time);

	/// <summary>
	/// roll_list holds up to 10 addresses.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getNowMatchPvpRollRecord")]
    public static extern int getNowMatchPvpRollRecord(int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] roll_list);

    
	/// <summary>
	/// type is a byte; the third parameter is spelled opend_day.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getPvpData")]
    public static extern IntPtr getPvpData (int local_client_id, Byte type, int opend_day);
    
    
    /// <summary>
    /// Per-client pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPvpTargetData")]
    public static extern IntPtr getPvpTargetData(int local_client_id);

    /// <summary>
    /// Per-client pointer, the same shape as getPvpTargetData.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getPveTargetData")]
    public static extern IntPtr getPveTargetData (int local_client_id);




    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWingsData")]
    public static extern IntPtr getSWingsData (int guid);

    
    
    /// <summary>
    /// Level-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulLevelData")]
    public static extern IntPtr getSWarSoulLevelData(int level);

    /// <summary>
    /// Same parallel 20-slot type and value buffers as getWingsProps, keyed by level.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getWarSoulProps")]
    public static extern int getWarSoulProps(int level, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] int[] types, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] double[] values);

    /// <summary>
    /// Level in, int out, with no client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getWarSoulFightAbility")]
    public static extern int getWarSoulFightAbility(int level);

    /// <summary>
    /// Parameterless int.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getWarSoulMaxLevel")]
    public static extern int getWarSoulMaxLevel();





    /// <summary>
    /// Parameterless count. getSOneOfAppearaceFuseOdds takes an int index and returns a pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSCountOfAppearaceFuseOdds")]
    public static extern int getSCountOfAppearaceFuseOdds();
    
    /// <summary>
    /// Index-based counterpart to getSCountOfAppearaceFuseOdds.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOneOfAppearaceFuseOdds")]
    public static extern IntPtr getSOneOfAppearaceFuseOdds(int index);
    
    
    /// <summary>
    /// Parameterless count for the fix entries.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSCountOfAppearaceFuseFix")]
    public static extern int getSCountOfAppearaceFuseFix();
    
    /// <summary>
    /// Index-based pointer lookup paired with the count above.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOneOfAppearaceFuseFix")]
    public static extern IntPtr getSOneOfAppearaceFuseFix(int index);


    /// <summary>
    /// Guid in, int out.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWingsAbility")]
    public static extern int getSWingsAbility(int guid);

    /// <summary>
    /// Per-client, keyed by id, unlike the guid-only getSWingsAbility and getSFashionAbility.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSWarSoulAbility")]
    public static extern int getSWarSoulAbility(int local_client_id, int id);

    /// <summary>
    /// Guid in, int out, with no client id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSFashionAbility")]
    public static extern int getSFashionAbility(int guid);

        
    
    /// <summary>
    /// Parameterless count; getSOneOfWingsData takes an index.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSCountOfWingsData")]
    public static extern int getSCountOfWingsData();
    
    /// <summary>
    /// Index-based pointer lookup.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOneOfWingsData")]
    public static extern IntPtr getSOneOfWingsData(int index);
    
	//////////////Fashion
    
    [DllImport (dllPath, EntryPoint = "getSCountOfFashionData")]
    public static extern int getSCountOfFashionData();
    
    /// <summary>
    /// Index-based pointer lookup for fashion data.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOneOfFashionData")]
    public static extern IntPtr getSOneOfFashionData(int index);
    
    
    /// <summary>
    /// Parameterless count.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSCountOfFashionShop")]
    public static extern int getSCountOfFashionShop();
    
    /// <summary>
    /// The argument is named id here, where getSOneOfWingsData names it index. The library decides
    /// whether it is a position or a key.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOneOfFashionShop")]
    public static extern IntPtr getSOneOfFashionShop(int id);
    
    
	
    /// <summary>
    /// Parameterless count.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSCountOfWingsShop")]
    public static extern int getSCountOfWingsShop();
    
    /// <summary>
    /// Same id-named argument as getSOneOfFashionShop.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSOneOfWingsShop")]
    public static extern IntPtr getSOneOfWingsShop(int id);



    /// <summary>
    /// Two int keys, scene id and node id.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSForceLimitData")]
    public static extern IntPtr getSForceLimitData(int scene_id, int node_id);


	/// <summary>
	/// Parameterless group count. getVipShopItemGroupInfo and getVipShopItemInfo take a
	/// group_index, and the latter also an item_index.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getVipShopItemGroupCount")]
	public static extern int getVipShopItemGroupCount();

	/// <summary>
	/// Prices come back as 4-byte floats: 6.0 is exact, but 0.1 is stored as about 0.100000001.
	/// vip_level and limit_times are ints, all written through pointers.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getVipShopItemGroupInfo")]
	public static extern int getVipShopItemGroupInfo(int group_index, ref int vip_level, ref float original_price, ref float present_price, ref int limit_times);

	/// <summary>
	/// Addressed by both group_index and item_index. Type, id and count come back through pointers.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getVipShopItemInfo")]
	public static extern int getVipShopItemInfo(int group_index, int item_index, ref int item_type, ref int item_id, ref int item_count); 

	
	/// <summary>
	/// The input is copied to a temporary native string for the call. The returned pointer is not
	/// converted here, so reading it and whether it must be released are left to the caller and the
	/// library.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "filterSensitiveWords")]
    public static extern IntPtr filterSensitiveWords(string content);

	/// <summary>
	/// Two int arguments in, one pointer out.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSlotReward")]
    public static extern IntPtr getSlotReward (int num, int index);

	/// <summary>
	/// A bool return without MarshalAs is marshaled as a 4-byte BOOL, so any nonzero 32-bit value
	/// reads as true. play_num and reset_num come back through pointers.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSlotNum")]
    public static extern bool getSlotNum (int local_client_id, ref int play_num, ref int reset_num);

	/// <summary>
	/// Same BOOL return and two ref ints as getSlotNum, plus an explicit level.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSlotMaxNum")]
    public static extern bool getSlotMaxNum (int local_client_id, int level, ref int play_num, ref int reset_num);

	/// <summary>
	/// Per-client int keyed by activity type.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getFamilyActivityOpen")]
    public static extern int getFamilyActivityOpen(int local_client_id, int activity_type);


	/// <summary>
	/// type is a byte, ex_para is a byte written through a pointer, and rewards holds up to 5
	/// addresses.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getRoundDropRewardByType")]
    public static extern int getRoundDropRewardByType (int local_client_id, Byte type, ref Byte ex_para, [MarshalAs (UnmanagedType.LPArray, SizeConst = 5)] IntPtr[] rewards);

	/// <summary>
	/// guid is a byte here, so only 0 to 255 can be passed, while most guid parameters in this
	/// class are ints. reputation comes back through a pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getChallegeEverydayReward")]
    public static extern int getChallegeEverydayReward (Byte guid, ref int reputation, [MarshalAs (UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] rewards);

    /// <summary>
    /// Boolean is the same type as bool, so it gets the 4-byte BOOL conversion. objs holds up to 6
    /// addresses.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getQQVipAwardItem")]
	public static extern Boolean getQQVipAwardItem (Int32 type, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] objs);

	/// <summary>
	/// Same BOOL return, with up to 10 addresses.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSceneGameItem")]
    public static extern Boolean getSceneGameItem (Int32 type, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] objs);

	/// <summary>
	/// Three Int32 keys and a 6-slot address buffer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSceneGameReward")]
    public static extern Boolean getSceneGameReward (Int32 type, Int32 level, Int32 result, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] objs);
	
	/// <summary>
	/// Up to 50 addresses filled in place.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getWeaponQualityItem")]
	public static extern Boolean getWeaponQualityItem (Int32 level, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] objs);
	
	/// <summary>
	/// Three Int32 keys and a 50-slot address buffer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getWeaponTalentItem")]
	public static extern Boolean getWeaponTalentItem (Int32 type, Int32 line, Int32 attr,  [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] objs);	
		
	/// <summary>
	/// count is written through a pointer, and three parallel 10-slot Int32 buffers receive type,
	/// id and count per entry. The return is a BOOL.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getDropItem")]
	public static extern Boolean getDropItem (Int32 dropID, ref Int32 count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 10)] Int32[] reward_type, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] Int32[] reward_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] Int32[] reward_count);
    
	/// <summary>
	/// player_db_id is Int32, while getPlayerDBId returns Int64, so that value needs an explicit
	/// cast here, and ids above 2,147,483,647 cannot be represented. objs holds up to 20 addresses.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getFarmInfo")]
	public static extern Boolean getFarmInfo(Int32 player_db_id, ref Int32 count, [MarshalAs (UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] objs);

	/// <summary>
	/// Per-client count through a pointer plus a 20-slot address buffer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getStealLog")]
	public static extern Boolean getStealLog(int local_client_id, ref Int32 count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] objs);

	/// <summary>
	/// Same shape as getStealLog.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getMuckLog")]
	public static extern Boolean getMuckLog(int local_client_id, ref Int32 count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] objs);

	/// <summary>
	/// Same count and 20-slot buffer shape as getStealLog.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFarmBuffer")]
	public static extern Boolean getFarmBuffer(int local_client_id, ref Int32 count, [MarshalAs(UnmanagedType.LPArray, SizeConst = 20)] IntPtr[] objs);

	/// <summary>
	/// Int32-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFarmBufferTable")]
	public static extern IntPtr getFarmBufferTable(Int32 nBufferID);

	/// <summary>
	/// Single is float; scene_type is a byte.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getEnhanceParama")]
	public static extern Single getEnhanceParama(int local_client_id, Byte scene_type);

	/// <summary>
	/// objs holds up to 25 addresses.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getWeaponTalentLevelAttr")]
	public static extern Boolean getWeaponTalentLevelAttr(int local_client_id, Int32 type, [MarshalAs(UnmanagedType.LPArray, SizeConst = 25)] IntPtr[] objs);

	/// <summary>
	/// level and fight are ints and visible and is_max are bytes, all written through pointers.
	/// attr is a 5-slot int buffer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getWeaponQualityLevelAttr")]
	public static extern Boolean getWeaponQualityLevelAttr(int local_client_id, ref int level, ref int fight, ref Byte visible, ref Byte is_max, [MarshalAs(UnmanagedType.LPArray, SizeConst = 5)] int[] attr);

	/// <summary>
	/// Four ints come back through pointers for the given page.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getWeaponTalentResetItems")]
	public static extern Boolean getWeaponTalentResetItems(int local_client_id, int page, ref int item_id, ref int item_cnt, ref int money, ref int coin);

	/// <summary>
	/// Three ints in and one out, with no client id.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFamilyDonateRet")]
	public static extern int getFamilyDonateRet(int lev, int count, int diamond_flag);

	/// <summary>
	/// Level-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFamilyTableCell")]
	public static extern IntPtr getFamilyTableCell(int lev);

	/// <summary>
	/// Level-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFamilyPrayCell")]
	public static extern IntPtr getFamilyPrayCell(int lev);

	/// <summary>
	/// Takes a build int, returns an int.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFamilyBuildMaxLev")]
	public static extern int getFamilyBuildMaxLev(int build);

	/// <summary>
	/// Parameterless count; getPracticedData takes an index.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPracticedDataCount")]
	public static extern int getPracticedDataCount();

	/// <summary>
	/// Parameterless count; getChestData takes an index.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getChestDataCount")]
	public static extern int getChestDataCount();

	/// <summary>
	/// Index-based counterpart to getPracticedDataCount.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPracticedData")]
	public static extern IntPtr getPracticedData(int index);

	/// <summary>
	/// Index-based counterpart to getChestDataCount.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getChestData")]
	public static extern IntPtr getChestData(int index);

	/// <summary>
	/// Id-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getTeamMatchCell")]
	public static extern IntPtr getTeamMatchCell(int id);

	/// <summary>
	/// Takes an id and an index. getTeamPartnerCount below takes the same id.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getTeamPartner")]
	public static extern IntPtr getTeamPartner(int id, int index);

	/// <summary>
	/// Id-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getTeamInfo")]
	public static extern IntPtr getTeamInfo(int id);

	/// <summary>
	/// Count for the same id used by getTeamPartner.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getTeamPartnerCount")]
	public static extern int getTeamPartnerCount(int id);

	/// <summary>
	/// Id-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getActiveOpenAtCell")]
	public static extern IntPtr getActiveOpenAtCell(int id);
	
	/// <summary>
	/// Dungeon-id-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getDungeonInfo")]
	public static extern IntPtr getDungeonInfo(int id);

	/// <summary>
	/// Takes a dungeon id and index. getDungeonMonsterCount takes the dungeon id alone.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getDungeonMonster")]
	public static extern IntPtr getDungeonMonster(int dungeonId, int index);
	
	/// <summary>
	/// Count paired with getDungeonMonster.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getDungeonMonsterCount")]
	public static extern int getDungeonMonsterCount(int dungeonId);
	
	/// <summary>
	/// Takes a dungeon id and index; getDungeonWarriorCount takes the dungeon id alone.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getDungeonWarrior")]
	public static extern IntPtr getDungeonWarrior(int dungeonId, int index);

	/// <summary>
	/// Count paired with getDungeonWarrior.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getDungeonWarriorCount")]
	public static extern int getDungeonWarriorCount(int dungeonId);
	
	/// <summary>
	/// Takes only the dungeon id, no index.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getDungeonBoss")]
	public static extern IntPtr getDungeonBoss(int dungeonId);
	
	/// <summary>
	/// Takes only the dungeon id.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getDungeonStats")]
	public static extern IntPtr getDungeonStats(int dungeonId);

	/// <summary>
	/// Int64 player id plus a byte army (0 to 255).
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPersonalLineupCardNum")]
	public static extern int getPersonalLineupCardNum(Int64 p_id, Byte army);

	/// <summary>
	/// Same key pair plus an int index; getPersonalLineupCardNum above returns an int for that
	/// pair.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPersonalLineupCard")]
	public static extern IntPtr getPersonalLineupCard(Int64 p_id, Byte army, int index);

	/// <summary>
	/// Int64-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPersonalInfo")]
	public static extern IntPtr getPersonalInfo(Int64 id);

	/// <summary>
	/// The parameter name matches checkResponseProtocol's, and the string is likewise a temporary
	/// native copy.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPersonalClass")]
	public static extern int getPersonalClass(string constext_str);

	/// <summary>
	/// Takes a type int, returns an int.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getRandCardID")]
	public static extern int getRandCardID(int type);

	/// <summary>
	/// BOOL return. The first parameter is named client_id instead of local_client_id and sits in
	/// the same first position.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "fightFieldPassed")]
	public static extern Boolean fightFieldPassed(int client_id, int field_id);

	/// <summary>
	/// Id-keyed pointer; getFarmConfigSize is the parameterless count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFarmConfigData")]
	public static extern IntPtr getFarmConfigData(int nID);

	/// <summary>
	/// Parameterless count for farm config data.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFarmConfigSize")]
	public static extern int getFarmConfigSize();

	/// <summary>
	/// Id-keyed pointer; getFarmPlantsSize is the parameterless count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFarmPlantsData")]
	public static extern IntPtr getFarmPlantsData(int nID);

	/// <summary>
	/// Parameterless count for farm plant data.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFarmPlantsSize")]
	public static extern int getFarmPlantsSize();

	/// <summary>
	/// Per-client int.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getCurFightingStatus")]
	public static extern int getCurFightingStatus(int local_client_id);

	/// <summary>
	/// Per-client int.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSouthArmyForm")]
	public static extern int getSouthArmyForm(int local_client_id);

	/// <summary>
	/// Returns a float (Single). nSecectRandom and status, an int and a byte, come back through
	/// pointers.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthSecret")]
	public static extern Single getSouthSecret(int local_client_id, int nBattleIndex, ref int nSecectRandom,
		ref Byte status);

	/// <summary>
	/// Returns a float, and takes a crop argument like getPlayerCardDeadFlag.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSouthCardHPRate")]
	public static extern float getSouthCardHPRate(int local_client_id, int card_sid, int crop);
	
	/// <summary>
	/// Id-keyed pointer.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSouthSecretRandom")]
	public static extern IntPtr getSouthSecretRandom(int nID);

	/// <summary>
	/// Per-client, id-keyed pointer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthArchData")]
	public static extern IntPtr getSouthArchData(int local_client_id, int nID);
 
	/// <summary>
	/// Id-keyed pointer; getSouthAchmentSize is the count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthAchmentData")]
	public static extern IntPtr getSouthAchmentData(int nID);
	
	/// <summary>
	/// Parameterless count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthAchmentSize")]
	public static extern int getSouthAchmentSize();

	/// <summary>
	/// Id-keyed pointer; getSouthAttackSize is the count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthAttackData")]
	public static extern IntPtr getSouthAttackData(int nID);

	/// <summary>
	/// Parameterless count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthAttackSize")]
	public static extern int getSouthAttackSize();

	/// <summary>
	/// Takes client_id and a battle id.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthData")]
	public static extern IntPtr getSouthData(int client_id, int nBattleId);

	/// <summary>
	/// Same two ints as getSouthData.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthTrunkData")]
	public static extern IntPtr getSouthTrunkData(int client_id, int nBattleId);
	
	/// <summary>
	/// Returns a pointer and also fills a count and up to 40 addresses in place.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFamilyProcess")]
	public static extern IntPtr getFamilyProcess(int client_id, ref int count, [MarshalAs (UnmanagedType.LPArray, SizeConst = 40)] IntPtr[] objs);

	/// <summary>
	/// reward_time and once_flag come back through pointers, with up to 10 addresses in objs.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthAttackReward")]
	public static extern int getSouthAttackReward(int field_id, ref int reward_time, ref int once_flag, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] IntPtr[] objs);

	/// <summary>
	/// Parameterless count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getSouthAttackRewardSize")]
	public static extern int getSouthAttackRewardSize();

	/// <summary>
	/// Id-keyed pointer; getLoyalLevelDataCount is the count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getLoyalLevelData")]
	public static extern IntPtr getLoyalLevelData(int nID);
	
	/// <summary>
	/// Id-keyed pointer; getLoyalDataCount is the count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getLoyalData")]
	public static extern IntPtr getLoyalData(int nID);

	/// <summary>
	/// Id-keyed pointer; getLoyalTeamDataCount is the count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getLoyalTeamData")]
	public static extern IntPtr getLoyalTeamData(int nID);

	/// <summary>
	/// Parameterless count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getLoyalLevelDataCount")]
	public static extern int getLoyalLevelDataCount();

	/// <summary>
	/// Parameterless count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getLoyalDataCount")]
	public static extern int getLoyalDataCount();

	/// <summary>
	/// Parameterless count.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getLoyalTeamDataCount")]
	public static extern int getLoyalTeamDataCount();

	/// <summary>
	/// Three int keys, card id, index and level.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFateData")]
	public static extern IntPtr getFateData(int card_id, int index, int level);

	/// <summary>
	/// Two int keys, guid and star.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getCardAttrData")]
	public static extern IntPtr getCardAttrData(int guid, int star);

	/// <summary>
	/// Returns an int for a field type.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "isFieldNeedLockAccelerate")]
	public static extern int isFieldNeedLockAccelerate(int field_type);

	/// <summary>
	/// BOOL return with up to 6 reward addresses.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFightRankReward")]
	public static extern Boolean getFightRankReward(int type, int value, [MarshalAs(UnmanagedType.LPArray, SizeConst = 6)] IntPtr[] rewards);

	/// <summary>
	/// Takes client_id and returns an int.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "gmSetFightRandSeed")]
	public static extern int gmSetFightRandSeed(int client_id);

	/// <summary>
	/// BOOL return with up to 50 addresses.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPrayLotsRankData")]
	public static extern Boolean getPrayLotsRankData(int type, [MarshalAs(UnmanagedType.LPArray, SizeConst = 50)] IntPtr[] rewards);
    
	/// <summary>
	/// Keyed by a hit count int.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPrayLotsHitReward")]
	public static extern IntPtr getPrayLotsHitReward(int hit_cnt);
	
    /// <summary>
    /// The file name is a temporary native string; playMsgRecord below takes a client id and step.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "loadMsgRecord")]
    public static extern int loadMsgRecord(string filename);

	/// <summary>
	/// step is a plain int.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "playMsgRecord")]
	public static extern int playMsgRecord (int client_id, int step);

	/// <summary>
	/// val is a plain int, not a bool.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "setBinaryFlag")]
    public static extern int setBinaryFlag (int val);

	/// <summary>
	/// items holds up to 100 addresses for the given round.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getTravelChinaItemsInfo")]
    public static extern int getTravelChinaItemsInfo (int round, [MarshalAs (UnmanagedType.LPArray, SizeConst = 100)] IntPtr[] items);

	/// <summary>
	/// A one-element array used as an out slot: after the call info[0] holds whatever address
	/// native code stored, since the pinned array is written in place.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getTravelChinaDataInfo")]
    public static extern int getTravelChinaDataInfo ([MarshalAs (UnmanagedType.LPArray, SizeConst = 1)] IntPtr[] info);

	/// <summary>
	/// Takes client_id and returns an int flag.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getIDIPZeroProfitFlag")]
    public static extern int getIDIPZeroProfitFlag (int client_id);

    /// <summary>
    /// Returns a 32-bit int, unlike the Int64 times from getServerOpenTime and
    /// getShopDiscountEndTime.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getIDIPZeroProfitEndTime")] 
    public static extern int getIDIPZeroProfitEndTime (int client_id);

	/// <summary>
	/// Three bytes come back through pointers, and drop_order and show_list are 8-slot int buffers
	/// written in place.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getSerialLuckActInfo")]
    public static extern int getSerialLuckActInfo (int local_client_id, int act_type, ref Byte is_open, ref Byte get_flag, ref Byte cur_step, [MarshalAs (UnmanagedType.LPArray, SizeConst = 8)] int[] drop_order, [MarshalAs (UnmanagedType.LPArray, SizeConst = 8)] int[] show_list);

	/// <summary>
	/// Three int keys in, one pointer out.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getLuckRewardInfo")]
    public static extern IntPtr getLuckRewardInfo (int local_client_id, int act_type, int drop_id);

	/// <summary>
	/// Per-client int.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getExpeditionMaxTotalStar")]
    public static extern int getExpeditionMaxTotalStar (int local_client_id);

	/// <summary>
	/// Void, so the 10-slot stars buffer is the whole output.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getExpeditionRewardedStar")]
    public static extern void getExpeditionRewardedStar (int local_client_id, [MarshalAs (UnmanagedType.LPArray, SizeConst = 10)] int[] stars);

	
	/// <summary>
	/// cost_star comes back through a pointer, and up to 4 reward addresses are written.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "showExpeditionStarRewardByGuid")]
    public static extern int showExpeditionStarRewardByGuid (int guid, ref int cost_star, [MarshalAs (UnmanagedType.LPArray, SizeConst = 4)] IntPtr[] rewards);
	




    /// <summary>
    /// Parameterless pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getChallegeInfo")]
    public static extern IntPtr getChallegeInfo();

    /// <summary>
    /// The type string is a temporary native copy.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFightRankConfig")]
    public static extern IntPtr getFightRankConfig(string type);

    /// <summary>
    /// Guid-keyed pointer; getFortuneGiftDataIds fills guids.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFortuneGiftData")]
    public static extern IntPtr getFortuneGiftData(int guid);
    
    /// <summary>
    /// guids is a 500-slot buffer (2000 bytes) filled in place. The int return is the only count
    /// the signature offers, so entries past it keep whatever the array held before.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getFortuneGiftDataIds")]
    public static extern int getFortuneGiftDataIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);
    
    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSingleConsumeData")]
    public static extern IntPtr getSingleConsumeData(int guid);
    
    /// <summary>
    /// Same 500-slot id buffer as getFortuneGiftDataIds.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSingleConsumeDataIds")]
    public static extern int getSingleConsumeDataIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);
    
    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getConsumeGiftData")]
    public static extern IntPtr getConsumeGiftData(int guid);
    
    /// <summary>
    /// 500-slot id buffer, same contract.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getConsumeGiftDataIds")]
    public static extern int getConsumeGiftDataIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);
    
    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDailyVipData")]
    public static extern IntPtr getDailyVipData(int guid);
    
    /// <summary>
    /// 500-slot id buffer, same contract.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDailyVipDataIds")]
    public static extern int getDailyVipDataIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);
    
    /// <summary>
    /// Fills up to 500 addresses directly rather than ids, so no per-guid lookup call is needed
    /// afterwards.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getGroupPurchaseDatas")]
    public static extern int getGroupPurchaseDatas([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);
    
    /// <summary>
    /// Same 500-slot pointer buffer as getGroupPurchaseDatas.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getRedPacketRebateDatas")]
    public static extern int getRedPacketRebateDatas([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);
    
    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDropRankRewardData")]
    public static extern IntPtr getDropRankRewardData(int guid);
    
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDropRankRewardDataIds")]
    public static extern int getDropRankRewardDataIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);
    
    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDropRankItem")]
    public static extern IntPtr getDropRankItem(int guid);
    
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getDropRankItemIds")]
    public static extern int getDropRankItemIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);
    
    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSeniorChestCostData")]
    public static extern IntPtr getSeniorChestCostData(int guid);
    
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSeniorChestCostDataIds")]
    public static extern int getSeniorChestCostDataIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);
    
    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSeniorChestItem")]
    public static extern IntPtr getSeniorChestItem(int guid);
    
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSeniorChestItemIds")]
    public static extern int getSeniorChestItemIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);
    
    /// <summary>
    /// 500-slot pointer buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getTimeLimitDiscountDatas")]
    public static extern int getTimeLimitDiscountDatas([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);
    
    /// <summary>
    /// 500-slot pointer buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getEnhancePromotionDatas")]
    public static extern int getEnhancePromotionDatas([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);

    //---------------开服普通活动--------------
    [DllImport (dllPath, EntryPoint = "getShareAGiftData")]//分享得礼
    public static extern IntPtr getShareAGiftData(int guid);
    /// <summary>
    /// 500-slot id buffer paired with getShareAGiftData.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getShareAGiftDataIds")]
    public static extern int getShareAGiftDataIds([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] int[] guids);

    /// <summary>
    /// Adds an actType int to the guid, so the same guid can address different data per type.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getCompetitiveActivityItem")]//投资返利，冲级排行，竞技排行
    public static extern IntPtr getCompetitiveActivityItem(int guid, int actType);
    /// <summary>
    /// actType comes after the array, and argument order must match the native export.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getCompetitiveActivityItemIds")]//投资返利，冲级排行，竞技排行
    public static extern int getCompetitiveActivityItemIds([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] int[] guids, int actType);

    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getMonthCardItem")]//月卡，至尊卡
    public static extern IntPtr getMonthCardItem(int guid);
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getMonthCardItemIds")]//月卡，至尊卡
    public static extern int getMonthCardItemIds([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] int[] guids);

    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getGatherItemTableData")]//聚集卡片
    public static extern IntPtr getGatherItemTableData(int guid);
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getGatherItemTableDataIds")]//聚集卡片
    public static extern int getGatherItemTableDataIds([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] int[] guids);

    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSDailyDiscountDayItem")]//友情宝物
    public static extern IntPtr getSDailyDiscountDayItem(int guid);
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSDailyDiscountDayItemIds")]//友情宝物
    public static extern int getSDailyDiscountDayItemIds([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] int[] guids);

    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSDailyDiscountDetailItem")]//友情宝物
    public static extern IntPtr getSDailyDiscountDetailItem(int guid);
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSDailyDiscountDetailItemIds")]//友情宝物
    public static extern int getSDailyDiscountDetailItemIds([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] int[] guids);

    /// <summary>
    /// 500-slot pointer buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getTimeGodCardDatas")] //限时战历解锁
    public static extern int getTimeGodCardDatas([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);
    
    /// <summary>
    /// 500-slot pointer buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getCollectMasterDatas")]  //集合大师
    public static extern int getCollectMasterDatas([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);

    
    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getOnlineRewardData")]  //限时豪礼
    public static extern IntPtr getOnlineRewardData(int guid);
    
    /// <summary>
    /// 500-slot id buffer.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getOnlineRewardDataIds")]  //限时豪礼
    public static extern int getOnlineRewardDataIds([MarshalAs (UnmanagedType.LPArray, SizeConst = 500)] int[] guids);

    //--------------全服炫技--------------
    [DllImport(dllPath, EntryPoint = "getCarnivalItemDatas")]
    public static extern int getCarnivalItemDatas([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);

    /// <summary>
    /// Only one slot is declared, so info-style: datas[0] holds the single address written.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getCarnivalConfigData")]
    public static extern int getCarnivalConfigData([MarshalAs(UnmanagedType.LPArray, SizeConst = 1)] IntPtr[] datas);

    //---------------全服击杀--------------
    [DllImport(dllPath, EntryPoint = "getHolidayCarnivalItemDatas")]
    public static extern int getHolidayCarnivalItemDatas([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);

    /// <summary>
    /// Declares 500 slots, where the carnival config call above declares one, so callers size the
    /// two arrays differently.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getHolidayCarnivalConfigData")]
    public static extern int getHolidayCarnivalConfigData([MarshalAs(UnmanagedType.LPArray, SizeConst = 500)] IntPtr[] datas);
    
    /// <summary>
    /// Takes a system type int and returns an int.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getCheckLotteryLimitMax")]
    public static extern int getCheckLotteryLimitMax(int systype);

    /// <summary>
    /// Per-client counterpart to getCheckLotteryLimitMax.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getCheckLotteryLimitCurCnt")]
    public static extern int getCheckLotteryLimitCurCnt(int local_client_id, int systype);

	// pet
    [DllImport(dllPath, EntryPoint = "getSPetData")]
    public static extern IntPtr getSPetData (int pet_sid);
    /// <summary>
    /// Two int keys, pet sid and star.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSPetStarData")]
    public static extern IntPtr getSPetStarData (int pet_sid, int pet_star);
    /// <summary>
    /// Two int keys, pet sid and awaken rank.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSPetAwakenData")]
    public static extern IntPtr getSPetAwakenData (int pet_sid, int pet_awaken_rank);
    /// <summary>
    /// Level-keyed pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSPetExpData")]
    public static extern IntPtr getSPetExpData (int pet_level);

	/// <summary>
	/// prop_indexes is a 4-slot buffer filled in place.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getGamePetMainPropIndexes")]
    public static extern int getGamePetMainPropIndexes(int local_client_id, int pet_pid, [MarshalAs(UnmanagedType.LPArray, SizeConst=4)] int[] prop_indexes);
	
	/// <summary>
	/// Level, star and awaken rank are passed explicitly, so values for states other than the
	/// current one can be asked for. Two parallel 100-slot buffers, int and double, are filled.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getGamePetAllPropsByParam")]
    public static extern int getGamePetAllPropsByParam(int local_client_id, int pet_pid, int pet_level, int pet_star, int pet_awaken_rank, [MarshalAs(UnmanagedType.LPArray, SizeConst=100)] int[] prop_indexes, [MarshalAs(UnmanagedType.LPArray, SizeConst=100)] double[] prop_values);
    
    /// <summary>
    /// Single-property form of getGamePetAllPropsByParam; the value comes back through a ref
    /// double.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getGamePetSimplePropByParam")]
    public static extern int getGamePetSimplePropByParam(int local_client_id, int pet_pid, int pet_level, int pet_star, int pet_awaken_rank, int prop_index, ref double prop_value);

	/// <summary>
	/// Per-client int for a pet.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPetZhanLi")]
	public static extern int getPetZhanLi (int local_client_id, int pet_pid);

	/// <summary>
	/// card_sid comes back through a pointer beside the int return.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPetCombineCardId")]
    public static extern int getPetCombineCardId(int local_client_id, int pet_pid, ref int card_sid);

	/// <summary>
	/// combine_pets is a 3-slot buffer.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getCardCombinePets")]
    public static extern int getCardCombinePets(int local_client_id, int card_pid, [MarshalAs(UnmanagedType.LPArray, SizeConst=3)] int[] combine_pets);

	/// <summary>
	/// Up to 100 addresses written in place.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPetFateDatas")]
    public static extern int getPetFateDatas(int local_client_id, int pet_sid, [MarshalAs(UnmanagedType.LPArray, SizeConst=100)] IntPtr[] fate_datas);

	/// <summary>
	/// Void, so the three ref ints are the whole result.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getPetMaxInfo")]
    public static extern void getPetMaxInfo(int local_client_id, int pet_sid, ref int pet_level_max, ref int pet_star_max, ref int pet_awaken_rank_max);

	/////////FRAG
    [DllImport(dllPath, EntryPoint = "getAllPetFragIds")]
    public static extern int getAllPetFragIds(int local_client_id, [MarshalAs(UnmanagedType.LPArray, SizeConst=100)] int[] frag_ids);
	
    /// <summary>
    /// The delegate is marshaled to a native function pointer that the library keeps. The garbage
    /// collector does not see that pointer, so the delegate object must stay referenced on the
    /// managed side for as long as native code may call it. A null delegate is passed as a null
    /// pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "setHandleException")] 
    public static extern void setHandleException (THandleException handle);



	/// <summary>
	/// Same lifetime rule as setHandleException. The callback runs on whichever thread the native
	/// code calls it from.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "setGetTimeAgent")]
    public static extern void setGetTimeAgent  (GetTimeAgent rc);

    /// <summary>
    /// Registered like the other agents; the delegate must outlive every native call into it.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "setReadFileAgent")]
    public static extern void setReadFileAgent (ReadFileAgent rc);

    /// <summary>
    /// SendGameMessage is also the type taken by setSendGameMessageByLocalClientID, so one method
    /// can be registered with both.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "setSendGameMessage")]
    public static extern void setSendGameMessage (SendGameMessage rc);

    /// <summary>
    /// Takes the same delegate type as setSendGameMessage.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "setSendGameMessageByLocalClientID")]
    public static extern void setSendGameMessageByLocalClientID (SendGameMessage rc);

    /// <summary>
    /// Same lifetime rule; an exception escaping the callback has to unwind through native frames,
    /// so catching inside the handler keeps the native call stack intact.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "setGameOutputLog")]
    public static extern void setGameOutputLog (GameOutputLog rc);
    


    /// <summary>
    /// Registers the callback for the adjustTime path; each set_ setter below follows the same rule
    /// of keeping its delegate referenced.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_adjustTime")]
    public static extern void set_adjustTime (TadjustTime rc);

    /// <summary>
    /// A null delegate would register a null function pointer; what the library does with that is
    /// its own concern.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleConnectOK")]
    public static extern void set_handleConnectOK (ThandleConnectOK rc);
    
    /// <summary>
    /// Another single-delegate setter; the delegate type, not this declaration, defines the
    /// callback's parameters.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleReconnectOK")]
	public static extern void set_handleReconnectOK (ThandleReconnectOK rc);

    /// <summary>
    /// Same registration pattern.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleClientClose")]
    public static extern void set_handleClientClose (ThandleClientClose rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleNativeSaves")]
    public static extern void set_handleNativeSaves (ThandleNativeSaves rc);
    

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleProtocolResponse")]
    public static extern void set_handleProtocolResponse (ThandleProtocolResponse rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleHintMessage")]
    public static extern void set_handleHintMessage (ThandleHintMessage rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handlePlayerInit")]
    public static extern void set_handlePlayerInit (ThandlePlayerInit rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handlePlayerLogin")]
    public static extern void set_handlePlayerLogin (ThandlePlayerLogin rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUserData")]
    public static extern void set_handleUserData (ThandleUserData rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCreatePlayer")]
    public static extern void set_handleCreatePlayer (ThandleCreatePlayer rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRefreshPlayer")]
    public static extern void set_handleRefreshPlayer (ThandleRefreshPlayer rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleChatMessage")]
    public static extern void set_handleChatMessage(ThandleChatMessage rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePlayerBaseInfo")]
    public static extern void set_handlePlayerBaseInfo(ThandlePlayerBaseInfo rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleWorldShowItem")]
	public static extern void set_handleWorldShowItem(ThandleWorldShowItem rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleWorldShowCard")]
    public static extern void set_handleWorldShowCard(ThandleWorldShowCard rc);

	
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCreateScene")]
    public static extern void set_handleCreateScene(ThandleCreateScene rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleResetDailyCounter")]
    public static extern void set_handleResetDailyCounter(ThandleResetDailyCounter rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEnterScene")]
    public static extern void set_handleEnterScene(ThandleEnterScene rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleLeaveScene")]
    public static extern void set_handleLeaveScene(ThandleLeaveScene rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCreateField")]
    public static extern void set_handleCreateField(ThandleCreateField rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEnterField")]
    public static extern void set_handleEnterField (ThandleEnterField rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCamera")]
    public static extern void set_handleCamera (ThandleCamera rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFieldOK")]
    public static extern void set_handleFieldOK (ThandleFieldOK rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCloseFieldBegin")]
    public static extern void set_handleCloseFieldBegin (ThandleCloseFieldBegin rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleLeaveField")]
    public static extern void set_handleLeaveField(ThandleLeaveField rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBackground")]
    public static extern void set_handleBackground(ThandleBackground rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRoundBegin")]
    public static extern void set_handleRoundBegin(ThandleRoundBegin rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddRoundUnit")]
    public static extern void set_handleAddRoundUnit(ThandleAddRoundUnit rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRefreshRoundUnit")]
    public static extern void set_handleRefreshRoundUnit(ThandleRefreshRoundUnit rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePrepareSkillOK")]
    public static extern void set_handlePrepareSkillOK(ThandlePrepareSkillOK rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFinishSelectSkill")]
    public static extern void set_handleFinishSelectSkill(ThandleFinishSelectSkill rc);

	
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRoundActionOK")]
    public static extern void set_handleRoundActionOK(ThandleRoundActionOK rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCastOK")]
    public static extern void set_handleCastOK(ThandleCastOK rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCastTeamSkill")]
    public static extern void set_handleCastTeamSkill (ThandleCastTeamSkill rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamSkillEnd")]
    public static extern void set_handleTeamSkillEnd (ThandleTeamSkillEnd rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_showAttackBegin")]
    public static extern void set_showAttackBegin(TshowAttackBegin rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_showAttack")]
    public static extern void set_showAttack(TshowAttack rc);
    
    
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUnitAttackEnd")]
    public static extern void set_handleUnitAttackEnd(ThandleUnitAttackEnd rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_showAttackBack")]
    public static extern void set_showAttackBack(TshowAttackBack rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_showAttackEnd")]
    public static extern void set_showAttackEnd(TshowAttackEnd rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_showAttackerEnd")]
    public static extern void set_showAttackerEnd(TshowAttackerEnd rc);
    
    
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddState")]
    public static extern void set_handleAddState(ThandleAddState rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRemoveState")]
    public static extern void set_handleRemoveState(ThandleRemoveState rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleStateRoundChange")]
    public static extern void set_handleStateRoundChange(ThandleStateRoundChange rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_showStateDamage")]
    public static extern void set_showStateDamage(TshowStateDamage rc);

    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddUnit")]
    public static extern void set_handleAddUnit(ThandleAddUnit rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleDelUnit")]
    public static extern void set_handleDelUnit(ThandleDelUnit rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUnitRevive")]
    public static extern void set_handleUnitRevive(ThandleUnitRevive rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUnitDead")]
    public static extern void set_handleUnitDead(ThandleUnitDead rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAutoFight")]
    public static extern void set_handleAutoFight(ThandleAutoFight rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUnitPropChange")]
    public static extern void set_handleUnitPropChange(ThandleUnitPropChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUnitDisplayState")]
    public static extern void set_handleUnitDisplayState(ThandleUnitDisplayState rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFightPoint")]
    public static extern void set_handleFightPoint(ThandleFightPoint rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUnitSkillInit")]
    public static extern void set_handleUnitSkillInit (ThandleUnitSkillInit rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUnitSkillBegin")]
    public static extern void set_handleUnitSkillBegin (ThandleUnitSkillBegin rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamSkillInit")]
    public static extern void set_handleTeamSkillInit (ThandleTeamSkillInit rc);
    

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleLearnTeamSkill")]
    public static extern void set_handleLearnTeamSkill (ThandleLearnTeamSkill rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEquipTeamSkill")]
    public static extern void set_handleEquipTeamSkill(ThandleEquipTeamSkill rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCoolDown")]
    public static extern void set_handleCoolDown(ThandleCoolDown rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUnitBegin")]
    public static extern void set_handleUnitBegin(ThandleUnitBegin rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRefreshNextRoundUnit")]
    public static extern void set_handleRefreshNextRoundUnit(ThandleRefreshNextRoundUnit rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFieldResults")]
    public static extern void set_handleFieldResults(ThandleFieldResults rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePvpSerialResult")]
    public static extern void set_handlePvpSerialResult(ThandlePvpSerialResult rc);




	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSkillLevelUp")]
    public static extern void set_handleSkillLevelUp(ThandleSkillLevelUp rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSkillOpen")]
    public static extern void set_handleSkillOpen(ThandleSkillOpen rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleGetSkillPoint")]
    public static extern void set_handleGetSkillPoint(ThandleGetSkillPoint rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddCard")]
    public static extern void set_handleAddCard (ThandleAddCard rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFateActive")]
    public static extern void set_handleFateActive (ThandleFateActive rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleChangeGeneralState")]
    public static extern void set_handleChangeGeneralState (ThandleChangeGeneralState rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleDelCard")]
    public static extern void set_handleDelCard (ThandleDelCard rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleResetGeneralState")]
    public static extern void set_handleResetGeneralState (ThandleResetGeneralState rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEquipCard")]
    public static extern void set_handleEquipCard(ThandleEquipCard rc);



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUnequipCard")]
    public static extern void set_handleUnequipCard(ThandleUnequipCard rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAddRuneInst")]
    public static extern void set_handleAddRuneInst(ThandleAddRuneInst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAddShowRuneInst")]
    public static extern void set_handleAddShowRuneInst(ThandleAddShowRuneInst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAddShowRuneProp")]
    public static extern void set_handleAddShowRuneProp(ThandleAddShowRuneProp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEquipRuneInst")]
    public static extern void set_handleEquipRuneInst(ThandleEquipRuneInst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEquipAutoRuneInst")]
    public static extern void set_handleEquipAutoRuneInst(ThandleEquipAutoRuneInst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUnequipRuneInst")]
    public static extern void set_handleUnequipRuneInst(ThandleUnequipRuneInst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDelRuneInst")]
    public static extern void set_handleDelRuneInst(ThandleDelRuneInst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRunePropAdd")]
    public static extern void set_handleRunePropAdd(ThandleRunePropAdd rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRuneExpChange")]
    public static extern void set_handleRuneExpChange(ThandleRuneExpChange rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSellRuneInst")]
    public static extern void set_handleSellRuneInst(ThandleSellRuneInst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRuneStrengthen")]
    public static extern void set_handleRuneStrengthen(ThandleRuneStrengthen rc);
    

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRuneStarUp")]
    public static extern void set_handleRuneStarUp(ThandleRuneStarUp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCloseSystemArray")]
    public static extern void set_handleCloseSystemArray (ThandleCloseSystemArray rc);
    
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleIDIPForbidden")]
    public static extern void set_handleIDIPForbidden (ThandleIDIPForbidden rc);

    
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRuneExplode")]
    public static extern void set_handleRuneExplode (ThandleRuneExplode rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRuneRecast")]
    public static extern void set_handleRuneRecast (ThandleRuneRecast rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRuneRecastSelect")]
    public static extern void set_handleRuneRecastSelect (ThandleRuneRecastSelect rc);
    

    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRuneMerge")]
    public static extern void set_handleRuneMerge (ThandleRuneMerge rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRuneNewMerge")]
    public static extern void set_handleRuneNewMerge (ThandleRuneNewMerge rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRuneNewMerges")]
    public static extern void set_handleRuneNewMerges (ThandleRuneNewMerges rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFuwenSlotsLimit")]
	public static extern void set_handleFuwenSlotsLimit(ThandleFuwenSlotsLimit rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSellFashion")]
    public static extern void set_handleSellFashion (ThandleSellFashion rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleDeleteFashion")]
    public static extern void set_handleDeleteFashion (ThandleDeleteFashion rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddFashion")]
    public static extern void set_handleAddFashion (ThandleAddFashion rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleBaptizeRefineFashion")]
    public static extern void set_handleBaptizeRefineFashion (ThandleBaptizeRefineFashion rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBaptizeRefineWings")]
    public static extern void set_handleBaptizeRefineWings (ThandleBaptizeRefineWings rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFuseWingsArray")]
    public static extern void set_handleFuseWingsArray (ThandleFuseWingsArray rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFuseFashionArray")]
    public static extern void set_handleFuseFashionArray (ThandleFuseFashionArray rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleBuyFashion")]
    public static extern void set_handleBuyFashion (ThandleBuyFashion rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleBeginAcceptPlayerFashion")]
    public static extern void set_handleBeginAcceptPlayerFashion (ThandleBeginAcceptPlayerFashion rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBeginAcceptPlayerWings")]
    public static extern void set_handleBeginAcceptPlayerWings (ThandleBeginAcceptPlayerWings rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBeginAcceptPlayerWingsArray")]
    public static extern void set_handleBeginAcceptPlayerWingsArray (ThandleBeginAcceptPlayerWingsArray rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAddWingsArray")]
    public static extern void set_handleAddWingsArray (ThandleAddWingsArray rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBuyWingsArray")]
    public static extern void set_handleBuyWingsArray (ThandleBuyWingsArray rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBeginAcceptPlayerFashionArray")]
    public static extern void set_handleBeginAcceptPlayerFashionArray (ThandleBeginAcceptPlayerFashionArray rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBeginAcceptPlayerFashionSucArray")]
    public static extern void set_handleBeginAcceptPlayerFashionSucArray (ThandleBeginAcceptPlayerFashionSucArray rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBeginAcceptPlayerFashionFaileArray")]
    public static extern void set_handleBeginAcceptPlayerFashionFaileArray (ThandleBeginAcceptPlayerFashionFaileArray rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleBeginAcceptPlayerWarSoul")]
    public static extern void set_handleBeginAcceptPlayerWarSoul (ThandleBeginAcceptPlayerWarSoul rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSetPlayerWarSoulAttri")]
    public static extern void set_handleSetPlayerWarSoulAttri (ThandleSetPlayerWarSoulAttri rc); 

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddFashionArray")]
    public static extern void set_handleAddFashionArray (ThandleAddFashionArray rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleCommonMessage")]
    public static extern void set_handleCommonMessage (ThandleCommonMessage rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePlayerGodCardActDataBegin")]
    public static extern void set_handlePlayerGodCardActDataBegin (ThandlePlayerGodCardActDataBegin rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePlayerGodActScore")]
    public static extern void set_handlePlayerGodActScore (ThandlePlayerGodActScore rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleGodCardActTopList")]
    public static extern void set_handleGodCardActTopList (ThandleGodCardActTopList rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePlayerGodCardActData")]
    public static extern void set_handlePlayerGodCardActData (ThandlePlayerGodCardActData rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFashionProps")]
    public static extern void set_handleFashionProps (ThandleFashionProps rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFashionPropsAddAllSkill")]
    public static extern void set_handleFashionPropsAddAllSkill (ThandleFashionPropsAddAllSkill rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFuseFashion")]
    public static extern void set_handleFuseFashion (ThandleFuseFashion rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFashionPropsAddEffectAttris")]
    public static extern void set_handleFashionPropsAddEffectAttris (ThandleFashionPropsAddEffectAttris rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFashionPropsAddOneSkill")]
    public static extern void set_handleFashionPropsAddOneSkill (ThandleFashionPropsAddOneSkill rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFashionPropsLeaderEffectAttri")]
    public static extern void set_handleFashionPropsLeaderEffectAttri (ThandleFashionPropsLeaderEffectAttri rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEquipFashion")]
    public static extern void set_handleEquipFashion (ThandleEquipFashion rc); 



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUnequipFashion")]
    public static extern void set_handleUnequipFashion (ThandleUnequipFashion rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFuseAppearaceStone")]
    public static extern void set_handleFuseAppearaceStone (ThandleFuseAppearaceStone rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleLockList")]
    public static extern void set_handleLockList (ThandleLockList rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSetFashionColor")]
    public static extern void set_handleSetFashionColor (ThandleSetFashionColor rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAntiData")]
    public static extern void set_handleAntiData (ThandleAntiData rc); 

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFuseWings")]
    public static extern void set_handleFuseWings (ThandleFuseWings rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddWings")]
    public static extern void set_handleAddWings (ThandleAddWings rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleDelWings")]
    public static extern void set_handleDelWings (ThandleDelWings rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSellWings")]
    public static extern void set_handleSellWings (ThandleSellWings rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEquipWings")]
    public static extern void set_handleEquipWings (ThandleEquipWings rc); 
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRemoveEquipWings")]
    public static extern void set_handleRemoveEquipWings (ThandleRemoveEquipWings rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleDragEquipApperance")]
    public static extern void set_handleDragEquipApperance (ThandleDragEquipApperance rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleCloseSystem")]
    public static extern void set_handleCloseSystem (ThandleCloseSystem rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleOpenSystem")]
    public static extern void set_handleOpenSystem (ThandleOpenSystem rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSetWarSoulState")]
    public static extern void set_handleSetWarSoulState (ThandleSetWarSoulState rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleActiveWarSoulSuc")]
    public static extern void set_handleActiveWarSoulSuc (ThandleActiveWarSoulSuc rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAllWarSoulStateClose")]
    public static extern void set_handleAllWarSoulStateClose (ThandleAllWarSoulStateClose rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAllWarSoulState")]
    public static extern void set_handleAllWarSoulState (ThandleAllWarSoulState rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSetOneWarSoul")]
    public static extern void set_handleSetOneWarSoul (ThandleSetOneWarSoul rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSetOneWarSoulState")]
    public static extern void set_handleSetOneWarSoulState (ThandleSetOneWarSoulState rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleResonanceWarSoul")]
    public static extern void set_handleResonanceWarSoul (ThandleResonanceWarSoul rc);


	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddItem")]
    public static extern void set_handleAddItem (ThandleAddItem rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleChangeItem")]
    public static extern void set_handleChangeItem (ThandleChangeItem rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleDelItem")]
    public static extern void set_handleDelItem (ThandleDelItem rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUpdatePFieldID")]
    public static extern void set_handleUpdatePFieldID (ThandleUpdatePFieldID rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipItem")]
    public static extern void set_handleEquipItem (ThandleEquipItem rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUnequipItem")]
    public static extern void set_handleUnequipItem (ThandleUnequipItem rc); 

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEquipAllItems")]
    public static extern void set_handleEquipAllItems(ThandleEquipAllItems rc);




	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleCardLevelUp")]
    public static extern void set_handleCardLevelUp (ThandleCardLevelUp rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleCardExpChange")]
    public static extern void set_handleCardExpChange (ThandleCardExpChange rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCardStar")]
    public static extern void set_handleCardStar(ThandleCardStar rc);

    /// <summary>
    /// The delegate type is named ThandleCardAcitveOk while the setter ends in ActiveOk; only the
    /// type's signature matters to the marshaler.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCardActiveOk")]
    public static extern void set_handleCardActiveOk(ThandleCardAcitveOk rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCardOfficialRankUp")]
    public static extern void set_handleCardOfficialRankUp (ThandleCardOfficialRankUp rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleDialog")]
    public static extern void set_handleDialog (ThandleDialog rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleChangeCardFragment")]
    public static extern void set_handleChangeCardFragment (ThandleChangeCardFragment rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUseItem")]
    public static extern void set_handleUseItem (ThandleUseItem rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSellItem")]
    public static extern void set_handleSellItem (ThandleSellItem rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleBuyItem")]
    public static extern void set_handleBuyItem (ThandleBuyItem rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSellArtwareItem")]
    public static extern void set_handleSellArtwareItem (ThandleSellArtwareItem rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSynthEquip")]
    public static extern void set_handleSynthEquip (ThandleSynthEquip rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleMultilevelSynthEquip")]
    public static extern void set_handleMultilevelSynthEquip (ThandleMultilevelSynthEquip rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFieldProgress")]
    public static extern void set_handleFieldProgress (ThandleFieldProgress rc);
            
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRandomName")]
    public static extern void set_handleRandomName (ThandleRandomName rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAddQuest")]
    public static extern void set_handleAddQuest (ThandleAddQuest rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleQuestCount")]
    public static extern void set_handleQuestCount (ThandleQuestCount rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleQuestState")]
    public static extern void set_handleQuestState (ThandleQuestState rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFinishQuest")]
    public static extern void set_handleFinishQuest (ThandleFinishQuest rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleBuyWarSoulSuccess")]
    public static extern void set_handleBuyWarSoulSuccess (ThandleBuyWarSoulSuccess rc);
    
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBuyCustomColorSuccess")]
    public static extern void set_handleBuyCustomColorSuccess (ThandleBuyCustomColorSuccess rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRemoveQuest")]
    public static extern void set_handleRemoveQuest (ThandleRemoveQuest rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAchievement")]
    public static extern void set_handleAchievement (ThandleAchievement rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleBranch")]
    public static extern void set_handleBranch (ThandleBranch rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSetShowAppearace")]
    public static extern void set_handleSetShowAppearace (ThandleSetShowAppearace rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleAppearaceTicketChange")]
    public static extern void set_handleAppearaceTicketChange (ThandleAppearaceTicketChange rc);
    	
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSkipLogin")]
    public static extern void set_handleSkipLogin (ThandleSkipLogin rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleMoneyChange")]
    public static extern void set_handleMoneyChange (ThandleMoneyChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleArriveAccount")]
    public static extern void set_handleArriveAccount (ThandleArriveAccount rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleVipChange")]
    public static extern void set_handleVipChange (ThandleVipChange rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSignIn")]
    public static extern void set_handleSignIn (ThandleSignIn rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBuyRechargeItemOk")]
    public static extern void set_handleBuyRechargeItemOk(ThandleBuyRechargeItemOk rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleCoinChange")]
    public static extern void set_handleCoinChange (ThandleCoinChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePetSoulNumChange")]
    public static extern void set_handlePetSoulNumChange (ThandlePetSoulNumChange rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSoulChange")]
    public static extern void set_handleSoulChange (ThandleSoulChange rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleTreasureCoinChange")]
    public static extern void set_handleTreasureCoinChange (ThandleTreasureCoinChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleMineUpdateFood")]
    public static extern void set_handleMineUpdateFood (ThandleMineUpdateFood rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleCreditChange")]
    public static extern void set_handleCreditChange (ThandleCreditChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleHunShiChange")]
    public static extern void set_handleHunShiChange (ThandleHunShiChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRiskCoinChange")]
    public static extern void set_handleRiskCoinChange (ThandleRiskCoinChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePvpCoinChange")]
    public static extern void set_handlePvpCoinChange (ThandlePvpCoinChange rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFamilyPrayCoinChange")]
    public static extern void set_handleFamilyPrayCoinChange (ThandleFamilyPrayCoinChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleFamilyCoinChange")]
    public static extern void set_handleFamilyCoinChange (ThandleFamilyCoinChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleActPointChange")]
    public static extern void set_handleActPointChange (ThandleActPointChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleInspectCoinChange")]
    public static extern void set_handleInspectCoinChange (ThandleInspectCoinChange rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleInspectSeniorCoinChange")]
    public static extern void set_handleInspectSeniorCoinChange(ThandleInspectSeniorCoinChange rc);


	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleLotteryTicketChange")]
    public static extern void set_handleLotteryTicketChange (ThandleLotteryTicketChange rc);
    
    
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePlayerExpChange")]
    public static extern void set_handlePlayerExpChange (ThandlePlayerExpChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePlayerLevelUp")]
    public static extern void set_handlePlayerLevelUp (ThandlePlayerLevelUp rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handlePlayerStarUp")]
    public static extern void set_handlePlayerStarUp (ThandlePlayerStarUp rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handlePlayerFieldScoreChange")]
    public static extern void set_handlePlayerFieldScoreChange (ThandlePlayerFieldScoreChange rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMopUpNodeEnd")]
    public static extern void set_handleMopUpNodeEnd (ThandleMopUpNodeEnd rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handlePlayPoint")]
    public static extern void set_handlePlayPoint (ThandlePlayPoint rc);
    
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleUpdateBuyPlayPointTime")]
    public static extern void set_handleUpdateBuyPlayPointTime(ThandleUpdateBuyPlayPointTime rc);
    
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleUpdateBuySkillPointTime")]
    public static extern void set_handleUpdateBuySkillPointTime(ThandleUpdateBuySkillPointTime rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCardExpPool")]
    public static extern void set_handleCardExpPool (ThandleCardExpPool rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleGetSceneChestReward")]
    public static extern void set_handleGetSceneChestReward(ThandleGetSceneChestReward rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAutoGetFightReward")]
    public static extern void set_handleAutoGetFightReward (ThandleAutoGetFightReward rc);




	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleNewMail")]
    public static extern void set_handleNewMail (ThandleNewMail rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleModMailState")]
    public static extern void set_handleModMailState (ThandleModMailState rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleDelMail")]
    public static extern void set_handleDelMail (ThandleDelMail rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleGetMailAccessoryOK")]
    public static extern void set_handleGetMailAccessoryOK (ThandleGetMailAccessoryOK rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEnterShop")]
    public static extern void set_handleEnterShop (ThandleEnterShop rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleShopItemsRefreshed")]
    public static extern void set_handleShopItemsRefreshed (ThandleShopItemsRefreshed rc);


	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleLotteryResult")]
    public static extern void set_handleLotteryResult (ThandleLotteryResult rc);
    
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleLotteryMustData")]
    public static extern void set_handleLotteryMustData (ThandleLotteryMustData rc);
    
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleLotteryActivitySoulBoxData")]
    public static extern void set_handleLotteryActivitySoulBoxData (ThandleLotteryActivitySoulBoxData rc);

    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSendTreasureChestInfo")]
    public static extern void set_handleSendTreasureChestInfo (ThandleSendTreasureChestInfo rc);
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleOpenTreasureChest")]
    public static extern void set_handleOpenTreasureChest (ThandleOpenTreasureChest rc);
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleTreasureKeyChange")]
    public static extern void set_handleTreasureKeyChange (ThandleTreasureKeyChange rc);
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleTreasureSysInfo")]
    public static extern void set_handleTreasureSysInfo (ThandleTreasureSysInfo rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSendLectureSysInfo")]
    public static extern void set_handleSendLectureSysInfo (ThandleSendLectureSysInfo rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSettleFightResult")]
    public static extern void set_handleSettleFightResult (ThandleSettleFightResult rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSendRolePlatformInfo")]
    public static extern void set_handleSendRolePlatformInfo (ThandleSendRolePlatformInfo rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePracticedSysInfo")]
    public static extern void set_handlePracticedSysInfo (ThandlePracticedSysInfo rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleUnlcokPlatform")]
    public static extern void set_handleUnlcokPlatform (ThandleUnlcokPlatform rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSettlePractice")]
    public static extern void set_handleSettlePractice (ThandleSettlePractice rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleSetCard")]
    public static extern void set_handleSetCard (ThandleSetCard rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCarnivalItemStatus")]
    public static extern void set_handleCarnivalItemStatus(ThandleCarnivalItemStatus rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCarnivalGlobaleStatus")]
    public static extern void set_handleCarnivalGlobaleStatus(ThandleCarnivalGlobaleStatus rc);

    /// <summary>
    /// Begin, single and end status setters follow; each takes its own delegate type.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBeginMondayWelfareStatus")]
    public static extern void set_handleBeginMondayWelfareStatus (THandleBeginMondayWelfareStatus rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSingleMondayWelfareStatus")]
    public static extern void set_handleSingleMondayWelfareStatus (THandleSingleMondayWelfareStatus rc);  
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleEndMondayWelfareStatus")]
    public static extern void set_handleEndMondayWelfareStatus (THandleEndMondayWelfareStatus rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSendMondayWelfareSingleStatus")]
    public static extern void set_handleSendMondayWelfareSingleStatus (THandleSendMondayWelfareSingleStatus rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleAddSmartName")]
    public static extern void set_handleAddSmartName(THandleAddSmartName rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleRemoveSmartName")]
    public static extern void set_handleRemoveSmartName(THandleRemoveSmartName rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleChangeActiveState")]
    public static extern void set_handleChangeActiveState(THandleChangeActiveState rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleEuipSmartName")]
    public static extern void set_handleEuipSmartName(THandleEuipSmartName rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleBeginVipWelfareDataStatus")]
    public static extern void set_handleBeginVipWelfareDataStatus(THandleBeginVipWelfareDataStatus rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleVipWelfareDataStatus")]
    public static extern void set_handleVipWelfareDataStatus(THandleVipWelfareDataStatus rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleEndVipWelfareDataStatus")]
    public static extern void set_handleEndVipWelfareDataStatus(THandleEndVipWelfareDataStatus rc);
    



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleBeginVipShopDataStatus")]
    public static extern void set_handleBeginVipShopDataStatus(THandleBeginVipShopDataStatus rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleVipShopDataStatus")]
    public static extern void set_handleVipShopDataStatus(THandleVipShopDataStatus rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleEndVipShopDataStatus")]
    public static extern void set_handleEndVipShopDataStatus(THandleEndVipShopDataStatus rc);



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleSendVipWelfareSingleStatus")]
    public static extern void set_handleSendVipWelfareSingleStatus(THandleSendVipWelfareSingleStatus rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleSendVipShopSingleStatus")]
    public static extern void set_handleSendVipShopSingleStatus(THandleSendVipShopSingleStatus rc);



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleBeginOnlineRewardStatus")]
    public static extern void set_handleBeginOnlineRewardStatus(THandleBeginOnlineRewardStatus rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleOnlineRewardStatus")]
    public static extern void set_handleOnlineRewardStatus(THandleOnlineRewardStatus rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleEndOnlineRewardStatus")]
    public static extern void set_handleEndOnlineRewardStatus(THandleEndOnlineRewardStatus rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleSingleOnlineRewardStatus")]
    public static extern void set_handleSingleOnlineRewardStatus(THandleSingleOnlineRewardStatus rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleHoildayCarnivalItemStatus")]
    public static extern void set_handleHoildayCarnivalItemStatus(ThandleHoildayCarnivalItemStatus rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleHoildayCarnivalGlobaleStatus")]
    public static extern void set_handleHoildayCarnivalGlobaleStatus(ThandleHoildayCarnivalGlobaleStatus rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleHoildayCarnGlobalRewardStatus")]
    public static extern void set_handleHoildayCarnGlobalRewardStatus(ThandleHoildayCarnGlobalRewardStatus rc);
    
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleDailyDiscountTotalStatus")]
    public static extern void set_handleDailyDiscountTotalStatus(THandleDailyDiscountTotalStatus rc);

    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleBuyDailyDiscountItem")]
    public static extern void set_handleBuyDailyDiscountItem(THandleBuyDailyDiscountItem rc);



    /// <summary>
    /// Registers a TReceieveMessageFormServer delegate; as with every setter, the delegate has to
    /// stay referenced while native code can call it.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_receieveMessageFormServer")]
    public static extern void set_receieveMessageFormServer (TReceieveMessageFormServer rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_receieveConfigFileFormServer")]
    public static extern void set_receieveConfigFileFormServer (TReceieveConfigFileFormServer rc);



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleConsumeTotalStatus")]
    public static extern void set_handleConsumeTotalStatus(ThandleConsumeTotalStatus rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleConsumeItemStatus")]
    public static extern void set_handleConsumeItemStatus(ThandleConsumeItemStatus rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleGetActivityReward")]
    public static extern void set_handleGetActivityReward(ThandleGetActivityReward rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMonthCardSysInfo")]
    public static extern void set_handleMonthCardSysInfo(ThandleMonthCardSysInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMonthCardInfo")]
    public static extern void set_handleMonthCardInfo(ThandleMonthCardInfo rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleGatherCardStatus")]
    public static extern void set_handleGatherCardStatus(ThandleGatherCardStatus rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleGatherCardReward")]
    public static extern void set_handleGatherCardReward(ThandleGatherCardReward rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTimeLimitedLoginStatus")]
    public static extern void set_handleTimeLimitedLoginStatus(ThandleTimeLimitedLoginStatus rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTimeLimitedLoginReward")]
    public static extern void set_handleTimeLimitedLoginReward(ThandleTimeLimitedLoginReward rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFightRankStatus")]
    public static extern void set_handleFightRankStatus(ThandleFightRankStatus rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFightRankReward")]
    public static extern void set_handleFightRankReward(ThandleFightRankReward rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleChallegeEverydayStatus")]
    public static extern void set_handleChallegeEverydayStatus(ThandleChallegeEverydayStatus rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleChallegeEverydayReward")]
    public static extern void set_handleChallegeEverydayReward(ThandleChallegeEverydayReward rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRewards")]
    public static extern void set_handleRewards(ThandleRewards rc);
    


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSearchFriendsResult")]
    public static extern void set_handleSearchFriendsResult(ThandleSearchFriendsResult rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSearchFriendResult")]
    public static extern void set_handleSearchFriendResult(ThandleSearchFriendResult rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSearchFriendItem")]
    public static extern void set_handleSearchFriendItem(ThandleSearchFriendItem rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAddApplyInfo")]
    public static extern void set_handleAddApplyInfo(ThandleAddApplyInfo rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDelApplyInfo")]
    public static extern void set_handleDelApplyInfo(ThandleDelApplyInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDelAllApplyInfo")]
    public static extern void set_handleDelAllApplyInfo(ThandleDelAllApplyInfo rc);



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleAddFriendInfo")]
    public static extern void set_handleAddFriendInfo(ThandleAddFriendInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDelFriendInfo")]
    public static extern void set_handleDelFriendInfo(ThandleDelFriendInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUpdateFriendInfo")]
    public static extern void set_handleUpdateFriendInfo(ThandleUpdateFriendInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUpdateRecentContacts")]
    public static extern void set_handleUpdateRecentContacts(ThandleUpdateRecentContacts rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUpdateQQFriends")]
    public static extern void set_handleUpdateQQFriends(ThandleUpdateQQFriends rc);
    


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleGeneralUpdateInfo")]
    public static extern void set_handleGeneralUpdateInfo(ThandleGeneralUpdateInfo rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleGeneralRst")]
    public static extern void set_handleGeneralRst(ThandleGeneralRst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleGeneralAutoRst")]
    public static extern void set_handleGeneralAutoRst(ThandleGeneralAutoRst rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRefreshGeneral")]
    public static extern void set_handleRefreshGeneral(ThandleRefreshGeneral rc);



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRefreshSouth")]
    public static extern void set_handleRefreshSouth(ThandleRefreshSouth rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRefreshFarm")]
    public static extern void set_handleRefreshFarm(ThandleRefreshFarm rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRefreshSeedInfo")]
    public static extern void set_handleRefreshSeedInfo(ThandleRefreshSeedInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUpdatePreventionInfo")]
    public static extern void set_handleUpdatePreventionInfo(ThandleUpdatePreventionInfo rc);
    

    
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleReceievePower")]
    public static extern void set_handleReceievePower(ThandleReceievePower rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFriendSysResetDaily")]
    public static extern void set_handleFriendSysResetDaily(ThandleFriendSysResetDaily rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSendFriendPower")]
    public static extern void set_handleSendFriendPower(ThandleSendFriendPower rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSendAllFriendsPower")]
    public static extern void set_handleSendAllFriendsPower(ThandleSendAllFriendsPower rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleReceieveAllPower")]
    public static extern void set_handleReceieveAllPower(ThandleReceieveAllPower rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUpdateFriendPower")]
    public static extern void set_handleUpdateFriendPower(ThandleUpdateFriendPower rc);





    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSearchMinersRsp")]
    public static extern void set_handleSearchMinersRsp(ThandleSearchMinersRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUpdateMiningRsp")]
    public static extern void set_handleUpdateMiningRsp(ThandleUpdateMiningRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMineRobTargetFreshRsp")]
    public static extern void set_handleMineRobTargetFreshRsp(ThandleMineRobTargetFreshRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMineBeginMiningRsp")]
    public static extern void set_handleMineBeginMiningRsp(ThandleMineBeginMiningRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMineRobPlayerResult")]
    public static extern void set_handleMineRobPlayerResult(ThandleMineRobPlayerResult rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMineGetRobLogsRsp")]
    public static extern void set_handleMineGetRobLogsRsp(ThandleMineGetRobLogsRsp rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMinePlayerMiningReward")]
    public static extern void set_handleMinePlayerMiningReward(ThandleMinePlayerMiningReward rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMineMinerLottoryRsp")]
    public static extern void set_handleMineMinerLottoryRsp(ThandleMineMinerLottoryRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMinePlayerRobed")]
    public static extern void set_handleMinePlayerRobed(ThandleMinePlayerRobed rc);


	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleMineBeginRobRsp")]
    public static extern void set_handleMineBeginRobRsp(ThandleMineBeginRobRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMineRevengeRsp")]
    public static extern void set_handleMineRevengeRsp(ThandleMineRevengeRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleMineLockTargetRsp")]
    public static extern void set_handleMineLockTargetRsp(ThandleMineLockTargetRsp rc);





    //ChallegeInfo
    [DllImport (dllPath, EntryPoint = "set_handleChallegeInfo")]
    public static extern void set_handleChallegeInfo(ThandleChallegeInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleChallegeLogs")]
    public static extern void set_handleChallegeLogs(ThandleChallegeLogs rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleChallegeSort")]
    public static extern void set_handleChallegeSort(ThandleChallegeSort rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleChallegeHistoryRank")]
    public static extern void set_handleChallegeHistoryRank (ThandleChallegeHistoryRank rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleChallegeTop")]
    public static extern void set_handleChallegeTop (ThandleChallegeTop rc);
    


	/// <summary>
	/// The challenge setters here drop the handle part of the prefix, but the registration works
	/// the same way.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_challegeCoolDownChange")]
    public static extern void set_challegeCoolDownChange (TChallegeCoolDownChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_challegeCountChange")]
    public static extern void set_challegeCountChange (TChallegeCountChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_challegeAchievedAward")]
    public static extern void set_challegeAchievedAward (TChallegeAchievedAward rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleChallegeInit")]
    public static extern void set_handleChallegeInit (ThandleChallegeInit rc);
	//ChallegeInfo
    
    [DllImport (dllPath, EntryPoint = "set_handleTrueCoinReward")]
    public static extern void set_handleTrueCoinReward(ThandleTrueCoinReward rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDivinationReward")]
    public static extern void set_handleDivinationReward(ThandleDivinationReward rc);



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleExpeditionSelectInfo")]
    public static extern void set_handleExpeditionSelectInfo(ThandleExpeditionSelectInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleExpedtionNode")]
    public static extern void set_handleExpedtionNode(ThandleExpedtionNode rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleResetExpedition")]
    public static extern void set_handleResetExpedition(ThandleResetExpedition rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFinishCreateExpedition")]
    public static extern void set_handleFinishCreateExpedition(ThandleFinishCreateExpedition rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleExpeditionAddHpEnd")]
    public static extern void set_handleExpeditionAddHpEnd(ThandleExpeditionAddHpEnd rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleExpeditionReviveCard")]
    public static extern void set_handleExpeditionReviveCard(ThandleExpeditionReviveCard rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleExpeditionRoundReward")]
    public static extern void set_handleExpeditionRoundReward(ThandleExpeditionRoundReward rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleExpeditionStarReward")]
    public static extern void set_handleExpeditionStarReward(ThandleExpeditionStarReward rc);
    



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSceneGroup")]
    public static extern void set_handleSceneGroup (ThandleSceneGroup rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSetNodeOwner")]
    public static extern void set_handleSetNodeOwner (ThandleSetNodeOwner rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSetNodeTimer")]
    public static extern void set_handleSetNodeTimer (ThandleSetNodeTimer rc);  


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDailyCount")]
    public static extern void set_handleDailyCount(ThandleDailyCount rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDailyExtendCount")]
    public static extern void set_handleDailyExtendCount(ThandleDailyExtendCount rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDianFengScore")]
    public static extern void set_handleDianFengScore(ThandleDianFengScore rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFightCooldown")]
    public static extern void set_handleFightCooldown(ThandleFightCooldown rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUseGiftBox")]
    public static extern void set_handleUseGiftBox(ThandleUseGiftBox rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleExpReward")]
    public static extern void set_handleExpReward(ThandleExpReward rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleExpRefresh")]
    public static extern void set_handleExpRefresh(ThandleExpRefresh rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUseRuneBox")]
    public static extern void set_handleUseRuneBox(ThandleUseRuneBox rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDailyUpdateProp")]
    public static extern void set_handleDailyUpdateProp(ThandleDailyUpdateProp rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleStrikeGuide")]
    public static extern void set_handleStrikeGuide(ThandleStrikeGuide rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleChangeHeadIcon")]
    public static extern void set_handleChangeHeadIcon(ThandleChangeHeadIcon rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePlayerRenameRsp")]
    public static extern void set_handlePlayerRenameRsp(ThandlePlayerRenameRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleBillBoardTop")]
    public static extern void set_handleBillBoardTop(ThandleBillBoardTop rc);
    

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePvpSortInfo")]
    public static extern void set_handlePvpSortInfo(ThandlePvpSortInfo rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleSetBillBoardSort")]
    public static extern void set_handleSetBillBoardSort(ThandleSetBillBoardSort rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePlayerSortChange")]
    public static extern void set_handlePlayerSortChange(ThandlePlayerSortChange rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleSignActReward")]
    public static extern void set_handleSignActReward(ThandleSignActReward rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleRefreshLuckActivity")]
    public static extern void set_handleRefreshLuckActivity(ThandleRefreshLuckActivity rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleLuckActivityReward")]
    public static extern void set_handleLuckActivityReward(ThandleLuckActivityReward rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleSetLuckActivityOpenFlag")]
    public static extern void set_handleSetLuckActivityOpenFlag(ThandleSetLuckActivityOpenFlag rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handlePlayerFirstChargeAward")]
    public static extern void set_handlePlayerFirstChargeAward(ThandlePlayerFirstChargeAward rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handlePlayerFirstChargeData")]
    public static extern void set_handlePlayerFirstChargeData(ThandlePlayerFirstChargeData rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handlePlayerGodCardActStateClose")]
    public static extern void set_handlePlayerGodCardActStateClose(ThandlePlayerGodCardActStateClose rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handlePlayerLargeChargeAward")]
    public static extern void set_handlePlayerLargeChargeAward(ThandlePlayerLargeChargeAward rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handlePlayerChargeTotalItems")]
    public static extern void set_handlePlayerChargeTotalItems(ThandlePlayerChargeTotalItems rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePlayerDropDoubleState")]
    public static extern void set_handlePlayerDropDoubleState(ThandlePlayerDropDoubleState rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleActPointReward")]
    public static extern void set_handleActPointReward(ThandleActPointReward rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleRefreshArenaList")]
    public static extern void set_handleRefreshArenaList(ThandleRefreshArenaList rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleShowPvpPickList")]
    public static extern void set_handleShowPvpPickList(ThandleShowPvpPickList rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleReportPvpCampScore")]
    public static extern void set_handleReportPvpCampScore(ThandleReportPvpCampScore rc);

    



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleGetPvpAiInfo")]
    public static extern void set_handleGetPvpAiInfo(ThandleGetPvpAiInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleShowPvpAiInfo")]
    public static extern void set_handleShowPvpAiInfo(ThandleShowPvpAiInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleRivalLeave")]
    public static extern void set_handleRivalLeave(ThandleRivalLeave rc);
    

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleInitArenaSuccess")]
    public static extern void set_handleInitArenaSuccess(ThandleInitArenaSuccess rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleStartPvp")]
    public static extern void set_handleStartPvp(ThandleStartPvp rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleChangeAiState")]
    public static extern void set_handleChangeAiState(ThandleChangeAiState rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleShowPvpListRewardScore")]
    public static extern void set_handleShowPvpListRewardScore(ThandleShowPvpListRewardScore rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleShowPvpFightRewardScore")]
    public static extern void set_handleShowPvpFightRewardScore(ThandleShowPvpFightRewardScore rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleTimeOutAttackAi")]
    public static extern void set_handleTimeOutAttackAi(ThandleTimeOutAttackAi rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleShowFormationReady")]
    public static extern void set_handleShowFormationReady(ThandleShowFormationReady rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleSetPvpRebornTime")]
    public static extern void set_handleSetPvpRebornTime(ThandleSetPvpRebornTime rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleClearPvpDead")]
    public static extern void set_handleClearPvpDead(ThandleClearPvpDead rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleEnterPvpPick")]
    public static extern void set_handleEnterPvpPick(ThandleEnterPvpPick rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handlePickEndTime")]
    public static extern void set_handlePickEndTime(ThandlePickEndTime rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleEnterFormation")]
    public static extern void set_handleEnterFormation(ThandleEnterFormation rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleReportPvpMatch")]
    public static extern void set_handleReportPvpMatch(ThandleReportPvpMatch rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleSuccessMatchPvp")]
    public static extern void set_handleSuccessMatchPvp(ThandleSuccessMatchPvp rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleFailedMatch")]
    public static extern void set_handleFailedMatch(ThandleFailedMatch rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleRivalReady")]
    public static extern void set_handleRivalReady(ThandleRivalReady rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleShowPvpBoardList")]
    public static extern void set_handleShowPvpBoardList(ThandleShowPvpBoardList rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handlePvpExReward")]
    public static extern void set_handlePvpExReward(ThandlePvpExReward rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "set_handleReportPvpRollRecord")]
    public static extern void set_handleReportPvpRollRecord(ThandleReportPvpRollRecord rc);
	

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUpdatePvpApplyList")]
    public static extern void set_handleUpdatePvpApplyList (ThandleUpdatePvpApplyList rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleUpdatePvpReceiveList")]
    public static extern void set_handleUpdatePvpReceiveList (ThandleUpdatePvpReceiveList rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleResetApplyPvpSetting")]
    public static extern void set_handleResetApplyPvpSetting (ThandleResetApplyPvpSetting rc);




    // world broadcast handler
    [DllImport(dllPath, EntryPoint = "set_handleWorldBroadCast")]
    public static extern void set_handleWorldBroadCast(ThandleWorldBroadCast rc);

    // link broadcast system message handler
    [DllImport(dllPath, EntryPoint = "set_handleLinkMessage")]
    public static extern void set_handleLinkMessage(ThandleLinkMessage rc);




    //family
    [DllImport (dllPath, EntryPoint = "set_handleFamilyCreateRsp")]
    public static extern void set_handleFamilyCreateRsp(ThandleFamilyCreateRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyJoinRsp")]
    public static extern void set_handleFamilyJoinRsp(ThandleFamilyJoinRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyRndJoinRsp")]
    public static extern void set_handleFamilyRndJoinRsp(ThandleFamilyRndJoinRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyAcceptJoinRsp")]
    public static extern void set_handleFamilyAcceptJoinRsp(ThandleFamilyAcceptJoinRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyRejectJoinRsp")]
    public static extern void set_handleFamilyRejectJoinRsp(ThandleFamilyRejectJoinRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyLeaveRsp")]
    public static extern void set_handleFamilyLeaveRsp(ThandleFamilyLeaveRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyMemberRankAppointRsp")]
    public static extern void set_handleFamilyMemberRankAppointRsp(ThandleFamilyMemberRankAppointRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBrowseFamiliesRsp")]
    public static extern void set_handleBrowseFamiliesRsp(ThandleBrowseFamiliesRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSearchFamilyRsp")]
    public static extern void set_handleSearchFamilyRsp(ThandleSearchFamilyRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyBrowseJoinAppliesRsp")]
    public static extern void set_handleFamilyBrowseJoinAppliesRsp(ThandleFamilyBrowseJoinAppliesRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyStartPrayRsp")]
    public static extern void set_handleFamilyStartPrayRsp(ThandleFamilyStartPrayRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyLevUpRsp")]
    public static extern void set_handleFamilyLevUpRsp(ThandleFamilyLevUpRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyBrowseLogRsp")]
    public static extern void set_handleFamilyBrowseLogRsp(ThandleFamilyBrowseLogRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyQuerySalaryRsp")]
    public static extern void set_handleFamilyQuerySalaryRsp(ThandleFamilyQuerySalaryRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyEnterPrayRsp")]
    public static extern void set_handleFamilyEnterPrayRsp(ThandleFamilyEnterPrayRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyInitPrayRsp")]
    public static extern void set_handleFamilyInitPrayRsp(ThandleFamilyInitPrayRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyPrayActive")]
    public static extern void set_handleFamilyPrayActive(ThandleFamilyPrayActive rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyActiveOrder")]
    public static extern void set_handleFamilyActiveOrder(ThandleFamilyActiveOrder rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyPrayAwardRsp")]
    public static extern void set_handleFamilyPrayAwardRsp(ThandleFamilyPrayAwardRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyPlayerActiveSet")]
    public static extern void set_handleFamilyPlayerActiveSet(ThandleFamilyPlayerActiveSet rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyPrayLog")]
    public static extern void set_handleFamilyPrayLog(ThandleFamilyPrayLog rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyBrowseMembersRsp")]
    public static extern void set_handleFamilyBrowseMembersRsp(ThandleFamilyBrowseMembersRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyLeaderChangeRsp")]
    public static extern void set_handleFamilyLeaderChangeRsp(ThandleFamilyLeaderChangeRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFreshFamily")]
    public static extern void set_handleFreshFamily(ThandleFreshFamily rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyInviteJoinRequest")]
    public static extern void set_handleFamilyInviteJoinRequest(ThandleFamilyInviteJoinRequest rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyAcceptInviteRsp")]
    public static extern void set_handleFamilyAcceptInviteRsp(ThandleFamilyAcceptInviteRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyPlayerInfoRsp")]
    public static extern void set_handleFamilyPlayerInfoRsp(ThandleFamilyPlayerInfoRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyFamilyInfoRsp")]
    public static extern void set_handleFamilyFamilyInfoRsp(ThandleFamilyFamilyInfoRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyMyAppliesRsp")]
    public static extern void set_handleFamilyMyAppliesRsp(ThandleFamilyMyAppliesRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyRetireRsp")]
    public static extern void set_handleFamilyRetireRsp(ThandleFamilyRetireRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilySetNoticeRsp")]
    public static extern void set_handleFamilySetNoticeRsp(ThandleFamilySetNoticeRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilySetNameRsp")]
    public static extern void set_handleFamilySetNameRsp(ThandleFamilySetNameRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyActiveData")]
    public static extern void set_handleFamilyActiveData(ThandleFamilyActiveData rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyDonateRsp")]
    public static extern void set_handleFamilyDonateRsp(ThandleFamilyDonateRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyInviteJoinRsp")]
    public static extern void set_handleFamilyInviteJoinRsp(ThandleFamilyInviteJoinRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyObtainSalaryRsp")]
    public static extern void set_handleFamilyObtainSalaryRsp(ThandleFamilyObtainSalaryRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilySetIconRsp")]
    public static extern void set_handleFamilySetIconRsp(ThandleFamilySetIconRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyDismissMembersRsp")]
    public static extern void set_handleFamilyDismissMembersRsp(ThandleFamilyDismissMembersRsp rc);

	
	/// <summary>
	/// A query among the family setters: the family level and rank are passed explicitly as ints,
	/// and the count comes back as an int.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getFamilyRankMemberNum")]
    public static extern int getFamilyRankMemberNum(int local_client_id, int family_lev, int rank);
    
	/// <summary>
	/// Same per-client query shape without the rank argument.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "getFamilyMaxMemberNum")]
    public static extern int getFamilyMaxMemberNum(int local_client_id, int family_lev);

    //active
    [DllImport (dllPath, EntryPoint = "set_handleFamilyEnterActive")]
    public static extern void set_handleFamilyEnterActive(ThandleFamilyEnterActive rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyLeaveActive")]
    public static extern void set_handleFamilyLeaveActive(ThandleFamilyLeaveActive rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyChestReward")]
    public static extern void set_handleFamilyChestReward(ThandleFamilyChestReward rc);

    //bless
    [DllImport (dllPath, EntryPoint = "set_handleFamilyFreshChests")]
    public static extern void set_handleFamilyFreshChests(ThandleFamilyFreshChests rc);

    /// <summary>
    /// The delegate type name has a triple s (ThandleFamilyBlesssPlayerInfo), unlike the setter;
    /// only the type's signature matters to the marshaler.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyBlessPlayerInfo")]
    public static extern void set_handleFamilyBlessPlayerInfo(ThandleFamilyBlesssPlayerInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleFamilyStartBless")]
    public static extern void set_handleFamilyStartBless(ThandleFamilyStartBless rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRobberInfo")]
    public static extern void set_handleRobberInfo(ThandleRobberInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRobberDetails")]
    public static extern void set_handleRobberDetails(ThandleRobberDetails rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleReqFightRobber")]
    public static extern void set_handleReqFightRobber(ThandleReqFightRobber rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDonateChest")]
    public static extern void set_handleDonateChest(ThandleDonateChest rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDonateChestInfo")]
    public static extern void set_handleDonateChestInfo(ThandleDonateChestInfo rc);







    //locate
    [DllImport (dllPath, EntryPoint = "set_handleLocatePlayerGotoInfo")]
    public static extern void set_handleLocatePlayerGotoInfo(ThandleLocatePlayerGotoInfo rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleLocatePlayerSync")]
    public static extern void set_handleLocatePlayerSync(ThandleLocatePlayerSync rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleLocateFreshNearbyRsp")]
    public static extern void set_handleLocateFreshNearbyRsp(ThandleLocateFreshNearbyRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleLocatePlayerGotoRsp")]
    public static extern void set_handleLocatePlayerGotoRsp(ThandleLocatePlayerGotoRsp rc);






    //team
    [DllImport (dllPath, EntryPoint = "set_handleTeamJoinRsp")]
    public static extern void set_handleTeamJoinRsp(ThandleTeamJoinRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamCreateRsp")]
    public static extern void set_handleTeamCreateRsp(ThandleTeamCreateRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamInviteRsp")]
    public static extern void set_handleTeamInviteRsp(ThandleTeamInviteRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamAcceptInviteRsp")]
    public static extern void set_handleTeamAcceptInviteRsp(ThandleTeamAcceptInviteRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamRejectApplierRsp")]
    public static extern void set_handleTeamRejectApplierRsp(ThandleTeamRejectApplierRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamKicked")]
    public static extern void set_handleTeamKicked(ThandleTeamKicked rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamKickPartnerRsp")]
    public static extern void set_handleTeamKickPartnerRsp(ThandleTeamKickPartnerRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamAutoMatchRsp")]
    public static extern void set_handleTeamAutoMatchRsp(ThandleTeamAutoMatchRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamLeaveRsp")]
    public static extern void set_handleTeamLeaveRsp(ThandleTeamLeaveRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamChangeLeaderRsp")]
    public static extern void set_handleTeamChangeLeaderRsp(ThandleTeamChangeLeaderRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamInvitePartner")]
    public static extern void set_handleTeamInvitePartner(ThandleTeamInvitePartner rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamJoinAcceptRsp")]
    public static extern void set_handleTeamJoinAcceptRsp(ThandleTeamJoinAcceptRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamInitReadyCheckRsp")]
    public static extern void set_handleTeamInitReadyCheckRsp(ThandleTeamInitReadyCheckRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamFreshMatchInfoRsp")]
    public static extern void set_handleTeamFreshMatchInfoRsp(ThandleTeamFreshMatchInfoRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamBroadcastInviteRsp")]
    public static extern void set_handleTeamBroadcastInviteRsp(ThandleTeamBroadcastInviteRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamClearAppliesRsp")]
    public static extern void set_handleTeamClearAppliesRsp(ThandleTeamClearAppliesRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamBrowseTeamsRsp")]
    public static extern void set_handleTeamBrowseTeamsRsp(ThandleTeamBrowseTeamsRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamTeamInfo")]
    public static extern void set_handleTeamTeamInfo(ThandleTeamTeamInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamShowReadyCheck")]
    public static extern void set_handleTeamShowReadyCheck(ThandleTeamShowReadyCheck rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamReadyUpdate")]
    public static extern void set_handleTeamReadyUpdate(ThandleTeamReadyUpdate rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamAppliersRsp")]
    public static extern void set_handleTeamAppliersRsp(ThandleTeamAppliersRsp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleTeamMsg")]
    public static extern void set_handleTeamMsg(ThandleTeamMsg rc);



    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleSlotResult")]
    public static extern void set_handleSlotResult(ThandleSlotResult rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleRewardSlot")]
    public static extern void set_handleRewardSlot(ThandleRewardSlot rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleGeneralStoryOpenChest")] 
    public static extern void set_handleGeneralStoryOpenChest(ThandleGeneralStoryOpenChest rc);
    


    //dungeon
    [DllImport (dllPath, EntryPoint = "set_handleDungeonMsg")]
    public static extern void set_handleDungeonMsg(ThandleDungeonMsg rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDungeonShowLotteryRsp")]
    public static extern void set_handleDungeonShowLotteryRsp(ThandleDungeonShowLotteryRsp rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDungeonLotteryRsp")]
    public static extern void set_handleDungeonLotteryRsp(ThandleDungeonLotteryRsp rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDungeonReward")]
    public static extern void set_handleDungeonReward(ThandleDungeonReward rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handlePersonalMsg")]
    public static extern void set_handlePersonalMsg(ThandlePersonalMsg rc);

    //ping
    [DllImport (dllPath, EntryPoint = "set_handlePingRsp")]
    public static extern void set_handlePingRsp(ThandlePingRsp rc);

    //SeniorChest
    [DllImport (dllPath, EntryPoint = "set_handleSeniorChestData")]
    public static extern void set_handleSeniorChestData(ThandleSeniorChestData rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleSeniorChestRequest")]
    public static extern void set_handleSeniorChestRequest(ThandleSeniorChestRequest rc);

    
    //ActivityDoubleDrop
    [DllImport (dllPath, EntryPoint = "set_handleDoubleDropActivityData")]
    public static extern void set_handleDoubleDropActivityData(ThandleDoubleDropActivityData rc);
    


    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleBuyTravelChinaTimes")]
    public static extern void set_handleBuyTravelChinaTimes(ThandleBuyTravelChinaTimes rc);
    

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleChooseTravelChinaRewards")]
    public static extern void set_handleChooseTravelChinaRewards(ThandleChooseTravelChinaRewards rc);
    

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleRollTravelChinaDice")]
    public static extern void set_handleRollTravelChinaDice(ThandleRollTravelChinaDice rc);


    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePetDecompose")]
    public static extern void set_handlePetDecompose(ThandlePetDecompose rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleAddPet")]
    public static extern void set_handleAddPet(ThandleAddPet rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePetExpChange")]
    public static extern void set_handlePetExpChange(ThandlePetExpChange rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePetLevelUp")]
    public static extern void set_handlePetLevelUp(ThandlePetLevelUp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePetStarUp")]
    public static extern void set_handlePetStarUp(ThandlePetStarUp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePetAwakenRankUp")]
    public static extern void set_handlePetAwakenRankUp(ThandlePetAwakenRankUp rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleDelPet")]
    public static extern void set_handleDelPet(ThandleDelPet rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePetCombineCard")]
    public static extern void set_handlePetCombineCard(ThandlePetCombineCard rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePetUncombineCard")]
    public static extern void set_handlePetUncombineCard(ThandlePetUncombineCard rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handleActivePet")]
    public static extern void set_handleActivePet(ThandleActivePet rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "set_handlePetRename")]
    public static extern void set_handlePetRename(ThandlePetRename rc);
    
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleWishingTreeInfo")]
    public static extern void set_handleWishingTreeInfo(ThandleWishingTreeInfo rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleWishingTreeBrowseLogs")]
    public static extern void set_handleWishingTreeBrowseLogs(ThandleWishingTreeBrowseLogs rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDoWishingTree")]
    public static extern void set_handleDoWishingTree(ThandleDoWishingTree rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleDoWishingTreeRewards")]
    public static extern void set_handleDoWishingTreeRewards(ThandleDoWishingTreeRewards rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleReqPlayerWishingStat")]
    public static extern void set_handleReqPlayerWishingStat(ThandleReqPlayerWishingStat rc);


    //(装备)
    [DllImport (dllPath, EntryPoint = "getSEquipConf")]
	public static extern IntPtr getSEquipConf(int equip_id);

    /// <summary>
    /// Keyed by a strengthen id and level. getSEquipStrengthenByID takes an equip id instead, and
    /// the two are separate entry points.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSEquipStrengthen")]
	public static extern IntPtr getSEquipStrengthen(int strengthen_id, int level);

    /// <summary>
    /// Keyed by an awaken id and star; getSEquipAwakenByID takes an equip id instead.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSEquipAwaken")]
	public static extern IntPtr getSEquipAwaken(int awaken_id, int star);

    /// <summary>
    /// Keyed by equip id and an int level.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSEquipStrengthenByID")]
	public static extern IntPtr getSEquipStrengthenByID(int equip_id, int level);

    /// <summary>
    /// Keyed by equip id and an int level.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSEquipStrengthenBreakByID")]
	public static extern IntPtr getSEquipStrengthenBreakByID(int equip_id, int level);

    /// <summary>
    /// Keyed by equip id and an int star.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getSEquipAwakenByID")]
	public static extern IntPtr getSEquipAwakenByID(int equip_id, int star);

    /// <summary>
    /// level and star are bytes here, though the ByID lookups take them as ints, so values held as
    /// int need a cast. An unchecked cast of 300 arrives as 44. The result is a 4-byte float.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "calcSEquipAttr")]
	public static extern float calcSEquipAttr(int equip_id, byte level, byte star, int attr_index);

	/// <summary>
	/// Per-client int keyed by card and slot position.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getFuwenCurSlotsLimit")]
	public static extern int getFuwenCurSlotsLimit(int local_client_id, int card_sid, int slot_pos);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipStrengthen")]
    public static extern void set_handleEquipStrengthen(ThandleEquipStrengthen rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipStrengthenBreak")]
    public static extern void set_handleEquipStrengthenBreak(ThandleEquipStrengthenBreak rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipFeedExp")]
    public static extern void set_handleEquipFeedExp(ThandleEquipFeedExp rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipAwaken")]
    public static extern void set_handleEquipAwaken(ThandleEquipAwaken rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipDropStar")]
    public static extern void set_handleEquipDropStar(ThandleEquipDropStar rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipStrengthenAll")]
    public static extern void set_handleEquipStrengthenAll(ThandleEquipStrengthenAll rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipStrengthenBreakAll")]
    public static extern void set_handleEquipStrengthenBreakAll(ThandleEquipStrengthenBreakAll rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleEquipInfo")]
    public static extern void set_handleEquipInfo(ThandleEquipInfo rc);
    
    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleShopDiscountActivityStat")]
    public static extern void set_handleShopDiscountActivityStat(ThandleShopDiscountActivityStat rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleCommerceConfigHotUpdate")]
    public static extern void set_handleCommerceConfigHotUpdate(ThandleCommerceConfigHotUpdate rc);

    //运营活动
    [DllImport (dllPath, EntryPoint = "set_handlePlayerLotteryLimitUpdate")]
    public static extern void set_handlePlayerLotteryLimitUpdate(ThandlePlayerLotteryLimitUpdate rc);

    /// <summary>
    /// Delegate registration.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "set_handleLoginQueueInfo")]
    public static extern void set_handleLoginQueueInfo(ThandleLoginQueueInfo rc);


    /// <summary>
    /// Per-client int day count.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getServerOpenDays")]
    public static extern int getServerOpenDays(int local_client_id);

    /// <summary>
    /// Takes a 64-bit time, the same width getServerOpenTime returns, so that value can be passed
    /// in without a cast.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getServerOpenDaysByTime")]
    public static extern int getServerOpenDaysByTime(int local_client_id, Int64 time);

    /// <summary>
    /// Returns a 64-bit value for the client.
    /// </summary>
    [DllImport (dllPath, EntryPoint = "getServerOpenTime")]
    public static extern Int64 getServerOpenTime(int local_client_id);


    /// <summary>
    /// Guid-keyed pointer; getSLittleRechargeIds fills guids.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getLittleRechargeItem")]
    public static extern IntPtr getLittleRechargeItem(int guid);
    
    /// <summary>
    /// SizeConst is TABLE_MAX_NUM (512) rather than the 500 used by earlier ids calls. Buffers for
    /// these four calls are sized from that constant: 512 ints, 2048 bytes, filled in place.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSLittleRechargeIds")]
    public static extern int getSLittleRechargeIds([MarshalAs(UnmanagedType.LPArray, SizeConst = TABLE_MAX_NUM)] int[] guids);



    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getFirstChargeRewardActivityItemItem")]
    public static extern IntPtr getFirstChargeRewardActivityItemItem(int guid);
    
    /// <summary>
    /// TABLE_MAX_NUM-sized id buffer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getFirstChargeRewardActivityItemIds")]
    public static extern int getFirstChargeRewardActivityItemIds([MarshalAs(UnmanagedType.LPArray, SizeConst = TABLE_MAX_NUM)] int[] guids);

    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getRechargeHaveGiftItemItem")]
    public static extern IntPtr getRechargeHaveGiftItemItem(int guid);
    
    /// <summary>
    /// TABLE_MAX_NUM-sized id buffer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getRechargeHaveGiftItemIds")]
    public static extern int getRechargeHaveGiftItemIds([MarshalAs(UnmanagedType.LPArray, SizeConst = TABLE_MAX_NUM)] int[] guids);

    /// <summary>
    /// Guid-keyed pointer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSpurtGiftData")]
    public static extern IntPtr getSpurtGiftData(int guid);
    
    /// <summary>
    /// TABLE_MAX_NUM-sized id buffer.
    /// </summary>
    [DllImport(dllPath, EntryPoint = "getSpurtGiftDataIds")]
    public static extern int getSpurtGiftDataIds([MarshalAs(UnmanagedType.LPArray, SizeConst = TABLE_MAX_NUM)] int[] guids);


	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleResetRealNameFlag")]
    public static extern void set_handleResetRealNameFlag(ThandleResetRealNameFlag rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleRealNameRewards")]
    public static extern void set_handleRealNameRewards(ThandleRealNameRewards rc);


	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleXGRequestSwitchRsp")]
    public static extern void set_handleXGRequestSwitchRsp (ThandleXGRequestSwitchRsp rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleXGModifySwitchRsp")]
    public static extern void set_handleXGModifySwitchRsp (ThandleXGModifySwitchRsp rc);


	/// <summary>
	/// Parameterless pointer, with no client id or key.
	/// </summary>
	[DllImport(dllPath, EntryPoint = "getConquerConf")]
	public static extern IntPtr getConquerConf();
	
	
	/// <summary>
	/// The conquer setters that follow all take one delegate each; like every registration here,
	/// each delegate must stay referenced while native code may call it.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerSyncInfo")]
    public static extern void set_handleConquerSyncInfo (ThandleConquerSyncInfo rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerJoin")]
    public static extern void set_handleConquerJoin (ThandleConquerJoin rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerGetFormation")]
    public static extern void set_handleConquerGetFormation (ThandleConquerGetFormation rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerGetConqueror")]
    public static extern void set_handleConquerGetConqueror (ThandleConquerGetConqueror rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerEmbattle")]
    public static extern void set_handleConquerEmbattle (ThandleConquerEmbattle rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerBeginStage")]
    public static extern void set_handleConquerBeginStage (ThandleConquerBeginStage rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerEndStage")]
    public static extern void set_handleConquerEndStage (ThandleConquerEndStage rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerBeginRound")]
    public static extern void set_handleConquerBeginRound (ThandleConquerBeginRound rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerEndRound")]
    public static extern void set_handleConquerEndRound (ThandleConquerEndRound rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerStartBattle")]
    public static extern void set_handleConquerStartBattle (ThandleConquerStartBattle rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerSyncBattleInfo")]
    public static extern void set_handleConquerSyncBattleInfo (ThandleConquerSyncBattleInfo rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerSyncBattleResult")]
    public static extern void set_handleConquerSyncBattleResult (ThandleConquerSyncBattleResult rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerDrawReward")]
    public static extern void set_handleConquerDrawReward (ThandleConquerDrawReward rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerLogInfo")]
    public static extern void set_handleConquerLogInfo (ThandleConquerLogInfo rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerGetBetInfo")]
    public static extern void set_handleConquerGetBetInfo (ThandleConquerGetBetInfo rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerBetIn")]
    public static extern void set_handleConquerBetIn (ThandleConquerBetIn rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerRankList")]
    public static extern void set_handleConquerRankList (ThandleConquerRankList rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerShareVideo")]
    public static extern void set_handleConquerShareVideo (ThandleConquerShareVideo rc);

	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerShopInfo")]
    public static extern void set_handleConquerShopInfo (ThandleConquerShopInfo rc);
    
	/// <summary>
	/// Delegate registration.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerShopBuy")]
    public static extern void set_handleConquerShopBuy (ThandleConquerShopBuy rc);

	/// <summary>
	/// Last registration in the class.
	/// </summary>
	[DllImport (dllPath, EntryPoint = "set_handleConquerSyncPeakInfo")]
    public static extern void set_handleConquerSyncPeakInfo (ThandleConquerSyncPeakInfo rc);
}
