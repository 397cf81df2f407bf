/*
 * Wraps one row of a list prefab. The row shows either a property (icon, name, player value and
 * card value) or an effect (text coloured by quality), plus an optional background. The
 * constructor looks up every child by name once. Each Refresh overload turns on its own sub-panel
 * and turns off the other. SetEmpty hides both sub-panels and sets only the background. Destroy
 * only drops the cached references and leaves the GameObject in place.
 */
using UnityEngine;

public class AllFashionPropertyItem
{
    private GameObject m_item;
    private GameObject m_bg;

    private GameObject m_propertyItem;
    private UISprite m_icon;
    private UILabel m_name;
    private UILabel m_playerValue;
    private UILabel m_cardValue;

    private GameObject m_effectItem;
    private UILabel m_effectLabel;

    public AllFashionPropertyItem(GameObject item)
    {
        m_item = item;
        m_bg = TGCommonFunc.GetGameObjectByName(m_item, "Sprite_Bg");
        m_propertyItem = TGCommonFunc.GetGameObjectByName(m_item, "PropertyItem");
        // The icon and the three labels are searched under PropertyItem, not under the row root,
        // so the prefab must keep them beneath that child.
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_propertyItem, "Sprite_Property");
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_propertyItem, "Label_Name");
        m_playerValue = TGCommonFunc.GetComponentByName<UILabel>(m_propertyItem, "Label_PlayerValue");
        m_cardValue = TGCommonFunc.GetComponentByName<UILabel>(m_propertyItem, "Label_CardValue");

        m_effectItem = TGCommonFunc.GetGameObjectByName(m_item, "EffectItem");
        // Both sub-panels have a child named "Label_Name". Searching under EffectItem is what
        // makes this resolve to a different label than m_name.
        m_effectLabel = TGCommonFunc.GetComponentByName<UILabel>(m_effectItem, "Label_Name");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void Refresh(AllFashionPropertyData data, bool showBg)
    {
        m_propertyItem.SetActive(true);
        m_effectItem.SetActive(false);
        m_bg.SetActive(showBg);

        m_name.text = data.Name;
        m_icon.gameObject.SetActive(true);
        m_icon.spriteName = data.Icon;
        // "F2" always shows two decimals, so 3.5 is shown as "3.50" and 12 as "12.00".
        m_playerValue.text = data.PlayerValue.ToString("F2");
        m_cardValue.text = data.CardValue.ToString("F2");
    }

    public void Refresh(FashionEffectData data, bool showBg)
    {
        m_propertyItem.SetActive(false);
        m_effectItem.SetActive(true);
        m_bg.SetActive(showBg);

        m_effectLabel.text = data.Effect;
        // Quality is cast to byte before the colour lookup, so only its low eight bits reach
        // GetQualityColor.
        m_effectLabel.color = PubMethod.GetQualityColor((byte)data.Quality);
    }

    public void SetEmpty(bool showBg)
    {
        m_bg.SetActive(showBg);
        m_propertyItem.SetActive(false);
        m_effectItem.SetActive(false);
    }

    /// <summary>
    /// Only the references are nulled; the row GameObject stays in the scene, and any later call on
    /// this wrapper throws.
    /// </summary>
    public void Destroy()
    {
        m_item = null;
        m_bg = null;

        m_propertyItem = null;
        m_icon = null;
        m_name = null;
        m_playerValue = null;
        m_cardValue = null;

        m_effectItem = null;
        m_effectLabel = null;
    }
}
