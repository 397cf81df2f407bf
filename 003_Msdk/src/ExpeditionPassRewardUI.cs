/*
 * Popup placed under the UI camera object that shows the pass reward list, a progress text and a
 * claim button. The constructor instantiates the prefab, finds its parts by name and wires two
 * buttons: Close hides the popup, and Get sends the "getExpRoundReward" command through
 * HandleGMCmd. SetData shows the popup, refreshes a growing pool of ItemNormalUI from the reward
 * list, writes the progress and sets the claim button's state. ShowReward later reuses the stored
 * data to open the reward box dialog. Pressing and releasing an item shows and hides its tip.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 孤胆营通关奖励UI
/// </summary>
public class ExpeditionPassRewardUI
{
    /// <summary>
    /// 游戏物体
    /// </summary>
    public GameObject gameObject;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private GameObject Btn_Close;
    /// <summary>
    /// 进度
    /// </summary>
    private UILabel Label_Progress;
    /// <summary>
    /// 获取奖励按钮
    /// </summary>
    private GameObject Btn_Get;
    /// <summary>
    /// 获取按钮上的文本
    /// </summary>
    private UILabel Label_Btn_Get;
    /// <summary>
    /// 获取按钮上的图片
    /// </summary>
    private UISprite Sprite_Btn_Get;
    /// <summary>
    /// 奖励根节点
    /// </summary>
    private GameObject Rewards;
    /// <summary>
    /// 奖励物品的UIGrid
    /// </summary>
    private UIGrid Grid_Rewards;
    /// <summary>
    /// 物品UI列表
    /// </summary>
    private List<ItemNormalUI> itemNormalUis;
    /// <summary>
    /// UI数据
    /// </summary>
    private ExpeditionPassRewardData data;

    /// <summary>
    /// 构造函数
    /// </summary>
    public ExpeditionPassRewardUI()
    {
        // The popup is parented to the UI camera object, not to another expedition panel.
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionPassReward", parent);
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        Label_Progress = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Progress");
        Btn_Get = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Get");
        Label_Btn_Get = TGCommonFunc.GetComponentByName<UILabel>(Btn_Get, "Label");
        Sprite_Btn_Get = Btn_Get.GetComponent<UISprite>();
        Rewards = TGCommonFunc.GetGameObjectByName(gameObject, "Rewards");
        Grid_Rewards = Rewards.GetComponent<UIGrid>();
        // Close only deactivates the object; the object and the pooled items survive, so a later
        // SetData can show the popup again.
        TGCommonFunc.AddBtnMsg(Btn_Close, (go) =>
        {
            Enable(false);
        });
        // The Get handler only sends the command. Whether the button can be clicked at all is
        // decided by EnableGetBtn through its collider.
        TGCommonFunc.AddBtnMsg(Btn_Get, (go) =>
        {
            EldaRaCore.HandleGMCmd("getExpRoundReward");
        });
        
        itemNormalUis = new List<ItemNormalUI>();
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="data">UI数据</param>
    public void SetData(ExpeditionPassRewardData data)
    {
        // The popup is shown even when data is null. In that case the old items, progress, stored
        // data and button state stay as they were.
        Enable(true);
        if (data != null)
        {
            this.data = data;
            for (int i = 0; i < itemNormalUis.Count; i++)
            {
                itemNormalUis[i].Hide();
            }
            if (data.rewardDatas != null)
            {
                for (int i = 0; i < data.rewardDatas.Count; i++)
                {
                    // The pool grows on demand. With 3 pooled items and 5 rewards, two new items
                    // are created here; any extra pooled items stay hidden from the loop above.
                    if (itemNormalUis.Count <= i)
                    {
                        GameObject itemGO = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Rewards);
                        ItemNormalUI itemNormalUi = new ItemNormalUI(itemGO);
                        TGCommonFunc.AddBtnMsg(itemGO, ShowTips, UIButtonMsg.Trigger.OnPress);
                        TGCommonFunc.AddBtnMsg(itemGO, HideTips, UIButtonMsg.Trigger.OnRelease);
                        itemNormalUis.Add(itemNormalUi);
                    }
                    itemNormalUis[i].Show(data.rewardDatas[i]);
                    itemNormalUis[i].nameShow = false;
                }
                // Reposition runs at once here, unlike the deferred repositionNow flag used in the
                // level reward panel.
                Grid_Rewards.Reposition();
            }
            Label_Progress.text = data.progress;
            EnableGetBtn(data.canGet);
        }
    }

    /// <summary>
    /// 显示奖励宝箱对话框
    /// </summary>
    public void ShowReward()
    {
        // Uses the last non-null data passed to SetData; before any such call it does nothing.
        if (data != null && data.rewardDatas != null)
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(data.rewardDatas);
        }
    }

    /// <summary>
    /// 设置领取按钮是否可用
    /// </summary>
    /// <param name="enable">是否启用</param>
    public void EnableGetBtn(bool enable)
    {
        // Both branches change the sprite, the label color and text, and the BoxCollider2D
        // together. Disabling the collider is what blocks clicks; the other changes only alter the
        // look. The enabled text is "领取" and the disabled text is "未达成".
        if (enable)
        {
            Sprite_Btn_Get.spriteName = "button1";
            Label_Btn_Get.color = new Color(0.9607843f, 0.9607843f, 0.9607843f);
            Label_Btn_Get.text = "领取";
            Btn_Get.GetComponent<BoxCollider2D>().enabled = true;
        }
        else
        {
            Sprite_Btn_Get.spriteName = "button1_0";
            Label_Btn_Get.color = new Color(0.5294118f, 0.5882353f, 0.63529414f);
            Label_Btn_Get.text = "未达成";
            Btn_Get.GetComponent<BoxCollider2D>().enabled = false;
        }
    }

    /// <summary>
    /// 显示道具图片的Tips
    /// </summary>
    /// <param name="btn">道具图片GameObject</param>
    private void ShowTips(GameObject btn)
    {
        // The tip is parented to the UI camera object and placed at the pressed item's world
        // position, unlike the level reward panel, which anchors it to the item's BoxGO.
        for (int i = 0; i < itemNormalUis.Count; i++)
        {
            if (itemNormalUis[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), itemNormalUis[i].DialogData,
                    btn.transform.position, Vector3.zero, true);
            }
        }
    }
    
    /// <summary>
    /// 隐藏Tips
    /// </summary>
    /// <param name="btn">道具图片GamObject</param>
    private void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// 启用与否
    /// </summary>
    /// <param name="enable">是否启用</param>
    public void Enable(bool enable)
    {
        // The null check makes Enable a no-op once Destroy has run.
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    /// <summary>
    /// 析构函数
    /// </summary>
    public void Destroy()
    {
        Btn_Close = null;
        Label_Progress = null;
        Btn_Get = null;
        Label_Btn_Get = null;
        Sprite_Btn_Get = null;
        Rewards = null;
        Grid_Rewards = null;
        
        // Pooled items are released before the popup's GameObject is destroyed.
        if (itemNormalUis != null)
        {
            for (int i = 0; i < itemNormalUis.Count; i++)
            {
                itemNormalUis[i].Destory();
            }
            itemNormalUis.Clear();
            itemNormalUis = null;
        }
        
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
