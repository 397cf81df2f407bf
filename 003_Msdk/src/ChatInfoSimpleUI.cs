/*
 * Builds one chat message row from a prefab chosen by message type and binds its type sprite,
 * content label and bubble sprite. Clicks on links inside the label are forwarded to the dialog
 * callback. The constructor records the label's prefab width and position, and every SetData call
 * uses them as the wrap limit and the reset position. SetData measures the text at its natural
 * width, then caps it at the recorded width and lets it grow in height instead. Destroy drops all
 * references and destroys the instantiated object; subclasses extend SetData and may read
 * labelWidth.
 */
using UnityEngine;
using UnityEngine.Events;

public class ChatInfoSimpleUI
{
    /// <summary>
    /// Read by the link listener when a click happens, so it stays in use for the lifetime of the
    /// row.
    /// </summary>
    protected IChatDialogCallback callback = null;

    public ChatInfoSimpleData data = null;
    public GameObject gameObject = null;
    private UISprite Sprite_Type;
    protected UILabel Label_Content;
    private UISprite Sprite_Content;
    private Collider2D Label_Content_Collider2D;

    /// <summary>
    /// Width of the label as laid out in the prefab; SetData treats it as the maximum line width,
    /// and the voice subclass measures its offset against it.
    /// </summary>
    protected int labelWidth;
    private Vector3 labelPos;

    private ClickUrlInLabel ClickUrlCall;
    public ChatInfoSimpleUI( EChatInfoType type, GameObject parent, IChatDialogCallback callback )
    {
        this.callback = callback;

        // Preset to the mini layout so that a type matching no case below still loads a prefab.
        string path = "ChatDialog/ChatInfoSimpleInMini";
        switch ( type )
        {
            case EChatInfoType.SimpleInMini:
                path = "ChatDialog/ChatInfoSimpleInMini";
                break;

            case EChatInfoType.SimpleInPlus:
                path = "ChatDialog/ChatInfoSimpleInPlus";
                break;

            case EChatInfoType.ComplexInPlusL:
                path = "ChatDialog/ChatInfoComplexInPlusL";
                break;

            case EChatInfoType.ComplexInPlusR:
                path = "ChatDialog/ChatInfoComplexInPlusR";
                break;

            case EChatInfoType.VoiceInMini:
                path = "ChatDialog/ChatInfoVoiceInMini";
                break;

            case EChatInfoType.VoiceInPlusL:
                path = "ChatDialog/ChatInfoVoiceInPlusL";
                break;

            case EChatInfoType.VoiceInPlusR:
                path = "ChatDialog/ChatInfoVoiceInPlusR";
                break;
            default:
                break;
        }

        // The prefab must already be loaded into the manager's dictionary under this path; the
        // stored object is cast to GameObject and a copy is created under the parent.
        gameObject = PubMethod.GetInstanceGobyPrefab( (GameObject)ChatDialogMgr.GetInstance().prefabGoDict[path], parent );
        Sprite_Type = TGCommonFunc.GetComponentByName<UISprite>( gameObject, "Sprite_Type" );
        Label_Content = TGCommonFunc.GetComponentByName<UILabel>( gameObject, "Label_Content" );
        Sprite_Content = TGCommonFunc.GetComponentByName<UISprite>( gameObject, "Sprite_Content" );

        Label_Content_Collider2D = Label_Content.GetComponent<Collider2D>();

        // Captured before any text is set, so these hold the prefab's layout values rather than
        // the values of a previous message.
        labelWidth = Label_Content.width;
        labelPos = Label_Content.transform.localPosition;

        ClickUrlCall = Label_Content.GetComponent<ClickUrlInLabel>();
        // The listener is added once per row; the callback receives the clicked URL cast to
        // string.
        ClickUrlCall.OnClickUrlInLabelEvent.AddListener( ( url ) => 
        {
            this.callback.OnClickUrlInLabel( (string)url );
        } );

        // The mini layout turns off the label's collider, so the label there does not react to
        // clicks until EnableCollider2D(true) is called.
        if( type == EChatInfoType.SimpleInMini )
        {
            EnableCollider2D( false );
        }
    }

    public virtual void SetData( ChatInfoSimpleData data )
    {
        if ( null == data )
            return;

        this.data = data;
        Sprite_Type.spriteName = this.data.typeName;

        // Free resizing is set before the text so the label takes the text's natural width, which
        // is then compared with the recorded width.
        Label_Content.overflowMethod = UILabel.Overflow.ResizeFreely;
        Label_Content.text = this.data.content;

        if( data.type != EChatInfoType.VoiceInMini )
        {
            // Example with labelWidth 300: text 200 wide keeps free sizing; text 450 wide is
            // clamped to 300 and wraps, growing taller instead.
            if( Label_Content.width < labelWidth )
            {
                Label_Content.overflowMethod = UILabel.Overflow.ResizeFreely;
            }
            else
            {
                Label_Content.width = labelWidth;
                Label_Content.overflowMethod = UILabel.Overflow.ResizeHeight;

                // Right-side complex rows are anchored at the top right first; the handler
                // switches the pivot back to top left on the label's next change. Each SetData
                // call adds another such handler with +=.
                if ( data.type == EChatInfoType.ComplexInPlusR )
                {
                    Label_Content.pivot = UILabel.Pivot.TopRight;
                    Label_Content.onChange += () =>
                    {
                        Label_Content.pivot = UILabel.Pivot.TopLeft;
                    };
                }
            }
        }

        // Restores the prefab position after any pivot change moved the label.
        Label_Content.transform.localPosition = labelPos;

        // Keeps the collider matching the label's new size so link clicks land on the resized
        // text.
        Label_Content.onChange += () =>
        {
            Label_Content.ResizeCollider();
        };

        if ( data.type == EChatInfoType.SimpleInPlus && Sprite_Content != null )
        {
            // Only the plus-size simple layout with a bubble sprite changes skin: world chat gets
            // one sprite, every other chat type the other.
            Sprite_Content.spriteName = ( data.chatType == EChatType.ChatType_World ) ? "qipao_xitong" : "qipao_duiwu";
        }
    }

    public void EnableCollider2D( bool enable )
    {
        if ( Label_Content_Collider2D != null )
        {
            Label_Content_Collider2D.enabled = enable;
        }
    }

    public void Enable( bool enable )
    {
        if ( gameObject != null )
        {
            gameObject.SetActive( enable );
        }
    }

    /// <summary>
    /// After Destroy the component fields are null, so SetData must not be called on this row
    /// again.
    /// </summary>
    public virtual void Destroy()
    {
        Sprite_Type = null;
        Label_Content = null;
        Sprite_Content = null;
        Label_Content_Collider2D = null;

        ClickUrlCall = null;

        if ( gameObject != null )
        {
            GameObject.Destroy( gameObject );
            gameObject = null;
        }
    }
}
