/*
 * Fills a UITable with one text label per string, keeping a pool of label instances that grows
 * when needed. Extra labels are hidden rather than destroyed. The label prefab, short or normal,
 * is chosen by the flag given to the constructor. An empty list hides the whole object.
 */
using System.Collections.Generic;
using UnityEngine;

public class FashionCardPropertyList
{
    private GameObject m_gameObject;
    private bool m_isShort;
    private UITable m_table;
    private List<UILabel> m_propertyLabels;

    public FashionCardPropertyList(GameObject gameObject, bool isShort)
    {
        m_gameObject = gameObject;
        m_isShort = isShort;
        m_table = gameObject.GetComponent<UITable>();
        m_propertyLabels = new List<UILabel>();
    }

    public void Show(bool show)
    {
        m_gameObject.SetActive(show);
    }

    public void Refresh(List<string> datas)
    {
        if (datas.Count == 0)
        {
            Show(false);
            return;
        }

        Show(true);
        // Labels are created only for the shortfall. For example, with 2 pooled labels and 5
        // strings, 3 more are made; with 5 labels and 2 strings, indices 2 to 4 are hidden.
        if (m_propertyLabels.Count < datas.Count)
        {
            for (int i = m_propertyLabels.Count, icount = datas.Count; i < icount; i++)
            {
                GameObject obj;
                if (m_isShort)
                {
                    obj = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/Label_CardProperty_Short", m_table.gameObject);
                }
                else
                {
                    obj = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/Label_CardProperty", m_table.gameObject);
                }
                m_propertyLabels.Add(obj.GetComponent<UILabel>());
            }
        }
        else
        {
            for (int i = datas.Count, icount = m_propertyLabels.Count; i < icount; i++)
            {
                m_propertyLabels[i].gameObject.SetActive(false);
            }
        }

        for (int i = 0, icount = datas.Count; i < icount; i++)
        {
            // This also reactivates labels hidden by an earlier, shorter refresh.
            m_propertyLabels[i].gameObject.SetActive(true);
            m_propertyLabels[i].text = datas[i];
        }
        // The table is repositioned after labels are shown or hidden so it lays out the current
        // set.
        m_table.Reposition();
    }

    public void Destroy()
    {
        m_gameObject = null;
        m_table = null;
        if (m_propertyLabels != null)
        {
            // The label objects stay in the table; only this pool's references are cleared.
            for (int i = 0; i < m_propertyLabels.Count; ++i)
            {
                m_propertyLabels[i] = null;
            }
            m_propertyLabels.Clear();
            m_propertyLabels = null;
        }
    }
}
