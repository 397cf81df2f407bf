/*
 * Shows reward items in a popup with a title and a description. The close button, the shelter and
 * the confirm button all just hide it. SetData pools item views the same way the record panel
 * pools rows: it creates items only when more rewards arrive than exist, and it hides the surplus.
 * Pressing an item shows its tip at the item's position, and releasing hides it.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

namespace PVPNew
{
    public class RewardPanel
    {
        GameObject m_root;
        UILabel m_title;
        UILabel m_describe;

        GameObject m_rewardsGo;
        UIScrollView m_scrollView;
        UIGrid m_grid;
        List<ItemNormalUI> m_rewardBoxs;

        public RewardPanel(GameObject parent)
        {
            m_root = PubMethod.GetInstanceGObyPath("PVPSys_New/Panel_Reward", parent);
            m_title = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Title");
            m_describe = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Describe");

            m_rewardsGo = TGCommonFunc.GetGameObjectByName(m_root, "Rewards");
            m_scrollView = m_rewardsGo.GetComponent<UIScrollView>();
            m_grid = m_rewardsGo.GetComponent<UIGrid>();

            var btnGo = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Close");
            TGCommonFunc.AddBtnMsg(btnGo, go => { Enable(false); });

            btnGo = TGCommonFunc.GetGameObjectByName(m_root, "Shelter");
            TGCommonFunc.AddBtnMsg(btnGo, go => { Enable(false); });

            btnGo = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Confirm");
            TGCommonFunc.AddBtnMsg(btnGo, go => { Enable(false); });

            m_rewardBoxs = new List<ItemNormalUI>();
            Enable(false);
        }

        /// <summary>
        /// An empty rewardDatas list hides every pooled item and leaves the grid empty.
        /// </summary>
        public void SetData(RewardPanelData data)
        {
            Enable(true);

            m_title.text = data.title;
            m_describe.text = data.describe;

            int i = 0;
            for (; i < data.rewardDatas.Count; i++)
            {
                if (i >= m_rewardBoxs.Count)
                {
                    GameObject itemGo = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", m_rewardsGo);
                    itemGo.name = i.ToString();
                    ItemNormalUI rb = new ItemNormalUI(itemGo);
                    m_rewardBoxs.Add(rb);

                    // Press and release handlers are attached only when an item is first created,
                    // so reusing the item does not add them again.
                    TGCommonFunc.AddBtnMsg(itemGo, ShowTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(itemGo, HideTips, UIButtonMsg.Trigger.OnRelease);
                }

                m_rewardBoxs[i].Show(data.rewardDatas[i]);
            }

            for (; i < m_rewardBoxs.Count; i++)
            {
                m_rewardBoxs[i].Hide();
            }

            m_grid.Reposition();
            // Setting repositionNow also asks the grid to lay out again on its next update.
            m_grid.repositionNow = true;
            m_scrollView.ResetPosition();
        }

        public void Enable(bool enable)
        {
            if (m_root != null)
            {
                m_root.SetActive(enable);
            }
        }

        /// <summary>
        /// Searches the pooled boxes for the one whose BoxGO is the pressed object, then shows that
        /// box's DialogData tip under the panel root. If no box matches, nothing is shown.
        /// </summary>
        public void ShowTips(GameObject go)
        {
            for (int i = 0; i < m_rewardBoxs.Count; i++)
            {
                if (m_rewardBoxs[i].BoxGO == go)
                {
                    CommonTipsManager.getInstance().showTips(m_root, m_rewardBoxs[i].DialogData, go.transform.position, Vector3.zero);
                    break;
                }
            }
        }

        /// <summary>
        /// Ignores go and hides whichever tip is showing.
        /// </summary>
        public void HideTips(GameObject go)
        {
            CommonTipsManager.getInstance().hideTips();
        }
    }

    public class RewardPanelData
    {
        public string title;
        public string describe;
        /// <summary>
        /// Starts as an empty list, so a data object with no rewards added still works with
        /// SetData.
        /// </summary>
        public List<ItemNormalData> rewardDatas = new List<ItemNormalData>();
    }
}
