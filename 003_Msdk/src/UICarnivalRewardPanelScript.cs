/*
 * Shows the global carnival reward: a progress bar of current points against maxPoint, marker
 * triangles at evenly spaced checkpoints, and one reward item per checkItems entry. Each item is
 * overlaid with a mark when it is claimable or a lock when it is not yet reached. setData stores
 * the config and calls refresh. refresh overwrites the checkpoints, sets the claim button, and
 * then rebuilds the markers and items. The claim button sends a GM command and passes the
 * claimable items to the manager.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

public class UICarnivalRewardPanelScript
{
    public GameObject gameObject;

    private UILabel Label_Countdown;
    private UILabel Label_TipsTitle;
    private UILabel Label_Tips;
    private UISprite Sprite_Complete;
    private UIButton Button_GetReward;

    private GameObject Table_Items;
    private UIProgressBar SpriteProgress;
    private GameObject Con_Triangle;

    private UISprite Sprite_Lock;
    private UISprite Sprite_Mark;
    private UISprite Sprite_Bubble;

    /// <summary>
    /// Config set by setData; refresh overwrites its checkPoint values in place.
    /// </summary>
    private CarnivalConfigData data;
    /// <summary>
    /// Current points divided by maxPoint; this drives the bar, its percent label and every
    /// reached-checkpoint test.
    /// </summary>
    private float currentProgress = 0;
    /// <summary>
    /// Item data in the same index order as the item objects in Table_Items, so showTips can map a
    /// pressed child index to its data.
    /// </summary>
    private List<ItemNormalData> items;
    /// <summary>
    /// The subset of items that are reached and at an index of at least getRewardNum; the claim
    /// button passes this subset to the manager.
    /// </summary>
    private List<ItemNormalData> getItems;

    public UICarnivalRewardPanelScript(GameObject parent)
    {
        init(parent);
    }

    private void init(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGobyPrefab(CarnivalSysManager.getInstance().prefabGoDict["CarnivalSys/CarnivalRewardPanel"], parent);
        Label_Countdown = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Countdown");
        Label_TipsTitle = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TipsTitle");
        Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Tips");
        Button_GetReward = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_GetReward");

        Table_Items = TGCommonFunc.GetGameObjectByName(gameObject, "Table_Items");
        SpriteProgress = TGCommonFunc.GetComponentByName<UIProgressBar>(gameObject, "SpriteProgress");
        Con_Triangle = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Triangle");

        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Complete");
        Sprite_Lock = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Lock");
        Sprite_Mark = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Mark");
        Sprite_Bubble = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Bubble");

        TGCommonFunc.AddBtnMsg(Button_GetReward.gameObject, buttonClick);
    }
    /// <summary>
    /// An empty countdown when getRewardTime is 0; otherwise the formatted time followed by the
    /// fixed suffix.
    /// </summary>
    public void update()
    {
        if (CarnivalSysManager.getInstance().getRewardTime == 0)
        {
            Label_Countdown.text = string.Empty;
        }
        else
        {
            Label_Countdown.text = PubMethod.GetTimeDesBySeconds(CarnivalSysManager.getInstance().getRewardTime) + "后可领取";
        }
    }

    private void buttonClick(GameObject btn)
    {
        // Does nothing unless globalRewardFlag is positive; then it sends the GM command and
        // stores the getItems list built by the last showItems.
        if (CarnivalSysManager.getInstance().globalRewardFlag > 0)
        {
            EldaRaCore.HandleGMCmd("carnivalGetGlobalAward");
            CarnivalSysManager.getInstance().CurrentItems = getItems;
        }
    }

    /// <summary>
    /// Finds the pressed object's child index under Table_Items and shows the tip for items at that
    /// index, relying on both having the same order.
    /// </summary>
    private void showTips(GameObject btn)
    {
        for (int i = 0; i < Table_Items.transform.childCount; i++)
        {
            if (Table_Items.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(this.gameObject, items[i], btn);
                break;
            }
        }
    }

    private void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void setData(CarnivalConfigData _data)
    {
        data = _data;
        refresh();
    }

    /// <summary>
    /// Checkpoints are rewritten before the button state and items are computed, because both
    /// compare progress against checkPoint values.
    /// </summary>
    public void refresh()
    {
        Label_TipsTitle.text = data.title;
        Label_Tips.text = data.description.Replace("|","\n");

        int point = CarnivalSysManager.getInstance().getCurrentPoint();
        currentProgress = point / data.maxPoint;
        for (int i = 0; i < data.checkPoint.Count; i++)
        {
            // Config checkpoints are replaced by even integer splits of maxPoint; for example,
            // maxPoint 300 with 3 entries gives 100, 200, 300.
            data.checkPoint[i] = (i + 1) * (int)data.maxPoint / data.checkPoint.Count;
        }

        // Once the reward has been taken, the claim button is hidden and the complete sprite is
        // shown in its place.
        if (CarnivalSysManager.getInstance().hadGetReward)
        {
            Button_GetReward.gameObject.SetActive(false);
            Sprite_Complete.gameObject.SetActive(true);
        }
        else
        {
            Button_GetReward.gameObject.SetActive(true);
            Sprite_Complete.gameObject.SetActive(false);
            Button_GetReward.gameObject.GetComponentInChildren<UILabel>().text = "领 取";
        }
        if (Button_GetReward.gameObject.activeSelf)
        {
            // The button is enabled only when progress reaches the first checkpoint's share and
            // globalRewardFlag is positive; with 300 and 100, progress must reach 100/300. An
            // empty checkPoint list makes the [0] index throw.
            bool isEnable = currentProgress >= (data.checkPoint[0] / data.maxPoint);
            if (CarnivalSysManager.getInstance().globalRewardFlag > 0 && isEnable)
            {
                Button_GetReward.gameObject.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                Button_GetReward.gameObject.GetComponent<UIButton>().isEnabled = false;
            }
        }
        SpriteProgress.value = currentProgress;
        // The percent is truncated, not rounded: progress 0.456 shows as 45%.
        SpriteProgress.GetComponentInChildren<UILabel>().text = ((int)(currentProgress * 100)).ToString() + "%";
        showTriangles();
        showItems();
    }

    private void showTriangles()
    {
        for (int i = 0; i < Con_Triangle.transform.childCount; i++)
        {
            Object.Destroy(Con_Triangle.transform.GetChild(i).gameObject);
        }
        float width = SpriteProgress.gameObject.GetComponent<UISprite>().width;
        for (int i = 0; i < data.checkPoint.Count; i++)
        {
            GameObject tempgo = PubMethod.GetInstanceGobyPrefab(CarnivalSysManager.getInstance().prefabGoDict["CarnivalSys/ProgressTriangle"], Con_Triangle);
            tempgo.GetComponentInChildren<UILabel>().gameObject.SetActive(false);
            // Each marker gets its own clone of the template bubble, reparented under it, while
            // the marker's own label stays hidden.
            GameObject go_0 = Object.Instantiate(Sprite_Bubble.gameObject) as GameObject;
            // The bubble shows each checkpoint's integer percentage; with 3 checkpoints this gives
            // 33, 66 and 100.
            go_0.GetComponentInChildren<UILabel>().text = (100 * (i+1) / data.checkPoint.Count).ToString();
            // Markers use a fixed 110-unit spacing starting at x 143, independent of the bar's
            // size.
            tempgo.transform.localPosition = new Vector3(143 + i * 110, 22, 0);
            go_0.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(0, 9, 0);
            go_0.transform.parent = tempgo.transform;
            go_0.transform.localScale = new Vector3(1, 1, 1);
            go_0.transform.localPosition = new Vector3(0, 2, 0);
        }
    }

    private void showItems()
    {
        for (int i = 0; i < Table_Items.transform.childCount; i++)
        {
            Object.Destroy(Table_Items.transform.GetChild(i).gameObject);
        }
        if (items == null)
        {
            items = new List<ItemNormalData>();
        }
        if (getItems == null)
        {
            getItems = new List<ItemNormalData>();
        }
        items.Clear();
        getItems.Clear();
        // Each checkItems entry indexes checkPoint[i], so checkItems must not be longer than
        // checkPoint.
        for (int i = 0; i < data.checkItems.Count; i++)
        {
            GameObject obj = PubMethod.GetInstanceGobyPrefab(CarnivalSysManager.getInstance().prefabGoDict["SharePrefab/RewardItemPrefab"], Table_Items);
            // Each item object is named after its index.
            obj.name = i.ToString();
            obj.transform.localPosition = new Vector3(i * 110 + 40, -20, 0);
            ItemNormalUI itemUI = new ItemNormalUI(obj);
            // An item counts as reached when progress is at least its checkpoint's share of
            // maxPoint.
            bool isShow = currentProgress >= (data.checkPoint[i] / data.maxPoint);
            ItemNormalData temp = PubMethod.GetItemNormalData(data.checkItems[i], false);
            // A reached item with an index of at least getRewardNum gets the mark and goes into
            // getItems; a reached item below that index gets no overlay.
            if (isShow && i >= CarnivalSysManager.getInstance().getRewardNum)
            {
                getItems.Add(temp);
                GameObject go_0 = Object.Instantiate(Sprite_Mark.gameObject) as GameObject;
                go_0.transform.parent = obj.transform;
                go_0.transform.localScale = new Vector3(1, 1, 1);
                go_0.transform.localPosition = new Vector3(-30, -30, 0);
            }
            else if (!isShow)
            {
                // Unreached items get a clone of the lock sprite at the same corner offset as the
                // mark.
                GameObject go_0 = Object.Instantiate(Sprite_Lock.gameObject) as GameObject;
                go_0.transform.parent = obj.transform;
                go_0.transform.localScale = new Vector3(1, 1, 1);
                go_0.transform.localPosition = new Vector3(-30, -30, 0);
            }
            items.Add(temp);
            itemUI.Show(temp, string.Empty);
            itemUI.nameShow = false;
            // Pressing an item shows its tip, and releasing it hides the tip.
            TGCommonFunc.AddBtnMsg(obj, showTips, UIButtonMsg.Trigger.OnPress);
            TGCommonFunc.AddBtnMsg(obj, hideTips, UIButtonMsg.Trigger.OnRelease);
        }
    }
}
