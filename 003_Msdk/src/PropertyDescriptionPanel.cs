/*
 * Shows a panel that lists each stat's icon and description from the prop icon table. The prefab
 * is instantiated once at construction and then hidden. Show reactivates it, adds rows until the
 * row list matches the table, fills each row through PropDesInfoUI, and sizes the background to
 * one grid cell per entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropDesPanelUI
{
    private GameObject m_gameObject;
    private UIGrid m_grid;
    private UISprite m_bg;
    /// <summary>
    /// Grows to match the table but never shrinks.
    /// </summary>
    List<PropDesInfoUI> m_propList;

    /// <summary>
    /// 构造函数
    /// </summary>
    public PropDesPanelUI()
    { 
        // If the prefab fails to load, m_gameObject stays null and each public method returns
        // early.
        m_gameObject = PubMethod.GetInstanceGObyPath("PublicDialog/PropDesPanel", EldaRaCore.GetIntance().GetUICameraGO()) as GameObject;

        if (m_gameObject != null)
        {
            m_propList = new List<PropDesInfoUI>();
            m_grid =  TGCommonFunc.GetComponentByName<UIGrid>(m_gameObject, "Grid");
            m_bg = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_Bg");

            m_gameObject.SetActive(false);
        }
    }

    public void Destroy()
    {
        if (m_gameObject != null)
        {
            GameObject.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }

    /// <summary>
    /// 显示
    /// </summary>
    public void Show()
    {
        if(m_gameObject == null)
        {
            return;
        }

        m_gameObject.SetActive(true);
        SetDesContent();

        TGPropIconDataMap map = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
        List<TGPropIconData> propDesList = null; 
        if (null != map)
        {
            propDesList = map.GetPropDesList();
        }
        if (propDesList != null)
        {
            // Background height is cell height times entry count, e.g. 40 × 6 = 240, truncated to
            // int.
            m_bg.height = (int)(m_grid.cellHeight * propDesList.Count);
        }
        
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        if (m_gameObject != null)
        {
            m_gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置内容
    /// </summary>
    void SetDesContent()
    {
        TGPropIconDataMap map = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
        List<TGPropIconData> propDesList = null;
        if (null != map)
        {
            propDesList = map.GetPropDesList();
        }

        if (propDesList == null)
        {
            return;
        }

        // Only the missing rows are created. If the table has fewer entries than there are rows,
        // the extra rows stay and receive empty strings, which hides their icon and text.
        if(m_propList.Count != propDesList.Count)
        {
            int createCount = propDesList.Count - m_propList.Count;

            for (int i = 0; i < createCount; i++)
            {
                GameObject infoObj = PubMethod.GetInstanceGObyPath("PublicDialog/PropDes", m_grid.gameObject);
                PropDesInfoUI infoUI = new PropDesInfoUI(infoObj);
                m_propList.Add(infoUI);
            }
        }

        string icon;
        string des;
        for (int i = 0; i < m_propList.Count; i++)
        {
            icon = string.Empty;
            des = string.Empty;

            if (i < propDesList.Count)
            {
                icon = propDesList[i].m_icon;
                des = propDesList[i].m_des;
            }

            m_propList[i].SetData(icon, des);
        }
        

        m_grid.repositionNow = true;       //添加属性后,重排grid,防止第一次添加属性出错
        m_grid.onReposition = () =>        //防止添加Sprite出错
        {
            m_gameObject.SetActive(false);
            m_gameObject.SetActive(true);
        };
    }
}

public class PropDesInfoUI
{
    private GameObject m_gameObj;
    private UISprite m_icon;
    private UILabel m_desc;

    /// <summary>
    /// With a null object the row has no components, and SetData then does nothing.
    /// </summary>
    public PropDesInfoUI(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        m_gameObj = go;
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_gameObj, "Sprite");
        m_desc = TGCommonFunc.GetComponentByName<UILabel>(m_gameObj, "Label_PropDes");
    }

    public void SetData(string icon, string desc)
    {
        if (m_icon != null && m_desc != null)
        {
            // An empty icon or description hides that element instead of showing a blank one.
            m_icon.gameObject.SetActive(!string.IsNullOrEmpty(icon));
            m_desc.gameObject.SetActive(!string.IsNullOrEmpty(desc));

            m_icon.spriteName = icon;
            m_desc.text = desc;
        }
    }
}
