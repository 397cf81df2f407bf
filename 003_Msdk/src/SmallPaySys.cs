/*
 * Builds and drives the small-recharge activity screens on the UI camera: a plain tip popup, and
 * the main panel with the day's reward row, day boxes, grand reward, progress bar and action
 * button. SmallPayUI gets everything it shows from SmallPaySysMgr: the pay total, the button and
 * grand-reward states, the time left and the day data. InitData must run before refresh,
 * RefreshBoxState or a click can work, because it sets data and fills the reward row. Button
 * presses either send a command string through EldaRaCore.HandleGMCmd or open a SmallPayPreviewUI
 * for the chosen day.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//一条数据
public class SmallPayData
{
    /// <summary>
    /// Item id of this entry; it is matched against the server's item_id_ values and sent back in
    /// the claim command.
    /// </summary>
    public int id;
    /// <summary>
    /// Amount that must be recharged for this entry; an entry with 0 here is what
    /// SmallPaySysMgr.GetFinalReward treats as a grand reward.
    /// </summary>
    public int smallPay;
    /// <summary>
    /// Texture name; InitData loads "&lt;theme&gt;.png" from the "SmallPayTexture/&lt;theme&gt;"
    /// path.
    /// </summary>
    public string theme;
    public int day;
    public int ActivityID;
    public List<GameClient.PlayerReward> items;

    /// <summary>
    /// Starts with an empty reward list, so InitData's loop over items runs zero times rather than
    /// failing when no rewards are set.
    /// </summary>
    public SmallPayData()
    {
        items = new List<GameClient.PlayerReward>();
    }
}


/// <summary>
/// Standalone popup that shows one line of reward text on an instantiated
/// "SmallPaySys/SmallPayTips" panel.
/// </summary>
public class SmallPayTipsUI
{
    GameObject gameObject;

    UILabel TipsLabel;
    public SmallPayTipsUI()
    {
        Init();
    }
    /// <summary>
    /// Creates the panel under the UI camera, finds its label, and hides it until ShowTips is
    /// called.
    /// </summary>
    void Init()
    {
        GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        this.gameObject = PubMethod.GetInstanceGObyPath("SmallPaySys/SmallPayTips", uiCameraGO);

        TipsLabel = TGCommonFunc.GetComponentByName<UILabel>(this.gameObject, "Label_RewardInfo");

        this.gameObject.SetActive(false);
    }
    public void ShowTips(String str)
    {
        // After Destroy the panel reference is null, so the popup is built again here rather than
        // writing to a destroyed label.
        if (this.gameObject == null)
            Init();

        TipsLabel.text = str;

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Drops both references so a later ShowTips takes the Init path instead of using destroyed
    /// objects.
    /// </summary>
    public void Destroy()
    {
        GameObject.Destroy(gameObject);
        this.gameObject = null;
        TipsLabel = null;
    }
}

//界面显示
public class SmallPayUI
{

    //存储界面的GameObject
    public GameObject gameObject;

    UITexture Texture_Theme;
    UISpriteLabel PayNumLabel;
    UILabel Label_LeftTime;
    UILabel Label_HasPay;
    UILabel Label_NeedPay;
    UILabel Label_PayDay;
    GameObject RewardsParent;
    List<ItemNormalUI> Rewards;
    GameObject Btn_Get;
    UILabel Btn_Get_Label;
    GameObject[] Btn_BoxArr;
    UISlider Slider_Progress;//进度条

    ItemNormalUI FinalReward;//终极大奖

    //当前选择
    public SmallPayData data;
    public int finalRewardId;

    List<GameObject> itemobjs;
    UILabel descLabel1;
    UILabel descLabel2;
    GameObject SmallPayPreviewPanelGo;
    GameObject RewardItemPrefabGo;
    SmallPayPreviewUI previewUI;

    //构造
    public SmallPayUI(GameObject uiGo, UnityEngine.Object SmallPayPreviewPanelGo, UnityEngine.Object RewardItemPrefabGo)
    {
        // itemobjs holds the cloned reward items whose effect child CloseGet hides.
        if (itemobjs == null)
            itemobjs = new List<GameObject>();

        this.gameObject = uiGo;
        this.RewardItemPrefabGo = (GameObject)RewardItemPrefabGo;
        //查找
        this.SmallPayPreviewPanelGo = TGCommonFunc.GetGameObjectByName(gameObject, "SmallPayPreviewPanel");

        Texture_Theme = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Theme");
        PayNumLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "PayNumLabel");
        Label_LeftTime = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_LeftTime");
        Label_HasPay = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_HasPay");
        Label_NeedPay = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_NeedPay");
        Label_PayDay = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "PayDayLabel");
        RewardsParent = TGCommonFunc.GetGameObjectByName(gameObject, "RewardsParent");
        Btn_Get = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Get");
        Btn_Get_Label = TGCommonFunc.GetComponentByName<UILabel>(Btn_Get, "Label");
        Slider_Progress = TGCommonFunc.GetComponentByName<UISlider>(gameObject, "Slider_Progress");
        FinalReward = new ItemNormalUI(TGCommonFunc.GetGameObjectByName(gameObject, "FinalReward"));
        descLabel1 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "LabelNow");
        descLabel2 = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "LabelMax");



        Rewards = new List<ItemNormalUI>();
        GameObject Boxs = TGCommonFunc.GetGameObjectByName(gameObject, "Boxs");
        // Each child of "Boxs" becomes one day box, in child order; buttonClick maps box k to the
        // day entry with id day + k.
        int i = Boxs.transform.childCount;
        Btn_BoxArr = new GameObject[i];
        for (int k = 0; k < i; ++k)
        {
            Btn_BoxArr[k] = Boxs.transform.GetChild(k).gameObject;
            TGCommonFunc.AddBtnMsg(Btn_BoxArr[k], buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.UIButton);
        }
        TGCommonFunc.AddBtnMsg(Btn_Get, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.UIButton);
        // Pressing the grand reward shows its tip and releasing hides it, while a click goes to
        // buttonClick to claim it.
        TGCommonFunc.AddBtnMsg(FinalReward.BoxGO, FinalRewardTipsShow, UIButtonMsg.Trigger.OnPress, AudioType.UIButton);
        TGCommonFunc.AddBtnMsg(FinalReward.BoxGO, FinalRewardTipsHide, UIButtonMsg.Trigger.OnRelease, AudioType.UIButton);
        TGCommonFunc.AddBtnMsg(FinalReward.BoxGO, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.UIButton);
        // The panel stays hidden until InitData enables it.
        Enable(false);
        // The grand reward's effect starts off; RefreshFinalButtonState turns it on only when the
        // grand reward can be claimed.
        this.FinalReward.BoxGO.transform.FindChild("FXU_RewardItemPrefab01").gameObject.SetActive(false);
    }
    //背景显示状态
    public void Enable(bool enable)
    {
        if (this.gameObject != null)
            this.gameObject.SetActive(enable);
    }

    /// <summary>
    /// Nulls every reference after destroying the panel, so SmallPaySysMgr sees gameObject == null
    /// and builds a new panel next time.
    /// </summary>
    public void Destroy()
    {
        GameObject.Destroy(gameObject);
        this.gameObject = null;
        this.Texture_Theme = null;
        this.PayNumLabel = null;
        this.Label_LeftTime = null;
        this.Label_HasPay = null;
        this.Label_NeedPay = null;
        this.Label_PayDay = null;
        this.RewardsParent = null;
        this.Rewards = null;
        this.Btn_Get = null;
        this.Btn_Get_Label = null;
        this.Btn_BoxArr = null;
        this.Slider_Progress = null;
        this.FinalReward = null;
        this.data = null;
        this.itemobjs = null;
        this.descLabel1 = null;
        this.descLabel2 = null;

        if (previewUI != null)
        {
            previewUI.Destroy();
            previewUI = null;
        }
        this.SmallPayPreviewPanelGo = null;

        this.RewardItemPrefabGo = null;
    }


    //AssetBundle加载回调
    void budleCall(UnityEngine.Object bundle, params object[] _params)
    {
        Texture_Theme.mainTexture = bundle as UnityEngine.Texture;
    }


    //初始化数据
    public void InitData(SmallPayData data, GameClient.PlayerReward finalReward, int finalRewardId)
    {
        this.data = data;
        this.finalRewardId = finalRewardId;
        Enable(true);

        // The theme texture loads asynchronously; Destroy may have nulled Texture_Theme before the
        // callback runs, hence the null check.
        EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate(data.theme + ".png", "SmallPayTexture/" + data.theme, AssetType.AT_Texture, (UnityEngine.Object texture) =>
        {
            if (Texture_Theme != null && texture != null)
            {
                Texture_Theme.gameObject.SetActive(true);
                Texture_Theme.mainTexture = texture as Texture2D;
            }
        }, true);

        PayNumLabel.text = data.smallPay.ToString();
        PayNumLabel.LabelText = data.smallPay.ToString();
        // Shows how many days have been paid so far, counted by SmallPaySysMgr.GetPayDayNum.
        Label_PayDay.text = "储值满5天，还可以领取豪华大奖(已储值[ffe757]" + SmallPaySysMgr.GetInstance().GetPayDayNum().ToString() + "[-]天)";
        descLabel1.text = "今日已储值";
        descLabel2.text = "再储值";

        //初始化终极大奖
        ItemNormalData itemNormalData = PubMethod.GetItemNormalData(finalReward, false, "Plan1");
        FinalReward.Show(itemNormalData, string.Empty);

        // Removes the reward items left from a previous InitData before the new ones are cloned.
        for (int i = RewardsParent.transform.childCount - 1; i >= 0; --i)
        {
            NGUITools.Destroy(RewardsParent.transform.GetChild(i).gameObject);
            itemobjs.Clear();
        }

        for (int i = 0; i < data.items.Count; ++i)
        {
            // One clone of the reward item prefab per reward in data.items, named by its index and
            // placed under RewardsParent.
            GameObject goCloned = UnityEngine.Object.Instantiate(RewardItemPrefabGo) as GameObject;
            PubMethod.DefineChildPosition(goCloned, RewardsParent);//确定父节点
            goCloned.name = i.ToString();
            ItemNormalUI itemUi = new ItemNormalUI(goCloned);
            ItemNormalData itemData = PubMethod.GetItemNormalData(data.items[i], false, "Plan1");
            itemUi.Show(itemData, string.Empty);
            itemUi.nameShow = false;
            Rewards.Add(itemUi);
            // Scroll dragging is turned off on the clone when the prefab has a UIDragScrollView,
            // so pressing an item only drives the tip.
            if (goCloned.GetComponent<UIDragScrollView>())
                goCloned.GetComponent<UIDragScrollView>().enabled = false;
            TGCommonFunc.AddBtnMsg(goCloned, showTips, UIButtonMsg.Trigger.OnPress, AudioType.UIButton);
            TGCommonFunc.AddBtnMsg(goCloned, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.UIButton);
            itemobjs.Add(goCloned);
        }
        // Grid layout and scroll position are reset after all clones are added, so the row starts
        // at its first item.
        RewardsParent.GetComponent<UIGrid>().Reposition();
        RewardsParent.GetComponent<UIScrollView>().ResetPosition();



        refresh(data);
    }

    /// <summary>
    /// Hides the effect child on every cloned reward item; RefreshBtnState calls this once the
    /// day's reward is taken.
    /// </summary>
    public void CloseGet()
    {
        for (int i = 0; i < itemobjs.Count; i++)
        {
            if (itemobjs[i].transform.FindChild("FXU_RewardItemPrefab"))
                itemobjs[i].transform.FindChild("FXU_RewardItemPrefab").gameObject.SetActive(false);
            else
                UnityEngine.Debug.Log("111");
        }
    }

    //刷新
    void refresh(SmallPayData data)
    {
        Label_HasPay.text = SmallPaySysMgr.GetInstance().hasPay.ToString();


        // Remaining amount, never shown below zero: smallPay 30 with hasPay 10 shows "20", and
        // hasPay 45 shows "0".
        if ((data.smallPay - SmallPaySysMgr.GetInstance().hasPay) <= 0)
        {
            Label_NeedPay.text = "0";
        }
        else
        {
            Label_NeedPay.text = (data.smallPay - SmallPaySysMgr.GetInstance().hasPay).ToString();
        }

        //玩家当前领取天数
        float num = (float)SmallPaySysMgr.GetInstance().GetPayDayNum();
        //总天数
        float maxnum = 4;

        if (num < 2)
            Slider_Progress.value = 0;
        else
        {
            Slider_Progress.value = (num - 1) / (maxnum);
        }
        PayNumLabel.LabelText = data.smallPay.ToString();
        RefreshBtnState(SmallPaySysMgr.GetInstance().btnState);
    }

    //刷新按钮状态
    public void RefreshBtnState(ESmallPayBtnState state)
    {
        // Pay and Get share the active sprite and light text; Over switches to the grey sprite and
        // text and turns off the item effects.
        switch (state)
        {
            case ESmallPayBtnState.Pay:
                Btn_Get.GetComponent<UISprite>().spriteName = "button1";
                Btn_Get_Label.text = "储值";
                Btn_Get_Label.color = new UnityEngine.Color(245f / 255f, 245f / 255f, 245f / 255f);
                break;
            case ESmallPayBtnState.Get:
                Btn_Get.GetComponent<UISprite>().spriteName = "button1";
                Btn_Get_Label.text = "领取";
                Btn_Get_Label.color = new UnityEngine.Color(245f / 255f, 245f / 255f, 245f / 255f);
                break;
            case ESmallPayBtnState.Over:
                Btn_Get.GetComponent<UISprite>().spriteName = "button1_0";
                Btn_Get_Label.text = "已领取";
                Btn_Get_Label.color = new UnityEngine.Color(135f / 255f, 150f / 255f, 162f / 255f);
                CloseGet();
                break;
            default:
                break;
        }
    }
    //刷新每天领取标志状态
    public void RefreshBoxState(int index, bool empty)
    {
        for (int i = index; i < Btn_BoxArr.Length; i++)
        {
            Btn_BoxArr[i].GetComponent<BoxCollider2D>().enabled = true;
            Btn_BoxArr[i].GetComponent<UISprite>().spriteName = "Button_RewardBox_01";
        }
        if (index < Btn_BoxArr.Length)
        {
            if (empty)
            {
                Btn_BoxArr[index].GetComponent<BoxCollider2D>().enabled = true;
                Btn_BoxArr[index].GetComponent<UISprite>().spriteName = "Button_RewardBox_01";
            }
            else
            {
                Btn_BoxArr[index].GetComponent<BoxCollider2D>().enabled = false;
                Btn_BoxArr[index].GetComponent<UISprite>().spriteName = "Button_RewardBox_02";
            }
        }
    }

    //刷新终极大奖按钮状态
    public void RefreshFinalButtonState(EFinalRewardState state)
    {
        switch (state)
        {
            case EFinalRewardState.No:
                this.FinalReward.BoxGO.transform.FindChild("FXU_RewardItemPrefab01").gameObject.SetActive(false);
                break;
            case EFinalRewardState.Yes:
                this.FinalReward.BoxGO.transform.FindChild("FXU_RewardItemPrefab01").gameObject.SetActive(true);
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Called about once a second by SmallPaySysMgr.updateUI, and only while the panel is active.
    /// </summary>
    public void update()
    {
        Label_LeftTime.text = PubMethod.GetTimeDesBySeconds(SmallPaySysMgr.GetInstance().leftTime);
    }


    #region 按钮操作
    void ToCharge()
    {
    }

    //按钮点击
    private void buttonClick(GameObject btn)
    {
        if (btn == Btn_Get)//Get领取奖励
        {
            switch (SmallPaySysMgr.GetInstance().btnState)
            {
                // Pay tries to leave for the recharge system: a non-empty message from the limit
                // check is flashed instead, otherwise the welfare window is hidden.
                case ESmallPayBtnState.Pay:

                    string leaveCheckMsg = PubMethod.ChangeSysCheckOpen(GameClient.ELimitSystemType.Small_Pay_System, null, null);
                    if (!string.IsNullOrEmpty(leaveCheckMsg))
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(leaveCheckMsg);
                    }
                    else
                    {
                        EldaRaCore.LeaveCheckSys(GameClient.ELimitSystemType.Recharge_System);

                        WelfareSysManager.getInstance().hide();
                    }
                    break;
                case ESmallPayBtnState.Get:
                    //发送指令
                    EldaRaCore.HandleGMCmd("getConsumeRewards " + (int)GameClient.SConsumeActivityType.CONSUME_ACTIVITY_SMALLPAY + " " + data.id);
                    break;
                case ESmallPayBtnState.Over:

                    break;
                default:
                    break;
            }
        }
        else if (btn == FinalReward.BoxGO)//领取终极大奖
        {
            switch (SmallPaySysMgr.GetInstance().FinalButtonState)
            {
                case EFinalRewardState.No:

                    break;
                case EFinalRewardState.Yes:
                    // The grand reward is claimed only in state Yes, using the id found by
                    // GetFinalReward.
                    EldaRaCore.HandleGMCmd("getConsumeRewards " + (int)GameClient.SConsumeActivityType.CONSUME_ACTIVITY_SMALLPAY + " " + finalRewardId);
                    break;
                default:
                    break;
            }
        }
        else
        {

            for (int i = 0; i < Btn_BoxArr.Length; i++)
            {
                if (btn == Btn_BoxArr[i])
                {
                    // Box i previews the entry whose id is the manager's first day id plus i, and
                    // a new preview panel is created only when none is alive.
                    SmallPayData tmpdata = SmallPaySysMgr.GetInstance().GetSmallPayDataById(SmallPaySysMgr.GetInstance().day + i);

                    if (previewUI == null || previewUI.gameObject == null)
                        previewUI = new SmallPayPreviewUI(SmallPayPreviewPanelGo);
                    previewUI.InitData(tmpdata);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Finds the tip data for the pressed object among the cloned reward items, with the grand
    /// reward checked last; nothing is shown when no match is found.
    /// </summary>
    private void showTips(GameObject btn)
    {
        ItemNormalData data = null;
        for (int i = 0; i < Rewards.Count; ++i)
        {
            if (Rewards[i].BoxGO == btn)
            {
                data = Rewards[i].DialogData;
                break;
            }
        }
        if (FinalReward.BoxGO == btn)
        {
            data = FinalReward.DialogData;
        }
        if (data != null)
        {
            CommonTipsManager.getInstance().showTips(gameObject, data, btn.transform.position, Vector3.zero, true, string.Empty);
        }
    }

    private void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Same tip as showTips for the grand reward, but offset 100 units to the left.
    /// </summary>
    private void FinalRewardTipsShow(GameObject btn)
    {
        if (btn == FinalReward.BoxGO)
        {
            ItemNormalData data = null;
            data = FinalReward.DialogData;
            if (data != null)
                CommonTipsManager.getInstance().showTips(gameObject, data, btn.transform.position, new Vector3(-100f, .0f, .0f), true, string.Empty);
        }
    }

    private void FinalRewardTipsHide(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }
    #endregion
}
