/*
 * Builds the card preview screen from a root GameObject. The constructor finds every widget by
 * child name, wraps the right-hand property, destiny and skill sections in their own panel
 * objects, and sends the five buttons to the ICardPreviewSysCallback. Refresh works out star and
 * fragment figures from the card and fills the left panel. It then hands the rest to the three
 * sub-panels and lays out the scrolling info table again. The property dialog is created on the
 * first RefreshPropertyDialog call and reused after that.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardPreviewSysUI : IInteractedSysUiCallback
{
    public CardPreviewSysUI(GameObject go,ICardPreviewSysCallback callback)
    {
        m_previewGo = go;
        GameObject leftPanel = TGCommonFunc.GetGameObjectByName(m_previewGo, "CardInfoLeftPanel");
        m_starSprites = new List<UISprite>();
        GameObject starGo = TGCommonFunc.GetGameObjectByName(leftPanel, "CardStars");
        // Collects five star sprites named Sprite_Star0 to Sprite_Star4; Refresh walks this list,
        // so no more than five stars can ever be shown.
        for (int i = 0; i < 5; ++i)
        {
            m_starSprites.Add(TGCommonFunc.GetComponentByName<UISprite>(starGo, "Sprite_Star" + i));
        }

        m_locationLabel = TGCommonFunc.GetComponentByName<UILabel>(leftPanel, "Label_CardLocation");
        m_fragmentSlider = TGCommonFunc.GetComponentByName<UISlider>(leftPanel, "Slider_Debris");
        m_fragmentCountLabel = TGCommonFunc.GetComponentByName<UILabel>(leftPanel, "Label_Debris");
        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(leftPanel, "Label_CardName");
        m_aptitudesLabel = TGCommonFunc.GetComponentByName<UILabel>(leftPanel, "AptitudesLabel");
        m_attributeSprite = TGCommonFunc.GetComponentByName<UISprite>(leftPanel, "Sprite_AttributeIcon");
        this.CardStarUp = TGCommonFunc.GetGameObjectByName(leftPanel, "CardStarUp");
        GameObject rightPanel = TGCommonFunc.GetGameObjectByName(m_previewGo, "CardInfoFuncCase");
        GameObject propertyPanel = TGCommonFunc.GetGameObjectByName(rightPanel, "PropertyPanel");
        m_propertyPanel = new CardPreviewPropertyPanel(propertyPanel);
        GameObject destinyPanel = TGCommonFunc.GetGameObjectByName(rightPanel, "DestinyPanel");
        m_destinyPanel = new CardPreviewDestinyPanel(destinyPanel);
        GameObject skillGo = TGCommonFunc.GetGameObjectByName(rightPanel, "SkillPanel");
        m_skillPanel = new CardPreviewSkillPanel(skillGo,callback);
        m_table = TGCommonFunc.GetComponentByName<UITable>(rightPanel, "InfoPanel");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(rightPanel, "InfoPanel");

        // Left and Right pass -1 and +1 as a step to OnShowNextCard, leaving the choice of the
        // neighbouring card to the callback.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_previewGo,"Button_Left"), (GameObject obj) =>
        {
            callback.OnShowNextCard(-1);
        });
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_previewGo, "Button_Right"), (GameObject obj) =>
        {
            callback.OnShowNextCard(1);
        });
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_previewGo, "Button_Back"), (GameObject obj) =>
        {
            callback.OnBack();
        });

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_previewGo, "Btn_Property"), (GameObject obj) =>
        {
            callback.OnCheckProperty();
        });

        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_previewGo, "Button_Source"), (GameObject obj) =>
        {
            callback.OnCheckSource();
        });
    }

    void IInteractedSysUiCallback.Enable(bool enable)
    {
        if(m_previewGo != null)
        {
            m_previewGo.SetActive(enable);
        }
    }

    /// <summary>
    /// Destroys the root and clears the reference, so a second call, or a later Enable, does
    /// nothing.
    /// </summary>
    void IInteractedSysUiCallback.Destroy()
    {
        if (m_previewGo != null)
        {
            Object.Destroy(m_previewGo);
            m_previewGo = null;
        }
    }

    /// <summary>
    /// Fills the preview for one card: datas goes to the destiny panel, skills and select to the
    /// skill panel, property to the property panel, and the rest is computed here.
    /// </summary>
    public void Refresh(GameCard gamecard, List<CardDestinyData> datas, List<GameClient.SSkillData> skills ,int select,List<CardPreviewPropertyData> property)
    {
		// The star-up element is hidden for the leader card and shown for every other card.
		CardStarUp.SetActive(!GameClient.game_client_.isLeaderCard(gamecard.card_data_.card_sid_));
        bool is_actived = PubMethod.CheckCardActived(gamecard.card_data_.card_sid_);
        int own_count = GameClient.game_client_.item_bag_.getItemCount(gamecard.card_data_.fragment_id_);
        int fragment_count = 0;
        int star_level = 0;
        // A card not yet activated shows the total fragments needed up to its initial star: for
        // init_star_ 3 with per-star costs 10, 20 and 30 the target is 60. Star entries with no
        // data add nothing.
        if (!is_actived)
        {
            for (byte star = 0; star < gamecard.card_data_.init_star_; ++star)
            {
                GameClient.SCardStarData starData = EldaRaCore.GetCardStarData(star);
                if (starData != null)
                {
                    fragment_count += starData.next_fragment_num_;
                }
            }

            star_level = gamecard.card_data_.init_star_;
        }
        else
        {
            // An activated card shows only the cost of its next star from its current level, and
            // star_level follows the owned card instead of the template.
            GameClient.SCardStarData starData = EldaRaCore.GetCardStarData(gamecard.game_card_.card_star_level_);
            if (starData != null)
            {
                fragment_count = starData.next_fragment_num_;
            }
            star_level = gamecard.game_card_.card_star_level_;
        }

        int star_count;
        string star_sprite;
        PubMethod.GetShowStarInfo(star_level,out star_count,out star_sprite);

        for (int i = 0; i < m_starSprites.Count; ++i)
        {
            // With star_count 3, sprites 0 to 2 are shown using star_sprite and sprites 3 and 4
            // are hidden.
            if(i<star_count)
            {               
                m_starSprites[i].gameObject.SetActive(true);
                m_starSprites[i].spriteName = star_sprite;
            }else
            {
                m_starSprites[i].gameObject.SetActive(false);
            }
        }

        // The slider shows owned over needed, so 30 owned of 60 gives 0.5 and the label reads
        // 30/60.
        m_fragmentSlider.value = (float)own_count / fragment_count;
        m_fragmentCountLabel.text = string.Format("{0}/{1}", own_count, fragment_count);
        m_nameLabel.text = gamecard.cardName_;
        m_aptitudesLabel.text = gamecard.card_data_.talent_.ToString();
        // The attribute id is cast to the attribute enum and the member name is used as the sprite
        // name, so sprite names must match the enum members.
        m_attributeSprite.spriteName = ((GameClient.ECardArrtibuteType)gamecard.card_data_.attribute_id_).ToString();
        m_locationLabel.text = gamecard.card_data_.cardShortDesc_;

        m_propertyPanel.Refresh(gamecard.card_data_, gamecard.cardName_, star_level, gamecard.game_card_.card_official_rank_, gamecard.game_card_.card_level_,property);
        m_destinyPanel.Refresh(datas);
        m_skillPanel.RefreshSkills(skills, select, gamecard.card_data_.card_sid_);
        // Reposition runs after every panel is filled so the table lays out their new sizes, and
        // ResetPosition then returns the scroll view to its start against that layout.
        m_table.Reposition();
        m_scrollView.ResetPosition();
    }

    public void SelectSkill(GameClient.SSkillData skill ,int cardId)
    {
        m_skillPanel.SetSelectSkill(skill, cardId);
    }

    /// <summary>
    /// The first call instantiates the dialog under the preview root without calling Show. Later
    /// calls reuse it and call Show(true) before refreshing.
    /// </summary>
    public void RefreshPropertyDialog(List<CardPreviewPropertyData> property,float command,float intelligence,float force)
    {
        if(m_propertyDialog == null)
        {
            GameObject go = PubMethod.GetInstanceGObyPath("CardPreviewSys/PropertyDialog", m_previewGo);
            m_propertyDialog = new CardPreviewPropertyDialog(go);
        }else
        {
            m_propertyDialog.Show(true);
        }
        m_propertyDialog.Refresh(property, command, intelligence, force);
    }

    private GameObject m_previewGo;
    private List<UISprite> m_starSprites;
    private UILabel m_locationLabel;
    private UISlider m_fragmentSlider;
    private UILabel m_fragmentCountLabel;
    private UILabel m_nameLabel;
    private UISprite m_attributeSprite;
    private UILabel m_aptitudesLabel;
    private GameObject CardStarUp;
    private CardPreviewPropertyPanel m_propertyPanel;
    private CardPreviewDestinyPanel m_destinyPanel;
    private CardPreviewSkillPanel m_skillPanel;
    private UITable m_table;
    private UIScrollView m_scrollView;
    /// <summary>
    /// Null until the first RefreshPropertyDialog call.
    /// </summary>
    private CardPreviewPropertyDialog m_propertyDialog;
}
