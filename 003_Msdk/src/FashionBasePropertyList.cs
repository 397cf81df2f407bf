/*
 * Pooled list of base property rows. FashionPropertyData holds one row's values, and
 * FashionBasePropertyList grows a pool of BasePropertyItem rows on demand from a short or a full
 * prefab under a UITable. Rows are reused across refreshes and surplus ones are hidden. The lock
 * and value-change flags are stored so that rows built later start with the same lock state.
 * ShowLock, ShowValueChange, SetLock and PlayParticle act on every pooled row, hidden ones
 * included.
 */
using UnityEngine;
using System.Collections.Generic;

public class FashionPropertyData
{
    public int Index;
    public string Icon;
    public string Name;
    public int Property;
    public int Max;
    /// <summary>
    /// Read only while the value-change display is on.
    /// </summary>
    public int ValueChange;
}

public class FashionBasePropertyList
{
    private GameObject m_gameObject;
    /// <summary>
    /// Chooses the row prefab for the whole life of the list.
    /// </summary>
    private bool m_isShort;
    private bool m_showLock;
    private bool m_showValueChange;

    private IPlayerFashionSysCallback m_callback;

    private UITable m_table;
    private List<BasePropertyItem> m_basePropertyItems;

    public FashionBasePropertyList(GameObject gameObject, bool isShort, IPlayerFashionSysCallback callback)
    {
        m_gameObject = gameObject;
        m_isShort = isShort;
        m_showLock = false;
        m_showValueChange = false;
        m_callback = callback;

        m_table = gameObject.GetComponent<UITable>();
        // Initialised once; each Refresh ends with Reposition.
        m_table.ManuallyInit();

        m_basePropertyItems = new List<BasePropertyItem>();
    }

    public void Show(bool show)
    {
        m_gameObject.SetActive(show);
    }

    public void ResetPosition()
    {
        m_table.Reposition();
    }

    public void Refresh(List<FashionPropertyData> propertyDatas)
    {
        // Example: with 3 pooled rows and 5 data rows, rows 3 and 4 are created, each given its
        // index. With 5 pooled and 2 data, rows 2–4 are hidden. Equal counts take the else branch
        // with an empty loop.
        if (m_basePropertyItems.Count < propertyDatas.Count)
        {
            for (int i = m_basePropertyItems.Count, length = propertyDatas.Count; i < length; i++)
            {
                GameObject gameObject;
                if (m_isShort)
                {
                    gameObject = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/BasePropertyItem_Short", m_table.gameObject);
                }
                else
                {
                    gameObject = PubMethod.GetInstanceGObyPath("PlayerSys/PlayerFashionSys/BasePropertyItem", m_table.gameObject);
                }

                BasePropertyItem item = new BasePropertyItem(gameObject, i, m_callback);
                // New rows get the current lock flag here; the value-change flag is applied in the
                // fill loop below.
                item.ShowLock(m_showLock);
                m_basePropertyItems.Add(item);
            }
        }
        else
        {
            for (int i = propertyDatas.Count, length = m_basePropertyItems.Count; i < length; i++)
            {
                m_basePropertyItems[i].Show(false);
            }
        }

        for (int i = 0, length = propertyDatas.Count; i < length; i++)
        {
            // Rows in use are re-shown because an earlier Refresh may have hidden them.
            m_basePropertyItems[i].Show(true);
            m_basePropertyItems[i].Refresh(propertyDatas[i]);
            m_basePropertyItems[i].ShowValueChange(m_showValueChange);
            if (m_showValueChange)
            {
                m_basePropertyItems[i].SetValueChange(propertyDatas[i].ValueChange);
            }
        }

        // Runs after rows are shown or hidden, so the layout matches the current row count.
        m_table.Reposition();
    }

    public void ShowLock(bool show)
    {
        m_showLock = show;
        for (int i = 0; i < m_basePropertyItems.Count; i++)
        {
            m_basePropertyItems[i].ShowLock(show);
        }
    }

    public void ShowValueChange(bool show)
    {
        m_showValueChange = show;
        for (int i = 0; i < m_basePropertyItems.Count; i++)
        {
            m_basePropertyItems[i].ShowValueChange(show);
        }
    }

    /// <summary>
    /// Compares pool positions with lockList: {0,2} locks the first and third rows and unlocks
    /// every other row. m_showLock is not changed.
    /// </summary>
    public void SetLock(List<int> lockList)
    {
        for (int i = 0; i < m_basePropertyItems.Count; i++)
        {
            m_basePropertyItems[i].SetLock(lockList.Contains(i));
        }
    }

    public void PlayParticle()
    {
        for (int i = 0; i < m_basePropertyItems.Count; i++)
        {
            m_basePropertyItems[i].PlayParticle();
        }
    }

    /// <summary>
    /// Calls Destroy on each row wrapper and clears the pool; the list GameObject itself is left in
    /// place.
    /// </summary>
    public void Destroy()
    {
        m_gameObject = null;
        m_callback = null;
        m_table = null;

        if (m_basePropertyItems != null)
        {
            for (int i = 0; i < m_basePropertyItems.Count; i++)
            {
                m_basePropertyItems[i].Destroy();
            }
            m_basePropertyItems.Clear();
            m_basePropertyItems = null;
        }
    }
}
