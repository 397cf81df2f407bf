/*
 * Drives a star info dialog built from a prefab. The constructor finds the child widgets by name
 * once. Show toggles the dialog and replays its open animation. Refresh writes the title, either
 * the activated panel or the star and coin costs, and one property row per entry in
 * data.prop_values_. Rows are PlayerStarPropertyItem wrappers kept in a pool that grows as needed;
 * surplus rows are hidden and are not destroyed here. Destroy only drops references, so the object
 * must not be used afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PlayerStarInfoDailog 
{
    private GameObject m_dialog;
    private UILabel m_titleLabel;
    private GameObject m_activatePanel;
    private GameObject m_unActivatePanel;
    private UILabel m_starCostLabel;
    private UILabel m_coinCostLabel;
    private UIGrid m_grid;
    /// <summary>
    /// Pooled rows; row i displays property i. The pool grows when more properties arrive and never
    /// shrinks, so Refresh hides the extra rows instead.
    /// </summary>
    private List<PlayerStarPropertyItem> m_propertyItems;
    private Animation m_animation;


    public PlayerStarInfoDailog(GameObject go)
    {
        m_dialog = go;
        m_titleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog,"Label_Title");
        m_activatePanel = TGCommonFunc.GetGameObjectByName(m_dialog,"StarActivate");
        m_unActivatePanel = TGCommonFunc.GetGameObjectByName(m_dialog,"StarUnActivate");
        m_starCostLabel = TGCommonFunc.GetComponentByName<UILabel>(m_unActivatePanel,"Label_StarCost");
        m_coinCostLabel = TGCommonFunc.GetComponentByName<UILabel>(m_unActivatePanel, "Label_CoinCost");
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_dialog,"PropertyList");
        m_propertyItems = new List<PlayerStarPropertyItem>();
        // Found by the child name "Animation"; Show replays it every time the dialog is shown.
        m_animation = TGCommonFunc.GetComponentByName<Animation>(m_dialog,"Animation");
    }
    public void Show(bool show)
    {
        m_dialog.SetActive(show);
        if (show)
        {
            m_animation.Play();
        }
    }
    /// <summary>
    /// isActivate selects which panel is visible; star and coin are written only to the unactivated
    /// panel and are ignored otherwise.
    /// </summary>
    public void Refresh(GameClient.SStarImageData data, bool isActivate,int star,int coin)
    {
        m_titleLabel.text = data.image_name_;
        if (isActivate)
        {
            m_activatePanel.SetActive(true);
            m_unActivatePanel.SetActive(false);
        }
        else
        {
            m_activatePanel.SetActive(false);
            m_unActivatePanel.SetActive(true);
            m_starCostLabel.text = star.ToString();
            m_coinCostLabel.text = coin.ToString();
        }
        TGPropIconDataMap propIcon = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
        LanguageMap languageMap = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        // If either local data map is missing, the rows keep whatever they showed before and the
        // grid is not repositioned.
        if (propIcon != null && languageMap != null)
        {
            string key = null;
            double value = 0;
            int dataCount = data.prop_values_.Length;
            // Example: with 3 pooled rows and 5 properties, rows 3 and 4 are created here; with 5
            // pooled rows and 2 properties, rows 2 to 4 are hidden. New rows are shown and filled
            // by the loop below.
            if (dataCount > m_propertyItems.Count)
            {
                for (int i = m_propertyItems.Count; i < dataCount; i++)
                {
                    GameObject itemGo = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerStarSys/PropertyItem", m_grid.gameObject);
                    m_propertyItems.Add(new PlayerStarPropertyItem(itemGo));
                }
            }
            else
            {
                for (int i = dataCount, count = m_propertyItems.Count; i < count; i++)
                {
                    m_propertyItems[i].Show(false);
                }
            }
            for (int i = 0; i < dataCount; i++)
            {
                // When getImageDataProps returns false, row i is neither shown nor refreshed and
                // keeps its earlier visibility and text.
                if (data.getImageDataProps(i, ref key, ref value))
                {
                    
                    TGPropIconData propIconData = propIcon.GetPropIconData(key);
                    // A key with no icon entry gets an empty sprite name, but its translated name
                    // and value are still shown.
                    string icon = string.Empty;
                    if (propIconData != null)
                    {
                        icon = propIconData.m_icon;
                    }
                    m_propertyItems[i].Show(true);
                    m_propertyItems[i].Refresh(icon, languageMap.Translate(key), value);
                }
            }
            // Lays the grid out again after rows were added, shown or hidden.
            m_grid.Reposition();
        }
    }
    /// <summary>
    /// Only clears references; the dialog and row GameObjects are left in the scene.
    /// </summary>
    public void Destroy()
    {
        m_dialog = null;
        m_titleLabel = null;
        m_activatePanel = null;
        m_unActivatePanel = null;
        m_starCostLabel = null;
        m_coinCostLabel = null;
        m_grid = null;
        m_animation = null;
        if (m_propertyItems != null)
        {
            m_propertyItems.Clear();
            m_propertyItems = null;
        }
    }
}
/// <summary>
/// Wraps one property row (icon sprite, name label, value label); also reused by
/// PlayerStarPropertyDialog.
/// </summary>
public class PlayerStarPropertyItem
{
    private GameObject m_item;
    private UISprite m_icon;
    private UILabel m_name;
    private UILabel m_value;

    public PlayerStarPropertyItem(GameObject go)
    {
        m_item = go;
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_item, "Sprite_Property");
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_PropertyName");
        m_value = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_PropertyValue");
    }
    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    public void Refresh(string icon, string name, double value)
    {
        m_icon.spriteName = icon;
        m_name.text = name;
        // "F2" gives fixed-point with two decimals, e.g. 12.5 becomes "12.50".
        m_value.text = value.ToString("F2");
    }
}
