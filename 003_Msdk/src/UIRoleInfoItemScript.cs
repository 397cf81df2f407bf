/*
 * Wraps one already-instantiated player row and caches its name, level, VIP and head widgets by
 * child name. setInfo writes a LobbyPlayerInfo into them and keeps the info so the list panel can
 * use it when the row is clicked. destroy removes the row's GameObject.
 */
using UnityEngine;
using static TGEnum;

public class UIRoleInfoItemScript
{
    public GameObject gameObject;
    private UILabel Label_Name;    //角色名
    private UILabel Label_Level;   //角色等级
    private UISpriteLabel Sprite_VipLable;  //Vip等级
    private UISprite Sprite_Head;            //角色头像底
    private UITexture Texture_Head;         //角色头像

    public LobbyPlayerInfo playerInfo;

    public UIRoleInfoItemScript(GameObject obj)
    {
        this.gameObject = obj;
        initUIAndEvent();
    }

    private void initUIAndEvent()
    {
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Level");
        Sprite_VipLable = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "Sprite_VipLable");
        Sprite_Head = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Head");
        Texture_Head = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Head");
    }

    public void setInfo(LobbyPlayerInfo info)
    {
        playerInfo = info;
        Label_Name.text = playerInfo.m_playerName;
        Label_Level.text = playerInfo.m_playerLv.ToString();
        Sprite_VipLable.LabelText = playerInfo.m_vipLevel.ToString();
        Sprite_VipLable.Refresh = true;
        // Clears the old sprite and texture before applying the icon material, so a reused row
        // shows no stale head.
        Sprite_Head.spriteName = string.Empty;
        Texture_Head.mainTexture = null;
        Texture_Head.material = PubMethod.GetPlayerIconMaterialById(playerInfo.headIconId);
    }

    public void destroy()
    {
        // Unity defers Destroy to the end of the frame, so the row still exists for the rest of
        // the current frame.
        GameObject.Destroy(gameObject);
        playerInfo = null;
    }
}
