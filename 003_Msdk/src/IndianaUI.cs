/*
 * Runs a treasure-draw panel: a ring of fourteen reward slots, five milestone boxes, a lucky-value
 * gauge and a countdown to the end of the activity. The constructor wires the buttons and lays out
 * the ring, and RefreshUIInfo fills everything from a SnatchAwardInfo. Update accumulates
 * Time.deltaTime, so it expects to be called every frame; it ticks the countdown and drives the
 * selection animation. Button clicks leave through m_uiEventCall, and the draw result comes back
 * through UpdateLuckyCount, which sets the digits and the final-award flag, and SingleRespone,
 * which starts the animation. When the animation stops, RefreshRewardInfo raises the local draw
 * count, redraws the boxes and opens the reward dialog.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoTable;
using Network;

/// <summary>
/// Owns the root object passed to the constructor and destroys it in Destory. Methods that read
/// m_saInfo, such as refreshBoxTimes, onBoxClick and ShowCenterTip, need it set first, which
/// RefreshUIInfo does.
/// </summary>
public class IndianaUI
{
    /// <summary>
    /// Root of the panel; every TGCommonFunc lookup in this class searches beneath it by object
    /// name, so the scene has to keep these child names.
    /// </summary>
    private GameObject m_IndianaGO;
    /// <summary>
    /// Keys are scene names of the header buttons; OnBtnClick forwards the mapped event for any
    /// clicked object whose name is a key.
    /// </summary>
    Dictionary<string, IndianaEventType> m_btnToTypeDic;
    private Action<IndianaEventType, object> m_uiEventCall;
    /// <summary>
    /// Fourteen reward slots in the ring order set by ControlItemOffset; slot i shows preward[i],
    /// and m_rewardList[i] and m_items[i] hold the same entry, which showTips and SingleRespone
    /// rely on.
    /// </summary>
    private GameObject[] m_IndianaItem;
    private List<GameObject> m_indianItemButton;
    /// <summary>
    /// Five milestone boxes; box k (0-based) unlocks at 5, 20, 50, 100 or 200 draws, the same
    /// thresholds used in refreshBoxTimes and ShowCenterTip.
    /// </summary>
    private GameObject[] m_baxs;
    private UILabel m_onemoney;
    private UILabel m_tenmoney;
    private UISprite m_daySprite;
    private UILabel m_leftHourLabel;
    private UISprite m_luckySprite;

    private int m_curLuckyCount;
    private PlayerReward final_award_item;
    private int m_maxLuckyCount;
    private int m_scaleCount;
    /// <summary>
    /// Set to 1 by UpdateLuckyCount when the latest result includes the final award; read by
    /// SelectRewardEffect and RefreshRewardInfo.
    /// </summary>
    private int isFinal = 0;

    private int m_lastLuckyCount;
    private List<PlayerReward> m_finalRewardList;

    private GameObject luckyCountAddFXU;
    private GameObject luckyCountAddEffect;
    private GameObject lucky_FXU;
    private GameObject fxu_Reward;
    private GameObject slider;
    public GameObject textureBG;
    public GameObject closeBG;

    public UISprite luckySprite1;
    public UISprite luckySprite2;
    public UISprite luckySprite3;

    private UILabel m_usedCountLabel;
    private List<PlayerReward> m_rewardList = new List<PlayerReward>();

    private Transform m_selectSprite;

    /// <summary>
    /// partyOverTime is endTime minus serverPartyOverTime; Update lowers endTime by one each second
    /// while the server time stays fixed until the next RefreshUIInfo, so the difference counts
    /// down.
    /// </summary>
    private int serverPartyOverTime = 0;
    private int endTime = 0;
    private float timeStamp = 0.0f;


    /// <summary>
    /// Seconds accumulated toward the next countdown tick; starting at 1 means the first Update
    /// already exceeds 1 and paints the day and hour labels at once.
    /// </summary>
    private float m_lerpTime = 1f;

    public SnatchAwardInfo m_saInfo;
    private List<PlayerReward> preward;
    private List<ItemNormalData> m_items = new List<ItemNormalData>();

    /// <summary>
    /// Box number (1 to 5) of the last pressed box, recorded by onBoxClick so refreshBoxinfo knows
    /// which state to mark.
    /// </summary>
    private int lastBoxIndex = 0;


    /// <summary>
    /// Draws used today and the daily cap, read in SetLimitCountVisible; a cap of 0 skips the count
    /// checks in OnBtnClick and hides the counter.
    /// </summary>
    private int m_curUsedCount;
    private int m_totalCount;

    /// <summary>
    /// Box icon last pressed, stored by ShowRightTips and read by ShowCenterTip; the reward panel's
    /// close callback resets it to null.
    /// </summary>
    public GameObject currBtn = null;

    /// <summary>
    /// Frame counters of the selection animation, reset by SingleRespone; SelectRewardEffect
    /// explains how they interact.
    /// </summary>
    private int m_index = 0;
    private int m_indexADD = 0;
    private int m_count = 0;
    private int m_add = 0;
    private bool m_isUpdate;
    private List<PlayerReward> m_reward;

    /// <summary>
    /// True while the selection animation runs; OnBtnClick ignores every button while it is set, so
    /// no new draw can start mid-animation.
    /// </summary>
    private bool m_isFlash = false;
    private int m_multiple = 2;
    private int m_multipleBase;
    private int roll = 0;
    /// <summary>
    /// Total steps the selector travels: four full laps of the fourteen slots plus the index of the
    /// winning slot, computed in SingleRespone.
    /// </summary>
    private int m_rewardIndex = 0;

    private int m_tempIndex = 0;

    // 宝箱奖励显示面板
    private UIRewardCommon m_reCommonPanel;
    private UIRewardsPanelData m_rewardData;

    public IndianaUI(GameObject GO, Action<IndianaEventType, object> uiEventCall)
    {
        m_btnToTypeDic = new Dictionary<string, IndianaEventType>();
        m_btnToTypeDic.Add("Button_Close", IndianaEventType.Close);
        m_btnToTypeDic.Add("Btn_one", IndianaEventType.One);
        m_btnToTypeDic.Add("Btn_ten", IndianaEventType.Ten);
        m_btnToTypeDic.Add("Btn_Help", IndianaEventType.Help);

        m_uiEventCall = uiEventCall;
        m_IndianaGO = GO;
        m_rewardList = new List<PlayerReward>();
        // Every header button gets the same OnBtnClick handler, which tells them apart by object
        // name.
        var enumerator = m_btnToTypeDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            GameObject temp = TGCommonFunc.GetGameObjectByName(m_IndianaGO, enumerator.Current.Key);
            TGCommonFunc.AddBtnMsg(temp, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.AT_0);
        }

        m_IndianaItem = new GameObject[14];
        m_indianItemButton = new List<GameObject>();
        GameObject rewardItem = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "rewardItems");
        m_selectSprite = TGCommonFunc.GetComponentByName<UISprite>(rewardItem, "selectsprite").transform;
        for (int i = 0; i < 14; i++)
        {
            m_IndianaItem[i] = TGCommonFunc.GetGameObjectByName(rewardItem, "item" + i);

            // Each slot's Panel_ItemBox shows the item tip while pressed and hides it on release;
            // showTips finds the slot by searching this list.
            m_indianItemButton.Add(TGCommonFunc.GetGameObjectByName(m_IndianaItem[i], "Panel_ItemBox"));
            TGCommonFunc.AddBtnMsg(m_indianItemButton[i], showTips, UIButtonMsg.Trigger.OnPress, AudioType.AT_0);
            TGCommonFunc.AddBtnMsg(m_indianItemButton[i], hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.AT_0);
        }
        ControlItemOffset();
        // Slot buttons stay disabled until RefreshUIInfo has filled m_items, which showTips
        // indexes.
        SetIndianItemButton(false);
        m_baxs = new GameObject[5];
        GameObject otherRewardItem = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "otherReward");
        for (int i = 0; i < 5; i++)
        {
            m_baxs[i] = TGCommonFunc.GetGameObjectByName(otherRewardItem, "Item" + (i + 1));
            GameObject go = TGCommonFunc.GetGameObjectByName(m_baxs[i], "icon");
            // Renaming each box icon to "1".."5" gives onBoxClick the number it parses with
            // int.Parse and gives refreshBoxTimes and ShowCenterTip the names they look up, so
            // this rename has to happen before any of them runs.
            go.name = string.Empty + (i + 1);
            TGCommonFunc.AddBtnMsg(go, onBoxClick, UIButtonMsg.Trigger.OnPress, AudioType.AT_0);
            // A press fires both handlers: onBoxClick may request the box reward, and
            // ShowRightTips records the icon for ShowCenterTip.
            TGCommonFunc.AddBtnMsg(go, ShowRightTips, UIButtonMsg.Trigger.OnPress, AudioType.AT_0);
            TGCommonFunc.AddBtnMsg(go, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.AT_0);
        }

        m_onemoney = TGCommonFunc.GetComponentByName<UILabel>(m_IndianaGO, "oneDiamondlabel");
        m_tenmoney = TGCommonFunc.GetComponentByName<UILabel>(m_IndianaGO, "tenDiamondlabel");

        m_leftHourLabel = TGCommonFunc.GetComponentByName<UILabel>(m_IndianaGO, "HourTimeLabel");
        m_daySprite = TGCommonFunc.GetComponentByName<UISprite>(m_IndianaGO, "DaySprite");

        m_luckySprite = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "LuckySprite").GetComponent<UISprite>();
        luckyCountAddEffect = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "FXU_Lucky_01");
        fxu_Reward = TGCommonFunc.GetGameObjectByName(m_IndianaItem[0], "FXU_DaJiang");
        slider = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "slider");
        lucky_FXU = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "FXU_Lucky");
        // This x of 145 is overwritten by InitLuckyPosition a few lines later, which places the
        // effect at the slider's x.
        lucky_FXU.transform.localPosition = new Vector3(145, lucky_FXU.transform.localPosition.y, 0);

        textureBG = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "TextureBG");
        closeBG = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "Button_CloseBg");
        luckySprite1 = TGCommonFunc.GetComponentByName<UISprite>(m_IndianaGO, "LuckyNum1");
        luckySprite2 = TGCommonFunc.GetComponentByName<UISprite>(m_IndianaGO, "LuckyNum2");
        luckySprite3 = TGCommonFunc.GetComponentByName<UISprite>(m_IndianaGO, "LuckyNum3");

        

        lucky_FXU.SetActive(true);
        // InitLuckyData uses luckySprite1 to 3, slider and lucky_FXU, so it must stay after their
        // lookups.
        InitLuckyData();

        m_usedCountLabel = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "UsedCount").GetComponent<UILabel>();
        
          
    }

    /// <summary>
    /// Lays the slots out as a clockwise ring: top row, right edge, bottom row, left edge, so
    /// walking index % 14 circles the board.
    /// </summary>
    private void ControlItemOffset()
    {
        int startPosX = -350;
        int endPosX = 450;
        int startPosY = 110;
        int endPosY = -245;

        int itemSizeW = 152;
        int itemSizeH = 162;

        // With these bounds itemOffsetX = (800 − 760) / 5 = 8 and itemOffsetY = (355 − 324) / 2 =
        // 15.5, so columns step 160 and rows step 177.5.
        float itemOffsetX = (float)(endPosX - startPosX - 5 * itemSizeW) / 5;
        float itemOffsetY = (float)(startPosY - endPosY - 2 * itemSizeH) / 2;
        // Slots 0 to 5 form the top row from x −350 to 450 at y 110.
        for (int i = 0; i < 6; i++)
        {
            m_IndianaItem[i].transform.localPosition = new Vector3(startPosX + (itemSizeW + itemOffsetX) * i, startPosY, 0);
        }
        // Slots 5 to 7 run down the right edge at x 450 with y 110, −67.5 and −245; slots 5 and 7
        // are written twice with the same values as the neighbouring loops.
        for (int i = 5; i < 8; i++)
        {
            m_IndianaItem[i].transform.localPosition = new Vector3(endPosX, startPosY - (itemSizeH + itemOffsetY) * (i - 5), 0);
        }
        // Slots 7 to 12 run right to left along the bottom row at y −245, ending at x −350.
        for (int i = 7; i < 13; i++)
        {
            m_IndianaItem[i].transform.localPosition = new Vector3(endPosX - (itemSizeW + itemOffsetX) * (i - 7), endPosY, 0);
        }
        // Slot 13 closes the ring on the left edge at the middle row's height of −67.5.
        m_IndianaItem[13].transform.localPosition = new Vector3(startPosX, m_IndianaItem[6].transform.localPosition.y, 0);
    }

    //可见性唯一的调自己控制
    public void SetUIUNVisible(bool setActive)
    {
        GameObject uiUNGameObject = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "infopanel");
        uiUNGameObject.SetActive(setActive);

        GameObject fixedBG = TGCommonFunc.GetGameObjectByName(m_IndianaGO, "FixedBG");
        fixedBG.SetActive(setActive);
    }

     
     //物品宝箱控制
    public void SetIndianItemButton(bool setActive)
    {
        for (int i = 0; i < m_indianItemButton.Count; ++i)
        {
            m_indianItemButton[i].SetActive(setActive);
        }
    }

    /// <summary>
    /// Reads the gauge maximum from the global variable SnatchLuckyMax, then redraws digits and
    /// gauge from m_curLuckyCount, which is still 0 when the constructor calls this.
    /// </summary>
    public void InitLuckyData()
    {
        fxu_Reward.SetActive(true);
        m_finalRewardList = new List<PlayerReward>();
        m_maxLuckyCount = (int)EldaRaCore.GetIntance().getGlobalVar("SnatchLuckyMax");
        m_scaleCount = (int)EldaRaCore.GetIntance().getGlobalVar("SnatchLuckyScale");
        SetLuckyNum(m_curLuckyCount);
        InitLuckyPosition();
    }

    /// <summary>
    /// Maps the lucky count onto the slider as value = cur / max × 0.7, so a full gauge reaches
    /// 0.7, then places lucky_FXU vertically with a piecewise formula. With max 100, cur 50 gives
    /// 0.35 and y = 152.6 × 0.35 − 100 ≈ −46.6; cur 90 gives 0.63, the formula yields about −3.9
    /// and the branch above 0.6 keeps it at −20. A max of 0 makes the float division give infinity
    /// or NaN.
    /// </summary>
    private void InitLuckyPosition()
    {
        UISlider fixedUISilder = slider.gameObject.GetComponent<UISlider>();
        fixedUISilder.value = (float)m_curLuckyCount / (float)m_maxLuckyCount * 0.7f;
        float distance = 0;
        if(fixedUISilder.value > 0.6)
        {
            float temp = 152.6f * fixedUISilder.value - m_maxLuckyCount;
            // Above 0.6 the y never rises higher than −20.
            distance = temp < -20 ? temp : -20;
        }
        else if(fixedUISilder.value > 0.3)
        {
            distance = 152.6f * fixedUISilder.value - m_maxLuckyCount;
        }
        else
        {
            distance = 141.7f * fixedUISilder.value - m_maxLuckyCount;
        }      

        lucky_FXU.transform.localPosition = new Vector3(slider.transform.localPosition.x, distance, 0);
    }

    /// <summary>
    /// Stores the final-award flag for the animation and dialog, shows the gain effect and redraws
    /// the digits before the gauge; RefreshRewardInfo hides the effect again when the animation
    /// ends.
    /// </summary>
    public void UpdateLuckyCount(int curLuckCount,int be_final,List<PlayerReward> rewardList)
    {
        isFinal = be_final;
        luckyCountAddEffect.SetActive(true);
        m_curLuckyCount = curLuckCount;
        SetLuckyNum(m_curLuckyCount);
        if (m_curLuckyCount > m_maxLuckyCount)
        {
            luckyCountAddEffect.SetActive(true);
        }
        if (m_lastLuckyCount >= m_maxLuckyCount)
        {
            m_curLuckyCount -= m_maxLuckyCount;
        }
        InitLuckyPosition();
    }

    /// <summary>
    /// Shows the value in up to three digit sprites named "shuzi_" plus a digit, with luckySprite3
    /// always holding the leading digit. For 7 only sprite3 shows 7; for 47 sprite3 shows 4 and
    /// sprite2 shows 7; for 123 sprite3, sprite2 and sprite1 show 1, 2 and 3.
    /// </summary>
    private void SetLuckyNum(int num)
    {
 
        if(num<10)
        {
            luckySprite3.gameObject.SetActive(true);
            luckySprite3.spriteName = "shuzi_" + num.ToString();
            luckySprite1.gameObject.SetActive(false);
            luckySprite2.gameObject.SetActive(false);

        }
        else if(num<100)
        {
            luckySprite2.gameObject.SetActive(true);
            luckySprite3.gameObject.SetActive(true);
            luckySprite2.spriteName = "shuzi_" + (num%10).ToString();
            luckySprite3.spriteName = "shuzi_" + (num/10).ToString();
            luckySprite1.gameObject.SetActive(false);
        }
        else
        {
            luckySprite1.gameObject.SetActive(true);
            luckySprite2.gameObject.SetActive(true);
            luckySprite3.gameObject.SetActive(true);
            luckySprite3.spriteName = "shuzi_" + (num / 100).ToString();
            luckySprite2.spriteName = "shuzi_" + (num % 100 / 10).ToString();
            luckySprite1.spriteName = "shuzi_" + (num % 10).ToString();
        }

    }

    /// <summary>
    /// Remaining seconds of the activity, never below 0; Update and OnBtnClick treat 0 as closed.
    /// </summary>
    public int partyOverTime
    {
        get
        {
            int temp = endTime - serverPartyOverTime;
            return temp >= 0 ? temp : 0;
        }
    }

    /// <summary>
    /// Once the countdown reaches 0 it returns at once, so the selection animation stops advancing
    /// too. Each time more than one second has accumulated it lowers endTime and rewrites the
    /// labels; the day goes into a single digit sprite, so days above 9 show as 9. The animation
    /// advances per call, that is per frame, not per second.
    /// </summary>
    public void Update()
    {
        if (partyOverTime <= 0)
        {
            return;
        }
        
        m_lerpTime += Time.deltaTime;
        if(m_lerpTime > 1f)
        {
            m_lerpTime = 0f;
            endTime--;
            int day = 0;
            string time = PubMethod.GetTimeDesBySecondsWithoutDay(partyOverTime, out day);
            day = day > 9 ? 9 : day;
            m_daySprite.spriteName = "shuzi_" + day.ToString();
            m_leftHourLabel.text = time;
        }

        SelectRewardEffect();
    }
    /// <summary>
    /// Inserts the final award at index 0 of the normal award list held in m_saInfo and returns
    /// that same list, so slot 0 shows the final award and the normal awards sit one slot higher;
    /// the insert changes the stored list itself.
    /// </summary>
    private List<PlayerReward> Initpreward()
    {
        preward = m_saInfo.snatch_award_items[SnatchFuncType.SFT_NORMAL];
        preward.Insert(0, m_saInfo.final_award_item);
        return preward;
    }

    /// <summary>
    /// Rebuilds the panel from server data: lucky digits, the fourteen slots, box textures,
    /// thresholds, prices and the daily counter. preward must hold at least fourteen entries after
    /// the insert, one per slot. The countdown restarts from saInfo.currentTime and saInfo.endTime.
    /// </summary>
    public void RefreshUIInfo(SnatchAwardInfo saInfo)
    {
        SetLuckyNum(saInfo.lucky_value);
        SetIndianItemButton(true);
        m_rewardList.Clear();
        m_items.Clear();
        m_saInfo = saInfo;
        timeStamp = Time.unscaledTime;
        preward = Initpreward();
        serverPartyOverTime = (int)saInfo.currentTime;
        endTime = (int)saInfo.endTime;
        final_award_item = saInfo.final_award_item;
        for (int i = 0; i < m_IndianaItem.Length; i++)
        {
            // Slots are renamed to their index; m_rewardList and m_items are appended in slot
            // order so index i lines up with the grid.
            m_IndianaItem[i].name = "" + i;
            initItem(m_IndianaItem[i], preward[i]);
            m_rewardList.Add(preward[i]);
          
            ItemNormalUI itemNew = new ItemNormalUI(m_IndianaItem[i]);
            ItemNormalData itemNormalData = PubMethod.GetItemNormalData(preward[i], false, string.Empty);
            m_items.Add(itemNormalData);
            itemNew.Show(itemNormalData, "");
            itemNew.nameShow = true;
        }

        for (int i = 0; i < 5; i++)
        {
            var trans = TGCommonFunc.GetComponentByName<UITexture>(m_baxs[i], "icon");
            if (trans != null)
            {
                int state = saInfo.snatch_box_reward_states[(SnatchFuncType)(i + 1)];//0-可领取 1-不可领取 2-已领取
                // Integer division maps boxes 0 and 1 to box0, 2 and 3 to box1, and box 4 to box2.
                int index = i / 2;
                if (state == 0)
                {
                    EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box" + index, AssetType.AT_Texture, UIBundleCall, trans);
                }
                else
                {
                    EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box" + index + "_1", AssetType.AT_Texture, UIBundleCall, trans);
                }
            }
        }
        refreshBoxTimes();
        // Prices come from the once and ten cost entries; OnBtnClick compares the same values with
        // the player's money.
        m_onemoney.text = m_saInfo.snatch_cost_items[SnatchBugType.SBT_Once].cost_num.ToString();
        m_tenmoney.text = m_saInfo.snatch_cost_items[SnatchBugType.SBT_Ten].cost_num.ToString();

        SetLimitCountVisible();

    }

    /// <summary>
    /// Callback of the asynchronous texture loads: _params[0] is the UITexture passed as the last
    /// argument of AnsycGetResourceByPath. A null result leaves the target untouched; otherwise it
    /// is activated and given the texture.
    /// </summary>
    void UIBundleCall(UnityEngine.Object texture, params object[] _params)
    {
        if (texture == null)
        {
            return;
        }
        var player = _params[0] as UITexture;
        player.gameObject.SetActive(true);
        player.mainTexture = texture as Texture2D;
    }
    /// <summary>
    /// Redraws the five boxes from m_saInfo.snatch_times, each with its own threshold (5, 20, 50,
    /// 100, 200) and texture set. Below the threshold the time sprite gets its "-" name and the
    /// plain texture loads; at or above it, state 0 loads the "_2" texture and centers and shows
    /// FXU_LIGHT, any other state loads "_1" and hides the glow. With 37 draws, boxes 1 and 2 are
    /// reached and boxes 3 to 5 are not.
    /// </summary>
    public void refreshBoxTimes()
    {
        UISprite timeSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[0], "timesprite");
        UISprite itemSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[0], "Sprite");
        // The icon is found under the name "1" given in the constructor; the other boxes use "2"
        // to "5".
        UITexture box = TGCommonFunc.GetComponentByName<UITexture>(m_baxs[0], "1");
        if (m_saInfo.snatch_times < 5)
        {
            timeSprite.spriteName = "cishu1-";
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box0", AssetType.AT_Texture, UIBundleCall, box);
        }
        else
        {
            timeSprite.spriteName = "cishu1";
            itemSprite.spriteName = "DuoBao_Setting_BaoXiang2";

            if (m_saInfo.snatch_box_reward_states[SnatchFuncType.SFT_1] == 0)
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box0_2", AssetType.AT_Texture, UIBundleCall, box);
                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.transform.localPosition = Vector3.zero;
                        go.SetActive(true);
                    }
                }
            }
            else
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box0_1", AssetType.AT_Texture, UIBundleCall, box);
                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.SetActive(false);
                    }
                }
            }
        }
        timeSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[1], "timesprite");
        itemSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[1], "Sprite");
        box = TGCommonFunc.GetComponentByName<UITexture>(m_baxs[1], "2");
        // Second box: threshold 20, same box0 textures as the first.
        if (m_saInfo.snatch_times < 20)
        {
            timeSprite.spriteName = "cishu2-";
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box0", AssetType.AT_Texture, UIBundleCall, box);
        }
        else
        {
            timeSprite.spriteName = "cishu2";
            itemSprite.spriteName = "DuoBao_Setting_BaoXiang2";

            if (m_saInfo.snatch_box_reward_states[SnatchFuncType.SFT_2] == 0)
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box0_2", AssetType.AT_Texture, UIBundleCall, box);

                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.transform.localPosition = Vector3.zero;
                        go.SetActive(true);
                    }
                }
            }
            else
            {
                if (null != box)
                {
                    EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box0_1", AssetType.AT_Texture, UIBundleCall, box);

                    if (null != box)
                    {
                        GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                        if (go != null)
                        {
                            go.SetActive(false);
                        }
                    }
                }
            }
        }
        timeSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[2], "timesprite");
        itemSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[2], "Sprite");
        box = TGCommonFunc.GetComponentByName<UITexture>(m_baxs[2], "3");
        // Third box: threshold 50, box1 textures.
        if (m_saInfo.snatch_times < 50)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box1", AssetType.AT_Texture, UIBundleCall, box);
            timeSprite.spriteName = "cishu3-";
        }
        else
        {
            timeSprite.spriteName = "cishu3";
            itemSprite.spriteName = "DuoBao_Setting_BaoXiang2";

            if (m_saInfo.snatch_box_reward_states[SnatchFuncType.SFT_3] == 0)
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box1_2", AssetType.AT_Texture, UIBundleCall, box);
                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.transform.localPosition = Vector3.zero;
                        go.SetActive(true);
                    }
                }
            }
            else
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box1_1", AssetType.AT_Texture, UIBundleCall, box);
                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.SetActive(false);
                    }
                }
            }
        }
        timeSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[3], "timesprite");
        itemSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[3], "Sprite");
        box = TGCommonFunc.GetComponentByName<UITexture>(m_baxs[3], "4");
        // Fourth box: threshold 100, box2 textures.
        if (m_saInfo.snatch_times < 100)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box2", AssetType.AT_Texture, UIBundleCall, box);
            timeSprite.spriteName = "cishu4-";
        }
        else
        {
            timeSprite.spriteName = "cishu4";
            itemSprite.spriteName = "DuoBao_Setting_BaoXiang2";

            if (m_saInfo.snatch_box_reward_states[SnatchFuncType.SFT_4] == 0)
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box2_2", AssetType.AT_Texture, UIBundleCall, box);
                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.transform.localPosition = Vector3.zero;
                        go.SetActive(true);
                    }
                }
            }
            else
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box2_1", AssetType.AT_Texture, UIBundleCall, box);
                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.SetActive(false);
                    }
                }
            }
        }
        timeSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[4], "timesprite");
        itemSprite = TGCommonFunc.GetComponentByName<UISprite>(m_baxs[4], "Sprite");
        box = TGCommonFunc.GetComponentByName<UITexture>(m_baxs[4], "5");
        // Fifth box: threshold 200, box3 textures.
        if (m_saInfo.snatch_times < 200)
        {
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box3", AssetType.AT_Texture, UIBundleCall, box);
            timeSprite.spriteName = "cishu5-";
        }
        else
        {
            timeSprite.spriteName = "cishu5";
            itemSprite.spriteName = "DuoBao_Setting_BaoXiang2";

            if (m_saInfo.snatch_box_reward_states[SnatchFuncType.SFT_5] == 0)
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box3_2", AssetType.AT_Texture, UIBundleCall, box);
                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.transform.localPosition = Vector3.zero;
                        go.SetActive(true);
                    }
                }
            }
            else
            {
                EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath("Indianin/box3_1", AssetType.AT_Texture, UIBundleCall, box);
                if (null != box)
                {
                    GameObject go = TGCommonFunc.GetGameObjectByName(box.gameObject.transform.parent.gameObject, "FXU_LIGHT");
                    if (go != null)
                    {
                        go.SetActive(false);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Marks the box last pressed in onBoxClick as state 1 in m_saInfo only; refreshBoxTimes has to
    /// run afterwards for the change to show.
    /// </summary>
    public void refreshBoxinfo()
    {
        m_saInfo.snatch_box_reward_states[(SnatchFuncType)lastBoxIndex] = 1;
    }
    /// <summary>
    /// The pressed icon's name, "1".."5" from the constructor, is parsed as the box number, stored
    /// in lastBoxIndex and used as the SnatchFuncType key for its state. Only state 0 sends
    /// "requestSnatchBox" with that number through EldaRaCore.HandleGMCmd; other states do nothing
    /// here.
    /// </summary>
    private void onBoxClick(GameObject btnGO)
    {
        string str = btnGO.name;
        int index = 5;
        int intStr = int.Parse(str);
        lastBoxIndex = intStr;
        if (intStr == 1)
        {
            index = 5;
        }
        if (intStr == 2)
        {
            index = 20;
        }
        if (intStr == 3)
        {
            index = 50;
        }
        if (intStr == 4)
        {
            index = 100;
        }
        if (intStr == 5)
        {
            index = 200;
        }

        int state = m_saInfo.snatch_box_reward_states[(SnatchFuncType)(intStr)];//0-可领取 1-不可领取 2-已领取
        if (state == 0)
        {
            EldaRaCore.HandleGMCmd("requestSnatchBox " + str);
        }

    }
    /// <summary>
    /// Checks run in this order: clicks during the animation are dropped; after the activity ends
    /// every button shows a closed notice and only Close is still forwarded; the draw buttons check
    /// the daily count before the diamond price. Only when every check passes is the mapped event
    /// forwarded.
    /// </summary>
    private void OnBtnClick(GameObject btnGO)
    {
        if(m_isFlash)
        {
            return;
        }

        if (partyOverTime <= 0)
        {
            IndianaSys.GetInstance().isShow = false;
            PublicDialogSys.GetInstance().ShowFlashDialog("该活动已关闭！");
            if (btnGO.name == "Button_Close" && m_btnToTypeDic.ContainsKey(btnGO.name))
            {
                m_uiEventCall(m_btnToTypeDic[btnGO.name], null);
            }
            return;
        }
        //检查夺宝次数
        if (btnGO.name == "Btn_one")
        {
            // A cap of 0 skips the count check; LeftSnatchTimes below 1 refuses a single draw.
            if (m_totalCount != 0 && LeftSnatchTimes() < 1)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("今日剩余夺宝次数不足");
                return;
            }
            else if (m_saInfo.snatch_cost_items[SnatchBugType.SBT_Once].cost_num > EldaRaCore.GetIntance().player_.money_)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, "");
                return;
            }
        }
        if (btnGO.name == "Btn_ten")
        {
            // A ten draw needs at least 10 left: 8 used of 15 leaves 7 and is refused.
            if (m_totalCount != 0 && LeftSnatchTimes() < 10)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("今日剩余夺宝次数不足");
                return;
            }
            else if (m_saInfo.snatch_cost_items[SnatchBugType.SBT_Ten].cost_num > EldaRaCore.GetIntance().player_.money_)
            {
                ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, "");
                return;
            }
        }
        if (btnGO.name == "Btn_Help")
        {
            // Help opens the explanation here and still falls through to forward the Help event
            // below.
            Introduce();
        }
        if (m_btnToTypeDic.ContainsKey(btnGO.name))
        {
            m_uiEventCall(m_btnToTypeDic[btnGO.name], null);
        }
    }

    /// <summary>
    /// Reads the used and maximum counts for the CLT_SNATCH_ITEM lottery type; a maximum of 0 hides
    /// the "banshu" object, otherwise the label reads used/total, such as "3/20".
    /// </summary>
    public void SetLimitCountVisible()
    {

        m_curUsedCount = GameClient.game_client_.getCheckLotteryLimitCurCnt((int)Network.CheckLotteryType.CLT_SNATCH_ITEM);
        m_totalCount = GameClient.getCheckLotteryLimitMax((int)Network.CheckLotteryType.CLT_SNATCH_ITEM);

        if (m_totalCount == 0)
        {
            TGCommonFunc.GetGameObjectByName(m_IndianaGO, "banshu").SetActive(false);
        }
        else
        {
            m_usedCountLabel.text = (m_curUsedCount).ToString() + "/" + m_totalCount.ToString();
        }
    }

    /// <summary>
    /// Can drop below 0; callers only compare it with 1 or 10.
    /// </summary>
    int LeftSnatchTimes()
    {
        int leftCount = m_totalCount - m_curUsedCount;
        return leftCount;
    }

    /// <summary>
    /// Hides lucky_FXU while the "duobao" explanation is open and shows it again from the callback
    /// passed to ShowExplain.
    /// </summary>
    void Introduce()
    {
        lucky_FXU.SetActive(false);
        string tip = "duobao";
        NPCWordInstructionDialog.GetInstance().ShowExplain(tip, () =>
        {
            lucky_FXU.SetActive(true);
        });
    }

    /// <summary>
    /// Activates the slot and shows its item data with the name visible; a null slot is skipped.
    /// </summary>
    private void initItem(GameObject itemx, PlayerReward data)
    {
        if (itemx != null)
        {
            itemx.SetActive(true);
            ItemNormalUI item = new ItemNormalUI(itemx);
            ItemNormalData item_data = PubMethod.GetItemNormalData(data, false, string.Empty);            
            item.Show(item_data, "");
            item.nameShow = true;
        }
    }
    /// <summary>
    /// Finds the pressed button's index in m_indianItemButton and shows the tip for m_items at the
    /// same index, anchored at the button's world position; a button not in the list shows nothing.
    /// </summary>
    void showTips(GameObject btn)
    {
        for (int i = 0; i < m_indianItemButton.Count; ++i)
        {
            if (m_indianItemButton[i].gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(m_IndianaGO, m_items[i], btn.transform.position,  Vector3.zero, true, string.Empty);

                break;
            }
        }

    }
    /// <summary>
    /// Only records the pressed box icon; ShowCenterTip reads it to open the box reward panel.
    /// </summary>
    void ShowRightTips(GameObject btn)
    {
        currBtn = btn;
    }
    /// <summary>
    /// Serves the release of both slot buttons and box icons.
    /// </summary>
    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// m_index counts calls, and a step happens only when it passes m_indexADD. While m_index &lt;
    /// m_rewardIndex − 5 the selector moves every call to slot m_index % 14, and m_count keeps pace
    /// with m_index. After that each step waits 5 calls longer than the previous one, so the ring
    /// slows, until m_count reaches m_rewardIndex and RefreshRewardInfo ends the run. When
    /// IndianaSys.is_multiRespone is true, the first step ends the run at once.
    /// </summary>
    public void SelectRewardEffect()
    {
        if (!m_isFlash || m_reward == null)
        {
            return;
        }
        m_index++;
        if (m_index > m_indexADD)
        {
            if (IndianaSys.is_multiRespone)
            {
                RefreshRewardInfo();
            }
            else
            {
                // Winner in slot 3 gives m_rewardIndex 59: calls 1 to 53 move one slot each, call
                // 54 moves to step 54, steps 55 to 59 come at calls 60, 71, 87, 108 and 134,
                // landing on slot 59 % 14 = 3, and call 165 finishes.
                if (m_index < m_rewardIndex - 5)
                {
                    // In a multi-reward result with the final award, the fast phase holds the
                    // selector on slot 0, the final award; the slow phase still steps from
                    // m_count.
                    if(isFinal == 1 && m_reward.Count!=1)
                    {
                        m_selectSprite.position = m_IndianaItem[0].transform.position;
                    }
                    else
                    {
                        m_selectSprite.position = m_IndianaItem[m_index % m_IndianaItem.Length].transform.position;
                    }
                    m_count++;
                }
                else
                {
                    m_add += 5;
                    m_indexADD = m_index + m_add;
                    if (m_count < m_rewardIndex)
                    {
                        m_count++;

                        m_selectSprite.position = m_IndianaItem[m_count % m_IndianaItem.Length].transform.position;
                    }
                    else
                    {
                        RefreshRewardInfo();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Ends the animation and adds 1 to the local draw count for a single reward or 10 otherwise,
    /// then refreshBoxTimes redraws the boxes against that count. A final-award result opens the
    /// dialog with two extra flags. Clearing m_reward makes SelectRewardEffect return until the
    /// next SingleRespone.
    /// </summary>
    void RefreshRewardInfo()
    {
        m_isFlash = false;
        if (m_reward.Count == 1)
        {
            m_saInfo.snatch_times += 1;
        }
        else
        {
            m_saInfo.snatch_times += 10;
        }
        refreshBoxTimes();
        luckyCountAddEffect.SetActive(false);
        if(isFinal ==1 )
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(m_reward, false, () =>
            {
                RewardBoxDialogUIMgr.GetInstance().Destory();
            },"Plan1",false,true);
        }
        else
        {
            RewardBoxDialogUIMgr.GetInstance().ShowDialog(m_reward, false, () =>
            {
                RewardBoxDialogUIMgr.GetInstance().Destory();
            }, "Plan1");
        }
      
        m_reward = null;
        m_selectSprite.gameObject.SetActive(false); 
    }

    /// <summary>
    /// Resets the animation counters and finds the slot whose id, type and count equal the first
    /// reward; m_rewardIndex = 4 × 14 + i, so slot 3 gives 59, four full laps ending on slot 3. If
    /// several slots match, the last wins; if none does, m_rewardIndex keeps its previous value.
    /// The list must hold at least one reward, since m_reward[0] is read.
    /// </summary>
    public void SingleRespone(List<PlayerReward> player_reward)
    {
        m_reward = player_reward;
        m_selectSprite.gameObject.SetActive(true);
        m_isFlash = true;
        m_index = 0;
        m_indexADD = 0;
        m_count = 0;
        m_add = 0;
        for (int i = 0; i < m_IndianaItem.Length; ++i)
        {
            if (m_reward[0].reward_id_ == m_rewardList[i].reward_id_ && m_reward[0].reward_type_ == m_rewardList[i].reward_type_ && m_reward[0].reward_count_ == m_rewardList[i].reward_count_)
            {
                m_rewardIndex = 4 * m_IndianaItem.Length +  i;
            }
        }
    }

    /// <summary>
    /// Finds the box currBtn belongs to by comparing the UIButton named "1".."5" in each box, then
    /// lists that box's SnatchFuncType j + 1 awards in a panel created on first use. The count in
    /// the text uses the same thresholds as refreshBoxTimes. Does nothing while currBtn is null.
    /// </summary>
    public void ShowCenterTip()
    {
        if (currBtn != null)
        {
            for (int j = 0; j < m_baxs.Length; j++)
            {
                if (TGCommonFunc.GetComponentByName<UIButton>(m_baxs[j], (j + 1).ToString()).gameObject == currBtn)
                {
                    if (m_reCommonPanel == null)
                    {
                        // Its close callback clears currBtn, so another box press is needed before
                        // the panel opens again.
                        m_reCommonPanel = new UIRewardCommon(m_IndianaGO, (() => {
                            currBtn = null;
                        }));
                    }
                    List<ItemNormalData> arr = new List<ItemNormalData>();
                    for (int i = 0; i < m_saInfo.snatch_award_items[(SnatchFuncType)j+1].Count; i++)
                    {
                        ItemNormalData item = PubMethod.GetItemNormalData(m_saInfo.snatch_award_items[(SnatchFuncType)j + 1][i], false, string.Empty); 
                        arr.Add(item);
                    }
                    if (m_rewardData == null)
                    {
                        m_rewardData = new UIRewardsPanelData();
                    }
                    m_rewardData.rewards = arr;
                    int need_cout = 1;                    
                    switch (j)
                    {
                        case 0:
                            need_cout = 5;
                            break;
                        case 1:
                            need_cout = 20;
                            break;
                        case 2:
                            need_cout = 50;
                            break;
                        case 3:
                            need_cout = 100;
                            break;
                        case 4:
                            need_cout = 200;
                            break;
                        default:
                            break;
                    }
                    m_reCommonPanel.ShowUIRewardsPanel(m_rewardData, "额外奖励", string.Format("宝箱奖励，夺宝{0}次可领取",need_cout));
                }
            }
        }
    }

    /// <summary>
    /// Releases the item data and both reward panel objects, clears the references and destroys the
    /// root object; only the constructor sets these fields again, so the instance is done after
    /// this call.
    /// </summary>
    public void Destory()
    {
        
        currBtn = null;
        m_IndianaItem = null;
        m_indianItemButton = null;
        m_baxs = null;
        m_onemoney = null;
        m_tenmoney = null;   
        m_rewardList.Clear();
        m_selectSprite = null;
        m_uiEventCall = null;
        m_saInfo = null;
        preward = null;
        if (m_items != null)
        {
            for(int i = 0; i < m_items.Count; i++)
            {
                m_items[i].Destory();
            }
            m_items.Clear();
        }

        if (m_reCommonPanel != null)
        {
            m_reCommonPanel.Destory();
        }
        m_reCommonPanel = null;
        if (m_rewardData != null)
        {
            m_rewardData.Destory();
        }
        m_rewardData = null;
           
        if (null != m_IndianaGO)
        {
            GameObject.Destroy(m_IndianaGO);
        }
        m_IndianaGO = null;
        
    }
}
