/*
 * Builds the friend-system window from a prefab and acts as its view layer. Each widget is looked
 * up by child name, and NGUI button and tab callbacks are forwarded to public UnityEvents that the
 * owning code subscribes to. The owner in turn drives the window through the Show*, Add*, Clear*
 * and Refresh* methods. Player rows are PlayerListItem objects kept in a UIGrid, chat rows are
 * MessageItem objects kept in a UITable, and both are read back through the UIData component on
 * each child. Close destroys the window and releases its asset bundle. SetVipLevel turns a number
 * into digit sprites.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Holds references to every widget it uses, so every method assumes the constructor found each
/// named child. After Close, calls that touch these fields will throw.
/// </summary>
public class FriendSystemMainUi
{
    private GameObject _root;
    private GameObject _qqIcon;
    private GameObject _weixinIcon;
    private UIButton _searchFriendButton;
    private UIButton _inviteQqFriendButton;
    private UIButton _sendAllStaminaButton;
    private UIButton _receiveAllStaminaButton;
    private GameObject _noChatdecoration;
    private GameObject _chatPart;
    private UIInput _inputField;
    private GameObject _noTargetDialog;
    private GameObject _qqFriendDialog;
    private GameObject _girl;
    private UIButton _addStrangerAsFriendButton;
    private UIScrollView _playerListScrollView;
    private UIGrid _playerListGrid;
    private UIScrollView _messageListScrollView;
    private UITable _messageListTable;
    private GameObject _receiveAllStaminaButtonRedDot;
    private GameObject _latestContactsTabRedDot;
    private GameObject _friendsTabRedDot;
    private GameObject _qqFriendsTabRedDot;
    private UIToggle _latestContactsToggle;
    private UIToggle _friendsToggle;
    private UIToggle _qqFriendsToggle;
    private UIButton _sendMessageButton;
    private GameObject _keyboardButton;
    private GameObject _recordButton;
    private GameObject _voiceButton;

    /// <summary>
    /// UnityEvent&lt;T0&gt; is abstract in Unity, so this empty subclass gives a concrete type that
    /// can carry the typed chat text.
    /// </summary>
    public class OnSendChatMessageButtonUnityEvent : UnityEvent<string>
    {
    }

    /// <summary>
    /// Each private button handler only invokes one of these events, so this class holds no friend
    /// logic. A click with no subscriber does nothing.
    /// </summary>
    public UnityEvent OnSwitchFriendUiTabEvent = new UnityEvent();
    public UnityEvent OnSearchFriendButtonEvent = new UnityEvent();
    public UnityEvent OnInviteQqFriendButtonEvent = new UnityEvent();
    public UnityEvent OnSendAllStaminaButtonEvent = new UnityEvent();
    public UnityEvent OnReceiveAllStaminaButtonEvent = new UnityEvent();
    public OnSendChatMessageButtonUnityEvent OnSendChatMessageButtonEvent = new OnSendChatMessageButtonUnityEvent();
    public UnityEvent OnAddStrangerAsFriendButtonEvent = new UnityEvent();
    public UnityEvent CloseButtonEvent = new UnityEvent();
    public UnityEvent OnVoiceBtnEvent = new UnityEvent();
    public UnityEvent OnKeyboardBtnEvent = new UnityEvent();
    public UnityEvent OnPressRecordBtnEvent = new UnityEvent();
    public UnityEvent OnOnReleaseRecordBtnEvent = new UnityEvent();

    /// <summary>
    /// Loads the window prefab by path under the UI camera object. Unlike the other constructor,
    /// this one also wires the backflow shop, summon friends and instruction buttons, and the
    /// friend count label.
    /// </summary>
    public FriendSystemMainUi()
    {
        _root = PubMethod.GetInstanceGObyPath("NewFriendSystem/FriendSystemMainUI", EldaRaCore.GetIntance().GetUICameraGO());
        _latestContactsToggle = _root.GetComponentByName<UIToggle>("LatestContractsButton");
        _latestContactsToggle.AddTabMsg(OnTabChanged);
        _latestContactsTabRedDot = _latestContactsToggle.gameObject.GetGameObjectByName("RedDot");
        _friendsToggle = _root.GetComponentByName<UIToggle>("FriendsButton");
        _friendsToggle.AddTabMsg(OnTabChanged);
        _friendsTabRedDot = _friendsToggle.gameObject.GetGameObjectByName("RedDot");
        _qqFriendsToggle = _root.GetComponentByName<UIToggle>("QQFriendsButton");
        _qqFriendsToggle.AddTabMsg(OnTabChanged);
        _qqFriendsTabRedDot = _qqFriendsToggle.gameObject.GetGameObjectByName("RedDot");
        _qqIcon = _root.GetGameObjectByName("QQIcon");
        _weixinIcon = _root.GetGameObjectByName("WeiXinIcon");

        // The QQ friends tab starts hidden, whatever the prefab's own setting is.
        NGUITools.SetActive(_qqFriendsToggle.gameObject, false);

        _searchFriendButton = _root.GetComponentByName<UIButton>("SearchFriendsButton");
        _searchFriendButton.AddBtnMsg(OnSearchFriendButton);

        _inviteQqFriendButton = _root.GetComponentByName<UIButton>("InviteQQFriendsButton");
        _inviteQqFriendButton.AddBtnMsg(OnInviteQqFriendButton);

        _sendAllStaminaButton = _root.GetComponentByName<UIButton>("SendAllButton");
        _sendAllStaminaButton.AddBtnMsg(OnSendAllStaminaButton);
        _receiveAllStaminaButton = _root.GetComponentByName<UIButton>("ReceiveAllButton");
        _receiveAllStaminaButton.AddBtnMsg(OnReceiveAllStaminaButton);
        _receiveAllStaminaButtonRedDot = _receiveAllStaminaButton.gameObject.GetGameObjectByName("RedDot");


        _noChatdecoration = _root.GetGameObjectByName("NoChat");
        _chatPart = _root.GetGameObjectByName("WriteMessage");
        _inputField = _root.GetComponentByName<UIInput>("InputField");
        _sendMessageButton = _root.GetComponentByName<UIButton>("SendMessageButton");
        _sendMessageButton.AddBtnMsg(OnSendMessageButton);
        _keyboardButton = _root.GetGameObjectByName("Btn_Keyboard");
        // The keyboard button reacts on click, while the record button has separate press and
        // release triggers that raise two different events.
        _keyboardButton.AddBtnMsg(gg => OnKeyboardBtnEvent.Invoke(), UIButtonMsg.Trigger.OnClick);
        _recordButton = _root.GetGameObjectByName("Btn_Record");
        _recordButton.AddBtnMsg(gg => OnPressRecordBtnEvent.Invoke(), UIButtonMsg.Trigger.OnPress);
        _recordButton.AddBtnMsg(gg => OnOnReleaseRecordBtnEvent.Invoke(), UIButtonMsg.Trigger.OnRelease);
        _voiceButton = _root.GetGameObjectByName("Btn_Voice");
        _voiceButton.AddBtnMsg(gg => OnVoiceBtnEvent.Invoke());

        btn_BackflowShop = _root.GetComponentByName<UIButton>("btn_BackflowShop");
        btn_BackflowShop.AddBtnMsg(OnOpenBackflowShop);
        btn_CBFriends = _root.GetComponentByName<UIButton>("btn_CBFriends");
        btn_CBFriends.AddBtnMsg(OnOpenCBFriends);
        btn_btn_instruction = _root.GetComponentByName<UIButton>("btn_btn_instruction");
        btn_btn_instruction.AddBtnMsg(OnCHM);
        btn_ignoreAll = _root.GetComponentByName<UIButton>("btn_ignoreAll");
        btn_ignoreAll.AddBtnMsg(OnIgnoreAll);
        btn_agreeAll = _root.GetComponentByName<UIButton>("btn_agreeAll");
        btn_agreeAll.AddBtnMsg(OnAgreeAll);

        _noTargetDialog = _root.GetGameObjectByName("NoTargetDialog");
        _qqFriendDialog = _root.GetGameObjectByName("QQFriendDialog");
        _girl = _root.GetGameObjectByName("Girl");
        _addStrangerAsFriendButton = _root.GetComponentByName<UIButton>("AddStrangerAsFriendButton");
        _addStrangerAsFriendButton.AddBtnMsg(OnAddStrangerAsFriendButton);

        _playerListScrollView = _root.GetComponentByName<UIScrollView>("PeopleList");
        _playerListGrid = _playerListScrollView.GetComponent<UIGrid>();

        _messageListTable = _root.GetComponentByName<UITable>("Table");
        _messageListScrollView = _root.GetComponentByName<UIScrollView>("MessageList");

        var closeButton = _root.GetComponentByName<UIButton>("CloseButton");
        closeButton.AddBtnMsg(OnCloseButton);

        m_friendCount = _root.GetComponentByName<UILabel>("friendCount");

        // Ends with the voice-record controls hidden, so the text input and send button are what
        // the user sees first.
        RefreshMessageList();
        ShowVoiceRecord(false);
    }

    /// <summary>
    /// Instantiates a prefab object the caller has already loaded and parents it under the UI
    /// camera. It never assigns m_friendCount or the backflow, summon and instruction buttons, so
    /// those stay null. This is why OnTabChanged and SetfriendCount check m_friendCount for null.
    /// </summary>
    public FriendSystemMainUi(UnityEngine.Object obj)
    {
        _root = GameObject.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(_root, EldaRaCore.GetIntance().GetUICameraGO());
        _latestContactsToggle = _root.GetComponentByName<UIToggle>("LatestContractsButton");
        _latestContactsToggle.AddTabMsg(OnTabChanged);
        _latestContactsTabRedDot = _latestContactsToggle.gameObject.GetGameObjectByName("RedDot");
        _friendsToggle = _root.GetComponentByName<UIToggle>("FriendsButton");
        _friendsToggle.AddTabMsg(OnTabChanged);
        _friendsTabRedDot = _friendsToggle.gameObject.GetGameObjectByName("RedDot");
        _qqFriendsToggle = _root.GetComponentByName<UIToggle>("QQFriendsButton");
        _qqFriendsToggle.AddTabMsg(OnTabChanged);
        _qqFriendsTabRedDot = _qqFriendsToggle.gameObject.GetGameObjectByName("RedDot");
        _qqIcon = _root.GetGameObjectByName("QQIcon");
        _weixinIcon = _root.GetGameObjectByName("WeiXinIcon");

        NGUITools.SetActive(_qqFriendsToggle.gameObject, false);

        _searchFriendButton = _root.GetComponentByName<UIButton>("SearchFriendsButton");
        _searchFriendButton.AddBtnMsg(OnSearchFriendButton);

        _inviteQqFriendButton = _root.GetComponentByName<UIButton>("InviteQQFriendsButton");
        _inviteQqFriendButton.AddBtnMsg(OnInviteQqFriendButton);

        _sendAllStaminaButton = _root.GetComponentByName<UIButton>("SendAllButton");
        _sendAllStaminaButton.AddBtnMsg(OnSendAllStaminaButton);
        _receiveAllStaminaButton = _root.GetComponentByName<UIButton>("ReceiveAllButton");
        _receiveAllStaminaButton.AddBtnMsg(OnReceiveAllStaminaButton);
        _receiveAllStaminaButtonRedDot = _receiveAllStaminaButton.gameObject.GetGameObjectByName("RedDot");


        _noChatdecoration = _root.GetGameObjectByName("NoChat");
        _chatPart = _root.GetGameObjectByName("WriteMessage");
        _inputField = _root.GetComponentByName<UIInput>("InputField");
        _sendMessageButton = _root.GetComponentByName<UIButton>("SendMessageButton");
        _sendMessageButton.AddBtnMsg(OnSendMessageButton);
        _keyboardButton = _root.GetGameObjectByName("Btn_Keyboard");
        _keyboardButton.AddBtnMsg(gg => OnKeyboardBtnEvent.Invoke(), UIButtonMsg.Trigger.OnClick);
        _recordButton = _root.GetGameObjectByName("Btn_Record");
        _recordButton.AddBtnMsg(gg => OnPressRecordBtnEvent.Invoke(), UIButtonMsg.Trigger.OnPress);
        _recordButton.AddBtnMsg(gg => OnOnReleaseRecordBtnEvent.Invoke(), UIButtonMsg.Trigger.OnRelease);
        _voiceButton = _root.GetGameObjectByName("Btn_Voice");
        _voiceButton.AddBtnMsg(gg => OnVoiceBtnEvent.Invoke());
        btn_ignoreAll = _root.GetComponentByName<UIButton>("btn_ignoreAll");
        btn_ignoreAll.AddBtnMsg(OnIgnoreAll);
        btn_agreeAll = _root.GetComponentByName<UIButton>("btn_agreeAll");
        btn_agreeAll.AddBtnMsg(OnAgreeAll);
        _noTargetDialog = _root.GetGameObjectByName("NoTargetDialog");
        _qqFriendDialog = _root.GetGameObjectByName("QQFriendDialog");
        _girl = _root.GetGameObjectByName("Girl");
        _addStrangerAsFriendButton = _root.GetComponentByName<UIButton>("AddStrangerAsFriendButton");
        _addStrangerAsFriendButton.AddBtnMsg(OnAddStrangerAsFriendButton);

        _playerListScrollView = _root.GetComponentByName<UIScrollView>("PeopleList");
        _playerListGrid = _playerListScrollView.GetComponent<UIGrid>();

        _messageListTable = _root.GetComponentByName<UITable>("Table");
        _messageListScrollView = _root.GetComponentByName<UIScrollView>("MessageList");

        var closeButton = _root.GetComponentByName<UIButton>("CloseButton");
        closeButton.AddBtnMsg(OnCloseButton);

        RefreshMessageList();
        ShowVoiceRecord(false);
    }

    /// <summary>
    /// The voice button is hidden in both modes. show=true swaps the text input and send button for
    /// the keyboard and record buttons, and show=false swaps them back.
    /// </summary>
    public void ShowVoiceRecord(bool show)
    {
        _voiceButton.SetActive(false);
        _inputField.gameObject.SetActive(!show);
        _sendMessageButton.gameObject.SetActive(!show);
        _keyboardButton.SetActive(show);
        _recordButton.SetActive(show);
    }

    public void SetQQFriendNoChat(string text)
    {
    }

    /// <summary>
    /// Leaves the QQ tab inactive for either argument, because the second SetActive overrides the
    /// first.
    /// </summary>
    public void ShowQqFriendsTab(bool show)
    {
        _qqFriendsToggle.gameObject.SetActive(show);
        _qqFriendsToggle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Identifies the tab by its GameObject name. If neither of the first two toggles is on, it
    /// returns the QQ tab's name without checking that toggle.
    /// </summary>
    public string GetToggledTab()
    {
        if (_latestContactsToggle.value)
        {
            return _latestContactsToggle.gameObject.name;
        }
        else if (_friendsToggle.value)
        {
            return _friendsToggle.gameObject.name;
        }
        return _qqFriendsToggle.gameObject.name;
    }

    /// <summary>
    /// Returns the Data of the first grid child whose UIToggle is on, or null if none is. Every
    /// child must carry a UIToggle and a UIData whose Data is a PlayerListItem.
    /// </summary>
    public PlayerListItem GetToggledPlayerListItem()
    {
        var children = _playerListGrid.GetChildList();
        for (int i = 0; i < children.Count; i++)
        {
            if (children[i].GetComponent<UIToggle>().value)
            {
                return (PlayerListItem)children[i].GetComponent<UIData>().Data;
            }
        }
        return null;
    }

    private void OnCloseButton()
    {
        CloseButtonEvent.Invoke();
    }

    private void OnSearchFriendButton()
    {
        OnSearchFriendButtonEvent.Invoke();
    }

    /// <summary>
    /// All three tab toggles share this handler. The friend count label is visible only while the
    /// tab named "FriendsButton" is selected.
    /// </summary>
    private void OnTabChanged()
    {
        var selectTab = GetToggledTab();
        if (m_friendCount != null)
        {
            if(selectTab == "FriendsButton")
            {
                NGUITools.SetActive(m_friendCount.gameObject, true);
            }
            else
                NGUITools.SetActive(m_friendCount.gameObject, false);
        }

        // Checking UIToggle.current.value stops a toggle that is switching off from raising the
        // tab-switch event.
        if (UIToggle.current.value)
        {
            OnSwitchFriendUiTabEvent.Invoke();
        }
    }

    /// <summary>
    /// Empty or null text raises no event. The field is cleared in either case.
    /// </summary>
    private void OnSendMessageButton()
    {
        var message = _inputField.value;
        if (!string.IsNullOrEmpty(message))
        {
            OnSendChatMessageButtonEvent.Invoke(message);
        }
        _inputField.value = string.Empty;
    }

    private void OnSendAllStaminaButton()
    {
        OnSendAllStaminaButtonEvent.Invoke();
    }

    private void OnReceiveAllStaminaButton()
    {
        OnReceiveAllStaminaButtonEvent.Invoke();
    }

    private void OnInviteQqFriendButton()
    {
        OnInviteQqFriendButtonEvent.Invoke();
    }

    public void ShowSendAllAndReceiveAllButton(bool show)
    {
        _sendAllStaminaButton.gameObject.SetActive(show);
        _receiveAllStaminaButton.gameObject.SetActive(show);
    }

    private void OnAddStrangerAsFriendButton()
    {
        OnAddStrangerAsFriendButtonEvent.Invoke();
    }

    /// <summary>
    /// Always hides the red dot, whatever value show has.
    /// </summary>
    public void ShowStaminaRedDot(bool show)
    {
        _receiveAllStaminaButtonRedDot.SetActive(false);
    }

    public void ShowLatestContactsRedDot(bool show)
    {
        _latestContactsTabRedDot.SetActive(show);
    }

    public void ShowFriendsRedDot(bool show)
    {
        _friendsTabRedDot.SetActive(show);
    }

    public void ShowQqFriendsRedDot(bool show)
    {
        _qqFriendsTabRedDot.SetActive(show);
    }

    public void ShowAddStrangerAsFriendButton(bool show)
    {
        _addStrangerAsFriendButton.gameObject.SetActive(show);
    }

    public void ShowNoTargetDialog(bool show)
    {
        _noTargetDialog.SetActive(show);
    }

    public void ShowGirl(bool show)
    {
        _girl.SetActive(show);
    }

    public void ShowQqFriendDialog(bool show)
    {
        _qqFriendDialog.SetActive(show);
    }

    /// <summary>
    /// The chat input area and the "no chat" decoration are mutually exclusive: exactly one of them
    /// is active.
    /// </summary>
    public void ShowChatPart(bool show)
    {
        _chatPart.SetActive(show);
        _noChatdecoration.SetActive(!show);
    }

    /// <summary>
    /// Shows either the QQ icon or the WeiXin icon, never both.
    /// </summary>
    public void ShowQqIcon(bool show)
    {
        _qqIcon.SetActive(show);
        _weixinIcon.SetActive(!show);
    }

    public void ShowSearchFriendButton(bool show)
    {
        _searchFriendButton.gameObject.SetActive(show);
    }

    public void ShowInviteQqFriendButton(bool show)
    {
        _inviteQqFriendButton.gameObject.SetActive(show);
    }

    /// <summary>
    /// Drops the widget references, destroys the root if it still exists, and then releases the
    /// asset bundle at the first constructor's prefab path. It does this even for a window built
    /// from an object. The public events keep their subscribers.
    /// </summary>
    public void Close()
    {
        _qqIcon = null;
        _weixinIcon = null;
        _searchFriendButton = null;
        _inviteQqFriendButton = null;
        _sendAllStaminaButton = null;
        _receiveAllStaminaButton = null;
        _noChatdecoration = null;
        _chatPart = null;
        _inputField = null;
        _noTargetDialog = null;
        _qqFriendDialog = null;
        _girl = null;
        _addStrangerAsFriendButton = null;
        _playerListScrollView = null;
        _playerListGrid = null;
        _messageListScrollView = null;
        _messageListTable = null;
        _receiveAllStaminaButtonRedDot = null;
        _latestContactsTabRedDot = null;
        _friendsTabRedDot = null;
        _qqFriendsTabRedDot = null;
        _latestContactsToggle = null;
        _friendsToggle = null;
        _qqFriendsToggle = null;

        if (null != _root)
        {
            UnityEngine.GameObject.Destroy(_root);
            _root = null;
        }

        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("NewFriendSystem/FriendSystemMainUI");
    }

    /// <summary>
    /// The PlayerListItem constructor receives the grid and scroll view, so creating the item is
    /// what adds it to the list. Call RefreshPlayerList afterwards to lay the rows out again.
    /// </summary>
    public PlayerListItem AddPlayerListItem(string prefabPath)
    {
        return new PlayerListItem(_playerListGrid, prefabPath, _playerListScrollView);
    }

    /// <summary>
    /// Casts each child's UIData.Data, so every grid child must hold a PlayerListItem. The result
    /// follows the order GetChildList returns.
    /// </summary>
    public List<PlayerListItem> GetPlayerListItems()
    {
        var children = _playerListGrid.GetChildList();
        var ret = new List<PlayerListItem>(children.Count);
        children.ForEach(child =>
        {
            ret.Add((PlayerListItem)child.GetComponent<UIData>().Data);
        });
        return ret;
    }

    /// <summary>
    /// Takes the row out of the grid before destroying it, so the grid no longer lists the
    /// destroyed transform.
    /// </summary>
    public void RemovePlayerListItem(PlayerListItem item)
    {
        _playerListGrid.RemoveChild(item.Root.transform);
        item.Destroy();
    }

    /// <summary>
    /// As with player rows, the new MessageItem parents itself under the table, and its drag
    /// handlers are bound to the message scroll view.
    /// </summary>
    public MessageItem AddMessageListItem(string prefabPath)
    {
        return new MessageItem(_messageListTable.gameObject, prefabPath, _messageListScrollView);
    }

    /// <summary>
    /// Reports whether the message content reaches below the panel's visible area. InvalidateBounds
    /// forces fresh bounds after rows change. The content's local minimum is turned into world
    /// space and compared with worldCorners[0], the panel's bottom-left corner. A lower y means the
    /// list overflows the panel downward.
    /// </summary>
    public bool IsScrollViewOverPanel()
    {
        _messageListScrollView.InvalidateBounds();
        var bounds = _messageListScrollView.bounds;

        var bottom = _messageListScrollView.transform.TransformPoint(bounds.min);
        var world = _messageListScrollView.panel.worldCorners;

        return bottom.y < world[0].y;
    }

    /// <summary>
    /// Being an iterator, its body runs only when the returned enumerator is advanced, for example
    /// by a coroutine. When it runs, it asks the table to reposition on its next update. The
    /// callback then resets the scroll view and, if the content overflows, scrolls to the last
    /// entry.
    /// </summary>
    public IEnumerator RefreshMessageList()
    {
        _messageListTable.repositionNow = true;
        _messageListTable.onReposition = () =>
        {
            _messageListScrollView.ResetPosition();
            if (IsScrollViewOverPanel())
            {
                _messageListScrollView.ShowLastOne();
            }
        };

        yield break;
    }

    /// <summary>
    /// Lays out the grid first, so ResetPosition measures the new row positions.
    /// </summary>
    public void RefreshPlayerList()
    {
        _playerListGrid.Reposition();
        _playerListScrollView.ResetPosition();
    }

    /// <summary>
    /// Each child is removed from the grid before it is destroyed immediately, so the grid keeps no
    /// entry for a destroyed object.
    /// </summary>
    public void ClearPlayerList()
    {
        var playerList = _playerListGrid.GetChildList();
        for (int i = 0; i < playerList.Count; ++i)
        {
            _playerListGrid.RemoveChild(playerList[i]);
            GameObject.DestroyImmediate(playerList[i].gameObject);
        }
    }

    /// <summary>
    /// An empty callback, passed to the instruction box in OnCHM.
    /// </summary>
    private void HideExplain()
    {
    }

    /// <summary>
    /// Writes "current/limit". For example, 12 entries in friends_ and a limit of 50 give "12/50".
    /// The limit comes from getAllBuyCurrencyTime(6). Does nothing when the label was not found.
    /// </summary>
    public void SetfriendCount()
    {
        if (m_friendCount == null)
            return;
        var allNum = EldaRaCore.GetIntance().getAllBuyCurrencyTime(6);
        var tList = game_client_.friend_sys_.friends_;
        var curNum = tList.Count;
        m_friendCount.text = string.Format("{0}/{1}", curNum, allNum);
    }

    /// <summary>
    /// Collects the children first and destroys them afterwards. DestroyImmediate removes a child
    /// at once, so destroying while indexing childCount would shift the indices and skip children.
    /// </summary>
    public void ClearMessageList()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < _messageListTable.transform.childCount; i++)
        {
            children.Add(_messageListTable.transform.GetChild(i));
        }

        for (int i = 0; i < children.Count; i++)
        {
            GameObject.DestroyImmediate(children[i].gameObject);
        }
    }

    private void OnOpenBackflowShop()
    {
        BackflowShopSys.GetIns().OpenUI();
    }

    private void OnOpenCBFriends()
    {
        SummonFriendsSys.GetIns().OpenUI();
    }
    /// <summary>
    /// Opens the instruction box only when the local instruction table has a "backflow_friend"
    /// entry. Otherwise the click does nothing.
    /// </summary>
    private void OnCHM()
    {
        Dictionary<string, string> npcInstructionDic = TGLocalDataManager.GetLocalDataMap<NPCWordInstruction>().m_npcInstructionDic;
        if(npcInstructionDic.ContainsKey("backflow_friend"))
        {
            var npcInstructionBox = new NPCWordInstructionUI(new System.Action(HideExplain));
            npcInstructionBox.Show(npcInstructionDic["backflow_friend"]);
        }
    }


    public void SetBatchBtnsActive()
    {
        NGUITools.SetActive(btn_ignoreAll.gameObject, true);
        NGUITools.SetActive(btn_agreeAll.gameObject, true);
    }

    public void SetBatchBtnsInactive()
    {
        NGUITools.SetActive(btn_ignoreAll.gameObject, false);
        NGUITools.SetActive(btn_agreeAll.gameObject, false);
    }

    /// <summary>
    /// Empties the client-side friend request list and destroys every row in the message table.
    /// Nothing else is notified here.
    /// </summary>
    private void OnIgnoreAll()
    {
        GameClient.game_client_.friend_sys_.friend_requests_.Clear();
        ClearMessageList();
    }

    /// <summary>
    /// For each pending request, calls ShowConfirmAddFriendUi with that request's id and false,
    /// then clears the message rows. The request list itself is left as is. If the NewFriend
    /// subsystem is missing, nothing happens.
    /// </summary>
    private void OnAgreeAll()
    {
        NewFriendSystem newFriendSystem = EldaRaCore.GetIntance().GetSubSys<NewFriendSystem>(ESubSys.NewFriend);
        if(newFriendSystem != null)
        {
            for (int i = 0; i < GameClient.game_client_.friend_sys_.friend_requests_.Count; i ++)
            {
                newFriendSystem.ShowConfirmAddFriendUi(GameClient.game_client_.friend_sys_.friend_requests_[i].friend_db_id_, false);
            }
            ClearMessageList();
        } 
    }

    /// <summary>
    /// m_friendCount and the backflow, summon and instruction buttons are assigned only by the
    /// parameterless constructor. btn_ignoreAll and btn_agreeAll are assigned by both.
    /// </summary>
    private UILabel m_friendCount;
    private UIButton btn_BackflowShop;
    private UIButton btn_CBFriends;
    private UIButton btn_btn_instruction;
    private UIButton btn_ignoreAll;
    private UIButton btn_agreeAll;
}

public static class SetVipLevel
{
    /// <summary>
    /// Shows one sprite per decimal digit and hides the rest. For example, vipLevel 12 with three
    /// sprites sets "vip_1" and "vip_2" and hides the third. Digits beyond the number of sprites
    /// are dropped.
    /// </summary>
    public static void Execute(int vipLevel, UISprite[] sprites)
    {
        var chars = vipLevel.ToString().ToCharArray();
        for (int i = 0; i < sprites.Length; ++i)
        {
            sprites[i].gameObject.SetActive(i < chars.Length);
            if (i < chars.Length)
            {
                sprites[i].spriteName = "vip_" + chars[i];
            }
        }
    }
}

/// <summary>
/// Wraps one instantiated chat row. Data is whatever the owner attaches, and it is passed back to
/// voice click listeners.
/// </summary>
public class MessageItem
{
    public object Data { get; set; }

    private readonly UILabel _message;
    private readonly UITexture _playerIcon;
    private readonly ResizeUIWidget _resizeUiWidget;
    private readonly GameObject _voice;
    private readonly GameObject _btnVoice;
    private readonly UILabel _Label_VoiceSec;

    /// <summary>
    /// Looks for a child label named "Label" first, then falls back to a UILabel on the root
    /// itself. Every UIDragScrollView in the row is pointed at the given scroll view, so dragging a
    /// row scrolls the whole list.
    /// </summary>
    public MessageItem(GameObject parent, string prefabPath, UIScrollView scrollView)
    {
        var root = PubMethod.GetInstanceGObyPath(prefabPath, parent);

        _message = root.GetComponentByName<UILabel>("Label");
        if (_message == null)
        {
            _message = root.GetComponent<UILabel>();
        }
        _playerIcon = root.GetComponentByName<UITexture>("Icon");
        _resizeUiWidget = root.GetComponentByName<ResizeUIWidget>("Sprite");

        _voice = root.GetGameObjectByName("Voice");
        _btnVoice = root.GetGameObjectByName("Btn_Voice");
        _Label_VoiceSec = root.GetComponentByName<UILabel>("Label_VoiceSec");

        var uiDragScrollViews = root.GetComponentsInChildren<UIDragScrollView>();
        for (int i = 0; i < uiDragScrollViews.Length; ++i)
        {
            uiDragScrollViews[i].scrollView = scrollView;
        }

        root.transform.parent = parent.transform;
    }

    /// <summary>
    /// Requires a ClickUrlInLabel component on the message label's object.
    /// </summary>
    public void AddUrlClickListener(UnityAction<object> listener)
    {
        _message.gameObject.GetComponent<ClickUrlInLabel>().OnClickUrlInLabelEvent.AddListener(listener);
    }

    public void SetMessageContent(string content)
    {
        _message.text = content;
    }

    /// <summary>
    /// Clears mainTexture before assigning the material, so the icon renders from the looked-up
    /// material.
    /// </summary>
    public void SetPlayerIcon(string spriteName)
    {
        _playerIcon.mainTexture = null;
        _playerIcon.material = PubMethod.GetPlayerIconMaterialByName(spriteName);
    }

    /// <summary>
    /// A null or empty fileId hides the voice part and uses the smaller top border of 28. When a
    /// voice part is shown, its height depends on _message.text, so set the content first. Empty
    /// text puts it at y -14, otherwise at y 10. The length is divided by 10000 before formatting,
    /// so 35000 is passed as 3.5.
    /// </summary>
    public void ShowVoiceInfo(string fileId, int fileSecond)
    {
        var show = !string.IsNullOrEmpty(fileId);
        _voice.SetActive(show);
        _resizeUiWidget._borderTop = show ? 50 : 28;
        if (show)
        {
            var pos = _voice.transform.localPosition;
            pos.y = string.IsNullOrEmpty(_message.text) ? -14 : 10;
            _voice.transform.localPosition = pos;

            _Label_VoiceSec.text = ChatDialogMgr.GetSecondStr(fileSecond / 10000f);
        }
    }

    /// <summary>
    /// Data is read when the button is clicked, not when the listener is added, so a Data value set
    /// later is still delivered.
    /// </summary>
    public void AddVoiceClickListener(UnityAction<object> listener)
    {
        _btnVoice.AddBtnMsg(gg => listener.Invoke(Data));
    }
}
