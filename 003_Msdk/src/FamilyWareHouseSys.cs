/*
 * Runs the family donation screen. Enter checks that the feature is open, hides the top UI and
 * loads four UI assets asynchronously. Once every load has called back, the donate UI is built
 * hidden and the server is asked for activity and chest data. Player actions (donate, browse log,
 * add coin or diamond) become text commands sent through EldaRaCore.HandleGMCmd. The replies come
 * back as FromServer events, which HandleMessage routes by command name to private handlers that
 * refresh m_donateUI, and Destroy undoes Enter by restoring the top UI, disposing the UI and
 * releasing the asset bundles.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoBuf;
using Family;
using Family.FamilySysChamber;


public class FamilyWareHouseSys : IEventHandler, IFamilyWareHouseSys
{
    /// <summary>
    /// Set by GetInstance on its first call. The constructor registers the object for server
    /// events, so each new instance adds another registered handler.
    /// </summary>
    public static FamilyWareHouseSys m_instance = null;
    FamilyDonateUI m_donateUI = null;
    /// <summary>
    /// Set by ClickLog and cleared once a browse-log reply has been handled, so a log reply that
    /// arrives without a request is not consumed.
    /// </summary>
    bool m_isSendLog = false;
    /// <summary>
    /// Asset paths loaded by Enter and released by Destroy. Their order matters because
    /// OverLoadBundle files each loaded object under paths[m_loadCount].
    /// </summary>
    public List<string> paths;
    /// <summary>
    /// Counts the load callbacks received since Enter; when it reaches paths.Count, bundleCall
    /// runs.
    /// </summary>
    private int m_loadCount;
    /// <summary>
    /// Loaded objects keyed by path, created in Enter and dropped in Destroy; bundleCall reads all
    /// four keys from it.
    /// </summary>
    private Dictionary<string, UnityEngine.Object> m_pathObj;
    public FamilyWareHouseSys()
    {
        // The fourth entry is the reward panel path from FamilyWareHouseSysPredefine, which
        // bundleCall looks up by the same constant.
        paths = new List<string>(new string[]{"FamilyWareHouseSys/FamilyDonateSys",
                                             "FamilyWareHouseSys/DonateLog",
                                             "FamilyWareHouseSys/DonateLogItem",
                                             FamilyWareHouseSysPredefine.m_donateRewardPaenl});
        // Registers for FromServer events only, which matches what IsHasHandler claims.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    /// <summary>
    /// Restores the top UI that Enter hid, disposes the donate UI, releases every bundle in paths
    /// and resets the load state, so a later Enter starts from zero.
    /// </summary>
    void IFamilyWareHouseSys.Destroy()
    {
        CommonEventData.SendShowTopUIEvent(true);
        if (null != m_donateUI)
        {
            m_donateUI.Destroy();
            m_donateUI = null;
        }
        for (int i = 0; i < paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(paths[i]);
        }
        m_loadCount = 0;
        if (null != m_pathObj)
        {
            m_pathObj.Clear();
            m_pathObj = null;
        }
    }

    /// <summary>
    /// Turns a donate action into a server command. OpenDonate only requests chest info, and a
    /// noMoney call shows a shortage prompt and closes the screen instead of sending anything.
    /// </summary>
    void IFamilyWareHouseSys.Donate(FamilyDonateItemType type, bool noTime, bool noMoney)
    {
        if (type == FamilyDonateItemType.OpenDonate)
        {//预览捐献界面
            EldaRaCore.HandleGMCmd("familyDonateChestInfo");
            return;
        }

        if (null != m_donateUI)
        {
            //刷新每日捐献次数
            m_donateUI.RefreshChestAndAll();
        }
        // Coin donation maps to the gold prompt, money and super donations to the diamond prompt,
        // and any other type keeps ETipWindownType.None.
        if (noMoney)
        {
            ETipWindownType tipType = ETipWindownType.None;

            if (type == FamilyDonateItemType.CoinCost)
            {
                tipType = ETipWindownType.GoldMoneyLack;
            }
            else if (type == FamilyDonateItemType.MoneyCost)
            {
                tipType = ETipWindownType.DiamondLack;
            }
            else if (type == FamilyDonateItemType.SuperCost)
            {
                tipType = ETipWindownType.DiamondLack;
            }

            // After the prompt, the whole screen is closed through the interface Destroy, which
            // also releases the loaded bundles.
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(tipType, string.Empty, "取 消", "前 往");

            (this as IFamilyWareHouseSys).Destroy();
            return;
        }
        //发起请求消息
        string gmm = string.Format("familyDonate {0}", (byte)type);
        // The enum is sent as its byte value, so a type whose value is 2 becomes "familyDonate 2".
        EldaRaCore.HandleGMCmd(gmm);
    }

    void IFamilyWareHouseSys.HideDonateUI()
    {
        if (null != m_donateUI)
        {
            m_donateUI.SetActive(false);
        }
    }

    /// <summary>
    /// Requests the donation log for version ver, with the trailing 2 sent as written; ver 5 gives
    /// "familyBrowseLog 5 2". Setting m_isSendLog first lets HandleMessage accept the reply.
    /// </summary>
    void IFamilyWareHouseSys.ClickLog(int ver)
    {
        m_isSendLog = true;
        string gmm = "familyBrowseLog " + ver + " " + 2;

        EldaRaCore.HandleGMCmd(gmm);
    }

    void IFamilyWareHouseSys.AddCoin()
    {
        //跳转获得金币界面--
        PublicDialogSys.GetInstance().ShowSysTypeDialog(1);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Opens nothing directly; it posts a ChangeSys event carrying the family sub-system, and the
    /// event manager dispatches it.
    /// </summary>
    void IFamilyWareHouseSys.AddDiamond()
    {
        //跳转获得钻石界面--
        ChangeSysPara para = new ChangeSysPara(true, ESubSys.ESubFamily);
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = para;

        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Routes FromServer replies by m_cmd. Each branch casts m_paraList entries by position, so the
    /// list order must match the casts. Every FromServer event returns true, including commands not
    /// listed here, except an unrequested browse-log reply.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (EventMainType.FromServer == evt.EvtType)
        {
            FromServerData server_data = (FromServerData)evt.Para;

            if (server_data.m_cmd == "handleFamilyFamilyInfoRsp")
            {
                handleFamilyFamilyInfoRsp((int)server_data.m_paraList[0], (SFamily_FamilyInfo_Pack)server_data.m_paraList[1], (SFamily_Active)server_data.m_paraList[2]);
                return true;
            }
            else if (server_data.m_cmd == "handleFamilyDonateRsp")
            {
                handleFamilyDonateRsp((int)server_data.m_paraList[0]);
                // After a donate reply, the cached family data in game_client_ is passed on again
                // and the red-point check reruns.
                handleFamilyFamilyInfoRsp(0, game_client_.family_data_, game_client_.family_active_);
                FamilySysChamber.Getinstance().CheckShowRedPoint();
                return true;
            }
            else if (server_data.m_cmd == "HandleCoinChangeCmd" || server_data.m_cmd == "HandleMoneyChangeCmd")
            {
                // Coin and money change commands only play their fly sound here.
                if (server_data.m_cmd == "HandleCoinChangeCmd")
                {
                    PubMethod.PlaySound(AudioType.AT_Coin_Fly);
                }
                else
                {
                    PubMethod.PlaySound(AudioType.AT_Money_Fly);
                }
                return true;
            }
            else if (server_data.m_cmd == "handleFamilyActiveData")
            {
                //活动数据
                handleFamilyFamilyInfoRsp(0, game_client_.family_data_, game_client_.family_active_);
                return true;
            }
            else if (server_data.m_cmd == "handleDonateChest")
            {
                //捐献至尊活动宝箱
                handleDonateChest((int)server_data.m_paraList[0], (int)server_data.m_paraList[1], (List<PlayerReward>)server_data.m_paraList[2]);
                return true;
            }
            else if (server_data.m_cmd == "handleDonateChestInfo")
            {
                //军团至尊捐献情况
                handleDonateChestInfo((int)server_data.m_paraList[0],//ret
                                      (int)server_data.m_paraList[1],//max_value
                                      (int)server_data.m_paraList[2],//cur_value
                                      (int)server_data.m_paraList[3],//chest_value_size
                                      (List<int>)server_data.m_paraList[4],//chest_value
                                      (int)server_data.m_paraList[5],//reward_counts_size
                                      (List<int>)server_data.m_paraList[6],//reward_counts
                                      (int)server_data.m_paraList[7],//rewards_size
                                      (List<PlayerReward>)server_data.m_paraList[8]);//rewards
                return true;
            }
            else if (server_data.m_cmd == "handleFamilyBrowseLogRsp")
            {
                // Drops log replies that ClickLog did not request; this is the only path that
                // returns false.
                if (!m_isSendLog)
                {
                    return false;
                }

                handleFamilyBrowseLogRsp((int)server_data.m_paraList[0],
                                         (int)server_data.m_paraList[1],
                                         (List<SFamily_Log_Pack>)server_data.m_paraList[2]);
                // Cleared after handling, so the next reply needs a new ClickLog. This branch then
                // falls through to the final return true.
                m_isSendLog = false;
            }
        }
        return true;
    }

    /// <summary>
    /// Claims every FromServer event; filtering by command happens in HandleMessage.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        if (EventMainType.FromServer == evt.EvtType)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Lazily creates the single instance, and creating it also registers it for server events.
    /// </summary>
    public static FamilyWareHouseSys GetInstance()
    {
        if (null == m_instance)
        {
            m_instance = new FamilyWareHouseSys();
        }

        return m_instance;
    }

    /// <summary>
    /// Stops with a flash message when the system-open check returns a warning. Otherwise it hides
    /// the top UI, resets the load state and starts one async load per path, passing the UI camera
    /// as the extra parameter that later reaches bundleCall.
    /// </summary>
    public void Enter()
    {
        string warning = PubMethod.CheckSysOpenWithWarningString(ELimitSystemType.EM_ENABLE_UI_FAMILY_RS, true, true);
        if(!string.IsNullOrEmpty(warning))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(warning);
            return;
        }
        CommonEventData.SendShowTopUIEvent(false);
        GameObject uicamera = EldaRaCore.GetIntance().GetUICameraGO();
        m_pathObj = new Dictionary<string, UnityEngine.Object>();
        m_loadCount = 0;
        for (int i = 0; i < paths.Count; i++)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(paths[i], AssetType.AT_Ui, OverLoadBundle, uicamera);
        }
    }

    /// <summary>
    /// The nth callback is stored under paths[n-1], whichever asset it carries, and a key that is
    /// already present is not overwritten. With four paths, the fourth callback triggers
    /// bundleCall.
    /// </summary>
    private void OverLoadBundle(UnityEngine.Object bundle, params object[] _params)
    {
        if (!m_pathObj.ContainsKey(paths[m_loadCount]))
        {
            m_pathObj.Add(paths[m_loadCount], bundle);
        }
        m_loadCount++;
        if (m_loadCount == paths.Count)
        {
            bundleCall(m_pathObj, _params);
        }
    }
    /// <summary>
    /// Builds the donate UI from the four loaded objects and keeps it hidden. The two commands then
    /// request activity data and chest info, and their replies fill in the UI.
    /// </summary>
    private void bundleCall(Dictionary<string, UnityEngine.Object> Dic, params object[] _param)
    {
        GameObject uicamera = _param[0] as GameObject;
        m_donateUI = new FamilyDonateUI(Dic["FamilyWareHouseSys/FamilyDonateSys"], Dic["FamilyWareHouseSys/DonateLog"], Dic["FamilyWareHouseSys/DonateLogItem"], Dic[FamilyWareHouseSysPredefine.m_donateRewardPaenl], this);

        m_donateUI.SetActive(false);
        EldaRaCore.HandleGMCmd("familyActiveData");
        EldaRaCore.HandleGMCmd("familyDonateChestInfo");
    }

    private void handleFamilyFamilyInfoRsp(int ret, SFamily_FamilyInfo_Pack info, SFamily_Active active)
    {
    }

    /// <summary>
    /// Refreshes the UI first, then reacts to ret: 105 shows the diamond prompt, 104 the gold
    /// prompt, 108 the out-of-donations message, any other nonzero value does nothing more, and 0
    /// shows the reward dialog.
    /// </summary>
    private void handleFamilyDonateRsp(int ret)
    {
        if (null != m_donateUI)
        {
            m_donateUI.RefreshChestAndAll();
        }
        if (ret == 105)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
            return;
        }
        if (ret == 104)
        {
            ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
            return;
        }
        if (ret == 108)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(FamilyWareHouseSysPredefine.NoTime);
            return;
        }
        if (ret != 0)
        {
            return;
        }
        if (null != m_donateUI)
        {
            m_donateUI.ShowRewardDialog();
        }
    }
    /// <summary>
    /// On ret 0 it shows the received rewards. Chest info is requested again whatever ret is, so
    /// the chest states update.
    /// </summary>
    private void handleDonateChest(int ret, int size, List<PlayerReward> rewards)
    {
        if (ret == 0)
        {
            //领取宝箱
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewards, true, null);
        }

        //刷新数据
        EldaRaCore.HandleGMCmd("familyDonateChestInfo");
    }

    /// <summary>
    /// Acts only on ret 0. It builds one ChestItemData per chest: m_getReward is 0 below the chest
    /// threshold, 1 once reached, and 2 once reached when the player's get_chest_reward flag for
    /// that chest is 1. The rewards arrive as one flat list that reward_counts splits per chest.
    /// </summary>
    private void handleDonateChestInfo(int ret, int max_value, int cur_value, int chest_value_size, List<int> chest_value, int reward_counts_size, List<int> reward_counts, int rewards_size, List<PlayerReward> rewards)
    {
        if (ret == 0)
        {
            if (null != m_donateUI)
            {
                //刷新每日捐献次数
                m_donateUI.RefreshChestAndAll();
            }

            List<ChestItemData> s = new List<ChestItemData>();
            int temp = 0;
            // Example: chest_value [100,300,600], reward_counts [2,1,3], cur_value 350 and chest 0
            // already claimed give states 2, 1, 0 and reward index ranges [0,2), [2,3), [3,6).
            for (int i = 0; i < chest_value_size; i++)
            {
                ChestItemData data = new ChestItemData();
                data.id = i;
                data.m_curChestSliderPos = chest_value[i];
                data.m_getReward = (cur_value < chest_value[i]) ? 0 : 1;
                if (data.m_getReward == 1)
                {
                    if (game_client_.family_player_active_.get_chest_reward[i] == 1)
                    {
                        data.m_getReward = 2;
                    }
                }
                // t is the running total of reward_counts through chest i and temp the total
                // before it, so this chest takes the rewards whose index lies in [temp, t).
                int t = 0;
                for (int t_i = 0; t_i <= i;++t_i )
                {
                    t += reward_counts[t_i];
                }
                for (int j = 0; j < rewards_size; j++)
                {
                    if (j >= temp && j < t)
                    {
                        data.rewards.Add(rewards[j]);
                    }
                }
                temp = t;
                s.Add(data);
            }

            // Float division: cur_value 350 and max_value 600 give about 0.583 and the label
            // "350/600". A max_value of 0 gives infinity or NaN rather than an exception.
            float t_cur_value = cur_value;
            float t_max_value = max_value;
            float cale = t_cur_value / t_max_value;
            if (null != m_donateUI)
            {
                m_donateUI.SetChestData(cale, cur_value + "/" + max_value, t_cur_value, s, t_max_value);
            }
        }
    }

    /// <summary>
    /// Needs the UI. On ret 0 it formats each log entry with its template and hands the list to
    /// SetDonateLog; on any other ret it calls the bool overload with true.
    /// </summary>
    private void handleFamilyBrowseLogRsp(int ret, int ver, List<SFamily_Log_Pack> log_list)
    {
        if (null == m_donateUI)
        {
            return;
        }
        if (ret == 0)
        {
            List<string> m_data = new List<string>();
            // Like the other handlers, this one does nothing once m_donateUI is null.
            m_donateUI.SetLogVar(ver);
            if (log_list.Count > 0)
            {
                for (int i = 0; i < log_list.Count; i++)
                {
                    SFamily_Log_Pack one_log = log_list[i];
                    if (null == one_log)
                    {
                        continue;
                    }
                    int Log_Template = one_log.template_;
                    FamilySysHistroyData one_log_data = FamilySysHistroyLogConfig.GetHistroyData(Log_Template);
                    string str_content = one_log_data.m_content;

                    string color_16 = string.Empty;
                    string donate_str = string.Empty;
                    // param2_ picks the donation kind's colour and label; values other than "0",
                    // "1" and "2" leave both empty.
                    if (one_log.param2_ == "0")//金币
                    {
                        color_16 = "5aff7d";
                        donate_str = "金币捐献";
                    }
                    else if (one_log.param2_ == "1")//钻
                    {
                        color_16 = "ffe957";
                        donate_str = "钻石捐献";
                    }
                    else if (one_log.param2_ == "2")//至尊
                    {
                        color_16 = "ffac4b";
                        donate_str = "至尊捐献";
                    }

                    // Template placeholders: {0} is a fixed colour, {1} is param1_, {2} is the
                    // kind's colour and {3} is the kind's label.
                    string showStr = string.Format(str_content, "32ffd1", one_log.param1_, color_16, donate_str);

                    m_data.Add(showStr);
                }
            }
            m_donateUI.SetDonateLog(m_data);
        }
        else
        {
            m_donateUI.SetDonateLog(true);
        }
    }
}

/// <summary>
/// Shared path and text constants. The donate paths match entries in FamilyWareHouseSys.paths, and
/// m_donateRewardPaenl is its fourth loaded asset.
/// </summary>
public class FamilyWareHouseSysPredefine
{
    public const string m_wareHousePath = "FamilyWareHouseSys/FamilyWareHouseSys";//军团仓库界面
    public const string m_donateBtnStr = "Button_Donate";//捐献按钮
    public const string m_donatePath = "FamilyWareHouseSys/FamilyDonateSys";
    public const string m_donateLogPath = "FamilyWareHouseSys/DonateLog";
    public const string m_donateLogItemPath = "FamilyWareHouseSys/DonateLogItem";
    public const string m_donateRewardPaenl = "TimeGodSysPrefab/TimeGodRewardsPanel";


    public const string DonateStoneRet = "GV_Family_DONATE_DIAMOND_RET_STONE";//每次着钱的系数
    public static int DonateCountMax = 5;
    public const string CoinCostStr = "每次可获得{0}点贡献度";
    public const string MoneyCostStr = "每次可获得{0}点贡献度军团获得{1}个虎符";
    public const string NoTime = "今日捐献次数已用完，请明天再来";
}
