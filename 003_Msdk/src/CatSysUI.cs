/*
 * Runs a two-action mini-game panel built from a prefab under the UI camera. The buy action rolls
 * a five-digit counter to a diamond amount. The wish action moves a highlight around three reward
 * slots until it stops on the won item. HandleFromServer reads a leading code and calls Show,
 * BuyReq or WantReq; these only set state, and OnUpdate moves the animations forward each frame
 * from that state while a ring of LED sprites cycles. Button clicks become MiniGameEventType
 * values passed to the callback given at construction, and OnDestroy releases the item data and
 * the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Protocol;
using ProtoBuf;
using static GameClient;


public class CatSysUI : MiniGamesSysUIBase
{
    private GameObject gameObject;
    private List<GameObject> m_rewardSpriteList = new List<GameObject>();
    private List<GameObject> m_effectList = new List<GameObject>();
    private UIButton m_buyButton;
    private UIButton m_unBuyButton;

    private UIButton m_wantButton;
    private UIButton m_unWantButton;
    private UIButton m_des;

    private UILabel m_todayMaxNum;
    private UILabel m_nextMaxNum;
    private UILabel m_needLiveNum;
    private UILabel m_historyNum;
    private UILabel m_wantNum;

    /// <summary>
    /// Five digit sprites where index 0 is the ones digit: the constructor stores child numK at
    /// index 4-K, so num4 shows units and num0 shows ten-thousands.
    /// </summary>
    private UISprite[] m_numSprite;

    private UITexture m_effect;
    private UIButton m_exit;

    /// <summary>
    /// Amount the digit roll settles on; only its lowest five decimal digits can be shown.
    /// </summary>
    int desNum = 0;
    bool isShowNumEffect = false;
    /// <summary>
    /// Seconds since BuyReq started the roll; the roll ends once this reaches 7.2.
    /// </summary>
    float m_numEffectTime = 0;

    System.Random random = new System.Random();
    /// <summary>
    /// Frame counter during the roll, used to reroll slowing digits only on every 20th frame.
    /// </summary>
    int m_gameIndex = 0;

    /// <summary>
    /// State read by SelectRewardEffect: m_index counts 0.1 s ticks, m_indexADD is the tick the
    /// next step waits for, m_rewardIndex is the step the highlight must stop on, m_count counts
    /// highlight steps taken and m_add is the gap between steps, which grows during the slowdown.
    /// </summary>
    bool m_isFlash = false;
    int m_index = 0;
    int m_indexADD = 0;
    int m_rewardIndex = 0;
    int m_count = 0;
    int m_add = 0;
    float time = 0.0f;
    /// <summary>
    /// Reward list to show in the dialog when the highlight stops; set to null afterwards.
    /// </summary>
    List<PlayerReward> m_reward;

    /// <summary>
    /// The three offered rewards in slot order, used by WantReq to find which slot holds the won
    /// reward.
    /// </summary>
    List<PlayerReward> m_rewardList = new List<PlayerReward>();
    /// <summary>
    /// Item data per slot, kept parallel to m_rewardSpriteList; read by showTips and destroyed in
    /// OnDestroy.
    /// </summary>
    List<ItemNormalData> m_items = new List<ItemNormalData>();

    /// <summary>
    /// Record whether the live or the greyed button of each pair is showing; OnClick reads them to
    /// answer clicks on the greyed ones.
    /// </summary>
    bool m_isOpenBuy = false;
    bool m_isOpenWish = false;

    /// <summary>
    /// Latest server snapshot; the label refreshes at the end of both animations read it, so it
    /// must be set before they finish.
    /// </summary>
    tuhaoCatInfoAttr m_catInfo;

    Action<MiniGameEventType, object> m_cb;

    UISprite[] LEDSprite;
    float LEDSpeed;
    /// <summary>
    /// 4 × 9 = 36 LEDs placed around a rectangle.
    /// </summary>
    int LEDNumMax = 4 * 9;

    /// <summary>
    /// Seconds gathered toward the next LED step, and the current 0–3 phase of the LED pattern.
    /// </summary>
    double runTime = 0;
    int LEDIndex = 0;

    /// <summary>
    /// Maps clicked button names to events for the callback; names not listed here, such as Des,
    /// Button_unbuy and UnWish, raise no event.
    /// </summary>
    Dictionary<string, MiniGameEventType> BtnNameToTypeDic = new Dictionary<string, MiniGameEventType>
    {
        {"Button_Close",MiniGameEventType.NormalBtnBack},
        {"Button_buy",MiniGameEventType.CatBuy},
        {"Button",MiniGameEventType.CatWant}
    };




    /// <summary>
    /// Builds the same panel as the other constructor, but takes the prefab from MiniGamesSys's
    /// asset bundle dictionary under CatSys/CatPanel.
    /// </summary>
    public CatSysUI(Action<MiniGameEventType, object> callBack)
    {
        m_cb = callBack;

        GameObject UICamera = EldaRaCore.GetIntance().GetUICameraGO();

        gameObject = PubMethod.GetInstanceGobyPrefab(MiniGamesSys.GetInstance().assetBundleDic["CatSys/CatPanel"] as GameObject, UICamera);

        m_numSprite = new UISprite[5];
        GameObject nums = TGCommonFunc.GetGameObjectByName(gameObject, "nums");
        // Stored in reverse so that index i matches 10^i in OnUpdate; every digit starts at zero.
        for (int i = 0; i < 5; i++)
        {
            var sprite = TGCommonFunc.GetComponentByName<UISprite>(nums, "num" + i);
            m_numSprite[4 - i] = sprite;
            sprite.spriteName = "cat_txt_0";
        }

        LEDSprite = new UISprite[LEDNumMax];
        nums = TGCommonFunc.GetGameObjectByName(gameObject, "LEDs");

        // The walk traces a rectangle: LEDs 0–13 step right from x=0 to x=617.5, 14–18 step down
        // to y=-250, 19–31 step left back to x=0, and 32–35 step up to y=-50, one step below LED
        // 0.
        float deltaValueY = 0, numX = 47.5f, numY = 50.0f, nowX = -numX;         //物体之间的间隔
        for (int i = 0; i < LEDNumMax; i++)
        {
            var sprite = TGCommonFunc.GetComponentByName<UISprite>(nums, "led" + i);
            int x = i % 4;
            // Neighbouring LEDs get sprites 0, 1, 2, 3 in turn, so the pattern repeats every four
            // LEDs.
            sprite.spriteName = "cat_led_" + x;


            if(i < 14)
            {
                nowX += numX;
            }
            if(i >= 14 && i < 19)
            {
                deltaValueY -= numY;
            }
            if(i >= 19 && i < 32)
            {
                nowX -= numX;
            }
            if (i >= 32)
            {
                deltaValueY += numY;
            }


            sprite.transform.localPosition = new Vector3(nowX, deltaValueY, 0);
            // Stored in reverse, so LEDSprite[0] is the last LED placed; OnUpdate works through
            // this array, not the placement order.
            LEDSprite[(LEDNumMax - 1) - i] = sprite;
        }
        // Seconds between LED pattern steps.
        LEDSpeed = 0.8f;

        m_todayMaxNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "getMaxNum_label");
        m_needLiveNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "needNum_label");
        m_historyNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "haveNum_label");
        m_nextMaxNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "getNextMaxNum_label");



        // Slots are added top, right, left, so indices 0, 1, 2 follow that order in both lists and
        // the highlight visits them in that order; the effect list stays parallel to the item
        // list.
        GameObject parent = TGCommonFunc.GetGameObjectByName(gameObject, "indian");
        m_rewardSpriteList.Clear();
        {   //添加物品
            GameObject topSprite = TGCommonFunc.GetGameObjectByName(parent, "TopSprite");
            m_rewardSpriteList.Add(TGCommonFunc.GetGameObjectByName(topSprite, "item"));
            m_effectList.Add(TGCommonFunc.GetGameObjectByName(topSprite, "FXU_RewardItemPrefab01"));

            GameObject rightSprite = TGCommonFunc.GetGameObjectByName(parent, "RightSprite");
            m_rewardSpriteList.Add(TGCommonFunc.GetGameObjectByName(rightSprite, "item"));
            m_effectList.Add(TGCommonFunc.GetGameObjectByName(rightSprite, "FXU_RewardItemPrefab01"));

            GameObject leftSprite = TGCommonFunc.GetGameObjectByName(parent, "LeftSprite");
            m_rewardSpriteList.Add(TGCommonFunc.GetGameObjectByName(leftSprite, "item"));
            m_effectList.Add(TGCommonFunc.GetGameObjectByName(leftSprite, "FXU_RewardItemPrefab01"));

            GameObject center = TGCommonFunc.GetGameObjectByName(parent, "center");
            m_wantButton = TGCommonFunc.GetComponentByName<UIButton>(center, "Button");
            m_unWantButton = TGCommonFunc.GetComponentByName<UIButton>(center, "UnWish");
            TGCommonFunc.AddBtnMsg(m_wantButton.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
			TGCommonFunc.AddBtnMsg(m_unWantButton.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
            m_wantNum = TGCommonFunc.GetComponentByName<UILabel>(center, "num");
        }

        m_buyButton = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_buy");
        m_unBuyButton = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_unbuy");
        TGCommonFunc.AddBtnMsg(m_buyButton.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
		TGCommonFunc.AddBtnMsg(m_unBuyButton.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);

        m_exit = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        m_des = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Des");
        TGCommonFunc.AddBtnMsg(m_exit.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
        TGCommonFunc.AddBtnMsg(m_des.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
        // -1 matches no slot, so every highlight effect starts hidden.
        ShowEffect(-1);
    }
    /// <summary>
    /// Same construction, using a prefab the caller already holds; a null prefab returns at once
    /// and leaves no panel, widgets or callback.
    /// </summary>
    public CatSysUI(UnityEngine.Object obj, Action<MiniGameEventType, object> callBack)
    {
        if(obj == null)
        {
            return;
        }
        m_cb = callBack;

        GameObject UICamera = EldaRaCore.GetIntance().GetUICameraGO();



        gameObject = PubMethod.GetInstanceGobyPrefab(obj as GameObject, UICamera);

        m_numSprite = new UISprite[5];
        GameObject nums = TGCommonFunc.GetGameObjectByName(gameObject, "nums");
        for(int i = 0; i < 5; i++)
        {
            var sprite = TGCommonFunc.GetComponentByName<UISprite>(nums, "num"+i);
            m_numSprite[4-i] = sprite;
            sprite.spriteName = "cat_txt_0";
        }

        LEDSprite = new UISprite[LEDNumMax];
        nums = TGCommonFunc.GetGameObjectByName(gameObject, "LEDs");

        float deltaValueY = 0, numX = 47.5f, numY = 50.0f, nowX = -numX;         //物体之间的间隔
        for (int i = 0; i < LEDNumMax; i++)
        {
            var sprite = TGCommonFunc.GetComponentByName<UISprite>(nums, "led" + i);
            int x = i % 4;
            sprite.spriteName = "cat_led_" + x;


            if(i < 14)
            {
                nowX += numX;
            }
            if(i >= 14 && i < 19)
            {
                deltaValueY -= numY;
            }
            if(i >= 19 && i < 32)
            {
                nowX -= numX;
            }
            if (i >= 32)
            {
                deltaValueY += numY;
            }


            sprite.transform.localPosition = new Vector3(nowX, deltaValueY, 0);
            LEDSprite[(LEDNumMax - 1) - i] = sprite;
        }
        LEDSpeed = 0.8f;

        m_todayMaxNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "getMaxNum_label");
        m_needLiveNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "needNum_label");
        m_historyNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "haveNum_label");
        m_nextMaxNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "getNextMaxNum_label");



        GameObject parent = TGCommonFunc.GetGameObjectByName(gameObject, "indian");
        m_rewardSpriteList.Clear();
        {   //添加物品
            GameObject topSprite = TGCommonFunc.GetGameObjectByName(parent, "TopSprite");
            m_rewardSpriteList.Add(TGCommonFunc.GetGameObjectByName(topSprite, "item"));
            m_effectList.Add(TGCommonFunc.GetGameObjectByName(topSprite, "FXU_RewardItemPrefab01"));

            GameObject rightSprite = TGCommonFunc.GetGameObjectByName(parent, "RightSprite");
            m_rewardSpriteList.Add(TGCommonFunc.GetGameObjectByName(rightSprite, "item"));
            m_effectList.Add(TGCommonFunc.GetGameObjectByName(rightSprite, "FXU_RewardItemPrefab01"));

            GameObject leftSprite = TGCommonFunc.GetGameObjectByName(parent, "LeftSprite");
            m_rewardSpriteList.Add(TGCommonFunc.GetGameObjectByName(leftSprite, "item"));
            m_effectList.Add(TGCommonFunc.GetGameObjectByName(leftSprite, "FXU_RewardItemPrefab01"));

            GameObject center = TGCommonFunc.GetGameObjectByName(parent, "center");
            m_wantButton = TGCommonFunc.GetComponentByName<UIButton>(center, "Button");
            m_unWantButton = TGCommonFunc.GetComponentByName<UIButton>(center, "UnWish");
            TGCommonFunc.AddBtnMsg(m_wantButton.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
			TGCommonFunc.AddBtnMsg(m_unWantButton.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
            m_wantNum = TGCommonFunc.GetComponentByName<UILabel>(center, "num");
        }

        m_buyButton = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_buy");
        m_unBuyButton = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_unbuy");
        TGCommonFunc.AddBtnMsg(m_buyButton.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
		TGCommonFunc.AddBtnMsg(m_unBuyButton.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);

        m_exit = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Close");
        m_des = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Des");
        TGCommonFunc.AddBtnMsg(m_exit.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
        TGCommonFunc.AddBtnMsg(m_des.gameObject, OnClick, UIButtonMsg.Trigger.OnClick, AudioType.NoSerOpen);
        ShowEffect(-1);
    }

    /// <summary>
    /// Des shows the help text and then still falls through to the dictionary lookup, where it
    /// raises no event. The greyed buttons answer with a short message that today's uses are spent,
    /// and only while the matching open flag is false. Any other mapped name calls the callback
    /// with a null payload.
    /// </summary>
    void OnClick(GameObject btn)
    {
        if (btn.name == "Des")
        {
            NPCWordInstructionDialog.GetInstance().ShowExplain("TuHaoMao", null);
        }
        if (!m_isOpenBuy && btn.name == "Button_unbuy")
        { 
            PublicDialogSys.GetInstance().ShowFlashDialog("今日招财次数已用完，请明天再来哟！");
            return;
        }
        if (!m_isOpenWish && btn.name == "UnWish")
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("今日许愿次数已用完，明天再来呦，多完成日常可以遇到我！");
            return;
        }

        if(BtnNameToTypeDic.ContainsKey(btn.name))
        {
            m_cb(BtnNameToTypeDic[btn.name],null);
        }
    }
    public override void OnUpdate()
    {
        // Subtracting keeps the leftover time, so steps come once per 0.8 s on average, but never
        // more than one per frame.
        runTime += Time.deltaTime;
        if(runTime >= LEDSpeed)
        {
            runTime -= LEDSpeed;
            LEDIndex++;
            if(LEDIndex > 3)
            {
                LEDIndex = 0;
            }
            for (int i = 0; i < LEDNumMax; i++)
            {
                // Each LED takes sprite (i + LEDIndex) % 4, so raising the phase by one shifts the
                // whole pattern one LED along the ring; after four steps it is back where it
                // began.
                int index = (i + LEDIndex) % 4;
                LEDSprite[i].spriteName = "cat_led_" + index;
            }
        }


        if (isShowNumEffect)
        {
            m_numEffectTime += Time.deltaTime;
            m_gameIndex++;
            // Digit i spins at random every frame until 2 + i seconds, rerolls only every 20th
            // frame for the next half second, then shows its real value from 2.5 + i seconds. The
            // ones digit settles at 2.5 s and the fifth digit at 6.5 s, and the result stays up
            // until 7.2 s. Example with desNum 12345 at 3.0 s: digit 0 shows 5, digit 1 is in its
            // slow phase and digits 2–4 still spin.
            if (m_numEffectTime < 7.2f)
            {
                for (int i = 0; i < 5; i++)
                {
                    int digit = 0;
                    if (m_numEffectTime - 1 < ( i + 1))
                    {
                        digit = random.Next(0, 10);
                    }
                    else
                    {
                        if (m_numEffectTime - 1 < (i + 1.5))
                        {
                            if (m_gameIndex % 20 == 0)
                            {
                                digit = random.Next(0, 10);
                            }
                            else
                            {
                                // Skipping leaves the sprite on its previous digit, which is what
                                // makes the slow phase look like a slower spin.
                                continue;
                            }

                        }
                        else
                        {
                            // Example: 12345 / 100 % 10 = 3 for i = 2.
                            digit = desNum / (int)Math.Pow(10, i) % 10;
                        }
                    }
                    m_numSprite[i].spriteName = "cat_txt_" + digit;
                }
            }
            else
            {
                showNumEffectEnd();
            }


        }
        // The reward highlight advances every frame as well, separately from the digit roll.
        SelectRewardEffect();
    }

    /// <summary>
    /// Ends the roll, lets the buy button respond again and shows the updated history total from
    /// m_catInfo.
    /// </summary>
    void showNumEffectEnd()
    {
        isShowNumEffect = false;
        m_numEffectTime = 0f;
        m_gameIndex = 0;
        m_buyButton.enabled = true;
        m_historyNum.text = m_catInfo.historicalDiamonds.ToString();
    }

    /// <summary>
    /// Runs on 0.1 s ticks while m_isFlash is set. A fast phase moves the highlight one slot per
    /// tick, with m_count equal to m_index, until m_index reaches m_rewardIndex - 3. After that
    /// each step adds a wait of 1, 2, 3 and more ticks before the next, so the highlight slows
    /// down. Once m_count has reached m_rewardIndex, the next due step stops the highlight,
    /// refreshes the labels and buttons and opens the reward dialog.
    /// </summary>
    public void SelectRewardEffect()
    {
        if (!m_isFlash) { return; }
        time += Time.deltaTime;
        if (time < 0.1f)
        {
            return;
        }
        time -= 0.1f;
        m_index++;
        if (m_index > m_indexADD)
        {
            if (m_index < m_rewardIndex - 3)
            {
                ShowEffect(m_index % m_rewardSpriteList.Count);
                m_count++;
            }
            else
            {
                // Example with three slots and m_rewardIndex 13: ticks 1–9 each light a slot, then
                // steps at ticks 10, 12, 15 and 19 raise m_count to 10, 11, 12 and 13, lighting
                // slots 1, 2, 0 and 1. At tick 24 the highlight stops on slot 1 = 13 % 3.
                m_add++;
                m_indexADD = m_index + m_add;
                if (m_count < m_rewardIndex)
                {
                    m_count++;
                    ShowEffect(m_count % m_rewardSpriteList.Count);
                    return;
                }
                else
                {
                    m_isFlash = false;
                    // Two buys per day are allowed, so this shows how many remain.
                    m_needLiveNum.text = (2 - m_catInfo.todayCatTime).ToString();
                    m_historyNum.text = m_catInfo.historicalDiamonds.ToString();
                    IsOpenBuy(m_catInfo.todayCatTime);
                    RewardBoxDialogUIMgr.GetInstance().ShowDialog(m_reward, false, null, "Plan1", false, false);
                    m_reward = null;
                    ShowEffect(-1);
                }
            }
        }

    }



    /// <summary>
    /// Starts the highlight for a wish result. The won reward is matched by id against the offered
    /// rewards, and the stop step is set to four full rounds plus the matching slot, so
    /// m_rewardIndex % slot count is that slot; with three slots, slot 2 gives 14. If several slots
    /// share the id the last one wins, and if none matches, m_rewardIndex keeps the value it
    /// already has. Show must already have filled m_rewardList, and player_reward needs at least
    /// one entry.
    /// </summary>
    public void WantReq(List<PlayerReward> player_reward,int _num)
    {
        m_reward = player_reward;
        m_isFlash = true;
        m_index = 0;
        m_indexADD = 0;
        m_count = 0;
        m_add = 0;
        for(int i = 0; i < m_rewardSpriteList.Count ; i++)
        {
            if (m_reward[0].reward_id_ == m_rewardList[i].reward_id_)
            {
                m_rewardIndex = 4*m_rewardSpriteList.Count + i;
            }
        }
        m_wantNum.text = _num.ToString();
        // A value of 1 or more swaps the wish button for its greyed version.
        IsOpenWish(_num);
    }

    /// <summary>
    /// Turns on only the effect whose index equals _index; any value out of range, such as -1,
    /// turns them all off.
    /// </summary>
    void ShowEffect(int _index)
    {
        for(int i = 0; i < m_effectList.Count; i++)
        {
            if(i == _index)
            {
                m_effectList[i].gameObject.SetActive(true);
            }
            else
            {
                m_effectList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Starts the digit roll toward _num and disables the buy button until showNumEffectEnd enables
    /// it again; OnUpdate does the animation itself.
    /// </summary>
    public void BuyReq(int _num,int _liveNum)
    {
        desNum = _num;
        isShowNumEffect = true;
        m_numEffectTime = 0f;
        m_gameIndex = 0;
        m_buyButton.enabled = false;
        
    }



    /// <summary>
    /// Each item data object gets its own Destory call before the list is cleared, and the
    /// instantiated panel is destroyed last.
    /// </summary>
    public override void OnDestroy()
    {
        m_rewardSpriteList.Clear();
        m_effectList.Clear();
        m_buyButton = null;
        m_unBuyButton = null;

        m_wantButton = null;
        m_unWantButton = null;
        m_des = null;

        m_todayMaxNum = null;
        m_nextMaxNum = null;
        m_needLiveNum = null;
        m_historyNum = null;
        m_wantNum = null;

        if (m_numSprite != null)
        {
            m_numSprite = null;
        }
        m_effect = null;
        m_exit = null;

        if (m_items != null)
        {
            for (int i = 0; i < m_items.Count; i++)
            {
                m_items[i].Destory();
            }
            m_items.Clear();
        }

        m_cb = null;

        if (LEDSprite != null)
        {
            LEDSprite = null;
        }

        if (null != gameObject)
        { 
            UnityEngine.Object.Destroy(gameObject);
        }
        gameObject = null;
    }

    /// <summary>
    /// Fills the slots from the first, second and third rewards, so m_rewardSpriteList must hold at
    /// least three entries; both constructors add exactly three. Each slot gets a display from
    /// initItem plus a second item view whose data, built with Plan1, is kept in m_items at the
    /// same index for tips.
    /// </summary>
    public void Show(tuhaoCatInfoAttr _info)
    {
        List<PlayerReward> tempReward = new List<PlayerReward>();
        tempReward.Add(_info.firstReward);
        tempReward.Add(_info.secondReward);
        tempReward.Add(_info.thirdReward);

        m_catInfo = _info;
        m_items.Clear();
        m_rewardList.Clear();
        for (int i = 0; i < tempReward.Count; i++)
        {
            m_rewardSpriteList[i].name = "" + i;
            initItem(m_rewardSpriteList[i], tempReward[i]);
            m_rewardList.Add(tempReward[i]);

            ItemNormalUI itemUI = new ItemNormalUI(m_rewardSpriteList[i]);
            ItemNormalData itemData = PubMethod.GetItemNormalData(tempReward[i], false, "Plan1");
            m_items.Add(itemData);
            itemUI.Show(itemData);
            itemUI.nameShow = false;
        }

        m_todayMaxNum.text = _info.todayMaxDiamonds.ToString();
        m_nextMaxNum.text = _info.tommorrowMaxDiamonds.ToString();
        m_needLiveNum.text = (2 - m_catInfo.todayCatTime).ToString();
        m_historyNum.text = _info.historicalDiamonds.ToString();
        m_wantNum.text = _info.wishTimes.ToString();
        // A full refresh resets the digits to zero, even if an earlier roll showed an amount.
        for (int i = 0; i < m_numSprite.Length; i++)
        {
            m_numSprite[i].spriteName = "cat_txt_0";
        }



        IsOpenBuy(_info.todayCatTime);
        IsOpenWish(_info.wishTimes);
    }

    /// <summary>
    /// Two or more uses today swaps the buy button for its greyed version and clears m_isOpenBuy; 0
    /// or 1 shows the live button. The return value matches the flag.
    /// </summary>
    bool IsOpenBuy(int _num)
    {
        if (_num >= 2)
        {
            m_buyButton.gameObject.SetActive(false);
            m_unBuyButton.gameObject.SetActive(true);
            m_isOpenBuy = false;
            return false;
        }
        else
        {
            m_buyButton.gameObject.SetActive(true);
            m_unBuyButton.gameObject.SetActive(false);
            m_isOpenBuy = true;
            return true;
        }
    }

    /// <summary>
    /// Same swap for the wish pair, but the limit is one: any value of 1 or more shows the greyed
    /// button.
    /// </summary>
    bool IsOpenWish(int _num)
    {
        if (_num >= 1)
        {
            m_isOpenWish = false;
            m_wantButton.gameObject.SetActive(false);
            m_unWantButton.gameObject.SetActive(true);
            return false;
        }
        else
        {
            m_isOpenWish = true;
            m_wantButton.gameObject.SetActive(true);
            m_unWantButton.gameObject.SetActive(false);
            return true;
        }
    }


    /// <summary>
    /// Null slots are skipped. Pressing a slot shows its tip and releasing hides it; these handlers
    /// are added again on every Show call.
    /// </summary>
    private void initItem(GameObject itemx, PlayerReward data)
    {
        if (itemx != null)
        {
            itemx.SetActive(true);
            ItemNormalUI item = new ItemNormalUI(itemx);
            ItemNormalData itemData = PubMethod.GetItemNormalData(data, false);

            item.Show(itemData);
            item.nameShow = true;

            TGCommonFunc.AddBtnMsg(itemx, showTips, UIButtonMsg.Trigger.OnPress, AudioType.NoSerOpen);
            TGCommonFunc.AddBtnMsg(itemx, hideTips, UIButtonMsg.Trigger.OnRelease, AudioType.NoSerOpen);
        }
    }

    /// <summary>
    /// Finds the index of the pressed slot and shows tips for m_items at that index, placed at the
    /// slot's world position; a press on an object not in the list shows nothing.
    /// </summary>
    void showTips(GameObject btn)
    {
        for (int i = 0; i < m_rewardSpriteList.Count; i++)
        {
            if (m_rewardSpriteList[i].gameObject == btn)
            {
                CommonTipsManager.getInstance().showTips(gameObject, m_items[i], btn.transform.position, Vector3.zero, true);
                break;
            }
        }
    }

    void hideTips(GameObject btn)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    public override void Enter(int gameType, MiniGameData gameData)
    {
    }

    /// <summary>
    /// serverData[0] is a boxed int code and serverData[1] a tuhaoCatInfoAttr. Code 0 refreshes
    /// everything, 1 is a buy result whose thisTimeDiamond drives the digit roll, and 2 is a wish
    /// result whose currReward drives the highlight. An empty list, -1 or any other code does
    /// nothing, and an entry of the wrong type throws InvalidCastException at the cast.
    /// </summary>
    public override void HandleFromServer(List<object> serverData)
    {
        if (serverData.Count == 0 || (int)serverData[0] == -1)
        {
            return;
        }
        if ((int)serverData[0] == 0)
        {
            Show((tuhaoCatInfoAttr)serverData[1]);
        }
        else if ((int)serverData[0] == 1)
        {
            // Stored before the roll starts, so showNumEffectEnd shows this result's history
            // total.
            m_catInfo = (tuhaoCatInfoAttr)serverData[1];
            BuyReq(m_catInfo.thisTimeDiamond, m_catInfo.openActivePoint);
        }
        else if ((int)serverData[0] == 2)
        {
            List<PlayerReward> player_reward = new List<PlayerReward>();
            player_reward.Add(((tuhaoCatInfoAttr)serverData[1]).currReward);
            WantReq(player_reward, ((tuhaoCatInfoAttr)serverData[1]).wishTimes);
        }
    }

    public override void ReconnectOK() { }
}
