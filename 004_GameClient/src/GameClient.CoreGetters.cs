/*
 * Wraps the native core's query exports in ClientImport for the game client and turns their
 * answers into managed values. Most methods forward to one or more core calls. A pointer to a core
 * record becomes a managed object through Marshal.PtrToStructure, and a zero pointer becomes null.
 * Fixed-size arrays are handed to the core to fill, and either a returned count or the first zero
 * entry decides how much of each array is read. Instance methods pass local_client_id_ so the core
 * answers for this client; static methods need no player or take the client id as a parameter.
 * Several helpers chain: item drop paths go through scene lookups and per-field player data, and
 * scene star totals walk a scene's node fields by number.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public abstract partial class GameClient
{
    /// <summary>
    /// Looks up the gather item record the core keeps under guid. Returns null when the core hands
    /// back a zero pointer; otherwise returns a managed SGatherItemTable built from that record.
    /// </summary>
    public static SGatherItemTable getGatherItemTableData(int guid)
    {
        IntPtr pTitleData = ClientImport.getGatherItemTableData(guid);
        if (pTitleData == IntPtr.Zero)
        {
            return null;
        }

        SGatherItemTable titleData = (SGatherItemTable)Marshal.PtrToStructure(pTitleData, typeof(SGatherItemTable));
        return titleData;
    }

    public static List<int> getGatherItemTableDataIds()
    {
        // The core fills at most these 500 slots. The loop's i < 500 bound keeps a larger returned
        // length from reading past the buffer, so a reported length of 620 still yields 500 ids,
        // and a length of 0 or less yields an empty list.
        int[] arrIds = new int[500];
        List<int> idList = new List<int>();
        int len = ClientImport.getGatherItemTableDataIds(arrIds);
        for (int i = 0; i < len && i < 500; i++)
        {
            idList.Add(arrIds[i]);
        }
        return idList;
    }

    /// <summary>
    /// Same pattern as the gather table, but the core record is chosen by both guid and actType. A
    /// zero pointer gives null.
    /// </summary>
    public static SCompetitiveActivityItem getCompetitiveActivityItem(int guid, int actType)
    {
        IntPtr pCompeteData = ClientImport.getCompetitiveActivityItem(guid, actType);
        if (pCompeteData == IntPtr.Zero)
        {
            return null;
        }

        SCompetitiveActivityItem teteData = (SCompetitiveActivityItem)Marshal.PtrToStructure(pCompeteData, typeof(SCompetitiveActivityItem));
        return teteData;
    }

    public static List<int> getCompetitiveActivityItemIds(int actType)
    {
        // The id list is taken per activity type. The same 500-slot buffer and cap apply, so only
        // the first 500 reported ids are ever returned.
        int[] arrIds = new int[500];
        List<int> idList = new List<int>();
        int len = ClientImport.getCompetitiveActivityItemIds(arrIds, actType);
        for (int i = 0; i < len && i < 500; i++)
        {
            idList.Add(arrIds[i]);
        }
        return idList;
    }

    /// <summary>
    /// Returns up to ten story records for one entry of the general story list of scene_type. The
    /// result is null when the list is missing, empty, the index is rejected, or the chosen entry
    /// is null.
    /// </summary>
    public SGeneralStoryData[] getGStoryFieldList(int index, ESceneType scene_type)
    {
        SGeneralStory[] gsDataArray = getGeneralStoryList(scene_type);
        if (gsDataArray == null) return null;
        // The null and empty checks run before gsDataArray[index] is read. Any index above 20
        // returns null before indexing.
        if (gsDataArray.Length == 0 || index > 20 || gsDataArray[index] == null) return null;

        SGeneralStoryData[] arrGsfData = new SGeneralStoryData[10];
        // Each of the ten story_data_ pointers is marshalled in order. The first record whose
        // level_name_ is null is replaced by null and ends the loop, and the slots after it stay
        // null. With three named stories the result is [s0, s1, s2, null, null, …] and always has
        // length 10.
        for (int x = 0; x < 10; ++x)
        {
            arrGsfData[x] = (SGeneralStoryData)Marshal.PtrToStructure(gsDataArray[index].story_data_[x], typeof(SGeneralStoryData));
            if (arrGsfData[x].level_name_ == null)
            {
                arrGsfData[x] = null;
                break;
            }
        }
        return arrGsfData;
    }

    /// <summary>
    /// The limit is static and keyed only by system type. The current count below needs this
    /// client's id, because it is per player.
    /// </summary>
    public static int getCheckLotteryLimitMax(int systype)
    {
        int ret = 0;
        ret =ClientImport.getCheckLotteryLimitMax(systype);
        return ret;
    }

    public int getCheckLotteryLimitCurCnt(int systype)
    {
        int ret = 0;
        ret = ClientImport.getCheckLotteryLimitCurCnt(local_client_id_, systype);
        return ret;
    }

    /// <summary>
    /// Starts a login through the core with serialized login data and returns the core's result.
    /// Returns -1 while a file load is in progress (load_file_index_ at 0 or above), and in that
    /// case no field is changed.
    /// </summary>
    public int tloginPlayer(SPlayerLoginData login_data)
    {
        if (load_file_index_ >=0)
        {
            return -1;
        }
        // The account name is the OpenID value from the login data. The stored password is
        // cleared, because this path sends the JSON data instead.
        account_name_ = login_data.GetValueStr(ELoginDataType.ELoginDataType_OpenID);
        account_pwd_ = string.Empty;
        // The work state is set to Load before the core call. It is not put back when the core
        // returns a nonzero result.
        client_work_state_ = EWorkState.EWorkState_Load;
        string json_data = login_data.serialData();
        int ret = 0;
        ret = ClientImport.tloginPlayer(local_client_id_, account_name_, json_data, (int)client_mode_);
        return ret;
    }

    /// <summary>
    /// Sends a skill use to the core and then runs the end-of-PVP timer handling. target_part only
    /// chooses a child unit here; the core call itself is not given the part.
    /// </summary>
    public void skillAttack(int unit_id, int skill_id, int target_id, int target_part, byte slot_id)
    {
        // The target is redirected only when a part is named and the target has child units. A
        // child lookup that returns 0 keeps the original target_id. For example, target 50 with
        // part 2 and child 51 attacks 51, while part 0 always attacks 50.
        if (0 != target_part && isUnitHasChildUnit(target_id))
        {
            int child_unit_id = getUnitChildUnit(target_id, target_part);
            if (0 != child_unit_id)
            {
                target_id = child_unit_id;
            }
        }
        ClientImport.skillAttack(local_client_id_, unit_id, skill_id, target_id, slot_id);

        // Runs after the attack has been issued, whatever the core did with it.
        handleEndPVPTimerCmd();
    }

    /// <summary>
    /// In these bool wrappers a core return of 0 counts as success, and any other value as failure.
    /// </summary>
    public bool getSceneNode(string scene_name, ref SSceneNode node)
    {
        return ClientImport.getSceneNode(scene_name, ref node) == 0;
    }

    /// <summary>
    /// On success the core writes the property value into prop_val. On failure the value the caller
    /// passed is whatever the core left in it.
    /// </summary>
    public bool getUnitProp(int unit_id, string prop_name, ref double prop_val)
    {
        return ClientImport.getUnitProp(local_client_id_, unit_id, prop_name, ref prop_val) == 0;
    }

    public void getUserFieldInfo(int field_sid, ref byte field_score, ref byte daily_count)
    {
        // Both outputs come back through ref bytes. getDropPathData and getSceneTotalStar reuse
        // this call for the daily count and the star score.
        ClientImport.getUserFieldInfo(local_client_id_, field_sid, ref field_score, ref daily_count);
    }

    public int getFieldHistoryScore()
    {
        return ClientImport.getFieldHistoryScore(local_client_id_);
    }

    // 获得装备背包里的 装备
    public GameItem[] getCardEquips(int card_sid)
    {
        // Returns null for an unknown card or for a card whose star level is below 1. Otherwise
        // returns an array of EEquipIndex_MAX slots read from the item bag.
        GameCard card = card_bag_.getGameCard(card_sid);
        if (null == card)
        {
            return null;
        }
        if (card.game_card_.card_star_level_ < 1)
        {
            return null;
        }

        // The bag keeps a block of equip_count slots per card sid. Reading runs from the block
        // start plus EEquipIndex_1 to the block end, filling equips from index 0. If
        // EEquipIndex_MAX were 6 and EEquipIndex_1 were 1, card sid 3 would read bag slots 19 to
        // 23 into equips[0..4], and equips[5] would stay null.
        int equip_count = System.Convert.ToInt32(EEquipIndex.EEquipIndex_MAX);
        GameItem[] equips = new GameItem[equip_count];
        int begin = card.card_data_.card_sid_ * equip_count + System.Convert.ToInt32(EEquipIndex.EEquipIndex_1);
        int end = card.card_data_.card_sid_ * equip_count + equip_count;
        int index = 0;
        for (; begin < end; ++begin)
        {
            equips[index++] = item_bag_.getGameItem(begin);
        }
        return equips;
    }

    /// <summary>
    /// Combat power of one of the player's cards, as computed by the core. getAIZhanLi below is not
    /// per client and takes only the card sid.
    /// </summary>
    public int getUnitZhanLi(int card_sid)
    {
        return ClientImport.getUnitZhanLi(local_client_id_, card_sid);
    }

    public int getAIZhanLi(int card_sid)
    {
        return ClientImport.getAIZhanLi(card_sid);
    }

    public int getUnitRankZhanLi(int card_sid, int rank)
    {
        return ClientImport.getUnitRankZhanLi(local_client_id_, card_sid, rank);
    }

    /// <summary>
    /// This overload is keyed by card sid and fills base and current property arrays. The overload
    /// below is keyed by a field unit id and goes to getFieldUnitProps, which also fills difference
    /// and percentage arrays. Both expect the caller to size the arrays.
    /// </summary>
    public int getUnitProps(int card_sid, double[] base_props, double[] cur_props)
    {
        return ClientImport.getUnitProps(local_client_id_, card_sid, base_props, cur_props);
    }

    public int getUnitProps(int unit_id, double[] base_props, double[] diff_props, double[] per_props, double[] cur_props)
    {
        return ClientImport.getFieldUnitProps(local_client_id_, unit_id, base_props, diff_props, per_props, cur_props);
    }
    /// <summary>
    /// The core export takes zhanli before base_props, so the argument order differs from this
    /// wrapper's.
    /// </summary>
    public int getUnitInitProps(int card_sid, double[] base_props, ref int zhanli)
    {
        return ClientImport.getUnitInitProps(local_client_id_, card_sid, ref zhanli, base_props);
    }

    public int getUnitRankProp(int card_sid, int rank, string prop_name)
    {
        return ClientImport.getUnitRankProp(local_client_id_, card_sid, rank, prop_name);
    }

    /// <summary>
    /// Fills the caller's arrays with this client's units and the target units for the field. The
    /// core's return value is passed through unchanged; getPvpPrepareUnits does the same for PVP
    /// fields.
    /// </summary>
    public int getPrepareUnits(int field_sid, int[] unit_ids, int[] tar_unit_ids)
    {
        return ClientImport.getFieldUnits(local_client_id_, field_sid, unit_ids, tar_unit_ids);
    }

    public int getPvpPrepareUnits(int field_sid, int[] unit_ids, int[] tar_unit_ids)
    {
        return ClientImport.getPvpFieldUnits(local_client_id_, field_sid, unit_ids, tar_unit_ids);
    }

    public int getFieldSkills(int field_sid, int[] skills)
    {
        return ClientImport.getFieldSkills(local_client_id_, field_sid, skills);
    }

    /// <summary>
    /// Not per client: the kingdom depends only on the field and the card sid.
    /// </summary>
    public int getPrepareUnitKingdom(int field_sid, int card_sid)
    {
        return ClientImport.getFieldUnitKingdom(field_sid, card_sid);
    }

    /// <summary>
    /// boss_id and stage_num are written through refs and only mean something when the method
    /// returns true. getFieldBossSkills fills the caller's array per stage the same way.
    /// </summary>
    public bool getFieldBossId(int field_sid, ref int boss_id, ref int stage_num)
    {
        return ClientImport.getFieldBossId(field_sid, ref boss_id, ref stage_num) == 0;
    }

    public bool getFieldBossSkills(int field_sid, int stage, int[] skills)
    {
        return ClientImport.getFieldBossSkills(field_sid, stage, skills) == 0;
    }

    public SActivityFieldAward getActivityFieldAward(int field_sid)
    {
        // The award record depends only on the field sid. A zero pointer gives null.
        IntPtr ptr = ClientImport.getActivityFieldAward(field_sid);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }
        SActivityFieldAward return_val = (SActivityFieldAward)Marshal.PtrToStructure(ptr, typeof(SActivityFieldAward));
        return return_val;
    }

    public bool getFightFieldDropItems(int field_sid, out List<PlayerReward> items)
    {
        // items is always a new list, and the method always returns true, even when the core
        // reports no drops.
        items = new List<PlayerReward>();
        int[] reward_type = new int[20];
        int[] reward_param = new int[20];
        int count = 0;

        // The core writes the entry count through ref and fills the two 20-slot arrays in
        // parallel. Entry i pairs reward_type[i], narrowed to a byte, with reward_param[i] as the
        // reward id, and reward_count_ is left at 0.
        ClientImport.getFightFieldDropItems(local_client_id_, field_sid, ref count, reward_type, reward_param);

        for (int i = 0; i < count; i++)
        {
            PlayerReward pr = new PlayerReward();
            pr.reward_count_ = 0;
            pr.reward_type_ = (byte)reward_type[i];
            pr.reward_id_ = reward_param[i];
            items.Add(pr);
        }
        return true;
    }

    public void getSmartNameList(out List<SSmartNameData> smart_list)
    {
        smart_list = new List<SSmartNameData>();

        // Up to 50 record pointers are read, and the loop also stops at the length the core
        // reports.
        IntPtr[] arrData = new IntPtr[50];
        int len = ClientImport.getSmartNameList(local_client_id_, arrData);
        for (int i = 0; i < len && i < 50; i++)
        {
            // A zero pointer ends the whole method rather than skipping one entry. Names added
            // before it stay in smart_list.
            if (arrData[i] == IntPtr.Zero)
            {
                return;
            }
            SSmartNameData ssndata = (SSmartNameData)Marshal.PtrToStructure(arrData[i], typeof(SSmartNameData));
            if (null == ssndata)
            {
                continue;
            }
            smart_list.Add(ssndata);
        }
    }

    public SSmartNameData getEuipSmartName()
    {
        // The smart name this client has equipped, as a record. getSmartNameData below reads a
        // record by name id without the client.
        IntPtr pTitleData = ClientImport.getEuipSmartName(local_client_id_);
        if (IntPtr.Zero == pTitleData)
        {
            return null;
        }
        SSmartNameData titleData = (SSmartNameData)Marshal.PtrToStructure(pTitleData, typeof(SSmartNameData));
        return titleData;
    }

    public SSmartNameData getSmartNameData(int name_id)
    {
        IntPtr pTitleData = ClientImport.getSmartNameData(name_id);
        if (IntPtr.Zero == pTitleData)
        {
            return null;
        }
        SSmartNameData titleData = (SSmartNameData)Marshal.PtrToStructure(pTitleData, typeof(SSmartNameData));
        return titleData;
    }

    public NameActiveType getSmartNameActiveType(int name_id)
    {
        // The core's raw byte is cast to NameActiveType, so a value with no matching member passes
        // through as is.
        byte state = ClientImport.getSmartNameActiveType(local_client_id_, name_id);
        return (NameActiveType)state;
    }


    // ---------------------------------------------------------------------------
    public double getUnitProp(double[] props, string prop_name)
    {
        // Resolves the name to an index first. An unknown name gives -1, and an index outside 0 to
        // UNIT_PROP_MAX - 1 also returns 0, so a missing property reads the same as a real 0.
        int index = getPropIndex(prop_name);
        if (index < 0 || index>= UNIT_PROP_MAX)
        {
            return 0;
        }
        return props[index];
    }

    public int getPropIndex(string prop_name)
    {
        // Returns -1 when unitPropsIndexes_ has no entry for the name; otherwise returns the
        // stored index.
        if (!unitPropsIndexes_.ContainsKey(prop_name))
        {
            return -1;
        }
        return unitPropsIndexes_[prop_name];
    }

    public string getPropName(int i)
    {
        // Returns null for any index outside 0 to UNIT_PROP_MAX - 1, before unitPropsDict_ is
        // touched. getRuenPrefixName relies on that null.
        if (i >= UNIT_PROP_MAX || i < 0)
        {
            return null;
        }

        return unitPropsDict_[i];
    }

    public int getProfCard(EPlayerProfession prof_id)
    {
        // Profession cards sit at fixed offsets from LEADER_CARD_BEGIN: profession value p maps to
        // LEADER_CARD_BEGIN + p.
        return (LEADER_CARD_BEGIN + (int)prof_id);
    }

    //=========================================
    // 获得内政技能
    //=========================================
    public SSkillData[] getUserTeamSkills()
    {
        // The result always has 10 slots. Slots after the first zero pointer the core leaves stay
        // null, so callers stop at the first null.
        SSkillData[] skill_array = new SSkillData[10];
        IntPtr[] skills = new IntPtr[10];
        ClientImport.getUserTeamSkills(local_client_id_, skills);
        for (int i = 0; i < 10; i++)
        {
            if (IntPtr.Zero == skills[i])
            {
                break;
            }
            skill_array[i] = getSSkillData(skills[i]);
        }
        return skill_array;
    }

    public int getCardSkills(int card_sid, int[] skills)
    {
        // The core fills the caller's array with the card's skill ids and returns its own result.
        return ClientImport.getCardSkills(card_sid, skills);
    }

    public SSkillData getSSkillData(IntPtr intPtr)
    {
        // This null guard lets every wrapper hand a raw core pointer straight in.
        if (IntPtr.Zero == intPtr)
        {
            return null;
        }
        SSkillData skill = (SSkillData)Marshal.PtrToStructure(intPtr, typeof(SSkillData));
        return skill;
    }

    public SSkillData getSkillData(int skill_id, int level)
    {
        // The level is narrowed to a byte before the call, so level 300 reaches the core as 44.
        return getSSkillData(ClientImport.getSSkillData(skill_id, (byte)level));
    }

    public SWingsData getWingsData(int guid)
    {
        // Wings, fashion and pet records follow the same pattern: a lookup by id in the core's
        // table, with null for a zero pointer.
        IntPtr p = ClientImport.getSWingsData(guid);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SWingsData)Marshal.PtrToStructure(p, typeof(SWingsData));
    }

    public SFashionData getFashionData(int guid)
    {
        IntPtr p = ClientImport.getSFashionData(guid);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SFashionData)Marshal.PtrToStructure(p, typeof(SFashionData));
    }

    public static SPetData getPetData(int pet_sid)
    {
        IntPtr p = ClientImport.getSPetData(pet_sid);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SPetData)Marshal.PtrToStructure(p, typeof(SPetData));
    }

    public double getGlobalVar(string key_str)
    {
        // Returns the core's double for the key as is. This wrapper has no not-found signal.
        return ClientImport.getGlobalVar(key_str);
    }

    //=========================================
    // 获得阵型技能
    //=========================================
    public SSkillData[] getTeamSkills(byte formation_id)
    {
        // Works like getUserTeamSkills, but the formation id picks the set. The result always has
        // 10 slots, cut off at the first zero pointer.
        SSkillData[] skill_array = new SSkillData[10];
        IntPtr[] skills = new IntPtr[10];
        ClientImport.getTeamSkills(local_client_id_, formation_id, skills);
        for(int i = 0; i < 10; i++)
        {
            if(IntPtr.Zero == skills[i])
            {
                break;
            }
            skill_array[i] = getSSkillData(skills[i]);

        }
        return skill_array;
    }
    //=========================================
    // 获得场景
    //=========================================
    public SSceneData getSceneData(int scene_sid)
    {
        // A scene looked up by numeric sid. The overload below looks it up by scene name through a
        // separate core export. Both give null when the core has no scene.
        IntPtr pTitleData = ClientImport.getSceneData(scene_sid);
        if (pTitleData == IntPtr.Zero)
        {
            return null;
        }
        SSceneData titleData = (SSceneData)Marshal.PtrToStructure(pTitleData, typeof(SSceneData));
        return titleData;
    }

    public SSceneData getSceneData(string scene_name)
    {
        IntPtr pTitleData = ClientImport.getSceneDataFromName(scene_name);
        if (pTitleData == IntPtr.Zero)
        {
            return null;
        }
        SSceneData titleData = (SSceneData)Marshal.PtrToStructure(pTitleData, typeof(SSceneData));
        return titleData;
    }

    public bool isTeamSkill(int skill_id)
    {
        // Only ids strictly above 1000000 count: 1000001 is a team skill, 1000000 is not.
        return (skill_id > 1000000);
    }

    // ---------------------------------------------------------------------------
    public SSkillData getDefaultSkill(int unit_id)
    {
        IntPtr ptr = IntPtr.Zero;
        // The zero check here and the one in getSSkillData lead to the same null.
        ptr = ClientImport.getDefaultSkill(local_client_id_, unit_id);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }
        return getSSkillData(ptr);
    }

    //=============================================
    // 地图节点管理
    //=============================================
    public int checkNodeField(int scene_id, int node_id)
    {
        // Returns the core's code for the scene node as is.
        return ClientImport.checkNodeField(local_client_id_, scene_id, node_id);
    }

    public EquipmentState checkEquipItem(int card_sid, byte equip_slot, ref ItemData item_data)
    {
        // itemId starts at 0 and is written by the core. item_data is replaced only when the core
        // returns a nonzero code; on code 0 the caller's item_data stays as passed. The code
        // itself becomes the EquipmentState, so 0 maps to whichever member has value 0.
        UInt16 itemId = 0;
        int err_code = ClientImport.checkEquipItem(local_client_id_, card_sid, equip_slot, ref itemId);
        if (err_code != 0)
        {
            item_data = getItemData(itemId);
        }
        return (EquipmentState)err_code;
    }

    public int getEquipItemMaxNum(int card_sid, byte equip_slot)
    {
        return ClientImport.getEquipItemMaxNum(local_client_id_, card_sid, equip_slot);
    }

    public int getUseExpItemMaxNum(int card_sid, int item_sid)
    {
        return ClientImport.getUseExpItemMaxNum(local_client_id_, card_sid, item_sid);
    }

    public bool isLeaderCard(int card_sid_)
    {
        // Both bounds are exclusive, so only offsets 1 to 5 count. If LEADER_CARD_BEGIN were 100,
        // cards 101 to 105 would be leader cards, but 100 and 106 would not.
        return (card_sid_ > LEADER_CARD_BEGIN && card_sid_ < (LEADER_CARD_BEGIN + 6));
    }

    public int getCurStarImageNum()
    {
        return ClientImport.getCurStarImageNum(local_client_id_);
    }

    public SStarImageData getStarImageDataByGuid(int image_guid)
    {
        // Star image records are read either by guid, from a table with no client, or by this
        // client's image index in getStarImageData below.
        IntPtr ptr = ClientImport.getStarImageDataByGuid(image_guid);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }

        return (SStarImageData)Marshal.PtrToStructure(ptr, typeof(SStarImageData));
    }

    public SStarImageData getStarImageData(int image_index)
    {
        IntPtr ptr = ClientImport.getStarImageData(local_client_id_, image_index);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }

        return (SStarImageData)Marshal.PtrToStructure(ptr, typeof(SStarImageData));
    }

    public void getStarImageCurProgress(ref int curNum, ref int totalNum)
    {
        ClientImport.getStarImageCurProgress(local_client_id_, ref curNum, ref totalNum);
    }

    public ItemData getItemData(UInt16 item_sid)
    {
        // An ItemData already held in item_datas_ for this sid is returned first, and the core is
        // not asked.
        if (item_datas_.ContainsKey(item_sid))
        {
            return item_datas_[item_sid];
        }

        // An unknown sid gives null. The rest copies the record's text and icon fields and keeps
        // the raw SItemData in sitem_data_.
        IntPtr ptr = ClientImport.getSItemData(item_sid);
        if (ptr == IntPtr.Zero) { return null; }

        SItemData item_data = (SItemData)Marshal.PtrToStructure(ptr, typeof(SItemData));

        ItemData self_data = new ItemData();
        self_data.itemName_ = item_data.itemName_;
        self_data.itemDesc_ = item_data.itemDesc_;
        self_data.showBoxTipsDesc_ = item_data.showBoxTipsDesc_;
        self_data.itemOtherDesc_ = item_data.itemOtherDesc_;
        self_data.dropDesc_ = item_data.dropDesc_;
        self_data.sitem_data_ = item_data;
        self_data.itemIcon_ = item_data.itemIcon_;
        self_data.itemIcon_left_ = item_data.itemIcon_left_;
        self_data.itemAtlas_ = item_data.itemAtlas_;
        // At most 10 material pointers are read, ending at the first zero pointer.
        self_data.materials_ = new List<SItemMaterialData>();
        for (int i = 0; i < 10; ++i)
        {
            if (item_data.materials_[i] == IntPtr.Zero) { break; }
            self_data.materials_.Add((SItemMaterialData)Marshal.PtrToStructure(item_data.materials_[i], typeof(SItemMaterialData)));
        }

        self_data.synth_equip_ = new List<SItemData>();
        for (int i = 0; i < 10; ++i)
        {
            // An id of 0 ends the synthesis list. An id the core cannot resolve is skipped with
            // continue, so later ids are still read and the list can be shorter than the nonzero
            // ids.
            if (item_data.synth_equip_[i] == 0) { break; }
            IntPtr equipPtr = ClientImport.getSItemData(item_data.synth_equip_[i]);
            if (equipPtr == IntPtr.Zero) { continue; }
            SItemData sData = (SItemData)Marshal.PtrToStructure(equipPtr, typeof(SItemData));
            self_data.synth_equip_.Add(sData);
        }

        self_data.item_effects_ = new List<SEquipEffectData>();
        for (int i = 0; i < 10; ++i)
        {
            // Equip effects stop at the first zero pointer, and the null check drops any record
            // that fails to marshal.
            if (item_data.equip_effect_[i] == IntPtr.Zero) { break; }
            SEquipEffectData efData = (SEquipEffectData)Marshal.PtrToStructure(item_data.equip_effect_[i], typeof(SEquipEffectData));
            if (null != efData)
            {
                self_data.item_effects_.Add(efData);
            }
        }
        return self_data;
    }

    public List<DropPathData> getDropPathData(UInt16 item_sid)
    {
        // An unknown item gives null, while a known item with no drop path gives an empty list, so
        // callers can tell the two apart.
        List<DropPathData> return_val = new List<DropPathData>();

        IntPtr ptr = ClientImport.getSItemData(item_sid);
        if (ptr == IntPtr.Zero) { return null; }

        SItemData item_data = (SItemData)Marshal.PtrToStructure(ptr, typeof(SItemData));

        for (int i = 0; i < 10; ++i )
        {
            // Each of up to 10 drop path pointers is one fight field. A path whose field or scene
            // cannot be read is skipped, and the next path is still tried.
            if (item_data.drop_path_[i] == IntPtr.Zero) { break; }
            DropPathData dpData = new DropPathData();
            SFightFieldData fData = (SFightFieldData)Marshal.PtrToStructure(item_data.drop_path_[i], typeof(SFightFieldData));
            if (null == fData) { continue; }
            SSceneData sData = getSceneData(fData.scene_data_id_);
            if (null == sData) { continue; }

            dpData.field_sid_ = fData.field_id_;
            dpData.scene_data_id_ = sData.scene_data_id_;
            dpData.sceneTitle_ = sData.sceneTitle_;
            dpData.scene_node_id_ = fData.scene_node_id_;
            dpData.fieldicon_ = fData.icon_;
            dpData.fieldName_ = fData.fieldName_;
            dpData.scene_type_ = (ESceneType)sData.scene_type_;

            byte fsScore = 0;
            byte fsDaily = 0;
            // The daily count comes from this client's field info; the star score read alongside
            // it is discarded. The daily maximum comes from GetAddTimesDailyMax for the field.
            getUserFieldInfo(fData.field_id_, ref fsScore, ref fsDaily);
            dpData.daily_count_ = fsDaily;
            dpData.daily_count_max_ = GetAddTimesDailyMax(fData);

            return_val.Add(dpData);
        }

        return return_val;
    }

    public List<ELimitSystemType> getDropSys(UInt16 item_sid)
    {
        List<ELimitSystemType> drop_systems = new List<ELimitSystemType>();

        IntPtr ptr = ClientImport.getSItemData(item_sid);
        if (ptr == IntPtr.Zero) { return null; }

        SItemData item_data = (SItemData)Marshal.PtrToStructure(ptr, typeof(SItemData));

        for (int i = 0; i < 10; ++i)
        {
            // Any value of 0 or less ends the list. For drop_sys_ values [3, 7, 0, 5] the result
            // is [3, 7].
            if (item_data.drop_sys_[i] <= 0) { break; }
            ELimitSystemType lstSys = (ELimitSystemType)item_data.drop_sys_[i];
            drop_systems.Add(lstSys);
        }
        return drop_systems;
    }

    public Dictionary<int, SSceneData> getAllNormalSceneDatas()
    {
        Dictionary<int, SSceneData> scene_data_list = new Dictionary<int, SSceneData>();

        // Normal scenes are read from sid 1 up to 199, stopping at the first sid with no scene, so
        // a gap hides every later scene. Dictionary.Add throws if two scenes share a
        // scene_data_id_.
        for (int i = 1; i < 200; ++i )
        {
            SSceneData sData = getSceneData(i);
            if (null == sData) {
                break;
            }
            scene_data_list.Add(sData.scene_data_id_, sData);
        }

        return scene_data_list;
    }

    public Dictionary<int, SSceneData> getAllHardSceneDatas()
    {
        Dictionary<int, SSceneData> scene_data_list = new Dictionary<int, SSceneData>();

        // Hard scenes use sids 201 to 299, with the same stop at the first gap.
        for (int i = 201; i < 300; ++i)
        {
            SSceneData sData = getSceneData(i);
            if (null == sData)
            {
                break;
            }
            scene_data_list.Add(sData.scene_data_id_, sData);
        }

        return scene_data_list;
    }

    public Dictionary<int, SSceneData> getAllActivitySceneDatas(ESceneType scene_type)
    {
        // Activity, Stone and GeneralStore scene types scan sids 301 to 399. Every other type
        // scans 401 to 449. Both ranges stop at the first missing sid.
        int scene_min_sid = (scene_type == ESceneType.ESceneType_Activity || scene_type == ESceneType.ESceneType_Stone|| scene_type == ESceneType.ESceneType_GeneralStore) ? 301 : 401;
        int scene_max_sid = (scene_type == ESceneType.ESceneType_Activity || scene_type == ESceneType.ESceneType_Stone || scene_type == ESceneType.ESceneType_GeneralStore) ? 400 : 450;
        Dictionary<int, SSceneData> scene_data_list = new Dictionary<int, SSceneData>();

        for (int i = scene_min_sid; i < scene_max_sid; ++i)
        {
            SSceneData sData = getSceneData(i);
            if (null == sData)
            {
                break;
            }
            scene_data_list.Add(sData.scene_data_id_, sData);
        }

        return scene_data_list;
    }

    public void getSceneTotalStar(int scene_sid, ref byte cur_star, ref byte max_star)
    {
        // The outputs are zeroed first, so an unknown scene reports 0 of 0.
        cur_star = 0;
        max_star = 0;
        SSceneData sData = getSceneData(scene_sid);
        if (null != sData)
        {
            // Nodes 1 to 19 are checked. A missing or non-primary node is skipped without ending
            // the scan, and each primary field adds 3 to the maximum and its score to the current
            // total. Four primary fields scored 3, 2, 0 and 1 give cur_star 6 and max_star 12.
            for (int i = 1; i < 20; ++i)
            {
                SFightFieldData fData = getNodeField(sData.sceneName_, i);
                if (null == fData || 0 == fData.is_primary_) continue;
                byte fsScore = 0;
                byte fsDaily = 0;
                getUserFieldInfo(fData.field_id_, ref fsScore, ref fsDaily);
                cur_star += fsScore;
                max_star += 3;
            }
        }
    }

    public Dictionary<int, SFightFieldData> getFieldDatasOfScene(int scene_sid)
    {
        Dictionary<int, SFightFieldData> fieldData_list = new Dictionary<int, SFightFieldData>();

        SSceneData sData = getSceneData(scene_sid);
        if (null != sData)
        {
            // Unlike the star count above, this scan ends at the first missing node. Node ids are
            // the keys, so nodes 1, 2 and 4 yield only keys 1 and 2.
            for (int i = 1; i < 20; ++i)
            {
                SFightFieldData fData = getNodeField(sData.sceneName_, i);
                if (null == fData) { break; }
                fieldData_list.Add(i, fData);
            }
        }

        return fieldData_list;
    }

    public int getStarImageAddProps(int[] prop_types, double[] prop_values)
    {
        // The core fills the caller's parallel type and value arrays for this client and returns
        // its own result.
        return ClientImport.getStarImageAddProps(local_client_id_, prop_types, prop_values);
    }

    public void getUserFieldData(int field_sid_, ref byte field_score_, ref byte daily_count, ref int open_flag, ref int chest_flag)
    {
        // All four outputs come back through refs. getUserFieldInfo is the same call without the
        // open and chest flags.
        ClientImport.getUserFieldData(local_client_id_, field_sid_, ref field_score_, ref daily_count, ref open_flag, ref chest_flag);
    }

    public SSkillLevelData getSSkillLevelData(int skill_slot, int skill_show_level)
    {
        // The show level is narrowed to a byte before the call, as in getSkillData.
        IntPtr ptr = ClientImport.getSSkillLevelData(skill_slot, (byte)skill_show_level);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }
        return (SSkillLevelData)Marshal.PtrToStructure(ptr, typeof(SSkillLevelData));
    }

    public int getFightPointRoundMax()
    {
        return ClientImport.getFightPointRoundMax(local_client_id_);
    }

    public int getCardSpeed(int card_sid)
    {
        return ClientImport.getCardSpeed(card_sid);
    }

    public List<SSuggestTeam> getSuggestTeams(int scene_id, int node_id)
    {
        // Returns an empty list, never null, when the scene or node is missing. At most 3 team
        // hints are read, ending at the first zero pointer.
        List<SSuggestTeam> result = new List<SSuggestTeam>();
        SSceneData sData = getSceneData(scene_id);
        if (null != sData)
        {
            SFightFieldData fData = getNodeField(sData.sceneName_, node_id);
            if (null != fData)
            {
                for (int i = 0; i < 3; ++i)
                {
                    if (fData.teams_hint_[i] == System.IntPtr.Zero) { break; }
                    SSuggestTeam data = (SSuggestTeam)Marshal.PtrToStructure(fData.teams_hint_[i], typeof(SSuggestTeam));
                    if (null != data)
                    {
                        result.Add(data);
                    }
                }
            }
        }
        return result;
    }

    public List<SFightFieldArmysData> getSFightFieldArmysDatas(int scene_id, int node_id)
    {
        // Same lookup as getSuggestTeams, but up to 6 army hints are read from armys_hint_.
        List<SFightFieldArmysData> result = new List<SFightFieldArmysData>();
        SSceneData sData = getSceneData(scene_id);
        if (null != sData)
        {
            SFightFieldData fData = getNodeField(sData.sceneName_, node_id);
            if (null != fData)
            {
                for (int i = 0; i < 6; ++i)
                {
                    if (fData.armys_hint_[i] == System.IntPtr.Zero) { break; }
                    SFightFieldArmysData data = (SFightFieldArmysData)Marshal.PtrToStructure(fData.armys_hint_[i], typeof(SFightFieldArmysData));
                    if (null != data)
                    {
                        result.Add(data);
                    }
                }
            }
        }
        return result;
    }
    public SQuestData getQuestData(int quest_sid)
    {
        // A quest record by sid, or null when the core has none.
        IntPtr ptr = ClientImport.getSQuestData(quest_sid);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }
        return (SQuestData)Marshal.PtrToStructure(ptr, typeof(SQuestData));
    }

    // ---------------------------------------------------------------
    // 符文操作
    // ---------------------------------------------------------------
    public SFuwenStrengthenData getRuneStrengthenData(int level)
    {
        // A rune strengthen record for one level. getRuneStrengthenMaxLevel gives the top level
        // the core knows.
        IntPtr ptr = ClientImport.getRuneStrengthenData(level);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }

        return (SFuwenStrengthenData)Marshal.PtrToStructure(ptr, typeof(SFuwenStrengthenData));
    }

    public int getRuneStrengthenMaxLevel()
    {
        return ClientImport.getRuneStrengthenMaxLevel();
    }

    public SRuneStarData getRuneStarData(int star)
    {
        // A rune star record per star count, or null.
        IntPtr ptr = ClientImport.getRuneStarData(star);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }

        return (SRuneStarData)Marshal.PtrToStructure(ptr, typeof(SRuneStarData));
    }

    public string getRuenPrefixName(int prop_index)
    {
        // Index to property name to prefix. An index out of range or a name with no entry in
        // Prefix_Name_Map yields an empty string, never null.
        string prop_name = getPropName(prop_index);
        if (prop_name == null)
        {
            return string.Empty;
        }

        if (Prefix_Name_Map.ContainsKey(prop_name))
        {
            return Prefix_Name_Map[prop_name];
        }
        else
        {
            return string.Empty;
        }
    }

    public int getRuneSuitIds(int[] suits)
    {
        // The core fills the caller's array with suit ids and returns its own result.
        return ClientImport.getRuneSuitIds(suits);
    }

    public SFuwenSuitData getRuneSuitData(int suit_id)
    {
        IntPtr ptr = ClientImport.getRuneSuitData(suit_id);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }

        SFuwenSuitData data = (SFuwenSuitData)Marshal.PtrToStructure(ptr, typeof(SFuwenSuitData));
        return data;
    }

    public float getRuneStrengthenMainGrowth(int rune_id, int prop_index)
    {
        // The main growth depends on this client's rune, so the client id is passed.
        return ClientImport.getRuneStrengthenMainGrowth(local_client_id_, rune_id, prop_index);
    }

    public bool getRunePropRange(int color, int prop_index, ref float min, ref float max)
    {
        // min and max are only written on success, when the core returns 0.
        return ClientImport.getRunePropRange(color, prop_index, ref min, ref max) == 0;
    }

    public float getRuneStarPropValue(int star, int type, int prop_index, int op_type)
    {
        // The core's float is returned unchanged.
        float soul_cost = ClientImport.getRuneStarPropValue(star, type, prop_index, op_type);
        return soul_cost;
    }

    public bool getRuneRecastCostItem(int color, ref int item_id, ref int item_num)
    {
        // The cost item and count per rune colour come back through refs. Success is a core return
        // of 0.
        return ClientImport.getRuneRecastCostItem(color, ref item_id, ref item_num) == 0;
    }

    public SShopItem getShopItemData(int guid)
    {
        // A shop item record by guid, or null.
        IntPtr ptr = ClientImport.getShopItemData(guid);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }

        return (SShopItem)Marshal.PtrToStructure(ptr, typeof(SShopItem));
    }

    public bool getShopItemPrice(byte shop_type, int item_id, ref int cost_type, ref int price)
    {
        // The core's return value is not used. A cost_type still 0 after the call counts as "no
        // price".
        ClientImport.getShopItemPrice(shop_type, item_id, ref cost_type, ref price);
        return cost_type != 0;
    }

    /// <summary>
    /// The refresh cost depends on this client, while the cost type below depends only on the shop
    /// type.
    /// </summary>
    public int getShopRefreshCost(int shop_type)
    {
        return ClientImport.getShopRefreshCost(local_client_id_, shop_type);
    }

    public int getShopRefreshCostType(int shop_type)
    {
        return ClientImport.getShopRefreshCostType(shop_type);
    }

    public SShopRefreshSubstitudeItem getShopRefreshSubstitudeItem(int shop_type)
    {
        // The substitute item for a shop refresh, read per client, or null.
        IntPtr ptr = ClientImport.getShopRefreshSubstitudeItem(local_client_id_, shop_type);
        if (ptr == IntPtr.Zero)
        {
            return null;
        }

        return (SShopRefreshSubstitudeItem)Marshal.PtrToStructure(ptr, typeof(SShopRefreshSubstitudeItem));
    }
    
    public void getLotteryCardCostNum(ref int coin_num1, ref int coin_num10, ref int money_num1, ref int money_num10, ref int activity_num1, ref int activity_num10)
    {
        // Single and ten-draw costs for the coin, money and activity lotteries, all written
        // through refs.
        ClientImport.getLotteryCardCostNum(ref coin_num1, ref coin_num10, ref money_num1, ref money_num10, ref activity_num1, ref activity_num10);
    }

    public int getLotteryCoinCardFreeNum()
    {
        // The free coin draws left and the three free-draw cooldowns are all read for this client.
        return ClientImport.getLotteryCoinCardFreeNum(local_client_id_);
    }

    public int getLotteryCoinCardFreeCd()
    {
        return ClientImport.getLotteryCoinCardFreeCd(local_client_id_);
    }
    public int getLotteryMoneyCardFreeCd()
    {
        return ClientImport.getLotteryMoneyCardFreeCd(local_client_id_);
    }
    public int getLotteryActivityCardFreeCd()
    {
        return ClientImport.getLotteryActivityCardFreeCd(local_client_id_);
    }
	
    public int getMineLastTime(Int64 p_id)
    {
        // The mine queries are keyed by a 64-bit id alone, with no client id.
        return ClientImport.getMineLastTime(p_id);
    }

    public int getMinePastTime(Int64 p_id)
    {
        return ClientImport.getMinePastTime(p_id);
    }

    public int getMineCurState(Int64 p_id)
    {
        return ClientImport.getMineCurState(p_id);
    }

    public void getMineCurAward(Int64 p_id, ref int is_coin, ref int id, ref int num)
    {
        // The award kind flag, item id and count are written through refs.
        ClientImport.getMineCurAward(p_id, ref is_coin, ref id, ref num);
    }

    public int getMineAwardSpeed(Int64 p_id)
    {
        return ClientImport.getMineAwardSpeed(p_id);
    }

    //=========================================
    // The core's records and counts that 003_Msdk asks GameClient for by these names
    //=========================================
    public static string getClientVersion()
    {
        // An empty string stands for "no version" when the core returns a zero pointer. Otherwise
        // the core's string is read as ANSI text.
        IntPtr p = ClientImport.getVersionBuildStr();
        return p == IntPtr.Zero ? string.Empty : Marshal.PtrToStringAnsi(p);
    }

    /// <summary>
    /// 0 when the core's word filter leaves the text as it is; 3, "holds a blocked word", when it
    /// changes it, and content is then the filtered text.
    /// </summary>
    public int stringFilter(ref string content)
    {
        return FilterWords(ref content) ? 0 : 3;
    }

    public SActivtyData getActivtyData(int scene_data_id)
    {
        // Activity data is keyed by scene data id and is null when the core has none.
        IntPtr p = ClientImport.getSActiviryData(scene_data_id);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SActivtyData)Marshal.PtrToStructure(p, typeof(SActivtyData));
    }

    public SForceLimitData getSForceLimitData(int scene_id, int node_id)
    {
        // The force limit is looked up by scene and node together.
        IntPtr p = ClientImport.getSForceLimitData(scene_id, node_id);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SForceLimitData)Marshal.PtrToStructure(p, typeof(SForceLimitData));
    }

    public Locate_PlayerInfo_Pack getPveTargetData()
    {
        // The PVE target of this client as a Locate_PlayerInfo_Pack. getPvpTargetData reads the
        // PVP one the same way.
        IntPtr p = ClientImport.getPveTargetData(local_client_id_);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (Locate_PlayerInfo_Pack)Marshal.PtrToStructure(p, typeof(Locate_PlayerInfo_Pack));
    }

    public Locate_PlayerInfo_Pack getPvpTargetData()
    {
        IntPtr p = ClientImport.getPvpTargetData(local_client_id_);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (Locate_PlayerInfo_Pack)Marshal.PtrToStructure(p, typeof(Locate_PlayerInfo_Pack));
    }

    public SPlayerArena getHuLaoPvpInfo()
    {
        // This client's arena record from the core, or null.
        IntPtr p = ClientImport.getHuLaoPvpInfo(local_client_id_);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SPlayerArena)Marshal.PtrToStructure(p, typeof(SPlayerArena));
    }

    public void getCardPropsStarGrowth(int card_sid, int star, ref float command, ref float strengh, ref float intellect)
    {
        // The three growth values at the given star are written through refs.
        ClientImport.getCardPropsStarGrowth(local_client_id_, card_sid, star, ref command, ref strengh, ref intellect);
    }

    public bool isMaxLevelSkill(int card_sid, int skill_slot)
    {
        // Any nonzero core result means the skill slot is at max level.
        return ClientImport.isMaxLevelSkill(local_client_id_, card_sid, skill_slot) != 0;
    }

    public int getFamilyMaxMemberNum(int family_lev)
    {
        // Member caps read for this client by family level, and per rank in
        // getFamilyRankMemberNum.
        return ClientImport.getFamilyMaxMemberNum(local_client_id_, family_lev);
    }

    public int getFamilyRankMemberNum(int family_lev, int rank)
    {
        return ClientImport.getFamilyRankMemberNum(local_client_id_, family_lev, rank);
    }

    /// <summary>
    /// The card experience items, lower to super, as the constants at the top of GameClient name
    /// them.
    /// </summary>
    public ushort[] getCardExpItems()
    {
        // A new array is built on each call, so a caller changing it leaves the constants
        // untouched.
        return new ushort[] { LOWER_EXP_DAN, MID_EXP_DAN, ADVANCED_EXP_DAN, SUPER_EXP_DAN };
    }

    public static ushort[] getPetExpItems()
    {
        // The pet version of the list above, also new on each call and static because it reads
        // only constants.
        return new ushort[] { LOWER_PET_EXP_DAN, MID_PET_EXP_DAN, ADVANCED_PET_EXP_DAN, SUPER_PET_EXP_DAN };
    }

    public ushort getMopUpVoucherId()
    {
        return MOP_UP_VOUCHER;
    }

    public static int getIDIPZeroProfitEndTime(int local_client_id)
    {
        // Static versions take the client id as a parameter instead of using local_client_id_.
        return ClientImport.getIDIPZeroProfitEndTime(local_client_id);
    }

    public static int getIDIPZeroProfitFlag(int local_client_id)
    {
        return ClientImport.getIDIPZeroProfitFlag(local_client_id);
    }

    public static SFirstChargeActivityAward getFirstChargeActivityAwardItemData(int guid)
    {
        // First-charge, little-recharge and recharge-gift records are read by guid, each with null
        // for a zero pointer.
        IntPtr p = ClientImport.getFirstChargeRewardActivityItemItem(guid);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SFirstChargeActivityAward)Marshal.PtrToStructure(p, typeof(SFirstChargeActivityAward));
    }

    public static SLittleRechargeItem getLittleRechargeItemData(int guid)
    {
        IntPtr p = ClientImport.getLittleRechargeItem(guid);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SLittleRechargeItem)Marshal.PtrToStructure(p, typeof(SLittleRechargeItem));
    }

    public static SRechargeHaveGiftData getRechargeHaveGiftItmeData(int guid)
    {
        IntPtr p = ClientImport.getRechargeHaveGiftItemItem(guid);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SRechargeHaveGiftData)Marshal.PtrToStructure(p, typeof(SRechargeHaveGiftData));
    }

    //=========================================
    // 远征星级奖励
    //=========================================
    public static int getExpeditionMaxTotalStar(int local_client_id)
    {
        // The expedition's top total star count for the given client.
        return ClientImport.getExpeditionMaxTotalStar(local_client_id);
    }

    public static void getExpeditionRewardedStar(int local_client_id, int[] stars)
    {
        // The core fills the caller's stars array; its size is the caller's to choose.
        ClientImport.getExpeditionRewardedStar(local_client_id, stars);
    }

    /// <summary>
    /// rewards becomes the rewards of the star box (at most 4); the return is the core's.
    /// </summary>
    public static int showExpeditionStarRewardByGuid(int guid, ref int cost_star, ref List<PlayerReward> rewards)
    {
        // Four pointer slots are handed to the core. cost_star is written by the core, and the
        // core's return value is passed through unchanged.
        IntPtr[] ptrs = new IntPtr[4];
        int ret = ClientImport.showExpeditionStarRewardByGuid(guid, ref cost_star, ptrs);
        rewards = readRecords<PlayerReward>(ptrs);
        return ret;
    }

    //=========================================
    // 幸运日
    //=========================================
    public static int getSerialLuckActInfo(int local_client_id, int act_type, ref byte is_open, ref byte get_flag, ref byte cur_step, int[] drop_order, int[] show_list)
    {
        // The open flag, get flag and step come back through refs; the drop order and show list go
        // into the caller's arrays.
        return ClientImport.getSerialLuckActInfo(local_client_id, act_type, ref is_open, ref get_flag, ref cur_step, drop_order, show_list);
    }

    public static PlayerReward getLuckRewardInfo(int local_client_id, int act_type, int drop_id)
    {
        // A reward record for one drop id of a luck activity, or null.
        IntPtr p = ClientImport.getLuckRewardInfo(local_client_id, act_type, drop_id);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (PlayerReward)Marshal.PtrToStructure(p, typeof(PlayerReward));
    }

    //=========================================
    // 游历中国
    //=========================================
    public static STravelChinaDataInfo getTravelChinaDataInfo()
    {
        // A one-slot array serves as the core's output slot. A zero pointer left in it gives null.
        IntPtr[] info = new IntPtr[1];
        ClientImport.getTravelChinaDataInfo(info);
        if (info[0] == IntPtr.Zero)
        {
            return null;
        }
        return (STravelChinaDataInfo)Marshal.PtrToStructure(info[0], typeof(STravelChinaDataInfo));
    }

    public static List<CTravelChinaItems> getTravelChinaItems(int round)
    {
        // The loop ends at whichever comes first: the core's count, the 100-slot buffer, or a zero
        // pointer.
        IntPtr[] items = new IntPtr[100];
        int count = ClientImport.getTravelChinaItemsInfo(round, items);
        List<CTravelChinaItems> list = new List<CTravelChinaItems>();
        for (int i = 0; i < count && i < items.Length && items[i] != IntPtr.Zero; i++)
        {
            list.Add((CTravelChinaItems)Marshal.PtrToStructure(items[i], typeof(CTravelChinaItems)));
        }
        return list;
    }

    //=========================================
    // 宠物
    //=========================================
    public static List<int> getAllPetFragIds(int local_client_id)
    {
        // At most 100 fragment ids are read, even when the core reports more.
        int[] frag_ids = new int[100];
        int count = ClientImport.getAllPetFragIds(local_client_id, frag_ids);
        List<int> list = new List<int>();
        for (int i = 0; i < count && i < frag_ids.Length; i++)
        {
            list.Add(frag_ids[i]);
        }
        return list;
    }

    /// <summary>
    /// The three pet slots of the card; an empty slot is 0.
    /// </summary>
    public static int[] getCardCombinePets(int local_client_id, int card_pid)
    {
        int[] combine_pets = new int[3];
        ClientImport.getCardCombinePets(local_client_id, card_pid, combine_pets);
        return combine_pets;
    }

    public static int getPetCombineCardId(int local_client_id, int pet_pid, ref int card_sid)
    {
        // The card sid is written through ref. The core's return value is passed through
        // unchanged.
        return ClientImport.getPetCombineCardId(local_client_id, pet_pid, ref card_sid);
    }

    public static int getPetZhanLi(int local_client_id, int pet_pid)
    {
        return ClientImport.getPetZhanLi(local_client_id, pet_pid);
    }

    public static void getPetMaxInfo(int local_client_id, int pet_sid, ref int pet_level_max, ref int pet_star_max, ref int pet_awaken_rank_max)
    {
        // The three maxima are written through refs.
        ClientImport.getPetMaxInfo(local_client_id, pet_sid, ref pet_level_max, ref pet_star_max, ref pet_awaken_rank_max);
    }

    public static List<SFateData> getPetFateDatas(int local_client_id, int pet_sid)
    {
        // Up to 100 fate record pointers are filled by the core and passed to readRecords.
        IntPtr[] fate_datas = new IntPtr[100];
        ClientImport.getPetFateDatas(local_client_id, pet_sid, fate_datas);
        return readRecords<SFateData>(fate_datas);
    }

    public static List<int> getGamePetMainPropIndexes(int local_client_id, int pet_pid)
    {
        // At most 4 main property indexes are returned.
        int[] prop_indexes = new int[4];
        int count = ClientImport.getGamePetMainPropIndexes(local_client_id, pet_pid, prop_indexes);
        List<int> list = new List<int>();
        for (int i = 0; i < count && i < prop_indexes.Length; i++)
        {
            list.Add(prop_indexes[i]);
        }
        return list;
    }

    public static int getGamePetAllPropsByParam(int local_client_id, int pet_pid, int pet_level, int pet_star, int pet_awaken_rank, out List<DisplayPropInfo> props)
    {
        // Both buffers hold UNIT_PROP_MAX entries. Entry i pairs a property index with its value
        // for the given level, star and awaken rank.
        int[] prop_indexes = new int[UNIT_PROP_MAX];
        double[] prop_values = new double[UNIT_PROP_MAX];
        int count = ClientImport.getGamePetAllPropsByParam(local_client_id, pet_pid, pet_level, pet_star, pet_awaken_rank, prop_indexes, prop_values);
        props = new List<DisplayPropInfo>();
        for (int i = 0; i < count && i < prop_indexes.Length; i++)
        {
            DisplayPropInfo info = new DisplayPropInfo();
            info.prop_index_ = prop_indexes[i];
            info.prop_value_ = prop_values[i];
            props.Add(info);
        }
        // The core's count is returned as is, so it can exceed props.Count when the core reports
        // more than UNIT_PROP_MAX entries.
        return count;
    }

    public static int getGamePetSimplePropByParam(int local_client_id, int pet_pid, int pet_level, int pet_star, int pet_awaken_rank, int prop_index, ref double prop_value)
    {
        return ClientImport.getGamePetSimplePropByParam(local_client_id, pet_pid, pet_level, pet_star, pet_awaken_rank, prop_index, ref prop_value);
    }

    public static SPetExpData getPetExpData(int pet_level)
    {
        // The pet experience, star and awaken records below all return null when the core has no
        // matching entry.
        IntPtr p = ClientImport.getSPetExpData(pet_level);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SPetExpData)Marshal.PtrToStructure(p, typeof(SPetExpData));
    }

    public static SPetStarData getSPetStarData(int pet_sid, int pet_star)
    {
        IntPtr p = ClientImport.getSPetStarData(pet_sid, pet_star);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SPetStarData)Marshal.PtrToStructure(p, typeof(SPetStarData));
    }

    public static SPetAwakenData getSPetAwakenData(int pet_sid, int pet_awaken_rank)
    {
        IntPtr p = ClientImport.getSPetAwakenData(pet_sid, pet_awaken_rank);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SPetAwakenData)Marshal.PtrToStructure(p, typeof(SPetAwakenData));
    }

    //=========================================
    // 战魂
    //=========================================
    public int getWarSoulAbility(int id)
    {
        // This client's war soul ability for the given id, as the core's int.
        return ClientImport.getSWarSoulAbility(local_client_id_, id);
    }

    /// <summary>
    /// attris becomes the summed attributes of every owned war soul, one pair an attribute.
    /// </summary>
    public void getAllWarSoulAttri(ref List<SAttriPair> attris)
    {
        // attris is always replaced with a new list. At most 20 index and value pairs are read.
        int[] index = new int[20];
        int[] value = new int[20];
        int count = ClientImport.getSAllWarSoulAttri(local_client_id_, index, value);
        attris = new List<SAttriPair>();
        for (int i = 0; i < count && i < index.Length; i++)
        {
            SAttriPair pair = new SAttriPair();
            pair.attri_index_ = index[i];
            pair.attri_value_ = value[i];
            attris.Add(pair);
        }
    }

    public void getWarSoulActiveAll(out List<SWarSoulActive> actives)
    {
        // Ten pointer slots are filled by the core and converted through readRecords.
        IntPtr[] items = new IntPtr[10];
        ClientImport.getSWarSoulActiveAll(items);
        actives = readRecords<SWarSoulActive>(items);
    }

    public SWarSoulActive getWarSoulActive(int id)
    {
        // The war soul records below are read from the core's tables by id, level, star, rank or
        // index, each with null for a zero pointer.
        IntPtr p = ClientImport.getSWarSoulActive(id);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SWarSoulActive)Marshal.PtrToStructure(p, typeof(SWarSoulActive));
    }

    public SWarSoulStrengthen getWarSoulStrengthen(int id, int level)
    {
        IntPtr p = ClientImport.getSWarSoulStrengthen(id, level);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SWarSoulStrengthen)Marshal.PtrToStructure(p, typeof(SWarSoulStrengthen));
    }

    public SWarSoulStar getWarSoulStar(int id, int star_level)
    {
        IntPtr p = ClientImport.getSWarSoulStar(id, star_level);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SWarSoulStar)Marshal.PtrToStructure(p, typeof(SWarSoulStar));
    }

    public SWarSoulAwaken getWarSoulAwaken(int id, int rank)
    {
        IntPtr p = ClientImport.getSWarSoulAwaken(id, rank);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SWarSoulAwaken)Marshal.PtrToStructure(p, typeof(SWarSoulAwaken));
    }

    public SWarSoulStrengthenResonance getWarSoulStrengthenResonance(int id)
    {
        IntPtr p = ClientImport.getSWarSoulStrengthenResonance(id);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SWarSoulStrengthenResonance)Marshal.PtrToStructure(p, typeof(SWarSoulStrengthenResonance));
    }

    public SWarSoulStarResonance getWarSoulStarResonanceOnIndex(int index)
    {
        IntPtr p = ClientImport.getSWarSoulStarResonanceOnIndex(index);
        if (p == IntPtr.Zero)
        {
            return null;
        }
        return (SWarSoulStarResonance)Marshal.PtrToStructure(p, typeof(SWarSoulStarResonance));
    }
}
