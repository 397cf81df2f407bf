/*
 * Voice variant of a chat row that adds a seconds label and moves the voice icon by however much
 * the content label's width differs from its prefab width.
 */
using UnityEngine;

public class ChatInfoSimpleVoiceUI : ChatInfoSimpleUI
{
    private GameObject Voice;
    private UILabel Label_VoiceSec;
    private Vector3 voicePos;
    public ChatInfoSimpleVoiceUI( EChatInfoType type, GameObject parent, IChatDialogCallback callback ) : base( type, parent, callback )
    {
        Voice = TGCommonFunc.GetGameObjectByName( gameObject, "Voice" );
        Label_VoiceSec = TGCommonFunc.GetComponentByName<UILabel>( gameObject, "Label_VoiceSec" );

        voicePos = Voice.transform.localPosition;
    }

    public override void SetData( ChatInfoSimpleData data )
    {
        if ( null == data )
            return;

        base.SetData( data );

        Label_VoiceSec.text = ChatDialogMgr.GetSecondStr( data.second / 10000f );

        // base.SetData has to run first so the label width is final; with labelWidth 300 and a
        // final width of 360, the icon moves 60 units right of its prefab position.
        Voice.transform.localPosition = voicePos + new Vector3( Label_Content.width - labelWidth, 0f, 0f );
    }
}
