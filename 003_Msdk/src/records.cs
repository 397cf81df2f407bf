/*
 * Builds the chat dialog's channel entries from prefabs: a clickable channel button and a toggle
 * row in the settings list. Each class instantiates its prefab under a given parent, caches the
 * sprite or toggle and the child "Label", and takes its channel and name from ChatChannelBtnData
 * through InitData. Destroy drops the cached components and destroys the instance. After that,
 * calls that use those components fail on null.
 */
using UnityEngine;

public class ChatChannelBtnUI
{
    public GameObject gameObject = null;
    UISprite Sprite;
    UILabel Label;
    public ChatChannelBtnData data;
    public ChatChannelBtnUI(GameObject parent, IChatDialogCallback callback)
	{
        this.gameObject = PubMethod.GetInstanceGobyPrefab(ChatDialogMgr.GetInstance().prefabGoDict["ChatDialog/ChatChannelBtn"],parent);
        this.Sprite = this.gameObject.GetComponent<UISprite>();
        this.Label = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label");
        // The handler reads data when clicked, so clicks before InitData do nothing, and a later
        // InitData changes the channel that is reported.
        TGCommonFunc.AddBtnMsg(this.gameObject, (go)=>{
            if (this.data != null)
                callback.OnChannel(this.data.channel);
        }, UIButtonMsg.Trigger.OnClick,AudioType.SFX_1033);
	}
    public void InitData(ChatChannelBtnData data)
    {
        // Null data is ignored, and the earlier data and label are kept.
        if (data != null)
        {
            this.data = data;
            this.Label.text = this.data.name;
        }
    }
    public void Select(bool select)
    {
        // Swaps between two sprite names for the selected and unselected looks.
        this.Sprite.spriteName = select ? "chat_button_3" : "chat_button_2";
    }
    public void Destroy()
    {
        this.Sprite = null;
        this.Label = null;
        if (this.gameObject != null)
        {
            GameObject.Destroy(this.gameObject);
            this.gameObject = null;
        }
    }
}
public class ChatChannelInSettingUI
{
    public GameObject gameObject = null;
    UIToggle Toggle;
    UILabel Label;
    public ChatChannelBtnData data;
    public ChatChannelInSettingUI(GameObject parent)
    {
        // Loaded by path, unlike the button, which takes its prefab from the manager's dictionary.
        this.gameObject = PubMethod.GetInstanceGObyPath("ChatDialog/ChatChannelInSetting", parent);
        this.Toggle = this.gameObject.GetComponent<UIToggle>();
        this.Label = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label");
    }
    public void InitData(ChatChannelBtnData data)
    {
        if (data != null)
        {
            this.data = data;
            this.Label.text = this.data.name;
        }
    }
    public bool Value
    {
        // Reads and writes the toggle's checked state directly.
        get { return this.Toggle.value; }
        set { this.Toggle.value = value; }
    }
    public void Destroy()
    {
        this.Toggle = null;
        this.Label = null;
        if (this.gameObject != null)
        {
            GameObject.Destroy(this.gameObject);
            this.gameObject = null;
        }
    }
}
