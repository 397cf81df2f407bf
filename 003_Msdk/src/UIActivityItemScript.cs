/*
 * Binds one activity row prefab to an SActivityItem. The constructor finds the row's labels,
 * buttons, sprites and reward container by child name and wires the claim and go buttons, which
 * read localData when clicked, so setData must run before either button is pressed. setData stores
 * the item and fills the description. It then calls refreshState, which picks the visible widgets
 * from the status kept by ActivityMixSysManager, and showItems, which rebuilds the reward icons.
 * Each reward icon shows a tip while pressed, and the tip's data is found by the icon's child
 * index in items.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using Protocol;
using UnityEngine;
using Utility;

public class UIActivityItemScript
{
    public GameObject gameObject;

    /// <summary>
    ///  活动说明
    /// </summary>
    private UILabel Label_Description;
    /// <summary>
    /// 活动进度
    /// </summary>
    private UILabel Label_Progress;
    /// <summary>
    /// 领取
    /// </summary>
    private UIButton Button_Get;
    /// <summary>
    /// 前往
    /// </summary>
	private UIButton Button_Go;
    /// <summary>
    /// 已完成
    /// </summary>
	private UISprite Sprite_Complete;
	private UISprite Sprite_NotComplete;
    /// <summary>
    /// 显示那些奖励
    /// </summary>
    private GameObject Con_Item;
    /// <summary>
    /// 对应数据
    /// </summary>
	private SActivityItem localData;

    /// <summary>
    /// 完成值
    /// </summary>
	private int currentProgress;
    /// <summary>
    /// 宝箱里面的奖励允许查看
    /// </summary>
    private List<ItemNormalData> items;

    /// <summary>
    /// Panel object passed to CommonTipsManager when a reward tip is shown.
    /// </summary>
    private GameObject root;
    public UIActivityItemScript(GameObject obj, GameObject root)
    {
        this.root = root;
        gameObject = obj;
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Progress = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Progress");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");
        Button_Go = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Go");
        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Complete");
        Sprite_NotComplete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_NotComplete");
        Con_Item = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Item");
        // Claiming sends only the item id; the manager owns the resulting state change, and
        // refreshState shows it.
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, delegate(GameObject btn)
        {
            ActivityMixSysManager.getInstance().ClickGetReward(localData.item_id_);
        });
        TGCommonFunc.AddBtnMsg(Button_Go.gameObject, delegate(GameObject btn)
        {
            List<ELimitSystemType> types = new List<ELimitSystemType>();
            // jump_sys_ holds '#'-separated ELimitSystemType names, parsed without regard to case;
            // empty segments such as one after a trailing '#' are skipped, and a name that is not
            // in the enum makes Enum.Parse throw.
            string[] arr = localData.jump_sys_.Split('#');
            for (int i = 0; i < arr.Length; i++)
            {
                if (!string.IsNullOrEmpty(arr[i]))
                {
                    types.Add((ELimitSystemType)Enum.Parse(typeof(ELimitSystemType), arr[i], true));
                }
                
            }
            // An empty jump_talk_ maps to dialog type value 0; otherwise the name is parsed like
            // the system names.
            ActivityShowDialogType type = (ActivityShowDialogType)(localData.jump_talk_ == string.Empty ? 0 : Enum.Parse(typeof(ActivityShowDialogType), localData.jump_talk_, true));
            ActivityMixSysManager.getInstance().ClickChangeSys(types, type);
        });
    }

    private void showTips(GameObject btn)
    {
        // The pressed icon's child index is used as the index into items, which holds because
        // showItems adds to items in the same order it creates icons.
        for (int i = 0; i < Con_Item.transform.childCount; i++)
        {
            if (Con_Item.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(root, items[i], btn.transform.position);
                break;
            }
        }
    }
    private void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
    /// <summary>
    /// 设置 数据
    /// </summary>
    /// <param name="_data"></param>
    public void setData(SActivityItem _data)
    {
        localData = _data;
        Label_Description.text = localData.description_;

        refreshState();
        showItems();
    }
    /// <summary>
    /// 刷新当前状态
    /// </summary>
    public void refreshState()
    {
        // Every status-dependent widget is hidden first, so only the branch for the current status
        // turns widgets back on; a status matching none of the three branches leaves them all
        // hidden.
        ActivityMixRewardState activityStatus = ActivityMixSysManager.getInstance().GetActivityStatus(localData.item_id_);
        Sprite_Complete.gameObject.SetActive(false);
        Button_Get.gameObject.SetActive(false);
        Button_Go.gameObject.SetActive(false);
        Label_Progress.gameObject.SetActive(false);

        if (activityStatus == ActivityMixRewardState.Received)
        {
            Sprite_Complete.gameObject.SetActive(true);
            Sprite_NotComplete.gameObject.SetActive(false);
        }
        else if (activityStatus == ActivityMixRewardState.Complete)
        {
            Button_Get.gameObject.SetActive(true);
            Sprite_NotComplete.gameObject.SetActive(false);
        }
        else if (activityStatus == ActivityMixRewardState.None)
        {
            // The not-complete sprite shows only when the go button is on and no progress is
            // shown, so it never overlaps the progress label.
            if(localData.show_go_btn_ == 1 && localData.show_progress_ == 0)
            {
                Sprite_NotComplete.gameObject.SetActive(true);
            }
            else
            {
                Sprite_NotComplete.gameObject.SetActive(false);
            }

            Button_Go.gameObject.SetActive(localData.show_go_btn_ == 1);

            if (localData.show_progress_ == 1)
            {
                Label_Progress.gameObject.SetActive(true);
                currentProgress = ActivityMixSysManager.getInstance().GetActivityProgress(localData.item_id_);
                // A progress of 3 with complete_value_ 10 shows "3/10".
                Label_Progress.text = currentProgress + "/" + localData.complete_value_.ToString();
            }
        }
    }
    /// <summary>
    /// 生成 奖励物品
    /// </summary>
    private void showItems()
    {
        if (Con_Item != null)
        {
            // Unity's Destroy is deferred to the end of the frame, so childCount stays fixed
            // during this loop and every old icon is removed.
            for (int i = 0; i < Con_Item.transform.childCount; i++)
            {
                Transform tran = Con_Item.transform.GetChild(i);
                if (tran != null)
                {
                    GameObject.Destroy(tran.gameObject);
                }
            }
            // A new list keeps tip indices aligned with the icons created below.
            items = new List<ItemNormalData>();
            if (localData != null)
            {
                List<PlayerReward> playerRewards = localData.getChestReward();
                for (int i = 0; i < playerRewards.Count; i++)
                {
                    if (playerRewards[i] != null)
                    {
                        GameObject itemGameObj = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Item.gameObject);
                        if (itemGameObj != null)
                        {
                            ItemNormalUI item = new ItemNormalUI(itemGameObj);
                            ItemNormalData itemData = PubMethod.GetItemNormalData(playerRewards[i]);
                            items.Add(itemData);
                            item.Show(itemData);
                            item.nameShow = false;
                            // Icons are spaced 100 units apart by reward index, so the third
                            // reward sits at x = 200; a null reward is skipped but still leaves
                            // its gap.
                            itemGameObj.transform.localPosition = new Vector3(100 * i, 0, 0);
                            itemGameObj.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                            // Pressing shows the tip for this icon, and releasing hides it.
                            TGCommonFunc.AddBtnMsg(itemGameObj, new UIMsgDelegate(showTips), UIButtonMsg.Trigger.OnPress);
                            TGCommonFunc.AddBtnMsg(itemGameObj, new UIMsgDelegate(hideTips), UIButtonMsg.Trigger.OnRelease);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 获取当前奖励信息
    /// </summary>
    /// <returns></returns>
    public SActivityItem getData()
    {
        return localData;
    }

  
}
