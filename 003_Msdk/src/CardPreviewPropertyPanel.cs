/*
 * Fills the main card panel: icon, quality frame, level, name, aptitude, force and attack icons,
 * description, star row and property rows. The constructor finds five star sprites and four
 * property rows by indexed child names, so the prefab needs Sprite_Star0–4 and PropertyItem0–3.
 * Refresh reads display values from SCardData and its other arguments. It shows as many stars as
 * PubMethod.GetShowStarInfo reports, all using one sprite name, and shows or hides the fixed rows
 * against the property list. CardPreviewPropertyData is the plain icon/name/value record, and
 * CardPreviewPropertyItem is the view for one row.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardPreviewPropertyPanel
{
    private UISprite m_cardSprite;
    private UISprite m_qualitySprite;
    private UILabel m_levelLabel;
    private UILabel m_nameLabel;
    private UIGrid m_starGrid;
    private List<UISprite> m_starSprites;
    private UISprite m_forceSprite;
    private UISprite m_attackSprite;
    private UILabel m_descriptLabel;

    private UILabel AptitudesLabel; //资质
    private List<CardPreviewPropertyItem> m_propertyItems;

    public CardPreviewPropertyPanel(GameObject panel)
    {
        m_cardSprite = TGCommonFunc.GetComponentByName<UISprite>(panel, "Sprite_Icon");
        m_qualitySprite = TGCommonFunc.GetComponentByName<UISprite>(panel, "Sprite_Quality");
        m_levelLabel = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_Level");
        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_CardName");
        m_starGrid = TGCommonFunc.GetComponentByName<UIGrid>(panel, "StarInfo");
        AptitudesLabel = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_Aptitudes");
        m_starSprites = new List<UISprite>();
        // The loop count of 5 caps how many stars can ever be shown.
        for (int i = 0; i < 5; i++)
        {
            m_starSprites.Add(TGCommonFunc.GetComponentByName<UISprite>(panel, "Sprite_Star" + i));
        }
        m_forceSprite = TGCommonFunc.GetComponentByName<UISprite>(panel, "Sprite_ForceIcon");
        m_attackSprite = TGCommonFunc.GetComponentByName<UISprite>(panel, "Sprite_AttackIcon");
        m_descriptLabel = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_CardDescript");
        m_propertyItems = new List<CardPreviewPropertyItem>();

        // This panel has exactly four rows, unlike the dialog, which instantiates rows on demand.
        for (int i = 0; i < 4; i++)
        {
            GameObject go = TGCommonFunc.GetGameObjectByName(panel, "PropertyItem" + i);
            m_propertyItems.Add(new CardPreviewPropertyItem(go));
        }
    }

    public void Refresh(GameClient.SCardData data, string name, int starLevel,
        byte quality, int level, List<CardPreviewPropertyData> property)
    {
        // The atlas is set before the sprite name so that the name is looked up in this card's
        // atlas.
        m_cardSprite.atlas = PubMethod.GetAtlasByAtlasName(data.atlasName_, false);
        m_cardSprite.spriteName = data.cardIcon_;
        m_qualitySprite.spriteName = PubMethod.GetQualityBGName(quality);
        m_levelLabel.text = level.ToString();
        m_nameLabel.text = name;
        AptitudesLabel.text = data.talent_.ToString();
        m_forceSprite.spriteName = PubMethod.GetForceTypeIcon(data.force_type_);
        m_attackSprite.spriteName = PubMethod.GetCardAttackTypeName(data.attack_type_);
        m_descriptLabel.text = data.cardDesc_;
        int showStarNumber;
        string starName;
        // If this reports 3 stars, stars 0–2 get starName and stars 3–4 are hidden. Any count of 5
        // or more shows all five.
        PubMethod.GetShowStarInfo(starLevel, out showStarNumber, out starName);
        for (int i = 0; i < m_starSprites.Count; i++)
        {
            if (i < showStarNumber)
            {
                m_starSprites[i].gameObject.SetActive(true);
                m_starSprites[i].spriteName = starName;
            }
            else
            {
                m_starSprites[i].gameObject.SetActive(false);
            }
        }

        // Only the first four property entries are shown. Extra entries are ignored, and rows with
        // no entry are hidden.
        for (int i = 0; i < m_propertyItems.Count; i++)
        {
            if (i < property.Count)
            {
                m_propertyItems[i].Show(true);
                m_propertyItems[i].Refresh(property[i]);
            }
            else
            {
                m_propertyItems[i].Show(false);
            }
        }

        // Repositions the star grid so that the active stars close up after hidden ones.
        m_starGrid.Reposition();
    }
}

/// <summary>
/// Filled by CardPreviewSys.GetCardProps. Icon is string.Empty when no icon data exists for the
/// property.
/// </summary>
public class CardPreviewPropertyData
{
    public string Icon;
    public string Name;
    public double Value;
}

public class CardPreviewPropertyItem
{
    private GameObject m_item;
    private UISprite m_icon;
    private UILabel m_name;
    private UILabel m_value;
    public CardPreviewPropertyItem(GameObject item)
    {
        m_item = item;
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Property");
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_PropertyName");
        m_value = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_PropertyValue");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    /// <summary>
    /// Visibility is left to the caller's Show. The value is shown with two decimals, so 123.456
    /// becomes "123.46".
    /// </summary>
    public void Refresh(CardPreviewPropertyData data)
    {
        m_icon.spriteName = data.Icon;
        m_name.text = data.Name;

        m_value.text = data.Value.ToString("F2");
    }
}
