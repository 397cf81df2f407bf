/*
 * Shows a card's destiny entries in a table and reuses row views across refreshes. Refresh hides
 * the whole panel when the list is empty. Otherwise it grows the pool by instantiating row prefabs
 * under the table, or hides surplus rows. It then fills the first N rows and repositions the
 * table. Each CardPreviewDestinyItem wraps one instantiated row and makes itself visible whenever
 * it is refreshed.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardPreviewDestinyPanel
{
    private GameObject m_panel;
    private UITable m_table;
    private List<CardPreviewDestinyItem> m_destinyItems;

    public CardPreviewDestinyPanel(GameObject panel)
    {
        m_panel = panel;
        m_table = TGCommonFunc.GetComponentByName<UITable>(panel, "DestinyList");
        m_table.ManuallyInit();
        m_destinyItems = new List<CardPreviewDestinyItem>();
    }

    public void Refresh(List<CardDestinyData> datas)
    {
        // An empty list hides the panel and skips all row work; pooled rows are kept for later
        // calls.
        m_panel.SetActive(datas.Count > 0);
        if (m_panel.activeSelf)
        {
            // With 2 pooled rows and 5 entries, three new rows are created. With 5 rows and 2
            // entries, rows 2 to 4 are hidden. Rows are never destroyed.
            if (datas.Count > m_destinyItems.Count)
            {
                for (int i = m_destinyItems.Count, imax = datas.Count; i < imax; i++)
                {
                    GameObject desGo = PubMethod.GetInstanceGObyPath(
                        "CardPreviewSys/CardPreviewSys_DestinyItem", m_table.gameObject);
                    m_destinyItems.Add(new CardPreviewDestinyItem(desGo));
                }
            }
            else
            {
                for (int i = datas.Count, imax = m_destinyItems.Count; i < imax; i++)
                {
                    m_destinyItems[i].Show(false);
                }
            }

            for (int i = 0; i < datas.Count; i++)
            {
                m_destinyItems[i].Refresh(datas[i].destinyName, datas[i].GetRealDesc());
            }
            // The table is repositioned after visibility changes so that hidden rows leave no
            // gaps.
            m_table.Reposition();
        }
    }
}

public class CardPreviewDestinyItem
{
    private GameObject m_item;
    private UILabel m_name;
    private UILabel m_content;

    public CardPreviewDestinyItem(GameObject item)
    {
        m_item = item;
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Name");
        m_content = TGCommonFunc.GetComponentByName<UILabel>(m_item, "Label_Content");
    }

    public void Show(bool show)
    {
        m_item.SetActive(show);
    }

    /// <summary>
    /// Show(true) comes first so that a row hidden by an earlier, shorter list appears again.
    /// </summary>
    public void Refresh(string name, string content)
    {
        Show(true);
        m_name.text = name;
        m_content.text = content;
    }
}
