/*
 * Shows the reward list for a finished level, with one pooled item per reward, press-and-hold
 * tooltips, a tips label and a next button. The button's label and the box tab change depending on
 * whether a chest step comes next. SetData reads the double-reward flag for the current scene,
 * then clears the stored scene id to -1, so only the first SetData after a scene gets the real
 * flag.
 */
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

public class HeroLegendLevelRewardUI
{
    public GameObject m_root;
    private GameObject Btn_Next;
    private UILabel Label_Tips;
    private GameObject Items;
    private UIScrollView ScrollView_Items;
    private UIGrid Grid_Items;
    private List<ItemNormalUI> m_itemNormalUiList;
    private GameObject Sprite_Tab1;
    private UILabel Label_Btn_Next;

    public HeroLegendLevelRewardUI(IHeroLegendSysCallback callback)
    {
        m_root = PubMethod.GetInstanceGObyPath("HeroLegendSys/HeroLegendLevelReward", EldaRaCore.GetIntance().GetUICameraGO());
        Btn_Next = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Next");
        Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Tips");
        Items = TGCommonFunc.GetGameObjectByName(m_root, "Items");
        ScrollView_Items = Items.GetComponent<UIScrollView>();
        Grid_Items = Items.GetComponent<UIGrid>();
        m_itemNormalUiList = new List<ItemNormalUI>();
        Sprite_Tab1 = TGCommonFunc.GetGameObjectByName(m_root, "Sprite_Tab1");
        Label_Btn_Next = TGCommonFunc.GetComponentByName<UILabel>(Btn_Next, "Label");

        TGCommonFunc.AddBtnMsg(Btn_Next, (GameObject gg) => callback.OnLevelRewardNext());
    }
    public GameObject gameObject { get { return m_root; } }

    public void SetData(List<PlayerReward> rewardsData, string tips)
    {
        // The flag has to be read before the reset below, because that reset is the only thing
        // that consumes the scene id.
        bool isDouble = EldaRaCore.GetIntance().GetDataMgr().CheckSetDouble(
                                (byte)EldaRaCore.GetIntance().GetDataMgr().m_currSceneType,
                                EldaRaCore.GetIntance().GetDataMgr().m_currSceneDataId);
        EldaRaCore.GetIntance().GetDataMgr().m_currSceneDataId = -1;
        // A null reward list leaves the items as they were and updates only the tips text.
        if (rewardsData != null)
        {
            int i = 0;
            for (; i < rewardsData.Count; ++i)
            {
                // An item is created only when the pool runs short. Its tooltip handlers are added
                // at creation, so reused items are not bound a second time.
                if (m_itemNormalUiList.Count == i)
                {
                    var itemGo = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Items);
                    var itemUi = new ItemNormalUI(itemGo);
                    m_itemNormalUiList.Add(itemUi);
                    // Pressing an item shows its tooltip and releasing it hides the tooltip again.
                    TGCommonFunc.AddBtnMsg(itemGo, ShowTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(itemGo, HideTips, UIButtonMsg.Trigger.OnRelease);
                }
                m_itemNormalUiList[i].ShowDoubleTips(isDouble);
                m_itemNormalUiList[i].Show(PubMethod.GetItemNormalData(rewardsData[i], false, "Plan1"), string.Empty);
                m_itemNormalUiList[i].nameShow = false;
            }
            // Items left over from a longer earlier list are hidden rather than destroyed.
            for (; i < m_itemNormalUiList.Count; ++i)
            {
                m_itemNormalUiList[i].Hide();
            }
            Grid_Items.repositionNow = true;
            Grid_Items.onReposition = new UIGrid.OnReposition(ScrollView_Items.ResetPosition);
        }
        Label_Tips.text = tips;
    }

    public void SetHasBoxTab(bool has)
    {
        Sprite_Tab1.SetActive(has);
        // Shows "下一步" when a chest tab follows, and "完成" otherwise.
        Label_Btn_Next.text = has ? "下一步" : "完成";
    }

    public void Destroy()
    {
        if (m_itemNormalUiList != null)
        {
            // The item wrappers are only dropped here, and their objects are destroyed along with
            // the root because they sit under Items.
            m_itemNormalUiList.Clear();
            m_itemNormalUiList = null;
        }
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
    private void ShowTips(GameObject btn)
    {
        for (int i = 0; i < m_itemNormalUiList.Count; ++i)
        {
            // The pressed object is matched against each item's BoxGO to find the item whose
            // tooltip should be shown.
            if (m_itemNormalUiList[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(m_root, m_itemNormalUiList[i].DialogData, m_itemNormalUiList[i].BoxGO);
            }
        }
    }
    private void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
}
