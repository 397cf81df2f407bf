/*
 * Drives one task row: description, progress text, reward icons, and one of a claim button, a go
 * button or a done mark. setData stores the task and its progress, sets the state widgets, then
 * builds the reward icons and keeps their data in items. The claim button sends the award command
 * and hands items to the manager, which shows them when the server's status reply arrives. The go
 * button tries the task's jump targets in order and closes the carnival on the first one that
 * opens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICarnivalItemScript
{
    public GameObject gameObject;
    private UILabel Label_Description;
    private UILabel Label_Progress;
    private UIButton Button_Get;
    private UIButton Button_Go;
    private UISprite Sprite_Complete;
    private GameObject Con_Item;

    private CarnivalItemsData localData;
    private int currentProgress;

    private List<ItemNormalData> items;

    /// <summary>
    /// Finds the child widgets by name and routes both buttons to buttonClick.
    /// </summary>
    public UICarnivalItemScript(GameObject obj)
    {
        gameObject = obj;
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Progress = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Progress");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");
        Button_Go = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Go");
        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Complete");
        Con_Item = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Item");
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.click);
        TGCommonFunc.AddBtnMsg(Button_Go.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.click);
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Get.gameObject)
        {
            // The task id follows the command name after one space.
            EldaRaCore.HandleGMCmd("carnivalGetItemAward " + localData.id);
            // The manager shows and clears these once a status message arrives.
            CarnivalSysManager.getInstance().CurrentItems = items;
        }
        else if (btn == Button_Go.gameObject)
        {
            string str = string.Empty;
            bool flag = false;
            // A non-empty result from ChangeSysCheckOpen counts as a refusal message, and the next
            // target is tried; the first target without a message closes the carnival panel.
            for (int i = 0; i < localData.jumpSys.Count; i++)
            {
                str = PubMethod.ChangeSysCheckOpen(localData.jumpSys[i]);
                if (!String.IsNullOrEmpty(str))
                {
                    continue;
                }
                CarnivalSysManager.getInstance().Exit();
                flag = true;
                break;
            }
            if (!flag)
            {
                // With several targets a generic notice is shown; with one target, that target's
                // own message is shown.
                PublicDialogSys.GetInstance().ShowFlashDialog((localData.jumpSys.Count > 1 ? "系统未开启" : str));
            }
        }
    }

    /// <summary>
    /// Matches the pressed icon by its child index in Con_Item, which lines up with items because
    /// showItems adds both in the same order.
    /// </summary>
    private void showTips(GameObject btn)
    {
        for (int i = 0; i < Con_Item.transform.childCount; i++)
        {
            if (Con_Item.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), items[i], btn);
                break;
            }
        }
    }

    private void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void setData(CarnivalItemsData _data)
    {
        localData = _data;

        currentProgress = CarnivalSysManager.getInstance().carnivalProgress(localData.id);

        Label_Description.text = localData.description;
        Label_Progress.text = currentProgress + "/" + localData.completeValue;

        refreshState();
        showItems();
    }

    /// <summary>
    /// Hides all four widgets, then shows one by state: claimed gets the done mark, completed the
    /// claim button, in progress the go button, not ready a disabled go button. The last two also
    /// show progress when the task asks for it.
    /// </summary>
    public void refreshState()
    {
        GameClient.ECarnivalTaskStatus state = CarnivalSysManager.getInstance().carnivalState(localData.id);
        Sprite_Complete.gameObject.SetActive(false);
        Button_Get.gameObject.SetActive(false);
        Button_Go.gameObject.SetActive(false);
        Label_Progress.gameObject.SetActive(false);
        if (state == GameClient.ECarnivalTaskStatus.TaskHadGetBonus)
        {
            Sprite_Complete.gameObject.SetActive(true);
            return;
        }
        if (state == GameClient.ECarnivalTaskStatus.TaskHadComplish)
        {
            Button_Get.gameObject.SetActive(true);
            return;
        }
        if (state == GameClient.ECarnivalTaskStatus.TaskDoing)
        {
            Button_Go.gameObject.SetActive(true);
            if (localData.showProgress)
            {
                Label_Progress.gameObject.SetActive(true);
            }
            return;
        }
        if (state == GameClient.ECarnivalTaskStatus.TaskNotReady)
        {
            Button_Go.gameObject.SetActive(true);
            Button_Go.isEnabled = false;
            if (localData.showProgress)
            {
                Label_Progress.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Replaces the reward icons. Each is placed by hand 100 units right of the previous one at 0.9
    /// scale, so the third sits at x = 200.
    /// </summary>
    private void showItems()
    {
        for (int i = 0; i < Con_Item.transform.childCount; i++)
        {
            GameObject.Destroy(Con_Item.transform.GetChild(i).gameObject);
        }
        items = new List<ItemNormalData>();
        for (int i = 0; i < localData.items.Count; i++)
        {
            GameObject item = PubMethod.GetInstanceGobyPrefab((GameObject)CarnivalSysManager.getInstance().prefabGoDict["SharePrefab/RewardItemPrefab"], Con_Item.gameObject);
            ItemNormalUI _ui = new ItemNormalUI(item);
            ItemNormalData _normalData = PubMethod.GetItemNormalData(localData.items[i]);
            items.Add(_normalData);
            _ui.Show(_normalData, string.Empty);
            _ui.nameShow = false;
            item.transform.localPosition = new Vector3(100 * i, 0, 0);
            item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            // Pressing an icon shows the tip for its item, and releasing hides it.
            TGCommonFunc.AddBtnMsg(item, showTips, UIButtonMsg.Trigger.OnPress, AudioType.click);
            TGCommonFunc.AddBtnMsg(item, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.click);
        }
    }

    public CarnivalItemsData getData()
    {
        return localData;
    }
}
