/*
 * Shows one exchange entry: its cost items in one grid, its reward items in another, a used/max
 * counter, and a button whose look follows the entry's state_. The parent panel creates it with
 * either constructor and calls SetData per entry. Clicks go through the ResourceExchangeCall it
 * was given, passing the entry's item_sid_. Destroy drops the references and destroys the root
 * object.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using static GameClient;


public class ResourceExchangeItemUI
{
    /// <summary>
    /// Receives the exchange click. Destroy sets it to null, after which clicks do nothing.
    /// </summary>
    ResourceExchangeCall calls;
    GameObject root;
    UIGrid grid_0;
    UIGrid grid_1;
    GameObject btn;
    GameObject Recieved;
    GameObject Btn_Disabled;
    UILabel Label_Description_0;
    UILabel Label_Description_2;
    UILabel Label_Num;


    /// <summary>
    /// Holds the entry last given to SetData. It is null until then, so a click before SetData is
    /// ignored.
    /// </summary>
    SItemExchange profile;

    private List<ResourceExchangeItemCellUI> costItems=new List<ResourceExchangeItemCellUI>();
    private List<ResourceExchangeItemCellUI> rewardItems = new List<ResourceExchangeItemCellUI>();



    /// <summary>
    /// Instantiates the item prefab by path under the parent, then looks up its child widgets by
    /// name.
    /// </summary>
    public ResourceExchangeItemUI(GameObject parent, ResourceExchangeCall calls)
    {
        this.calls = calls;
        if (root == null)
        {
            root = PubMethod.GetInstanceGObyPath("ResourceExchangeSys/ResourceExchangeItem", parent);
        }


        grid_0 = TGCommonFunc.GetComponentByName<UIGrid>(root, "ItemGrid_0");
        grid_1 = TGCommonFunc.GetComponentByName<UIGrid>(root, "ItemGrid_1");
        btn = TGCommonFunc.GetGameObjectByName(root, "Btn");
        Recieved = TGCommonFunc.GetGameObjectByName(root, "Recieved");
        Btn_Disabled = TGCommonFunc.GetGameObjectByName(root, "Btn_Disabled");
        Label_Description_0 = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_Description_0");
        Label_Description_2 = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_Description_2");
        Label_Num = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_Num");


        TGCommonFunc.AddBtnMsg(btn, itemSelect);
    }

    /// <summary>
    /// Clones an already loaded template instead of loading by path, then attaches it under the
    /// parent. The child lookups match the other constructor.
    /// </summary>
    public ResourceExchangeItemUI(GameObject parent, ResourceExchangeCall calls,GameObject temp)
    {
        this.calls = calls;
        if (root == null)
        {
            root = UnityEngine.Object.Instantiate(temp) as GameObject;
        }

        PubMethod.DefineChildPosition(root, parent);


        grid_0 = TGCommonFunc.GetComponentByName<UIGrid>(root, "ItemGrid_0");
        grid_1 = TGCommonFunc.GetComponentByName<UIGrid>(root, "ItemGrid_1");
        btn = TGCommonFunc.GetGameObjectByName(root, "Btn");
        Recieved = TGCommonFunc.GetGameObjectByName(root, "Recieved");
        Btn_Disabled = TGCommonFunc.GetGameObjectByName(root, "Btn_Disabled");
        Label_Description_0 = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_Description_0");
        Label_Description_2 = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_Description_2");
        Label_Num = TGCommonFunc.GetComponentByName<UILabel>(root, "Label_Num");


        TGCommonFunc.AddBtnMsg(btn, itemSelect);
    }

    void itemSelect(GameObject go)
    {
        if (calls != null && profile != null)
        {
            calls.OnClickExchangeBtn(profile.item_sid_);
        }
    }

    /// <summary>
    /// A null profile is ignored and the previous entry stays. Cells are handled per position:
    /// position i reuses the cell at index i when the list already reaches that far; otherwise a
    /// new cell is made in the matching grid.
    /// </summary>
    public void SetData(SItemExchange profile)
    {
        if (profile == null)
            return;
        this.profile = profile;

        List<ItemNormalData> condList = PubMethod.GetItemNormalDataList(profile.cost_items);
        // This reads the first reward element, so reward_items must hold at least one entry or
        // this line throws.
        ERewardType rId = (ERewardType)profile.reward_items[0].reward_type_;
        Int32 rewardId = profile.reward_items[0].reward_id_;
        List<ItemNormalData> rewardsList = PubMethod.GetItemNormalDataList(profile.reward_items);
        System.Text.StringBuilder condText = new System.Text.StringBuilder(string.Empty);
        System.Text.StringBuilder rewardText = new System.Text.StringBuilder(string.Empty);
        // The counter is plain when the entry is used up and wrapped in an NGUI colour tag
        // otherwise. For example, 2 of 5 shows a tagged "2/5", while 5 of 5 shows a plain "5/5".
        if (profile.exchange_times_ >= (Int64)profile.max_times_)
        {
            Label_Num.text = string.Format("{0}/{1}", profile.exchange_times_, profile.max_times_);
        }
        else
        {
            Label_Num.text = string.Format("[5aff7d]{0}/{1}[-]", profile.exchange_times_, profile.max_times_);
        }

        // state_ 0 shows the disabled button, 1 the active exchange button, and any other value
        // the received marker. Exactly one of the three objects is active afterwards.
        if (profile.state_ == 0)
        {
            btn.SetActive(false);
            Recieved.SetActive(false);
            Btn_Disabled.SetActive(true);
        }
        else if (profile.state_ == 1)
        {
            btn.SetActive(true);
            Recieved.SetActive(false);
            Btn_Disabled.SetActive(false);
        }
        else
        {
            btn.SetActive(false);
            Recieved.SetActive(true);
            Btn_Disabled.SetActive(false);
        }
        if (condList != null)
        {
            for (int i = 0; i < condList.Count; i++)
            {
                ResourceExchangeItemCellUI item = null;
                if (i >= costItems.Count)
                {
                    item = new ResourceExchangeItemCellUI(grid_0.gameObject,i);
                }
                else
                {
                    item = costItems[i];
                }
                costItems.Add(item);
                item.SetData(condList[i]);
                // Each cost adds "name*count " to the description, so two cost items give "A*3
                // B*10 " with a trailing space.
                condText.AppendFormat("{0}*{1} ",condList[i].ItemName, condList[i].ItemCount);
            }
        }
        if (rewardsList != null)
        {
            for (int i = 0; i < rewardsList.Count; i++)
            {
                ResourceExchangeItemCellUI item = null;
                if (i >= rewardItems.Count)
                {
                    item = new ResourceExchangeItemCellUI(grid_1.gameObject,i);
                }
                else
                {
                    item = rewardItems[i];
                }
                rewardItems.Add(item);
                item.SetData(rewardsList[i]);
                rewardText.AppendFormat("{0}*{1} ",rewardsList[i].ItemName, rewardsList[i].ItemCount);
            }
        }
        // With a null or empty list, the matching label becomes empty.
        Label_Description_0.text = condText.ToString();
        Label_Description_2.text = rewardText.ToString();
    }

    /// <summary>
    /// Clears every reference and both cell lists, then destroys the root GameObject if one exists.
    /// </summary>
    public void Destroy()
    {
        calls = null;
        grid_0 = null;
        grid_1 = null;
        btn = null;
        Recieved = null;
        Btn_Disabled = null;
        Label_Description_0 = null;
        Label_Description_2 = null;
        Label_Num = null;
        profile = null;

        if (costItems != null)
        {
            for (int i = 0; i < costItems.Count; i++)
            {
                costItems[i] = null;
            }
            costItems.Clear();
            costItems = null;
        }
        if (rewardItems != null)
        {
            for (int i = 0; i < rewardItems.Count; i++)
            {
                rewardItems[i] = null;
            }
            rewardItems.Clear();
            rewardItems = null;
        }


        if (root != null)
        {
            UnityEngine.Object.Destroy(root);
            root = null;
        }
    }

    /// <summary>
    /// Waits one frame so the grids can take their new children. Then it resets the scroll
    /// positions and asks both grids to reposition; each grid object must carry a UIScrollView.
    /// </summary>
    IEnumerator rePos()
    {
        yield return 0;

        if (grid_0 != null)
        {
            grid_0.gameObject.GetComponent<UIScrollView>().ResetPosition();
            grid_0.repositionNow = true;
        }
        if (grid_1 != null)
        {
            grid_1.repositionNow = true;
            grid_1.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }
    }


}
