/*
 * Runs the friend screen, which has three tabs: recent contacts, friends and QQ friends. It also
 * drives the search and add-friend dialogs, stamina gifting and private chat. Server replies
 * arrive as FromServer events, and HandleMessageImpl dispatches them by command name through the
 * dictionary that RegistEvt builds in the constructor. Most handlers return at once while the main
 * window is closed; otherwise they refresh the list for the current tab. User actions go out as
 * text commands through EldaRaCore.HandleGMCmd. Private messages are taken from the chat system
 * and ordered per peer by last-message time, which also orders the recent contacts list, and are
 * appended to binary files per account.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Msdk;
using UnityEngine;

public class NewFriendSystem  : SubSysBase
{

    private List<PersonInfo> _qqFriends = new List<PersonInfo>();
    /// <summary>
    /// Keyed by player name. SetPlayerInfo reads nickName from here for the QQFriends tab; when a
    /// name has no entry, the item keeps whatever name it already shows.
    /// </summary>
    private Dictionary<string, PersonInfo> DicPersonInfo = new Dictionary<string, PersonInfo>();
    /// <summary>
    /// Returns the backing list instance itself, so callers see and share the same list as
    /// _qqFriends.
    /// </summary>
    public List<PersonInfo> QqFriends { get { return _qqFriends; } }

    /// <summary>
    /// Friend request count saved at the end of EnterSys. CheckShowRedTips reports new requests
    /// only while the live count is above this snapshot. Because it is static, every instance
    /// shares it.
    /// </summary>
    private static int _friendReqCount = 0;

    #region commonUi
    /// <summary>
    /// One entry of _lastMessageReceivedTime: a peer id and the time of the newest message seen
    /// from or to that peer.
    /// </summary>
    private class PlayerIdTimePair
    {
        public long PlayerId;
        public long Time;
    }
    /// <summary>
    /// These window references are null while their window is closed. ExitSys and the OnCloseEvent
    /// listeners set them back to null, and handlers test _mainUi for null before touching the UI.
    /// </summary>
    private FriendSystemMainUi _mainUi;
    private SearchFriendUi _searchFriendUi;
    private AddFriendMessageBox _addFriendMessageBox;
    private TellTaUi _tellQqFriendUi;
    private FamilyRoleHandleMgr _handleMgr;
    /// <summary>
    /// Set when a friend request arrives while the system entry is not open.
    /// SwitchToLatestContracts copies it onto the system item, and ViewChatMessage clears it when
    /// that entry is viewed.
    /// </summary>
    private bool _showSystemItemRedDot;

    /// <summary>
    /// Maps the toggled tab button's name to a tab. Any name other than the two checked falls
    /// through to LatestContracts, and with no window it reports Friends.
    /// </summary>
    private FriendTab CurrentTab
    {
        get
        {
            if (_mainUi == null)
            {
                return FriendTab.Friends;
            }

            var toggled = _mainUi.GetToggledTab();
            var currTab = FriendTab.LatestContracts;
            if (toggled == "FriendsButton")
            {
                currTab = FriendTab.Friends;
            }
            else if (toggled == "QQFriendsButton")
            {
                currTab = FriendTab.QQFriends;
            }
        

            return currTab;
        }
    }

    /// <summary>
    /// Encodes three cases: 0 means no window or nothing toggled; -1 means the toggled item carries
    /// no SPlayerFriendInfo, which is how the code recognises the system-message entry; any other
    /// value is the peer's database id.
    /// </summary>
    private long SelectedPlayerId
    {
        get
        {
            if (_mainUi == null)
            {
                return 0;
            }
            var item = _mainUi.GetToggledPlayerListItem();
            if (item == null)
            {
                return 0;
            }
            var data = item.Data as GameClient.SPlayerFriendInfo;
            if (data == null)
            {
                return -1;
            }
            return data.friend_db_id_;
        }
    }

    /// <summary>
    /// Kept sorted newest first, with at most one entry per player, by SetLastMessageReceivedTime.
    /// RefreshPlayerList uses this order to sort the recent contacts tab.
    /// </summary>
    private List<PlayerIdTimePair> _lastMessageReceivedTime = new List<PlayerIdTimePair>();
    /// <summary>
    /// Peers with unread messages. HandleAddChatMessage adds them, ViewChatMessage removes the
    /// selected one, and the red-dot checks read it.
    /// </summary>
    private List<long> _whoSendNewMessageToMe = new List<long>();
    /// <summary>
    /// Local recent-contacts cache. MergeLatestContracts keeps one entry per id, and the cache is
    /// also the lookup source for names, icons and add-friend dialogs of players who are not
    /// friends.
    /// </summary>
    private List<GameClient.SPlayerFriendInfo> _localLatestContracts = new List<GameClient.SPlayerFriendInfo>();
    /// <summary>
    /// Per-peer conversation cache. SaveConversation fills it; GetConversation prefers it over the
    /// file on disk.
    /// </summary>
    private Dictionary<long, Conversation> _conversations = new Dictionary<long, Conversation>();
    private int MAXNUM = 300;

    //update red dot tips
    public bool CheckShowRedTips()
    {
      // Pending friend requests count only when there are more than the snapshot taken when the
      // screen was last entered. For example, with a snapshot of 2 and 3 live requests, the tip
      // shows.
      bool isReq = _friendReqCount < GameClient.game_client_.friend_sys_.friend_requests_.Count;
      return isReq ||
          _whoSendNewMessageToMe.Count > 0 || RedReceiveStaminaFromFriends()||HaveAnyUnreadMessage();
    }
    #endregion
    #region network handler

    /// <summary>
    /// Static, so the offline-message request in ReqMsg goes out at most once for all instances.
    /// </summary>
    private static bool _RequestedOfflineMessage = false;

    protected override void RegisterHandler()
    {
        ReqFriendInfos();
    }

    public  void ReqFriendInfos()
    {
    }
    /// <summary>
    /// The first recommendation reply opens the search window and sets the flag, so
    /// OnSearchFriendButton afterwards reuses the cached recommendations. Later replies only
    /// refresh the open list.
    /// </summary>
    void  HandleSearchFriendsResultMsg(){
       
       
        
        if (this._mainUi == null)
        {
            return;
        }
        if (!_haveRequestedRecommendFriends)
        {
            _haveRequestedRecommendFriends = true;
            this.ShowSearchFriendUi(false);
        }
        else
        {
            this.RefreshSearchedPlayerList(false);
        }
    
    }
     /// <summary>
     /// A result of 0 means the searched name was not found: a flash notice is shown and the list
     /// stays as it was. Any other value shows the searched players.
     /// </summary>
     void  HandleSearchFriendResultMsg(int result) {
         if (this._mainUi == null)
         {
             return;
         }
         if (result == 0)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("未找到该名称用户");
             return;
         }
         this.RefreshSearchedPlayerList(true);
        
    }
     /// <summary>
     /// With the main window closed, a lobby red-tip refresh event is sent and the system item is
     /// flagged for later. With it open, the red dots depend on whether the user is on another tab,
     /// has the system entry selected (-1), which rebuilds the message list at once, or has a
     /// player selected.
     /// </summary>
     void  HandleAddApplyInfoMsg(){
         if (_mainUi == null)
         {
             GameEvent evt = new GameEvent();
             evt.EvtType = EventMainType.LobbyRefreshRedTip;
             EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
             _showSystemItemRedDot = true;
             return;
         }
        if (this.CurrentTab != FriendTab.LatestContracts)
        {
            this._mainUi.ShowLatestContactsRedDot(true);
            this._showSystemItemRedDot = true;
        }
        else if (this.SelectedPlayerId == -1)
        {
            this.ShowSystemItemRedDot(false);
            this._mainUi.ShowLatestContactsRedDot(HaveAnyUnreadMessage());
            this.RefreshSystemMessage();
        }
        else
        {
            this.ShowSystemItemRedDot(true);
            this._mainUi.ShowLatestContactsRedDot(true);
        }
    }
    /// <summary>
    /// Index 0 is the system item that SwitchToLatestContracts adds first on the recent contacts
    /// tab.
    /// </summary>
    void ShowSystemItemRedDot(bool show)
    {
        var items = this._mainUi.GetPlayerListItems();
        if (items != null && items.Count != 0) items[0].ShowRedDot(show);
    }
    /// <summary>
    /// Rebuilds the message pane from friend_requests_, one system line per request. The refresh
    /// coroutine is started after all items are added.
    /// </summary>
    void  RefreshSystemMessage(){
        this._mainUi.ClearMessageList();
        List<GameClient.SPlayerFriendInfo> _info = GameClient.game_client_.friend_sys_.friend_requests_;
        for (int i = 0; i < _info.Count; ++i)
        {
            var item = this._mainUi.AddMessageListItem("NewFriendSystem/SystemMessageItem");
            if (item != null)
            {
                // A requester who is already a friend gets plain text. Others get a url tag of the
                // form Player:id, which OnClickedOnUrl handles.
                if (IsAlreadyFriends(_info[i].friend_db_id_))
                {
                    item.SetMessageContent(string.Format("【[17c6ff]{0}[-]】已经把你添加到好友列表啦！常联系哦！", _info[i].name_));
                }
                else
                {
                    item.AddUrlClickListener(OnClickedOnUrl);
                    item.SetMessageContent(string.Format("【[17c6ff]{0}[-]】已经把你添加到好友列表啦！常联系哦！[url=Player:{1}]【[5aff7d]加为好友[-]】[/url]", _info[i].name_, _info[i].friend_db_id_));
                }
            }
        }

        EldaRaCore.GetIntance().StartCoroutine(this._mainUi.RefreshMessageList());
    }

    /// <summary>
    /// Parses the url payload written by RefreshSystemMessage. For example, "Player:12345" splits
    /// into "Player" and "12345", which leads to ShowConfirmAddFriendUi(12345, true). Payloads with
    /// another prefix are ignored.
    /// </summary>
    void OnClickedOnUrl(object param)
    {
        string str = (string)param;
        string[] urlInfo = str.Split(':');
        if (urlInfo[0] == "Player")
        {
            long id = Convert.ToInt64(urlInfo[1]);
            ShowConfirmAddFriendUi(id, true);
        }
    }

    /// <summary>
    /// A new friend refreshes whichever list is visible. On the recent contacts tab it hides the
    /// add-stranger button when the selected peer has just become a friend.
    /// </summary>
    void  HandleAddFriendInfoMsg()
    {
        if (this._mainUi == null)
        {
            return;
        }
        if (this._searchFriendUi != null)
        {
            // _isSearchOrRecommand picks the searched-players list (true) or the recommendations
            // (false), matching whichever request was sent last.
            this.RefreshSearchedPlayerList(_isSearchOrRecommand);
        }
        if (this.CurrentTab == FriendTab.Friends)
        {
            this.RefreshPlayerList();
        }
        else if (CurrentTab == FriendTab.LatestContracts)
        {
            if (this.SelectedPlayerId > 0 && this.IsAlreadyFriends(this.SelectedPlayerId))
            {
                this._mainUi.ShowAddStrangerAsFriendButton(false);
            }
        }
    }

    void  HandleUpdateFriendInfoMsg()
    {
        if (this._mainUi == null)
        {
            return;
        }
        if (this.CurrentTab == FriendTab.Friends)
        {
            this.RefreshPlayerList();
        }
    }
     /// <summary>
     /// After a removal on the Friends tab, if nothing is selected any more (0), the chat pane is
     /// cleared and the placeholder shown. On the recent contacts tab, the add button reappears if
     /// the selected peer is no longer a friend.
     /// </summary>
     void  HandleDelFriendInfoMsg(){
         if (this._mainUi == null)
         {
             return;
         }
         if (this.CurrentTab == FriendTab.Friends)
         {
             this.RefreshPlayerList();
             if (this.SelectedPlayerId == 0)
             {
                 this._mainUi.ClearMessageList();
                 this._mainUi.ShowNoTargetDialog(true);
                 this._mainUi.ShowGirl(true);
             }
         }
         else if (this.CurrentTab == FriendTab.LatestContracts)
         {
             if (this.SelectedPlayerId > 0 && !this.IsAlreadyFriends(this.SelectedPlayerId))
             {
                 this._mainUi.ShowAddStrangerAsFriendButton(true);
             }
         }
     }

    #endregion

    #region commonFunction
    /// <summary>
    /// Guarded by the static flag, so the offline messages are requested once and later calls do
    /// nothing.
    /// </summary>
    public void ReqMsg()
    {
        if (!_RequestedOfflineMessage)
        {
            _RequestedOfflineMessage = true;
            EldaRaCore.HandleGMCmd("requestOffMsg");
        }
    }

    /// <summary>
    /// Creates the main window, seeds the tab red dots, and wires every UI event to its handler. It
    /// then requests offline messages and resets the recommendation flag, so the first search click
    /// on a new window asks the server for recommendations again.
    /// </summary>
    void InitDataFromServer()
    {
        _mainUi = new FriendSystemMainUi();
        _mainUi.ShowFriendsRedDot(HaveAnyUnreadMessage() || this.CanReceiveStaminaFromFriends());
        _mainUi.ShowQqFriendsRedDot(this.CanReceiveStaminaFromFriends());
        _mainUi.ShowLatestContactsRedDot(HaveAnyUnreadMessage());
        _mainUi.OnSwitchFriendUiTabEvent.AddListener(SwitchTab);
        _mainUi.OnAddStrangerAsFriendButtonEvent.AddListener(OnAddStrangerAsFriendButton);
        _mainUi.OnInviteQqFriendButtonEvent.AddListener(OnInviteQqFriendbutton);
        _mainUi.OnReceiveAllStaminaButtonEvent.AddListener(OnReceiveAllStaminaButton);
        _mainUi.OnSearchFriendButtonEvent.AddListener(OnSearchFriendButton);
        _mainUi.OnSendAllStaminaButtonEvent.AddListener(OnSendAllStaminaButton);
        _mainUi.OnSendChatMessageButtonEvent.AddListener(OnSendChatMessageButton);
        _mainUi.CloseButtonEvent.AddListener(OnCloseMainUi);
        _mainUi.OnVoiceBtnEvent.AddListener(OnVoiceBtn);
        _mainUi.OnKeyboardBtnEvent.AddListener(OnKeyboardBtn);
        _mainUi.OnPressRecordBtnEvent.AddListener(OnPressRecordBtn);
        _mainUi.OnOnReleaseRecordBtnEvent.AddListener(OnOnReleaseRecordBtn);

        this.ReqMsg();

        _haveRequestedRecommendFriends = false;
    }

    private void OnOnReleaseRecordBtn()
    {
    

    }

    private void OnPressRecordBtn()
    {
      
    }

    private void OnKeyboardBtn()
    {
        this._mainUi.ShowVoiceRecord(false);
    }

    private void OnVoiceBtn()
    {
        this._mainUi.ShowVoiceRecord(true);
    }

    /// <summary>
    /// Stops queued voice auto-play before asking the event manager to switch back to the lobby
    /// subsystem.
    /// </summary>
    private void OnCloseMainUi()
    {
        ChatDialogMgr.GetInstance().StopAndClearVoiceAutoPlay();
        GameEvent evt = new GameEvent();
        evt.EvtType = EventMainType.ChangeSys;
        evt.Para = new LobbySysPara(true, -1);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Sends a private chat to the name that GetSendChatTargetName resolves for the current
    /// selection.
    /// </summary>
    void  OnSendChatMessageButton( string text)
    {
        GameClient.game_client_.chat_system_.sendChat(EChatType.CT_PRIVATE, string.Empty, 0, text, GetSendChatTargetName());
    }

    /// <summary>
    /// Looks the selected id up in friends_ first, then in the local recent contacts. Returns an
    /// empty string when neither list has it, including the 0 and -1 selection cases.
    /// </summary>
    string GetSendChatTargetName()
    {
        var target = GameClient.game_client_.friend_sys_.friends_.Find((friend) => friend.friend_db_id_ == this.SelectedPlayerId);
        if (target == null)
        {
            target = _localLatestContracts.Find((friend) => friend.friend_db_id_ == this.SelectedPlayerId);
        }
        if (target == null)
        {
            return string.Empty;
        }
        return target.name_;
    }
    /// <summary>
    /// Positive ids only, so the system entry (-1) and an empty selection (0) are ignored.
    /// </summary>
    void  OnAddStrangerAsFriendButton()
    {
        if (this.SelectedPlayerId > 0)
        {
            this.ShowConfirmAddFriendUi(this.SelectedPlayerId,true);
        }
    }

    void  OnInviteQqFriendbutton(){
    }

    /// <summary>
    /// True as soon as any player on the current tab has is_send_power_ equal to 0. On the recent
    /// contacts tab it always returns false.
    /// </summary>
    private bool CanSendAllPower()
    {
      

        if (this.CurrentTab == FriendTab.Friends)
        {
            var players = GameClient.game_client_.friend_sys_.friends_;
            for (var i = 0; i < players.Count; i++)
            {
                if (players[i].is_send_power_ == 0)
                {
                    return true;
                }
            }
        }
        else if (this.CurrentTab == FriendTab.QQFriends)
        {
            var players = GameClient.game_client_.friend_sys_.qq_friends_;
            for (var i = 0; i < players.Count; i++)
            {
                if (players[i].is_send_power_ == 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Checks run in order: an empty list for the tab, then whether anyone is still unsent. Only
    /// then is the batch command sent.
    /// </summary>
    void OnSendAllStaminaButton()
    {
        if (this.CurrentTab == FriendTab.Friends && GameClient.game_client_.friend_sys_.friends_.Count == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("你还没有好友，无法赠送！");
            return;
        }
        if (this.CurrentTab == FriendTab.QQFriends && GameClient.game_client_.friend_sys_.qq_friends_.Count == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("你还没有好友，无法赠送！");
            return;
        }
        if (!CanSendAllPower())
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("全部好友均已赠送！");
            return;
        }
        // The trailing argument is 1 for the Friends tab and 2 otherwise, for example
        // "sendAllFriendsPower 1".
        EldaRaCore.HandleGMCmd("sendAllFriendsPower " + (this.CurrentTab == FriendTab.Friends ? 1 : 2));
    }

    /// <summary>
    /// Same empty-list checks as the send-all button, then "receieveAllPower" with tab code 1 for
    /// Friends or 2 otherwise. Whether anything can be received is left to the server reply,
    /// handled by HandleReceieveAllPowerCmd.
    /// </summary>
    void OnReceiveAllStaminaButton()
    {
      
        {
            if (this.CurrentTab == FriendTab.Friends && GameClient.game_client_.friend_sys_.friends_.Count == 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("你还没有好友，无法领取！");
                return;
            }
            if (this.CurrentTab == FriendTab.QQFriends && GameClient.game_client_.friend_sys_.qq_friends_.Count == 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("你还没有好友，无法领取！");
                return;
            }
            EldaRaCore.HandleGMCmd("receieveAllPower " + (this.CurrentTab == FriendTab.Friends ? 1 : 2));
        }
    }

   
     /// <summary>
     /// Validates the typed name in order: empty, then stringFilter (any non-zero result rejects,
     /// and name is passed by ref), already a friend, then the player's own name. Only after all
     /// four pass is the search sent.
     /// </summary>
     void  OnSearchFriendButton(object param){
         string name = (string) param;
         if (String.IsNullOrEmpty(name))
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("请输入玩家昵称");
             return;
         }
      
         if (GameClient.game_client_.stringFilter(ref name) != 0)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("包含非法字符,请重新输入");
             return;
         }
         if (IsAlreadyFriends(name))
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("已经是好友");
             return;
         }
         if (EldaRaCore.GetIntance().player_.playerName_ == name)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("查找对象不能为自己");
             return;
         }

         EldaRaCore.HandleGMCmd("searchFriend " + name);
         // Marks the last request as a name search, so later add-friend updates refresh the
         // searched list instead of the recommendations.
         _isSearchOrRecommand = true;
    }

    /// <summary>
    /// Matches by exact name against friends_. The overload below matches by database id.
    /// </summary>
    bool IsAlreadyFriends(string name)
    {
        var friends = GameClient.game_client_.friend_sys_.friends_;
        return friends.Exists((friend) => friend.name_ == name);
    }

    bool IsAlreadyFriends(long playerId)
    {
        var friends = GameClient.game_client_.friend_sys_.friends_;
        return friends.Exists((friend) => friend.friend_db_id_ == playerId);
    }

    /// <summary>
    /// Starts a cooldown of ANOTHER_SEARCH_REFRESH_TIME ticks on a repeat timer with interval 1.
    /// </summary>
    void OnAnotherRecommandation()
    {
        _timeToAllowAnotherSearch = ANOTHER_SEARCH_REFRESH_TIME;
        __anotherSearchTimerId = TimerHelper.SetRepeatTimer(() =>
        {
            // The counter is decremented before the test. Starting from 5, the first four ticks
            // show 4, 3, 2, 1 and keep the button disabled; the fifth reaches 0, kills the timer
            // and re-enables the button.
            if((--_timeToAllowAnotherSearch)<=0)
            {
                TimerHelper.KillTimer(__anotherSearchTimerId);
                if (this._searchFriendUi != null)
                {
                    this._searchFriendUi.IsAnotherSearchButtonEnabled = true;
                    this._searchFriendUi.SetAnotherSearchButtonText("换一批");
                }
            }
              else if (this._searchFriendUi != null)
            {
                if (this._searchFriendUi.IsAnotherSearchButtonEnabled)
                {
                    this._searchFriendUi.IsAnotherSearchButtonEnabled = false;
                }
                this._searchFriendUi.SetAnotherSearchButtonText("冷却（" + _timeToAllowAnotherSearch + "）");
            }
        },1);
    }
    /// <summary>
    /// Requests a new batch of recommendations and marks the last request as recommendation, not
    /// search.
    /// </summary>
    void OnTryAnotherRecommendationButton()
    {
        EldaRaCore.HandleGMCmd("searchFriends ");
        _isSearchOrRecommand = false;
    }
    #endregion
    #region Init
    private int _timeToAllowAnotherSearch;
    private static int ANOTHER_SEARCH_REFRESH_TIME = 5; // seconds
    UnityEngine.MonoBehaviour _monoBehaviourForCoroutine;
    /// <summary>
    /// An empty MonoBehaviour that EnterSys attaches to a new GameObject, so there is a component
    /// on which to run coroutines.
    /// </summary>
    private class CoroutineHost : UnityEngine.MonoBehaviour
    {
    }
    private int __anotherSearchTimerId;

    /// <summary>
    /// Registers the event handlers and builds the command dictionary as soon as the subsystem is
    /// constructed.
    /// </summary>
    public NewFriendSystem() : base(ESubSys.Friend)
    {
        RegistEvt();
    }
    /// <summary>
    /// False until the first recommendation reply arrives; InitDataFromServer resets it for each
    /// new window.
    /// </summary>
    bool _haveRequestedRecommendFriends = false;
    private bool _myQqInfoReturned = false;
    bool _isSearchOrRecommand = false;
    /// <summary>
    /// An optional LobbyPlayerInfo opens the screen on that player. It is converted, merged into
    /// the recent contacts and stamped with the current time, so it sorts to the top of that tab.
    /// The window is then created or refreshed, and the player is toggled one frame later.
    /// </summary>
    public  override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        GameClient.SPlayerFriendInfo playerInfo = null;
        if (changeSysPara.optionalParam != null)
        {
            LobbyPlayerInfo player = changeSysPara.optionalParam as LobbyPlayerInfo;
            if (player != null)
            {
                playerInfo = this.LobbyPlayerInfoToSPlayerFriendInfo(player);
                if (playerInfo != null)
                {
                    List<GameClient.SPlayerFriendInfo> latestContract = new List<GameClient.SPlayerFriendInfo>();
                    latestContract.Add(playerInfo);
                    MergeLatestContracts(latestContract);
                    SetLastMessageReceivedTime(playerInfo.friend_db_id_, (long)GameClient.getDateSec());
                }
            }
        }
        if (this._mainUi == null)
        {
            this.InitDataFromServer();
        }
        else
        {
            this.RefreshPlayerList();
        }

        if (playerInfo != null)
        {
            // The coroutine host is created once and reused on later entries.
            if (this._monoBehaviourForCoroutine == null)
            {
                var go = new GameObject();
                this._monoBehaviourForCoroutine = go.AddComponent<CoroutineHost>();
            }
            this._monoBehaviourForCoroutine.StartCoroutine(this.SetPlayerListItemToggledNextFrame(playerInfo.friend_db_id_));
        }

        // Saved last, so requests that arrived before this entry no longer count as new for
        // CheckShowRedTips.
        _friendReqCount = GameClient.game_client_.friend_sys_.friend_requests_.Count;
    }

    /// <summary>
    /// yield return 0 makes Unity resume the coroutine on the next frame, so the toggle is applied
    /// after this frame's list building.
    /// </summary>
    private System.Collections.IEnumerator SetPlayerListItemToggledNextFrame(long playerId)
    {
        yield return 0;
        this.SetPlayerListItemToggled(playerId, true);
    }

    /// <summary>
    /// Returns true only when the time is newer than the player's recorded time, or when the player
    /// has none. HandleAddChatMessage relies on this to skip messages it has already stored.
    /// </summary>
    private bool SetLastMessageReceivedTime(long playerId, long time)
    {
        var changed = false;
        var record = this._lastMessageReceivedTime.Find((item) => item.PlayerId == playerId);
        // A time equal to or older than the record changes nothing. With a recorded 200, setting
        // 200 or 100 returns false.
        if (record == null || record.Time < time)
        {
            if (record != null)
            {
                this._lastMessageReceivedTime.Remove(record);
            }
            // The entry is placed before the first entry with a smaller time. For example,
            // [(A,300),(B,200)] plus (C,250) gives [(A,300),(C,250),(B,200)]; entries with equal
            // times keep their arrival order.
            var i = 0;
            for (; i < this._lastMessageReceivedTime.Count; i++)
            {
                if (this._lastMessageReceivedTime[i].Time < time)
                {
                    this._lastMessageReceivedTime.Insert(i, new PlayerIdTimePair() { PlayerId = playerId, Time = time });
                    break;
                }
            }
            // No smaller time was found, so the entry is the oldest and goes at the end. An empty
            // list also takes this path.
            if (i == this._lastMessageReceivedTime.Count)
            {
                this._lastMessageReceivedTime.Add(new PlayerIdTimePair() { PlayerId = playerId, Time = time });
            }
            changed = true;
        }
        return changed;
    }

    /// <summary>
    /// Copies the lobby fields into a friend record and marks it online. vip_level_ and prof_ are
    /// narrowed to byte by the casts.
    /// </summary>
    private GameClient.SPlayerFriendInfo LobbyPlayerInfoToSPlayerFriendInfo(LobbyPlayerInfo lobbyPlayerInfo)
    {
        GameClient.SPlayerFriendInfo item = new GameClient.SPlayerFriendInfo()
        {
            friend_db_id_ = lobbyPlayerInfo.m_dbPlayerID,
            headIcon_id_ = lobbyPlayerInfo.headIconId,
            level_ = lobbyPlayerInfo.m_playerLv,
            vip_level_ = (byte)lobbyPlayerInfo.m_vipLevel,
            name_ = lobbyPlayerInfo.m_playerName,
            prof_ = (byte)lobbyPlayerInfo.m_playerType,
            family_name_ = lobbyPlayerInfo.faminlyName,
            family_id = lobbyPlayerInfo.familyId,
            online_ = 1,
        };
        return item;
    }
    /// <summary>
    /// Adds each source contact. An existing entry with the same id is replaced and moves to the
    /// end, so ids stay unique.
    /// </summary>
    private void MergeLatestContracts(List<GameClient.SPlayerFriendInfo> src)
    {
        for (var i = 0; i < src.Count; i++)
        {
            var equalFriend = _localLatestContracts.Find((info) => info.friend_db_id_ == src[i].friend_db_id_);
            if (equalFriend != null)
            {
                _localLatestContracts.Remove(equalFriend);
            }

            _localLatestContracts.Add(src[i]);
        }
    }
    /// <summary>
    /// Kills the tab timer, then closes every window and nulls its reference. Server handlers that
    /// arrive afterwards see a null _mainUi and return early. The window's asset bundle is released
    /// last.
    /// </summary>
    public override void ExitSys()
    {
        TimerHelper.KillTimer(m_timeID);
        m_timeID = 0;
        m_index = 0;
        if (this._handleMgr != null)
        {
            this._handleMgr.Destroy();
            this._handleMgr = null;
        }
        if (this._mainUi != null)
        {
            this._mainUi.Close();
            this._mainUi = null;
        }
        if (this._addFriendMessageBox != null)
        {
            this._addFriendMessageBox.Close();
            this._addFriendMessageBox = null;
        }
        if (this._searchFriendUi != null)
        {
            this._searchFriendUi.Close();
            this._searchFriendUi = null;
        }
        if (this._tellQqFriendUi != null)
        {
            this._tellQqFriendUi.Close();
            this._tellQqFriendUi = null;
        }
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("NewFriendSystem/FriendSystemMainUI");
    }

    #endregion

    #region QQFriend

    #endregion

    #region someTest

    /// <summary>
    /// Repeat timer started on the first tab switch and killed in ExitSys. m_index below counts its
    /// ticks.
    /// </summary>
    private int m_timeID;//用于计时;

    private int m_index;

    private bool isFristReq = false;

    #endregion
    #region Latest Contract
    /// <summary>
    /// On the first switch after entering, it starts a counter that adds 1 to m_index per tick. It
    /// then updates the friend count and runs the set-up for the tab now toggled.
    /// </summary>
    private void SwitchTab()
    {
        if (this.m_timeID == 0)
        {
            this.m_index = 0;
            this.m_timeID = TimerHelper.SetRepeatTimer(() =>
                {
                    m_index++;
                }, 1);
        }//计时

        this._mainUi.SetfriendCount();

        switch (this.CurrentTab)
        {
            case FriendTab.LatestContracts:
                this.SwitchToLatestContracts();
                break;
            case FriendTab.Friends:
                this.SwitchToFriends();
                break;
            case FriendTab.QQFriends:
                this.SwitchToQqFriends();
                break;
        }
    }

    /// <summary>
    /// Resets the panes for the recent contacts tab. The system item must be added before
    /// RefreshPlayerList, because that method treats index 0 of the list as the system item and
    /// skips it.
    /// </summary>
    private void SwitchToLatestContracts()
    {
        this._mainUi.ClearMessageList();
        this._mainUi.ClearPlayerList();
        this._mainUi.ShowAddStrangerAsFriendButton(false);
        this._mainUi.ShowChatPart(false);
        this._mainUi.ShowInviteQqFriendButton(false);
        this._mainUi.ShowSearchFriendButton(true);
        this._mainUi.ShowSendAllAndReceiveAllButton(false);
        this._mainUi.ShowNoTargetDialog(true);
        this._mainUi.ShowGirl(true);
        this._mainUi.ShowQqFriendDialog(false);
        this._mainUi.ShowLatestContactsRedDot(this.HaveAnyUnreadMessage() || this._showSystemItemRedDot);
        var systemItem = this._mainUi.AddPlayerListItem("NewFriendSystem/SystemItem");
        systemItem.ShowRedDot(this._showSystemItemRedDot);
        systemItem.OnViewChatMessageButtonEvent.AddListener(ViewChatMessage);
        this._mainUi.SetBatchBtnsInactive();
        RefreshPlayerList();
    }

    /// <summary>
    /// Resets the panes for the Friends tab, sets the red dots, and rebuilds the list from
    /// friends_.
    /// </summary>
    private void SwitchToFriends()
    {
        this._mainUi.ClearMessageList();
        this._mainUi.ClearPlayerList();
        this._mainUi.ShowAddStrangerAsFriendButton(false);
        this._mainUi.ShowChatPart(false);
        this._mainUi.ShowInviteQqFriendButton(false);
        this._mainUi.ShowQqFriendDialog(false);
        this._mainUi.ShowSearchFriendButton(true);
        this._mainUi.ShowSendAllAndReceiveAllButton(true);
        this._mainUi.ShowNoTargetDialog(true);
        this._mainUi.ShowGirl(true);
        this._mainUi.ShowQqFriendDialog(false);
        this._mainUi.ShowFriendsRedDot(this.HaveAnyUnreadMessage() || this.CanReceiveStaminaFromFriends());
        this._mainUi.ShowStaminaRedDot(this.CanReceiveStaminaFromFriends());
        this._mainUi.SetBatchBtnsInactive();
        RefreshPlayerList();
    }

    /// <summary>
    /// On the QQFriends tab, stores the target name for the TellTaUi shown after a successful send.
    /// </summary>
    void SendFriendStamina(object param)
    {
        var playerInfo = param as GameClient.SPlayerFriendInfo;
        if (this.CurrentTab == FriendTab.QQFriends)
        {
            _qqFriendsTabTarget = playerInfo.name_;
        }
        // Friends are addressed by id with code 1, others by name with code 2. For example, friend
        // 42 gives "sendFriendPower 1 42".
        EldaRaCore.HandleGMCmd("sendFriendPower " + (this.CurrentTab == FriendTab.Friends ? 1 : 2) + " " + (this.CurrentTab == FriendTab.Friends ? playerInfo.friend_db_id_.ToString() : playerInfo.name_));
    }

    /// <summary>
    /// Opens whatever is selected. The system entry shows friend-request lines and the batch
    /// buttons. A player loads the stored conversation, clears that player's unread mark, and shows
    /// the add button only for non-friends.
    /// </summary>
    void ViewChatMessage()
    {
        this._mainUi.ShowGirl(false);
        this._mainUi.ShowNoTargetDialog(false);
        this._mainUi.ClearMessageList();
        if ((this.CurrentTab == FriendTab.LatestContracts) && this.SelectedPlayerId == -1)
        {
            this._showSystemItemRedDot = false;
            this.ShowSystemItemRedDot(false);
            this._mainUi.ShowLatestContactsRedDot(this.HaveAnyUnreadMessage());
            this.RefreshSystemMessage();
            this._mainUi.ShowChatPart(false);
            this._mainUi.ShowAddStrangerAsFriendButton(false);
            this._mainUi.SetBatchBtnsActive();
        }
        else
        {
            
            this.SetPlayerListItemRedDot(this.SelectedPlayerId,false);
            this.RefreshConversation();
            this._whoSendNewMessageToMe.Remove(this.SelectedPlayerId);
            this._mainUi.ShowChatPart(true);
            this._mainUi.ShowAddStrangerAsFriendButton(!this.IsAlreadyFriends(this.SelectedPlayerId));
            this._mainUi.SetBatchBtnsInactive();
        }
    }
    /// <summary>
    /// Accepts either a friend record or its id as a string. The player is looked up in friends_,
    /// then the recent contacts, then the friend requests. Only a hit in friends_ counts as a
    /// friend for the detail popup.
    /// </summary>
    void ViewPlayerDetail(object param)
    {
        var players = GameClient.game_client_.friend_sys_.friends_;
        long playerId = 0;
        if (param is GameClient.SPlayerFriendInfo)
        {
            playerId = (param as GameClient.SPlayerFriendInfo).friend_db_id_;
        }
        else if (param is string)
        {
            playerId = System.Convert.ToInt64((string)param);
        }
        var player = players.Find(f => f.friend_db_id_ == playerId);

        var isFriend = player != null;
        if (player == null)
        {
            player = _localLatestContracts.Find((friend) => friend.friend_db_id_ == playerId);
        }

        if (player == null)
        {
            player = GameClient.game_client_.friend_sys_.friend_requests_.Find((friend) => friend.friend_db_id_ == playerId);
        }
        
        
      
        if (player != null)
        {
            LobbyPlayerInfo lobbyPlayerInfo = new LobbyPlayerInfo();
            lobbyPlayerInfo.m_playerName = player.name_;
            lobbyPlayerInfo.m_playerLv = player.level_;
            lobbyPlayerInfo.m_vipLevel = player.vip_level_;
            lobbyPlayerInfo.m_playerType = (GameClient.EPlayerProfession)player.prof_;
            lobbyPlayerInfo.headIconId = player.headIcon_id_;
            lobbyPlayerInfo.m_playerID = (int)player.friend_db_id_;
            lobbyPlayerInfo.m_dbPlayerID = (long)player.friend_db_id_;
            lobbyPlayerInfo.faminlyName = player.family_name_;
            lobbyPlayerInfo.familyId = player.family_id;

            RoleClickManager.getInstance().showFunctionUI(lobbyPlayerInfo,
                isFriend ? TGEnum.PlayerSceneEnum.PS_FRIEND : TGEnum.PlayerSceneEnum.PS_LastFriend,
                false);
        }
    }

    /// <summary>
    /// Counts whole days between now (seconds since date_1970_) and time. For example, a gap of
    /// 200000 seconds gives 2 days. Any gap under 86400 seconds gives the within-24-hours text.
    /// </summary>
    string GetLastLoginTimeString(long time)
    {
        var delta = (DateTime.Now - GameClient.date_1970_).TotalSeconds;
        if (delta - time >= 24 * 60 * 60)
        {
            var days = (int)((delta - time) / (24 * 60 * 60));
			return days + "天前";
        }
        return "24小时内";
    }

    /// <summary>
    /// Fills one list item from a friend record, laid out per tab. Its Data is set first, because
    /// SelectedPlayerId and SetPlayerListItemToggled read the record back from it.
    /// </summary>
    private void SetPlayerInfo(GameClient.SPlayerFriendInfo info, PlayerListItem item,int index)
    {
        if (item == null || info == null)
        {
            Debug.Log("null .....");
            return;
        }
        item.Data = info;
       
        // A head icon id of 0 leaves the item's current icon unchanged.
        if (info.headIcon_id_ != 0)
        {
            item.SetPlayerIcon(PubMethod.GetPlayerTextureIconById(info.headIcon_id_));
        }
        item.SetPlayerLevel(info.level_);
        // Items are reused across refreshes, so old receive listeners are removed before adding
        // again to avoid double sends.
        item.OnReceiveStaminaButtonEvent.RemoveAllListeners();
        if (this.CurrentTab == FriendTab.Friends)
        {
            item.SetPlayerName(info.name_);
            item.SetReceiveStaminaButtonEnabled(info.power_num_, info.is_receive_power_);
            item.SetSendStaminaButtonEnabled(info.is_send_power_ == 0);
            item.ShowRedDot((info.friend_db_id_) != this.SelectedPlayerId && this.HaveUnreadMessage(info.friend_db_id_));
            item.SetPlayerVipLevel(info.vip_level_);
            item.SetOnlineStatus(info.online_ == 1);
            item.SetToggled((info.friend_db_id_) == this.SelectedPlayerId);
            item.OnReceiveStaminaButtonEvent.AddListener(ReceiveOnePower);
            item.ShowTips(false);
            item.SetPlayerID(1, info.friend_db_id_.ToString());
        }
        else if (this.CurrentTab == FriendTab.QQFriends)
        {
            // QQFriends items use the nickname from DicPersonInfo, cut to 6 characters plus an
            // ellipsis. For example, "ABCDEFGH" becomes "ABCDEF...". A missing or empty nickname
            // skips SetPlayerName.
            if (this.DicPersonInfo.ContainsKey(info.name_))
            {
                string p = this.DicPersonInfo[info.name_].nickName;
                if (p != null && p != "")
                {
                    if (p.Length > 6)
                    {
                        p = p.Substring(0, 6) + "...";
                    }
                    item.SetPlayerName(p);
                }
            }
            item.SetReceiveStaminaButtonEnabled(info.power_num_, info.is_receive_power_);
            item.SetSendStaminaButtonEnabled(info.is_send_power_ == 0);

            item.SetLastPlayedServerName(info.server_name_);
            item.OnReceiveStaminaButtonEvent.AddListener(ReceiveOnePower);
            // Rank is 1-based, in the order of qq_friends_.
            item.SetPlayerRank(index + 1);
            item.ShowRedDot(false);
            item.SetPlayerID(2, info.name_);
        }
        else
        {
            item.SetPlayerName(info.name_);
            item.ShowReceiveStaminaButton(false);
            item.ShowSendStaminaButton(false);
            item.ShowRedDot((info.friend_db_id_) != this.SelectedPlayerId && this.HaveUnreadMessage(info.friend_db_id_));
            item.SetPlayerVipLevel(info.vip_level_);
            item.SetOnlineStatus(info.online_ == 1);
            item.SetToggled((info.friend_db_id_) == this.SelectedPlayerId);
            item.ShowTips(true);
            item.SetPlayerID(2, info.friend_db_id_.ToString());
        }
        // Last-login text is shown on the Friends and QQFriends tabs only.
        if ((this.CurrentTab == FriendTab.Friends) || (this.CurrentTab == FriendTab.QQFriends))
        {
            string time = GetLastLoginTimeString(info.last_time_);
            item.SetLastLoginTime(time, info.online_ == 1 ? new Color(90f, 255f, 125f) : new Color(130f, 160f, 180f));
        }
    }
    
    /// <summary>
    /// Forwards the item's ReciverData as "receievePower type id". Any other payload is ignored.
    /// </summary>
    void ReceiveOnePower(object _obj)
    {
        ReciverData ri = _obj as ReciverData;
        if (ri != null)
        {
            Debug.Log("receievePower " + ri.type + " " + ri.id);
            EldaRaCore.HandleGMCmd("receievePower " + ri.type + " " + ri.id);
        }
    }
    #endregion

    #region qqFriend
    /// <summary>
    /// Unlike the other tabs, this set-up does not call RefreshPlayerList; the list is filled when
    /// HandleUpdateQqFriendsCmd runs on this tab.
    /// </summary>
    private void SwitchToQqFriends()
    {
        this._mainUi.ClearMessageList();
        this._mainUi.ClearPlayerList();
        this._mainUi.ShowAddStrangerAsFriendButton(false);
        this._mainUi.ShowChatPart(false);
        this._mainUi.SetBatchBtnsInactive();
        this._mainUi.ShowQqFriendDialog(true);
        this._mainUi.ShowSearchFriendButton(false);
        this._mainUi.ShowSendAllAndReceiveAllButton(true);
        this._mainUi.ShowNoTargetDialog(false);
        this._mainUi.ShowGirl(true);
        this._mainUi.ShowQqFriendsRedDot(this.CanReceiveStaminaFromFriends());
        this._mainUi.ShowStaminaRedDot(this.CanReceiveStaminaFromFriends());
    }

     /// <summary>
     /// Logs each QQ friend's stamina flags, then rebuilds the list, but only while the QQFriends
     /// tab is shown.
     /// </summary>
     void  HandleUpdateQqFriendsCmd(){
      
         if (this._mainUi == null)
         {
             return;
         }
         if (this.CurrentTab == FriendTab.QQFriends)
         {
             Debug.Log("HandleUpdateQqFriendsCmd " + GameClient.game_client_.friend_sys_.qq_friends_.Count);
             var players = GameClient.game_client_.friend_sys_.qq_friends_;
             for (var i = 0; i < players.Count; i++)
             {
                 EldaRaCore.Log("name_ " + players[i].name_ + " is_receive_power_ " + players[i].is_receive_power_ + " is_send_power_ " + players[i].is_send_power_+ "power_num_"+players[i].power_num_);
             }
             this.RefreshPlayerList();
         }
    }

     /// <summary>
     /// Rebuilds the recent list when it is visible. The lobby friend red point is refreshed
     /// whenever the window is open.
     /// </summary>
     void  HandleUpdateRecentContactsCmd(){
         if (this._mainUi == null)
         {
             return;
         }
        if (this.CurrentTab == FriendTab.LatestContracts)
        {
            this.RefreshPlayerList();
        }
        var lobbySys = EldaRaCore.GetIntance().GetSubSys<LobbySys>(ESubSys.Lobby);
        if (lobbySys != null)
        {
            lobbySys.RefreshFriendRedPoint();
       }
    }
     /// <summary>
     /// Only state 0 is handled. It lights the stamina button on the tab that matches qq, or that
     /// tab's own red dot when another tab is shown. Other states are logged as errors.
     /// </summary>
     void  HandleUpdateFriendPowerCmd(bool qq,long pid,int num,int state){
         if (this._mainUi == null)
         {
             return;
         }
         if (state == 0)
         {
             if (!qq)
             {
                 if (this.CurrentTab == FriendTab.Friends)
                 {
                     this._mainUi.ShowStaminaRedDot(true);
                 }
                 else
                 {
                     this._mainUi.ShowFriendsRedDot(true);
                 }
             }
             else
             {
                 if (this.CurrentTab == FriendTab.QQFriends)
                 {
                     this._mainUi.ShowStaminaRedDot(true);
                 }
                 else
                 {
                     this._mainUi.ShowQqFriendsRedDot(true);
                 }
             }
         }
         else
         {
             EldaRaCore.LogError("unknown HandleUpdateFriendPowerCmd state " + state);
         }
    }

     /// <summary>
     /// State 0 means success and redraws the list to update the send buttons. States 1 and 5 only
     /// show notices; any other state is logged.
     /// </summary>
     void HandleSendAllFriendsPowerCmd(int state)
     {
         if (this._mainUi == null)
         {
             return;
         }
         if (state == 1)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("钻石不足");
         }
         else if (state == 5)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("没有可赠送的好友");
         }
         else if (state == 0)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("赠送体力成功！");
             this.RefreshPlayerList();
         }
         else
         {
             EldaRaCore.LogError("unknown HandleSendAllFriendsPowerCmd state " + state);
         }
     }
     /// <summary>
     /// State 0 clears the stamina dot. The Friends tab dot stays lit only while unread messages
     /// remain, while the QQ dot is cleared outright. States 1, 2, 6 and 7 only show notices.
     /// </summary>
     void  HandleReceieveAllPowerCmd(bool qq,int state){
         if (this._mainUi == null)
         {
             return;
         }
        if (state == 1)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("钻石不足");
         }
         else if (state == 2)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("已到达体力上限，无法领取");
         }
         else if (state == 6)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("没有可领取体力");
         }
         else if (state == 7)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("已达到当日领取上限，无法继续领取");
         }
         else if (state == 0)
         {
             PublicDialogSys.GetInstance().ShowFlashDialog("领取成功");
             this._mainUi.ShowStaminaRedDot(false);
            if (!qq)
            {
                this._mainUi.ShowFriendsRedDot(HaveAnyUnreadMessage());
            }
            else 
            {
                 this._mainUi.ShowQqFriendsRedDot(false);
            }
         }
         else
         {
             EldaRaCore.LogError("unknown HandleReceieveAllPowerCmd state " + state);
         }
    }

    /// <summary>
    /// Checks only players in friends_ against the unread set, so unread messages from strangers do
    /// not count here.
    /// </summary>
    bool HaveAnyUnreadMessage()
    {
        var items = _localLatestContracts;
        items = GameClient.game_client_.friend_sys_.friends_;
        for (var i = 0; i < items.Count; i++)
        {
            if (HaveUnreadMessage(items[i].friend_db_id_))
            {
                return true;
            }
        }

        return false;
    }

    bool HaveUnreadMessage(long playerId)
    {
        return this._whoSendNewMessageToMe.Contains(playerId);
    }

     /// <summary>
     /// A daily reset redraws the Friends or QQFriends list so the stamina buttons show their reset
     /// state.
     /// </summary>
     void  HandleFriendSysResetDailyCmd(){
         if (this._mainUi == null)
         {
             return;
         }
        if (this.CurrentTab == FriendTab.Friends)
        {
            this.RefreshPlayerList();
        }
        else if (this.CurrentTab == FriendTab.QQFriends)
        {
            this.RefreshPlayerList();
        }
    }

    #endregion

    #region Common Function
    /// <summary>
    /// Rebuilds the list for the current tab. It works out the player order, adds items up to that
    /// count, removes surplus items, and fills each remaining item with SetPlayerInfo by index.
    /// When GetPlayerListItems returns null, no items are added or filled.
    /// </summary>
    void RefreshPlayerList()
    {
        var items = this._mainUi.GetPlayerListItems();
        var players = GameClient.game_client_.friend_sys_.friends_;
        if (this.CurrentTab == FriendTab.QQFriends)
        {
            players = GameClient.game_client_.friend_sys_.qq_friends_;
        }
        else if (this.CurrentTab == FriendTab.LatestContracts)
        {
            // Drops index 0, the system item, from the list it works on, so that the item count
            // and index i line up with players[i].
            if (items != null)
            {
                items.RemoveAt(0);
            }
            this.MergeLatestContracts(GameClient.game_client_.friend_sys_.recent_contacts_);
            players = new List<GameClient.SPlayerFriendInfo>();
            // Contacts are ordered by _lastMessageReceivedTime, newest first. Ids without a local
            // contact record are skipped.
            for (var i = 0; i < this._lastMessageReceivedTime.Count; i++)
            {
                var contact = _localLatestContracts.Find((info) => info.friend_db_id_ == this._lastMessageReceivedTime[i].PlayerId);
                if (contact != null)
                {
                    players.Add(contact);
                }
            }

            // Server recent contacts without any local message time are appended after the timed
            // ones, without duplicates.
            var _info = GameClient.game_client_.friend_sys_.recent_contacts_;
            for (var i = 0; i < _info.Count; i++)
            {
                var item = players.Find(friend => friend.friend_db_id_ == _info[i].friend_db_id_);
                if (item == null)
                {
                    players.Add(_info[i]);
                }
            }

            // Caps the tab at 20 entries; any beyond the 20th are dropped.
            if (players.Count > 20)
            {
                players.RemoveRange(20, players.Count - 20);
            }
        }
      
        for (int i = 0; i < players.Count; ++i)
        {
            // Adds items only for indexes beyond the existing ones. For example, 3 items and 5
            // players add items for indexes 3 and 4.
            if (items != null && i > (items.Count - 1))
            {
                string path = "NewFriendSystem/";
                if (this.CurrentTab == FriendTab.QQFriends)
                {
                    path = path + "QQFriendListItem";

                }
                else
                {
                    path = path + "PlayerListItem";
                }
                var item = this._mainUi.AddPlayerListItem(path);
                if (item != null)
                {
                    // Listeners are attached once, when an item is created, and depend on the tab.
                    // QQ items get only the send button; recent contacts get chat and details;
                    // friends get all three.
                    if (this.CurrentTab == FriendTab.LatestContracts)
                    {
                        item.OnViewChatMessageButtonEvent.AddListener(ViewChatMessage);
                        item.OnViewPlayerDetailButtonEvent.AddListener(ViewPlayerDetail);
                    }
                    else if (this.CurrentTab == FriendTab.QQFriends)
                    {
                        item.OnSendStaminaButtonEvent.AddListener(SendFriendStamina);
                    }
                    else
                    {
                        item.OnSendStaminaButtonEvent.AddListener(SendFriendStamina);
                        item.OnViewChatMessageButtonEvent.AddListener(ViewChatMessage);
                        item.OnViewPlayerDetailButtonEvent.AddListener(ViewPlayerDetail);
                    }
                }
            }
        }
        if (items != null)
        {
            // Items past the player count are removed from the window.
            for (int i = 0; i < items.Count; ++i)
            {
                if (i > (players.Count - 1))
                {
                    this._mainUi.RemovePlayerListItem(items[i]);
                }
            }
            // Fetched again so the list includes the items created above. On the recent tab, index
            // 0 is dropped again before filling by index.
            items = this._mainUi.GetPlayerListItems();
            if (items!=null)
            {
                if (this.CurrentTab == FriendTab.LatestContracts)
                {
                    items.RemoveAt(0);
                }
                for (int i = 0; i < players.Count; ++i)
                {
                    Debug.Log("info:" + players[i].name_ + " " + players[i].friend_db_id_);
                    SetPlayerInfo(players[i], items[i], i);
                }
            }
        }
        this._mainUi.RefreshPlayerList();
    }

    /// <summary>
    /// Name saved by SendFriendStamina on the QQFriends tab and shown in TellTaUi after a
    /// successful send.
    /// </summary>
    private string _qqFriendsTabTarget;
    /// <summary>
    /// oper 0 means success. On the QQFriends tab it also opens TellTaUi for the saved target and
    /// nulls the reference when that window closes. Codes 1, 4, 1004 and 11 only show notices;
    /// others are logged.
    /// </summary>
    void  HandleSendFriendPowerCmd(int oper){
        if(this._mainUi == null)
        {
            return;
        }
        if(oper == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("赠送体力成功");
            this.RefreshPlayerList();

            if(this.CurrentTab == FriendTab.QQFriends)
            {
                this._tellQqFriendUi = new TellTaUi();
                this._tellQqFriendUi.OnCloseEvent.AddListener(() => _tellQqFriendUi=null);
                this._tellQqFriendUi.SetData(_qqFriendsTabTarget);
                this._tellQqFriendUi.OnConfirmTellFriendButtonEvent.AddListener(OnShareSendStamina);
            }
        }
        else if(oper == 1)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("钻石不足");
        }
        else if(oper == 4)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已赠送");
        }
        else if(oper == 1004)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有此好友");
        }
        else if(oper == 11)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("对方还未添加你为好友，无法赠送");
        }
        else
        {
            EldaRaCore.LogError("unknown HandleSendFriendPowerCmd oper " + oper);
        }

    }

     /// <summary>
     /// On success, the stamina dot is recomputed from CanReceiveStaminaFromFriends. States 2, 6
     /// and 7 show notices; other states are ignored.
     /// </summary>
     void  HandleReceievePowerCmd(long pId,int state){
         if (this._mainUi == null)
         {
             return;
         }
        if(state == 2)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已到达体力上限，无法领取");
        }
        else if (state == 6)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("没有可领取体力");
        }
        else if (state == 7)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已达到当日领取上限，无法继续领取");
        }
        else if(state == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("领取成功");
            this._mainUi.ShowStaminaRedDot(this.CanReceiveStaminaFromFriends());
        }
    }

    /// <summary>
    /// Closing the window raises its OnCloseEvent, whose listener set in HandleSendFriendPowerCmd
    /// nulls _tellQqFriendUi.
    /// </summary>
    void OnShareSendStamina( object param)
    {
        if (this._tellQqFriendUi != null)
        {
            this._tellQqFriendUi.Close();
        }
    }


    #endregion

    #region searchUI

    #endregion

    #region 字典函数
    /// <summary>
    /// Registers for FromServer and MSDKEvent events. Each dictionary key is a server command name,
    /// and each delegate unpacks m_paraList by position into the matching handler's arguments.
    /// </summary>
    void RegistEvt()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.MSDKEvent);
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>() {
 	 {"HandleSearchFriendsResultCmd",(serverData)=>
    {
        HandleSearchFriendsResultMsg();

    }},
 	 {"HandleSearchFriendResultCmd",(serverData)=>
    {
        HandleSearchFriendResultMsg((int)(serverData.m_paraList[0]));

    }},
 	 {"HandleAddApplyInfoCmd",(serverData)=>
    {
        HandleAddApplyInfoMsg();

    }},
 	 {"HandleAddFriendInfoCmd",(serverData)=>
    {
        HandleAddFriendInfoMsg();

    }},
 	 {"HandleUpdateFriendInfoCmd",(serverData)=>
    {
        HandleUpdateFriendInfoMsg();

    }},
 	 {"HandleDelFriendInfoCmd",(serverData)=>
    {
        HandleDelFriendInfoMsg();

    }},
 	 {"HandleUpdateFriendPowerCmd",(serverData)=>
    {
        HandleUpdateFriendPowerCmd((int)(serverData.m_paraList[0])==1,(long)(serverData.m_paraList[1]), (int)(serverData.m_paraList[2]),(int)(serverData.m_paraList[3]));

    }},
 	 {"HandleFriendSysResetDailyCmd",(serverData)=>
    {
        HandleFriendSysResetDailyCmd();

    }},
 	 {"HandleSendFriendPowerCmd",(serverData)=>
    {
        HandleSendFriendPowerCmd((int)(serverData.m_paraList[0]));

    }},
 	 {"HandleReceievePowerCmd",(serverData)=>
    {
        HandleReceievePowerCmd((long)(serverData.m_paraList[0]),(int)(serverData.m_paraList[1]));

    }},
 	 {"HandleSendAllFriendsPowerCmd",(serverData)=>
    {
        HandleSendAllFriendsPowerCmd((int)(serverData.m_paraList[0]));

    }},
 	 {"HandleReceieveAllPowerCmd",(serverData)=>
    {
        HandleReceieveAllPowerCmd((int)(serverData.m_paraList[0])==1,(int)(serverData.m_paraList[1]));

    }},
 	 {"HandleAddChatMessage",(serverData)=>
    {
        HandleAddChatMessage((ChatMessage)(serverData.m_paraList[0]));

    }},
 	 {"HandleUpdateRecentContactsCmd",(serverData)=>
    {
        HandleUpdateRecentContactsCmd();

    }},
 	 {"HandleUpdateQQFriendsCmd",(serverData)=>
    {
        HandleUpdateQqFriendsCmd();

    }},

        };
    }

    /// <summary>
    /// Appends one record per call. The write order (time, ToMe flag, content, fileId, fileSecond)
    /// must match the reads in ReadBinaryConversation: Int64, Boolean, string, string, Int32.
    /// </summary>
    void WriteBinaryMessage(Message message, string path)
    {
        var fileStream = new FileStream(path, FileMode.Append);
        var writer = new BinaryWriter(fileStream);
        writer.Write(BitConverter.GetBytes(message.Time));
        writer.Write(BitConverter.GetBytes(message.ToMe));
        writer.Write(message.Content);

        // BinaryWriter.Write(string) throws on null, so a missing file id is stored as an empty
        // string.
        if (message.fileId == null)
            message.fileId = string.Empty;

        writer.Write(message.fileId);
        writer.Write(BitConverter.GetBytes(message.fileSecond));
        writer.Flush();
        writer.Close();
        fileStream.Close();
    }

    /// <summary>
    /// Caches the conversation if it is not cached yet, then appends only its last message to
    /// DialogData/ownDbId/peerId.tthl under persistentDataPath. Callers must therefore call it once
    /// after each Add.
    /// </summary>
    void SaveConversation(Conversation conversation, long playerId)
    {
        if (!this._conversations.ContainsKey(playerId))
        {
            this._conversations.Add(playerId, conversation);
        }

        var dbid = GameClient.game_client_.getPlayerDBId();
        var directoryPath = Application.persistentDataPath + "/DialogData/" + dbid;
        if (!Directory.Exists(directoryPath))
        {
            Directory.CreateDirectory(directoryPath);
        }

        var filePath = directoryPath + "/" + playerId + ".tthl";
        WriteBinaryMessage(conversation.Messages.Last(), filePath);
    }

    /// <summary>
    /// Reads records until PeekChar reports the end of the stream. Returns null for an empty file;
    /// otherwise a conversation whose messages are in file order.
    /// </summary>
    Conversation ReadBinaryConversation(string path)
    {
        Conversation conversation = null;
        var array = File.ReadAllBytes(path);
        var ms = new MemoryStream(array);
        var reader = new BinaryReader(ms);
        while (reader.PeekChar() != -1)
        {
            var message = new Message();
            message.Time = reader.ReadInt64();
            message.ToMe = reader.ReadBoolean();
            message.Content = reader.ReadString();
            message.fileId = reader.ReadString();

            message.fileSecond = reader.ReadInt32();

            if (conversation == null)
            {
                conversation = new Conversation();
                conversation.Messages = new List<Message>();
            }

            conversation.Messages.Add(message);
        }
        reader.Close();
        ms.Flush();
        ms.Close();
        return conversation;
    }

    /// <summary>
    /// Prefers the in-memory cache. Otherwise it reads the file for the current account without
    /// caching it; SaveConversation caches it on the next write. Returns null when no directory or
    /// file exists.
    /// </summary>
    Conversation GetConversation(long playerId)
    {
        Conversation conversation;
        if (this._conversations.TryGetValue(playerId, out conversation))
        {
            return conversation;
        }

        var dbid = GameClient.game_client_.getPlayerDBId();
        var directoryPath = Application.persistentDataPath + "/DialogData/" + dbid;
        if (!Directory.Exists(directoryPath))
        {
            return null;
        }

        var filePath = directoryPath + "/" + playerId + ".tthl";
        if (!File.Exists(filePath))
        {
            return null;
        }

        Conversation conv = ReadBinaryConversation(filePath);

        return conv;
    }

    /// <summary>
    /// Finds the list item whose record has the given id and sets its toggle. Items without Data,
    /// such as the system item, are skipped.
    /// </summary>
    void SetPlayerListItemToggled(long id,bool toggled)
    {
        var items = this._mainUi.GetPlayerListItems();
        PlayerListItem item = null;
        if (items != null)
        {
            item = items.Find((itemm) => (itemm.Data != null) && ((itemm.Data as GameClient.SPlayerFriendInfo).friend_db_id_ == id));
        }
        if (item != null)
        {
            item.SetToggled(toggled);
        }
    }

    /// <summary>
    /// Same lookup as SetPlayerListItemToggled, but sets the item's red dot.
    /// </summary>
    void SetPlayerListItemRedDot(long id, bool show)
    {
        var items = this._mainUi.GetPlayerListItems();
        if (items != null)
        {
            var item = items.Find((itemm) => (itemm.Data != null) && ((itemm.Data as GameClient.SPlayerFriendInfo).friend_db_id_ == id));
            if (item != null)
            {
                item.ShowRedDot(show);
            }
        }
    }

    /// <summary>
    /// Walks every private message held by the chat system, stores the new ones per peer, updates
    /// the list and chat pane, and removes each stored message from chat_records_. Afterwards,
    /// voice auto-play is queued for msg when it comes from the current chat target.
    /// </summary>
    void HandleAddChatMessage( ChatMessage msg)
    {
        List<ChatMessage> privMsg = GameClient.game_client_.chat_system_.getPrivateMessage();
        for (var i = 0; i < privMsg.Count; i++)
        {
            var message = privMsg[i];
            EldaRaCore.Log(string.Format("HandleAddChatMessage---message.sub_type_{0},message.chat_type_{1}，message.file_id_{2}, message.file_time_{3}",
                message.sub_type_, message.chat_type_, message.file_id_, message.file_time_));

            // Messages sent by this player have no other sender, so they are filed under the
            // selected peer. A message with a sender name and another id is filed under that
            // sender.
            var peerPlayerId = this.SelectedPlayerId;
            if (message.src_name_ != string.Empty && message.src_id_ != GameClient.game_client_.getPlayerDBId())
            {
                peerPlayerId = message.src_id_;
            }
            // A message without a sender name or a time gets the current time, so it can still be
            // ordered.
            if (message.src_name_ == string.Empty && message.time_ == 0)
            {
                message.time_ = (long)GameClient.getDateSec();
            }
            // Acts as a duplicate filter: a message not newer than the peer's last recorded time
            // is neither stored nor shown.
            var changed = this.SetLastMessageReceivedTime(peerPlayerId,message.time_);

            if (changed)
            {
                var playerName = EldaRaCore.GetIntance().player_.playerName_;
                if (message.src_name_ != playerName)
                {
                    if (!this._whoSendNewMessageToMe.Contains(peerPlayerId))
                    {
                        this._whoSendNewMessageToMe.Add(peerPlayerId);
                    }
                }
                // The conversation is fetched before the new message is added.
                // AddChatMessageItemToUi compares the new time against the previous last message,
                // and adding first would make that gap 0.
                var conversation = this.GetConversation(peerPlayerId);
                var messageToSend = new Message()
                {
                    ToMe = message.src_name_ != playerName,
                    Time = message.time_,
                    Content = message.message_block_[0].getText(),

                    fileId = message.sub_type_ == EChatSubType.CST_AUDIO ? message.file_id_ : string.Empty,
                    fileSecond = message.file_time_

                };
                // On the Friends or recent contacts tab, the message goes into the open chat when
                // its peer is selected, or lights that peer's item otherwise. On the QQFriends tab
                // it lights both tab dots.
                if (this._mainUi != null)
                {
                    if ((this.CurrentTab == FriendTab.LatestContracts) || (this.CurrentTab == FriendTab.Friends))
                    {
                        if (this.SelectedPlayerId != peerPlayerId)
                        {
                            SetPlayerListItemRedDot(peerPlayerId, true);
                        }
                        else
                        {
                            this.AddChatMessageItemToUi(conversation, messageToSend);
                        }
                    }
                    else
                    {
                        this._mainUi.ShowLatestContactsRedDot(true);
                        this._mainUi.ShowFriendsRedDot(true);
                    }
                }

                // A peer with no cache and no file starts a new conversation here.
                if (conversation == null)
                {
                    conversation = new Conversation();
                }
                if (conversation.Messages == null)
                {
                    conversation.Messages = new List<Message>();
                }
                conversation.Messages.Add(messageToSend);
                SaveConversation(conversation, peerPlayerId);
                GameClient.game_client_.chat_system_.chat_records_.Remove(message);
            }
        }

        if (msg != null && msg.chat_type_ == EChatType.CT_PRIVATE && msg.src_name_.Equals(this.GetSendChatTargetName()))
        {
            ChatDialogMgr.GetInstance().AddVoiceAutoPlay(msg);
        }
    }
	/// <summary>
	/// This player's own icon comes from the player record. Other players are looked up in the
	/// recent contacts, or in friends_ or qq_friends_ when that tab is shown.
	/// </summary>
	string GetMessageItemPlayerIcon(long playerId)
	{
		var ret_icon = "";
		var dbid = GameClient.game_client_.getPlayerDBId();
		if(dbid == playerId)
		{
			ret_icon = PubMethod.GetPlayerTextureIconById(GameClient.game_client_.player_.headIcon_id_);
		}
		else
		{
			var playerInfo = this._localLatestContracts.Find((friend) => friend.friend_db_id_ == playerId);
			if (this.CurrentTab == FriendTab.Friends)
			{
				playerInfo = GameClient.game_client_.friend_sys_.friends_.Find(friend => friend.friend_db_id_ == playerId);
			}
			else if (this.CurrentTab == FriendTab.QQFriends)
			{
				playerInfo = GameClient.game_client_.friend_sys_.qq_friends_.Find(friend => friend.friend_db_id_ == playerId);
			}
			ret_icon = PubMethod.GetPlayerTextureIconById(playerInfo.headIcon_id_);
		}
		return ret_icon;
	}
    /// <summary>
    /// Messages earlier than the time returned for daily second 0 are shown as month-day and
    /// hour:minute; later ones show hour:minute only.
    /// </summary>
    string FormatMessageTime(long time)
    {
        var msgTime = GameClient.getDateTime(time);
        var zero = GameClient.getDateTimeFromDailySec(0);
        if (msgTime < zero)
        {
            return msgTime.ToString("MM-dd") + " " + msgTime.ToString("HH:mm");
        }
        return msgTime.ToString("HH:mm");
    }

    /// <summary>
    /// A time header is added when there is no conversation yet, or when more than 600 seconds
    /// separate this message from the conversation's last one. For example, messages at 1000 and
    /// 1700 get a header; 1000 and 1500 do not.
    /// </summary>
    void AddChatMessageItemToUi(Conversation conversation, Message message)
    {
        if ((conversation == null) || ((message.Time - conversation.Messages[conversation.Messages.Count - 1].Time) > 600))
        {
            var timeItem = this._mainUi.AddMessageListItem("NewFriendSystem/TimeItem");
            if (timeItem != null)
            {
                timeItem.SetMessageContent(this.FormatMessageTime(message.Time));
            }
        }
        // ToMe picks the other player's bubble and icon; otherwise the player's own bubble and
        // icon are used.
        var item = this._mainUi.AddMessageListItem(message.ToMe ? "NewFriendSystem/TAMessage" : "NewFriendSystem/MyMessage");
        item.Data = message;
		var icon = GetMessageItemPlayerIcon(message.ToMe ? this.SelectedPlayerId : GameClient.game_client_.getPlayerDBId());
        item.SetPlayerIcon(icon);
        item.SetMessageContent(message.Content);

        item.ShowVoiceInfo(message.fileId, message.fileSecond);
        if (!string.IsNullOrEmpty(message.fileId))
        {
            item.AddVoiceClickListener(VoiceClick);
        }

        EldaRaCore.GetIntance().StartCoroutine(this._mainUi.RefreshMessageList());
    }

    /// <summary>
    /// Rebuilds the chat pane from the selected peer's conversation. A time header goes before the
    /// first message and before any message more than 600 seconds after the previous one.
    /// </summary>
    void RefreshConversation()
    {
        var conversation = this.GetConversation(this.SelectedPlayerId);
        if (conversation == null)
        {
            return;
        }
        var messages = conversation.Messages;
        for (var i = 0; i < messages.Count; i++)
        {
            if ((i == 0) || ((messages[i].Time - messages[i - 1].Time) > 600))
            {
                var timeItem = this._mainUi.AddMessageListItem("NewFriendSystem/TimeItem");
                if (timeItem != null)
                {
                    timeItem.SetMessageContent(this.FormatMessageTime(conversation.Messages[i].Time));
                }
            }
            var item = this._mainUi.AddMessageListItem(messages[i].ToMe ? "NewFriendSystem/TAMessage" : "NewFriendSystem/MyMessage");

            item.Data = messages[i];
			var icon = GetMessageItemPlayerIcon(messages[i].ToMe ? this.SelectedPlayerId : GameClient.game_client_.getPlayerDBId());
            item.SetPlayerIcon(icon);
            item.SetMessageContent(messages[i].Content);

            item.ShowVoiceInfo(messages[i].fileId, messages[i].fileSecond);
            if (!string.IsNullOrEmpty(messages[i].fileId))
            {
                item.AddVoiceClickListener(VoiceClick);
            }
        }
        EldaRaCore.GetIntance().StartCoroutine(this._mainUi.RefreshMessageList());
    }

    /// <summary>
    /// Clicking a voice message stops and clears any queued voice auto-play.
    /// </summary>
    private void VoiceClick(object data)
    {
        ChatDialogMgr.GetInstance().StopAndClearVoiceAutoPlay();
    }

    /// <summary>
    /// Looks up FromServer commands in the dictionary by m_cmd and runs the matching handler;
    /// commands not in the dictionary are skipped.
    /// </summary>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        var handled = false;
        if (evt.EvtType == EventMainType.FromServer)
        {
            if (this.m_msgHandlerDic != null)
            {
                FromServerData serverData = (FromServerData)evt.Para;
                if (this.m_msgHandlerDic.ContainsKey(serverData.m_cmd))
                {
                    this.m_msgHandlerDic[serverData.m_cmd](serverData);
                    handled = true;
                }
            }
        }
        if (handled)
        {
            return true;
        }
        return true;
    }

    #endregion



    #region searchFriends
    /// <summary>
    /// The first click after a window opens requests recommendations; HandleSearchFriendsResultMsg
    /// then opens the window. Later clicks open it at once with the cached recommendations.
    /// </summary>
    void OnSearchFriendButton()
    {
        if (!this._haveRequestedRecommendFriends)
        {
            EldaRaCore.HandleGMCmd("searchFriends ");
            _isSearchOrRecommand = false;
        }
        else
        {
            this.ShowSearchFriendUi(false);
        }
    }

    /// <summary>
    /// Creates a new search window each call and nulls the reference when it closes. With search
    /// false it fills the list with recommendations straight away.
    /// </summary>
    void ShowSearchFriendUi(bool search)
    {
        this._searchFriendUi = new SearchFriendUi();
        this._searchFriendUi.OnCloseEvent.AddListener(() => _searchFriendUi=null);
        this._searchFriendUi.OnSearchFriendButtonEvent.AddListener(OnSearchFriendButton);
        this._searchFriendUi.OnTryAnotherRecommendationButtonEvent.AddListener(OnTryAnotherRecommendationButton);
        if (!search)
        {
            this.RefreshSearchedPlayerList(search);
        }
        
    }

    /// <summary>
    /// Shows friend_recommends_, or the values of searched_players_ when search is true.
    /// </summary>
    void RefreshSearchedPlayerList( bool search)
    {
        var searchedPlayers = GameClient.game_client_.friend_sys_.friend_recommends_;
        if (search)
        {
            var d = GameClient.game_client_.friend_sys_.searched_players_;
            searchedPlayers = d.Values.ToList<GameClient.SPlayerFriendInfo>();
        }

        this._searchFriendUi.InitRecommendFriends(searchedPlayers);
    }

    /// <summary>
    /// Finds the player by id in the recent contacts, then searched players, recommendations and
    /// friend requests. With needShowVerify the confirm box opens; otherwise the request is sent
    /// directly.
    /// </summary>
    public void ShowConfirmAddFriendUi( long param,bool needShowVerify)
    {
        var friend = this._localLatestContracts.Find((info) => info.friend_db_id_ == param);
        if (friend == null)
        {
            friend = GameClient.game_client_.friend_sys_.searched_players_.Values.ToList().Find((info) => info != null && info.friend_db_id_ == param);
        }
        if (friend == null)
        {
            friend = GameClient.game_client_.friend_sys_.friend_recommends_.Find((info) => info != null && info.friend_db_id_ == param);
        }
        if (friend == null)
        {
            friend = GameClient.game_client_.friend_sys_.friend_requests_.Find((info) => info != null && info.friend_db_id_ == param);
        }
        // No source knows the id: a flash notice is shown and nothing else happens.
        if (friend == null)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("该好友已添加");
            return;
        }
        if (needShowVerify)
        {
            this._addFriendMessageBox = new AddFriendMessageBox();
            this._addFriendMessageBox.OnCloseEvent.AddListener(() => _addFriendMessageBox = null);
            this._addFriendMessageBox.OnConfirmAddFriendButtonEvent.AddListener(OnAddSearchedPlayerAsFriendButton);
            this._addFriendMessageBox.SetData(friend.friend_db_id_);
            this._addFriendMessageBox.SetPlayerIcon(PubMethod.GetPlayerTextureIconById(friend.headIcon_id_));
            this._addFriendMessageBox.SetPlayerLevel(friend.level_);
            this._addFriendMessageBox.SetPlayerName(friend.name_);
            this._addFriendMessageBox.SetPlayerVipLevel(friend.vip_level_);
        }
        else
        {
            // param is passed as a boxed long, which matches the (long)param unboxing in
            // OnAddSearchedPlayerAsFriendButton; a boxed value of another type would throw
            // InvalidCastException there.
            OnAddSearchedPlayerAsFriendButton(param);
        }

    }

     /// <summary>
     /// Repeats the same four-source lookup and logs an unknown id. A player who is already a
     /// friend gets a notice instead of a request.
     /// </summary>
     void OnAddSearchedPlayerAsFriendButton(object param)
     {
         var friend = this._localLatestContracts.Find((info) => info.friend_db_id_ == (long)param);
         if (friend == null)
         {
             friend = GameClient.game_client_.friend_sys_.searched_players_.Values.ToList().Find((info) => info != null && info.friend_db_id_ == (long)param);
         }
         if (friend == null)
         {
             friend = GameClient.game_client_.friend_sys_.friend_recommends_.Find((info) => info != null && info.friend_db_id_ == (long)param);
         }
         if (friend == null)
         {
             friend = GameClient.game_client_.friend_sys_.friend_requests_.Find((info) => info != null && info.friend_db_id_ == (long)param);
         }
         if (friend == null)
         {
             EldaRaCore.Log("OnAddSearchedPlayerAsFriendButton " + (long)param );
             return;
         }
         var playerName = friend.name_;
         if (this.IsAlreadyFriends(friend.friend_db_id_))
         {
             PublicDialogSys.GetInstance().ShowFlashDialog(playerName + "已经是您的好友！");
         }
         else
         {
            
             // The request is sent by name, not by id.
             EldaRaCore.HandleGMCmd("applyAddFriend " + playerName);
         }

     }

     /// <summary>
     /// Returns false here, so every red dot and check that depends on it stays off.
     /// </summary>
     bool CanReceiveStaminaFromFriends()
     {
         return false;
    }
     bool RedReceiveStaminaFromFriends()
     {
         return false;
    }
    
    #endregion
}
