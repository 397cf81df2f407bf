/*
 * Runs a popup that lists properties from three parallel lists (icons, names, values). It reuses
 * PlayerStarPropertyItem rows in a pool that grows on demand and hides unused rows. A click on the
 * black background hides the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class PlayerStarPropertyDialog 
{
    private GameObject m_dialog;

    private UIGrid m_grid;
    private List<PlayerStarPropertyItem> m_propertyItems;
    public PlayerStarPropertyDialog(GameObject go)
    {
        m_dialog = go;
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_dialog,"PropertyList");
        m_propertyItems = new List<PlayerStarPropertyItem>();

        // Clicking Sprite_BlackBg hides the dialog; the AudioType argument is passed along with
        // the click registration.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog,"Sprite_BlackBg"),
        (obj)=>{
            Show(false);
        },UIButtonMsg.Trigger.OnClick,AudioType.SFX_UI_Open_Window);
    }
    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }
    /// <summary>
    /// The row count comes from icons alone, so names and value must have at least as many entries
    /// or indexing throws. Example: 4 icons with 6 pooled rows fills rows 0 to 3 and hides rows 4
    /// and 5.
    /// </summary>
    public void Refersh(List<string> icons, List<string> names, List<double> value)
    {
        int count = icons.Count;
        if (count > m_propertyItems.Count)
        {
            for (int i = m_propertyItems.Count; i < count; i++)
            {
                GameObject itemGo = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerStarSys/PropertyItem", m_grid.gameObject);
                m_propertyItems.Add(new PlayerStarPropertyItem(itemGo));
            }
        }
        else
        {
            for (int i = count, propertyCount = m_propertyItems.Count; i < propertyCount; i++)
            {
                m_propertyItems[i].Show(false);
            }
        }
        for (int i = 0; i < count; i++)
        {
            m_propertyItems[i].Show(true);
            m_propertyItems[i].Refresh(icons[i],names[i],value[i]);
        }
        // Lays the grid out again once rows have been added, shown or hidden.
        m_grid.Reposition();
    }
    public void Destroy()
    {
        m_dialog = null;
        m_grid = null;
        if (m_propertyItems != null)
        {
            m_propertyItems.Clear();
            m_propertyItems = null;
        }
    }
}
