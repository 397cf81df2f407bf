/*
 * Shows a titled, scrollable list of text lines using a pool of FarmRecornItem rows. Rows are
 * added on demand and surplus rows are hidden. Refresh re-lays the grid and resets the scroll
 * after each update. Both the close button and the dark backdrop hide the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class FarmRecordDialog
{
    private GameObject m_dialog;
    private UILabel m_titleLabel;
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    private List<FarmRecornItem> m_recornItems;

    public FarmRecordDialog(GameObject dialog)
    {
        m_dialog = dialog;
        m_titleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog,"Label_Title");
        // The grid and the scroll view are components on the same RecordList object.
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_dialog,"RecordList");
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_dialog,"RecordList");
        m_recornItems = new List<FarmRecornItem>();

        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close");
        TGCommonFunc.AddBtnMsg(closeBtn,delegate(GameObject obj)
        {
            Show(false);
        });
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog,"Sprite_Black"),delegate(GameObject obj)
        {
            Show(false);
        });
    }

    public void Show(bool show)
    {
        m_dialog.SetActive(show);
    }

    public void Refresh(List<string> contents,string title)
    {
        m_titleLabel.text = title;
        // Example: with 5 rows pooled and 3 lines, rows 3 and 4 are hidden; with 7 lines, 2 rows
        // are instantiated.
        if (m_recornItems.Count < contents.Count)
        {
            for (int i = m_recornItems.Count, iMax = contents.Count; i < iMax; ++i)
            {
                GameObject obj = PubMethod.GetInstanceGObyPath("FarmSys/FarmSys_RecordItem", m_grid.gameObject);
                m_recornItems.Add(new FarmRecornItem(obj));
            }
        }
        else
        {
            for (int i = contents.Count, iMax = m_recornItems.Count; i < iMax; ++i)
            {
                m_recornItems[i].Show(false);
            }
        }

        for (int i = 0; i < contents.Count; ++i)
        {
            m_recornItems[i].Show(true);            
            // The background shows on even rows, so rows 0, 2 and 4 get it, giving alternating
            // stripes.
            m_recornItems[i].SetContent(contents[i],i%2 == 0);
        }
        // Layout runs after rows are shown or hidden so the grid matches the new count. The scroll
        // view is then reset so a new list starts at its beginning.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }
}
