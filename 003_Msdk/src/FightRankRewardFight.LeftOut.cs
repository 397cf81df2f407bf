/*
 * A fight-reward row that shows the fight value needed for its goal, a pooled grid of reward items
 * and one status image. The stored data and the derived fight value are exposed through read-only
 * properties.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightRankRewardFight
{
    public GameObject gameObject;

    private UILabel Label_Top;
    private UILabel Label_Bottom;
    private GameObject ItemGrid;
    private UIGrid Grid_ItemGrid;
    private UITexture Texture_Fetch;

    private List<ItemNormalUI> itemNormalUis;

    private FightRankRewardData data;
    public FightRankRewardData Data
    {
        get { return data; }
    }

    private int fightValueNeeded;
    public int FightValueNeeded
    {
        get { return fightValueNeeded; }
    }

    private bool fetched;
    public bool Fetched
    {
        get { return fetched; }
    }

    public FightRankRewardFight(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/RewardItem_Fight", parent);

        Label_Top = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Top");
        Label_Bottom = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Bottom");
        ItemGrid = TGCommonFunc.GetGameObjectByName(gameObject, "ItemGrid");
        Grid_ItemGrid = ItemGrid.GetComponent<UIGrid>();
        Texture_Fetch = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Fetch");

        itemNormalUis = new List<ItemNormalUI>();
    }

    /// <summary>
    /// The data is stored even when null, so Data can become null while the labels keep their old
    /// text.
    /// </summary>
    public void SetData(FightRankRewardData data)
    {
        this.data = data;
        if (data != null)
        {
            Label_Top.gameObject.SetActive(false);
            Label_Bottom.gameObject.SetActive(true);

            // The goal is turned into the required fight value by getFightingForRank. That value,
            // not the goal, is shown in Label_Bottom.
            fightValueNeeded = EldaRaCore.GetIntance().getFightingForRank(data.goal);
            Label_Bottom.text = "战力值：" + fightValueNeeded;

            int i = 0;
            // Items are pooled as in the activity row. This row builds item data without the
            // "Plan1" option.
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

                ItemNormalData itemData = PubMethod.GetItemNormalData(data.items[i]);
                itemNormalUis[i].Show(itemData, string.Empty);
                itemNormalUis[i].nameShow = false;
            }

            for (; i < itemNormalUis.Count; i++)
            {
                itemNormalUis[i].Hide();
            }

            Grid_ItemGrid.Reposition();
        }
    }

    /// <summary>
    /// Only state 2 marks the row as fetched. State 0 loads the "mubiao" image, and any other value
    /// loads "lingqu", so state 1 shows "lingqu".
    /// </summary>
    public void SetState(byte state)
    {
        fetched = state == 2;
        Texture_Fetch.gameObject.SetActive(!fetched);
        if (fetched)
        {
            // A claimed row hides the goal/claim image instead of keeping the old one.
            return;
        }
        string imageName = state == 0 ? "mubiao" : "lingqu";
        PubMethod.SetUITexture(Texture_Fetch, imageName);
    }

    /// <summary>
    /// The tip is shown only for the pooled item whose BoxGO is the pressed object.
    /// </summary>
    private void ShowTips(GameObject btn)
    {
        for (int i = 0; i < itemNormalUis.Count; i++)
        {
            if (itemNormalUis[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), 
                    itemNormalUis[i].DialogData, btn.transform.position, Vector3.zero,true,string.Empty,0);
            }
        }
    }

    private void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
}
