/*
 * Shows one row for a return-reward goal. setData stores the goal and fills in the description.
 * refreshState then chooses which status widgets to show, based on the client's backflow entry for
 * the goal id, and showItems rebuilds the reward icons. The claim button sends a command carrying
 * that id. The go button tries each jump target in turn and leaves the reward screen at the first
 * one that is open. Holding a reward icon shows its tip and releasing it hides the tip; the icon's
 * child index picks its data from items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIRegressPackItemScript
{
    public GameObject gameObject;

    UILabel Label_Description;                      // 目标描述

    UILabel Label_Progress;                         // 进度描述

    UIButton Button_Get;                            // 领取按钮
    UIButton Button_Go;                             // 前往完成按钮

    UISprite Sprite_Complete;                       // 完成状态
    UISprite Sprite_InRun;                          // 正在进行状态

    GameObject Con_Item;                            // 道具容器

    RegressPackItemsData localData;                 // 当前面板的显示数据
    int currentProgress;


    // item data
    List<ItemNormalData> items;

	/// <summary>
	/// Looks up each child widget by name under obj and routes both buttons to buttonClick, so the
	/// prefab must contain every one of these names.
	/// </summary>
	public UIRegressPackItemScript(GameObject obj) 
	{
        gameObject = obj;

        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Progress = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Progress");

        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");
        Button_Go = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Go");

        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Complete");
        Sprite_InRun = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_InRun");

        Con_Item = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Item");


        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Normal);
        TGCommonFunc.AddBtnMsg(Button_Go.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.Button_Normal);
	}

    void buttonClick(GameObject btn)
    {
        if ( btn == Button_Get.gameObject )
        {
            EldaRaCore.HandleGMCmd("commerceAct_singleoperate 57 0 " + localData.id);
        }
        else if (btn == Button_Go.gameObject)
        {
            string errorTips = string.Empty;
            bool res = false;
            // Jump targets are tried in list order and the first whose check returns an empty tip
            // wins. A family target while the player has no family shows its own dialog and stops
            // the loop.
            for (int n = 0; n < localData.jumpSys.Count; n++)
            {
                // back flow is not open family
                if (localData.jumpSys[n] == GameClient.ELimitSystemType.eST_Family && GameClient.game_client_.family_active_ == null)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("您还没有军团，请先创建军团！");
                    break;
                }
                errorTips = PubMethod.ChangeSysCheckOpen(localData.jumpSys[n]);

                if ( String.IsNullOrEmpty(errorTips) )
                {
                    RegressPackSysManager.getInstance().Exit();
                    res = true;
                    break;
                }
            }


            if (!res)
            {
                // With one target the player sees that target's own reason. With several, one
                // generic not-open message is shown instead.
                PublicDialogSys.GetInstance().ShowFlashDialog(localData.jumpSys.Count > 1 ? "系统未开启" : errorTips);
            }

        }
    }

    void showTips(GameObject btn)
    {
        // Child index n lines up with items[n] because showItems adds one icon and one data entry
        // at each step, in the same order.
        for ( int n = 0; n < Con_Item.transform.childCount; n++)
        {
            if ( Con_Item.transform.GetChild(n).gameObject == btn )
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), items[n], btn, 0);
                break;
            }
        }
        
    }

    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public void setData(RegressPackItemsData _data)
    {
        // localData must be set first, because refreshState and showItems both read it.
        localData = _data;

        currentProgress = RegressPackSysManager.getInstance().regressProgress(localData.id);

        Label_Description.text = localData.description;

        refreshState();

        showItems();
    }

    public void refreshState()
    {
        // Progress text is complete/need from the live client entry, so 3 and 5 give "3/5". The id
        // is cast to byte, so it must be a byte key present in the table.
        Label_Progress.text = GameClient.game_client_.backflow_datas_[(byte)localData.id].complete_value_.ToString() + "/" + GameClient.game_client_.backflow_datas_[(byte)localData.id].need_value_.ToString();

        byte type_ = GameClient.game_client_.backflow_datas_[(byte)localData.id].state_;

        // Every status widget is hidden first, so each state below turns on only what it needs and
        // nothing from an earlier state stays visible.
        Sprite_Complete.gameObject.SetActive(false);
        Sprite_InRun.gameObject.SetActive(false);
        Button_Get.gameObject.SetActive(false);
        Button_Go.gameObject.SetActive(false);
        Label_Progress.gameObject.SetActive(false);

        // 已领取
        if (type_ == 2)
        {
            Sprite_Complete.gameObject.SetActive(true);
            return;
        }

        // 可领取
        if ( type_ == 1)
        {
            Button_Get.gameObject.SetActive(true);
            return;
        }

        // 未完成
        if (type_ == 0)
        {
            // A jump value of zero means there is nowhere to go, so the in-progress sprite
            // replaces the go button.
            if (GameClient.game_client_.backflow_datas_[(byte)localData.id].jumpSys == 0)
            {
                Button_Go.gameObject.SetActive(false);
                Sprite_InRun.gameObject.SetActive(true);
            }
            else
            {
                Button_Go.gameObject.SetActive(true);
            }
            
            if (localData.showProgress)
            {
                Label_Progress.gameObject.SetActive(true);
            }

            return;
        }
            

        //正在进行
        {
            Button_Go.gameObject.SetActive(true);

            if (localData.showProgress)
            {
                Label_Progress.gameObject.SetActive(true);
            }
            Button_Go.isEnabled = false;
        }
    }

    // 显示道具
    void showItems()
    {
        // Old icons are destroyed before new ones are built. Unity's Destroy takes effect at the
        // end of the frame, so counting children while destroying still visits each one.
        for (int n = 0; n < Con_Item.transform.childCount; n++)
        {
            GameObject.Destroy(Con_Item.transform.GetChild(n).gameObject);
        }

        items = new List<ItemNormalData>();

        for (int n = 0, maxItems= localData.items.Count; n < maxItems; n++)
        {
            // 为了跳出
            if (localData.items[n].reward_count_ == 0.0f)
            {
                break;
            }

            GameObject newGo = PubMethod.GetInstanceGobyPrefab(
                RegressPackSysManager.getInstance().prefabGoDict["SharePrefab/RewardItemPrefab"] as GameObject
                , Con_Item.gameObject);

            ItemNormalUI scp = new ItemNormalUI(newGo);

            ItemNormalData _data = PubMethod.GetItemNormalData(localData.items[n], false, "Plan1");
            items.Add(_data);
            scp.Show(_data, string.Empty);

            scp.nameShow = false;

            // Icons sit 120 units apart at 90% scale, so the third icon (n = 2) is at x = 240.
            newGo.transform.localPosition = new Vector3(40 * n * 3, 0, 0);
            newGo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            // Press shows the item tip and release hides it, which gives a hold-to-view tip.
            TGCommonFunc.AddBtnMsg(newGo, showTips, UIButtonMsg.Trigger.OnPress, AudioType.Button_Normal);
            TGCommonFunc.AddBtnMsg(newGo, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.Button_Normal);
        }

    }
}
