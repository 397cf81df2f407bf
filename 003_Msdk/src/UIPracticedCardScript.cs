/*
 * Drives one entry in the card picker grid. It instantiates the item prefab under the given parent
 * and fills the head icon, quality frame, stars, name, level and experience from the card bag by
 * id. On click it sends a SHOW_PRACTICED_SCENE event carrying that card id. setDataByCardId must
 * follow construction; until then cardId is 0. A card at or above the player's level with a filled
 * experience bar shows a full marker instead of the select button.
 */
using UnityEngine;

public class UIPracticedCardScript
{
    public GameObject gameObject;

    private UISprite Sprite_HeadIcon; 
    private UISprite Sprite_Quality; 
    private UIGrid Con_Stars; 
    private UILabel Label_Name; 
    private UILabel Label_Level; 
    private UILabel Label_Exp; 
    private UISlider ProgressBar_Exp; 
    private UIButton Button_Select; 
    private UISprite Sprite_Full;

    /// <summary>
    /// Set by setDataByCardId and sent as the event suffix when the card is selected.
    /// </summary>
    private int cardId;

    public UIPracticedCardScript(GameObject parent)
    {
        init(parent);
    }

    private void init(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("PracticedSys/PracticedCardItem", parent);

        Sprite_HeadIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_HeadIcon");
        Sprite_Quality = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Quality");
        Con_Stars = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "Con_Stars");
        Label_Name = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Name");
        Label_Level = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Level");
        Label_Exp = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Exp");
        ProgressBar_Exp = TGCommonFunc.GetComponentByName<UISlider>(gameObject, "ProgressBar_Exp");
        Button_Select = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Select");
        Sprite_Full = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Full");

        UIEventListener.Get(Button_Select.gameObject).onClick = buttonClick;
    }

    private void buttonClick(GameObject btn)
    {
        PubMethod.PlaySound(AudioType.AT_new_button);
        if (btn == Button_Select.gameObject)
        {
            GameEvent gameEvent = new GameEvent();
            gameEvent.EvtType = EventMainType.SystemMessageEvent;
            gameEvent.Para = PracticedSys.SHOW_PRACTICED_SCENE + "_" + cardId;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
    }

    public void setDataByCardId(int _cardId)
    {
        // Stored before the lookups, so a click still carries this id even when the card or its
        // experience row is missing and the display stays unfilled.
        cardId = _cardId;

        GameCard card = GameClient.game_client_.card_bag_.getGameCard(cardId);
        if (card == null)
        {
            return;
        }

        // Experience row for the card's current level; its next_exp_ is the bar's maximum.
        GameClient.SCardExpData cardexp = GameClient.game_client_.getCardExpData(card.game_card_.card_level_);
        if (cardexp == null)
        {
            return;
        }

        // Called with an empty name, so only the quality suffix comes back; it is appended to the
        // card name below.
        string colorCodeG = PubMethod.GetRealNameByQuality(string.Empty, card.game_card_.card_official_rank_);
        NormalCardHeadData cardHeadData = getCardHeadData(card);
        if (cardHeadData != null)
        {
            if (cardHeadData.UseAtlas != null)
            {
                Sprite_HeadIcon.atlas = cardHeadData.UseAtlas;
            }

            Sprite_HeadIcon.spriteName = cardHeadData.Icon;
            Sprite_Quality.spriteName = cardHeadData.QualitySprite;
            // Shows the first StarCount slots and hides the rest. For example, 6 slots with
            // StarCount 3 show slots 0-2. Every slot gets the star sprite, visible or not.
            for (int i = 0; i < Con_Stars.transform.childCount; ++i)
            {
                Con_Stars.transform.GetChild(i).gameObject.SetActive(i < cardHeadData.StarCount);
                Con_Stars.transform.GetChild(i).gameObject.GetComponent<UISprite>().spriteName = cardHeadData.StarIcon;
            }
        }

        Label_Name.text = card.card_data_.cardName_ + colorCodeG;
        Label_Level.text = card.game_card_.card_level_ + "级";
        Label_Exp.text = card.game_card_.card_exp_ + "/" + cardexp.next_exp_;
        ProgressBar_Exp.value = card.game_card_.card_exp_ / cardexp.next_exp_;

        GameClient.SUserPlayer player = GameClient.game_client_.player_;
        // Full when the level is at least the player's level and the exp is at least next_exp_.
        // For example, a level 30 card with 500/500 exp and player level 30 is full.
        bool full = card.game_card_.card_level_ >= player.player_level_ && card.game_card_.card_exp_ >= cardexp.next_exp_;
        Sprite_Full.gameObject.SetActive(full);
        Button_Select.gameObject.SetActive(!full);
    }

    private NormalCardHeadData getCardHeadData(GameCard card)
    {
        if (card == null)
        {
            return null;
        }

        int starCount = card.game_card_.card_star_level_;
        int iLevel = card.game_card_.card_level_;
        NormalCardHeadData cardHeadData = PubMethod.GetNormalCardHeadData(card.card_data_, starCount, card.game_card_.card_official_rank_, iLevel);
        // Leader cards show the player's name instead of the card name. Either name gets the
        // quality colour code from the official rank.
        string strName = card.cardName_;
        bool isLeaderCard = GameClient.game_client_.isLeaderCard(card.card_data_.card_sid_);
        if (isLeaderCard)
        {
            strName = GameClient.game_client_.player_.playerName_;
        }

        string colorCodeG = PubMethod.GetRealNameByQuality(strName, card.game_card_.card_official_rank_);
        cardHeadData.CardName = colorCodeG;
        return cardHeadData;
    }
}
