/*
 * Shows one recommended hero card head. The constructor instantiates the card-head prefab from
 * BossIntroduceDialogMgr's prefabGoDict under the given parent, so the manager's prefabs must
 * already be loaded. SetData then fills the quality frame, icon, name and short description.
 */
using UnityEngine;
using static GameClient;

public class BossIntroduceCardHeadUI
{
    public GameObject gameObject;

    private UISprite Sprite_Quality;
    private UISprite Sprite_Icon;
    private UILabel Label_Name;
    private UILabel Label_Type;

    public BossIntroduceCardHeadUI(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(BossIntroduceDialogMgr.GetInstance().prefabGoDict["BossIntroduceDialog/BossIntroduceCardHead"] as GameObject, parent);

        Sprite_Quality = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Quality");
        Sprite_Icon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Icon");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Type = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Type");
    }

    public void SetData(SCardData sCardData, string qualitySprite)
    {
        // A null card leaves the prefab's default content in place.
        if (sCardData != null)
        {
            Sprite_Quality.spriteName = qualitySprite;
            // The atlas is assigned before spriteName, so the icon name is looked up in the card's
            // own atlas.
            Sprite_Icon.atlas = PubMethod.GetAtlasByAtlasName(sCardData.atlasName_, false, false);
            Sprite_Icon.spriteName = sCardData.cardIcon_;
            Label_Name.text = sCardData.cardName_;
            Label_Type.text = sCardData.cardShortDesc_;
        }
    }

    /// <summary>
    /// Clears the widget references and destroys the instantiated head.
    /// </summary>
    public void Destroy()
    {
        Sprite_Quality = null;
        Sprite_Icon = null;
        Label_Name = null;
        Label_Type = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
