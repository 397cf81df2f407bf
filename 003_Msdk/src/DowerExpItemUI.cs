/*
 * One slot in an item-feeding panel. It shows an item's quality frame, its icon and a
 * "placed/owned" count. Its corner minus button sends repeated negative deltas through the
 * callback while it is held down. The owner decides the real change and calls ChangeCount back.
 * Show must run before ChangeCount or isHave because both read data. When the placed count reaches
 * the owned count the icon switches to a grey atlas.
 */
using UnityEngine;
using System;

public class DowerExpItemUI
{
    private GameObject itemGo;
    private UISprite quality;
    private UISprite icon;
    private UILabel countLabel;
    public ItemNormalData data; //该类的道具信息
    private GameObject subtractGo;  //该类的减号按钮Go
    private UIAtlas grayAtlas;

    /// <summary>
    /// Running total, changed only through ChangeCount deltas.
    /// </summary>
    public int count; //每放一个+1，每删掉一个-1

    /// <summary>
    /// The callback receives this slot, false, and a negative delta.
    /// </summary>
    private System.Action<DowerExpItemUI, bool, int> CallBack;  //增减回调（与Data.Count取min）
    private bool isDown;  //按照按钮
    private int timerId1;
    private int timerId2;

    public DowerExpItemUI(GameObject go, System.Action<DowerExpItemUI, bool, int> callBack)
    {
        this.itemGo = go;
        this.CallBack = callBack;
        quality = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "Sprite_Quality");
        icon = TGCommonFunc.GetComponentByName<UISprite>(itemGo, "Sprite_ItemIcon");

        countLabel = TGCommonFunc.GetComponentByName<UILabel>(itemGo, "Label_ItemCount");
        subtractGo = TGCommonFunc.GetGameObjectByName(itemGo, "Panel_Corner");

        TGCommonFunc.AddBtnMsg(subtractGo, BtnClickDown, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(subtractGo, BtnClickUp, UIButtonMsg.Trigger.OnRelease);
    }

    /// <summary>
    /// A press sends -1 at once. After 0.5 s a repeating timer fires every 0.1 s and sends -4, -5
    /// and so on, capped at -10. addNum starts at 3 and is incremented before each send.
    /// </summary>
    public void BtnClickDown(GameObject go)
    {
        isDown = true;
        if (isDown && go.activeSelf)
        {
            CallBack(this, false, -1);
            timerId1 = TimerHelper.SetTimer(()=> 
            { 
                if(isDown)
                {
                    int addNum = 3;
                    timerId2 = TimerHelper.SetRepeatTimer(()=>
                    {
                        if(isDown)
                    {
                        if (addNum < 10)
                            addNum++;
                        // Once the minus button is hidden, for example when ChangeCount took the
                        // count to zero, the hold stops and both timers are killed.
                        if (go.activeSelf)
                        {
                            CallBack(this, false, -addNum);
                        }
                        else
                        {
                            isDown = false;
                            TimerHelper.KillTimer(timerId1);
                            TimerHelper.KillTimer(timerId2);
                        }
                    }
                         else
                        {
                            // Covers a tick that runs after release has cleared isDown.
                            TimerHelper.KillTimer(timerId1);
                            TimerHelper.KillTimer(timerId2);
                        }
                    }, 0.1f);
                } 
            }, 0.5f);
        }
    }

    public void BtnClickUp(GameObject go)
    {
        // Clearing the flag and killing both timers ends any hold in progress.
        isDown = false;
        TimerHelper.KillTimer(timerId1);
        TimerHelper.KillTimer(timerId2);
    }

    public GameObject BoxGO
    {
        get

        {
            return itemGo;
        }
    }

    public void Show(ItemNormalData data)
    {
        this.data = data;
        quality.spriteName = data.QualityBgName;
        icon.atlas = data.UseAtlas;
        icon.spriteName = data.ItemIcon;
        countLabel.text = count + "/" + data.ItemCount;
        // The grey atlas is looked up once per Show, using the item atlas's name under
        // "ShareResources/".
        grayAtlas = PubMethod.GetAtlasByAtlasName("ShareResources/" + data.UseAtlas.name,false,true);
        // A zero delta applies the minus-button visibility and the atlas choice without changing
        // count.
        ChangeCount(0);
    }

    /// <summary>
    /// 该类的增减 CountBar回调用 
    /// </summary>
    public void ChangeCount(int count)
    {
        // The argument is a delta, not a new total: count 5 with ChangeCount(-3) becomes 2 and the
        // label reads "2/owned".
        this.count += count;

        // The minus button is visible only while at least one item is placed.
        subtractGo.SetActive(this.count > 0);
        countLabel.text = this.count + "/" + data.ItemCount;
        // Example: with 10 owned and count 10, the icon greys out.
        if (this.count>=data.ItemCount)
        {
            icon.atlas = grayAtlas;
        }
        else
        {
            icon.atlas = data.UseAtlas;
        }
    }

    public ItemNormalData DialogData
    {
        get
        {
            return data;
        }
        set
        {
            data = value;
        }
    }

    /// <summary>
    /// True while fewer items are placed than owned.
    /// </summary>
    public bool isHave
    {
        get
        {
            return count<data.ItemCount;
        }
    }

}
