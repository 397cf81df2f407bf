/*
 * Builds the compact chat feed from its prefab, sends taps on the background, settings and friend
 * buttons to the shared callback, and lists the latest messages. ShowChatInfo rebuilds every row
 * from the given list. The table then lays the rows out and scrolls to the newest one. AdjuestSize
 * resizes the feed at runtime. Destroy removes the rows before the root object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChatDialogMiniUI
{
    public GameObject gameObject;
    private GameObject Sprite_Bg;
    private GameObject Btn_Setting;
    private GameObject Btn_Friend;
    private GameObject Panel_ChatInfo;
    private UIScrollView Scroll_Panel_ChatInfo;
    private UITable Table_Panel_ChatInfo;

    private List<ChatInfoSimpleUI> chatInfoList;
    /// <summary>
    /// Receives every tap from this view and is also passed to each row it creates.
    /// </summary>
    private IChatDialogCallback callback;
    /// <summary>
    /// Holds the panel height read just before the latest resize. It is read fresh from the panel
    /// on each call, so offsets are relative to the current size, not the prefab's: resizing a
    /// 200-high panel to 150 twice gives -50, then 0.
    /// </summary>
    private float oldHeight;
    public ChatDialogMiniUI(IChatDialogCallback callback)
    {
        this.callback = callback;
        GameObject mParent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(ChatDialogMgr.GetInstance().prefabGoDict["ChatDialog/ChatDialogMini"], mParent);

        Sprite_Bg = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Bg");
        Btn_Setting = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Setting");
        Btn_Friend = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Friend");
        Panel_ChatInfo = TGCommonFunc.GetGameObjectByName(gameObject, "Panel_ChatInfo");
        Scroll_Panel_ChatInfo = Panel_ChatInfo.GetComponent<UIScrollView>();
        Table_Panel_ChatInfo = Panel_ChatInfo.GetComponent<UITable>();

        TGCommonFunc.AddBtnMsg(Sprite_Bg, (go) =>
        {
            this.callback.OnShowPlus();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);
        TGCommonFunc.AddBtnMsg(Btn_Setting, (go) =>
        {
            this.callback.OnSetting();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);
        TGCommonFunc.AddBtnMsg(Btn_Friend, (go) =>
        {
            this.callback.OnFriend();
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);
        this.chatInfoList = new List<ChatInfoSimpleUI>();
        // The friend button starts hidden until ShowFriend(true) is called.
        ShowFriend(false);
    }
    public void ShowFriend(bool show)
    {
        Btn_Friend.SetActive(show);
    }
    /// <summary>
    /// Resizes the feed to the given height while keeping its top edge fixed. For example, a
    /// 200-high panel resized to 150 gives an offset of -50, so the scroll view moves up by 25 and
    /// the friend button moves up by 50.
    /// </summary>
    public void AdjuestSize(float height)
    {
        this.oldHeight = Scroll_Panel_ChatInfo.panel.height;
        float offset = height - this.oldHeight;
        // The cast drops any fraction, so a height of 150.7 gives the sprite 150, while the panel
        // on the next line gets the exact value.
        Sprite_Bg.GetComponent<UISprite>().height = (int)height;
        Scroll_Panel_ChatInfo.panel.SetRect(0, 0, Scroll_Panel_ChatInfo.panel.width, height);
        Scroll_Panel_ChatInfo.transform.localPosition += new Vector3(0, -offset / 2.0f, 0);
        Btn_Friend.transform.localPosition += new Vector3(0, -offset, 0);
    }

    public void SetPos(Vector3 pos)
    {
        if (this.gameObject != null)
        {
            this.gameObject.transform.localPosition = pos;
        }
    }
    public void ShowChatInfo(List<ChatInfoSimpleData> datas)
    {
        this.Enable(true);
        // A null or empty list keeps the rows already shown; only a non-empty list replaces them.
        if (datas != null && datas.Count > 0)
        {
            for (int i = 0; i < chatInfoList.Count; ++i)
            {
                chatInfoList[i].Destroy();
            }
            chatInfoList.Clear();

            for (int i = 0; i < datas.Count; ++i)
            {
                ChatInfoSimpleUI ui = null;
                // Only SimpleInMini and VoiceInMini entries get a row; entries of any other type
                // are skipped.
                if (datas[i].type == EChatInfoType.SimpleInMini)
                {
                    ui = new ChatInfoSimpleUI(datas[i].type, this.Panel_ChatInfo, callback);
                }
                else if (datas[i].type == EChatInfoType.VoiceInMini)
                {
                    ui = new ChatInfoSimpleVoiceUI(datas[i].type, this.Panel_ChatInfo, callback);
                }
                if(ui != null)
                {
                    ui.SetData(datas[i]);
                    chatInfoList.Add(ui);
                }
            }
            // Asks the table to lay out on its next update. The handler is assigned, not added, so
            // repeated calls do not stack scroll handlers.
            this.Table_Panel_ChatInfo.repositionNow = true;
            this.Table_Panel_ChatInfo.onReposition = () =>
            {
                this.Scroll_Panel_ChatInfo.ShowLastOne();
            };
        }
    }
    /// <summary>
    /// Waits one frame before laying out the table and one more before scrolling, so the scroll
    /// uses the finished layout.
    /// </summary>
    IEnumerator Reposition()
    {
        yield return 0;
        Table_Panel_ChatInfo.Reposition();
        yield return 1;
        Scroll_Panel_ChatInfo.ShowLastOne();
    }

    public void Enable(bool enable)
    {
        // The null guard lets Enable and SetPos run without error after Destroy.
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// Rows are destroyed before the root object. ShowFriend, AdjuestSize and ShowChatInfo with a
    /// non-empty list all use fields cleared here, so they must not be called afterwards.
    /// </summary>
    public void Destroy()
    {
        Sprite_Bg = null;
        Btn_Setting = null;
        Btn_Friend = null;
        Panel_ChatInfo = null;
        Scroll_Panel_ChatInfo = null;
        Table_Panel_ChatInfo = null;
        if(chatInfoList != null)
        {
            for(int i =0; i < chatInfoList.Count; ++i)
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
