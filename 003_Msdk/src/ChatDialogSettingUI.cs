/*
 * Builds the channel filter dialog, with one toggle row per channel. InitChannelBtns fills the
 * rows and SetData ticks them. Confirm collects the ticked channels and reports them through the
 * callback, but refuses an empty choice with a flash message. Close hides the dialog without
 * reporting anything. ChatDialogSData holds static lookups from a channel to its display name and
 * to its tag, keyed by the channel's int value.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatDialogSData
{
    /// <summary>
    /// Display names per channel; only System, World and Frac have entries.
    /// </summary>
    public static Dictionary<int, string> channel2name = new Dictionary<int, string>
    {
        {(int)EChatType.System, "系统"},
        {(int)EChatType.World, "世界"},
        {(int)EChatType.Frac, "军团"},
    };

    public static Dictionary<int, string> channel2tagName = new Dictionary<int, string>
    {
        {(int)EChatType.System, "system"},
        {(int)EChatType.World, "world"},
        {(int)EChatType.Frac, "legion"},
    };

    /// <summary>
    /// Returns an empty string, instead of throwing, for channels with no entry in channel2tagName,
    /// such as Private.
    /// </summary>
    public static string GetTagName(EChatType type)
    {
        string tagName = string.Empty;
        if (channel2tagName.ContainsKey((int)type))
        {
            tagName = channel2tagName[(int)type];
        }
        return tagName;
    }
}

public class ChatDialogSettingUI
{
    private IChatDialogCallback callback;
    public GameObject gameObject;
    private GameObject Panel_Channels;
    private UIScrollView Scroll_Panel_Channels;
    private UIGrid Grid_Panel_Channels;
    private GameObject Btn_Confirm;
    private GameObject Btn_Close;

    private List<ChatChannelInSettingUI> chatChannelList;

    public ChatDialogSettingUI(IChatDialogCallback callback)
    {
        this.callback = callback;
        GameObject mParent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGobyPrefab(ChatDialogMgr.GetInstance().prefabGoDict["ChatDialog/ChatDialogSetting"],mParent);
        Panel_Channels = TGCommonFunc.GetGameObjectByName(gameObject, "Panel_Channels");
        Scroll_Panel_Channels = Panel_Channels.GetComponent<UIScrollView>();
        Grid_Panel_Channels = Panel_Channels.GetComponent<UIGrid>();
        Btn_Confirm = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Confirm");
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");

        chatChannelList = new List<ChatChannelInSettingUI>();

        TGCommonFunc.AddBtnMsg(Btn_Confirm, OnChannelSetting, UIButtonMsg.Trigger.OnClick, AudioType.YES);
        // Close only hides the dialog. Ticks changed since SetData stay on the rows until SetData
        // runs again.
        TGCommonFunc.AddBtnMsg(Btn_Close, (go) =>
        {
            this.Enable(false);
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);
    }

    public void InitChannelBtns(List<ChatChannelBtnData> datas)
    {
        // Removes every child of the panel, not only the rows in chatChannelList; Unity destroys
        // them at the end of the frame.
        for (int i = 0; i < Panel_Channels.transform.childCount; ++i)
        {
            GameObject.Destroy(Panel_Channels.transform.GetChild(i).gameObject);
        }
        chatChannelList.Clear();
        for (int i = 0; i < datas.Count; ++i)
        {
            ChatChannelInSettingUI ui = new ChatChannelInSettingUI(this.Panel_Channels);
            ui.InitData(datas[i]);
            chatChannelList.Add(ui);
        }
        this.Grid_Panel_Channels.Reposition();
        this.Scroll_Panel_Channels.ResetPosition();
    }

    public void SetData(List<int> channels)
    {
        // Shows the dialog and ticks exactly the rows whose channel is in channels: a list holding
        // only World ticks World and unticks System and Frac. A null list leaves every tick as it
        // was.
        Enable(true);
        if(channels != null)
        {
            for (int i = 0; i < chatChannelList.Count; ++i)
            {
                chatChannelList[i].Value = channels.Contains((int)chatChannelList[i].data.channel);
            }
        }
    }

    public void OnChannelSetting(GameObject go)
    {
        List<EChatType> list = new List<EChatType>();
        // Collects the ticked channels in row order.
        for (int i = 0; i < chatChannelList.Count; ++i)
        {
            if (chatChannelList[i].Value)
            {
                list.Add(chatChannelList[i].data.channel);
            }
        }

        // At least one channel is required: an empty choice keeps the dialog open and reports
        // nothing.
        if (list.Count == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("请至少选择一个频道");
        }
        else
        {
            this.callback.OnChannelSetting(list);
            Enable(false);
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// Rows are destroyed before the root object; the static lookups in ChatDialogSData are left as
    /// they are.
    /// </summary>
    public void Destroy()
    {
        Panel_Channels = null;
        Scroll_Panel_Channels = null;
        Grid_Panel_Channels = null;
        Btn_Confirm = null;
        Btn_Close = null;
        if (chatChannelList != null)
        {
            for (int i = 0; i < chatChannelList.Count; ++i)
            {
                chatChannelList[i].Destroy();
            }
            chatChannelList.Clear();
            chatChannelList = null;
        }
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
