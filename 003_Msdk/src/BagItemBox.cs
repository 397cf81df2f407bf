/*
 * Wraps one reusable bag slot. The constructor looks up the slot's toggle, item display and
 * debris-enough marker once. SetData fills the slot, records its item id and shows it, and HideUI
 * hides it so the slot can be reused later.
 */
using UnityEngine;
using static GameClient;

public class BagItemBoxData
{
    public ItemNormalData ItemNormalData = new ItemNormalData();
    public bool IsDebrisEnough;
    public EItemType type;
}

public class BagItemBox
{
    public BagItemBox(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_toggle = m_boxGO.GetComponent<UIToggle>();
        m_itemNormalBox = new ItemNormalUI(m_boxGO);
        m_debrisEnough = TGCommonFunc.GetGameObjectByName(m_boxGO, m_debrisEnoughName);
    }

    public void SetData(BagItemBoxData boxData)
    {
        m_itemId = boxData.ItemNormalData.ItemId;
        m_itemNormalBox.Show(boxData.ItemNormalData, string.Empty);
        m_debrisEnough.SetActive(boxData.IsDebrisEnough);
        m_boxGO.SetActive(true);
    }

    public bool IsChecked
    {
        get
        {
            return m_toggle.value;
        }
        set
        {
            m_toggle.value = value;
        }
    }

    public int ItemId
    {
        get
        {
            return m_itemId;
        }
    }

    public GameObject BoxGO
    {
        get
        {
            return m_boxGO;
        }
    }

    public void HideUI()
    {
        m_boxGO.SetActive(false);
    }

    private const string m_debrisEnoughName = "Sprite_DebrisEnough";

    private ItemNormalUI m_itemNormalBox;
    private GameObject m_boxGO;
    private UIToggle m_toggle;
    private GameObject m_debrisEnough;
    /// <summary>
    /// Stays -1 until the first SetData call, and afterwards holds the id of the last data shown,
    /// even while the slot is hidden.
    /// </summary>
    private int m_itemId = -1;
}
