/*
 * Builds and drives one reward panel around a count of days on which the player has topped up. The
 * constructor binds the prefab's named children and wires the main button. setData then calls
 * refresh, which reads the shared GameClient.game_client_ tables to colour one box per entry, set
 * the progress bar and day label, and pick which day's entry to describe. refresh then calls
 * showRewards, which rebuilds the reward icons and the final-prize icon. The items list it fills
 * is what showTips indexes into later. buttonClick either claims every entry whose state is 1
 * through a GM command or, when none can be claimed, leaves the pack and checks the shop.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class UIRegressPackBestPayScript
{
    /// <summary>
    /// Root of the panel: the instance passed to the constructor, not a new copy. Every child
    /// lookup below searches under it.
    /// </summary>
    public GameObject gameObject;
    GameObject RewardsParent;
    GameObject FinalReward;
    UISprite FinalComplete;
    UIButton Button_GetReward;
    GameObject Table_Items;
    UIProgressBar SpriteProgress;
    List<ItemNormalData> items;
    ERegressPostType postType;
    UILabel HadCharge;
    UILabel NeedCharge;
    UILabel PayDayLabel;
    GameObject NeedPay;
    GameObject LabelText;
    /// <summary>
    /// Three fixed caption labels. The first sits under NeedPay and the other two under Label_Text,
    /// and init sets their text once.
    /// </summary>
    UILabel[] label_Tex;

    public UIRegressPackBestPayScript(GameObject parent)
    {
        init(parent);
    }

    /// <summary>
    /// Lookups run in order because NeedCharge and label_Tex[0] are searched under NeedPay,
    /// FinalComplete under FinalReward, and label_Tex[1..2] under LabelText, so those parents must
    /// be resolved first.
    /// </summary>
    private void init(GameObject parent)
    {
        gameObject = parent;

        Button_GetReward = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Go");
        Table_Items = TGCommonFunc.GetGameObjectByName(gameObject, "Boxs");
        SpriteProgress = TGCommonFunc.GetComponentByName<UIProgressBar>(gameObject, "Slider_Progress");
        RewardsParent = TGCommonFunc.GetGameObjectByName(gameObject, "RewardsParent");
        FinalReward = TGCommonFunc.GetGameObjectByName(gameObject, "FinalParent");
        FinalComplete = TGCommonFunc.GetComponentByName<UISprite>(FinalReward, "Sprite_Complete");
        HadCharge = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_HasPay");
        NeedPay = TGCommonFunc.GetGameObjectByName(gameObject, "NeedPay");
        NeedCharge = TGCommonFunc.GetComponentByName<UILabel>(NeedPay, "Label_NeedPay");
        PayDayLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "PayDayLabel");
        LabelText = TGCommonFunc.GetGameObjectByName(gameObject, "Label_Text");
        label_Tex = new UILabel[3];
        label_Tex[0] = TGCommonFunc.GetComponentByName<UILabel>(NeedPay, "Label_0");
        label_Tex[1] = TGCommonFunc.GetComponentByName<UILabel>(LabelText, "Label_0");
        label_Tex[2] = TGCommonFunc.GetComponentByName<UILabel>(LabelText, "Label_1");

        label_Tex[0].text = "再储值";
        label_Tex[1].text = "今日已完成储值";
        label_Tex[2].text = "储值满5天，还可以领取豪华大奖";

        // Only the main button gets a click handler here. Reward icons get their press and release
        // handlers in showRewards.
        TGCommonFunc.AddBtnMsg(Button_GetReward.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.CUSTOM_3);
    }

    void buttonClick(GameObject btn)
    {
        if (btn == Button_GetReward.gameObject)
        {
            //领取
            int count = 0;
            byte mainType = 3;
            byte des = (byte)GameClient.EBackflowItem.EBIT_Best;
            // Entries are grouped by a main-type byte and then by the EBIT_Best item byte. The
            // inner dictionary maps a per-pack key to entry data whose guid_ keys backflow_datas_.
            Dictionary<byte, GameClient.SBackflowData> datas = GameClient.game_client_.backflow_datas_by_value_[mainType][des];
            string cmd = "commerceAct_singleoperate 57 0";
            string ids = string.Empty;
            foreach (var item in datas)
            {
                // State 1 is the value refresh uses to switch the button to its claim label, so
                // only those entries are collected.
                if (GameClient.game_client_.backflow_datas_[item.Value.guid_].state_ == 1)
                {
                    // Each id is prefixed with a space, so two matching guids 4 and 7 yield the
                    // command "commerceAct_singleoperate 57 0 4 7".
                    ids = ids + " " + item.Value.guid_;
                    count++;
                }
            }

            if (count > 0)
            {
                cmd += ids;
                EldaRaCore.HandleGMCmd(cmd);
            }
            else
            {
                // Nothing is claimable, so the button acts as the top-up link: it leaves the
                // regress pack first and then runs the shop open check.
                RegressPackSysManager.getInstance().Exit();

                var handle = PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.ELST_RMB_SHOP);
                if (!string.IsNullOrEmpty(handle))
                {
                    // A non-empty string returned by the open check is shown as a flash dialog. An
                    // empty or null result shows nothing.
                    PublicDialogSys.GetInstance().ShowFlashDialog(handle); ;
                }
            }
        }
    }

    /// <summary>
    /// The pressed icon's parent decides the lookup. The final-prize icon maps to the last entry of
    /// items, because showRewards appends finalData after all regular rewards. Any other icon maps
    /// to the item at its own child index under RewardsParent.
    /// </summary>
    void showTips(GameObject btn)
    {
        if (FinalReward == btn.transform.parent.gameObject)
        {
            int li = items.Count - 1;
            CommonTipsManager.getInstance().showTips(gameObject, items[li], btn);
        }
        else if (RewardsParent == btn.transform.parent.gameObject)
        {
            for (int i = 0; i < RewardsParent.transform.childCount; i++)
            {
                // This relies on RewardsParent's children being in the same order that showRewards
                // added their data to items.
                if (RewardsParent.transform.GetChild(i).gameObject == btn)
                {
                    CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), items[i], btn);
                    break;
                }
            }
        }
    }

    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// The entry range is half-open. With _id 10 and _count 6, refresh gets (10, 15) and its loop
    /// visits ids 10 to 14, which fills five boxes.
    /// </summary>
    public void setData(int _id, int _count)
    {
        postType = ERegressPostType.ERegressPostType_BestPrice;
        refresh(_id, _id + _count - 1);
    }

    /// <summary>
    /// The button first gets its default clickable look. A finished day (DayOver &gt; 0) then
    /// disables it, and any entry in state 1 re-enables it as a claim button, because that case
    /// runs later in the loop.
    /// </summary>
    public void refresh(int idFrom, int idEnd)
    {
        Button_GetReward.gameObject.GetComponentInChildren<UILabel>().text = "充值";
        Button_GetReward.gameObject.GetComponentInChildren<BoxCollider2D>().enabled = true;
        Button_GetReward.gameObject.GetComponentInChildren<UIButton>().disabledSprite = "button1";
        Button_GetReward.gameObject.GetComponentInChildren<UILabel>().text = "储值";
        for (int i = 0; i < RewardsParent.transform.childCount; i++)
        {
            NGUITools.Destroy(RewardsParent.transform.GetChild(i).gameObject);
        }
        int index = 0;
        //已经充值的天数
        int DayCountByPay = 0;
        // A missing key in either progress table leaves the counter at 0, meaning no paid days and
        // today not done.
        if (GameClient.game_client_.activity_type_progress.ContainsKey((byte)GameClient.EBackflowItem.EBIT_Best))
        {
            DayCountByPay = GameClient.game_client_.activity_type_progress[(byte)GameClient.EBackflowItem.EBIT_Best];
        }
        //今天的状态
        int DayOver = 0;
        if (GameClient.game_client_.activity_type_done.ContainsKey((byte)GameClient.EBackflowItem.EBIT_Best))
        {
            DayOver = GameClient.game_client_.activity_type_done[(byte)GameClient.EBackflowItem.EBIT_Best];
        }
        if (DayOver > 0)
        {
            Button_GetReward.gameObject.GetComponentInChildren<UILabel>().text = "已领取";
            Button_GetReward.gameObject.GetComponentInChildren<UIButton>().disabledSprite = "button1_0";
            Button_GetReward.gameObject.GetComponentInChildren<BoxCollider2D>().enabled = false;
        }
        // Boxes under Table_Items are reused by position, so Table_Items needs at least idEnd -
        // idFrom children. Only SetActive(true) is called, so boxes beyond the range keep whatever
        // state they already had.
        for (int i = idFrom; i < idEnd; i++)
        {
            Table_Items.transform.GetChild(index).gameObject.SetActive(true);
            // The loop id is cast to byte to key backflow_datas_, so ids must stay within 0 to
            // 255.
            int state = GameClient.game_client_.backflow_datas_[(byte)i].state_;
            switch (state)
            {
                case 0:
                    Table_Items.transform.GetChild(index).gameObject.GetComponent<UISprite>().spriteName = "Button_RewardBox_01";
                    break;
                case 1:
                    Button_GetReward.gameObject.GetComponentInChildren<UILabel>().text = "领取";
                    Button_GetReward.gameObject.GetComponentInChildren<UIButton>().disabledSprite = "button1";
                    Button_GetReward.gameObject.GetComponentInChildren<BoxCollider2D>().enabled = true;
                    Table_Items.transform.GetChild(index).gameObject.GetComponent<UISprite>().spriteName = "Button_RewardBox_0";
                    break;
                case 2:
                    Table_Items.transform.GetChild(index).gameObject.GetComponent<UISprite>().spriteName = "Button_RewardBox_02";
                    break;
                default:
                    break;
            }

            index++;
        }

        // The bar counts from the second paid day. Two days gives 1/4 = 0.25, three gives 0.5, and
        // five gives 1.0.
        if (DayCountByPay < 2)
        {
            SpriteProgress.value = 0;
        }
        else
        {
            SpriteProgress.value = (DayCountByPay - 1) * 1.0f / 4;
        }

        if (DayCountByPay > 5)
        {
            PayDayLabel.text = "(已充值" + (DayCountByPay - 1) + "天)";
            PayDayLabel.text = "(已储值" + DayCountByPay + "天)";
        }
        else
        {
            PayDayLabel.text = "(已充值" + DayCountByPay + "天)";
            PayDayLabel.text = "(已储值" + DayCountByPay + "天)";
        }

        byte index1 = (byte)(DayCountByPay + 1);
        byte mainType = 3;
        byte des = (byte)GameClient.EBackflowItem.EBIT_Best;
        Dictionary<byte, GameClient.SBackflowData> datas = GameClient.game_client_.backflow_datas_by_value_[mainType][des];
        // This picks the day whose entry is shown. If today is already done, the current day is
        // shown; otherwise the next day is. With 2 paid days and today not done, index2 is 3.
        int index2 = DayCountByPay + (DayOver > 0 ? 0 : 1);
        // Past day 5 the final prize is checked. Its complete marker is shown when that entry's
        // state is 2, and the display then falls back to the day-5 entry.
        if (index2 > 5)
        {
            if (datas.ContainsKey((byte)index2) && GameClient.game_client_.backflow_datas_[datas[(byte)index2].guid_].state_ == 2)
            {
                FinalComplete.gameObject.SetActive(true);
            }
            index2 = 5;
        }
        if (datas.ContainsKey((byte)index2))
        {
            // The amount still needed is need_value_ minus complete_value_ of the chosen entry.
            // When it is not positive, the NeedPay group is hidden.
            int needValue = GameClient.game_client_.backflow_datas_[datas[(byte)index2].guid_].need_value_ -
                GameClient.game_client_.backflow_datas_[datas[(byte)index2].guid_].complete_value_;
            NeedCharge.text = needValue.ToString();
            HadCharge.text = GameClient.game_client_.backflow_datas_[datas[(byte)index2].guid_].complete_value_.ToString();
            NeedPay.gameObject.SetActive(needValue > 0);
        }
        else
        {
            EldaRaCore.LogError("can not find key value!");
        }
        showRewards(datas[(byte)index2].guid_);
    }

    /// <summary>
    /// Clears and rebuilds items on every call. Regular rewards go first, capped at 3 and stopping
    /// at the first reward with count 0, and the final prize goes last.
    /// </summary>
    void showRewards(byte id)
    {

        for (int i = 0; i < RewardsParent.transform.childCount; i++)
        {
            GameObject.Destroy(RewardsParent.transform.GetChild(i).gameObject);
        }

        if (items == null)
        {
            items = new List<ItemNormalData>();
        }
        items.Clear();
        int length = GameClient.game_client_.backflow_datas_[id].rewards_.Count;
        if (length > 3)
        {
            length = 3;
        }
        for (int i = 0; i < length; i++)
        {
            if (GameClient.game_client_.backflow_datas_[id].rewards_[i].reward_count_ == 0)
            {
                break;
            }

            GameObject item = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["SharePrefab/RewardItemPrefab"], RewardsParent);
            item.GetComponent<UIDragScrollView>().enabled = false;
            ItemNormalUI itemUI = new ItemNormalUI(item);
            ItemNormalData data = PubMethod.GetItemNormalData(GameClient.game_client_.backflow_datas_[id].rewards_[i]);
            items.Add(data);
            itemUI.Show(data);
            itemUI.nameShow = false;
            // Positions depend on the capped length. For 2 rewards x is -61.18 and 48.0; for 3
            // rewards x is -108.5, -9.4 and 89.7. All icons are scaled to 0.9.
            if (length == 1)
            {
                item.transform.localPosition = new Vector3(-9.4f, 0, 0);
                item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            else if (length == 2)
            {
                item.transform.localPosition = new Vector3(-61.18f + i * 109.18f, 0, 0);
                item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }
            else
            {
                item.transform.localPosition = new Vector3(-108.5f + i * 99.1f, 0, 0);
                item.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
            }

            // Press shows the tooltip and release hides it, so the tip is visible only while the
            // icon is held.
            TGCommonFunc.AddBtnMsg(item, showTips, UIButtonMsg.Trigger.OnPress, AudioType.CUSTOM_3);
            TGCommonFunc.AddBtnMsg(item, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.CUSTOM_3);
        }
        GameObject finalItem = PubMethod.GetInstanceGobyPrefab(RegressPackSysManager.getInstance().prefabGoDict["SharePrefab/RewardItemPrefab"], FinalReward);
        finalItem.GetComponent<UIDragScrollView>().enabled = false;
        ItemNormalUI finalItemUI = new ItemNormalUI(finalItem);
        // The final prize is read from the backflow entry whose byte key equals the table's entry
        // count, and only its first reward is used.
        int finalId = GameClient.game_client_.backflow_datas_.Count;
        ItemNormalData finalData = PubMethod.GetItemNormalData(GameClient.game_client_.backflow_datas_[(byte)finalId].rewards_[0]);
        items.Add(finalData);

        finalItemUI.Show(finalData);
        finalItemUI.nameShow = false;

        TGCommonFunc.AddBtnMsg(finalItem, showTips, UIButtonMsg.Trigger.OnPress, AudioType.CUSTOM_3);
        TGCommonFunc.AddBtnMsg(finalItem, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.CUSTOM_3);
    }
}
