/*
 * Extends the simple chat row with the sender's head icon, name, VIP text and time, and reports a
 * tap on the icon as a hero click carrying the sender's dbId. The constructor finds the extra
 * widgets in the row the base class built. SetData fills the base row first, then these widgets.
 */
using UnityEngine;


//玩家聊天
public class ChatInfoComplexData : ChatInfoSimpleData
{
    public int headIconid;
    public string name;
    public string vip;
    public long dbId;
    public string timeStr;
}

public class ChatInfoComplexUI : ChatInfoSimpleUI
{
    private UITexture Texture_Icon;
    private UILabel Label_Name;
    private UILabel Label_Time;
    private UISpriteLabel VipNum;
    public ChatInfoComplexUI(EChatInfoType type, GameObject parent, IChatDialogCallback callback):base(type,parent, callback)
    {
        Texture_Icon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Icon");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Time");
        VipNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "VipNum");
        
        TGCommonFunc.AddBtnMsg(this.Texture_Icon.gameObject, (go) =>
        {
            if (this.data != null)
            {
                // The cast assumes the row was given ChatInfoComplexData; plain ChatInfoSimpleData
                // would throw here.
                ChatInfoComplexData data = (ChatInfoComplexData)this.data;
                this.callback.OnHeroClick(data.dbId);
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);
    }


    public override void SetData(ChatInfoSimpleData data)
    {
        if(data != null)
        {
            base.SetData(data);
            // The same cast rule applies: entries of type ComplexInPlusL/R and VoiceInPlusL/R must
            // be ChatInfoComplexData.
            ChatInfoComplexData complexData = (ChatInfoComplexData)data;
            Texture_Icon.material = PubMethod.GetPlayerIconMaterialById(complexData.headIconid, false);
            Label_Name.text = complexData.name;
            VipNum.text = complexData.vip;
            Label_Time.text = complexData.timeStr;
        }

    }

    /// <summary>
    /// Clears this row's own widgets, then lets the base class tear down the row.
    /// </summary>
    public override void Destroy()
    {
        Texture_Icon = null;
        Label_Name = null;
        Label_Time = null;
        VipNum = null;
        base.Destroy();
    }
}
