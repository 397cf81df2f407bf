/*
 * Fills an existing rune detail panel with the name, quality and equip-state labels and two
 * stacked grids of property rows, one for rune props and one for suit props. SetData updates the
 * labels and, when both lists are given, reuses or creates FuWenPropUI rows through
 * SetFuWenPropsData, then moves the suit header and grid below the rune grid according to the rune
 * row count. Destroy tears down every created row and the panel object itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class FuWenPropsListUI {
    private GameObject m_ui;
    private UILabel m_name;
    private UILabel m_quality;
    private UILabel m_equipState;
    private GameObject m_suitGo;
    private UIGrid m_runePropsGrid;
    private UIGrid m_suitPropsGrid;

    private List<FuWenPropUI> m_runeProps;
    private List<FuWenPropUI> m_suitProps;

    /// <summary>
    /// When true, rows created for the suit grid use FuWenPropUI's grid offset; rune rows never do.
    /// </summary>
    private bool m_suitGrid = false;
    private UIScrollView m_scrollView;
    public FuWenPropsListUI(GameObject go,bool suitGrid=false)
    {
        m_ui = go;
        m_suitGrid = suitGrid;
        m_suitGo = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_suitPropLabelStr);
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_ui,FuWenSysPredefine.m_fuWenNameStr);
        m_quality = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_qualityLabelStr);
        m_equipState = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_equipStateStr);

        GameObject runeProps = TGCommonFunc.GetGameObjectByName(m_ui,FuWenSysPredefine.m_runePropsStr);
        m_runePropsGrid = runeProps.GetComponent<UIGrid>();
        m_runeProps = new List<FuWenPropUI>();

        // suit prop
        GameObject suitProps = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_suitPropsStr);
        m_suitPropsGrid = suitProps.GetComponent<UIGrid>();
        m_suitProps = new List<FuWenPropUI>();

        // The scroll view is taken from the rune grid's parent and reset after each list is
        // filled.
        m_scrollView = m_runePropsGrid.gameObject.transform.parent.GetComponent<UIScrollView>();

    }

    public void SetData(string fuWenName, string quality, string equipState, List<FuWenPropData> runeProps,List<FuWenPropData> suitProps)
    {
        if (m_name != null)
        {
            m_name.text = fuWenName;
        }

        if (m_quality != null)
        {
            m_quality.text = quality;
        }

        if (m_equipState != null)
        {
            m_equipState.text = equipState;
        }

        // If either list is null only the three labels change, and the grids keep their previous
        // rows.
        if (runeProps == null || suitProps == null)
        {
            return;
        }

        SetFuWenPropsData(m_runeProps, runeProps, m_runePropsGrid, 1);

        // set suit prop
        SetFuWenPropsData(m_suitProps, suitProps, m_suitPropsGrid, 2);

        m_runePropsGrid.repositionNow = true;
        m_suitPropsGrid.repositionNow = true;
        float posY = m_runePropsGrid.gameObject.transform.localPosition.y;
        // The suit section starts below the rune rows: grid y 0, 3 rows and cellHeight 40 give
        // posY -154, and the suit grid sits at -200.4.
        posY -= runeProps.Count * m_runePropsGrid.cellHeight + 34.0f;

        m_suitGo.transform.localPosition = new Vector3(m_suitGo.transform.localPosition.x, posY, 0);

        Vector3 pos = m_suitPropsGrid.gameObject.transform.localPosition;
        m_suitPropsGrid.gameObject.transform.localPosition = new Vector3(pos.x, posY - 46.4f, 0);
    }

    /// <summary>
    /// The rune argument is 1 for the rune grid and 2 for the suit grid, and only affects the grid
    /// offset of new rows.
    /// </summary>
    private void SetFuWenPropsData(List<FuWenPropUI> uiList,List<FuWenPropData> propsData,UIGrid parent,int rune)
    {
        for (int i = 0,iMax = UnityEngine.Mathf.Max(uiList.Count,propsData.Count); i < iMax; ++i)
        {
            // When the pool is at least as long as the data, rows are reused and rows past the
            // data get null, which hides them.
            if (uiList.Count == iMax)
            {
                FuWenPropData data = null;
                if (i < propsData.Count)
                {
                    data = propsData[i];
                }

                uiList[i].SetData(data);
            }
            else
            {
                if(i<uiList.Count)
                {
                    uiList[i].SetData(propsData[i]);
                }
                
                bool b = false;
                // The grid offset applies only to suit rows, and only when the panel was built
                // with suitGrid.
                if (m_suitGrid && rune == 2)
                {
                    b = true;
                }
                FuWenPropUI ui = new FuWenPropUI(parent.gameObject,b);
                ui.SetData(propsData[i]);
                
                uiList.Add(ui);
            }
        }

        if (m_scrollView != null)
        {
            m_scrollView.ResetPosition();
        }
    }

    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
    }

    /// <summary>
    /// Destroys every row created in both lists before destroying the panel object that was passed
    /// into the constructor.
    /// </summary>
    public void Destroy()
    {
        m_name = null;
        m_quality = null;
        m_equipState = null;
        m_suitGo = null;
        m_runePropsGrid = null;
        m_suitPropsGrid = null;

        m_scrollView = null;

        if (m_runeProps != null)
        {
            for (int i = 0; i < m_runeProps.Count; ++i)
            {
                m_runeProps[i].Destroy();
            }

            m_runeProps.Clear();
            m_runeProps = null;
        }

        if (m_suitProps != null)
        {
            for (int i = 0; i < m_suitProps.Count; ++i)
            {
                m_suitProps[i].Destroy();
            }

            m_suitProps.Clear();
            m_suitProps = null;
        }
        
        if (m_ui != null)
        {
            Object.Destroy(m_ui);
            m_ui = null;
        }
    }
    
}
