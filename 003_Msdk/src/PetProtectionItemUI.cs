/*
 * Shows the card guarding a pet. It looks up the quality background, icon and name widgets under
 * its root, and SetData fills them from a PetItemData.
 */
using UnityEngine;

public class PetProtectionItemUI : UIBase
{
    /// <summary>
    /// 品质背景
    /// </summary>
    UISprite Sprite_Quality;
    /// <summary>
    /// 卡牌图片
    /// </summary>
    UISprite Sprite_Icon;
    /// <summary>
    /// 卡牌名称
    /// </summary>
    UILabel Label_Name;

    public PetProtectionItemUI(GameObject go):base(go)
    {

        Sprite_Quality = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Quality");
        Sprite_Icon = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Icon");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Name");
    }

    /// <summary>
    /// 释放
    /// </summary>
    public override void Destroy()
    {
        Sprite_Quality = null;
        Sprite_Icon = null;
        Label_Name = null;
        base.Destroy();
    }

    /// <summary>
    /// 显示宠物数据
    /// </summary>
    /// <param name="data"></param>
    public void SetData(PetItemData data)
    {
        // The whole item is hidden when the pet has no guarding card, and its widgets are then
        // left as they were.
        m_root.SetActive(data.protecting);
        if (data.protecting)
        {
            Sprite_Quality.spriteName = PubMethod.GetQualityBGName(data.cardQuality, 1);
            Sprite_Icon.atlas = PubMethod.GetAtlasByAtlasName(data.cardAtlas, false);
            Sprite_Icon.spriteName = data.cardIcon;
            Label_Name.text = data.cardNameWithQuality;
        }
    }

}
