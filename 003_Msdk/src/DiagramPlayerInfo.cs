/*
 * Shows one slot of a conquest diagram: a player's portrait, name and fight value, a status badge,
 * and markers for an empty slot or the local player's own entry. The constructor finds the widgets
 * and hooks a click onto the portrait frame. SetPlayerInfo fills the slot, or shows the empty look
 * for null data, and stores the data and a click permission. OnClickHero checks both before asking
 * ConquerSystem for that conqueror's details. SetStatus changes only the badge, and Destroy clears
 * references and destroys the panel.
 */
using UnityEngine;

public class DiagramPlayerInfo
{
    private IConquerSys m_callBack;
    public GameObject gameObject;

    public int m_Index;
    public ConquerorInfo m_SConquerorInfo;
    public EConquerUnitStatus m_Status;

    UISprite Sprite_BackGroundQuality;
    UITexture Texture_LeadIcon;
    UILabel Label_LeadName;
    UILabel Label_ZhanLi;
    UISprite Sprite_Type;
    GameObject Sprite_null;
    GameObject Sprite_Self;

    public DiagramPlayerInfo(GameObject panel, int index, IConquerSys callBack)
    {
        gameObject = panel;
        m_callBack = callBack;
        m_Index = index;

        Sprite_BackGroundQuality = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_BackGroundQuality");
        // The icon is searched under the quality frame rather than the panel root.
        Texture_LeadIcon = TGCommonFunc.GetComponentByName<UITexture>(Sprite_BackGroundQuality.gameObject, "Texture_LeadIcon");
        Label_LeadName = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_LeadName");
        Label_ZhanLi = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_ZhanLi");
        Sprite_Type = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Type");
        Sprite_null = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_null");
        Sprite_Self = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Self");

        TGCommonFunc.AddBtnMsg(Sprite_BackGroundQuality.gameObject,OnClickHero,UIButtonMsg.Trigger.OnClick,AudioType.BTN_COMMON);
    }

    /// <summary>
    /// False until the first SetPlayerInfo call, then replaced on every call.
    /// </summary>
    private bool conClick;

    public void SetPlayerInfo(ConquerorInfo data, EConquerUnitStatus status, bool canClick)
    {
	    conClick = canClick;
        m_SConquerorInfo = data;
        m_Status = status;
        // Null data gives the empty frame and placeholder and hides the icon, badge and self
        // marker. Because the stored data is also null, clicks then do nothing.
        if (data == null)
        {
            Sprite_BackGroundQuality.spriteName = "protagonist_pve_1";
            Texture_LeadIcon.gameObject.SetActive(false);
            Label_LeadName.text = string.Empty;
            Label_ZhanLi.text = string.Empty;
            Sprite_Type.gameObject.SetActive(false);
            Sprite_null.SetActive(true);
            Sprite_Self.SetActive(false);
        }
        else
        {
            Sprite_null.SetActive(false);
            Sprite_BackGroundQuality.spriteName = "protagonist";
            Texture_LeadIcon.gameObject.SetActive(true);
            Texture_LeadIcon.mainTexture = null;
            Texture_LeadIcon.material = PubMethod.GetPlayerIconMaterialById(data.head_icon_id_, false);
            Label_LeadName.text = data.playerName_;
            Label_ZhanLi.text = data.player_fight_.ToString();
            // NORMAL hides the badge, QIANGONG uses "momentum_16", and any other status uses
            // "momentum_17". SetStatus repeats this mapping, so the two must change together.
            if(status == EConquerUnitStatus.CUS_STATUS_NORMAL)
            {
                Sprite_Type.gameObject.SetActive(false);
            }
            else if(status == EConquerUnitStatus.CUS_STATUS_QIANGONG)
            {
                Sprite_Type.spriteName = "momentum_16";
                Sprite_Type.gameObject.SetActive(true);
            }
            else
            {
                Sprite_Type.spriteName = "momentum_17";
                Sprite_Type.gameObject.SetActive(true);
            }
            // The slot is marked as the local player's own when the local player's database id
            // equals data.id_.
            long id = ClientImport.getPlayerDBId(GameClient.game_client_.local_client_id_);
            if(id == data.id_)
            {
                Sprite_Self.SetActive(true);
            }
            else
            {
                Sprite_Self.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Leaves the portrait and texts alone and does not check whether the slot has data.
    /// </summary>
    public void SetStatus(EConquerUnitStatus status)
    {
        m_Status = status;
        if (status == EConquerUnitStatus.CUS_STATUS_NORMAL)
        {
            Sprite_Type.gameObject.SetActive(false);
        }
        else if (status == EConquerUnitStatus.CUS_STATUS_QIANGONG)
        {
            Sprite_Type.spriteName = "momentum_16";
            Sprite_Type.gameObject.SetActive(true);
        }
        else
        {
            Sprite_Type.spriteName = "momentum_17";
            Sprite_Type.gameObject.SetActive(true);
        }

    }



    /// <summary>
    /// Shows or hides the whole slot without touching its stored data.
    /// </summary>
    public void Setactive(bool bo)
    {
        gameObject.SetActive(bo);
    }

    /// <summary>
    /// A request goes out only when clicks are allowed and the stored data has an id above 0. With
    /// canClick true and id_ 0, nothing is sent.
    /// </summary>
    private void OnClickHero(GameObject go)
    {
	    if (conClick && null != m_SConquerorInfo && m_SConquerorInfo.id_ > 0)
        {
            ConquerSystem.sendGetConquerorMessage(m_SConquerorInfo.id_);
        }
	}

    public void Destroy()
    {
        m_callBack = null;
        m_SConquerorInfo = null;
        // Status is reset to NORMAL alongside the cleared data.
        m_Status = EConquerUnitStatus.CUS_STATUS_NORMAL;

        Sprite_BackGroundQuality = null;
        Texture_LeadIcon         = null;
        Label_LeadName           = null;
        Label_ZhanLi             = null;
        Sprite_Type              = null;
        Sprite_null              = null;
        Sprite_Self              = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
