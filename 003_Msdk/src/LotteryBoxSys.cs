/*
 * Runs the treasure chest screen. On entry it builds the chest UI, and it keeps per-chest free
 * cooldowns, explore counts and gold/silver key counts up to date from server messages. It sends
 * open commands when a pull button is pressed. Explore counts and key counts are static, so
 * CheckShowRedTips can read them without an instance, and a reduced handler set stays registered
 * after ExitSys to keep them current. OnLottery records the chosen chest and pull size, which
 * HandleOpenTreasureChestCmd and the reward panel's repeat button later reuse.
 */
using System.Collections.Generic;
using System.Linq;
using static GameClient;
using UnityEngine;

public class LotteryBoxSys : SubSysBase, ILotteryBoxCallBack
{
    #region 界面和数据方面
    private LotteryBoxSysUI m_lotteryBoxSysUi;
    private LotteryBoxRewardPanel m_lotteryCardRewardPanel;

    /// <summary>
    /// 每个宝箱的免费CD时间，idx = id
    /// </summary>
    private Dictionary<int, long> m_freeCd = new Dictionary<int, long>();

    /// <summary>
    /// Accumulates frame time so that UpdateSys does its per-second work once per full second.
    /// </summary>
    private double m_timer;

    /// <summary>
    /// 每个宝箱是不是使用时间倒计时 idx = id
    /// </summary>
    private Dictionary<int, bool> m_usefreeCd = new Dictionary<int, bool>();

    /// <summary>
    /// 每个宝箱的探索总次数
    /// </summary>
    private static Dictionary<int, int> m_currentTimes;

    /// <summary>
    /// 金钥匙数量
    /// </summary>
    private static int m_goldKeyNum;

    /// <summary>
    /// 银钥匙数量
    /// </summary>
    private static int m_silverKeyNum;

    private List<LotteryBoxItemData> m_lotteryBoxItemDatas;

    /// <summary>
    /// Chest id and pull size of the last OnLottery call. They are read again when the reward
    /// arrives and when the reward panel's repeat button fires.
    /// </summary>
    private int m_curId;
    private bool m_curIsOne;

    /// <summary>
    /// Maps chest id to its position in the config list. This position selects the reward panel
    /// effect and the preview page offset. It is rebuilt in EnterSys and cleared in ExitSys.
    /// </summary>
    private Dictionary<int, int> m_boxId2Index = new Dictionary<int, int>();

    /// <summary>
    /// 查看更多，就是“预览”功能时显示的界面
    /// </summary>
    private ShowRewardCardPanel m_showRewardUI;
    #endregion

    public LotteryBoxSys() : base(ESubSys.LotteryBoxSys)
    {
        // Resets the shared static counts whenever an instance is built.
        m_currentTimes = new Dictionary<int, int>();
        RegisterHandlerWhenSysClose();
    }

    /// <summary>
    /// 检查该系统是否需要显示红点
    /// </summary>
    /// <returns></returns>
    public static bool CheckShowRedTips()
    {
        bool bRet = false;

        // Checks chests only when CheckOpen returns null for the treasure chest system.
        if (NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.LIMIT_TREASURE_CHEST) == null)
        {
            List<LotteryBoxItemData> list = LotteryBoxItemDataMap.GetDataList();
            if (list != null)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // A chest counts only if the player holds at least one of its key type and the
                    // server has reported its explore count. For example, limitTimes 5 with 3
                    // explores gives true, 5 with 5 gives false, and 0 gives true whatever the
                    // count.
                    if (GetKeyNumByKeyType(list[i].useKeyType) > 0 &&
                        m_currentTimes.ContainsKey(list[i].id))
                    {
                        if (list[i].limitTimes <= 0 ||
                            list[i].limitTimes > m_currentTimes[list[i].id])
                        {
                            bRet = true;
                            break;
                        }
                    }
                }
            }
        }

        return bRet;
    }

    /// <summary>
    /// Installs only the three handlers that update keys, counts and cooldowns. It is called again
    /// at the end of ExitSys, after base.ExitSys, so these messages keep arriving while the screen
    /// is closed.
    /// </summary>
    private void RegisterHandlerWhenSysClose()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);

        //这几个Handler需要单独写，在子系统退出之后需要保持通信
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleSendTreasureChestInfoCmd", delegate (FromServerData serverData){ HandleSendTreasureChestInfoCmd((STreasureChest)serverData.m_paraList[0] );}},
            {"HandleTreasureSysInfoCmd", delegate (FromServerData serverData){ HandleTreasureSysInfoCmd( (int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);}},
            {"HandleTreasureKeyChangeCmd", delegate (FromServerData serverData){ HandleTreasureKeyChangeCmd( (int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);}}
        };
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        // Replaces the reduced set with all five handlers. The open-result and coin handlers exist
        // only while the system is active.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {"HandleSendTreasureChestInfoCmd", delegate (FromServerData serverData){ HandleSendTreasureChestInfoCmd((STreasureChest)serverData.m_paraList[0] );}},
            {"HandleTreasureSysInfoCmd", delegate (FromServerData serverData){ HandleTreasureSysInfoCmd( (int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);}},
            {"HandleTreasureKeyChangeCmd", delegate (FromServerData serverData){ HandleTreasureKeyChangeCmd( (int)serverData.m_paraList[0], (int)serverData.m_paraList[1]);}},

            {"HandleOpenTreasureChestCmd", delegate (FromServerData serverData){ HandleOpenTreasureChestCmd( (List<PlayerReward>)serverData.m_paraList[0], (List<int>)serverData.m_paraList[1]);}},
            {"HandleTreasureCoinChangeCmd", delegate (FromServerData serverData){ HandleTreasureCoinChangeCmd( (int)serverData.m_paraList[0]);}}
        };
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // The UI is built only when this system is the target of the change and the config map is
        // loaded. Otherwise only the limit check and guide calls below run.
        if (changeSysPara != null && changeSysPara.m_targetSys == ESubSys.LotteryBoxSys)
        {
            LotteryBoxConfigDataMap configDataMap = TGLocalDataManager.getInstance().GetDataMap<LotteryBoxConfigDataMap>();
            if (configDataMap != null)
            {
                m_lotteryBoxSysUi = new LotteryBoxSysUI(this);

                LotteryBoxConfigData configData = configDataMap.GetData();
                if (configData != null)
                {
                    m_lotteryBoxSysUi.InitData(configData);
                }

                m_lotteryBoxItemDatas = LotteryBoxItemDataMap.GetDataList();
                if (m_lotteryBoxItemDatas != null)
                {
                    m_lotteryBoxSysUi.InitBoxData(m_lotteryBoxItemDatas);

                    for (int i = 0; i < m_lotteryBoxItemDatas.Count; i++)
                    {
                        m_usefreeCd[m_lotteryBoxItemDatas[i].id] = m_lotteryBoxItemDatas[i].useFreeCd;
                        // The index is the chest's position in the data list, so list order
                        // decides which reward effect and preview page a chest uses.
                        m_boxId2Index[m_lotteryBoxItemDatas[i].id] = i;
                    }
                }

                SUserPlayer player = EldaRaCore.GetIntance().player_;
                if (player != null)
                {
                    m_lotteryBoxSysUi.RefreshTCoin(player.treasure_coin_.ToString());
                }

                // The backflow tip shows only when backflow info exists, is_open is 1, logout days
                // reach level2Days, and goldexplore is still 0. HandleOpenTreasureChestCmd later
                // sets goldexplore to 1 and hides it.
                m_lotteryBoxSysUi.ShowBackflowTips(game_client_.backflow_info != null
                    && game_client_.backflow_info.is_open == 1
                    && game_client_.backflow_info.logout_days_ >= game_client_.backflow_info.level2Days
                    && game_client_.backflow_info.goldexplore == 0);

                // Issues the getTreasureSysInfo command after the UI exists, so the chest and key
                // handlers have widgets to refresh.
                EldaRaCore.HandleGMCmd("getTreasureSysInfo");
            }
            else
            {
                EldaRaCore.LogError(string.Format("LotteryBoxConfigDataMap is null?{0}", configDataMap == null));
            }
        }

        EldaRaCore.EnterCheckSys(ELimitSystemType.LIMIT_TREASURE_CHEST);
        GuideSys.GetInstance().CheckGuide(ESubSys.LotteryBoxSys, null, false);
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

        // Resetting to 0 rather than subtracting 1 discards the overshoot. A chest can therefore
        // tick slightly slower than real time.
        m_timer += Time.deltaTime;
        if (m_timer >= 1)
        {
            m_timer = 0;

            if (m_lotteryBoxSysUi != null)
            {
                // Iterates a snapshot of the keys so the loop can write m_freeCd[id] without
                // disturbing the enumeration.
                foreach (int id in m_freeCd.Keys.ToArray())
                {
                    if (!m_usefreeCd[id])
                    {
                        continue;
                    }

                    if (m_freeCd[id] > 0)
                    {
                        // Counts down by one second per tick. For example, 61 becomes 60, and the
                        // label shows the formatted remaining time.
                        m_freeCd[id]--;

                        m_lotteryBoxSysUi.RefreshTime(id, GetCdStr(m_freeCd[id]));
                    }
                    else
                    {
                        // At zero, the chest shows as free every second until the server sends a
                        // new cooldown.
                        m_lotteryBoxSysUi.RefreshForFree(id);
                        m_lotteryBoxSysUi.RefreshTime(id, string.Empty);
                    }
                }
            }
        }
    }

    public override void ExitSys()
    {
        // Clears only per-visit state. The static key and explore counts survive for
        // CheckShowRedTips.
        m_freeCd.Clear();
        m_usefreeCd.Clear();
        m_boxId2Index.Clear();

        if (m_lotteryCardRewardPanel != null)
        {
            m_lotteryCardRewardPanel.Destroy();
            m_lotteryCardRewardPanel = null;
        }

        if (m_lotteryBoxSysUi != null)
        {
            m_lotteryBoxSysUi.Destroy();
            m_lotteryBoxSysUi = null;
        }

        EldaRaCore.LeaveCheckSys(ELimitSystemType.LIMIT_TREASURE_CHEST);
        base.ExitSys();

        RegisterHandlerWhenSysClose();
    }

    /// <summary>
    /// 获取CD时间的文本
    /// </summary>
    /// <param name="cd">秒数</param>
    /// <returns></returns>
    private string GetCdStr(long cd)
    {
        string xx = string.Empty;
        // Casts the seconds to int before formatting, then wraps the result in a colour tag and
        // adds the "then free" suffix.
        xx = "[00ffff]" + PubMethod.GetRemainTimeFromSeconds((int)cd) + "[-]后免费";
        return xx;
    }

    /// <summary>
    /// 根据钥匙类型刷新数据
    /// </summary>
    /// <param name="keyType"></param>
    /// <param name="num"></param>
    private void RefreshDataByKey(ETreasureChestKeyType keyType, int num)
    {
        // Does nothing while the UI is closed, so key changes received then only update the static
        // counts.
        if (m_lotteryBoxSysUi != null)
        {
            LotteryBoxItemData data = null;
            for (int i = 0; i < m_lotteryBoxItemDatas.Count; i++)
            {
                if (m_lotteryBoxItemDatas[i].useKeyType == keyType)
                {
                    data = m_lotteryBoxItemDatas[i];

                    if (data != null)
                    {
                        LotteryBoxItemRefreshData refreshData = new LotteryBoxItemRefreshData();
                        // Reused for both lookups. Only reward_type_ is set, which is enough for
                        // PubMethod.GetIconNameAndAtlas to pick the cost icon.
                        PlayerReward pr = new PlayerReward();

                        string iconName;
                        UIAtlas iconAtlas;
                        string backGround;

                        CostInfo costInfo = GetCostInfo(data.id, true);
                        if (costInfo.type != ERewardType.REWARD_TYPE_NONE)
                        {
                            pr.reward_type_ = (byte)costInfo.type;

                            PubMethod.GetIconNameAndAtlas(pr, out iconName, out iconAtlas, out backGround);
                            refreshData.cost1Atlas = iconAtlas;
                            refreshData.cost1Icon = iconName;

                            // A key cost shows owned/needed, e.g. holding 2 keys with a cost of 1
                            // gives "2/1". A currency cost shows only the amount. Any other type
                            // leaves cost1Str null, so the label keeps its old text.
                            if (costInfo.type == data.costKeyType)
                            {
                                // num is the key count passed by the caller, not read again from
                                // the static fields.
                                refreshData.cost1Str = string.Format("{0}/{1}", num, costInfo.num);
                            }
                            else if (costInfo.type == data.costType)
                            {
                                refreshData.cost1Str = costInfo.num.ToString();
                            }
                        }

                        // Same steps for the ten pull, using cost10Value or costKey10Value.
                        costInfo = GetCostInfo(data.id, false);
                        if (costInfo.type != ERewardType.REWARD_TYPE_NONE)
                        {
                            pr.reward_type_ = (byte)costInfo.type;

                            PubMethod.GetIconNameAndAtlas(pr, out iconName, out iconAtlas, out backGround);
                            refreshData.cost10Atlas = iconAtlas;
                            refreshData.cost10Icon = iconName;

                            if (costInfo.type == data.costKeyType)
                            {
                                refreshData.cost10Str = string.Format("{0}/{1}", num, costInfo.num);
                            }
                            else if (costInfo.type == data.costType)
                            {
                                refreshData.cost10Str = costInfo.num.ToString();
                            }
                        }

                        m_lotteryBoxSysUi.RefreshBoxData(data.id, refreshData);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取一个钥匙的数量
    /// 暂时先只有两种钥匙而已，后面可能会更多
    /// </summary>
    /// <param name="keyType"></param>
    /// <returns></returns>
    private static int GetKeyNumByKeyType(ETreasureChestKeyType keyType)
    {
        int num = 0;
        if (keyType == ETreasureChestKeyType.KEY_TYPE_GOLD)
        {
            num = m_goldKeyNum;
        }
        else if (keyType == ETreasureChestKeyType.KEY_TYPE_SILVER)
        {
            num = m_silverKeyNum;
        }

        return num;
    }

    /// <summary>
    /// 获取指定类型的物品数量
    /// </summary>
    private int GetHasNumByKeyType(ERewardType type)
    {
        int num = 0;
        if (type == ERewardType.REWARD_TYPE_ITEM_GOLD_KEY)
        {
            num = m_goldKeyNum;
        }
        else if (type == ERewardType.REWARD_TYPE_ITEM_TSILVER_KEY)
        {
            num = m_silverKeyNum;
        }
        else if (type == ERewardType.REWARD_TYPE_GOLD)
        {
            SUserPlayer player = EldaRaCore.GetIntance().player_;
            if (player != null)
            {
                num = (int)player.money_;
            }
        }

        return num;
    }

    /// <summary>
    /// 这是一个宝箱的消耗信息
    /// </summary>
    private class CostInfo
    {
        public ERewardType type;
        public int num;

        public int times;
        public int limitTimes;

        public CostInfo()
        {
            type = ERewardType.REWARD_TYPE_NONE;
            num = 0;
            times = 0;
            limitTimes = 0;
        }
    }

    /// <summary>
    /// 根据id获取宝箱的消耗信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isOne">这个宝箱是不是一次探索</param>
    /// <returns></returns>
    private CostInfo GetCostInfo(int id, bool isOne)
    {
        CostInfo costInfo = new CostInfo();

        LotteryBoxItemData data = LotteryBoxItemDataMap.GetDataById(id);
        if (data != null)
        {
            ETimeLimitDiscountType discountType = data.useKeyType == ETreasureChestKeyType.KEY_TYPE_GOLD
                ? ETimeLimitDiscountType.TLDT_TREASURE_HUNTER_GOLD_DISCOUNT
                : ETimeLimitDiscountType.TLDT_TREASURE_HUNTER_SILVER_DISCOUNT;

            int hasNum = GetKeyNumByKeyType(data.useKeyType);
            int keyNum = isOne ? data.costKeyValue : data.costKey10Value;
            if (hasNum >= keyNum)
            {
                costInfo.type = data.costKeyType;
                costInfo.num = keyNum;
            }
            else
            {
                float discount = PubMethod.GetTimeLimtActiveDiscount(discountType);

                costInfo.type = data.costType;
                costInfo.num = isOne ? (int)(data.costValue * discount) : data.cost10Value;
            }

            // times is the pull size that OnLottery checks against the remaining limit.
            costInfo.times = isOne ? 1 : 10;
            costInfo.limitTimes = data.limitTimes;
        }

        return costInfo;
    }

    #region 来自协议的事件

    /// <summary>
    /// 寻宝系统，刷新单个宝箱的信息
    /// </summary>
    /// <param name="chest_info"></param>
    private void HandleSendTreasureChestInfoCmd(STreasureChest chest_info)
    {
        if (chest_info != null)
        {
            if (m_lotteryBoxSysUi != null)
            {
                LotteryBoxItemRefreshData refreshData = new LotteryBoxItemRefreshData();

                refreshData.currentTimes = chest_info.currnt_times_.ToString();

                string descriptionStr = string.Empty;
                // remain_ 3 shows a hint to explore 2 more times for an extra fragment, and
                // remain_ 1 shows that the next explore grants one. For 0 or less, the empty
                // string is skipped by LotteryBoxItemUI.Refresh, so the previous description
                // stays.
                if (chest_info.remain_ > 1)
                {
                    descriptionStr = string.Format("[85d8ff]探索[-]{0}[85d8ff]次后可额外获得古迹碎片[-]", chest_info.remain_ - 1);
                }
                else if (chest_info.remain_ == 1)
                {
                    descriptionStr = "[ffe957]探索必额外获得古迹碎片[-]";
                }

                refreshData.description = descriptionStr;

                m_lotteryBoxSysUi.RefreshBoxData(chest_info.chest_sid_, refreshData);
            }

            // Stored even when the UI is closed. This keeps CheckShowRedTips and the next visit's
            // cooldowns current.
            m_freeCd[chest_info.chest_sid_] = chest_info.remain_free_time_;
            m_currentTimes[chest_info.chest_sid_] = chest_info.currnt_times_;
        }
    }

    /// <summary>
    /// 寻宝系统，刷新登入时候的钥匙数量信息
    /// </summary>
    /// <param name="gold_key"></param>
    /// <param name="silver_key"></param>
    private void HandleTreasureSysInfoCmd(int gold_key, int silver_key)
    {
        m_goldKeyNum = gold_key;
        m_silverKeyNum = silver_key;

        // Each refresh covers every chest that uses that key type.
        RefreshDataByKey(ETreasureChestKeyType.KEY_TYPE_GOLD, m_goldKeyNum);
        RefreshDataByKey(ETreasureChestKeyType.KEY_TYPE_SILVER, m_silverKeyNum);
    }

    /// <summary>
    /// 寻宝系统，有钥匙数量变化的通知
    /// </summary>
    /// <param name="key_type"></param>
    /// <param name="num"></param>
    private void HandleTreasureKeyChangeCmd(int key_type, int num)
    {
        // Server key type 1 is gold and 2 is silver. Any other value changes neither count, but
        // the refresh still runs with the cast type.
        if (key_type == 1)
        {
            m_goldKeyNum = num;
        }
        else if (key_type == 2)
        {
            m_silverKeyNum = num;
        }

        RefreshDataByKey((ETreasureChestKeyType)key_type, num);
    }

    /// <summary>
    /// 打开宝箱的奖励
    /// </summary>
    /// <param name="rewards"></param>
    /// <param name="reward_size"></param>
    private void HandleOpenTreasureChestCmd(List<PlayerReward> rewards, List<int> reward_size)
    {
        if (rewards != null && rewards.Count > 0)
        {
            if (m_lotteryCardRewardPanel == null)
            {
                // Created on the first result and reused until DET_OK destroys it.
                m_lotteryCardRewardPanel = new LotteryBoxRewardPanel(m_lotteryBoxSysUi.gameObject, OnUIEvent,
                    "LotteryBoxSys/LotteryBoxRewardPanel");
            }

            LotteryCardRewardPanel.RewardPanelData rewardPanelData = new LotteryCardRewardPanel.RewardPanelData();
            for (int i = 0; i < rewards.Count; i++)
            {
                LotteryCardRewardPanel.RewardBoxData box = new LotteryCardRewardPanel.RewardBoxData();
                box.ItemNormalData = PubMethod.GetItemNormalData(rewards[i], false, "Plan1");

                //特殊显示筛选，要 特式效果的有：装备，钥匙，保底物品（循环使用）
                if (rewards[i].reward_type_ == (byte)ERewardType.REWARD_TYPE_ITEM)
                {

                    ItemData itemData = game_client_.getItemData((ushort)rewards[i].reward_id_);
                    // Items get the special effect only when their quality qualifies, and lottery
                    // items always do.
                    box.IsNeedSpecialShow = itemData != null && PubMethod.IsNeedSpecialShow(itemData.sitem_data_.quality_level_);
                }
                else if (rewards[i].reward_type_ == (byte)ERewardType.REWARD_TYPE_LOTTERY_ITEM)
                {
                    box.IsNeedSpecialShow = true;
                }
                else
                {
                    box.IsNeedSpecialShow = false;
                }

                rewardPanelData.rewardBoxList.Add(box);
            }

            //还需要宝箱的消耗信息
            CostInfo costInfo = GetCostInfo(m_curId, m_curIsOne);
            if (costInfo.type != ERewardType.REWARD_TYPE_NONE)
            {
                string iconName;
                UIAtlas iconAtlas;
                string backGround;
                PubMethod.GetIconNameAndAtlas(new PlayerReward() { reward_type_ = (byte)costInfo.type }, out iconName, out iconAtlas, out backGround);

                rewardPanelData.UseAtlas = iconAtlas;
                rewardPanelData.AgainCostSprite = iconName;
                rewardPanelData.AgainCost = costInfo.num.ToString();
            }
            rewardPanelData.AgainText = m_curIsOne ? "探索1次" : "探索10次";

            int boxIndex = 0;
            // Falls back to effect 0 when the chest id has no recorded index.
            if (m_boxId2Index.ContainsKey(m_curId))
            {
                boxIndex = m_boxId2Index[m_curId];
            }

            m_lotteryCardRewardPanel.SetBox(boxIndex);
            m_lotteryCardRewardPanel.ShowReward(rewardPanelData);

            //播放音效
            string soundPath = m_curIsOne ? "Sound_LotteryBox_One" : "Sound_LotteryBox_Ten";
            PubMethod.PlaySound(soundPath);

            //如果是咕咕果实的回归送钥匙，直接屏蔽
            if (m_curId == 2 && m_curIsOne == false)
            {
                if (game_client_.backflow_info != null)
                {
                    game_client_.backflow_info.goldexplore = 1;
                }
                m_lotteryBoxSysUi.ShowBackflowTips(false);
            }
        }

        //刷新钥匙（可能会显示消耗也变了）
        RefreshDataByKey(ETreasureChestKeyType.KEY_TYPE_GOLD, m_goldKeyNum);
        RefreshDataByKey(ETreasureChestKeyType.KEY_TYPE_SILVER, m_silverKeyNum);
    }

    /// <summary>
    /// 寻宝币变化
    /// </summary>
    /// <param name="coin"></param>
    private void HandleTreasureCoinChangeCmd(int coin)
    {
        if (m_lotteryBoxSysUi != null)
        {
            m_lotteryBoxSysUi.RefreshTCoin(coin.ToString());
        }
    }
    #endregion

    #region 来自宝箱界面的操作

    private void OnUIEvent(DialogEventType eventType)
    {
        if (eventType == DialogEventType.LeftBtn)
        {
            // LeftBtn repeats the last pull with the same chest and size. DET_OK closes the reward
            // panel.
            OnLottery(m_curId, m_curIsOne);
        }
        else if (eventType == DialogEventType.DET_OK)
        {
            if (m_lotteryCardRewardPanel != null)
            {
                m_lotteryCardRewardPanel.Destroy();
                m_lotteryCardRewardPanel = null;
            }
        }
    }

    /// <summary>
    /// 翻牌，探索
    /// </summary>
    /// <param name="id"></param>
    /// <param name="isOne">其实这个参数是不需要传的，翻牌1次还是10次点击的是不同的按钮</param>
    public void OnLottery(int id, bool isOne)
    {
        // Stored before any check, so a later reward message and the repeat button refer to this
        // chest and size.
        m_curId = id;
        m_curIsOne = isOne;

        CostInfo costInfo = GetCostInfo(m_curId, m_curIsOne);

        int useTimes = 0;
        if (m_currentTimes.ContainsKey(id))
        {
            useTimes = m_currentTimes[id];
        }

        //先判断一开始能不能探索
        if (costInfo.limitTimes <= 0 || costInfo.limitTimes - useTimes >= costInfo.times)
        {
            // A chest on the free cooldown path whose countdown has reached zero opens without any
            // cost check.
            if (m_usefreeCd[id] && m_freeCd.ContainsKey(id) && m_freeCd[id] <= 0)
            {
                EldaRaCore.HandleGMCmd(string.Format("openTreasureChest {0} {1}", id, isOne ? 1 : 10));
            }
            else if (costInfo.type != ERewardType.REWARD_TYPE_NONE)
            {
                ETipWindownType tipType = ETipWindownType.None;
                int hasNum = GetHasNumByKeyType(costInfo.type);

                // Only a gold shortage raises a tip. Any other shortage returns without sending a
                // command or showing a message.
                if (hasNum >= costInfo.num)
                {
                    EldaRaCore.HandleGMCmd(string.Format("openTreasureChest {0} {1}", id, isOne ? 1 : 10));
                }
                else if (costInfo.type == ERewardType.REWARD_TYPE_GOLD)
                {
                    tipType = ETipWindownType.DiamondLack;
                }

                if (tipType != ETipWindownType.None)
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(tipType, string.Empty, "取 消", "前 往");
                }
            }
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("可用次数不足");
        }
    }

    /// <summary>
    /// 跳转商店
    /// </summary>
    public void OnGoShop()
    {
        // Requests a switch to the mall's diamond shop through the event manager rather than
        // calling it directly.
        ChangeSysPara para = new ChangeSysPara(true, ESubSys.MallSys, (int)EMallType.MT_DIAMOND_SHOP);
        GameEvent evt = new GameEvent()
        {
            EvtType = EventMainType.ChangeSys,
            Para = para
        };
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// 回到上个系统
    /// </summary>
    public void OnBack()
    {
        PubMethod.NormalBackToLastSysCall();
    }

    #endregion

    #region 预览

    public void OnPreview(int id)
    {
        // Ids without a recorded index, which includes any id after ExitSys clears the map, do
        // nothing.
        if (m_boxId2Index != null && m_boxId2Index.ContainsKey(id))
        {
            if (m_showRewardUI == null)
            {
                // Created once and kept for later previews.
                m_showRewardUI = new ShowRewardCardPanel();
            }

            // Preview pages start at FirstRechargeReward in chest order, so the box index is added
            // as an offset.
            m_showRewardUI.showUI((ShowRewardPanelType)((int)ShowRewardPanelType.FirstRechargeReward + m_boxId2Index[id]), false);
        }
    }

    #endregion
}
