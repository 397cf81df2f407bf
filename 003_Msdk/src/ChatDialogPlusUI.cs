/*
 * Builds the expanded chat window. It holds a channel button strip, a scrolling message table, a
 * text or voice input bar, and lock and unread controls, and every user action goes out through
 * one callback. The owner first fills the channel strip with InitChannelBtns, then pushes one
 * channel's messages through ShowChatInfo. ShowChatInfo highlights the channel when it changes,
 * rebuilds every row and starts a coroutine that lays out the table and scrolls to the newest row.
 * Destroy nulls the fields that coroutine checks, then removes the buttons, the rows and the root
 * object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds one channel's messages for ShowChatInfo; chatInfos may be null or empty.
/// </summary>
public class ChatDialogPlusData
{
    public EChatType channel;
    public List<ChatInfoSimpleData> chatInfos;
}

public class ChatDialogPlusUI
{
    private IChatDialogCallback callback;
    public GameObject gameObject;
    private GameObject Top_CanTalk;
    private GameObject Btn_Voice;
    private UIInput Input_Content;
    private GameObject Btn_Face;
    private GameObject Btn_Submit;
    private GameObject Top_CannotTalk;
    private GameObject Btn_LockScreen;
    private UISprite Sprite_Locked;
    private TweenPosition Sprite_Block;

    private GameObject Panel_Channels;
    private UIScrollView Scroll_Panel_Channels;
    private UIGrid Grid_Panel_Channels;
    private GameObject Btn_ClosePlus;

    private GameObject Panel_ChatContent;
    private UIScrollView Scroll_Panel_ChatContent;
    private UITable Table_Panel_ChatContent;

    private GameObject Btn_Unread;
    private UILabel Label_Unread;

    private GameObject Btn_Keyboard;
    private GameObject Btn_Record;

    private List<ChatChannelBtnUI> chatChannelBtnList;
    private List<ChatInfoSimpleUI> chatInfoList;
    /// <summary>
    /// The last data shown, kept so ShowChatInfo can tell whether the channel changed.
    /// </summary>
    private ChatDialogPlusData data;
    /// <summary>
    /// Channels where the player cannot post; selecting one hides the input bar and shows
    /// Top_CannotTalk instead.
    /// </summary>
    private List<EChatType> cannotTalkList = new List<EChatType> { EChatType.System, EChatType.Private };

    public ChatDialogPlusUI(IChatDialogCallback callback)
    {
        this.callback = callback;
        GameObject mParent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(ChatDialogMgr.GetInstance().prefabGoDict["ChatDialog/ChatDialogPlus"], mParent);

        Top_CanTalk = TGCommonFunc.GetGameObjectByName(gameObject, "Top_CanTalk");
        Btn_Voice = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Voice");
        Input_Content = TGCommonFunc.GetComponentByName<UIInput>(gameObject, "Input_Content");
        Btn_Face = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Face"); 
        Btn_Submit = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Submit");
        Top_CannotTalk = TGCommonFunc.GetGameObjectByName(gameObject, "Top_CannotTalk");
        Btn_LockScreen = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_LockScreen");
        Sprite_Locked = TGCommonFunc.GetComponentByName<UISprite>(Btn_LockScreen, "Sprite_Locked");
        Sprite_Block = TGCommonFunc.GetComponentByName<TweenPosition>(Btn_LockScreen, "Sprite_Block");
        Panel_Channels = TGCommonFunc.GetGameObjectByName(gameObject, "Panel_Channels");
        Scroll_Panel_Channels = Panel_Channels.GetComponent<UIScrollView>();
        Grid_Panel_Channels = Panel_Channels.GetComponent<UIGrid>();
        Btn_ClosePlus = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_ClosePlus");

        Panel_ChatContent = TGCommonFunc.GetGameObjectByName(gameObject, "Panel_ChatContent");
        Scroll_Panel_ChatContent = Panel_ChatContent.GetComponent<UIScrollView>();
        Table_Panel_ChatContent = Panel_ChatContent.GetComponent<UITable>();

        Btn_Unread = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Unread");
        // Looked up from the root object, unlike Sprite_Locked and Sprite_Block, which are
        // searched only under Btn_LockScreen.
        Label_Unread = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Unread");

        Btn_Keyboard = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Keyboard");
        Btn_Record = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Record");

        TGCommonFunc.AddBtnMsg(Btn_Voice, (go) =>
        {
            this.callback.OnVoice();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);
        TGCommonFunc.AddBtnMsg(Btn_Face, (go) =>
        {
            this.callback.OnFace();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);
        TGCommonFunc.AddBtnMsg(this.Btn_Submit, (go) =>
        {
            // Sends the input's current text as it is, even when empty; this view does not clear
            // the input after sending.
            this.callback.OnSubmit(this.Input_Content.value);
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);

        TGCommonFunc.AddBtnMsg(Btn_LockScreen, (go) =>
        {
            this.callback.OnLockScreen();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);

        TGCommonFunc.AddBtnMsg(this.Btn_ClosePlus, (go) =>
        {
            this.callback.OnClosePlus();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);

        TGCommonFunc.AddBtnMsg(this.Input_Content.gameObject, (go) =>
        {
            this.callback.OnInput();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);


        TGCommonFunc.AddBtnMsg(this.Btn_Unread, (go) =>
        {
            this.callback.OnUnRead();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);

        TGCommonFunc.AddBtnMsg(this.Btn_Keyboard, (go) =>
        {
            this.callback.OnKeyBoard();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);

        // Press and release are wired as two handlers on the same button, so the callback is told
        // separately when recording starts and when it ends.
        TGCommonFunc.AddBtnMsg(this.Btn_Record, (go) =>
        {
            this.callback.OnPressRecord();
        }, UIButtonMsg.Trigger.OnPress, AudioType.YES);

        TGCommonFunc.AddBtnMsg(this.Btn_Record, (go) =>
        {
            this.callback.OnReleaseRecord();
        }, UIButtonMsg.Trigger.OnRelease, AudioType.YES);

        // A drag starting on the message list is forwarded to the callback, separately from button
        // taps.
        this.Scroll_Panel_ChatContent.onDragStarted = () =>
        {
            this.callback.OnDragStarted();
        };

        chatChannelBtnList = new List<ChatChannelBtnUI>();
        chatInfoList = new List<ChatInfoSimpleUI>();

        Btn_Face.SetActive(false);//暂不做表情
        // Starts in text mode: the input and submit button are visible, and the keyboard and
        // record buttons are hidden.
        ShowVoiceRecord(false);
    }
    /// <summary>
    /// Passing true swaps the text input and submit button for the keyboard and record buttons;
    /// false swaps them back. Btn_Voice is hidden in both cases.
    /// </summary>
    public void ShowVoiceRecord(bool show)
    {
        Btn_Voice.SetActive(false);//暂不做语音
        this.Input_Content.gameObject.SetActive(!show);
        Btn_Submit.SetActive(!show);

        Btn_Keyboard.SetActive(show);
        Btn_Record.SetActive(show);
    }

    public void InitChannelBtns(List<ChatChannelBtnData> datas)
    {
        // Existing buttons are destroyed first, so a second call replaces the strip instead of
        // adding to it. datas must not be null.
        for (int i = 0; i < chatChannelBtnList.Count; ++i)
        {
            chatChannelBtnList[i].Destroy();
        }
        chatChannelBtnList.Clear();
        for (int i = 0; i < datas.Count; ++i)
        {
            ChatChannelBtnUI ui = new ChatChannelBtnUI(this.Panel_Channels,callback);
            ui.InitData(datas[i]);
            chatChannelBtnList.Add(ui);
        }
        // The grid is laid out at once here, unlike the message table, and the strip then scrolls
        // back to its start.
        this.Grid_Panel_Channels.Reposition();
        this.Scroll_Panel_Channels.ResetPosition();
    }

    public void ShowChatInfo(ChatDialogPlusData data)
    {
        this.Enable(true);
        // Null data only shows the window; the previous messages and channel stay as they were.
        if (data != null)
        {
            // The highlight, top bar and input text are reset only on the first call or when the
            // channel changes, so refreshing the same channel keeps any typed text.
            if (this.data == null || this.data.channel != data.channel)
            {
                SelectChannelBtn(data.channel);
            }

            // Keeps the caller's object itself, so later changes the caller makes to it are seen
            // here.
            this.data = data;
            for (int i = 0; i < chatInfoList.Count; ++i)
            {
                chatInfoList[i].Destroy();
            }
            chatInfoList.Clear();

            // With a null or empty message list the old rows are still removed, leaving the table
            // empty, and no layout pass is started.
            if (this.data.chatInfos != null && this.data.chatInfos.Count > 0)
            {
                for (int i = 0; i < this.data.chatInfos.Count; ++i)
                {
                    ChatInfoSimpleUI ui = null;
                    // ComplexInPlusL/R and VoiceInPlusL/R rows cast their data to
                    // ChatInfoComplexData, so those entries must be built as that class. Entries
                    // of any other type than the five listed get no row.
                    if (this.data.chatInfos[i].type == EChatInfoType.ComplexInPlusL
                        || this.data.chatInfos[i].type == EChatInfoType.ComplexInPlusR)
                    {
                        ui = new ChatInfoComplexUI(this.data.chatInfos[i].type, this.Panel_ChatContent, callback);
                        ui.SetData(this.data.chatInfos[i]);
                    }
                    else if (this.data.chatInfos[i].type == EChatInfoType.SimpleInPlus)
                    {
                        ui = new ChatInfoSimpleUI(this.data.chatInfos[i].type, this.Panel_ChatContent, callback);
                        ui.SetData(this.data.chatInfos[i]);
                    }
                    else if (this.data.chatInfos[i].type == EChatInfoType.VoiceInPlusL
                        || this.data.chatInfos[i].type == EChatInfoType.VoiceInPlusR)
                    {
                        ui = new ChatInfoComplexVoiceUI(this.data.chatInfos[i].type, this.Panel_ChatContent, callback);
                        ui.SetData(this.data.chatInfos[i]);
                    }
                    if (ui != null)
                    {
                        chatInfoList.Add(ui);
                    }
                }
                // Runs on the core object because this class is not a MonoBehaviour and cannot
                // start a coroutine itself.
                EldaRaCore.GetIntance().StartCoroutine(Reposition());
            }
        }
    }

    IEnumerator Reposition()
    {
        // Layout is delayed a frame after the rows are created, and scrolling waits one more frame
        // after layout, so each step sees the result of the one before.
        yield return 0;
        // Destroy sets these fields to null, and that null is what the checks here detect.
        if (Table_Panel_ChatContent != null)//有可能被销毁
        {
            Table_Panel_ChatContent.Reposition();
        }
        yield return 0;
        if(Scroll_Panel_ChatContent != null)//有可能被销毁
        {
            Scroll_Panel_ChatContent.ShowLastOne();
        }
    }

    public void SelectChannelBtn(EChatType channel)
    {
        // Each button is marked selected only when its channel matches the requested one.
        for (int i = 0; i < chatChannelBtnList.Count; ++i)
        {
            chatChannelBtnList[i].Select(chatChannelBtnList[i].data.channel == channel);
            // This runs once per button, so the input is cleared whenever at least one button
            // exists and is left as it is when there are none.
            this.SetInputContent(string.Empty);
        }
        bool cannotTalk = this.cannotTalkList.Contains(channel);
        this.Top_CanTalk.SetActive(!cannotTalk);
        this.Top_CannotTalk.SetActive(cannotTalk);


    }

    public void LockScreen(bool lockScreen, bool showAnim)
    {
        // Snaps the block straight to the tween's end point when locking, or to its start point
        // when unlocking, without playing the tween.
        Sprite_Block.gameObject.transform.localPosition = lockScreen ? Sprite_Block.to : Sprite_Block.from;
        Sprite_Locked.gameObject.SetActive(lockScreen);
    }
    public void ShowUnReadBtn(string content)
    {
        // Null or empty text hides the button; any other text shows the button with that text.
        if (string.IsNullOrEmpty(content))
        {
            Btn_Unread.SetActive(false);
        }
        else
        {
            Btn_Unread.SetActive(true);
            Label_Unread.text = content;
        }
    }
    public void SetInputSelect(bool select)
    {
        // Setting isSelected on the NGUI input gives it keyboard focus or takes focus away.
        Input_Content.isSelected = select;
    }
    public void SetInputContent(string content)
    {
        Input_Content.value = content;

    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// Fields are cleared first, so a pending Reposition coroutine skips its work. The channel
    /// buttons and rows are then destroyed before the root object.
    /// </summary>
    public void Destroy()
    {
        Top_CanTalk = null;
        Btn_Voice = null;
        Input_Content = null;
        Btn_Face = null;
        Btn_Submit = null;
        Top_CannotTalk = null;
        Btn_LockScreen = null;
        Sprite_Locked = null;
        Sprite_Block = null;

        Panel_Channels = null;
        Scroll_Panel_Channels = null;
        Grid_Panel_Channels = null;
        Btn_ClosePlus = null;

        Panel_ChatContent = null;
        Scroll_Panel_ChatContent = null; 
        Table_Panel_ChatContent = null;

        this.Btn_Unread = null;
        this.Label_Unread = null;

        if (chatChannelBtnList != null)
        {
            for (int i = 0; i < chatChannelBtnList.Count; ++i)
            {
                chatChannelBtnList[i].Destroy();
            }
            chatChannelBtnList.Clear();
            chatChannelBtnList = null;
        }
        if (chatInfoList != null)
        {
            for (int i = 0; i < chatInfoList.Count; ++i)
            {
                chatInfoList[i].Destroy();
            }
            chatInfoList.Clear();
            chatInfoList = null;
        }
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
