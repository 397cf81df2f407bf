/*
 * Fills the icon and quality frame of an item cell. PetCommonItemUIBaseData holds the values. It
 * is built empty, from a pet record, or from a reward type and id by looking up card or pet
 * tables. PetCommonItemUIBase turns quality, quality type and the debris flag into a frame sprite,
 * and the atlas name with the debris and gray flags into an atlas. It then sets the icon name.
 */
using UnityEngine;

public class PetCommonItemUIBaseData
{
    /// <summary>
    /// type and sId are set only by the reward constructor.
    /// </summary>
    public GameClient.ERewardType type;
    public int sId;

    public bool isGray;
    public bool isCardDebris;
    public string atlasName;
    public string iconName;
    public byte quality;
    public byte qualityType;

    public PetCommonItemUIBaseData()
    {
    }

    public PetCommonItemUIBaseData(PetItemData petItemData)
    {
        atlasName = petItemData.atlas;
        iconName = petItemData.icon;
        isCardDebris = false;
        isGray = false;
        quality = petItemData.quality;
        qualityType = 0;
    }
    
    /// <summary>
    /// para is read only for pets, as a boxed int awaken rank; anything else makes the cast throw.
    /// Gold and diamonds end in the warning branch.
    /// </summary>
    public PetCommonItemUIBaseData (GameClient.ERewardType type, int sId, object para)
    {
        this.type = type;
        this.sId = sId;
        // 卡牌
        // 钻石和金币在这里不做处理
        if (type == GameClient.ERewardType.ERT_CARD)
        {
            this.qualityType = (byte)UIQualityType.Card;
            isCardDebris = false;

            var cardData = GameClient.game_client_.getCardData(this.sId);
            if (cardData != null)
            {
                // An inactive card is gray and takes quality 1. An active card takes its rank from
                // the player's card bag; quality stays 0 if the card is not found there. Missing
                // card data leaves the icon fields null.
                this.isGray = !PubMethod.CheckCardActived(cardData.card_sid_);
                this.atlasName = cardData.atlasName_;
                this.iconName = cardData.cardIcon_;

                if (!this.isGray)
                {
                    var gameCard = GameClient.game_client_.card_bag_.getGameCard(this.sId);
                    if (gameCard != null && gameCard.game_card_ != null)
                    {
                        this.quality = gameCard.game_card_.card_official_rank_;
                    }
                }
                else
                {
                    this.quality = 1;
                }
            }
        }
            // 宠物
        else if (type == GameClient.ERewardType.ERT_PET)
        {
            var awakenRank = (int)para;

            this.qualityType = 0;
            isCardDebris = false;

            var petData = GameClient.getPetData(this.sId);
            if (petData != null)
            {
                // A negative awaken rank marks the pet gray. The human atlas and icon are used
                // when PetBeHuman holds: for example, be-human rank 3 with awaken rank 4 gives the
                // human form.
                this.isGray = awakenRank < 0;
                this.atlasName = PetDataHelper.PetBeHuman(awakenRank, petData.be_human_awaken_rank_) ? petData.humanAtlas_ : petData.normalAtlas_;
                this.iconName = PetDataHelper.PetBeHuman(awakenRank, petData.be_human_awaken_rank_) ? petData.humanIcon_ : petData.normalIcon_;
                this.quality = (byte)petData.quality_;
            }
        }
        else
        {
            // Only a warning is logged; every field other than type and sId keeps its default.
            EldaRaCore.LogWarning("需要处理新类型：type = " + type);
        }
    }
}

public class PetCommonItemUIBase : UIBase
{
    private UISprite Sprite_Icon;
    private UISprite Sprite_Quality;

    private PetCommonItemUIBaseData m_data;

    public PetCommonItemUIBase(GameObject go) : base(go)
    {
        Sprite_Icon = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Icon");
        Sprite_Quality = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Quality");
    }

    /// <summary>
    /// The last value passed to SetData, possibly null.
    /// </summary>
    public PetCommonItemUIBaseData Data
    {
        get { return m_data; }
    }

    public override void Destroy()
    {
        Sprite_Icon = null;
        Sprite_Quality = null;

        base.Destroy();
    }

    /// <summary>
    /// Always enables the cell. Null data leaves the sprites as they were.
    /// </summary>
    public void SetData(PetCommonItemUIBaseData data)
    {
        Enable(true);
        m_data = data;
        if (data != null)
        {
            Sprite_Quality.spriteName = PubMethod.GetQualityBGName(data.quality, data.qualityType, data.isCardDebris);
            Sprite_Icon.atlas = PubMethod.GetAtlasByAtlasName(data.atlasName, data.isCardDebris, data.isGray);
            Sprite_Icon.spriteName = data.iconName;
        }
    }
}
