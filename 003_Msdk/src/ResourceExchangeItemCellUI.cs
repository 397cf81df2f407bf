/*
 * Builds one item cell under a parent, fills it with an item's data, and shows the item's tip
 * while the cell is pressed. The constructor instantiates the shared prefab, wraps it in
 * ItemNormalUI and binds press and release handlers; SetData then fills the cell.
 */
using UnityEngine;
using static GameClient;

public class ResourceExchangeItemCellUI
{
    GameObject root;
    //------------------------
    ItemNormalUI m_itemNormalUI;
    
    int index=-1;
    public ResourceExchangeItemCellUI(GameObject parent,int index)
    {
        this.index = index;
        if (root == null)
        {
            root = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", parent);
        }
        root.transform.localScale = Vector3.one * 0.9f;
        m_itemNormalUI = new ItemNormalUI(root);
        UIDragScrollView uiDragScrollView = root.GetComponent<UIDragScrollView>();
        // Dragging the cell scrolls the enclosing RewardList view. If no ancestor has that name,
        // the scroll view is set to null.
        uiDragScrollView.scrollView = GetTopScrollView();

        TGCommonFunc.AddBtnMsg(root, UnShowTip, UIButtonMsg.Trigger.OnRelease);
        TGCommonFunc.AddBtnMsg(root, ShowTip, UIButtonMsg.Trigger.OnPress);
    }

    private void ShowTip(GameObject go)
    {
        // The index starts at -1 and only the constructor sets it, so a tip appears only once a
        // non-negative position has been given.
        if (index >= 0)
        {
            CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_itemNormalUI.DialogData, go, 0);
        }
    }

    private void UnShowTip(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    private UIScrollView GetTopScrollView()
    {
        UIScrollView[] scrollViews = root.GetComponentsInParent<UIScrollView>();
        foreach (UIScrollView scroll in scrollViews)
        {
            if (scroll.name == "RewardList")
            {
                return scroll;
            }
        }
        return null;
    }

    public void SetData(ItemNormalData profile)
    {
        m_itemNormalUI.Show(profile, string.Empty);
    }
}
