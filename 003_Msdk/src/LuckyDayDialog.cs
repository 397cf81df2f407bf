/*
 * Runs a daily lucky-card draw for one activity type at a time. It reads the local client's draw
 * state from GameClient, turns it into eight per-card records and hands them to a LuckyDayDialogUI
 * that it creates and destroys. Show picks the activity and either renders at once or first sends
 * status requests, and a later server refresh event re-renders. A draw goes wash, then a cell
 * click that sends the reward request and stores the pick in rewardIndex and currentItem, then a
 * refresh that animates the picked card and the others and shows the reward box. Server open flags
 * for each activity are cached in m_isOpen.
 */
using static GameClient;
using ProtoTable;
using UnityEngine;
using Network;
using GCGame;
using GCGame.Table;
using Scripts.UI;

public class LuckyDayDialog : IEventHandler,ILuckDayCall
{
    /// <summary>
    /// Number of cards. It sizes the drop arrays passed to getSerialLuckActInfo and bounds the card
    /// loops in the UI classes, which look up holders LuckItem0 to LuckItem7.
    /// </summary>
    public const int MaxNum = 8;

    private static LuckyDayDialog instance;

    private LuckyDayDialog()
    {
        // -1 means no card pick is pending; OnClickCell sets it to a card position and the refresh
        // handler resets it.
        rewardIndex = -1;
        m_isOpen = new System.Collections.Generic.Dictionary<int, bool>();
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    /// <summary>
    /// Created lazily on first read and then reused, so the constructor's FromServer handler
    /// registration happens once.
    /// </summary>
    public static LuckyDayDialog Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new LuckyDayDialog();
            }
            return instance;
        }
    }
 
    private LuckyDayDialogUI m_viewInstance;

    /// <summary>
    /// Set to true only when the wash animation completes. OnClickCell ignores clicks until then,
    /// and while it is true SetData gives unreceived cards model 1.
    /// </summary>
    private bool isAfterWashing;

    /// <summary>
    /// Sends status and display requests through GM commands for both lucky-day activity types,
    /// whichever one is shown; HandleMessage re-renders when handleRefreshLuckActivity arrives.
    /// </summary>
    public void SendRequestLuckStatusCmd()
    {
        EldaRaCore.HandleGMCmd("requestLuckStatus " + (int)ActivityType.PILOT_LUCKY_DAY);
        EldaRaCore.HandleGMCmd("requestLuckStatus " + (int)ActivityType.PILOT_LUCKY_DAY_CS);
        EldaRaCore.HandleGMCmd("showLuck 0 " + (int)ActivityType.PILOT_LUCKY_DAY);
        EldaRaCore.HandleGMCmd("showLuck 0 " + (int)ActivityType.PILOT_LUCKY_DAY_CS);
    }

    /// <summary>
    /// Drawing is allowed only while nothing has been received today for the current activity.
    /// </summary>
    public bool CanWashTody
    {
        get { return !HasRecievedTody; }
    }

    public bool HasRecievedTody
    {
        get
        {
            return GetHasRecievedTodyByType(m_curActivityType);
        }

    }

    /// <summary>
    /// Builds one record per position 0 to MaxNum-1 from drop_order. Position i holds the reward
    /// for drop id drop_order[i] and is flagged as revealed when that id sits before cur_step in
    /// the order. If getLuckRewardInfo returns null, the record keeps LuckReward's default reward
    /// fields. Keys are the positions, so callers look cards up by byte index.
    /// </summary>
    public System.Collections.Generic.Dictionary<byte,LuckReward> GetLuckDayReward(ActivityType activityType )
    {
        System.Collections.Generic.Dictionary<byte, LuckReward> dic = new System.Collections.Generic.Dictionary<byte, LuckReward>();

        byte curRewardTodyCount = 0;
        byte curCanRewardTodyCount = 0;
        byte cur_step = 0;
        int[] drop_list = new int[MaxNum];
        int[] drop_order = new int[MaxNum];
        GameClient.getSerialLuckActInfo(GameClient.game_client_.local_client_id_, (int)activityType, ref curRewardTodyCount, ref curCanRewardTodyCount, ref cur_step, drop_list, drop_order);



        for (int i = 0; i < drop_order.Length; i++)
        {
            LuckReward reward = new LuckReward();
            reward.item_pos_ = (byte)i;

            PlayerReward rewarightReward = GameClient.getLuckRewardInfo(GameClient.game_client_.local_client_id_, (int)activityType, drop_order[i]);
            if (rewarightReward != null)
            {
                reward.reward_id_ = rewarightReward.reward_id_;
                reward.reward_type_ = rewarightReward.reward_type_;
                reward.reward_count_ = rewarightReward.reward_count_;
            }
           
            reward.show_flag_ = GetShowFlag(drop_order[i], cur_step,drop_order);
            dic.Add((byte)i, reward);
        }

        return dic;
    }

    /// <summary>
    /// Returns 1 when the first index holding drop_id is below cur_step. Example: with drop_order
    /// {5,3,...} and cur_step 1, id 5 is at index 0 &lt; 1 and gets flag 1; id 3 is at index 1 and
    /// gets flag 0. With duplicate ids, the first occurrence decides for every copy.
    /// </summary>
    private byte GetShowFlag(int drop_id ,byte cur_step,int [] drop_order)
    {
        byte show = 0;

        for (int i = 0; i < drop_order.Length; i++)
        {
            if (drop_order[i]==drop_id && i<cur_step)
            {
                show = 1;
                break;
            }
        }

        return show;
    }

    /// <summary>
    /// True once today's received count is at least 1. Each call queries GameClient again, so the
    /// result reflects the latest refresh.
    /// </summary>
    public bool GetHasRecievedTodyByType(ActivityType activityType)
    {
        byte curRewardTodyCount = 0;
        byte curCanRewardTodyCount = 0;
        byte cur_step = 0;
        int[] drop_list = new int[MaxNum];
        int[] drop_order = new int[MaxNum];
        GameClient.getSerialLuckActInfo(GameClient.game_client_.local_client_id_, (int)activityType, ref curRewardTodyCount, ref curCanRewardTodyCount, ref cur_step, drop_list, drop_order);
        if (curRewardTodyCount >= 1)
        {
            return true;
        }
        return false;

    }

    private int rewardIndex;
    private GameObject currentItem;

    /// <summary>
    /// Any previous view is destroyed first, so at most one dialog exists. Pick state is reset
    /// before the dialog either renders now or waits for a refresh.
    /// </summary>
    public void Show(ActivityType activityType)
    {
        m_curActivityType = activityType;
        if (m_viewInstance != null)
        {
            m_viewInstance.Destroy();
        }
        m_viewInstance = new LuckyDayDialogUI(this);
        isAfterWashing = false;
        rewardIndex = -1;
        currentItem = null;
        if (!ReSendRequestLuckStatusCmd())
        {
            SetData();
        }
    }

    /// <summary>
    /// A return value of 0 from getSerialLuckActInfo sends the status requests and returns true, so
    /// Show skips rendering until the refresh event. Any other return value lets Show render from
    /// the current state.
    /// </summary>
    private bool ReSendRequestLuckStatusCmd()
    {

        byte curRewardTodyCount = 0;
        byte curCanRewardTodyCount = 0;
        byte cur_step = 0;
        int[] drop_list = new int[MaxNum];
        int[] drop_order = new int[MaxNum];
        int retValue = GameClient.getSerialLuckActInfo(GameClient.game_client_.local_client_id_, (int)m_curActivityType, ref curRewardTodyCount, ref curCanRewardTodyCount, ref cur_step, drop_list, drop_order);
        if (retValue == 0)
        {
            SendRequestLuckStatusCmd();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing when there is no view. Card models: while no pick is pending, received cards
    /// get 2 and the rest get 1 after a wash or 0 before one; while a pick is pending, every card
    /// gets 0. Example: rewardIndex -1, isAfterWashing true and flag 0 give model 1.
    /// </summary>
    public void SetData()
    {
        if (m_viewInstance != null)
        {
            System.Collections.Generic.List<LuckDayRewardItemData> datas = new System.Collections.Generic.List<LuckDayRewardItemData>();

            System.Collections.Generic.Dictionary<byte,LuckReward> rewards = GetLuckDayReward(m_curActivityType);
            // Looping by Count with TryGetValue relies on the keys being 0 to Count-1, as
            // GetLuckDayReward builds them.
            for (int i = 0; i < rewards.Count; i++)
            {
                LuckReward reward;
                if(rewards.TryGetValue((byte)i, out reward))
                {
                    LuckDayRewardItemData data=new LuckDayRewardItemData();
                    data.position= reward.item_pos_;
                    data.recieved= reward.show_flag_==1;
                    PlayerReward rewarightReward = new PlayerReward();
                    rewarightReward.reward_id_ = reward.reward_id_;
                    rewarightReward.reward_type_ = (byte)(reward.reward_type_);
                    rewarightReward.reward_count_ = reward.reward_count_;
                    data.ItemNormalData=PubMethod.GetItemNormalData(rewarightReward,false,"Plan1");
                    if(rewardIndex==-1)
                    {
                        data.model = data.recieved ? 2 : (isAfterWashing ? 1 : 0);
                    }
                    else
                    {
                        data.model = 0;
                    }
                    datas.Add(data);
                }
            }


            m_viewInstance.SetData(datas);
        }
    }

    public void ClearCheck()
    {
        if (m_viewInstance != null)
        {
            m_viewInstance.ClearCheck();
        }
    }

    public void Enable(bool enable)
    {
        if (m_viewInstance != null)
        {
            m_viewInstance.Enable(enable);
        }
    }

    private System.Collections.Generic.Dictionary<int, bool> m_isOpen ;
    private ActivityType m_curActivityType;

    /// <summary>
    /// False for any activity id that no open-flag event has named yet.
    /// </summary>
    public bool opened(ActivityType activityType)
    {
        return m_isOpen.ContainsKey((int)activityType) && m_isOpen[(int)activityType];
    }

    public bool haveReward(ActivityType activityType)
    {
        return !GetHasRecievedTodyByType(activityType);
    }
    
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = (FromServerData)evt.Para;
            // On refresh the dialog re-renders. If a pick is pending, SetData has just drawn every
            // card as model 0, and ClearCheck then switches all cards to the model1 look before
            // the reveal animations.
            if (data.m_cmd == "handleRefreshLuckActivity")
            {
                if (m_viewInstance != null)
                {
                    SetData();
                    if (rewardIndex != -1)
                    {
                        ClearCheck();
                        // The picked position and a fresh reward snapshot are captured here
                        // because rewardIndex is reset before the closures run.
                        int rewardIdTemp = rewardIndex;
                        System.Collections.Generic.List<PlayerReward> rewardsTemp = new System.Collections.Generic.List<PlayerReward>();
                        System.Collections.Generic.Dictionary<byte, LuckReward> rewards = GetLuckDayReward(m_curActivityType);


                        // Plays the picked card first. When it finishes, the other cards play, and
                        // only after the last of them finishes is the picked position's reward
                        // shown in the reward box.
                        m_viewInstance.PlayItem(currentItem, new EventDelegate(() =>
                        {
                            if (m_viewInstance != null)
                            {
                                m_viewInstance.PlyaListItemExceptOne(currentItem, new EventDelegate(() =>
                                  {
                                      if ((rewards != null) && (rewards.ContainsKey((byte)rewardIdTemp)))
                                      {
                                          PlayerReward roleReward = new PlayerReward();
                                          roleReward.reward_id_ = rewards[(byte)rewardIdTemp].reward_id_;
                                          roleReward.reward_type_ = (byte)(rewards[(byte)rewardIdTemp].reward_type_);
                                          roleReward.reward_count_ = rewards[(byte)rewardIdTemp].reward_count_;
                                          rewardsTemp.Add(roleReward);
                                          RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewardsTemp, false, null, "Plan1", false, false);
                                      }
                                      currentItem = null;

                                  }), GetHideList(false));

                                // These run as soon as the other cards' animation starts, not when
                                // it ends. SetData runs while isAfterWashing is still true, so
                                // unreceived cards get model 1 and received ones model 2. Clearing
                                // isAfterWashing afterwards blocks clicks until the next wash.
                                rewardIndex = -1;
                                SetData();
                                isAfterWashing = false;
                            }
                        }), false);
                    }
                }
                return true;
            }
            else if (data.m_cmd == "handleSetLuckActivityOpenFlag")
            {
                // Parameter 0 is the activity id and parameter 1 its state. A state of 1 or more
                // marks the activity open, and each later event for the same id overwrites it.
                int activityId = (int)data.m_paraList[0];
                byte state = (byte)data.m_paraList[1];
                m_isOpen[activityId] = state >= 1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true only for refresh events from the server.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = (FromServerData)evt.Para;
            return data.m_cmd == "handleRefreshLuckActivity";
        }
        return false;
    }

    /// <summary>
    /// Nulling the view turns later view calls into no-ops and makes pending animation callbacks
    /// skip their work.
    /// </summary>
    public void Destroy()
    {
        if (m_viewInstance != null)
        {
            m_viewInstance.Destroy();
            m_viewInstance = null;
        }

    }

    public void OnCloseBtn(GameObject go)
    {
        Destroy();
    }

    /// <summary>
    /// With hide true, lists positions whose reveal flag is 1. With hide false, lists every
    /// position; the refresh handler uses that so every card except the picked one plays.
    /// </summary>
    private System.Collections.Generic.List<int> GetHideList(bool hide = true)
    {
        System.Collections.Generic.Dictionary<byte, LuckReward> rewards = GetLuckDayReward(m_curActivityType);
        System.Collections.Generic.List<int> results = new System.Collections.Generic.List<int>();
        for (int i = 0; i < rewards.Count; i++)
        {
            LuckReward reward;

            if (rewards.TryGetValue((byte)i, out reward))
            {
                if (hide)
                {
                    if (reward.show_flag_ == 1)
                    {
                        results.Add(reward.item_pos_);
                    }
                }
                else
                {
                    results.Add(reward.item_pos_);
                }
                
            }
        }
        return results;
    }

    /// <summary>
    /// When drawing is allowed, cards switch to the model1 look, pick state is reset and the wash
    /// plays. Only its completion sets isAfterWashing, which enables clicks. The completion checks
    /// the view because the dialog may be closed during the animation.
    /// </summary>
    public void OnWashBtn(GameObject go)
    {


       
        if (CanWashTody)
        {
            ClearCheck();

            rewardIndex = -1;
            isAfterWashing = false;

            System.Collections.Generic.List<int> lst = new System.Collections.Generic.List<int>();

            if (m_viewInstance != null)
            {
                m_viewInstance.SetItemVisable(lst, false);

                m_viewInstance.PlayWash(new EventDelegate(() =>
                {
                    if (m_viewInstance == null)
                    {
                        return;
                    }
                    m_viewInstance.SetItemVisable(lst, true);
                    isAfterWashing = true;

                }));
            }
        }
        else
        {
         
      
            // Otherwise a flash message is shown, with the text chosen by HasRecievedTody.
            PublicDialogSys.GetInstance().ShowFlashDialog(HasRecievedTody ? "今天的奖励没有那么多了，明天再来看看吧！" : "快去翻牌领奖吧！");
            
        }

    }

    /// <summary>
    /// Accepts a click only on a card showing model1 and only after a wash. The index is the last
    /// character of the cell name, so LuckItem3 gives 3; this works because positions are single
    /// digits below MaxNum.
    /// </summary>
    public void OnClickCell(GameObject cell)
    {
        if (cell.transform.FindChild("model1").gameObject.activeSelf == false)
        {
            return;
        }


        if (isAfterWashing == false)
        {
            return;
        }
        string indexStr = cell.name.Substring(cell.name.Length - 1, 1);
        int indexInt;
        if (rewardIndex == -1 && int.TryParse(indexStr, out indexInt))
        {
            rewardIndex = indexInt;
            EldaRaCore.HandleGMCmd(string.Format("getLuckReward {0} {1}", indexStr, (int)m_curActivityType));
        }

        // The request is sent only while no pick is pending, and the first picked cell stays the
        // one animated until the reveal clears it.
        if (currentItem != null)
        {
            return;
        }
        currentItem = cell;

    }
}
