/*
 * Builds the single-chest popup under the UI camera, finds its child widgets by name, and wires
 * the back button to the callback's OnSigleBoxBack. SetData pushes the diamond count, chest state,
 * times label, bottom-button costs and button visibility into the child views in one call.
 * SetRewardList fills a pool of reward item views that is reused between calls, and each item
 * shows a tip while pressed and hides it on release.
 */
using System.Collections.Generic;
using static GameClient;
using ProtoTable;
using UnityEngine;

public class HeroLegendSingleBoxUI
{
    public GameObject m_root;

    private GameObject Btn_Back;
    private HeroLegendBoxDiamondUI m_diamondUi;
    private GameObject Rewards;
    private UIGrid Grid_Rewards;
    private UILabel Label_Times;
    private HeroLegendBoxBottomBtnsUI m_bottomBtnsUi;

    private List<ItemNormalUI> m_itemNormalUiList;
    private HeroLegendBoxUI m_boxUi;

    public HeroLegendSingleBoxUI(IHeroLegendSysCallback callback)
    {
        // The callback is shared with the diamond view and the bottom-button view. The "Rewards"
        // child must carry a UIGrid.
        m_root = PubMethod.GetInstanceGObyPath("HeroLegendSys/HeroLegendSingleBox", EldaRaCore.GetIntance().GetUICameraGO());

        Btn_Back = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Back");
        m_diamondUi = new HeroLegendBoxDiamondUI(TGCommonFunc.GetGameObjectByName(m_root, "Diamond"), callback);
        Rewards = TGCommonFunc.GetGameObjectByName(m_root, "Rewards");
        Grid_Rewards = Rewards.GetComponent<UIGrid>();
        Label_Times = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Times");
        m_bottomBtnsUi = new HeroLegendBoxBottomBtnsUI(TGCommonFunc.GetGameObjectByName(m_root, "Bottom_Btns"), callback);
        m_boxUi = new HeroLegendBoxUI(TGCommonFunc.GetGameObjectByName(m_root, "Sprite_Chest"));

        m_itemNormalUiList = new List<ItemNormalUI>();

        TGCommonFunc.AddBtnMsg(Btn_Back, (GameObject _g) =>
        {
            callback.OnSigleBoxBack();
        });
    }

    public GameObject gameObject
    {
        get { return m_root; }
    }

    public void Destroy()
    {
        // Destroys the root and all child widgets; the references to the sub-views are kept.
        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    public void Enable(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }

    public void SetData(SGeneralStoryData data, int diamond, int index, List<string> costStrList, bool enableBottomBtns)
    {
        SetDiamond(diamond);
        SetStoryData(data, index);
        SetBottomBtnsCost(costStrList);
        ShowBottomBtns(enableBottomBtns);
    }

    public void SetRewardList(List<PlayerReward> rewardsData)
    {
        if (rewardsData != null)
        {
            // The pool only grows: showing 3 rewards and then 2 hides the third item rather than
            // destroying it. A null list leaves the view unchanged.
            int i = 0;
            for (; i < rewardsData.Count; i++)
            {
                // A new item is created only when i equals the pool size, so the pool has no gaps
                // and each item gets its press and release handlers exactly once.
                if (m_itemNormalUiList.Count == i)
                {
                    GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Rewards);
                    ItemNormalUI itemUI = new ItemNormalUI(go);
                    m_itemNormalUiList.Add(itemUI);
                    TGCommonFunc.AddBtnMsg(go, ShowTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(go, HideTips, UIButtonMsg.Trigger.OnRelease);
                }
                m_itemNormalUiList[i].Show(PubMethod.GetItemNormalData(rewardsData[i]), string.Empty);
                m_itemNormalUiList[i].nameAndCountShow = false;
            }
            for (; i < m_itemNormalUiList.Count; i++)
            {
                m_itemNormalUiList[i].Hide();
            }
            // Forces the grid to lay its items out again after the number shown has changed.
            Grid_Rewards.repositionNow = true;
        }
    }

    public void SetDiamond(int diamond)
    {
        m_diamondUi.SetDiamond(diamond);
    }

    public void SetStoryData(SGeneralStoryData data, int index)
    {
        // The index goes to the bottom buttons, while the chest state and the times text come from
        // HeroLegendSys.
        m_bottomBtnsUi.SetIndex(index);
        m_boxUi.SetData(HeroLegendSys.GetBoxState(data));
        Label_Times.text = HeroLegendSys.GetTimesStr(data);
    }

    public void SetBottomBtnsCost(List<string> costStrList)
    {
        m_bottomBtnsUi.SetCost(costStrList);
    }

    public void ShowBottomBtns(bool enable)
    {
        m_bottomBtnsUi.Enable(enable);
    }

    private void ShowTips(GameObject btn)
    {
        // Shows the tip for the item whose BoxGO is the pressed object; if no item matches,
        // nothing is shown.
        for (int i = 0; i < m_itemNormalUiList.Count; i++)
        {
            if (m_itemNormalUiList[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(m_root, m_itemNormalUiList[i].DialogData, m_itemNormalUiList[i].BoxGO, CommonTipsDesc.eShowMode.SI_UNIQUE);
            }
        }
    }

    private void HideTips(GameObject btn)
    {
        // Hides the current tip whichever item was released.
        CommonTipsManager.getInstance().hideTips();
    }
}
