/*
 * Builds a lottery-box screen under the UI camera and wires its back and shop buttons to the
 * supplied callback object. It is filled in two stages: InitData creates one reward icon per
 * configured item, and InitBoxData binds each child of the "Boxs" node to a box entry keyed by
 * that entry's id. Later refresh calls find boxes by id and ignore unknown ids. Destroy tears down
 * the child widgets before the root object, and the instance cannot be reused afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Logic;
using static GameClient;

public class LotteryBoxSysUI
{
    public GameObject gameObject;

    private GameObject RewardsParent;
    private List<ItemNormalUI> RewardItems;

    private UILabel Label_TCoinNum;
    private GameObject Btn_GoShop;
    private GameObject Button_Back;
    private GameObject Label_BackflowTips;

    private Dictionary<int, LotteryBoxItemUI> LotteryBoxItems;

    private ILotteryBoxCallBack callback;

    private LotteryBoxConfigData data;

    public LotteryBoxSysUI(ILotteryBoxCallBack callback)
    {
        this.callback = callback;
        var parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("LotteryBoxSys/LotteryBoxSys", parent);

        RewardsParent = TGCommonFunc.GetGameObjectByName(gameObject, "Rewards");

        Label_TCoinNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TCoinNum");
        Button_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Back");
        Btn_GoShop = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_GoShop");
        Label_BackflowTips = TGCommonFunc.GetGameObjectByName(gameObject, "Label_BackflowTips");
        LotteryBoxItems = new Dictionary<int, LotteryBoxItemUI>();

        RewardItems = new List<ItemNormalUI>();
        TGCommonFunc.AddBtnMsg(Button_Back, OnBtnClick, global::UIButtonMsg.Trigger.OnClick, AudioType.AssetClck);
        TGCommonFunc.AddBtnMsg(Btn_GoShop, OnBtnClick, global::UIButtonMsg.Trigger.OnClick, AudioType.AssetClck);
    }

    /// <summary>
    /// Both buttons share this handler. The clicked object is matched by reference against the
    /// stored buttons, so any other object passed in does nothing.
    /// </summary>
    void OnBtnClick(GameObject go)
    {
        if (go == Button_Back)
        {
            callback.OnBack();
        }
        else if (go == Btn_GoShop)
        {
            callback.OnGoShop();
        }
    }
    public void ShowBackflowTips(bool show)
    {
        if (Label_BackflowTips != null)
        {
            Label_BackflowTips.SetActive(show);
        }
    }
    /// <summary>
    /// Null data is ignored. Each call appends new icons to RewardsParent and RewardItems without
    /// removing earlier ones, so a second call adds a second set next to the first.
    /// </summary>
    public void InitData(LotteryBoxConfigData data)
    {
        if (data != null)
        {
            this.data = data;
            for (int i = 0; i < this.data.items.Count; i++)
            {
                var go = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", RewardsParent);

                var item = new ItemNormalUI(go);
                RewardItems.Add(item);
                var dd = PubMethod.GetItemNormalData(this.data.items[i], false, "Plan1");

                item.Show(dd, string.Empty);
                item.nameShow = false;
                // Pressing an icon shows its tip and releasing hides it. ShowTips finds the
                // matching item by comparing against this same go.
                TGCommonFunc.AddBtnMsg(go, ShowTips, global::UIButtonMsg.Trigger.OnPress, AudioType.AssetClck);
                TGCommonFunc.AddBtnMsg(go, HideTips, global::UIButtonMsg.Trigger.OnRelease, AudioType.AssetClck);
            }
        }
    }

    /// <summary>
    /// Entries are paired with scene children by index, so boxDatas needs at least as many entries
    /// as "Boxs" has children, or the index throws. Duplicate ids make Dictionary.Add throw. Fewer
    /// than two entries only logs an error and builds nothing.
    /// </summary>
    public void InitBoxData(List<LotteryBoxItemData> boxDatas)
    {
        if (boxDatas != null && boxDatas.Count >= 2)
        {
            var go = TGCommonFunc.GetGameObjectByName(gameObject, "Boxs");
            int childCount = go.transform.childCount;
            for (int i = 0; i < childCount; i++)
            {
                var item = new LotteryBoxItemUI(go.transform.GetChild(i).gameObject, callback);
                item.InitData(boxDatas[i]);

                LotteryBoxItems.Add(boxDatas[i].id, item);
            }
        }
        else
        {
            EldaRaCore.LogError("InitBoxData() error");
        }
    }

    public void RefreshTCoin(string num)
    {
        Label_TCoinNum.text = num;
    }

    /// <summary>
    /// Like RefreshTime and RefreshForFree, this does nothing for an id that InitBoxData did not
    /// register.
    /// </summary>
    public void RefreshBoxData(int id, LotteryBoxItemRefreshData refreshData)
    {
        if (LotteryBoxItems.ContainsKey(id))
        {
            LotteryBoxItems[id].Refresh(refreshData);
        }
    }
    public void RefreshTime(int id, string timeStr)
    {
        if (LotteryBoxItems.ContainsKey(id))
        {
            LotteryBoxItems[id].RefreshTime(timeStr);
        }
    }

    public void RefreshForFree(int id)
    {
        if (LotteryBoxItems.ContainsKey(id))
        {
            LotteryBoxItems[id].RefreshForFree();
        }
    }

    /// <summary>
    /// Does a linear search for the reward item whose BoxGO is the pressed object and anchors the
    /// tip at that object's position. The first match ends the search.
    /// </summary>
    public void ShowTips(GameObject go)
    {
        for (int i = 0; i < RewardItems.Count; i++)
        {
            if (RewardItems[i].BoxGO == go)
            {
                CommonTipsManager.getInstance().showTips(gameObject, RewardItems[i].DialogData, go.transform.position, Vector3.zero, true, string.Empty, 0);
                break;
            }
        }
    }

    public void HideTips(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Child widgets are destroyed before the root object, and the list and dictionary are then set
    /// to null. Refresh or tip calls made on this instance afterwards are not valid.
    /// </summary>
    public void Destroy()
    {
        RewardsParent = null;
        Label_TCoinNum = null;
        Button_Back = null;
        Btn_GoShop = null;

        if (RewardItems != null)
        {
            for (int i = 0; i < RewardItems.Count; i++)
            {
                RewardItems[i].Destory();
            }
            RewardItems.Clear();
            RewardItems = null;
        }
        if(LotteryBoxItems!=null)
        {
            var itor = LotteryBoxItems.GetEnumerator();
            while (itor.MoveNext())
            {
                itor.Current.Value.Destroy();
            }
            LotteryBoxItems.Clear();
            LotteryBoxItems = null;
        }

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
    }
}
