/*
 * One row of the activity reward list: a rank badge and a reusable grid of reward items. Pressing
 * an item shows its tip and releasing hides it.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightRankRewardActivity
{
    public GameObject gameObject;

    private UISprite Sprite_Rank;
    private UILabel Label_Rank;
    private GameObject ItemGrid;
    private UIGrid Grid_ItemGrid;

    private List<ItemNormalUI> itemNormalUis;

    public FightRankRewardActivity(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/RewardItem_Activity", parent);

        Sprite_Rank = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Rank");
        Label_Rank = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Rank");
        ItemGrid = TGCommonFunc.GetGameObjectByName(gameObject, "ItemGrid");
        Grid_ItemGrid = ItemGrid.GetComponent<UIGrid>();

        itemNormalUis = new List<ItemNormalUI>();
    }

    /// <summary>
    /// A null data argument changes nothing; data.items must be non-null.
    /// </summary>
    public void SetData(FightRankRewardData data)
    {
        if (data != null)
        {
            // Ranks 1 to 3 show the "ranking_no" sprite, for example goal 3 uses "ranking_no3".
            // Other ranks are shown as text.
            bool showSprite = data.goal > 0 && data.goal <= 3;
            Label_Rank.gameObject.SetActive(!showSprite);
            Sprite_Rank.gameObject.SetActive(showSprite);
            if (showSprite)
            {
                Sprite_Rank.spriteName = "ranking_no" + data.goal;
            }
            else
            {
                Label_Rank.text = data.goal.ToString();
            }

            int i = 0;
            // The item views are pooled. A view is created only when the index reaches the pool
            // size. Press and release handlers are attached once, at creation, so reuse does not
            // add more handlers.
            for (; i < data.items.Count; i++)
            {
                if (i == itemNormalUis.Count)
                {
                    GameObject itemGO = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", ItemGrid);
                    ItemNormalUI itemNormalUI = new ItemNormalUI(itemGO);

                    TGCommonFunc.AddBtnMsg(itemGO, ShowTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(itemGO, HideTips, UIButtonMsg.Trigger.OnRelease);

                    itemNormalUis.Add(itemNormalUI);
                }

                // This row builds its item data with the "Plan1" option.
                ItemNormalData itemData = PubMethod.GetItemNormalData(data.items[i], false, "Plan1");
                itemNormalUis[i].Show(itemData, string.Empty);
                itemNormalUis[i].nameShow = false;
            }

            // Views left over from an earlier, longer item list are hidden, not destroyed. Four
            // pooled views and two items leave views 2 and 3 hidden.
            for (; i < itemNormalUis.Count; i++)
            {
                itemNormalUis[i].Hide();
            }

            Grid_ItemGrid.Reposition();
        }
    }

    /// <summary>
    /// The pressed object is matched to a pooled view through BoxGO, and the tip opens at the
    /// button's position.
    /// </summary>
    private void ShowTips(GameObject btn)
    {
        for (int i = 0; i < itemNormalUis.Count; i++)
        {
            if (itemNormalUis[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(),
                    itemNormalUis[i].DialogData, btn.transform.position,Vector3.zero, true, string.Empty, 0);
            }
        }
    }

    /// <summary>
    /// Any release hides the shared tip, whichever item raised it.
    /// </summary>
    private void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
}
