/*
 * Drives the carnival reward panel, built from a prefab held in FestiCarnivalSysManager's prefab
 * dictionary. setData stores the config, and refresh rebuilds the panel from it and the manager's
 * state. Refresh covers the title, tips, progress bar, claim button, checkpoint markers and reward
 * items. update refreshes the claim countdown text. Pressing the claim button sends a command and
 * gives the manager the items that showItems last marked as claimable. Pressing and releasing a
 * reward item shows and hides its tips.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;
using ProtoTable;

public class UIFestiCarnivalRewardPanelScript
{
    public GameObject gameObject;

    UILabel Label_Countdown;
    UILabel Label_TipsTitle;
    UILabel Label_Tips;
    UISprite Sprite_Complete;
    UIButton Button_GetReward;
    GameObject Table_Items;
    UIProgressBar SpriteProgress;
    GameObject Con_Triangle;
    UISprite Sprite_Lock;
    UISprite Sprite_Mark;
    UISprite Sprite_Bubble;

    FestiCarnivalConfigData data;
    float currentProgress;
    List<ItemNormalData> items;
    List<ItemNormalData> getItems;

    public UIFestiCarnivalRewardPanelScript(GameObject parent)
    {
        init(parent);

    }

    private void init(GameObject parent)
    {
        gameObject =  PubMethod.GetInstanceGobyPrefab(FestiCarnivalSysManager.getInstance().prefabGoDict["FestiCarnivalSys/FestiCarnivalRewardPanel"] as GameObject, parent);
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
        TGCommonFunc.AddBtnMsg(Button_GetReward.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.AT_Normal);
    }

    public void update()
    {
        // A remaining time of 0 clears the countdown. Any other value shows the formatted seconds
        // followed by a fixed suffix.
        if (FestiCarnivalSysManager.getInstance().getRewardTime == 0)
        {
            Label_Countdown.text = string.Empty;
        }
        else
        {
            Label_Countdown.text = PubMethod.GetTimeDesBySeconds(FestiCarnivalSysManager.getInstance().getRewardTime) + "后可领取";
        }
    }

    private void buttonClick(GameObject btn)
    {
        // The claim goes through only while globalRewardState is positive. Resetting it to 0 first
        // means a second press before the next refresh does nothing.
        if (FestiCarnivalSysManager.getInstance().globalRewardState > 0)
        {
            FestiCarnivalSysManager.getInstance().globalRewardState = 0;
            EldaRaCore.HandleGMCmd("hoildaycarnivalGetGlobalAward");
            // getItems holds the items marked as claimable by the last showItems.
            FestiCarnivalSysManager.getInstance().CurrentItems = getItems;
        }
    }

    private void showTips(GameObject btn)
    {
        // items[i] matches child i because showItems adds exactly one child per entry, in the same
        // order.
        for (int i = 0; i < Table_Items.transform.childCount; i++)
        {
            if (Table_Items.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(gameObject, items[i], btn);
                break;
            }
        }
    }

    private void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void setData(FestiCarnivalConfigData _data)
    {
        data = _data;
        refresh();
    }

    public void refresh()
    {
        Label_TipsTitle.text = data.title;
		// A '|' in the description is shown as a line break.
		Label_Tips.text = data.description.Replace(@"|","\n");

        int currentPoint = FestiCarnivalSysManager.getInstance().getCurrentPoint();
		// Progress is the manager's current points as a share of maxPoint. For example, 30 points
		// of 120 gives 0.25.
		currentProgress = (float)currentPoint/(data.maxPoint);

		// Overwrites the config's checkpoints in place with evenly spaced integer thresholds. For
		// example, maxPoint 120 with four checkpoints gives 30, 60, 90 and 120.
		for(int i = 0; i < data.checkPoint.Count; i ++){
			data.checkPoint[i] = (i+1) * (int)data.maxPoint / (data.checkPoint.Count);
		}
        if (FestiCarnivalSysManager.getInstance().hadGetReward)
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

        if(Button_GetReward.gameObject.activeSelf)
        {
            // The button is enabled only if globalRewardState is positive and progress has reached
            // the first checkpoint's share of maxPoint. With no checkpoints it stays disabled.
            bool isFulFilment = data.checkPoint.Count > 0 && currentProgress >= (data.checkPoint[0] / data.maxPoint );
            if( FestiCarnivalSysManager.getInstance().globalRewardState > 0 && isFulFilment)
            {
                Button_GetReward.gameObject.GetComponent<UIButton>().isEnabled = true;
            }
            else
            {
                Button_GetReward.gameObject.GetComponent<UIButton>().isEnabled = false;
            }
        }

        SpriteProgress.value = currentProgress;
        // The percentage is truncated, so a progress of 0.257 shows as 25%.
        SpriteProgress.GetComponentInChildren<UILabel>().text = ((int)(currentProgress * 100)).ToString() + "%";

        showTriangles();
        showItems();
    }

    /// <summary>
    /// Removes the old markers, then places one triangle per checkpoint, 110 apart, starting at x
    /// 143. A copy of the Sprite_Bubble template is attached to each one.
    /// </summary>
    private void showTriangles()
    {
        for (int i = 0; i < Con_Triangle.transform.childCount; i++)
        {
            GameObject.Destroy(Con_Triangle.transform.GetChild(i).gameObject);
        }

        float pbarWidth = SpriteProgress.gameObject.GetComponent<UISprite>().width;
        for (int i = 0; i < data.checkPoint.Count; i++ )
        {
            GameObject showTriangle = PubMethod.GetInstanceGobyPrefab(FestiCarnivalSysManager.getInstance().prefabGoDict["FestiCarnivalSys/FestiCarnivalProgressTriangle"] as GameObject, Con_Triangle);
            showTriangle.GetComponentInChildren<UILabel>().gameObject.SetActive(false);

            GameObject tempBubble = GameObject.Instantiate(Sprite_Bubble.gameObject) as GameObject;
            // Each bubble shows a whole percentage of the checkpoint count. With three checkpoints
            // the bubbles read 33, 66 and 100.
            tempBubble.GetComponentInChildren<UILabel>().text = (100 * (i + 1) / data.checkPoint.Count).ToString();
            showTriangle.transform.localPosition = new Vector3(143 + 110*i, 22f, 0f);
            tempBubble.GetComponentInChildren<UILabel>().transform.localPosition = new Vector3(0, 9, 0);
            tempBubble.transform.parent = showTriangle.transform;
            tempBubble.transform.localScale = new Vector3(1f, 1f, 1f);
            tempBubble.transform.localPosition = new Vector3(0, 2, 0);
        }
    }

    /// <summary>
    /// Rebuilds one item per checkItems entry and refills items and getItems from scratch. Each
    /// entry i is compared with checkPoint[i], so checkItems needs no more entries than checkPoint.
    /// </summary>
    private void showItems()
    {
        for (int i = 0; i < Table_Items.transform.childCount; i++)
        {
            GameObject.Destroy(Table_Items.transform.GetChild(i).gameObject);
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

        for (int i = 0; i < data.checkItems.Count; i++)
        {
            GameObject showItem = PubMethod.GetInstanceGobyPrefab(FestiCarnivalSysManager.getInstance().prefabGoDict["SharePrefab/RewardItemPrefab"] as GameObject, Table_Items);
            showItem.name = i.ToString();
            showItem.transform.localPosition = new Vector3(i * 110 + 40, -20f, 0f);
            ItemNormalUI tempItem = new ItemNormalUI(showItem);
            bool isFulfilment = currentProgress >= data.checkPoint[i] / data.maxPoint;
            ItemNormalData itemData = PubMethod.GetItemNormalData(data.checkItems[i]);
            // getRewardNum counts items already claimed. A reached item at or past that index gets
            // a mark and goes into getItems, and an unreached one gets a lock. For example, with
            // getRewardNum 1 and progress 0.5 over four checkpoints, item 0 is plain, item 1 is
            // marked, and items 2 and 3 are locked.
            if (isFulfilment && i >= FestiCarnivalSysManager.getInstance().getRewardNum)
            {
                getItems.Add(itemData);
                GameObject mark = GameObject.Instantiate(Sprite_Mark.gameObject) as GameObject;
                mark.transform.parent = showItem.transform;
                mark.transform.localScale = new Vector3(1f, 1f, 1f);
                mark.transform.localPosition = new Vector3(-30, -30, 0f);
            }
            else if(!isFulfilment)
            {
                GameObject lock_Sprite = GameObject.Instantiate(Sprite_Lock.gameObject) as GameObject;
                lock_Sprite.transform.parent = showItem.transform;
                lock_Sprite.transform.localScale = new Vector3(1f, 1f, 1f);
                lock_Sprite.transform.localPosition = new Vector3(-30, -30, 0f);
            }
            items.Add(itemData);
            tempItem.Show(itemData, string.Empty);
            tempItem.nameShow = false;
            TGCommonFunc.AddBtnMsg(showItem, showTips, UIButtonMsg.Trigger.OnPress, AudioType.AT_Normal);
            TGCommonFunc.AddBtnMsg(showItem, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.AT_Normal);
        }
    }

}
