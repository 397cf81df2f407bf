/*
 * Drives one row of a battle-trial activity list. The constructor finds the row's child widgets by
 * name and wires three buttons. setData stores the activity config, writes the description, then
 * calls refreshState for the server state and showItems for the reward icons. The click handlers
 * read localData when pressed, so setData must run before any press. showItems keeps `items` in
 * the same order as the icons it creates under Con_Item, which lets showTips map a pressed icon
 * back to its data by index. Destory releases the item data and destroys the row object.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

/// <summary>
/// 战斗试炼单条活动UI
/// </summary>
public class BattleTrialsUI
{
    public GameObject gameObject;                                           //活动UI物件
    /// <summary>
    /// Main UI object, passed to the tips manager as the parent for item tips.
    /// </summary>
    private GameObject root;
    private UILabel Label_Description;                                      //活动描述标签
    private UILabel Label_Progress;                                         //活动达成进度
    private UIButton Button_Get;                                            //领取奖励按钮
    private UIButton Button_Go;                                             //前往活动按钮
    private UISprite Sprite_Complete;                                       //完成标记
    private UIButton Sprite_NotComplete;                                    //进度标记
    private GameObject Con_Item;                                            //物品面板
    /// <summary>
    /// Read by the click handlers at click time, so they always act on the config from the most
    /// recent setData.
    /// </summary>
    private SportsItemData localData;                                       //单活动配置数据
    private Int32 currentProgress;                                          //当前进度
    /// <summary>
    /// Parallel to the children of Con_Item: entry i holds the data for child i, as built by
    /// showItems.
    /// </summary>
    private List<ItemNormalData> items;                                     //物品UI集合

    /// <summary> 构
    /// </summary>
    /// <param name="obj">活动对象</param>
    /// <param name="root">游戏主ui</param>
    public BattleTrialsUI(GameObject obj,GameObject root)
    {
        this.root = root;
        gameObject = obj;
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_Progress = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Progress");
        Button_Get = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Get");
        Button_Go= TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Go");
        Sprite_Complete = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Complete");
        Sprite_NotComplete = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Sprite_NotComplete");
        Con_Item = TGCommonFunc.GetGameObjectByName(gameObject, "Con_Item");

        //绑定监听事件
        TGCommonFunc.AddBtnMsg(Button_Get.gameObject, delegate(GameObject btn)
        {
            ActivityMixSysManager.getInstance().ClickGetReward(localData.id);
        });
        TGCommonFunc.AddBtnMsg(Button_Go.gameObject, delegate(GameObject btn)
        {
            OnClickButton(localData.jumpSys);
        });
        // Sprite_NotComplete jumps to the same systems as Button_Go. refreshState shows it only
        // when showButton is false, so whichever of the two is visible gives the way in.
        TGCommonFunc.AddBtnMsg(Sprite_NotComplete.gameObject, delegate(GameObject btn)
        {
            OnClickButton(localData.jumpSys);   
        });      
    }

    /// <summary>
    /// 进行系统跳转并传递参数
    /// </summary>
    /// <param name="jumpSys"></param>
    void OnClickButton(List<ELimitSystemType> jumpSys)
    {
        EldaRaCore.LeaveCheckSys(ELimitSystemType.ELMT_OACTIVE);//活动返回时场景置为主城当前
        // Sends one LobbyNPCGuide event per listed system, carrying that system's npc name. An
        // empty list sends no event, but the welfare panel is still hidden afterwards.
        for (int i = 0; i < jumpSys.Count; i++)
        {
            GameEvent gameEvent = new GameEvent()
            {
                EvtType = EventMainType.LobbyNPCGuide,
                Para = game_client_.getLimitSystemData((int)jumpSys[i]).npc_name_
            };
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvent);
        }
        WelfareSysManager.getInstance().hide();
    }

    /// <summary>
    /// Finds the index of the pressed icon among Con_Item's children and shows the tip for items at
    /// that index. This relies on showItems adding data and icons in the same order. A button that
    /// is not a child shows nothing.
    /// </summary>
    private void showTips(GameObject btn)
    {
        for (int i = 0; i < Con_Item.transform.childCount; i++)
        {
            if (Con_Item.transform.GetChild(i).gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(root, items[i], btn.transform.position, Vector3.zero, true, string.Empty);
                break;
            }
        }
    }

    /// <summary>
    /// Ignores which icon was released and hides whatever tip is open.
    /// </summary>
    private void hideTips(GameObject btn)
    {       
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// 传入数据进行赋值
    /// </summary>
    /// <param name="_data">活动数据</param>
    public void setData(SportsItemData _data)
    {
        localData = _data;
        Label_Description.text = localData.description;
        refreshState();
        showItems();
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    public void refreshState()
    {
        ActivityMixServerData temp = ActivityMixSysManager.getInstance().GetActivityData(localData.id);

        // With no server data yet, the widgets keep whatever state they were last given.
        if (temp == null)
            return;        
        ActivitySportsServerData sportsServerdata = temp as ActivitySportsServerData;

        // Everything except Sprite_NotComplete is hidden first, so each branch below only switches
        // on what applies. Each branch sets Sprite_NotComplete itself.
        Sprite_Complete.gameObject.SetActive(false);
        Button_Get.gameObject.SetActive(false);
        Button_Go.gameObject.SetActive(false);
        Label_Progress.gameObject.SetActive(false);

        // Any state ordered at or above ALREADY_GET counts as finished and shows only the complete
        // mark.
        if (sportsServerdata.state >= ActivityMixRewardState.ALREADY_GET)
        {
            Sprite_Complete.gameObject.SetActive(true);
            Sprite_NotComplete.gameObject.SetActive(false);
        }
        else if (sportsServerdata.state == ActivityMixRewardState.Complete)
        {
            Button_Get.gameObject.SetActive(true);
            Sprite_NotComplete.gameObject.SetActive(false);
        }
        else if (sportsServerdata.state == ActivityMixRewardState.INIT)
        {
            // Sprite_NotComplete and Button_Go are set to opposite visibility. For example,
            // showButton true shows Button_Go and hides Sprite_NotComplete.
            if (localData.showButton == false)
                Sprite_NotComplete.gameObject.SetActive(true);
                else
                Sprite_NotComplete.gameObject.SetActive(false);
            Button_Go.gameObject.SetActive(localData.showButton);
            Label_Progress.gameObject.SetActive(true);
            // For example, currNum 3 and MaxNum 10 display "3/10".
            Label_Progress.text = sportsServerdata.currNum + "/" + sportsServerdata.MaxNum;
        }
    }

    /// <summary>
    /// 展示物品
    /// </summary>
    private void showItems()
    {
        if (Con_Item != null)
        {
            // Each pass destroys child 0 immediately, so childCount drops and the loop ends. A
            // deferred destroy would leave childCount unchanged until the frame ends.
            while (Con_Item.transform.childCount > 0)
            {
                GameObject temp = Con_Item.transform.GetChild(0).gameObject;
                temp.SetActive(false);
                GameObject.DestroyImmediate(Con_Item.transform.GetChild(0).gameObject);
            }
            // Old item data is released before the list is reused. On the first call the list is
            // created instead.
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
            if (this.localData != null)
            {
                if (this.localData.items != null)
                {
                    for (int i = 0; i < this.localData.items.Count; i++)
                    {
                        // Null reward entries are skipped, but the position below still uses i, so
                        // a skipped entry leaves a gap. For example, rewards [A, null, B] put A at
                        // x=0 and B at x=200.
                        if (this.localData.items[i] != null)
                        {
                            GameObject go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", Con_Item.gameObject);
                            if (go != null)
                            {
                                ItemNormalUI itemShow = new ItemNormalUI(go);

                                ItemNormalData itemData = PubMethod.GetItemNormalData(this.localData.items[i], false, "Plan1");
                                // The data is added only when an icon was created, which keeps
                                // `items` aligned with Con_Item's children.
                                items.Add(itemData);

                                itemShow.Show(itemData, string.Empty);
                                itemShow.nameShow = false;
                                go.transform.localPosition = new Vector3(100 * i, 0f, 0f);
                                go.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                                // Pressing an icon shows its tip and releasing it hides the tip.
                                TGCommonFunc.AddBtnMsg(go, showTips, UIButtonMsg.Trigger.OnPress);
                                TGCommonFunc.AddBtnMsg(go, hideTips, UIButtonMsg.Trigger.OnRelease);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 返回本项活动数据
    /// </summary>
    /// <returns></returns>
    public SportsItemData getData()
    {
        return localData;
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void Destory()
    {
        root = null;
        Label_Description=null;
        Label_Progress=null;
        Button_Get =null;
        Button_Go=null;
        Sprite_Complete=null;
        Sprite_NotComplete=null;
        Con_Item=null;
        localData=null;
        currentProgress = 0;
        // After this the instance holds no widgets or data and cannot be used again.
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
