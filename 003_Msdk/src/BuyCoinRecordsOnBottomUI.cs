/*
 * Shows purchase records in a scrollable grid under a root object that starts hidden.
 * ShowRecordItems resets the scroll view and instantiates one item prefab per record as a child of
 * the grid. It fills in the gold cost and coin gain and picks a crit sprite from the map shared
 * with BuyRecordItemUI. It then asks the grid to lay out its children and reveals the root.
 * Destroy releases the root, after which ShowLastOne does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuyCoinRecordsOnBottomUI
{

    GameObject m_root;
    UIGrid m_recordGrid;
    UIScrollView m_scrowView;

    public BuyCoinRecordsOnBottomUI(GameObject parent)
    {
        m_root = PubMethod.GetInstanceGObyPath("BuyCoinDialog/BuyCoinRecordsOnBottom", parent);
        m_root.SetActive(false);
        m_recordGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_root, "Items");
        // The grid and the scroll view are both read from the same child named "Items".
        m_scrowView = TGCommonFunc.GetComponentByName<UIScrollView>(m_root, "Items");
    }
    public void ShowRecordItems(List<BuyCoinRecordItemData> datas)
    {
        m_scrowView.ResetPosition();
        GameObject ItemOnBottom = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>
            ("BuyCoinDialog/BuyRecordItemOnBottom");

        for (int i = 0; i < datas.Count; i++)
        {
            GameObject go = TGCommonFunc.InstantiatePrefab(ItemOnBottom, m_recordGrid.gameObject);

            UILabel Label_CostGoldNum = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_CostGoldNum");
            Label_CostGoldNum.text = datas[i].m_goldNum.ToString();

            UILabel Label_GainCoinNum = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_GainCoinNum");
            Label_GainCoinNum.text = datas[i].m_coinNum.ToString();

            UISprite Sprite_CritNum = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_CritNum");
            // A crit value with no entry in the map hides the sprite instead of leaving a stale
            // name on it.
            if (BuyRecordItemUI.m_indexToCritNames.ContainsKey(datas[i].m_critNum))
            {
                Sprite_CritNum.spriteName = BuyRecordItemUI.m_indexToCritNames[datas[i].m_critNum];
            }
            else
            {
                Sprite_CritNum.gameObject.SetActive(false);
            }
        }
        // Requested once after the loop, so all new children are laid out together.
        m_recordGrid.repositionNow = true;
        m_root.SetActive(true);
    }

    public void Destroy()
    {
        m_recordGrid = null;
        m_scrowView = null;
        if (m_root != null)
        {
            Object.Destroy(m_root);
            m_root = null;
        }
    }

    public void ShowLastOne()
    {
        // Destroy nulls this field, which makes the call a no-op afterwards.
        if (m_scrowView != null)
        {
            m_scrowView.ShowLastOne(true);
        }
    }
}
