/*
 * Wraps one reward-bubble prefab instance and its icon sprite. The reward overload of SetData
 * picks the icon, and Destory removes the instance.
 */
using UnityEngine;

public class UIRewardBubble
{
    public GameObject gameObject;
    public UISprite sprite_Icon;

    public UIRewardBubble(GameObject parent)
    {
        init(parent);
    }

    private void init(GameObject parentGo)
    {
        gameObject = PubMethod.GetInstanceGObyPath("TravelInChinaSys/UIRewardBubblePanel", parentGo);
        sprite_Icon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RewardIcon");
    }

    public void SetData(string iconName, Vector3 pos)
    {
        sprite_Icon.name = iconName;
        gameObject.transform.position = pos;
    }

    /// <summary>
    /// Reward tiles take their atlas and sprite from the reward itself. Every other tile type shows
    /// the fixed trap sprite from the travel atlas.
    /// </summary>
    public void SetData(GameClient.ETravelChinaItemsType _type, GameClient.PlayerReward _reward)
    {
        if (_type == GameClient.ETravelChinaItemsType.TCIT_REWARD)
        {
            UIAtlas atlas = null;
            string path = string.Empty;
            string name = string.Empty;
            // The path out value is used as the sprite name; the name out value is not used.
            PubMethod.GetIconNameAndAtlas(_reward, out path, out atlas, out name, false);
            sprite_Icon.atlas = atlas;
            sprite_Icon.spriteName = path;
        }
        else
        {
            sprite_Icon.atlas = PubMethod.GetAtlasByAtlasName("TravelInChinaSys/TravelInChina_Atlas", false, false);
            sprite_Icon.spriteName = "trap";
        }
        
    }

    public void Destory()
    {
        sprite_Icon = null;
        if (null != gameObject)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
