/*
 * Fills the left detail panel for the selected bag item. BagLeftPanel looks up its labels and
 * sprites by name once. SetData then shows either a single text block or a grid of property rows,
 * and stretches the background sprite to fit whichever it shows. Property rows come from a pool of
 * BagPropBox objects that only grows. Each BagPropBox loads its row prefab asynchronously through
 * the asset bundle pool, so data given to it before the load finishes is kept and applied in the
 * load callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class BagLeftPanelData
{
    public ItemNormalData ItemNormalData;
    public string LeftBtn2Name;
    public string Cotent1;
    public string Cotent2;
    public string SalePrice;
    public List<BagPropData> m_propData;
    public string UseLevel;

    /// <summary>
    /// The left panel's second button, as BagSystem's m_typeToBtnNameDic names it.
    /// </summary>
    public enum LeftBtnType : byte
    {
        Compositor,
        Use,
        Tips,
    }
}

public class BagLeftPanel
{
    public BagLeftPanel(GameObject parentGO)
    {
        GameObject anchorGO = TGCommonFunc.GetGameObjectByName(parentGO, "Anchor_Left");
        m_panelGO = TGCommonFunc.GetGameObjectByName(anchorGO, m_panelName);
        m_grid = TGCommonFunc.GetGameObjectByName(m_panelGO, "Grid");
        m_itemNormalUI = new ItemNormalUI(m_panelGO);
        m_bagProps = new List<BagPropBox>();
        m_contetn1Name = TGCommonFunc.GetComponentByName<UILabel>(m_panelGO, m_content1Name);
        m_content1Bg = TGCommonFunc.GetComponentByName<UISprite>(anchorGO, m_content1BgName);
        // The base height is captured once. SetData adds content height to this base rather than
        // to the current height, so repeated calls do not keep making the background taller.
        m_content1Default = m_content1Bg.height;
        m_content2 = TGCommonFunc.GetComponentByName<UILabel>(m_panelGO, m_content2Name);
        m_price = TGCommonFunc.GetComponentByName<UILabel>(m_panelGO, m_priceName);
        m_leftBtn2Name = TGCommonFunc.GetComponentByName<UILabel>(m_panelGO, m_leftBtn2Label);
        m_useLevel = TGCommonFunc.GetComponentByName<UILabel>(m_panelGO, "Label_UseLevel");
    }

    public void SetData(BagLeftPanelData panelData)
    {
        m_panelGO.SetActive(true);
        m_content1Bg.gameObject.SetActive(true);
        m_itemNormalUI.Show(panelData.ItemNormalData, string.Empty);
        m_useLevel.text = panelData.UseLevel;
        // With no properties, the Cotent1 text replaces the grid. For example, a base height of
        // 100 and a label height of 60 give a background 160 high.
        if (panelData.m_propData.Count == 0)
        {
            m_contetn1Name.gameObject.SetActive(true);
            m_grid.SetActive(false);
            m_contetn1Name.text = panelData.Cotent1;
            m_content1Bg.height = m_content1Default + m_contetn1Name.height;
        }
        else
        {
            m_contetn1Name.gameObject.SetActive(false);
            m_grid.SetActive(true);
            // The row pool is never shrunk. When there are fewer properties than rows, the extra
            // rows receive null data in the loop below and are hidden.
            if(m_bagProps.Count < panelData.m_propData.Count)
            {
                // Creates only the missing rows: 5 properties and 3 existing rows give count = 2
                // new BagPropBox objects.
                for (int count = panelData.m_propData.Count - m_bagProps.Count, i = 0; i < count; ++i)
                {
                    BagPropBox propBox = new BagPropBox(m_grid);
                    m_bagProps.Add(propBox);
                }
            }

            for(int i = 0; i < m_bagProps.Count;i++)
            {
                // Rows past the end of the data get null, which SetPropBox turns into hiding the
                // row once its prefab has loaded.
                BagPropData data = null;
                if(i < panelData.m_propData.Count)
                {
                    data = panelData.m_propData[i];
                }
                m_bagProps[i].SetPropBox(data);
            }
            UIGrid table = m_grid.GetComponent<UIGrid>();
            table.repositionNow = true;

			// The height follows the property count, not the pool size. For example, a cellHeight
			// of 30.5 with 3 properties and a base of 100 gives 100 + (int)91.5 = 191.
			m_content1Bg.height = m_content1Default + (int)(table.cellHeight * panelData.m_propData.Count);
        }
        m_content2.text = panelData.Cotent2;
        // Re-evaluates this label's anchors right away, after the content above it has changed
        // size.
        m_content2.UpdateAnchors();
        m_price.text = panelData.SalePrice;
        m_leftBtn2Name.text = panelData.LeftBtn2Name;
    }
    public void HideUI()
    {
        m_panelGO.SetActive(false);
        m_content1Bg.gameObject.SetActive(false);
    }
    private const string m_content1Name = "Label_InfoCotent";
    private const string m_content1BgName = "Sprite_BoxBg";
    private const string m_content2Name = "Label_DecripContent";
    private const string m_priceName = "Label_SalePrice";
    private const string m_panelName = "Panel_ItemInfo";
    private const string m_leftBtn2Label = "Label_LeftBtnTwo";

    private ItemNormalUI m_itemNormalUI;
    private UISprite m_content1Bg;

    private List<BagPropBox> m_bagProps;
    private UILabel m_content2;
    private UILabel m_price;
    private UILabel m_leftBtn2Name;
    private UILabel m_contetn1Name;
    private UILabel m_useLevel;
    private GameObject m_panelGO;
    private GameObject m_grid;
    private int m_content1Default = 0;
}

public class BagPropData
{
    public string m_propName;
    public string m_propIcon;
    public string m_propValue;
}

public class BagPropBox
{
    public BagPropBox(GameObject parent)
    {
        // The row object does not exist when the constructor returns. It is created in
        // BagPropBoxCallBack, and the grid is passed through as the callback's extra parameter.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath("BagSys/PropNew", BagPropBoxCallBack, parent);
    }
    private void BagPropBoxCallBack(Object obj, params object[] _params)
    {
        GameObject parent = _params[0] as GameObject;

        if (obj == null)
        {
            return;
        }

        m_propGo = Object.Instantiate(obj as GameObject) as GameObject;
        if (m_propGo == null)
        {
            return;
        }
        m_propGo.name = obj.name;

        if (parent != null)
        {
            // The row is parented under the grid and takes the grid's own local scale, position
            // and rotation. The grid's repositioning later lays the rows out.
            m_propGo.transform.parent = parent.transform;
            m_propGo.transform.localScale = parent.transform.localScale;
            m_propGo.transform.localPosition = parent.transform.localPosition;
            m_propGo.transform.localRotation = parent.transform.localRotation;

            m_propName = TGCommonFunc.GetComponentByName<UILabel>(m_propGo, "Label_PropInfo");
            m_propValue = TGCommonFunc.GetComponentByName<UILabel>(m_propGo, "Label_PropValue");
            // Applies data that SetPropBox received before the load finished, including a null
            // that hides the row.
            if (m_hasPendingData)
            {
                SetPropBox(m_pendingData);
            }
        }
    }

    /// <summary>
    /// Uses m_propGo and the labels set by the load callback; until that callback has finished the
    /// data is kept and applied when it does.
    /// </summary>
    public void SetPropBox(BagPropData data)
    {
        // The data is stored before the readiness check so that the load callback can apply it if
        // the row is not loaded yet.
        m_pendingData = data;
        m_hasPendingData = true;
        if (m_propGo == null || m_propName == null || m_propValue == null)
        {
            return;
        }
        // Null data hides the row instead of clearing its labels.
        m_propGo.SetActive(data != null);
        if(data == null)
        {
            return;
        }
        m_propName.text = data.m_propName;
        m_propValue.text = data.m_propValue;
    }

    private GameObject m_propGo;
    private UILabel m_propName;
    private UILabel m_propValue;
    private BagPropData m_pendingData;
    /// <summary>
    /// Set by the first SetPropBox call. It lets the callback tell "never given data" apart from
    /// "given null".
    /// </summary>
    private bool m_hasPendingData = false;
}
