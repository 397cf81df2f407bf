/// <summary>
/// 奖励界面管理器，统一管理。
/// </summary>

using static GameClient;
using PDP;
using ProtoTable;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lazily created singleton that owns one reward dialog and one no-reward dialog and forwards show,
/// title and tip requests to them.
/// </summary>
public class RewardBoxDialogUIMgr
{

    private static RewardBoxDialogUIMgr m_instance;

    private RewardBoxDialogUI m_rewardBoxDialogUI;

    private UnRewardBoxDialogUI m_unRewardBoxDialogUI;

    RewardBoxDialogUIMgr()
    {
        m_rewardBoxDialogUI = new RewardBoxDialogUI();
        m_unRewardBoxDialogUI = new UnRewardBoxDialogUI();
    }

    public static RewardBoxDialogUIMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new RewardBoxDialogUIMgr();
        }
        return m_instance;
    }

    /// <summary>
    /// 设置标题文字
    /// </summary>
    /// <param name="type"></param>
    public void SetTitle(ERewardBoxDialogTitleType type)
    {
        m_rewardBoxDialogUI.SetTitle(type);
    }

    /// <summary>
    /// 设置评星奖励
    /// </summary>
    /// <param name="starCount"></param>
    public void ShowStar(int starCount)
    {
        m_rewardBoxDialogUI.ShowStar(starCount);
        // Only 1, 2 and 3 stars get their own title; any other count, e.g. 0 or 4, falls back to
        // Default.
        ERewardBoxDialogTitleType type = ERewardBoxDialogTitleType.Default;
        if (starCount == 1)
        {
            type = ERewardBoxDialogTitleType.OneStarReward;
        }
        else if (starCount == 2)
        {
            type = ERewardBoxDialogTitleType.TwoStarReward;
        }
        else if (starCount == 3)
        {
            type = ERewardBoxDialogTitleType.ThreeStarReward;
        }
        SetTitle(type);
    }

    /// <summary>
    /// 设置下方的tips文字
    /// </summary>
    /// <param name="tips"></param>
    public void SetTips(string tips)
    {
        m_rewardBoxDialogUI.SetTips(tips);
    }

    public void ShowDialogQQSpecial(ItemNormalData itmNormalData, bool showAnimation = true, System.Action callBack = null)
    {
        double num = 0;
        SignPrivilegeData data = ShowQQVipPrivelege(itmNormalData.RewardType, ref num);
        bool IsEmpty = data == null;
        Debug.Log(IsEmpty);
        // Type 1 adds num as a flat amount, and type 0 adds num as a percentage truncated to int,
        // e.g. count 200 and num 15 give 200 + 30 = 230. The caller's item object is changed in
        // place.
        if (itmNormalData.RewardType == 1)
        {
            itmNormalData.ItemCount += (int)num;
        }
        else if (itmNormalData.RewardType == 0)
        {
            itmNormalData.ItemCount += (int)((itmNormalData.ItemCount) * (num / 100d));
        }
        List<ItemNormalData> list = new List<ItemNormalData>() { itmNormalData };
        ShowDialog(list, showAnimation, callBack);

        m_rewardBoxDialogUI.ShowQQVipPrivelege(data);
    }

    public void ShowDialog(ItemNormalData itmNormalData, bool showAnimation = true, System.Action callBack = null)
    {
        List<ItemNormalData> list = new List<ItemNormalData>() { itmNormalData };
        ShowDialog(list, showAnimation, callBack);
    }

    public void ShowDialog(List<ItemNormalData> list, bool showAnimation = true, System.Action callBack = null)
    {
        // Item lists never use the double-reward or final-reward display; only the PlayerReward
        // overload passes those flags.
        m_rewardBoxDialogUI.Show(list, showAnimation, callBack, false, false);
    }

    public void ShowDialog(List<PlayerReward> playerRewardList, bool showAnimation = true, System.Action callBack = null,string plan="Plan1",bool doubleReward=false,bool showFinalReward=false)
    {
        m_rewardBoxDialogUI.Show(PubMethod.GetItemNormalDataList(playerRewardList, false, plan),showAnimation,callBack,doubleReward,showFinalReward);
    }
    public void ShowFailDialog(List<PlayerReward> playerRewardList,string _des, bool showAnimation = true, System.Action callBack = null, string plan = "Plan1")
    {
        m_unRewardBoxDialogUI.Show(PubMethod.GetItemNormalDataList(playerRewardList, false, plan), _des, showAnimation, callBack);
    }

    public void ShowDialog(List<FuWenSysItemData> fuwenList, bool showAnimation = true, System.Action callBakc = null)
    {
        m_rewardBoxDialogUI.Show(fuwenList, showAnimation, callBakc);
    }

    public void HideUI()
    {
        m_rewardBoxDialogUI.JustHide();
        // Resets the title so a later dialog does not keep a star title from the previous one.
        SetTitle(ERewardBoxDialogTitleType.Default);
    }

    public void Destory()
    {
        m_rewardBoxDialogUI.Destory();
        // Clearing the instance makes the next GetInstance build fresh dialog objects.
        m_instance = null;
    }

    public SignPrivilegeData ShowQQVipPrivelege(int itemType,ref double num)
    {
        SignPrivilegeData data = new SignPrivilegeData();

        data = null;
        return data;
    }
}

public class SignPrivilegeData
{
    public string PrivilegeIcon;
    public string PrivilegeDesc;
    public string CoinICon;
    public string CoinDesc;
}
