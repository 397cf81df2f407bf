/*
 * Builds and updates one row of a sports-gift activity list. The constructor finds the row's
 * widgets by name and wires the get button. setData stores the row data, fills the description,
 * calls refreshState and rebuilds the reward icons through showItems. refreshState reads the
 * server state for the row's id from ActivityMixSysManager and decides which of the complete mark,
 * get button, go button and progress label are visible. Each reward icon's child index under
 * Con_Item matches its entry in items, so the press and release handlers can find the data for a
 * tip. Destory releases the item data and destroys the row's object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SportsGiftSysUI
{
    public GameObject gameObject;

    private GameObject root;

    private UILabel Label_Description;

    private UILabel Label_Progress;

    private UIButton Button_Get;

    private UIButton Button_Go;

    private UISprite Sprite_Complete;

    private UISprite Sprite_NotComplete;

    private GameObject Con_Item;

    private SportsItemData localData;

    private int currentProgress;

    private List<ItemNormalData> items;

    public SportsGiftSysUI(GameObject obj, GameObject root)
    {
        this.root = root;
        gameObject = obj;
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Progress = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Progress");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get") as UIButton;
        Button_Go = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Go") as UIButton;

        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Complete");
        Sprite_NotComplete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_NotComplete");
        Con_Item = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Item");

        // The handler reads localData when the button is clicked, not when it is wired, so setData
        // must have run before the first click.
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject,
            (GameObject btn) =>
            {
                ActivityMixSysManager.getInstance().ClickGetReward(localData.id);
            }
        );
    }

    /// <summary>
    /// Finds the pressed icon's child index under Con_Item and uses the same index into items. This
    /// relies on showItems adding exactly one item entry for each icon it creates, in the same
    /// order.
    /// </summary>
    void showTips(GameObject btn)
    {
        for (int i = 0; i < Con_Item.transform.childCount; i++)
        {
            if (Con_Item.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(root, items[i], btn.transform.position, Vector3.zero);
                break;
            }
        }
    }

    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void setData(SportsItemData _data)
    {
        localData = _data;
        Label_Description.text = localData.description;
        refreshState();
        showItems();
    }

    public void refreshState()
    {
        // When the server has no data for this id, the method returns before touching any widget,
        // so the row keeps its previous look.
        ActivityMixServerData serverdata = ActivityMixSysManager.getInstance().GetActivityData(localData.id);
        if (serverdata == null)
            return;
        // Assumes the server data for this id is sports data. The fields read below come from
        // ActivitySportsServerData.
        ActivitySportsServerData serverSports = serverdata as ActivitySportsServerData;
        // Everything is hidden first, so after the checks only the widgets for the current state
        // are shown.
        Sprite_Complete.gameObject.SetActive(false);
        Button_Get.gameObject.SetActive(false);
        Button_Go.gameObject.SetActive(false);
        Label_Progress.gameObject.SetActive(false);
        // Any state ordered at or above hasGet counts as claimed, so this test depends on the
        // order of ActivityMixRewardState.
        if (serverSports.state >= ActivityMixRewardState.hasGet)
        {
            Sprite_Complete.gameObject.SetActive(true);
            Sprite_NotComplete.gameObject.SetActive(false);
        }
        else if (serverSports.state == ActivityMixRewardState.Complete)
        {
            Button_Get.gameObject.SetActive(true);
            Sprite_NotComplete.gameObject.SetActive(false);
        }
        else if (serverSports.state == ActivityMixRewardState.unComplete)
        {
            Sprite_NotComplete.gameObject.SetActive(false);
            // The go button appears only when the row data's showButton flag is set. The progress
            // label is always shown in this state, for example "3/10" for currNum 3 and MaxNum 10.
            Button_Go.gameObject.SetActive(localData.showButton);
            Label_Progress.gameObject.SetActive(true);
            Label_Progress.text = serverSports.currNum + "/" + serverSports.MaxNum;
        }
    }

    void showItems()
    {
        if (null != Con_Item)
        {
            // DestroyImmediate removes the child at once, so childCount drops on each pass. With
            // the deferred Destroy the count would not change and this loop would never end.
            while (Con_Item.transform.childCount > 0)
            {
                Transform delChi = Con_Item.transform.GetChild(0);
                GameObject.DestroyImmediate(delChi.gameObject);
            }
            // Item data from an earlier call is released and the list reused; on the first call
            // the list is created instead.
            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    items[i].Destory();
                }

                items.Clear();
            }
            else
            {
                items = new List<ItemNormalData>();
            }
            // Null entries in the row data are skipped, so they add neither an icon nor an item
            // entry, and the icon and item indices stay in step.
            if (localData != null && localData.items != null)
            {
                for (int i = 0; i < localData.items.Count; i++)
                {
                    if (localData.items[i] != null)
                    {
                        GameObject itemui = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Item.gameObject);
                        if (itemui != null)
                        {
                            ItemNormalUI itemNormalUI = new ItemNormalUI(itemui);
                            ItemNormalData itemd = PubMethod.GetItemNormalData(localData.items[i], false, "Plan1");
                            items.Add(itemd);
                            itemNormalUI.Show(itemd);
                            itemNormalUI.nameShow = false;
                            // Icons are spaced 100 units apart by their source index; the entry at
                            // i = 2 sits at x = 200. A skipped null entry leaves a gap.
                            itemui.transform.localPosition = new Vector3(i * 100, 0.0f, 0.0f);
                            itemui.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                            // A press shows the tip for this icon and the release hides it again.
                            TGCommonFunc.AddBtnMsg(itemui, showTips, UIButtonMsg.Trigger.OnPress);
                            TGCommonFunc.AddBtnMsg(itemui, hideTips, UIButtonMsg.Trigger.OnRelease);
                        }
                    }
                }
            }
        }
    }

    public SportsItemData getData()
    {
        return localData;
    }

    /// <summary>
    /// Drops every widget reference and releases the item data, then destroys the row object
    /// (Unity's Destroy is deferred). setData and refreshState cannot be used on this instance
    /// afterwards.
    /// </summary>
    public void Destory()
    {
        root = null;
         Label_Description = null;
         Label_Progress = null;
         Button_Get = null;
         Button_Go = null;
         Sprite_Complete = null;
         Sprite_NotComplete = null;
         Con_Item = null;
         localData = null;
         currentProgress = 0;

        if (items != null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].Destory();
            }

            items.Clear();
            items = null;
        }

       

        if (null != gameObject)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
