/*
 * Runs a sale dialog: the constructor finds child widgets under the given root and wires both
 * close buttons and the sale button to one callback, passing false for close and true for sale.
 * Show fills a scrolling grid with one item view per data entry, then sets the coin label. Item
 * views are reused across calls. Pressing an item shows its tips and releasing hides them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SaleMoneyItemDialogUI
{
    const int m_maxCount = 5;
    GameObject m_root;
    GameObject m_boxGo;
    GameObject m_scrollGO;
    GameObject m_itemPrefab;
    UIScrollView m_scrollView;
    UIGrid m_grid;
    List<ItemNormalUI> m_boxUIList;
    Action<bool> m_callBack;
    UILabel m_saleLabel;

    public SaleMoneyItemDialogUI(GameObject boxGO, GameObject itemPrefab, Action<bool> callBack)
    {
        m_root = boxGO;
        m_itemPrefab = itemPrefab;
        m_callBack = callBack;

        m_scrollGO = TGCommonFunc.GetGameObjectByName(m_root, "RewardsList");
        m_scrollView = m_scrollGO.GetComponent<UIScrollView>();
        m_grid = m_scrollGO.GetComponent<UIGrid>();
        m_boxUIList = new List<ItemNormalUI>();

        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_root, "Button_Close");
        TGCommonFunc.AddBtnMsg(closeBtn, OnClose);

        GameObject closeBg = TGCommonFunc.GetGameObjectByName(m_root, "Btn_CloseBg");
        TGCommonFunc.AddBtnMsg(closeBg, OnClose);

        GameObject saleBtn = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_BtnSale");
        TGCommonFunc.AddBtnMsg(saleBtn, OnSale);

        m_saleLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_SaleCoin");
    }

    public void Show(List<ItemNormalData> dialogDataList, int saleCoin)
    {
        m_root.SetActive(true);

        int i = 0;
        // With more than five entries (say six), the list overflows the visible area, so after
        // layout the view scrolls to bring the first item into view.
        bool needShowFirst = dialogDataList.Count > m_maxCount;

        for (i = 0; i < dialogDataList.Count; i++)
        {
            ItemNormalData data = dialogDataList[i];

            // Views only grow; press and release handlers are attached once, when a view is
            // created, so a reused view never gets duplicate handlers.
            if (i >= m_boxUIList.Count)
            {
                ItemNormalUI newUI = new ItemNormalUI(PubMethod.GetInstanceGobyPrefab(m_itemPrefab, m_scrollGO));
                m_boxUIList.Add(newUI);
                TGCommonFunc.AddBtnMsg(newUI.BoxGO, showTips, UIButtonMsg.Trigger.OnPress);
                TGCommonFunc.AddBtnMsg(newUI.BoxGO, hideTips, UIButtonMsg.Trigger.OnRelease);
            }

            m_boxUIList[i].Show(data);
        }

        // i continues from the data count, so spare views from an earlier, longer list stay in the
        // list but are hidden.
        for (; i < m_boxUIList.Count; i++)
        {
            m_boxUIList[i].Hide();
        }

        m_grid.repositionNow = true;
        // Runs after the grid lays out, so the scroll reset sees final positions; each Show
        // replaces the previous handler.
        m_grid.onReposition = () =>
        {
            m_scrollView.ResetPosition();
            if (needShowFirst)
            {
                m_scrollView.ShowSpecialOne(m_boxUIList[0].BoxGO);
            }
        };

        m_saleLabel.text = saleCoin.ToString();
    }

    public void Destroy()
    {
        if (m_root != null)
        {
            m_root.SetActive(false);
            MonoBehaviour.Destroy(m_root);
        }
    }

    void OnClose(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack(false);
        }
    }

    void OnSale(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack(true);
        }
    }

    void showTips(GameObject btn)
    {
        // Matches the pressed object by reference to find its data; if nothing matches, no tips
        // are shown.
        for (int i = 0; i < m_boxUIList.Count; i++)
        {
            if (m_boxUIList[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(m_root, m_boxUIList[i].DialogData, btn.transform.position);
                break;
            }
        }
    }

    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
}
