/*
 * Runs a real-name verification dialog as a process-wide singleton. Show loads the dialog and
 * reward-item prefabs asynchronously, and Init runs in that load callback. Init builds the dialog,
 * fills its reward list from the "GV_RealName" global rewards, wires the buttons and registers for
 * server events. The button's text and action follow the player's real_name_flag_: with 0 a click
 * only sets m_openUrlFlag, which FinishAuthentication later turns into a "finishRealNameRec"
 * command; with 1 a click requests the reward. When the server answers "handleRealNameRewards",
 * the rewards are shown and Destroy tears everything down.
 */
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

public class RealNameAuthenticationDialog : IEventHandler
{
    private static RealNameAuthenticationDialog instance;

    /// <summary>
    /// Both paths are requested together, and Init looks each one up in the returned dictionary by
    /// these same strings.
    /// </summary>
    private readonly string[] m_prefabPath = {
        "PublicDialog/RealNameAuthenticationDialog",
        "SharePrefab/RewardItemPrefab",
    };

    /// <summary>
    /// Button text keyed by real_name_flag_: the text for 0 starts verification and the text for 1
    /// claims the reward. Any other flag value leaves the label unchanged.
    /// </summary>
    private readonly Dictionary<int, string> m_btnText = new Dictionary<int, string>
    {
        {0, "去验证"},
        {1, "领 取"},
    };

    private Dictionary<string, Object> m_prefabGoDict;

    private GameObject m_dialog = null;
    private UILabel m_btnLabel = null;

    /// <summary>
    /// Set by a click while the flag is 0 and cleared once FinishAuthentication sends its command,
    /// so each click sends that command at most once.
    /// </summary>
    private bool m_openUrlFlag = false;

    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        bool lret = false;
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData receiveData = evt.Para as FromServerData;
            if (receiveData != null)
            {
                if (receiveData.m_cmd == "handleRealNameRewards")
                {
                    lret = true;
                    // Takes the first parameter as the reward list; if it is of another type, the
                    // as-cast yields null and null is passed on.
                    List<PlayerReward> playerRewards = receiveData.m_paraList[0] as List<PlayerReward>;
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(playerRewards, false, null, "Plan1");
                    // Once the rewards are shown, the dialog is torn down, so a later Show reloads
                    // the prefabs and rebuilds it.
                    Destroy();
                }
                // Only refreshes the label and leaves lret false, so this event is not reported as
                // handled.
                if (receiveData.m_cmd == "handleResetRealNameFlag")
                {
                    SetBtnLabel();
                }
            }
        }
        return lret;
    }

    /// <summary>
    /// Accepts every event; HandleMessage does the filtering by command string.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        return true;
    }

    public static RealNameAuthenticationDialog getInstance()
    {
        if (instance == null)
        {
            instance = new RealNameAuthenticationDialog();
        }
        return instance;
    }

    public void Show()
    {
        // No dialog exists, either on the first call or after Destroy, so the prefabs are loaded
        // and the dialog is built in the callback.
        if (m_dialog == null)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(m_prefabPath,
                (dic, handler, objects) =>
                {
                    m_prefabGoDict = dic;
                    Init();
                });
        }
        else
        {
            m_dialog.SetActive(true);
        }
    }

    public void FinishAuthentication()
    {
        // Does nothing unless the dialog exists and the verify button was clicked since the last
        // command was sent.
        if (m_dialog != null && m_openUrlFlag)
        {
            EldaRaCore.HandleGMCmd("finishRealNameRec");
            m_openUrlFlag = false;
        }
    }

    private void Init()
    {
        // Registering here ties the handler's lifetime to the built dialog, and Destroy
        // unregisters it.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(
            this, new EventMainType[] { EventMainType.FromServer });

        Object dialogObj;
        if (m_prefabGoDict != null
            && m_prefabGoDict.TryGetValue("PublicDialog/RealNameAuthenticationDialog", out dialogObj))
        {
            GameObject uiObj = EldaRaCore.GetIntance().GetUICameraGO();
            m_dialog = PubMethod.GetInstanceGobyPrefab(dialogObj as GameObject, uiObj);

            Object rewardObj;
            if (m_prefabGoDict.TryGetValue("SharePrefab/RewardItemPrefab", out rewardObj))
            {
                GameObject itemParent = TGCommonFunc.GetGameObjectByName(m_dialog, "RewardList");
                List<PlayerReward> rewards;
                EldaRaCore.GetIntance().getGlobalRewards("GV_RealName", out rewards);
                // Adds one reward item per configured reward and hides each item's name.
                for (int i = 0, iMax = rewards.Count; i < iMax; i++)
                {
                    GameObject itemGo = PubMethod.GetInstanceGobyPrefab(rewardObj as GameObject, itemParent);
                    ItemNormalUI normalUI = new ItemNormalUI(itemGo);
                    normalUI.Show(PubMethod.GetItemNormalData(rewards[i], false, "Plan1"), string.Empty);
                    normalUI.HideItemName();
                }
            }

            // Closing destroys the dialog rather than hiding it, so the next Show rebuilds it from
            // the prefabs.
            TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"),
                go => { Destroy(); });

            GameObject btnGo = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Open");
            TGCommonFunc.AddBtnMsg(btnGo, ClickBtn);
            m_btnLabel = TGCommonFunc.GetComponentByName<UILabel>(btnGo, "Label_Btn");
            SetBtnLabel();
        }
    }

    public void SetBtnLabel()
    {
        if (m_dialog != null)
        {
            SUserPlayer player = EldaRaCore.GetIntance().player_;
            if (player != null)
            {
                string labelStr = string.Empty;
                if (m_btnText.TryGetValue(player.real_name_flag_, out labelStr))
                {
                    m_btnLabel.text = labelStr;
                }
            }
        }
    }

    /// <summary>
    /// Also drops the prefab references, so the next Show must load them again. Unregistering runs
    /// even when no dialog exists.
    /// </summary>
    private void Destroy()
    {
        if (m_dialog != null)
        {
            Object.Destroy(m_dialog);
            m_dialog = null;
            m_btnLabel = null;
        }
        if (m_prefabGoDict != null)
        {
            m_prefabGoDict.Clear();
            m_prefabGoDict = null;
        }
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
    }

    /// <summary>
    /// For flag 0 the click only records the intent, and nothing else happens here. For flag 1 it
    /// asks the server for the reward, and the answer arrives as "handleRealNameRewards".
    /// </summary>
    private void ClickBtn(GameObject go)
    {
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        if (player != null)
        {
            if (player.real_name_flag_ == 0)
            {
                m_openUrlFlag = true;
            }
            else if (player.real_name_flag_ == 1)
            {
                EldaRaCore.HandleGMCmd("getRealNameReward");
            }
        }
    }
}
