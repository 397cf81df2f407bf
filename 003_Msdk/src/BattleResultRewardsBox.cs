/*
 * Shows battle rewards as items in a grid under the parent's "Items" child, which must carry
 * UIGrid and UIScrollView. SetFieldWinResult is a coroutine that instantiates and shows one reward
 * item per frame and then waits before calling finishCall. Pressing an item shows its tip, and
 * releasing hides it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BattleResultRewardsBox
{
    private GameObject m_itemParent;
    private UIGrid m_grid;
    private UIScrollView m_scrollView;
    public List<ItemNormalUI> m_items;
    private GameObject m_parent;
    public BattleResultRewardsBox(GameObject parent)
    {
        m_parent = parent;
        m_itemParent = TGCommonFunc.GetGameObjectByName(parent, "Items");
        m_grid = m_itemParent.GetComponent<UIGrid>();
        m_scrollView = m_itemParent.GetComponent<UIScrollView>();
        m_items = new List<ItemNormalUI>();
    }

    public void HideAll()
    {
        for (int i = 0; i < m_items.Count; i++)
        {
            m_items[i].Hide();
        }
    }

    public IEnumerator SetFieldWinResult(List<ItemNormalData> rewardDataList, bool leadLevelUp, System.Action finishCall, bool isDouble)
    {
        // Because the list is emptied first, every reward gets a newly instantiated item.
        m_items.Clear();
        for (int i = 0; i < rewardDataList.Count; i++)
        {
            if (m_items.Count <= i)
            {
                GameObject itemGo = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", m_itemParent);
                if (itemGo != null)
                {
                    // Items are named by their index in the reward list.
                    itemGo.name = i.ToString();
                    GameObject tips = TGCommonFunc.GetGameObjectByName(itemGo, "DoubleTips");
                    // The double badge sits at the item's corner (28, 28) and is shown only when
                    // the rewards are doubled.
                    tips.transform.localPosition = new Vector3(28, 28, 0); tips.transform.localScale = Vector3.one;
                    tips.SetActive(isDouble);
                    TGCommonFunc.AddBtnMsg(itemGo, OnItemPressed, UIButtonMsg.Trigger.OnPress, AudioType.None);
                    TGCommonFunc.AddBtnMsg(itemGo, OnItemRelease, UIButtonMsg.Trigger.OnRelease, AudioType.None);
                    ItemNormalUI itemUI = new ItemNormalUI(itemGo);
                    m_items.Add(itemUI);
                }
            }

            m_items[i].Show(rewardDataList[i]);
            // The grid and scroll view are re-laid out after each item, then the coroutine waits
            // one frame.
            m_grid.repositionNow = true;
            m_scrollView.ResetPosition();
            yield return 1;
        }
        // Waits 0.7 s when the leader levelled up, otherwise 0.4 s.
        yield return new WaitForSeconds(leadLevelUp ? 0.7f : 0.4f);
        if (null != finishCall)
            finishCall();
    }

    private void OnItemPressed(GameObject go)
    {
        for (int i = 0; i < m_items.Count; i++)
        {
            // Finds the item whose root object was pressed and shows its tip at the press
            // position.
            if (m_items[i].BoxGO == go)
            {
                CommonTipsManager.getInstance().showTips(m_parent, m_items[i].DialogData,go.transform.position, Vector3.zero);
                break;
            }
        }
    }

    private void OnItemRelease(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }
}
