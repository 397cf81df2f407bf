/*
 * Wraps calls into the native ClientImport layer for expedition, activity, VIP, reward and weapon
 * data, and runs the client's lifecycle: setup, per-frame update, shutdown, and TCP connect,
 * reconnect and send. Most lookups pass local_client_id_ so the native side knows which client
 * instance is asking. Native pointers become managed copies through Marshal.PtrToStructure, and a
 * null pointer becomes false, null or -1. initGameClient registers the instance and creates the
 * native client before update runs. update retries the connection, regenerates play points, ticks
 * the scene and watches server open days, while sendRawMessage frames each message as a length, a
 * protocol id and a payload, then encodes it.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Runtime.InteropServices;


public abstract partial class GameClient
{
    public int getAllRewardCoin(int serial_time)
    {
        return ClientImport.getAllRewardCoin(local_client_id_, serial_time);
    }
	
	public int getPlayerGuideIndex()
    {
        return ClientImport.getPlayerGuideIndex(local_client_id_);
    }

    public int getDivinationTime()
    {
        return ClientImport.getDivinationTime(local_client_id_);
    }
    /*
	 * 获取下一个出征副本
	 */
    public int getNextExpeditionFlag()
    {
        return ClientImport.getNextExpeditionFlag(local_client_id_);
    }
     /*
     * 获取出征场景信息
     */
    public bool getExpeditionInfo(int node_id, ref SExpeditionInfo sexpedition_info, ref List<SCardDisplayInfo> card_display_infos)
    {
        int count = 0;
        IntPtr[] listRet = new IntPtr[8];
        // Both outputs are reset before the native call, so on a false return the caller gets a
        // default struct and an empty list rather than stale values.
        sexpedition_info = default(SExpeditionInfo);
        card_display_infos = new List<SCardDisplayInfo>();
        // The native side fills count and up to the slots of listRet with pointers to card display
        // records; the returned pointer is the expedition record itself.
        IntPtr ptrResult = ClientImport.getExpeditionInfo(local_client_id_, node_id, ref count, listRet);
        if (IntPtr.Zero == ptrResult)
        {
            return false;
        }
        SExpeditionInfo sDisplayInfo = (SExpeditionInfo)Marshal.PtrToStructure(ptrResult, typeof(SExpeditionInfo));
        sexpedition_info = sDisplayInfo;
        //带出信息解析
        for (int i = 0; i < count; ++i)
        {
            // Null slots are skipped, so card_display_infos can hold fewer entries than count.
            if (listRet[i] == IntPtr.Zero)
            {
                continue;
            }
            SCardDisplayInfo sCardInfo = (SCardDisplayInfo)Marshal.PtrToStructure(listRet[i], typeof(SCardDisplayInfo));
            card_display_infos.Add(sCardInfo);
        }
        return true;
    }
    /*
    * 获取出征场景技能选择信息
    */
    public bool getExpeditionSelectInfo(int nIndex, ref SExpeditionInfo sexpedition_info)
    {
        // The output is reset first so a false return never leaves a previous value in place.
        sexpedition_info = default(SExpeditionInfo);
        IntPtr ptrResult = ClientImport.getExpeditionSelectInfo(local_client_id_, nIndex);
        if (IntPtr.Zero == ptrResult)
        {
            return false;
        }
        SExpeditionInfo sDisplayInfo = (SExpeditionInfo)Marshal.PtrToStructure(ptrResult, typeof(SExpeditionInfo));
        sexpedition_info = sDisplayInfo;
        return true;
    }
    public int getSkillList(int[] skills)
    { 
        return ClientImport.getSkillList(local_client_id_, skills);
    }
    /*
     * 出征系统总共获得过多少星星
     */
    public int getExpTotalStar()
    {
        return ClientImport.getExpTotalStar(local_client_id_);
    }
    /*
     * 出征系统扫荡关卡编号
     */
    public int getMopupNode()
    {
        return ClientImport.getMopupNode(local_client_id_);
    }
    /*
     * 出征系统扫荡结束关卡
     */
    public int getMopupEndNode()
    {
        return ClientImport.getMopupEndNode(local_client_id_);
    }
    /*
     * 获取出征技能列表
     */
    public bool getExpeditionSkillTable(int nIndex, ref SExpeditionSkill info)
    {
        // Same pattern as getExpeditionSelectInfo: reset, ask native by index, copy the struct
        // only when the pointer is non-null.
        info = default(SExpeditionSkill);
        IntPtr ptrResult = ClientImport.getExpeditionSkillTable(local_client_id_, nIndex);
        if (IntPtr.Zero == ptrResult)
        {
            return false;
        }
        SExpeditionSkill expedition_skill = (SExpeditionSkill)Marshal.PtrToStructure(ptrResult, typeof(SExpeditionSkill));
        info = expedition_skill;
        return true;
    }
    /*
    * 获取出征场景异宝列表
    */
    public bool getExpeditionDropTable(int nIndex, ref SExpeditionDrop info)
    {
        info = default(SExpeditionDrop);
        IntPtr ptrResult = ClientImport.getExpeditionDropTable(local_client_id_, nIndex);
        if (IntPtr.Zero == ptrResult)
        {
            return false;
        }
        SExpeditionDrop expedition_drop = (SExpeditionDrop)Marshal.PtrToStructure(ptrResult, typeof(SExpeditionDrop));
        info = expedition_drop;
        return true;
    }
    /*
     * 出征必做宝箱配置
     */
    public bool getExpeditionBoxTable(int nIndex, int nLv, ref SExpeditionBox info)
    {
        info = default(SExpeditionBox);
        // The box entry is keyed by both index and level, so the same nIndex can give different
        // records for different nLv.
        IntPtr ptrResult = ClientImport.getExpeditionBoxTable(local_client_id_, nIndex, nLv);
        if (IntPtr.Zero == ptrResult)
        {
            return false;
        }
        SExpeditionBox expedition_box = (SExpeditionBox)Marshal.PtrToStructure(ptrResult, typeof(SExpeditionBox));
        info = expedition_box;
        return true;
    }
    public int getExpSkillSelID(int nIndex)
    {
        return ClientImport.getExpSkillSelID(local_client_id_, nIndex);
    }
    /*
     * 功能开启系统
     * 数据获取
     */
    public SLimitSystemData getLimitSystemData(int guid)
    {
        // No client id is passed, so this reads shared table data; the null return means
        // SLimitSystemData is a reference type.
        IntPtr ptrResult = ClientImport.getLimitSystemData(guid);
        if (ptrResult == IntPtr.Zero)
        {
            return null;
        }
        SLimitSystemData sDisplayInfo = (SLimitSystemData)Marshal.PtrToStructure(ptrResult, typeof(SLimitSystemData));
        return sDisplayInfo;
    }
    /** 
     * 神将排行榜第一档奖励
     * int activity_id			活动ID 对应活动索引列表
     * int id					档次ID
     */
    public SActivityGodCardTopListReward getGodCardTopListData (int activity_id, int id)
    { 
        IntPtr ptrResult = ClientImport.getTopListData(activity_id,id);
        if (ptrResult == IntPtr.Zero)
        {
            return null;
        }
        SActivityGodCardTopListReward sDisplayInfo = (SActivityGodCardTopListReward)Marshal.PtrToStructure(ptrResult, typeof(SActivityGodCardTopListReward));
        // Only item_name_ is converted with transToUTF8 after marshalling; every other field is
        // used exactly as copied.
        sDisplayInfo.item_name_ = transToUTF8(sDisplayInfo.item_name_);
        return sDisplayInfo;
    }

    /*
     * 红包英雄排行榜奖励
     * int	activity_id			活动ID
     * int  id					档次 ID 
     */
    public SGodCardOneScoreRewardItem getGodCardOneScoreReward (int activity_id, int id)
    { 
        IntPtr ptrResult = ClientImport.getGodCardOneScoreReward(activity_id,id);
        if (ptrResult == IntPtr.Zero)
        {
            return null;
        }
        SGodCardOneScoreRewardItem sDisplayInfo = (SGodCardOneScoreRewardItem)Marshal.PtrToStructure(ptrResult, typeof(SGodCardOneScoreRewardItem));
        return sDisplayInfo;
    }

    /**
     * 红包英雄一档排行奖励
     * SGodCardOneScoreRewardItem info 一个活动的其中一档奖励（某个排名段）
     */
    public GodCardOneScoreRewardDetialInfo getGodCardOneScoreRewardDetialInfo (ref SGodCardOneScoreRewardItem info)
    {
        GodCardOneScoreRewardDetialInfo ret = new GodCardOneScoreRewardDetialInfo();
        ret.rewards_ = new List<PlayerReward>();
        // At most 6 reward pointers are read, and the loop stops at the first null, so slots after
        // a gap are ignored: pointers [p, p, 0, p, 0, 0] give 2 rewards.
        for (int i = 0;i < 6;++i)
        {
            if (System.IntPtr.Zero == info.activity_rewards_[i])
            {
                break;
            }
            PlayerReward rewards = (PlayerReward)Marshal.PtrToStructure(info.activity_rewards_[i], typeof(PlayerReward));
            ret.rewards_.Add(rewards);
        }
        ret.name_list_ = new List<string>();
        for (int i = 0;i < 6;++i)
        {
            if (System.IntPtr.Zero == info.item_name_[i])
            {
                break;
            }
            // Names are read as ANSI strings with no transToUTF8 step, unlike the top-list item
            // name.
            string str = Marshal.PtrToStringAnsi(info.item_name_[i]);
            ret.name_list_.Add(str);
        }

        return ret;
    }

    public string getTowardsPlayerName()
    {
        IntPtr ptrResult = ClientImport.getTowardsPlayerName(local_client_id_);
        if(ptrResult == IntPtr.Zero)
        {
            return null;
        }
        string ret = Marshal.PtrToStringAnsi(ptrResult);
        return ret;
    }

    /*
     * 功能开启系统数据
     * 获取所有
     */
    public List< SLimitSystemData > getAllLimitSystemData ()
    {
        // Every one of the 128 slots is looked up, including slots the native call left at 0; an
        // id lands in the result only when getLimitSystemData returns a non-null record for it.
        int[] ids = new int[128];
        ClientImport.getAllLimitSystemDataIds(ids);
        List<SLimitSystemData> list = new List<SLimitSystemData>();
        for (int i = 0; i < ids.Length; i++)
        {
            SLimitSystemData data = getLimitSystemData(ids[i]);
            if (data != null)
            {
                list.Add(data);
            }
        }
        return list;
    }
        
    /*
     * 红包英雄活动单个档次奖励
     * 获取所有
     */
    public List< SGodCardOneScoreRewardItem > getAllGodCardOneScoreRewards(int activity_id, int score)
    {
        int[] ids = new int[128];
        // score narrows which tier ids the native side writes; each id is then resolved one by one
        // through getGodCardOneScoreReward.
        ClientImport.getAllGodCardOneScoreIds(activity_id, ids, score);
        List<SGodCardOneScoreRewardItem> list = new List<SGodCardOneScoreRewardItem>();
        for (int i = 0; i < ids.Length; i++)
        {
            SGodCardOneScoreRewardItem data = getGodCardOneScoreReward(activity_id, ids[i]);
            if (data != null)
            {
                list.Add(data);
            }
        }
        return list;
    }
    /* 活动系统功能*/
    //获取活动索引列表
    public int[] getActivityIndexList()
    {
       // The count is asked for first so the array matches it exactly, and the same size is passed
       // as the buffer capacity.
       int size = ClientImport.getActivityIndexItemSum();
       int[] ids = new int[size];
       ClientImport.getActivityIndexIDs(ids,size);
       return ids;
    }

    //通过活动id获取活动索引条目信息
    public SActivityIndexItem  getActivityIndexDataByActivityID(int activity_id)
    {
        IntPtr ptrResult = ClientImport.getActivityIndexItemByActivityID(activity_id);
        if (ptrResult != IntPtr.Zero)
        {
            SActivityIndexItem info = (SActivityIndexItem)Marshal.PtrToStructure(ptrResult , typeof(SActivityIndexItem));
            if (info != null)
            {
                // Title and description are both run through transToUTF8 before the record is
                // handed back.
                info.title_ = transToUTF8(info.title_);
                info.description_ = transToUTF8(info.description_);
                return info;
            }
        }
        return null;
    }

    //获取活动详细类型id列表
    public int[] getActivityItemIDList()
    {
        int size = ClientImport.getActivityItemSum();
        int[] ids = new int[size];
        // Mirrors getActivityIndexList: size first, then an exact-size buffer filled by the native
        // call.
        ClientImport.getActivityItemIDs(ids,size);
        return ids;
    }

    //通过活动详细id获取活动详细信息
    public SActivityItem getActivityItemByID(int item_id)
    {
        IntPtr ptrResult = ClientImport.getActivityItemByItemID(item_id);
        if (ptrResult != IntPtr.Zero)
        {
            SActivityItem info = (SActivityItem)Marshal.PtrToStructure(ptrResult , typeof(SActivityItem));
            if (info != null)
            {
                // Only description_ is converted here; the rest of the item is returned as copied.
                info.description_ = transToUTF8(info.description_);
                return info;
            }
        }
        return null;
    }

    //获取商店折扣活动数据
    public SShopDiscountActivityUnitData getShopDiscountActivityItemByShopType(byte shoptype, int activityID)
    {
        IntPtr ptrResult = ClientImport.getShopDiscountActivityItemByShopType(shoptype, activityID);
        if (ptrResult != IntPtr.Zero)
        {
            SShopDiscountActivityUnitData info = (SShopDiscountActivityUnitData)Marshal.PtrToStructure(ptrResult , typeof(SShopDiscountActivityUnitData));
            if (info != null)
            {
                return info;
            }
        }
        return null;
    }

    //获取商店折扣活动状态
    public void getShopDiscountActivityStateByShopType(byte shoptype, ref int progress, ref int stat)
    {
        // progress and stat are written by the native side through the ref parameters; this method
        // returns nothing itself.
        ClientImport.getShopDiscountActivityStateByShopType(local_client_id_ , shoptype , ref progress , ref stat);
    }

    public int getShopDiscountStat()
    {
        return ClientImport.getShopDiscountStat(local_client_id_);
    }

    public long getShopDiscountEndTime()
    {
        return ClientImport.getShopDiscountEndTime(local_client_id_);
    }

    public int getShopDiscountActivityID()
    {
        return ClientImport.getShopDiscountActivityID(local_client_id_);
    }

    /*通过活动id获取红包英雄每版可选的积分数量*/
    public List <int> getAllOneScoreOfGodActivity(int activity_id)
    {
        int[] ids = new int[128];
        // The 128-slot buffer starts zeroed and the native call fills what it has.
        ClientImport.getAllOneScoreOfGodActivity(activity_id,ids);
        List<int> list = new List<int>();
        for (int i = 0; i < ids.Length; i++)
        {
            // Zero is treated as an empty slot, so a score value of 0 can never appear in the
            // result.
            if (ids[i] != 0)
            {
                list.Add(ids[i]);
            }
        }
        return list;
    }
    /*获取神将排行榜某一个活动中发放所有类型的段位奖励信息*/
    public List <SActivityGodCardTopListReward> getAllGodCardTopListActivityData(int activity_id)
    {
        int size = ClientImport.getAllGodCardTopListActivitys(activity_id);
        List <SActivityGodCardTopListReward> list = new List<SActivityGodCardTopListReward>();
        // Tier ids run from 1 to size inclusive: a size of 3 asks for tiers 1, 2 and 3.
        for (int i = 1; i <= size; i++)
        {
            SActivityGodCardTopListReward l = getGodCardTopListData(activity_id,i);
            if (l != null)
            {
                list.Add(l);
            }
        }
        return list;
    }
    //pvp系统开启步骤
    //返回 true  说明已经通关
    public bool isPassTheFieldNode (int field_sid)
    {
        //游戏中的index作为的参数， 后端那边为int数据类型
        return ClientImport.isPassTheFieldNode(local_client_id_ , field_sid)!=0;
    }

    /*
     * 获取玩家完成某个出征关卡时的奖励
     * 返回 奖励列表，以及判断是否获得活动碎片礼包
     */
    public void getExpeditionReward (int node_id, ref List<PlayerReward> rewards, ref bool gift_flag)
    {
        IntPtr[] reward_list = new IntPtr[8];
        int flg = 0;
        // The native call returns how many of the 8 slots it filled and sets flg.
        int list_size = ClientImport.getExpeditionReward(node_id, reward_list, ref flg);
        rewards = new List<PlayerReward>();
        for (int i = 0; i < list_size; ++i)
        {
            PlayerReward reward = (PlayerReward)Marshal.PtrToStructure(reward_list[i], typeof(PlayerReward));
            rewards.Add(reward);
        }

        // Only a flag value of exactly 1 counts as a gift; 0 or any other value gives false.
        gift_flag = (flg == 1);
    }
    //获取友方卡牌的血量
    public float getSouthCardHPRate (int card_sid, int crop)
    {
        return ClientImport.getSouthCardHPRate(local_client_id_, card_sid, crop);
    }

    public float getPlayerCardDeadFlag (int card_sid, int crop)
    {
        return ClientImport.getPlayerCardDeadFlag( local_client_id_, card_sid, crop);
    }

    //获取新手提示是否发生
    public bool getTipsFlagNotHappened (String tip_str)
    {
        // The native result of 0 maps to true, so true means the tip has not yet been recorded.
        return ClientImport.getTipsFlagNotHappened(local_client_id_, tip_str) == 0;
    }
    //活动系统--查询当前场景中宝箱状态
    public byte getSceneChestState (int scene_data_id)
    {
        return ClientImport.getSceneChestState(local_client_id_ , scene_data_id);
    }
    
    //获取当天某次数限制副本已经进入过的次数
    public byte getDailyResetTimes(int field_id)
    {
        return ClientImport.getDailyResetTimes(local_client_id_, field_id);
    }
    
    public void beginStopGame ( double m_second )
    {
        // The session's Qos is paused before the native stop, and endStopGame resumes it before
        // the native end call; both guard against a missing session or Qos.
        if (net_session_ != null && net_session_.Qos != null)
        {
            net_session_.Qos.pause();
        }
        ClientImport.beginStopGame( local_client_id_ , m_second );
    }
    
    public void endStopGame ( double m_second )
    {
        if (net_session_ != null && net_session_.Qos != null)
        {
            net_session_.Qos.resume();
        }
        ClientImport.endStopGame( local_client_id_ , m_second );
    }
    
    //获取数值表 t_dailycount内的数据，通过状态id参数进行区分数据。
    public byte getDailyCount (int count_id)
    {
        return ClientImport.getDailyCount(local_client_id_ , count_id);
    }
    
    //获取数值表 t_dailycountex内的数据，通过状态id参数进行区分数据。
    public byte getDailyExtendCount (int count_id)
    {
        return ClientImport.getDailyExtendCount( local_client_id_, count_id);
    }


    public int getVipFuncNum (int vip_level, int func_type)
    {
        return ClientImport.getVipFuncNum( local_client_id_, vip_level,func_type );
    }

    /*
     * 通过vip_level 获取指定等级开放的功能
     * return -1 错误 返回开放的数量
     */
    public int getSVipFunc (  int vip_level, out List<SVipFunc> func_list) 
    {
        // Up to 30 function pointers can come back for one VIP level.
        IntPtr [] arry_func = new IntPtr[30]; 
        func_list = new List<SVipFunc>();
        int num = ClientImport.getSVipFunc(local_client_id_, vip_level, arry_func);
        // A negative count is returned unchanged as an error code, with func_list left empty.
        if (num < 0)
        {
            return num;
        }   
        for (int index = 0; index < num; ++index)
        {
            // Null slots inside the counted range are skipped, so func_list can be shorter than
            // the returned count.
            if (arry_func[index] != System.IntPtr.Zero)
            {
                SVipFunc vip_func = (SVipFunc)Marshal.PtrToStructure(arry_func[index], typeof(SVipFunc));
                func_list.Add(vip_func);
            }

        }
        return num;
    }

    /*
     * 排行榜玩家信息
     * billboard_type 排行榜类
    */
    public int getUserBillBoardProp(int billboard_type)
    {
        return ClientImport.getUserBillBoardProp(local_client_id_, billboard_type);
    }
    /*
     * PVP排行榜玩家信息
     * 
    */
    public void getUserPVPBillBoardProp(int pvp_type, ref int value1, ref int value2)
    {
        ClientImport.getUserPVPBillBoardProp(local_client_id_, pvp_type, ref value1, ref value2);
    }


    /*
     * 签到系统
     * day 签到ID
     */
    public int getActivityReward ( int day,int act_type,out List<PlayerReward> rewards, ref int gift_flag ) 
    {
        IntPtr [] reward_list= new IntPtr[8]; 
        rewards = new List<PlayerReward>();
        // gift_flag is written by the native call even when the method later returns -1.
        int list_size = ClientImport.getActivityReward( local_client_id_ , day , act_type, reward_list , ref gift_flag );
        // Any negative size gives -1; success gives 1, not the number of rewards, so callers read
        // the count from rewards.Count.
        if (list_size < 0) 
        {
            return -1;
        }
        for (int index = 0 ; index < list_size ;index++ )
        {
            PlayerReward rewards_ = (PlayerReward)Marshal.PtrToStructure(reward_list[index], typeof(PlayerReward));
            rewards.Add(rewards_);
        }
        return 1;
    }
    /*
     * 冥灵挑战副本翻页奖励
     * 
     */

    //@return 玩家获得的所有列表

    public int getGeneralReward(int field_id, ref List<PlayerReward> rewards)
    {
        IntPtr[] reward_list = new IntPtr[10];
        rewards = new List<PlayerReward>();
        // Same contract as getActivityReward with room for 10 rewards: -1 on error, 1 on success.
        int list_size = ClientImport.getGeneralReward(local_client_id_, field_id, reward_list);
        if (list_size < 0)
        {
            return -1;
        }
        for (int index = 0; index < list_size; index++)
        {
            PlayerReward rewards_ = (PlayerReward)Marshal.PtrToStructure(reward_list[index], typeof(PlayerReward));
            rewards.Add(rewards_);
        }
        return 1;

    }
    /*神器装备动态更新 请求升级的属性
	 *out_list  神器装备属性，用List保存
     * level 表示当前等级  fight 当前等级的战力 is_max 是否达到最大值 
     * out_list 返回当前等级的属性列表
     * 即 返回战力值，以及属性名称和对应属性值
     * on 2014.4.17
     * */
    public List <int> getWeaponQualityLevelAttr(ref int level , ref int fight , ref byte visible ,ref byte is_max)
    {
        // The five slots start at zero; the list stays empty when the native call fails and
        // otherwise always holds exactly five values.
        int[] aux_num = new int[5];  //每一个都初始化为0
        List<int> out_list = new List<int>();
        // level, fight, visible and is_max are written through the ref parameters by the native
        // call.
        if (ClientImport.getWeaponQualityLevelAttr(local_client_id_, ref level, ref fight, ref visible , ref is_max,  aux_num))
        {
            for (int i = 0; i < aux_num.Length; i++)
            {
                out_list.Add(aux_num[i]);   //这个List保存了5个属性数值
            }
        }

        return out_list;
    }

    /*
     *5个神器强化类型 请求强化的属性*/
    /*on  201404.25
     *武器八像*/
    
    public List <SSpeWeaponTalentLevel> getWeaponTalentLevelAttr(int type)
    {
         IntPtr[] aux_array = new IntPtr[25];
        List<SSpeWeaponTalentLevel> weapon_list = new List<SSpeWeaponTalentLevel>();
        if (ClientImport.getWeaponTalentLevelAttr(local_client_id_, type, aux_array))
        {
            for (int i = 0; i < aux_array.Length; i++)
            {
               SSpeWeaponTalentLevel spe_weapon_info = (SSpeWeaponTalentLevel)Marshal.PtrToStructure(aux_array[i], typeof(SSpeWeaponTalentLevel));
                weapon_list.Add(spe_weapon_info);
            }
        }

        return weapon_list;
    }

    /*
     * 神级武器强化界面-洗练属性
     * int page 请求哪个页面的物品
     * 对于返回的物品ID，数量，精金，游戏币不需要修改
     */
    public bool getWeaponTalentResetItems(int page, ref int item_id, ref int item_cnt, ref int money, ref int coin)
    {
        // The result is the native boolean as is; the ref values are whatever the native side
        // wrote.
        if (ClientImport.getWeaponTalentResetItems(local_client_id_, page, ref item_id, ref item_cnt, ref money, ref coin))
        {
            return true;
        }
        return false;
    }
	/*
	 * field_id 关卡ID
	 * rewards  打赏奖励列表
	 * 功能:：获取关卡打赏奖励
	 * on:
	 * 2013.9.25
	 */
	
	
	public int getDisplayRewards ( int field_id , ref List<PlayerReward> rewards )
    {
        IntPtr [] reward_list = new IntPtr[10]; 
        rewards = new List<PlayerReward>();
        // Same contract as getGeneralReward: up to 10 rewards, -1 when the native size is
        // negative, 1 otherwise.
        int list_size = ClientImport.getDisplayRewards( local_client_id_ , field_id , reward_list);
        if (list_size < 0) 
        {
            return -1;
        }
        for (int index = 0 ; index < list_size ;index++ )
        {
            PlayerReward rewards_ = (PlayerReward)Marshal.PtrToStructure(reward_list[index], typeof(PlayerReward));
            rewards.Add(rewards_);
        }
        return 1;

    }
	
	/*
	 * 盘丝洞中的魂玲系统--- 分解界面获取得到的奖励,预览信息
     * 分解的时候无领接的奖励，只有分解宝箱的时候有奖励
	 */
	 
	public int getDecomposeRewards (int pet_pid , out List<PlayerReward> rewards)
	{
		IntPtr [] reward_list = new IntPtr[10]; 
        rewards = new List<PlayerReward>();
        // Returns -1 on a negative native size and 1 otherwise; an empty reward list with 1 is a
        // normal result.
        int list_size = ClientImport.getDecomposeRewards( local_client_id_ , pet_pid , reward_list );
        if (list_size < 0) 
        {
            return -1;
        }
        for (int index = 0 ; index < list_size ;index++ )
        {
            PlayerReward rewards_ = (PlayerReward)Marshal.PtrToStructure(reward_list[index], typeof(PlayerReward));
            rewards.Add(rewards_);
        }
        return 1;
	}
	 //根据限时折扣活动类型 获取限时商店内折扣
	 public int getTimeLimitDiscountDataByType(int type)
	 {
		 // -1 is returned when the discount object, its dictionary, or the entry for type is
		 // missing.
		 if (m_timeLimitDiscountData == null)
		 {
			 return -1;
		 }
		 
		 if (m_timeLimitDiscountData.data == null)
		 {
			 return -1;
		 }
		 
		 if (!m_timeLimitDiscountData.data.ContainsKey(type))
		 {
			 return -1;
		 }
		 
		 return m_timeLimitDiscountData.data[type];
	 }
    /*
     *参数unit_id玩家阵营id
     *参数 target_id目标阵营id
     *返回玩家阵营与目标阵营关系
     *返回值（0是友好1中立2是敌对3未知）
     */
    public int getKindomRelation(int unit_id, int target_id)
    {
        return ClientImport.getKindomRelation(local_client_id_ , unit_id , target_id);
    }

    public GamePet getPlayerShowPet()
    {
        // The shown pet comes from the player's current card; the pet ids are only fetched when
        // that card is in card_bag_.
        int sid = this.getPlayerCardSid();
        GameCard card = card_bag_.getGameCard(sid);

        // pets starts as zeros, so with no card the loop finds nothing and null is returned.
        int[] pets = new int[3];
        if (card != null)
        {
            int count = ClientImport.getCardCombinePets(local_client_id_, sid, pets);
        }

        // The first positive id wins: pets {0, 17, 5} returns the pet with id 17 from pet_bag_.
        for (int index = 0; index < 3; ++index)
        {
            if (pets[index] > 0)
            {
                return pet_bag_.getGamePet(pets[index]);
            }
        }

        return null;
    }
	/*
	 *@param flg 为 false的时候，表示数值错误 注意添加到日志文件
	 */
	public void assertLog( bool flg , String log_str , params object[] args )
	{
		// A true flag returns at once; a false flag writes the formatted message to the log and
		// then throws, so callers must treat a failed check as fatal.
		if(flg == true )
		{
			return;
		}		
        writeLineLog(EGameLogLevel.EGameLogLevel_0, log_str, args);
		throw new Exception("assertLog");
	}


    public void initGameClient()
    {
        // State is reset before anything else, and only the first initialized instance is stored
        // in the static game_client_; later instances leave it unchanged.
        resetGameClient();
        if (game_client_ == null)
        {
            game_client_ = this;
        }

        GameClientAdapter.regGameClient(this);

        // The native client must exist before getServerOpenDays is asked for this id.
        ClientImport.createGameClient(local_client_id_);
        writeLineLog(EGameLogLevel.EGameLogLevel_0, "initClient {0}...", local_client_id_);
        // The update clock starts at init, so the first update measures its delta from this
        // moment.
        last_update_time_ = server_time;
        svr_open_days_ = ClientImport.getServerOpenDays(local_client_id_);
    }

    public void before_update()
    {
        var it = client_units_.GetEnumerator();
        while (it.MoveNext()) {
            GameClientUnit unit = it.Current.Value;
            // Each unit whose dead_flag_ is 1 is passed to HandleUnitDeadCmd before the main
            // update.
            if (unit.dead_flag_ == 1) {
                HandleUnitDeadCmd(unit.unit_id_);
            }
        }

    }

    public void update()
    {
        // dis_time is the real gap in seconds since the last update, e.g. 0.05 for a 50 ms frame,
        // and drives both player and scene ticks.
        TimeSpan tra = server_time - last_update_time_;
        double dis_time = tra.TotalSeconds;

        if (client_work_state_ == EWorkState.EWorkState_Reconnect)
        {
            // A retry happens only when one is scheduled (non-zero) and its time has come;
            // reconnect itself pushes the next attempt 5 seconds ahead.
            if (next_try_connect_time_ > 0 && next_try_connect_time_ <= getDateSec())
            {
                reconnect();
            }
        }

        updatePlayer(dis_time);

        if (game_scene_ != null)
        {
            game_scene_.updateGameScene(dis_time);
        }

        last_update_time_ = server_time;
        int svr_open_days = ClientImport.getServerOpenDays(local_client_id_);
        // Zero from native is ignored. The first real value is stored silently, e.g. 0 to 3; after
        // that a change such as 3 to 4 is logged and passed to handleServerOpenDays(3, 4).
        if (svr_open_days > 0 &&  svr_open_days_ != svr_open_days)
        {
            if (svr_open_days_ > 0)
            {
                writeLineLog(EGameLogLevel.EGameLogLevel_0, "server open days changed {0} -> {1}", svr_open_days_, svr_open_days);
                handleServerOpenDays(svr_open_days_, svr_open_days);
            }
            svr_open_days_ = svr_open_days;
        }
    }

    public void updatePlayer(double interval)
    {
        if (player_ != null) {

            // The point cap is cached per level and only looked up again when the level changes; a
            // level with no exp data throws.
            if (player_.player_level_ != player_point_last_level_) {
                player_point_last_level_ = player_.player_level_;
                SPlayerExpData expData = getPlayerExpData(player_point_last_level_);
                if (expData != null) {
                    player_point_last_max_ = expData.play_point_max_;
                }
                else {
                    throw new Exception("player_exp_data null!");
                }

            }

            // Points regenerate only below the cap: the countdown shrinks by interval, and at zero
            // or below one point is added and the countdown restarts from GV_PlayerPointGrowUpHz.
            int point = (int)player_.play_point_;
            if (point < player_point_last_max_)
           {
                // At most one point is added per update and leftover time is dropped: a countdown
                // of 0.1 with interval 0.25 gives one point and a fresh full countdown.
                player_point_cd_ -= interval;
                if (player_point_cd_ <= 0.0)
                {
                    player_.play_point_++;
                    HandlePlayPointCmd(player_.play_point_);
                    player_point_cd_ = getGlobalVar("GV_PlayerPointGrowUpHz");
                }
            }

            // Mine food ticks on every update whenever a player exists, whether or not points are
            // regenerating.
            ClientImport.tickIncreaseMineFood(local_client_id_, interval);
        }
    }

    public void closeGameClient()
    {
        // Local saves are written only for a logged-in account with a non-empty name and only when
        // local_save_ exists.
        if (account_name_ != null && account_name_.Length > 0)
        {
            writeLineLog(EGameLogLevel.EGameLogLevel_0, "account logout [{0}]", account_name_);

            if (local_save_ != null)
            {
                local_save_.writeSave();
                saveNativeSaves();
            }
        }
        // Setting the Close state also stops update from calling reconnect and stops
        // sendRawMessage from sending.
        client_work_state_ = EWorkState.EWorkState_Close;

        // The client is queued in the adapter's wait_close_clients_ under its id, then the
        // per-account activity caches are emptied.
        GameClientAdapter.wait_close_clients_[local_client_id_] = this;
        backflow_info = new SBackflowInfo();	// 返回信息	
        activity_type_progress.Clear();	//活动类型到进度表	
        activity_type_done.Clear();		//活动类型到完成表	
        backflow_datas_.Clear();		//活动GUID到活动内容表
        backflow_datas_by_value_.Clear();// 活动类型到活动内容表	
        backflow_credit_tips.Clear(); 	// 元宝返现提示表
    }

    public virtual void handleClientDestroy()
    { }

    public static void initGameClientEnv(ClientOutputFun out_put, string rd_path, string wr_path)
    {
        // The log output must be set before the adapter initializes so its own messages have
        // somewhere to go.
        GameClientAdapter.outputlog_ = out_put;
        GameClientAdapter.initGameClientEnv();
    }

    public static void startLoadConfig()
    {
        GameClientAdapter.beginLoadEvn();

        // The name-to-index map is rebuilt on every call, while unitPropsDict_ is indexed by the
        // native property index.
        unitPropsIndexes_ = new Dictionary<string, int>();

        int[] indexes = new int[UNIT_PROP_MAX];
        IntPtr[] datas = new IntPtr[UNIT_PROP_MAX];
        int size = ClientImport.getPropDictionary(indexes, datas);
        for (int i = 0; i < size; i++)
        {
            // Entries with a null name pointer are skipped, so they are missing from both maps.
            if (datas[i] == IntPtr.Zero)
            {
                continue;
            }
            int index = indexes[i];
            unitPropsDict_[index] = Marshal.PtrToStringAnsi(datas[i]);
            unitPropsIndexes_[unitPropsDict_[index]] = index;
        }

		GameClient.initLanguageMap();
        // player_point_cd_ and server_time_offset_ are set from a static method, so they are
        // static and shared by every GameClient instance.
        player_point_cd_ = ClientImport.getGlobalVar("GV_PlayerPointGrowUpHz");
        server_time_offset_ = 0.0;

        GameClientAdapter.outputLog(EGameLogLevel.EGameLogLevel_0, "initGameWorkEnv.....");
    }	

    public static void initLanguageMap()
    {
        // Keys are property names, with [1] or [2] marking which entry of an indexed property;
        // each maps to a prefix word.
        Prefix_Name_Map["hp_max_"] = "生长的";

        Prefix_Name_Map["attack_[1]"] = "凶猛的";
        Prefix_Name_Map["attack_[2]"] = "精神的";

        Prefix_Name_Map["defence_[1]"] = "结实的";
        Prefix_Name_Map["defence_[2]"] = "魔抗的";

        Prefix_Name_Map["critical_"] = "致命的";
        Prefix_Name_Map["anti_critical_"] = "抗暴的";

        Prefix_Name_Map["hit_"] = "命中的";
        Prefix_Name_Map["dodge_"] = "闪躲的";
        Prefix_Name_Map["anti_defence_[1]"] = "尖锐的";
        Prefix_Name_Map["anti_defence_[2]"] = "犀利的";

        Prefix_Name_Map["state_hit_"] = "集中的";
        Prefix_Name_Map["state_dodge_"] = "抵抗的";

        Prefix_Name_Map["vampire_"] = "吸血的";
        Prefix_Name_Map["speed_"] = "急速的";
    }

    public static bool gameClientUpdate()
    {
        return GameClientAdapter.gameUpdate();
    }

    public static void closeGameWork()
    {
        GameClientAdapter.closeGameWork();
    }

    public SBackflowData getBackflowDataByGuid(byte guid)
    {
        // An unknown guid gives null rather than an exception.
        if (backflow_datas_.ContainsKey(guid))
            return backflow_datas_[guid];
        return null;
    }

    public SBackflowData getBackflowDataByType(byte main_type, byte second_type, byte third_type)
    {
        // The data is nested by main, second and third type; a miss at any of the three levels
        // gives null.
        if (backflow_datas_by_value_.ContainsKey(main_type))
        {
            if (backflow_datas_by_value_[main_type].ContainsKey(second_type))
            {
                if (backflow_datas_by_value_[main_type][second_type].ContainsKey(third_type))
                    return backflow_datas_by_value_[main_type][second_type][third_type];
            }
        }
        return null;
    }

    public NetSession Net
    {
        get { return net_session_; }
        private set { net_session_ = value; }
    }

    public int initNetWork(string ip_str, int port, EGatePlatform platform, string openId)
	{
        // Connection counters and the retry time are cleared so a new connection starts with no
        // pending reconnect.
        client_net_id_ = 0;
        next_try_connect_time_ = 0.0;	
		reconnect_count_ = 0;

        recv_msg_buff_ = new byte[C.PACKET_MAX_SIZE];
		
		client_connect_ = new TcpClient();
		ip_str_ = ip_str;
		port_ = port;

        // With USE_NETSESSION the NetSession does the connecting and 0 is returned at once; the
        // TcpClient and buffer above are still created.
        if (USE_NETSESSION)
        {
            Net.init(ip_str_, port_, platform, openId);
            Net.Connect();
            return 0;
        }
		try
		{
            // The connect is synchronous; a failure throws and is handled in the catch block
            // below.
            client_connect_.Connect(ip_str_, port_);

            // Storing the delegates in GameClientAdapter fields keeps them referenced for as long
            // as native code may call them.
            ClientImport.setSendGameMessage(GameClientAdapter.d_sendGameMessage = GameClientAdapter.SendGameMessageCmd);
            ClientImport.setSendGameMessageByLocalClientID(GameClientAdapter.d_sendGameMessageByLocalClientID = GameClientAdapter.SendGameMessageByLocalClientIDCmd);
            
            if (client_connect_ != null)
			{
				writeLineLog(EGameLogLevel.EGameLogLevel_0, "connected {0}", ip_str_);
				connected_ip_ = ip_str_;
				connected_port_ = port_;
				NetworkStream theStreamP = client_connect_.GetStream();
				// The read is started with no callback; its IAsyncResult is kept in recv_result_,
				// and begin_read_flag_ marks a read in progress.
				recv_result_ = theStreamP.BeginRead(recv_msg_buff_, 0, C.PACKET_MAX_SIZE, null, null);
				begin_read_flag_ = true;
			}
		}
		catch (Exception e)
		{
            // On failure the socket and buffer are dropped and HandleConnectFailCmd is raised; the
            // method still returns 0, so the return value says nothing about success.
            if (client_connect_ != null)
            {
                client_connect_.Close();
            }
            client_connect_ = null;
			recv_msg_buff_ = null;
            HandleConnectFailCmd();
			writeLineLog(EGameLogLevel.EGameLogLevel_0, "{0} connected error!! {1}", account_name_, e.ToString());
			
		}
        return 0;
	}

    public void reconnect()
    {
        if (USE_NETSESSION) return;
        // The next attempt is booked 5 seconds ahead before this one runs, so failures are retried
        // by update no sooner than that.
        next_try_connect_time_ = getDateSec() + 5.0;
        
        if (string.IsNullOrEmpty(ip_str_))
        {
            writeLineLog(EGameLogLevel.EGameLogLevel_0, "Reconnect gate is null!!!");
            return;
        }

        try
        {
            // The attempt count rises before connecting and drops back to 0 only on success, so it
            // counts consecutive failures.
            HandleReconnectCmd();
            reconnect_count_++;
            client_connect_ = new TcpClient();
            client_connect_.Connect(ip_str_, port_);
            writeLineLog(EGameLogLevel.EGameLogLevel_0, "reconnected {0}", ip_str_);

            

            NetworkStream theStreamP = client_connect_.GetStream();
            // The receive buffer from initNetWork is reused for the new connection.
            recv_result_ = theStreamP.BeginRead(recv_msg_buff_, 0, C.PACKET_MAX_SIZE, null, null);
            begin_read_flag_ = true;
            reconnect_count_ = 0;
            next_try_connect_time_ = 0.0;
            // Success returns the client to Running, clears the retry time and tells the native
            // side a reconnect has started.
            client_work_state_ = EWorkState.EWorkState_Running;
            ClientImport.startReconnect(local_client_id_);
        }
        catch (Exception e)
        {
            client_connect_ = null;
            writeLineLog(EGameLogLevel.EGameLogLevel_0, "reconnected {0} failed... {1}", ip_str_, e.ToString());

            // The client is closed with code 15 once a failure leaves the count above 12, which is
            // the 13th failure in a row.
            if (reconnect_count_ > 12)
            {
                HandleClientCloseCmd(local_client_id_, 15);
                closeGameClient();
            }
        }
        
    }

    public void sendRawMessage(string protocol_str, byte[] msg_data)
    {
        // Messages are silently dropped unless the client is in the Running state.
        if (client_work_state_ != EWorkState.EWorkState_Running)
        {
            return;
        }

        if (USE_NETSESSION)
        {
            Net.WriteRawMessage(protocol_str, msg_data);
            return;
        }

        try
        {
            if(client_connect_ ==null)
                return;
            NetworkStream streamP = client_connect_.GetStream();
            if (streamP == null)
                return;

            int protocol_id = ClientImport.getProtocolID(protocol_str);


            // Protocol ids must fit in 16 bits; an unknown id (negative) or a larger one drops the
            // message.
            if (protocol_id < 0 || protocol_id > 0xffff)
            {
                return;
            }

            UInt16 msg_id = (UInt16)protocol_id;

            // Frame layout: 4-byte length, 2-byte protocol id, payload. The length counts the id
            // and payload only, so a 10-byte payload gives length 12 and a 16-byte frame.
            int alloc_size = 2;
            if (msg_data != null)
            {
                alloc_size += msg_data.Length;
            }
            byte[] pack_data = new byte[4 + alloc_size];
            // BitConverter writes the length and id in the machine's byte order.
            System.Array.Copy(BitConverter.GetBytes(alloc_size), 0, pack_data, 0, sizeof(int));

            System.Array.Copy(BitConverter.GetBytes(msg_id), 0, pack_data, 4, sizeof(UInt16));
            if (msg_data != null && msg_data.Length > 0)
            {
                System.Array.Copy(msg_data, 0, pack_data, 6, (int)msg_data.Length);
            }

            // The length field and the rest of the frame are encoded in two separate calls, and
            // the frame is written only after both.
            ClientImport.encode(pack_data, 0, 4);
            ClientImport.encode(pack_data, 4, pack_data.Length - 4);
            streamP.Write(pack_data, 0, pack_data.Length);
        }
        catch (Exception e)
        {
            // The exception text is logged as it is, so braces inside it are harmless.
            writeLineLog(EGameLogLevel.EGameLogLevel_0, e.ToString());
        }

    }
}
