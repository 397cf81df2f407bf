/*
 * Builds the tap-to-close reward dialog from a prefab loaded asynchronously and shows one item at
 * a time in it. Until the load callback CallBack0 has run, ShowRewardItemDialog only stores the
 * data in m_data. CallBack0 then instantiates the dialog, wires press and release tips on the
 * reward and a close handler on the background, and replays the stored data. A background tap
 * advances the guide and calls the owner's callback, which decides what comes next.
 */
using UnityEngine;
using System;

public class RewardItemsTapDialogUI
{
    private const string m_rewardItemTapStr = "PublicDialog/RewardItemsTapDialog";
    private const string m_rewardBgStr = "Sprite_RewardBg";
    private const string m_rewardBoxStr = "Animation";
    private const string m_rewardBox0Str = "RewardBox0";
    private const string m_animNameStr = "FXU_RewardItemsTapDialog01";

    GameObject m_tapDialog;
    GameObject m_rewardBox;
    ItemNormalUI m_itemNormalUI;
    GameObject m_reward;
    Action m_callBack;
    int m_timerID;
    /// <summary>
    /// False until CallBack0 has built the dialog; ShowRewardItemDialog checks it before touching
    /// the dialog's children.
    /// </summary>
    bool isCallBack;
    ItemNormalData m_data;
    public RewardItemsTapDialogUI(GameObject parent , Action callBack)
    {
        m_callBack = callBack;
        isCallBack = false;
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(m_rewardItemTapStr,CallBack0,parent);
        
    }

    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        // A failed load leaves isCallBack false, so later data keeps being stored and nothing is
        // shown.
        if (obj == null)
            return;

        // The parent passed as the extra argument to GetAssetBundleByPath arrives here as the
        // first parameter.
        GameObject parent = _params[0] as GameObject;
        m_tapDialog = UnityEngine.Object.Instantiate((UnityEngine.Object)(obj as GameObject)) as GameObject;
        PubMethod.DefineChildPosition(m_tapDialog, parent);

        m_rewardBox = TGCommonFunc.GetGameObjectByName(m_tapDialog, m_rewardBoxStr);
        m_reward = TGCommonFunc.GetGameObjectByName(m_rewardBox, m_rewardBox0Str);
        m_itemNormalUI = new ItemNormalUI(m_rewardBox);

        TGCommonFunc.AddBtnMsg(m_reward, ShowTips, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(m_reward, HideTips, UIButtonMsg.Trigger.OnRelease);

        GameObject bgSprite0 = TGCommonFunc.GetGameObjectByName(m_tapDialog, m_rewardBgStr);
        TGCommonFunc.AddBtnMsg(bgSprite0, OnCloseDialog);

        HideDialog();
        isCallBack = true;
        // Replays the data from calls made before the load finished; only the most recent call's
        // data is kept.
        ShowRewardItemDialog(m_data);
    }

    public void ShowTips(GameObject go)
    {
        CommonTipsManager.getInstance().showTips(m_tapDialog, m_itemNormalUI.DialogData, go);
    }
    public void HideTips(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void Destroy()
    {
        TimerHelper.KillTimer(m_timerID);
        if (m_tapDialog != null)
        {
            UnityEngine.Object.Destroy(m_tapDialog);
            m_tapDialog = null;
        }
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_rewardItemTapStr);
    }

    public void ShowRewardItemDialog(ItemNormalData data)
    {
        if (!isCallBack)
        {
            m_data = data;
            return;
        }
              
        HideDialog();
        m_tapDialog.SetActive(true);
        m_itemNormalUI.Show(data, string.Empty);

        // Runs once, 0.3 seconds after showing; the callback kills its own timer first.
        m_timerID = TimerHelper.SetTimer(() =>
            {
                TimerHelper.KillTimer(m_timerID);
                if (m_reward != null)
                {
                    m_reward.SetActive(false);
                    m_reward.SetActive(true);
                    m_reward.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                    // Leaves the reward at full scale after toggling its active state off and on.
                    m_reward.transform.localScale = Vector3.one;
                }
            }, 0.3f);
    }

    public void HideDialog()
    {
        m_tapDialog.SetActive(false);
    }

    private void OnCloseDialog(GameObject go)
    {
        //指引
        GuideSys.GetInstance().ExcuteNextGuide();

        // With no callback, only the guide advances and the dialog stays on screen.
        if (m_callBack == null)
            return;
        m_callBack();
    }

    private void OnTimerEnd()
    {

    }
}
