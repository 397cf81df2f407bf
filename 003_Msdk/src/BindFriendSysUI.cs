/*
 * Drives the panel for binding with a returning friend, switching among three child panels: find,
 * bind confirmation and current binding info. The constructor looks up its widgets by name and
 * wires the four buttons. It shows the info panel when the client already has a bound open id, and
 * the find panel otherwise. Find and bind read the typed name with spaces removed and pass it to
 * the BindFriendSys singleton. OnDisplayFriendInfo and DisplayBindInfo are the public entry points
 * that show a found friend or the current binding.
 */
using System;
using UnityEngine;
using Msdk;
using ProtoTable;
using static GameClient;

//与回流好友绑定UI
public class BindFriendSysUI
{
    //UI组件
    public GameObject UIFind;//查找好友
    public GameObject UIBind;//绑定玩家
    public GameObject UIBindInfo;//已经绑定信息界面
    public UIIcon icon_feirndInfo;//查找后显示玩家
    public UIButton btn_find;//查找
    public UIButton btn_exit;//退出
    public UIInput input_cdk;//输入的在线玩家名称
    public UILabel lb_des;//描述
    public UIButton btn_cancel;//取消
    public UIButton btn_bind;//绑定
    public UILabel lb_partyLeftTime;//绑定双方期限
    public UILabel lb_bindDes;//绑定描述
    public UILabel lb_bindTip;//绑定注意事项

    private GameObject m_bindFriendInsObj;//ui实例
    /// <summary>
    /// Open id of the last friend shown by OnDisplayFriendInfo; it is sent with the bind request
    /// and stays null until a friend is found.
    /// </summary>
    private string foundId;

    public BindFriendSysUI(GameObject bindFriendInsObj)
    {
        m_bindFriendInsObj = bindFriendInsObj;
        UIFind = TGCommonFunc.GetGameObjectByName(bindFriendInsObj, "UIFind");
        UIBind = TGCommonFunc.GetGameObjectByName(bindFriendInsObj, "UIBind");
        UIBindInfo = TGCommonFunc.GetGameObjectByName(bindFriendInsObj, "UIBindInfo");
        icon_feirndInfo = TGCommonFunc.GetComponentByName<UIIcon>(bindFriendInsObj, "UIIcon");
        btn_find = TGCommonFunc.GetComponentByName<UIButton>(bindFriendInsObj, "btn_find");
        btn_exit = TGCommonFunc.GetComponentByName<UIButton>(bindFriendInsObj, "btn_exit");
        input_cdk = TGCommonFunc.GetComponentByName<UIInput>(bindFriendInsObj, "input_cdk");
        lb_des = TGCommonFunc.GetComponentByName<UILabel>(bindFriendInsObj, "lb_des");
        btn_cancel = TGCommonFunc.GetComponentByName<UIButton>(bindFriendInsObj, "btn_cancel");
        btn_bind = TGCommonFunc.GetComponentByName<UIButton>(bindFriendInsObj, "btn_bind");
        lb_partyLeftTime = TGCommonFunc.GetComponentByName<UILabel>(bindFriendInsObj, "lb_partyLeftTime");
        lb_bindDes = TGCommonFunc.GetComponentByName<UILabel>(bindFriendInsObj, "lb_bindDes");
        lb_bindTip = TGCommonFunc.GetComponentByName<UILabel>(bindFriendInsObj, "lb_bindTip");
        TGCommonFunc.AddBtnMsg(btn_find, OnFind);
        TGCommonFunc.AddBtnMsg(btn_exit, OnExit);
        TGCommonFunc.AddBtnMsg(btn_cancel, OnCancel);
        TGCommonFunc.AddBtnMsg(btn_bind, OnBind);

        // A null or empty bound id means there is no binding yet.
        if (string.IsNullOrEmpty(GameClient.game_client_.bind_friend_open_id_))
        {
            NGUITools.SetActive(UIFind, true);
            NGUITools.SetActive(UIBind, false);
            NGUITools.SetActive(UIBindInfo, false);
        }
        else
        {
            NGUITools.SetActive(UIFind, false);
            NGUITools.SetActive(UIBind, false);
            NGUITools.SetActive(UIBindInfo, true);
            DisplayBindInfo(GameClient.game_client_.bind_friend_open_id_);
        }
    }

    void OnFind()
    {
        // All spaces are removed, so a name typed with spaces is searched without them.
        string cdk = input_cdk.value.Replace(" ", string.Empty);
        BindFriendSys.GetIns().ReqFindFriend(cdk);
    }

    public void OnDisplayFriendInfo(string openID)
    {
        SPlayerFriendInfo fdInfo = BindFriendSys.GetIns().GetFriend(openID);
        // Only friends that BindFriendSys can resolve are shown; otherwise a flash message appears
        // and the find panel stays open.
        if (fdInfo == null)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("玩家不在自己的好友列表内");
            return;
        }
        NGUITools.SetActive(UIFind, false);
        NGUITools.SetActive(UIBind, true);
        icon_feirndInfo.SetIcon(fdInfo);
        foundId = openID;
    }

    void OnCancel()
    {
        // Returns to the find panel; foundId keeps its last value.
        NGUITools.SetActive(UIFind, true);
        NGUITools.SetActive(UIBind, false);
    }

    void OnBind()
    {
        string cdk = input_cdk.value.Replace(" ", string.Empty);
        // The typed text is sent again together with the found id, so editing the input after the
        // find changes the first argument.
        BindFriendSys.GetIns().ReqBindFriend(cdk,foundId);
    }

    public void DisplayBindInfo(string openId)
    {
        NGUITools.SetActive(UIBind, false);
        NGUITools.SetActive(UIBindInfo, true);
        SPlayerFriendInfo playerInfo = BindFriendSys.GetIns().GetFriend(openId);
        // The nickname is looked up in NewFriendSystem.QqFriends by matching openId against the
        // record's name_. If the record, the subsystem or the match is missing, lb_bindDes keeps
        // its current text.
        if (playerInfo != null)
        {
			NewFriendSystem newFriend = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.Friend);
            if (newFriend == null)
            {
                return;
            }
            PersonInfo oneInfo = newFriend.QqFriends.Find((PersonInfo friend) => { return friend.openId == playerInfo.name_; });
            if (oneInfo != null)
            {
                lb_bindDes.text = string.Format("您正在和好友{0}绑定中", oneInfo.nickName);
            }
        }
    }

    void OnExit()
    {
        BindFriendSys.GetIns().OnExitSys();
    }
}
