/*
 * Singleton controller for the points lottery. Show builds the UI once, registers for server
 * events and asks the server for the reward list, keeping the UI hidden until that list arrives
 * and RefreshUI shows it. A lottery click checks the player's points against the configured cost
 * and sends the draw command. The server reply gives a one-based reward index that starts the UI's
 * spinning animation. Coin changes that arrive during the animation are deferred, and when the
 * animation ends the drawn reward is shown in a reward box.
 */
using UnityEngine;
using Carriage.UIBasicInterface.View;
using System.Collections.Generic;

public class PointLotteryDialog : IEventHandler, IPointLotteryDialogCallBack
{
    private static PointLotteryDialog m_instance = null;
    private PointLotteryDialogUI m_pointLotteryUI = null;
    private int m_rewardIndex = 0;
    private List<GameClient.PlayerReward> m_rewardList = null;
    private bool m_isLotteryRunning = false;
    /// <summary>
    /// Set when a coin change arrives mid-animation. Refreshing then would call the UI's Show,
    /// which stops all coroutines on the panel and would cut the lottery animation short.
    /// </summary>
    private bool m_isRefreshPending = false;

    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        bool isHandle = true;
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = evt.Para as FromServerData;
            if (data.m_cmd == "handleDungeonLotteryRsp")
            {
                // The index is one-based: 0 or less means the draw was refused. For example, 3
                // spins to slot 2 and later shows m_rewardList[2].
                m_rewardIndex = (int)data.m_paraList[0];
                EldaRaCore.Log("m_rewardIndex = " + m_rewardIndex);
                if (m_rewardIndex <= 0)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("积分不足");
                }
                else
                {
                    m_isLotteryRunning = true;
                    m_pointLotteryUI.StartLottery(m_rewardIndex-1);
                }
            }
            else if (data.m_cmd == "handleDungeonShowLotteryRsp")
            {
                // The reward list is taken from the second parameter; its arrival is what first
                // makes the dialog visible, through RefreshUI.
                m_rewardList = data.m_paraList[1] as List<GameClient.PlayerReward>;
                RefreshUI();
            }
            else if (data.m_cmd == "handleDungeonLotteryCoinChange")
            {
                if (m_isLotteryRunning)
                {
                    m_isRefreshPending = true;
                }
                else
                {
                    RefreshUI();
                }
            }
        }
        return isHandle;
    }

    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        // Claims every event, so HandleMessage is asked about all FromServer events and filters
        // them by command name.
        return true;
    }

    #region IPointLotteryDialogCallBack
    void IPointLotteryDialogCallBack.OnLotteryClick()
    {
        int cost = (int)GameClient.game_client_.getGlobalVar("GV_DungeonLotteryCost");
        long havePoint = GameClient.game_client_.player_.dungeon_lottery_coin;
        // Checked on the client before sending. For example, with a cost of 50 and 30 points the
        // command is not sent and only the flash message appears.
        if (havePoint >= cost)
        {
            EldaRaCore.HandleGMCmd("dungeon_lottery");
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("积分不足");
        }

    }

    void IPointLotteryDialogCallBack.OnCloseClick()
    {
        Destroy();
    }

    void IPointLotteryDialogCallBack.OnLotteryShowFinish()
    {
        // Clears the running flag first so the deferred refresh can run, then applies any coin
        // change that arrived during the animation.
        m_isLotteryRunning = false;
        if (m_isRefreshPending)
        {
            m_isRefreshPending = false;
            RefreshUI();
        }
        if (m_rewardList != null && m_rewardIndex >= 0 && (m_rewardIndex-1) < m_rewardList.Count)
        {
            List<GameClient.PlayerReward> list = new List<GameClient.PlayerReward>();
            // The one-based index is converted back to the list position, and the single reward is
            // wrapped in a list for the reward box.
            list.Add(m_rewardList[m_rewardIndex-1]);
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(list, true, null);
        }
        else
        {
            EldaRaCore.LogError("Debug : m_rewardIndex = " + m_rewardIndex);
        }
    }
    #endregion

    public static PointLotteryDialog GetInstance()
    {
        // Created lazily on the first call and reused afterwards, including after Destroy, which
        // only releases the UI.
        return m_instance ?? (m_instance = new PointLotteryDialog());
    }

    private void Init()
    {
        // The UI and the event registration are created together, so Destroy unregisters only when
        // a UI exists.
        if (m_pointLotteryUI == null)
        {
            GameObject dialogGo = PubMethod.GetInstanceGObyPath("PointLotteryDialog/PointLotteryDialog", EldaRaCore.GetIntance().GetUICameraGO());
            m_pointLotteryUI = new PointLotteryDialogUI(dialogGo, this);
            EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
        }
    }

    public void Show()
    {
        Init();
        m_rewardList = null;
        EldaRaCore.HandleGMCmd("dungeon_show_lottery");
        m_rewardIndex = 0;
        m_isLotteryRunning = false;
        m_isRefreshPending = false;
        // Hides the dialog until the requested list arrives; RefreshUI then shows it.
        Hide();
    }

    public void Hide()
    {
        if (m_pointLotteryUI != null)
        {
            m_pointLotteryUI.Hide();
        }
    }

    public void Destroy()
    {
        PublicDialogSys.GetInstance().CloseSysTypeDialog(ESysTypeDialog.PointLottery);
        if (m_pointLotteryUI != null)
        {
            EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
            m_pointLotteryUI.Destroy();
            m_pointLotteryUI = null;
        }
        m_rewardList = null;
    }

    private void RefreshUI()
    {
        if (m_rewardList != null)
        {
            List<ItemNormalData> itemDataList = new List<ItemNormalData>();
            for (int i = 0; i < m_rewardList.Count; i++)
            {
                itemDataList.Add(PubMethod.GetItemNormalData(m_rewardList[i], false, "Plan1"));
            }

            int cost = (int)GameClient.game_client_.getGlobalVar("GV_DungeonLotteryCost");
            SpecialItemInfo specialItem = PubMethod.GetSpecialItemInfo(GameClient.ERewardType.ERT_DUNGEON_LOTTERY_COIN);
            string costSprite = string.Empty;
            if (specialItem != null)
            {
                costSprite = specialItem.Icon;
            }
            m_pointLotteryUI.Show(itemDataList, cost, GameClient.game_client_.player_.dungeon_lottery_coin, costSprite,"组队参与“赤壁之战”可获得积分。\n快赢取积分来抽取珍贵奖励吧！");
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("积分抽奖奖励数据错误");
            // Without a reward list the dialog cannot be drawn, so it is torn down after the error
            // message.
            Destroy();
        }
    }

}
