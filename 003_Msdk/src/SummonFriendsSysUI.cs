/*
 * Builds the recall window from a loaded window instance and a row prefab. The constructor first
 * flashes a message naming the bound friend when a binding exists. It then finds the widgets,
 * wires the exit and score-shop buttons, and creates one SummonFriendsItem for each friend whose
 * can_callback is 1. Finally it toggles the empty-list label and lays out the grid. Leaving
 * destroys the window and tells SummonFriendsSys to release it.
 */
using UnityEngine;
using Msdk;
using ProtoTable;
using static GameClient;
//召回界面

public class SummonFriendsSysUI
{
    //注册组件
    public UIButton btn_exit;
    public UIButton btn_scoreShop;
    public UILabel lb_des;
    public UIScrollView scroll_friends;//召回玩家表
    public UIGrid gd_friends;
    //召回好友表
    private GameObject m_insSummon;

    public UILabel lb_noFriend;
    //召回玩家item引用
    public SummonFriendsSysUI(GameObject ins_summon,GameObject ins_item)
    {
        // The message needs the bound id, the friend record, the friend subsystem and a matching
        // nickname; if any of them is missing, it is skipped without notice.
        if (!string.IsNullOrEmpty(GameClient.game_client_.bind_friend_open_id_))
        {
            SPlayerFriendInfo playerInfo = BindFriendSys.GetIns().GetFriend(GameClient.game_client_.bind_friend_open_id_);
            if (playerInfo != null)
            {
				NewFriendSystem newFriend = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.Friend);
                if (newFriend != null)
                {
                    PersonInfo oneInfo = newFriend.QqFriends.Find((PersonInfo friend) => { return friend.openId == playerInfo.name_; });
                    if (oneInfo != null)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("您正在与好友"+oneInfo.nickName+"召回绑定中");
                    }
                }
            }
        }
        m_insSummon = ins_summon;
        btn_exit = TGCommonFunc.GetComponentByName<UIButton>(ins_summon, "btn_exit");
        btn_scoreShop = TGCommonFunc.GetComponentByName<UIButton>(ins_summon, "btn_scoreShop");
        lb_des = TGCommonFunc.GetComponentByName<UILabel>(ins_summon, "lb_des");
        scroll_friends = TGCommonFunc.GetComponentByName<UIScrollView>(ins_summon, "scroll_friends");
        gd_friends = TGCommonFunc.GetComponentByName<UIGrid>(ins_summon, "UIGrid");
        lb_noFriend = TGCommonFunc.GetComponentByName<UILabel>(ins_summon, "lb_noFriend");
        TGCommonFunc.AddBtnMsg(btn_exit, OnExit);
        TGCommonFunc.AddBtnMsg(btn_scoreShop, OnScoreShop);
        var qqFriends = GameClient.game_client_.friend_sys_.qq_friends_;
        int ct = 0;
        for (int i = 0; i < qqFriends.Count; ++i)
        {
            if (qqFriends[i].can_callback == 1)
            {
                // Each row is cloned from the prefab under the grid object.
                GameObject item = PubMethod.GetInstanceGobyPrefab(ins_item, gd_friends.gameObject);
                SummonFriendsItem sfItem = new SummonFriendsItem(item, qqFriends[i]);
                ct++;
            }
        }
        // Unity's bool conversion checks that the label exists. For example, ct 0 shows the
        // no-friend label; any positive count hides it.
        if ((bool)lb_noFriend)
        {
            if (ct == 0)
            {
                NGUITools.SetActive(lb_noFriend.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(lb_noFriend.gameObject, false);
            }
        }
        // The grid is laid out after all rows are added, then the scroll view is reset to its
        // start.
        gd_friends.Reposition();
        scroll_friends.ResetPosition();
    }

    //打开积分兑换界面
    void OnScoreShop()
    {
        // The shop window is opened before this window is destroyed and released.
        BackflowShopSys.GetIns().OpenUI();
        OnExit();
    }

    void OnExit()
    {
        NGUITools.Destroy(m_insSummon);
        SummonFriendsSys.GetIns().OnExitSys();
    }
}
