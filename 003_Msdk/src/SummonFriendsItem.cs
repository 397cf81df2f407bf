/*
 * Wraps one row of the recall list: it keeps the friend record, fills the row's icon from it, and
 * its call button asks SummonFriendsSys to recall that friend by the record's name_.
 */
using UnityEngine;
using Msdk;
using ProtoTable;
using static GameClient;

public class SummonFriendsItem
{
    //召回好友表
    private UIButton btn_call;//回流玩家
    private UIIcon UICBFriendIcon;//好友头像
    private SPlayerFriendInfo m_friendInfo;

    public SummonFriendsItem(GameObject itemIns,SPlayerFriendInfo friendInfo)
    {
        m_friendInfo = friendInfo;
        btn_call = TGCommonFunc.GetComponentByName<UIButton>(itemIns, "btn_call");
        UICBFriendIcon = TGCommonFunc.GetComponentByName<UIIcon>(itemIns, "UICBFriendIcon");
        TGCommonFunc.AddBtnMsg(btn_call, OnCallBackFriends);
        UICBFriendIcon.SetIcon(friendInfo);
    }

    void OnCallBackFriends()
    {
        SummonFriendsSys.GetIns().ReqCBFriends(m_friendInfo.name_);
    }
}
