/*
 * Runs the chat UI as one lazily created instance that switches between a small mini strip, an
 * expanded plus panel and a hidden state. It builds display rows from the chat system's message
 * and notice lists. The constructor registers it for FromServer and ChangeSysReal events: a
 * new-message event refreshes whichever view is active, and a subsystem change picks the mode or
 * tears everything down according to the chat config. Callbacks from the UI feed back into
 * SwitchModel, LockScreen and the refresh methods. These share the current mode, the channel, the
 * lock flag, the row count at the last render and the send cooldown. Links in messages are written
 * as "[url=Event#type|content]" and decoded by OnClickUrlInLabel into the linkEventDict handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static GameClient;
using Module.Log;

public class ChatDialogMgr : IEventHandler, IChatDialogCallback
{
    /// <summary>
    /// Prefix put in front of every row shown in mini mode, before the optional bracketed sender
    /// name.
    /// </summary>
    const string CONTENTPRE = "　　　";

    /// <summary>
    /// Separates the link event name from its payload in a url; OnClickUrlInLabel splits on it.
    /// </summary>
    const char SPLIT_MAIN = '#';
    /// <summary>
    /// Separates the link type from the link content inside the payload; LinkEventView splits on
    /// it.
    /// </summary>
    const char SPLIT_SUB = '|';
    /// <summary>
    /// Send cooldown in seconds, compared against timer, which Update advances by Time.deltaTime.
    /// </summary>
    const float SUBMITCOOLINGTIME = 5;

    /// <summary>
    /// Loaded as one batch by SwitchModel; the same strings are the keys of prefabGoDict (the rune
    /// dialog is fetched by its path) and are unloaded one by one in DestroyRes.
    /// </summary>
    private string[] prefabPathArray = new string[]{
        "ChatDialog/ChatChannelBtn",
        "ChatDialog/ChatChannelInSetting",
        "ChatDialog/ChatDialogMini",
        "ChatDialog/ChatDialogPlus",
        "ChatDialog/ChatDialogSetting",
        "ChatDialog/ChatInfoComplexInPlusL",
        "ChatDialog/ChatInfoComplexInPlusR",
        "ChatDialog/ChatInfoSimpleInMini",
        "ChatDialog/ChatInfoSimpleInPlus",
        "ChatDialog/ChatInfoVoiceInMini",
        "ChatDialog/ChatInfoVoiceInPlusL",
        "ChatDialog/ChatInfoVoiceInPlusR",
        "ChatDialog/ChatRuneDialog",
    };

    private static ChatDialogMgr instance;

    private ChatDialogMiniUI chatDialogMiniUi = null;
    private ChatDialogPlusUI chatDialogPlusUi = null;
    private ChatDialogSettingUI chatDialogSettingUi = null;
    private ChatRuneDialogUI chatRuneDialogUI = null;

    /// <summary>
    /// Mode last requested through SwitchModel; bundleCall re-applies it once the prefabs arrive.
    /// </summary>
    private EChatDialogModel curModel;
    /// <summary>
    /// Channel shown in the plus panel and the channel OnSubmit sends to; changed only by
    /// OnChannel.
    /// </summary>
    private EChatType curChatType;
    /// <summary>
    /// While true, new messages in plus mode only update the unread button instead of re-rendering.
    /// </summary>
    private bool curIsLocked;
    /// <summary>
    /// Number of rows produced by the last GetChatInfo; unread count is GetMsgNum() minus this.
    /// </summary>
    private int oldMsgNum;
    /// <summary>
    /// Channel ids (as ints) shown in mini mode; starts as every configured channel and is replaced
    /// wholesale by OnChannelSetting.
    /// </summary>
    private List<int> miniChannels;

    /// <summary>
    /// Set only by RefreshMyId and 0 until then; compared with sender ids to right-align own
    /// messages, to skip auto-play of own voice and to refuse clicks on yourself.
    /// </summary>
    private long myDBId;
    /// <summary>
    /// Read once in the constructor, so a later unlock of the chat system is not seen by this
    /// instance.
    /// </summary>
    private bool enableChat;
    /// <summary>
    /// Maps the event name before '#' in a clicked url to its handler; keys are the EChatLinkEvent
    /// names as strings.
    /// </summary>
    private Dictionary<string, ChatLinkEventHandler> linkEventDict;

    private bool submitCooling; //是否处于发言冷却中
    private double timer ; //计时器

    private Queue<ChatMessage> m_voiceQueue ;


    /// <summary>
    /// Set by FightingBack and cleared by HandleCreateFieldCmd, so only a field created after a
    /// replay request triggers the system switch.
    /// </summary>
    private bool m_sendRequestBattleReplay = false;

    /// <summary>
    /// Null until the asset pool answers; SwitchModel does nothing but request the load while it is
    /// null.
    /// </summary>
    public Dictionary<string, UnityEngine.Object> prefabGoDict;

    /// <summary>
    /// Registering here means the instance receives server and subsystem events from the first
    /// GetInstance call onward.
    /// </summary>
    private ChatDialogMgr()
    {
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.ChangeSysReal);
        curChatType = EChatType.World;
        curModel = EChatDialogModel.Mini;
        curIsLocked = false;
        oldMsgNum = 0;

        miniChannels = new List<int>();
        // Mini mode starts by showing every channel listed in channel2name.
        miniChannels = ChatDialogSData.channel2name.Keys.ToList();

        enableChat = PubMethod.CheckSysOpen(ELimitSystemType.ELMT_CHAT, true);

        linkEventDict = new Dictionary<string, ChatLinkEventHandler>
        {
            {EChatLinkEvent.View.ToString(), LinkEventView},
            {EChatLinkEvent.JoinTeam.ToString(), LinkEventJoinTeam},
            {EChatLinkEvent.ClickPlayerName.ToString(), LinkEventClickPlayerName},
            {EChatLinkEvent.JoinFamily.ToString(), LinkEventJoinFamily},
            {EChatLinkEvent.SendMsg.ToString(), LinkEventSendMsg},
            {EChatLinkEvent.JoinWeiXin.ToString(), LinkEventJoinWeiXin},
            {EChatLinkEvent.CreateWeiXin.ToString(), LinkEventCreateWeiXin},
            {EChatLinkEvent.FightingBack.ToString(), FightingBack},
        };

        timer = 0;
        submitCooling = false;
        m_voiceQueue = new Queue<ChatMessage>();
    }

    public static ChatDialogMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new ChatDialogMgr();
        }
        return instance;
    }

    /// <summary>
    /// Accumulates Unity's Time.deltaTime rather than the passed value; OnSubmit zeroes timer, so
    /// cooling ends once five seconds of frames have passed since the last send.
    /// </summary>
    public void Update(double time)
    {
        timer += Time.deltaTime;
        if (submitCooling && timer >= SUBMITCOOLINGTIME)
        {
            timer = 0;
            submitCooling = false;
        }
    }

    public void RefreshMyId()
    {
        myDBId = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
    }

    public void Show(bool show)
    {
        if (show)
        {
            SwitchModel(EChatDialogModel.Mini);
        }
        else
        {
            SwitchModel(EChatDialogModel.Hide);
        }
    }

    /// <summary>
    /// Asset pool callback: stores the loaded prefabs and applies curModel, which by now holds the
    /// latest mode requested while loading.
    /// </summary>
    void bundleCall(System.Collections.Generic.Dictionary<string, UnityEngine.Object> Dic, AssetBundlePool.FailureHandler _FailureHandler, params System.Object[] _param)
    {
        prefabGoDict = Dic;
        SwitchModel(curModel);
    }

    /// <summary>
    /// Per-subsystem layout picked up in HandleMessage on ChangeSysReal; when set, it positions and
    /// sizes the mini strip and toggles its friend button.
    /// </summary>
    private ChatConfigData m_curSysConfigData = null;

    /// <summary>
    /// With no prefabs yet, only the load is requested; the last requested mode is applied either
    /// further down in this call (if the pool has already answered) or later by bundleCall.
    /// </summary>
    public void SwitchModel(EChatDialogModel model)
    {
        if (prefabGoDict == null)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundlesByPathList(prefabPathArray, bundleCall);
        }

        curModel = model;
        if (prefabGoDict != null)
        {
            switch (curModel)
            {
                case EChatDialogModel.Mini:
                    // Entering mini mode hides the plus panel but keeps it alive for reuse.
                    if (chatDialogPlusUi != null)
                    {
                        chatDialogPlusUi.Enable(false);
                    }
                    // Recreated also when the wrapper survives but its GameObject has been
                    // destroyed.
                    if (chatDialogMiniUi == null || chatDialogMiniUi.gameObject == null)
                    {
                        chatDialogMiniUi = new ChatDialogMiniUI(this);
                    }
                    if (m_curSysConfigData != null)
                    {
                        chatDialogMiniUi.SetPos(m_curSysConfigData.showPos);
                        chatDialogMiniUi.AdjuestSize(m_curSysConfigData.height);
                        chatDialogMiniUi.ShowFriend(m_curSysConfigData.showFriend);
                    }
                    Refresh4Mini();
                    break;
                case EChatDialogModel.Plus:
                // Both plus modes build the same panel; they differ only in where OnClosePlus
                // returns to.
                case EChatDialogModel.PlusWithoutMini:
                    if (chatDialogPlusUi == null || chatDialogPlusUi.gameObject == null)
                    {
                        chatDialogPlusUi = new ChatDialogPlusUI(this);
                        // Channel buttons are built only when the panel is created, in
                        // channel2name order.
                        List<ChatChannelBtnData> channelBtns = new List<ChatChannelBtnData>();
                        foreach (KeyValuePair<int, string> pair in ChatDialogSData.channel2name)
                        {
                            ChatChannelBtnData channelBtn = new ChatChannelBtnData();
                            channelBtn.channel = (EChatType)pair.Key;
                            channelBtn.name = pair.Value;
                            channelBtns.Add(channelBtn);
                        }
                        chatDialogPlusUi.InitChannelBtns(channelBtns);
                    }
                    // Opening the panel always unlocks it without animation, so the full refresh
                    // below is not reduced to an unread count.
                    LockScreen(false, false);
                    Refresh4Plus();
                    break;
                // Hide only disables views; the objects stay for reuse until DestroyRes releases
                // them.
                case EChatDialogModel.Hide:
                    if (chatDialogMiniUi != null)
                    {
                        chatDialogMiniUi.Enable(false);
                    }
                    if (chatDialogPlusUi != null)
                    {
                        chatDialogPlusUi.Enable(false);
                    }
                    if (chatDialogSettingUi != null)
                    {
                        chatDialogSettingUi.Enable(false);
                    }
                    break;
                default:
                    EldaRaCore.LogError("when ChatDialogMgr SwitchModel(), error EChatDialogModel = " + model);
                    break;
            }
        }
    }

    /// <summary>
    /// Destroys every view, unloads each prefab bundle and drops prefabGoDict, so the next
    /// SwitchModel starts a fresh load.
    /// </summary>
    public void DestroyRes()
    {
        if (chatDialogMiniUi != null)
        {
            chatDialogMiniUi.Destroy();
            chatDialogMiniUi = null;
        }
        if (chatDialogPlusUi != null)
        {
            chatDialogPlusUi.Destroy();
            chatDialogPlusUi = null;
        }
        if (chatDialogSettingUi != null)
        {
            chatDialogSettingUi.Destroy();
            chatDialogSettingUi = null;
        }
        if (chatRuneDialogUI != null)
        {
            chatRuneDialogUI.DestroyGo();
            chatRuneDialogUI = null;
        }
        for (int i = 0; i < prefabPathArray.Length; i++)
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(prefabPathArray[i]);
        }
        if (prefabGoDict != null)
        {
            prefabGoDict.Clear();
            prefabGoDict = null;
        }
    }

    private void Refresh4Mini()
    {
        if (curModel != EChatDialogModel.Hide && chatDialogMiniUi != null)
        {
            chatDialogMiniUi.ShowChatInfo(GetChatInfo());
        }
    }

    /// <summary>
    /// Clears the unread button before a full rebuild, since every visible message is re-rendered.
    /// </summary>
    private void Refresh4Plus()
    {
        if (curModel != EChatDialogModel.Hide && chatDialogPlusUi != null)
        {
            chatDialogPlusUi.ShowUnReadBtn(string.Empty);
            ChatDialogPlusData chatPlusData = new ChatDialogPlusData();
            chatPlusData.channel = curChatType;
            chatPlusData.chatInfos = GetChatInfo();
            chatDialogPlusUi.ShowChatInfo(chatPlusData);
        }
    }

    /// <summary>
    /// Gathers regular messages first and notices after, each passed through ShowInChannel for the
    /// current mode and channel; rows that fail to build are dropped.
    /// </summary>
    private List<ChatInfoSimpleData> GetChatInfo()
    {
        List<ChatInfoSimpleData> chatInfos = new List<ChatInfoSimpleData>();
        List<ChatMessage> msgs = EldaRaCore.GetIntance().chat_system_.getAllMessage();
        if (msgs != null)
        {
            for (int i = 0; i < msgs.Count; i++)
            {
                if (ShowInChannel(msgs[i], curChatType, curModel))
                {
                    ChatInfoSimpleData chatInfoData = GetChatInfoSimpleData(msgs[i]);
                    if (chatInfoData != null)
                    {
                        chatInfos.Add(chatInfoData);
                    }
                }
            }
        }

        List<ChatMessage> noticeMsgs = EldaRaCore.GetIntance().chat_system_.getNoticeMessage();
        if (noticeMsgs != null)
        {
            for (int i = 0; i < noticeMsgs.Count; i++)
            {
                if (ShowInChannel(noticeMsgs[i], curChatType, curModel))
                {
                    ChatInfoSimpleData chatInfoData = GetChatInfoSimpleData(noticeMsgs[i]);
                    if (chatInfoData != null)
                    {
                        chatInfos.Add(chatInfoData);
                    }
                }
            }
        }
        // Records what is now on screen; HandleAddChatMessage and OnLockScreen compare GetMsgNum
        // against this.
        oldMsgNum = chatInfos.Count;

        return chatInfos;
    }

    /// <summary>
    /// Mini mode filters only by miniChannels and ignores channel; plus mode matches Cur, Arms,
    /// Team and Msg exactly, World also shows Cur messages, and any other channel or the Hide mode
    /// shows nothing. Example: in plus with World selected, a Cur message is shown; with Cur
    /// selected, a World message is not.
    /// </summary>
    private bool ShowInChannel(ChatMessage msg, EChatType channel, EChatDialogModel model)
    {
        bool showInChannel = false;
        if (msg != null)
        {
            if (model == EChatDialogModel.Mini)
            {
                if (miniChannels.Contains((int)msg.chat_type_))
                {
                    showInChannel = true;
                }
            }
            else if (model == EChatDialogModel.Plus || model == EChatDialogModel.PlusWithoutMini)
            {
                switch(channel)
                {
                    case EChatType.Cur:
                    case EChatType.Arms:
                    case EChatType.Team:
                    case EChatType.Msg:
                        showInChannel = (msg.chat_type_ == channel);
                        break;
                    case EChatType.World:
                        showInChannel = (msg.chat_type_ == EChatType.World || msg.chat_type_ == EChatType.Cur);
                        break;
                }
            }
        }
        return showInChannel;
    }

    /// <summary>
    /// Picks the row layout from mode, sub type and sender, builds the text from the message
    /// blocks, then returns a simple or complex row; null only for a null message.
    /// </summary>
    private ChatInfoSimpleData GetChatInfoSimpleData(ChatMessage msg)
    {
        ChatInfoSimpleData chatInfoData = null;
        if (msg != null)
        {
            EChatInfoType type = EChatInfoType.SimpleInMini;
            // Mini rows are either voice or simple; in plus, normal text is simple, voice is left
            // or right by sender, and every other sub type becomes a complex row, again left or
            // right.
            if (curModel == EChatDialogModel.Mini)
            {
                if (msg.sub_type_ == EChatSubType.CST_VOICE)
                {
                    type = EChatInfoType.VoiceInMini;
                }
                else
                {
                    type = EChatInfoType.SimpleInMini;
                }
            }
            else
            {
                if (msg.sub_type_ == EChatSubType.CST_NORMAL)
                {
                    type = EChatInfoType.SimpleInPlus;
                }
                else if (msg.sub_type_ == EChatSubType.CST_VOICE)
                {
                    if (msg.src_id_ == myDBId)
                    {
                        type = EChatInfoType.VoiceInPlusR;
                    }
                    else
                    {
                        type = EChatInfoType.VoiceInPlusL;
                    }
                }
                else
                {
                    if (msg.src_id_ == myDBId)
                    {
                        type = EChatInfoType.ComplexInPlusR;
                    }
                    else
                    {
                        type = EChatInfoType.ComplexInPlusL;
                    }
                }
            }

            string typeName = ChatDialogSData.GetTagName(msg.chat_type_);

            // Each readable block replaces content, so the row shows the text of the last text or
            // link block.
            string content = string.Empty;
            if (msg.message_block_ != null)
            {
                BaseBlock block;
                for (int i = 0; i < msg.message_block_.Count; i++)
                {
                    block = msg.message_block_[i];
                    if (block != null)
                    {
                        // Block type 1 is a link, 0 is plain text.
                        if (block.block_type_ == 1)
                        {
                            LinkBlock linkBlock = block as LinkBlock;
                            if (linkBlock != null)
                            {
                                string linkContent = string.Empty;
                                if (linkBlock.linkType_ == (byte)ELinkType.Card)
                                {
                                    // int.Parse throws when the card link content is not a number.
                                    SCardData _c = GameClient.game_client_.getCardData(int.Parse(linkBlock.str_content_));
                                    linkContent = _c.cardName_;
                                }
                                else if (linkBlock.linkType_ == (byte)ELinkType.Rune)
                                {
                                    // Rune links resolve their content string through show_runes_
                                    // to get the display name.
                                    RuneInst runeInst = EldaRaCore.GetIntance().show_runes_[linkBlock.str_content_];
                                    FuWenSysItemData _params = new FuWenSysItemData(runeInst, false, string.Empty, string.Empty, string.Empty, string.Empty);
                                    string grade = string.Empty;
                                    string param = string.Empty;
                                    linkContent = FuWenSysDataMgr.GetRuneName(_params, ref grade, ref param);
                                }

                                ChatLinkTextDataMap dataMap = TGLocalDataManager.getInstance().GetDataMap<ChatLinkTextDataMap>();
                                string linkText = string.Empty;
                                if (dataMap != null)
                                {
                                    linkText = dataMap.GetTextByLinkType((ELinkType)linkBlock.linkType_);
                                }
                                // Default template used when the link text table is missing or has
                                // no entry: {0} takes the sender name and {1} the link, each
                                // wrapped in color tags.
                                if (string.IsNullOrEmpty(linkText))
                                {
                                    linkText = "[85d8ff]{0}[-]获得了[5aff7d][{1}][-]";
                                }

                                // Encodes the click target as View#type|content; for example link
                                // type 2 with content "1001" gives "[url=View#2|1001]Name[/url]",
                                // which OnClickUrlInLabel and LinkEventView split back apart.
                                linkContent = string.Format("[url={0}{4}{1}{5}{2}]{3}[/url]",
                                    EChatLinkEvent.View.ToString(), linkBlock.linkType_, linkBlock.str_content_, linkContent, SPLIT_MAIN, SPLIT_SUB);

                                content = string.Format(linkText, msg.src_name_, linkContent);
                            }
                        }
                        else if (block.block_type_ == 0)
                        {
                            TextBlock textBlock = block as TextBlock;
                            content = textBlock.str_content_;
                        }
                    }
                }
            }
            // Mini rows get the prefix; system notices and voice messages also get the sender name
            // in colored brackets.
            if (type == EChatInfoType.SimpleInMini || type == EChatInfoType.VoiceInMini)
            {
                string subTypeName = string.Empty;
                if (msg.sub_type_ == EChatSubType.CST_SYSTEM_NOTICE || type == EChatInfoType.VoiceInMini)
                {
                    subTypeName = "[85d8ff]【" + msg.src_name_ + "】[-]";
                }
                content = CONTENTPRE + subTypeName + content;
            }
            // Simple rows carry only channel, tag, text and voice file data.
            if (type == EChatInfoType.SimpleInMini || type == EChatInfoType.SimpleInPlus || type == EChatInfoType.VoiceInMini)
            {
                ChatInfoSimpleData chatInfoSimpleData = new ChatInfoSimpleData();
                chatInfoSimpleData.type = type;
                chatInfoSimpleData.chatType = msg.chat_type_;
                chatInfoSimpleData.typeName = typeName;
                chatInfoSimpleData.content = content;
                chatInfoSimpleData.fileId = msg.file_id_;
                chatInfoSimpleData.second = msg.file_time_;
                chatInfoData = chatInfoSimpleData;
            }
            else if (type == EChatInfoType.ComplexInPlusL || type == EChatInfoType.ComplexInPlusR ||
                type == EChatInfoType.VoiceInPlusL || type == EChatInfoType.VoiceInPlusR)
            {
                ChatInfoComplexData chatInfoComplexData = new ChatInfoComplexData();
                chatInfoComplexData.type = type;
                chatInfoComplexData.chatType = msg.chat_type_;
                chatInfoComplexData.typeName = typeName;
                chatInfoComplexData.content = content;
                chatInfoComplexData.headIconid = msg.src_head_icon_;
                chatInfoComplexData.name = msg.src_name_;
                chatInfoComplexData.vip = msg.src_vip_level_.ToString();
                chatInfoComplexData.dbId = msg.src_id_;
                System.DateTime chatTime = GameClient.getDateTime(msg.time_);
                chatInfoComplexData.timeStr = chatTime.ToString("HH:mm:ss");
                chatInfoComplexData.fileId = msg.file_id_;
                chatInfoComplexData.second = msg.file_time_;
                chatInfoData = chatInfoComplexData;
            }
        }
        return chatInfoData;
    }

    /// <summary>
    /// Counts messages with the same filters as GetChatInfo without building rows, so the
    /// difference from oldMsgNum gives the unread count.
    /// </summary>
    private int GetMsgNum()
    {
        int msgCount = 0;
        List<ChatMessage> msgs = EldaRaCore.GetIntance().chat_system_.getAllMessage();
        if (msgs != null)
        {
            for (int i = 0; i < msgs.Count; i++)
            {
                if (ShowInChannel(msgs[i], curChatType, curModel))
                {
                    msgCount++;
                }
            }
        }

        List<ChatMessage> noticeMsgs = EldaRaCore.GetIntance().chat_system_.getNoticeMessage();
        if (noticeMsgs != null)
        {
            for (int i = 0; i < noticeMsgs.Count; i++)
            {
                if (ShowInChannel(noticeMsgs[i], curChatType, curModel))
                {
                    msgCount++;
                }
            }
        }
        return msgCount;
    }

    /// <summary>
    /// Mini mode always re-renders. Plus mode re-renders unless locked, when it shows the unread
    /// count instead. For example, with oldMsgNum 20 and 23 matching messages, the button reads
    /// three unread.
    /// </summary>
    private void HandleAddChatMessage(ChatMessage msg)
    {
        if (curModel == EChatDialogModel.Mini)
        {
            Refresh4Mini();
        }
        else if (curModel == EChatDialogModel.Plus || curModel == EChatDialogModel.PlusWithoutMini)
        {
            if (curIsLocked && curModel != EChatDialogModel.Hide && chatDialogPlusUi != null)
            {
                int unReadNum = GetMsgNum() - oldMsgNum;
                string showText = unReadNum > 0 ? string.Format("未读消息{0}条", unReadNum) : string.Empty;
                chatDialogPlusUi.ShowUnReadBtn(showText);
            }
            else
            {
                Refresh4Plus();
            }
        }

        // Voice auto-play is considered only in plus mode and only for messages on the channel
        // being viewed.
        if(curModel == EChatDialogModel.Plus || curModel == EChatDialogModel.PlusWithoutMini)
        {
            if (msg != null && curChatType == msg.chat_type_ )
            {
                AddVoiceAutoPlay(msg);
            }
        }
    }

    /// <summary>
    /// Queues a message only when it is voice, its channel's auto-play toggle is on and someone
    /// else sent it; VoiceAutoPlay runs either way.
    /// </summary>
    public void AddVoiceAutoPlay(ChatMessage msg)
    {
        if (msg != null &&  msg.sub_type_ == EChatSubType.CST_VOICE &&
            VoiceAutoPlaySetting(msg.chat_type_) && msg.src_id_ != myDBId)
        {
            m_voiceQueue.Enqueue(msg);
        }
        VoiceAutoPlay();
    }

    public void StopAndClearVoiceAutoPlay()
    {
        m_voiceQueue.Clear();
    }

    private void VoiceAutoPlay()
    {
        if (m_voiceQueue.Count > 0)
        {
            ChatMessage msg = m_voiceQueue.Dequeue();
            Debug.Log("---VoiceSdk--- m_voiceQueue.Count = " + m_voiceQueue.Count);
        }
    }

    /// <summary>
    /// Formats a duration in seconds: two decimals when the fractional part is at least 0.01,
    /// otherwise none. For example, 3.456 gives "3.46" and 4.004 gives "4", each followed by the
    /// seconds suffix.
    /// </summary>
    public static string GetSecondStr(float value)
    {
        string strtime; ;
        if (value - (int)value >= 0.01)
        {
            strtime = value.ToString("f2");
        }
        else
        {
            strtime = value.ToString("f0");
        }
        strtime += "秒";
        return strtime;
    }

    /// <summary>
    /// Reads the per-channel auto-play toggles from PreserveSetting; Team, Cur and any other
    /// channel never auto-play.
    /// </summary>
    private bool VoiceAutoPlaySetting(EChatType channel)
    {
        bool canPlay = false;
        switch (channel)
        {
            case EChatType.Arms:
                canPlay = PreserveSetting.GetInstance().ArmyGroupChatOpen;
                break;
            case EChatType.Friend:
                canPlay = PreserveSetting.GetInstance().FriendChatOpen;
                break;
            case EChatType.Msg:
                canPlay = PreserveSetting.GetInstance().QueueChatOpen;
                break;
            case EChatType.World:
                canPlay = PreserveSetting.GetInstance().WorldChatOpen;
                break;
            default:
                break;
        }
        return canPlay;
    }

    /// <summary>
    /// Copies the server's player info into a LobbyPlayerInfo and opens the role popup; the scene
    /// kind is LocalHero only when in the lobby subsystem on the lobby level.
    /// </summary>
    private void HandlePlayerBaseInfoCmd(SChatPlayer info)
    {
        LobbyPlayerInfo userInfo = new LobbyPlayerInfo();
        userInfo.m_playerName = info.src_name_;
        userInfo.m_playerLv = info.level_;
        userInfo.m_vipLevel = info.vip_level_;
        userInfo.m_playerType = (EPlayerProfession)info.pro_id_;
        userInfo.headIconId = info.head_id_;
        userInfo.faminlyName = info.family_name_;
        userInfo.m_dbPlayerID = info.db_id_;
        userInfo.familyId = info.family_id_;

        TGEnum.PlayerSceneEnum sceneenum = 
            (EldaRaCore.GetIntance().CurSubSys == ESubSys.LOBBY && LobbySceneMgr.m_curIdx == LevelIdx.LOBBY) ?
                TGEnum.PlayerSceneEnum.LocalHero : TGEnum.PlayerSceneEnum.NotOwesPlayerHero;

        RoleClickManager.getInstance().showFunctionUI(userInfo, sceneenum, new Vector3(270.0f, 0f, 0f));
    }

    /// <summary>
    /// Acts only after FightingBack has set the flag, and clears it first so one request leads to
    /// at most one system switch.
    /// </summary>
    private void HandleCreateFieldCmd(int fieldDataID, byte teamID)
    {
        if (m_sendRequestBattleReplay)
        {
            m_sendRequestBattleReplay = false;
            SFightFieldData fieldData = GameClient.game_client_.getFieldData(fieldDataID);
            if (fieldData != null)
            {
                // The map selection UI is shown when the field's flag shares any bit with the
                // configured iShowSelectListMap mask.
                GameConfig.ConfigManager.ShowMapSelectedUI = 
                    ((SysConfigMgr.getInstance().getClientOperateConfig().iShowSelectListMap & fieldData.m_iFlag) != 0);
                FieldSysPara fieldSysPara = new FieldSysPara(true);
                fieldSysPara.m_fieldID = fieldDataID;
                fieldSysPara.m_teamID = teamID;
                fieldSysPara.m_sceneType = (ESceneType)fieldData.field_type_;
                EldaRaCore.GetIntance().GetDataMgr().m_fieldID = fieldDataID;
                EldaRaCore.GetIntance().GetDataMgr().m_localTeamID = teamID;

                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.ChangeSys;
                evt.Para = fieldSysPara;
                // The ChangeSys event carries the field id, team and scene type; the same id and
                // team are also stored on the data manager.
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            else
            {
                EldaRaCore.LogError("EldaRaCore.game_client_.getFieldData() is null");
            }
        }
    }
    
    //点击超链接可以查看卡牌属性
    public void LinkEventView(string paras)
    {
        // Expects "type|content" as produced in GetChatInfoSimpleData; only the first two parts
        // are used, and int.Parse throws on a non-numeric type.
        if (!string.IsNullOrEmpty(paras))
        {
            if (paras.Contains(SPLIT_SUB.ToString()))
            {
                string[] sa = paras.Split(SPLIT_SUB);

                ELinkType type = (ELinkType)(byte)int.Parse(sa[0]);
                string param = sa[1];

                if (type == ELinkType.Card)
                {
                    int cardid = 0;
                    if (int.TryParse(param, out cardid))
                    {
                        CardTipsDialogMgr.GetInstance().ShowTips(cardid, true);
                    }
                }
                else if (type == ELinkType.Rune)
                {
                    // The rune dialog is created on first use from the preloaded prefab and reused
                    // afterwards; DestroyRes drops it.
                    if (chatRuneDialogUI == null)
                    {
                        GameObject ui_camera_go = EldaRaCore.GetIntance().GetUICameraGO();
                        GameObject prefabGO = PubMethod.GetInstanceGobyPrefab(
                            (GameObject)GetInstance().prefabGoDict["ChatDialog/ChatRuneDialog"], ui_camera_go);
                        chatRuneDialogUI = new ChatRuneDialogUI(prefabGO);
                    }

                    RuneInst runeInst = EldaRaCore.GetIntance().show_runes_[param];
                    FuWenSysItemData _params = new FuWenSysItemData(runeInst, false, string.Empty, string.Empty, string.Empty, string.Empty);
                    string fuWenGrade = string.Empty;
                    string param2 = string.Empty;
                    string fuWenName = FuWenSysDataMgr.GetRuneName(_params, ref fuWenGrade, ref param2);

                    List<FuWenPropData> listTempFuWenPropData = new List<FuWenPropData>();
                    List<FuWenPropData> listFuWenPropData = FuWenSysDataMgr.GetFuWenProps(_params, false, ref listTempFuWenPropData);

                    chatRuneDialogUI.SetDialogInfo(_params, fuWenName, fuWenGrade, param2, listFuWenPropData, listTempFuWenPropData);
                }
            }
            else
            {
                EldaRaCore.LogError("ChatDialogMgr.ViewLinkEvent(string paras) error paras = " + paras);
            }
        }
        else
        {
            EldaRaCore.LogError("ChatDialogMgr.ViewLinkEvent(string paras) error paras = " + paras);
        }
    }

    //点击队伍连接，可以加入所在队伍
    private void LinkEventJoinTeam(string teamId)
    {
        // Refuses when the player already has team info; otherwise sends a join command with the
        // link's team id.
        KTeamInfo_Pack teaminfo = EldaRaCore.GetIntance().team_info_;
        if (teaminfo != null)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("已经在队伍中");
        }
        else
        {
            EldaRaCore.HandleGMCmd("team_join " + teamId);
            PublicDialogSys.GetInstance().ShowFlashDialog("请求已发送");
        }
    }

    //请求战斗回放
    private void FightingBack(string record_id_)
    {
        // Sends the replay request with the PVP scene type and the record id, then arms the flag
        // that HandleCreateFieldCmd waits for.
        EldaRaCore.HandleGMCmd(string.Format("requestBattleReplay {0} {1}", (int)ESceneType.SCENE_PVP, record_id_));
        m_sendRequestBattleReplay = true;
    }

    //点击玩家名字
    private void LinkEventClickPlayerName(string dbId)
    {
        long id = 0;
        // If parsing fails, id stays 0 and OnHeroClick still runs with it.
        long.TryParse(dbId, out id);
        OnHeroClick(id);
    }

    private void LinkEventJoinFamily(string familyId)
    {
    }

    //执行GM命令
    private void LinkEventSendMsg(string msg)
    {
        if (msg != null)
        {
            // The link payload itself is run as a command string.
            EldaRaCore.HandleGMCmd(msg);
        }
    }

    //加入微信群
    private void LinkEventJoinWeiXin(string para)
    {
        string wxKey = PubMethod.GetWxGroupId();
        PubMethod.JoinWxGroup(wxKey);
    }

    //创建微信群
    private void LinkEventCreateWeiXin(string para)
    {
        SFamily_FamilyInfo_Pack familyData = EldaRaCore.GetIntance().family_data_;
        SUserPlayer player = EldaRaCore.GetIntance().player_;
        // Only a player whose name equals the family leader name may create the group.
        if (familyData != null && player != null && familyData.leader_name_.Equals(player.playerName_))
        {
            string wxKey = PubMethod.GetWxGroupId();
            PubMethod.CreateWxGroup(wxKey);
        }
    }

    public static bool CheckShowRedTips()
    {
        
        bool showTips = false;
        Dictionary<int, bool> dic = new Dictionary<int, bool>();
        foreach (var item in dic)
        {
            if (item.Value)
            {
                showTips = true;
                break;
            }
        }
        return showTips;
    }

    /// <summary>
    /// Stores the flag even when no panel exists, so it still governs the next new message.
    /// </summary>
    private void LockScreen(bool lockScreen, bool showAnim)
    {
        curIsLocked = lockScreen;
        if (chatDialogPlusUi != null)
        {
            chatDialogPlusUi.LockScreen(curIsLocked, showAnim);
        }
    }

    /// <summary>
    /// FromServer events are routed by command name, with arguments taken by position from
    /// m_paraList; ChangeSysReal picks the mode for the new subsystem. Every path returns false.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData data = evt.Para as FromServerData;
            if (data.m_cmd == "HandleAddChatMessage")
            {
                HandleAddChatMessage((ChatMessage)data.m_paraList[0]);
            }
            else if (data.m_cmd == "HandlePlayerBaseInfoCmd")
            {
                HandlePlayerBaseInfoCmd((SChatPlayer)data.m_paraList[0]);
            }
            else if (data.m_cmd == "HandleCreateFieldCmd")
            {
                HandleCreateFieldCmd((int)data.m_paraList[0], (byte)data.m_paraList[1]);
            }
        }
        else if (evt.EvtType == EventMainType.ChangeSysReal)
        {
            ESubSys subSys = EldaRaCore.GetIntance().CurSubSys;
            ChatConfigDataMap dataMap = TGLocalDataManager.getInstance().GetDataMap<ChatConfigDataMap>();
            if (dataMap != null)
            {
                // A subsystem listed in the chat config gets the mini strip with that config's
                // layout; an unlisted one has all chat resources destroyed.
                if (dataMap.Contains(subSys, out m_curSysConfigData) == true)
                {
                    SwitchModel(EChatDialogModel.Mini);
                }
                else
                {
                    DestroyRes();
                }
            }
            else
            {
                // Without the config table, only the lobby shows the mini strip; elsewhere the
                // chat is hidden.
                if (subSys == ESubSys.LOBBY)
                {
                    SwitchModel(EChatDialogModel.Mini);
                }
                else
                {
                    SwitchModel(EChatDialogModel.Hide);
                }
                EldaRaCore.LogWarning("TGLocalDataManager.getInstance().GetDataMap<ChatConfigDataMap>() is null");
            }
        }
        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        // Claims every event; HandleMessage ignores types it does not handle.
        return true;
    }

    #region 回调
    //设置
    public void OnSetting()
    {
        // Created on first use, with each channel name given the channel suffix; the current mini
        // channel set is passed in on every call.
        if (chatDialogSettingUi == null || chatDialogSettingUi.gameObject == null)
        {
            chatDialogSettingUi = new ChatDialogSettingUI(this);
            List<ChatChannelBtnData> channelBtns = new List<ChatChannelBtnData>();
            foreach (KeyValuePair<int, string> pair in ChatDialogSData.channel2name)
            {
                ChatChannelBtnData channelBtn = new ChatChannelBtnData();
                channelBtn.channel = (EChatType)pair.Key;
                channelBtn.name = pair.Value + "频道";
                channelBtns.Add(channelBtn);
            }
            chatDialogSettingUi.InitChannelBtns(channelBtns);
        }
        chatDialogSettingUi.SetData(miniChannels);
    }

    //语音
    public void OnVoice()
    {
        if (chatDialogPlusUi != null)
        {
            chatDialogPlusUi.ShowVoiceRecord(true);
        }
    }

    //表情
    public void OnFace()
    {
        PublicDialogSys.GetInstance().ShowFlashDialog("功能暂未开放");
    }

    //发送
    public void OnSubmit(string content)
    {
        // Permission and cooldown are checked first; empty or over-long input then returns before
        // the cooldown starts.
        if (CheckCanChat())
        {
            if (string.IsNullOrEmpty(content))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("请输入发送内容…");
                return;
            }
            // Rejects text whose length, as measured by PubMethod.GetStringUtf8Len, is above 100.
            if (PubMethod.GetStringUtf8Len(content) > 100)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("您输入的字数过多");
                return;
            }
            EldaRaCore.GetIntance().chat_system_.sendChat(curChatType, string.Empty, 0, content, string.Empty);
            chatDialogPlusUi.SetInputContent(string.Empty);
            // Starts the five-second cooldown from this send.
            submitCooling = true; //发言CD计算
            timer = 0;
        }
    }

    /// <summary>
    /// Checks run in order and the first failure shows its message: chat system not open, cooldown
    /// running, the read-only Cur channel, Arms without a family id, Team without team info.
    /// </summary>
    private bool CheckCanChat()
    {
        bool canChat = false;
        if (enableChat)
        {
            if (submitCooling)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("请休息一下再发言吧");
            }
            else if (curChatType == EChatType.Cur)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("系统频道中,不能发言的哦...");
            }
            else if (curChatType == EChatType.Arms && (GameClient.game_client_.family_player_ == null || GameClient.game_client_.family_player_.family_id_ == 0))
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("您还没有军团，快去加入一个吧...");
            }
            else if (curChatType == EChatType.Team && GameClient.game_client_.team_info_ == null)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("您还没有队伍，快去加入一个吧...");
            }
            else
            {
                canChat = true;
            }
        }
        else
        {
            SLimitSystemData limitData = GameClient.game_client_.getLimitSystemData((int)ELimitSystemType.ELMT_CHAT);
            PublicDialogSys.GetInstance().ShowFlashDialog(PubMethod.GetUnOpenWarningString(limitData));
        }
        return canChat;
    }

    //锁定
    public void OnLockScreen()
    {
        // Toggles the lock; on unlocking, re-renders only if messages arrived since the last
        // render.
        LockScreen(!curIsLocked, true);
        if (curIsLocked == false && (GetMsgNum() - oldMsgNum) > 0)
        {
            Refresh4Plus();
        }
    }

    //加号
    public void OnShowPlus()
    {
        SwitchModel(EChatDialogModel.Plus);
    }

    //收起
    public void OnClosePlus()
    {
        // Clears queued voice, then returns to mini, or hides entirely when the panel was opened
        // as PlusWithoutMini.
        StopAndClearVoiceAutoPlay();
        if (curModel != EChatDialogModel.PlusWithoutMini)
        {
            SwitchModel(EChatDialogModel.Mini);
        }
        else
        {
            SwitchModel(EChatDialogModel.Hide);
        }
    }

    //频道
    public void OnChannel(EChatType channel)
    {
        // Ignored while the panel does not exist; otherwise switches channel, unlocks and
        // re-renders for it.
        if (chatDialogPlusUi != null)
        {
            curChatType = channel;
            LockScreen(false, true);
            Refresh4Plus();
        }
    }

    public void OnClickUrlInLabel(string url)
    {
        // Splits on '#': the first part selects the handler and the second is its payload; any
        // further '#' segments are dropped.
        if (!string.IsNullOrEmpty(url))
        {
            if (url.Contains(SPLIT_MAIN.ToString()))
            {
                string[] sa = url.Split(SPLIT_MAIN);
                if (linkEventDict.ContainsKey(sa[0]))
                {
                    linkEventDict[sa[0]](sa[1]);
                }
                else
                {
                    Debug.Log("ChatDialogMgr.OnClickUrlInLabel need linkEvent for " + sa[0]);
                }
            }
            else
            {
                EldaRaCore.LogError("ChatDialogMgr.OnClickUrlInLabel(string url) error url = " + url);
            }
        }
        else
        {
            EldaRaCore.LogError("ChatDialogMgr.OnClickUrlInLabel(string url) error url = " + url);
        }
    }

    public void OnHeroClick(long dbId)
    {
        // Clicking yourself only shows a message; anyone else triggers a request for their base
        // info.
        if (myDBId == dbId)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("你选择的是自己哟...");
        }
        else
        {
            EldaRaCore.HandleGMCmd("request_player_base_info " + dbId);
        }
    }

    public void OnInput()
    {
        // When chat is not open, shows why and clears and deselects the input box.
        if (!enableChat)
        {
            SLimitSystemData limitData = GameClient.game_client_.getLimitSystemData((int)ELimitSystemType.ELMT_CHAT);
            PublicDialogSys.GetInstance().ShowFlashDialog(PubMethod.GetUnOpenWarningString(limitData));
            chatDialogPlusUi.SetInputSelect(false);
            chatDialogPlusUi.SetInputContent(string.Empty);
        }
    }

    public void OnChannelSetting(List<EChatType> channels)
    {
        // Replaces the mini channel set; a null list keeps the old one. The mini strip picks up
        // the change on its next refresh.
        if (channels != null)
        {
            miniChannels.Clear();
            for (int i = 0; i < channels.Count; i++)
            {
                miniChannels.Add((int)channels[i]);
            }
        }
    }

    public void OnFriend()
    {
        PubMethod.ChangeSysCheckOpen(ELimitSystemType.ELMT_FRIEND);
    }

    /// <summary>
    /// The unread button unlocks the panel and shows everything.
    /// </summary>
    public void OnUnRead()
    {
        LockScreen(false, true);
        Refresh4Plus();
    }

    public void OnDragStarted()
    {
        // Dragging locks the panel, so new messages only raise the unread count until it is
        // unlocked.
        LockScreen(true, true);
    }

    public void OnPlayVoiceFile(string fileId)
    {
        // Playing a file by hand discards any queued auto-play voice.
        StopAndClearVoiceAutoPlay();
    }

    public void OnKeyBoard()
    {
        if (chatDialogPlusUi != null)
        {
            chatDialogPlusUi.ShowVoiceRecord(false);
        }
    }

    public void OnPressRecord()
    {
        if (CheckCanChat() == false)
        {
            return;
        }
    }

    public void OnReleaseRecord()
    {
    }
    #endregion
}
