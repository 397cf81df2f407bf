/*
 * Adds a voice clip to the player chat row: a play button that sends the message's fileId to the
 * callback, and a label with the clip length. SetData fills the base row first. It then widens
 * short text and moves the voice block depending on whether the message has text.
 */
using UnityEngine;

public class ChatInfoComplexVoiceUI : ChatInfoComplexUI
{
    const int labelMinWidth = 104;
    private GameObject Voice;

    private GameObject Btn_Voice;
    private UILabel Label_VoiceSec;
    public ChatInfoComplexVoiceUI(EChatInfoType type, GameObject parent, IChatDialogCallback callback):base(type,parent,callback)
    {
        Voice = TGCommonFunc.GetGameObjectByName(gameObject, "Voice");
        Label_VoiceSec = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_VoiceSec");

        Btn_Voice = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Voice");

        TGCommonFunc.AddBtnMsg(Btn_Voice, (go) =>
        {
            if (this.data != null)
            {
                this.callback.OnPlayVoiceFile(this.data.fileId);
            }
        }, UIButtonMsg.Trigger.OnClick, AudioType.YES);
    }


    public override void SetData(ChatInfoSimpleData data)
    {
        if (data != null)
        {
            base.SetData(data);
            // second is divided by 10000 before formatting, so a value of 35000 is passed on as
            // 3.5.
            Label_VoiceSec.text = ChatDialogMgr.GetSecondStr(data.second / 10000.0f);
            // Content narrower than labelMinWidth is widened to 104 and shrinks its text to fit.
            if (Label_Content.width < labelMinWidth)
            {
                Label_Content.overflowMethod = UILabel.Overflow.ShrinkContent;
                Label_Content.width = labelMinWidth;
            }
            Vector3 pos = this.Voice.transform.localPosition;
            // The voice block sits at y -50 when the message has no text and at -30 otherwise.
            pos.y = string.IsNullOrEmpty(Label_Content.text) ? -50 : -30;
            this.Voice.transform.localPosition = pos;
        }
    }


}
