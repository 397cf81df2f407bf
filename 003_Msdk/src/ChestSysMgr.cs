/*
 * Singleton that keeps senior chest state from server messages and drives the chest window. The
 * first getInstance registers it for server events. A "handleSeniorChestData" message fills the
 * shared ChestData, and a reward reply shows the rewards and lowers the local open count; both
 * refresh the window only if it already exists. Enter creates the window on first use, passes it
 * the same ChestData object, and restarts a one-second repeating timer that counts m_endTime down
 * and feeds it to the window. Destory releases the window and the timer.
 */
using UnityEngine;

public class ChestData
{
    public int costID;
    public int openNum;
    public ChestCostData chestCost;

    /// <summary>
    /// Set by UIChestSys.refreshState; true when the player's balance in the cost currency is at
    /// least the cost.
    /// </summary>
    public bool isOpen;

    public int groupID;

    public int MaxNum;
    /// <summary>
    /// Toggled by the checkbox in the confirmation dialog; when true, opening sends the buy command
    /// without asking.
    /// </summary>
    public bool isNotShowDialog = false;
}

public class ChestSysMgr : IEventHandler, IVarietyStoreCall
{

    private ChestData m_chestData = new ChestData();
    /// <summary>
    /// Treated as seconds remaining: Update subtracts one per tick and the window formats it with
    /// TimeSpan.FromSeconds.
    /// </summary>
    private long m_endTime = 0;
    private float timer = 0;
    /// <summary>
    /// Set by Enter; once true, haveReward reports false.
    /// </summary>
    private bool isopen = false;


    private UIChestSys m_chestUI = null;
    private int m_timeID;

    private static ChestSysMgr _instance = null;
    /// <summary>
    /// Private, so registration with the event manager happens only through the first getInstance
    /// call.
    /// </summary>
    private ChestSysMgr()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }
    public static ChestSysMgr getInstance()
    {
        if (_instance == null)
        {
            _instance = new ChestSysMgr();
        }
        return _instance;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = (FromServerData)evt.Para;
            if (data.m_cmd == "handleSeniorChestData")
            {
                return true;
            }
            else if (data.m_cmd == "HandleChestRewardCmd")
            {
                return true;
            }
        }
        return false;
    }
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = evt.Para as FromServerData;
            if (data.m_cmd == "handleSeniorChestData")
            {
                // Parameter layout: [0] cost id, which is also used as the reward pool group id,
                // [1] remaining opens, [2] remaining seconds, [3] maximum opens, which is read
                // only when present.
                m_chestData.costID = (int)data.m_paraList[0];
                m_chestData.groupID = m_chestData.costID;
                m_chestData.openNum = (int)data.m_paraList[1];
                m_endTime = (long)data.m_paraList[2];

                if (data.m_paraList.Count > 3)
                {
                    m_chestData.MaxNum = (int)data.m_paraList[3];
                }

                m_chestData.chestCost = ChestCostDataMap.getDataById(m_chestData.costID);

                // If the window does not exist yet, the data is only stored and shown on the next
                // Enter.
                if (m_chestUI != null)
                {
                    Enter();
                }

            }
            else if (data.m_cmd == "HandleChestRewardCmd")
            {
                // A first parameter of -1 means no reward: nothing is shown and the open count
                // stays; otherwise [1] holds the reward list and one open is used up locally.
                if ((int)data.m_paraList[0] != -1)
                {
                    System.Collections.Generic.List<GameClient.PlayerReward> lst = (System.Collections.Generic.List<GameClient.PlayerReward>)data.m_paraList[1];
                    if(lst!=null)
                    { 
                        RewardBoxDialogUIMgr.GetInstance().ShowDialog(lst, false);
                    }
                    m_chestData.openNum--;
                }
                if (m_chestUI != null)
                {
                    Enter();
                }
            }
        }
        return false;
    }
    public void OnClickGoBtn(GameObject go)
    {

    }

    public void Enter()
    {

        timer = 1f;
        m_chestData.chestCost = ChestCostDataMap.getDataById(m_chestData.costID);

        GameObject uiCameraGo = EldaRaCore.GetIntance().GetUICameraGO();

        if (m_chestUI == null)
        {
            // The window is created once and reused on later Enter calls.
            GameObject chestUIGO = PubMethod.GetInstanceGObyPath("ChestSys/ChestSys", uiCameraGo);
            if ( null != uiCameraGo)
            {
                m_chestUI = new UIChestSys(chestUIGO.transform, uiCameraGo.transform);
            }
        }
        m_chestUI.setData(m_chestData);
         
        isopen = true;
        // The previous timer is killed first so repeated Enter calls do not stack several
        // countdowns.
        if (m_timeID != 0)
        {
            TimerHelper.KillTimer(m_timeID);
        }
        m_timeID = TimerHelper.SetRepeatTimer(Update, 1f);
    }
    void Update()
    {
        if (m_chestUI != null)
        {
            // Example: 90 becomes 89 on this tick and reaches 0 after 90 ticks, then stays at 0.
            m_endTime = Mathf.Max((int)m_endTime - 1, 0);
            m_chestUI.update((int)m_endTime);
        }
    }

    public void Hide() 
    {

        if (m_chestUI == null)
        {
            return;
        }
        m_chestUI.Hide(); 
    }

    public bool opened()
    {
        // True while any countdown seconds remain.
        return m_endTime > 0;
    }

    /// <summary>
    /// Uses strict greater-than: with a cost of 100 diamonds and exactly 100 diamonds held, this
    /// returns false, while refreshState counts the same balance as affordable.
    /// </summary>
    public bool haveReward()
    {
        if (isopen)
        {
            return false;
        }
        if (m_chestData.chestCost == null)
        {
            return false;
        }
        if (m_chestData.chestCost.rewardType == GameClient.ECostType.ECostType_DIAMOND && 
            GameClient.game_client_.player_.money_ > m_chestData.chestCost.num && 
            m_chestData.openNum > 0)
        {
            return true;
        }
        if (m_chestData.chestCost.rewardType == GameClient.ECostType.ECostType_COIN && 
            GameClient.game_client_.player_.coin_ > m_chestData.chestCost.num && 
            m_chestData.openNum > 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns early when no window exists, so in that case the timer is not killed here.
    /// </summary>
    public void Destory()
    {
        if (m_chestUI == null)
        {
            return;
        }
        m_chestUI.Destory();
        m_chestUI = null;

        TimerHelper.KillTimer(m_timeID);
        m_timeID = 0;
    }

}
