/*
 * Builds and animates the lucky cat panel. The constructor finds labels, buttons, 36 LED sprites
 * and five digit sprites in the given GameObject and routes every button to OnBtnClick. OnBtnClick
 * checks the countdown, diamonds and VIP level before passing the event to the owner's callback.
 * RefreshUI takes server info, sets the countdown, rebuilds the record list and shows the current
 * tier's cost. getLuckyDiamond starts a rolling-digit animation that Update plays and
 * showNumEffectEnd finishes by showing the reward, advancing the tier and adding a record row.
 * Update must run every frame for the countdown, LED chase and digit roll.
 */
using static GameClient;
using ProtoTable;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LuckyCatUI
{
    private GameObject m_LuckyCatGO;
    UIGrid m_grid;
    GameObject m_maiBoxPrefab;

    UILabel m_havediamondLabel;
    UILabel m_needDiamondLabel;
    UILabel m_MaxDiamondLabel;
    UILabel m_CountdownLabel;
    UILabel m_activityTimeLabel;
    UISprite m_daySprite;

    /// <summary>
    /// Tier key into lotter_cost_dic for the next purchase; the owner sends it with the buy
    /// request.
    /// </summary>
    public int currentIndex;
    /// <summary>
    /// serverPartyOverTime holds the server's current time and timeStamp the end time, both in
    /// seconds. Update lowers timeStamp by one each second, so their difference is the time left.
    /// </summary>
    int serverPartyOverTime;
    int timeStamp;
    int m_needDiamond;

    /// <summary>
    /// Keys are button GameObject names, and the constructor wires every key to OnBtnClick.
    /// </summary>
    Dictionary<string, LuckyCatSysEventType> m_btnToTypeDic = new Dictionary<string, LuckyCatSysEventType>
    {
        {"Button_Close",LuckyCatSysEventType.Close },
        {"Button_buy",LuckyCatSysEventType.BuyClick },
        {"Button_Tips",LuckyCatSysEventType.Tips}
    };

    Action<LuckyCatSysEventType, object> m_uiEventCall;

    UISprite[] LEDSprite;
    float LEDSpeed;
    int LEDNumMax = 36;

    UISprite[] m_numSprite;

    UIButton m_buttonBuy;

    double runTime;
    int LEDIndex;
    int desNum;
    bool isShowNumEffect;

    public LuckyCatUI(GameObject GO, Action<LuckyCatSysEventType, object> uiEventCall)
    {
        m_uiEventCall = uiEventCall;
        m_LuckyCatGO = GO;
        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_LuckyCatGO, "Panel_List");

        var enumerator = m_btnToTypeDic.GetEnumerator();
        while (enumerator.MoveNext())
        {
            GameObject btnGO = TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, enumerator.Current.Key);
            TGCommonFunc.AddBtnMsg(btnGO, OnBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.Sound_LuckyCatClick);
        }

        m_havediamondLabel = TGCommonFunc.GetComponentByName<UILabel>(m_LuckyCatGO, "haveNum_label");
        m_needDiamondLabel = TGCommonFunc.GetComponentByName<UILabel>(m_LuckyCatGO, "needNum_label");
        m_MaxDiamondLabel = TGCommonFunc.GetComponentByName<UILabel>(m_LuckyCatGO, "getMaxNum_label");
        m_CountdownLabel = TGCommonFunc.GetComponentByName<UILabel>(m_LuckyCatGO, "Label_Countdown");
        m_daySprite = TGCommonFunc.GetComponentByName<UISprite>(m_LuckyCatGO, "Sprite_Day");
        m_activityTimeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_LuckyCatGO, "activityTimeLabel");
        m_buttonBuy = TGCommonFunc.GetComponentByName<UIButton>(m_LuckyCatGO, "Button_buy");

        LEDSprite = new UISprite[LEDNumMax];
        var LEDsParent = TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "LEDs");
        // Places the LEDs on a rectangular ring. led0 to led13 step right by 47.5 from x 0 to
        // 617.5, led14 to led18 step down by 50 to y -250, led19 to led31 step left back to x 0,
        // and led32 to led35 step up to y -50.
        float y = 0;
        float ytemp = 47.5f;
        float ytemp2 = 50;
        float x = -ytemp;
        for (int i = 0; i < LEDNumMax; i++)
        {
            var sprite = TGCommonFunc.GetComponentByName<UISprite>(LEDsParent, "led" + i);
            int tempIndex = i % 4;
            sprite.spriteName = "cat_led_" + tempIndex;

            if (i < 14)
            {
                x += ytemp;
            }

            if (i >= 14 && i < 19)
            {
                y -= ytemp2;
            }

            if (i >= 19 && i < 32)
            {
                x -= ytemp;
            }

            if (i >= 32)
            {
                y += ytemp2;
            }
            sprite.transform.localPosition = new Vector3(x, y, 0);
            // LEDs are stored in reverse, so LEDSprite[0] is led35 and the chase in Update runs
            // through this reversed order.
            LEDSprite[35 - i] = sprite;
        }
        LEDSpeed = 0.8f;

        m_numSprite = new UISprite[5];
        for (int i = 0; i < 5; i++)
        {
            var sprite = TGCommonFunc.GetComponentByName<UISprite>(m_LuckyCatGO, "num" + i);
            // Digits are reversed too: m_numSprite[0] is num4 and shows the units, and
            // m_numSprite[4] is num0 and shows the ten-thousands.
            m_numSprite[4 - i] = sprite;
            sprite.spriteName = "cat_txt_0";
        }

        // The speech label takes the activity description only when activity data is found.
        var currentActivity = WelfareSysManager.getInstance().GetActivityIndexDataByActivityType(ActivityType.AT_FontuneCat);
        if (currentActivity != null)
        {
            var label = TGCommonFunc.GetComponentByName<UILabel>(m_LuckyCatGO, "sayLabel");
            if (label != null)
            {
                label.text = currentActivity.description_;
            }
        }
    }

    /// <summary>
    /// Starting above 1 makes the first Update refresh the countdown at once.
    /// </summary>
    float m_delytime = 1.0f;
    public void Update()
    {
        m_delytime += Time.deltaTime;
        if (m_delytime>1.0f)
        {
            --timeStamp;
            m_delytime = 0;
            TimeSpan ts = TimeSpan.FromSeconds(partyOverTime);
            // The day sprite is capped at 7, and the label shows only hours, minutes and seconds.
            // For example, 90061 seconds gives shuzi_1 and 01:01:01.
            if (ts.Days > 7)
            {
                m_daySprite.spriteName = "shuzi_" + 7;
            }
            else
            {
                m_daySprite.spriteName = "shuzi_" + ts.Days;
            }
            m_CountdownLabel.text = string.Format("[CAEFFF]{0}:{1}:{2}", ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }

        runTime += Time.deltaTime;
        // Each step moves LEDIndex through 0 to 3 and gives LED i the frame (i + LEDIndex) % 4, so
        // the four-frame pattern shifts one place per step. LEDSpeed is 0.8 s normally and 0.2 s
        // while the digits roll.
        if (runTime >= LEDSpeed)
        {
            // Subtracting keeps the leftover time instead of dropping it, so steps keep their
            // rhythm after a long frame.
            runTime = runTime - LEDSpeed;
            LEDIndex++;
            if (LEDIndex > 3)
            {
                LEDIndex = 0;
            }

            for (int i = 0; i < LEDNumMax; i++)
            {
                int tempIndex = (i + LEDIndex) % 4;
                LEDSprite[i].spriteName = "cat_led_" + tempIndex;
            }
        }

        if (isShowNumEffect)
        {
            m_numEffectTime += Time.deltaTime;
            ++m_gameIndex;
            // The roll lasts 7.2 s. Digit i changes randomly every frame until the clock reaches i
            // + 2 s, then only on every 20th frame until i + 2.5 s, then locks to its digit of
            // desNum. So the units lock at 2.5 s and the top digit at 6.5 s.
            if (m_numEffectTime < 7.2f)
            {
                for (int i = 0; i < 5; i++)
                {
                    int numInd = 0;
                    if (m_numEffectTime - 1 < i + 1)
                    {
                        numInd = random.Next(0, 10);
                    }
                    else if (m_numEffectTime - 1 < i + 1.5)
                    {
                        if (m_gameIndex % 20 == 0)
                        {
                            numInd = random.Next(0, 10);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        // For example, desNum 12345 and i 2 give 12345 / 100 = 123, and 123 % 10 =
                        // 3; only the five lowest digits are ever shown.
                        int tem = (int)Mathf.Pow(10, i);
                        numInd = desNum / tem % 10;
                    }
                    m_numSprite[i].spriteName = "cat_txt_" + numInd;
                }
            }
            else
            {
                showNumEffectEnd();
            }
        }
    }

    /// <summary>
    /// Shows desNum as a reward with id and type 0, then advances currentIndex by one. This means
    /// the fortune_index passed to getLuckyDiamond counts as the tier just drawn.
    /// </summary>
    private void showNumEffectEnd()
    {
        m_buttonBuy.enabled = true;
        isShowNumEffect = false;
        LEDSpeed = 0.8f;

        List<PlayerReward> rewardList = new List<PlayerReward>();
        PlayerReward playerReward = new PlayerReward();
        playerReward.reward_count_ = desNum;
        playerReward.reward_id_ = 0;
        playerReward.reward_type_ = 0;
        rewardList.Add(playerReward);
        RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewardList, false, null);
        currentIndex++;
        // The bound uses Count, so tier keys are taken to run from 0 to Count - 1. Past the last
        // tier the panel switches to the max-times state and buying is disabled.
        if (currentIndex > fontuneCatInfo.lotter_cost_dic.Count - 1)
        {
            var maxTip = (TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "maxLabelTip"));
            maxTip.gameObject.SetActive(false);
            m_MaxDiamondLabel.gameObject.SetActive(false);

            maxTip = (TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "maxtimesLabel"));
            maxTip.gameObject.SetActive(true);

            m_buttonBuy.isEnabled = false;
        }
        else
        {
            FortuneCatItem tempItem = fontuneCatInfo.lotter_cost_dic[currentIndex];
            refreshDiamond(tempItem);
        }

        var itemGo = TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "item");
        var parent = TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "Panel_List");
        var temp = PubMethod.GetInstanceGobyPrefab(itemGo, parent);
        // New rows are named 30 plus the tier, while RefreshUI names server records 20 minus their
        // list position.
        temp.name = (30 + currentIndex).ToString();
        temp.SetActive(true);

        var nameLabel = TGCommonFunc.GetComponentByName<UILabel>(temp, "name");
        nameLabel.text = GameClient.game_client_.player_.playerName_;

        var numLabel = TGCommonFunc.GetComponentByName<UILabel>(temp, "num");
        numLabel.text = desNum.ToString();

        m_grid.repositionNow = true;
    }

    /// <summary>
    /// Resets the roll clock and frame counter, speeds the LED chase to 0.2 s, and turns off the
    /// buy button component until showNumEffectEnd turns it back on.
    /// </summary>
    private void showNumEffect()
    {
        isShowNumEffect = true;
        m_numEffectTime = 0;
        m_gameIndex = 0;
        LEDSpeed = 0.2f;
        m_buttonBuy.enabled = false;
    }

    void OnBtnClick(GameObject btnGO)
    {
        // Once the countdown reaches 0, only Close reaches the owner; every other button shows the
        // activity-closed flash dialog.
        if (partyOverTime<=0)
        {
            if ("Button_Close" == btnGO.name)
            {
                m_uiEventCall(m_btnToTypeDic[btnGO.name], null);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("该活动已关闭！");
            }
        }
        else
        {
            if (btnGO.name == "Button_Tips")
            {
                NPCWordInstructionDialog.GetInstance().ShowExplain("LuckyCat", null);
            }

            if (btnGO.name == "Button_buy")
            {
                // The diamond and VIP checks return early, so a failed buy never reaches the
                // owner. m_needDiamond and fontuneCatInfo come from RefreshUI, which must have run
                // before a buy click.
                if (m_needDiamond > EldaRaCore.GetIntance().player_.money_)
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.DiamondLack, string.Empty, "取 消", "前 往");
                    return;
                }

                FortuneCatItem tempItem = fontuneCatInfo.lotter_cost_dic[currentIndex];

                if (EldaRaCore.GetIntance().player_.player_vip_level_ < tempItem.vip_level)
                {
                    ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.VipLack, string.Empty, "取 消", "前 往");
                    return;
                }

                if (EldaRaCore.GetIntance().player_.player_vip_level_ < tempItem.vip_level)
                {
                    m_buttonBuy.isEnabled = tempItem.vip_level <= EldaRaCore.GetIntance().player_.player_vip_level_;
                }
            }

            // Tips also reaches the owner here, after its explanation dialog.
            if (m_btnToTypeDic.ContainsKey(btnGO.name))
            {
                m_uiEventCall(m_btnToTypeDic[btnGO.name], null);
            }
        }
    }

    /// <summary>
    /// Always updates the owned diamonds. With an item it also shows the cost and the maximum, and
    /// only when the player's VIP level meets the item's does it show the max tip and enable
    /// buying; otherwise those stay as they were.
    /// </summary>
    private void refreshDiamond(FortuneCatItem nextItem)
    {
        m_havediamondLabel.text = EldaRaCore.GetIntance().player_.money_.ToString();
        if (nextItem != null)
        {
            m_needDiamond = nextItem.cost_diamond;
            m_needDiamondLabel.text = nextItem.cost_diamond.ToString();
            m_MaxDiamondLabel.text = nextItem.max_diamond.ToString();
            if (EldaRaCore.GetIntance().player_.player_vip_level_ >= nextItem.vip_level)
            {
                var maxTip = (TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "maxLabelTip"));
                maxTip.gameObject.SetActive(true);
                m_MaxDiamondLabel.gameObject.SetActive(true);

                maxTip = (TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "maxtimesLabel"));
                maxTip.gameObject.SetActive(false);

                m_buttonBuy.isEnabled = true;
            }
        }
    }

    /// <summary>
    /// Seconds left, clamped to 0 so an ended activity never shows a negative countdown.
    /// </summary>
    public int partyOverTime
    {
        get
        {
            int tempTime = timeStamp - serverPartyOverTime;
            return tempTime < 0 ? 0 : tempTime;
        }
    }

    float m_numEffectTime;
    System.Random random = new System.Random();

    int m_gameIndex;
    /// <summary>
    /// The owner calls this on a successful purchase. It stores the tier and the amount won, and
    /// the roll in Update then reveals that amount.
    /// </summary>
    public void getLuckyDiamond(int fortune_index, int current_diamond)
    {
        currentIndex = fortune_index;

        desNum = current_diamond;

        showNumEffect();
    }

    FontuneCatInfo fontuneCatInfo;
    public void RefreshUI(FontuneCatInfo fcInfo)
    {
        fontuneCatInfo = fcInfo;
        // Both server times are cast to int seconds, and timeStamp then counts down locally from
        // endTime.
        timeStamp = (int)fcInfo.endTime;
        serverPartyOverTime = (int)fcInfo.currentTime;


        DateTime beginTime = GameClient.getDateTime(fcInfo.beginTime);
        DateTime endTime = GameClient.getDateTime(fcInfo.endTime);

        string tempActiveTime = string.Format("{0}月{1}日{2}时-{3}月{4}日{5}时",
            beginTime.Month.ToString(), beginTime.Day.ToString(), beginTime.Hour.ToString(), endTime.Month.ToString(), endTime.Day.ToString(), endTime.Hour.ToString());
        m_activityTimeLabel.text = tempActiveTime;


        var itemGo = TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "item");
        var parent = TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "Panel_List");
        // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed and
        // indexing by i reaches every old row.
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            GameObject.Destroy(parent.transform.GetChild(i).gameObject);
        }

        // Records are read from last to first, and entries at or below 0 are skipped. Each row
        // shows the player's own name with the recorded amount.
        for (int i = fcInfo.record_lotter_list.Count - 1; i >= 0; i--)
        {
            int record_lotter = fcInfo.record_lotter_list[i];
            if (record_lotter <= 0)
            {
                continue;
            }
            var temp = PubMethod.GetInstanceGobyPrefab(itemGo, parent);
            temp.name = (20 - i).ToString();
            temp.SetActive(true);

            var nameLabel = TGCommonFunc.GetComponentByName<UILabel>(temp, "name");
            nameLabel.text = GameClient.game_client_.player_.playerName_;

            var numLabel = TGCommonFunc.GetComponentByName<UILabel>(temp, "num");
            numLabel.text = record_lotter.ToString();
        }

        m_grid.repositionNow = true;
        currentIndex = fcInfo.current_lotter_index;
        // For example, with tiers 0 to 2 and current_lotter_index 3, key 3 is missing, so tier 2's
        // figures are shown and the check below switches to the max-times state.
        if (fcInfo.lotter_cost_dic.ContainsKey(fcInfo.current_lotter_index))
        {
            FortuneCatItem tempItem = fcInfo.lotter_cost_dic[fcInfo.current_lotter_index];
            refreshDiamond(tempItem);
        }
        else if (fcInfo.current_lotter_index > 0)
        {
            FortuneCatItem tempItem = fcInfo.lotter_cost_dic[fcInfo.current_lotter_index - 1];
            refreshDiamond(tempItem);
        }

        if (currentIndex > fontuneCatInfo.lotter_cost_dic.Count - 1)
        {
            var maxTip = (TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "maxLabelTip"));
            maxTip.gameObject.SetActive(false);
            m_MaxDiamondLabel.gameObject.SetActive(false);

            maxTip = (TGCommonFunc.GetGameObjectByName(m_LuckyCatGO, "maxtimesLabel"));
            maxTip.gameObject.SetActive(true);

            m_buttonBuy.isEnabled = false;
        }
    }

    /// <summary>
    /// Drops every reference and destroys the root GameObject, so the instance can't be used
    /// afterwards; the owner nulls its own reference too.
    /// </summary>
    public void Destory()
    {
        m_grid = null;
        m_maiBoxPrefab = null;
        m_havediamondLabel = null;
        m_needDiamondLabel = null;
        m_MaxDiamondLabel = null;
        m_CountdownLabel = null;
        m_activityTimeLabel = null;
        m_daySprite = null;
        m_uiEventCall = null;
        if (LEDSprite != null)
            LEDSprite = null;
        if (m_numSprite != null)
            m_numSprite = null;
        m_buttonBuy = null;
        fontuneCatInfo = null;
        if (null != m_LuckyCatGO)
        {
            UnityEngine.Object.Destroy(m_LuckyCatGO);
            m_LuckyCatGO = null;
        }
    }
}
