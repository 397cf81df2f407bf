/*
 * Popup listing a card's property values and its three star-growth rates. The constructor finds
 * the labels by child name and wires the close button to hide the dialog. Refresh writes the
 * growth rates with two decimals and grows or hides the pooled rows to match the list length. It
 * fills the rows in use, then repositions the grid and resets the scroll view.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardPreviewPropertyDialog
{
    private GameObject m_dialog;
    private UILabel m_commanderLabel;
    private UILabel m_intelligenceLabel;
    private UILabel m_forceLabel;

    private UIScrollView m_scrollView;
    private UIGrid m_grid;
    private List<CardPreviewPropertyItem> m_propertyItems;

    public CardPreviewPropertyDialog(GameObject dialog)
    {
        m_dialog = dialog;
        GameObject go = TGCommonFunc.GetGameObjectByName(m_dialog, "CommanderGrowth");
        m_commanderLabel = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_Value");
        go = TGCommonFunc.GetGameObjectByName(m_dialog, "IntelligenceGrowth");
        m_intelligenceLabel = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_Value");
        go = TGCommonFunc.GetGameObjectByName(m_dialog, "ForceGrowth");
        m_forceLabel = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_Value");

        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_dialog, "PropertyInfo");
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_dialog, "PropertyList");
        m_propertyItems = new List<CardPreviewPropertyItem>();

        // Closing only hides the dialog. Rows and labels stay alive for the next Refresh.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"),
            (obj) =>
            {
                Show(false);
            },
            UIButtonMsg.Trigger.OnClick, AudioType.Play_Normal_Button_Cancel);

    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    public void Refresh(List<CardPreviewPropertyData> property, float command, float intelligence, float force)
    {
        // "F2" rounds to two decimals, so 1.5f shows as "1.50".
        m_commanderLabel.text = command.ToString("F2");
        m_intelligenceLabel.text = intelligence.ToString("F2");
        m_forceLabel.text = force.ToString("F2");

        // Rows are pooled. Three entries after five rows hides rows 3 and 4. Seven entries after
        // five rows instantiates two more.
        if (property.Count > m_propertyItems.Count)
        {
            for (int i = m_propertyItems.Count, imax = property.Count; i < imax; i++)
            {
                GameObject item = PubMethod.GetInstanceGObyPath("CardPreviewSys/CardPropertyItem",
                    m_grid.gameObject);
                m_propertyItems.Add(new CardPreviewPropertyItem(item));
            }
        }
        else
        {
            for (int i = property.Count, imax = m_propertyItems.Count; i < imax; i++)
            {
                m_propertyItems[i].Show(false);
            }
        }

        for (int i = 0; i < property.Count; i++)
        {
            // Show(true) is needed here because CardPreviewPropertyItem.Refresh leaves visibility
            // unchanged.
            m_propertyItems[i].Show(true);
            m_propertyItems[i].Refresh(property[i]);
        }


        m_grid.Reposition();
        // The grid is repositioned first so the scroll view resets against the final layout of the
        // visible rows.
        m_scrollView.ResetPosition();

    }

}
