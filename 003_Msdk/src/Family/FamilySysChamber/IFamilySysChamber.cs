/*
 * Declares the callbacks a family chamber UI invokes on its controller: choosing screens, managing
 * members (appoint, kick, accept or reject joins), searching, paging and sorting, gifts, and coin
 * top-ups. Member IDs are int in some methods and long in others, so a caller must pass the width
 * each method declares.
 */
using System.Collections.Generic;

namespace Family.FamilySysChamber
{
    /// <summary>
    /// Member action callback; the list parameter defaults to null, so a handler must accept being
    /// called without it.
    /// </summary>
    public delegate void FamilyMemberFuncDelegate(long playerID, List<object> lists = null);

    #region Function Calls
    public interface IFamilySysChamber
    {
        void OnShowChangeBadgeUI();
        //加入族群界面选择UI
        void OnSelectUIType(FalimyChamberFuncType type);
        //退出族群
        void OnOutOfFamily();
        void OnShowAppliesListUI();
        //族群管理界面搜索输入
        void OnSearchFamilyMember(string input);
        //族群管理界面取消搜索输入
        void OnCancelInput();
        //族群管理界面聊天
        void OnChatWithPlayer(FamilyMemberData player);
        //族群管理界面列表上的人 委任
        void OnAppointPlayer(int playerID, int rank);
        //族群管理界面列表上的人 加好友
        void OnAddFriend(int playerID);
        //族群管理界面列表上的人 逐出
        void OnKickOutFamily(int playerID);
        //族群管理界面列表上的人 长按选择族群成员
        void OnSelectMember(long playerID);
        //族群管理界面 辞职
        void OnDemotion();
        //族群管理界面排序 上一页下一页切换 
        void OnForwardFresh(bool forward);
        //族群管理界面权限 同意
        void OnAcceptJoin(long playerId);
        //族群信息界面选择排序方式
        void OnFamilyInfoSort(FamilySysChamberFamilyInfo.FamilyInfoSortType type, int dataType = 1);
        //族群管理界面权限 拒绝
        void OnRejectJoin(long playerID);
        //浏览族群成员界面
        void OnBrowsMember();
        //退出族群系统
        void ExitFamilyChamberSys();
        //退出族群按钮点击
        void LeaveFamily(LevelIdx idx);
        //浏览族群列表 逻辑
        void BrowseFamilyList();
        //浏览族群日志
        void BrowsFamilyLog();
        //更改族群徽章名称简介
        void OnModify(int type);
        //族群申请列表管理界面显示
        void ShowMgrUI();
        /// <summary>
        /// Handles a gift button press, given the button kind and an NPC name string.
        /// </summary>
        void GiftBtnHandle(FamilyGiftBtnType type, string npcName);
        //增加族币
        void AddFamilyCoin();
        //增加成员礼金
        void AddHuFuCoin();
        //族群资料界面点击分组成员配置
        void OnGroupBtn();
        //族群成员界面点击召集
        void OnGroupConveneBtn();
    }
    #endregion
}
