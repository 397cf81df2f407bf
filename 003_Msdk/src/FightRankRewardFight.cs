/*
 * Defines three UI classes: a fight-reward row with a claim button, the rule page, and the tab
 * button. The reward row shows its goal, a pooled item grid and one of three state widgets chosen
 * by SetState. A click on the claim button sends a reward command and opens a reward dialog. The
 * rule page shows a config description. Each tab button reports clicks with its type to the dialog
 * callback, and the dialog also uses it for highlight and red-dot display.
 */
using UnityEngine;
using System.Collections.Generic;

#region FightRankReward

public class FightRankRewardFight
{
    public GameObject gameObject;

    UILabel Label_FightNum;
    GameObject ItemGrid;
    UIGrid Grid_ItemGrid;
    List<ItemNormalUI> itemNormalUis;

    GameObject Btn_Get;
    UISprite Sprite_Recieved;
    UISprite Sprite_Disabled;

    FightRankRewardData data;
    public FightRankRewardData Data { get { return data; } }

    public FightRankRewardFight(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/RewardItem_Fight", parent);

        Label_FightNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_FightNum");

        ItemGrid = TGCommonFunc.GetGameObjectByName(gameObject, "ItemGrid");
        Grid_ItemGrid = ItemGrid.GetComponent<UIGrid>();
        itemNormalUis = new List<ItemNormalUI>();

        Btn_Get = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Get");
        Sprite_Recieved = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Recieved");
        Sprite_Disabled = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Disabled");

        // The state widgets start hidden, so a row created this way shows none of them until
        // SetState is called.
        HideState();
        TGCommonFunc.AddBtnMsg(Btn_Get, GetReward, UIButtonMsg.Trigger.OnClick);
    }

    #region Data

    /// <summary>
    /// Unlike data, a null argument is ignored here, and the row keeps its previous data and
    /// labels.
    /// </summary>
    public void SetData(FightRankRewardData data)
    {
        if (data != null)
        {
            this.data = data;
            // The goal number is shown as it is, with no conversion.
            Label_FightNum.text = data.goal.ToString();
            int i;
            // Item views are pooled. They grow when the index reaches the pool size and keep their
            // press and release handlers from creation.
            for (i = 0; i < data.items.Count; i++)
            {
                if(i == itemNormalUis.Count)
                {
                    GameObject prefab = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", ItemGrid);
                    ItemNormalUI normalUI = new ItemNormalUI(prefab);
                    TGCommonFunc.AddBtnMsg(prefab, ShowTips, UIButtonMsg.Trigger.OnPress);
                    TGCommonFunc.AddBtnMsg(prefab, HideTips, UIButtonMsg.Trigger.OnRelease);
                    itemNormalUis.Add(normalUI);
                }

                ItemNormalData itemData = PubMethod.GetItemNormalData(data.items[i], false, "Plan1");
                itemNormalUis[i].Show(itemData, string.Empty);
                itemNormalUis[i].nameShow = false;
            }

            // Views beyond the current item count are hidden, so the pool never shrinks.
            for (; i < itemNormalUis.Count; i++)
            {
                itemNormalUis[i].Hide();
            }
            Grid_ItemGrid.Reposition();
        }
    }

    #endregion
    #region Interface

    /// <summary>
    /// Every widget is hidden first, so a state that matches none of the three constants leaves the
    /// row without any state widget.
    /// </summary>
    public void SetState(byte state)
    {
        HideState();
        switch (state)
        {
            case FightRank.stateUndone:
                Btn_Get.SetActive(false);
                Sprite_Recieved.gameObject.SetActive(false);
                Sprite_Disabled.gameObject.SetActive(true);
                break;
            case FightRank.stateCanReceive:
                Btn_Get.SetActive(true);
                Sprite_Recieved.gameObject.SetActive(false);
                Sprite_Disabled.gameObject.SetActive(false);
                break;
            case FightRank.stateReceived:
                Btn_Get.SetActive(false);
                Sprite_Recieved.gameObject.SetActive(true);
                Sprite_Disabled.gameObject.SetActive(false);
                break;
        }
    }

    void HideState()
    {
        Btn_Get.SetActive(false);
        Sprite_Recieved.gameObject.SetActive(false);
        Sprite_Disabled.gameObject.SetActive(false);
    }

    #endregion
    #region Callback

    /// <summary>
    /// Sends the command "fightRankReward" followed by the goal, for example "fightRankReward 5000"
    /// for goal 5000. In the same click it opens the reward dialog with this row's items. Rows that
    /// never received data ignore the click.
    /// </summary>
    void GetReward(GameObject go)
    {
        if (data != null)
        {
            EldaRaCore.HandleGMCmd(string.Format("fightRankReward {0}", data.goal));
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(data.items);
        }
    }

    void ShowTips(GameObject btn)
    {
        for (int i = 0; i < itemNormalUis.Count; i++)
        {
            if (itemNormalUis[i].BoxGO == btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), itemNormalUis[i].DialogData,
                                                         btn.transform.position, Vector3.zero, true);
            }
        }
    }

    void HideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    #endregion
}

#endregion
#region FightRankRuleTab

/// <summary>
/// Rule page: a single label that shows the config description.
/// </summary>
public class FightRankRuleTab
{
    public GameObject gameObject;

    UILabel Label_Desc;

    public FightRankRuleTab(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/Tab_Rule", parent);

        Label_Desc = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Desc");
    }

    public void Destroy()
    {
        Label_Desc = null;
        if(gameObject != null)
        {
            Object.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// A null config leaves the previous text in place.
    /// </summary>
    public void SetData(FightRankConfigData configData)
    {
        if(configData != null)
        {
            Label_Desc.text = configData.desc;
        }
    }

    public void Enable(bool enable)
    {
        if(gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }
}

#endregion
#region TabBtnUI

/// <summary>
/// One tab of the dialog menu. Its type is assigned later by InitData.
/// </summary>
public class FightRankTabBtnUI
{
    public GameObject gameObject;
    UISprite Sprite;
    UILabel Label;
    UISprite Sprite_RedTips;

    public EFightRankDialogType type;

    public FightRankTabBtnUI(GameObject go, IFightRankDialogCallback callback)
    {
        gameObject = go;
        Sprite = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite");
        Label = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label");
        Sprite_RedTips = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RedTips");

        // The click handler reads type when the click happens, not when the handler is attached.
        // The value set by InitData is therefore the one sent to ChangeTab.
        TGCommonFunc.AddBtnMsg(Sprite.gameObject, delegate(GameObject g){
            callback.ChangeTab(type);
        }, UIButtonMsg.Trigger.OnClick, AudioType.TabClick);
    }

    public void Destroy()
    {
        Sprite = null;
        Label = null;
        Sprite_RedTips = null;
        if(gameObject != null)
        {
            Object.Destroy(gameObject);
            gameObject = null;
        }
    }

    /// <summary>
    /// Also clears the red dot, so each button starts without it after initialisation.
    /// </summary>
    public void InitData(FightRankConfigData data)
    {
        type = data.type;
        Label.text = data.name;
        ShowRedTips(false);
    }

    /// <summary>
    /// A selected tab uses sprite "tab_1" and a blue label, RGB 0.2, 0.2, 1. An unselected tab uses
    /// "tab_0" and the colour 207, 253, 248 out of 255.
    /// </summary>
    public void Select(bool select)
    {
        Sprite.spriteName = select ? "tab_1" : "tab_0";
        Label.color = select? new Color(0.2f, 0.2f, 1) : new Color(207 / 255f, 253 / 255f, 248 / 255f);
    }

    /// <summary>
    /// The object is activated or deactivated only when its state differs from the requested one.
    /// </summary>
    public void ShowRedTips(bool show)
    {
        if(Sprite_RedTips != null && Sprite_RedTips.gameObject.activeSelf != show)
        {
            Sprite_RedTips.gameObject.SetActive(show);
        }
    }
}

#endregion
