/*
 * Builds and drives the main travel-board screen. It loads the panel prefab under the UI camera,
 * wires its buttons, and creates the rules, round-reward and reward-bubble sub-panels from it. A
 * click either leaves the system through an exit event, rolls the dice through a text command
 * guarded by TravelInChinaSys.isMove, or opens a sub-panel. Outside code pushes state in through
 * SetTravelUIData, SetSpriteColor, SetRoundEffect and SetCutDownSpr, and addRole swaps the
 * character model shown. destroy tears down the sub-panels and the role before destroying the
 * panel object.
 */
using UnityEngine;
using System.Timers;
using System.Collections.Generic;

public class UITravelInChinaPanel
{
    public GameObject gameObject;
    private UIButton Button_Back;
    private UIButton Button_addPlayPoint;
    /// <summary>
    /// This tween comes from the same Button_3RoundReard object as Button_3RoundReward, so the
    /// round-reward button itself pulses when the tween is enabled.
    /// </summary>
    private TweenScale m_tweenScale;
    private UIButton Button_Description;
    private UIButton Button_3RoundReward;
    private UILabel Label_CurrentRound;
    private UILabel Label_Playpoint;
    private UIButton Button_ThrowDice;
    private UISprite m_throwDice;
    public CharacterAnimPlayer role;
    /// <summary>
    /// Animation clips handed to the current role; the list is rebuilt in addRole.
    /// </summary>
    List<AnimationClip> clipList = new List<AnimationClip>();

    GameObject followObj;

    public UISprite sprite_cutDown;

    public UITravelInChinaInfoPanel infoPanel;
    public UIThreeRoundRewardPanel threeRoundPanel;
    public UIRewardBubblePanels rewardBubblePanels;

    public UITravelInChinaPanel()
    {
        Init();
    }

    private void Init()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("TravelInChinaSys/TravelInChinaPanel", parent);
        Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");
        Button_Description = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Info");
        Label_CurrentRound = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Round");
        m_tweenScale = TGCommonFunc.GetComponentByName<TweenScale>(gameObject, "Button_3RoundReard");
        Label_Playpoint = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_PlayPoint");
        Button_addPlayPoint = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_AddPlayPoint");
        Button_3RoundReward = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_3RoundReard");
        Button_ThrowDice = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_ThrowDice");
        m_throwDice = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Button_ThrowDice");
        sprite_cutDown = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_CutDown");
        sprite_cutDown.gameObject.SetActive(false);
        TGCommonFunc.AddBtnMsg(Button_Back.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        TGCommonFunc.AddBtnMsg(Button_Description.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        TGCommonFunc.AddBtnMsg(Button_addPlayPoint.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        TGCommonFunc.AddBtnMsg(Button_3RoundReward.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        TGCommonFunc.AddBtnMsg(Button_ThrowDice.gameObject, buttonClick, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        // Sub-panels are built after the main prefab exists because they look up its children. The
        // bubble panel instead parents the new bubbles to it.
        infoPanel = new UITravelInChinaInfoPanel(TGCommonFunc.GetGameObjectByName(gameObject, "PanelInfo"));
        threeRoundPanel = new UIThreeRoundRewardPanel(TGCommonFunc.GetGameObjectByName(gameObject, "Panel3RoundReward"));
        rewardBubblePanels = new UIRewardBubblePanels(gameObject);
        m_toggle = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Toggle");
        TGCommonFunc.AddBtnMsg(m_toggle.gameObject, OnToggle, UIButtonMsg.Trigger.OnClick, AudioType.TG_COMMON_BUTTON);
        // Dialog display follows the saved setting, and the toggle's checked state is set to match
        // it.
        TravelInChinaSys.GetInstance().isShowDialog = PreserveSetting.GetInstance().GameCBPtalkOpen;
        if (TravelInChinaSys.GetInstance().isShowDialog)
        {
            TGCommonFunc.GetComponentByName<UIToggle>(gameObject, "Toggle").value = true;
        }
        else
        {
            TGCommonFunc.GetComponentByName<UIToggle>(gameObject, "Toggle").value = false;
        }
    }


    private UIButton m_toggle;
    private BoxCollider2D _collider;
    /// <summary>
    /// Switches the dice button between its normal and greyed sprites and turns its 2D collider on
    /// or off to match. The collider is looked up once and cached.
    /// </summary>
    public void SetSpriteColor(bool _show)
    {
        if (_collider == null)
        {
            _collider = m_throwDice.gameObject.GetComponent<BoxCollider2D>();
        }
        EldaRaCore.Log("PIC:"+_show);
        if (_show)
        {
            m_throwDice.spriteName = "tour_1";
        }
        else
        {
            m_throwDice.spriteName = "tour_1_1";
        }
        if (null != _collider)
        {
            _collider.enabled = _show;
        }
    }


    public void OnToggle(GameObject _go)
    {
        // Reads the current flag and stores its inverse both in TravelInChinaSys and in
        // PreserveSetting, so both hold the same value after a click.
        bool _isShow = TravelInChinaSys.GetInstance().isShowDialog;
        if (_isShow)
        {
            TravelInChinaSys.GetInstance().isShowDialog = false;
        }
        else
        {
            TravelInChinaSys.GetInstance().isShowDialog = true;
        }
        PreserveSetting.GetInstance().GameCBPtalkOpen = !_isShow;
    }

    public void SetCutDownSpr(string sprName)
    {
        sprite_cutDown.spriteName = sprName;
    }

    public void addRole(int cardId)
    {
        // An unknown card id leaves the current role in place.
        GameCard mainCard = GameClient.game_client_.card_bag_.getGameCard(cardId);
        if (mainCard == null)
        {
            return;
        }
        string modelPath = PubMethod.GetRealModelRes(mainCard.card_data_.cardRes_);
        clipList.Clear();

        // add animation content    
        AnimationClip clip = PubMethod.GetSystemCommonAnimClip("", "Generic_EXP");
        clipList.Add(clip);

        // The previous model is released before a new one is created, so only one role exists at a
        // time.
        if (role != null)
        {
            role.UnInstantiate();
            role = null;

        }
        string module_type = "RenderTexture";
        // The leader card is shown with the local player's fashion, wing and appearance; other
        // cards get none.
        if (GameClient.game_client_.isLeaderCard(mainCard.game_card_.card_sid_))
        {

            GameClient.SUserPlayer player = EldaRaCore.GetIntance().player_;
            role = new CharacterAnimPlayer(modelPath, clipList, PubMethod.GetLocalPlayerFashionData(), PubMethod.GetLocalPlayerWingId(), player.show_appearace_, (int)player.player_pro_id_, module_type, true, "TemplateController");
        }
        else
        {
            role = new CharacterAnimPlayer(modelPath, clipList, null, 0, 0, 0, module_type, true, "TemplateController");
        }
        role.SetAvatarPos(Vector3.zero, Vector3.zero, followObj);
        // Plays the single clip added above.
        role.Play(clipList[0]);
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Button_Back.gameObject)
        {
            // Leaving stops the run sound, sends EXIT_SYSTEM as a system message event, and clears
            // isMove so a later visit can roll again.
            PubMethod.CloseSound(AudioType.Sound_RichRun);
            GameEvent tempEvt = new GameEvent();
            tempEvt.EvtType = EventMainType.SystemMessageEvent;
            tempEvt.Para = TravelInChinaSys.EXIT_SYSTEM;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(tempEvt);
            TravelInChinaSys.GetInstance().isMove = false;
        }
        else if (btn == Button_ThrowDice.gameObject)// 掷骰子
        {
            // isMove blocks a second roll while a move is in progress, and it is set before the
            // command is sent.
            if (TravelInChinaSys.GetInstance().isMove)
            {
                return;
            }
            TravelInChinaSys.GetInstance().isMove = true;
            MillionaireData data = TGLocalDataManager.getInstance().GetDataMap<MillionaireDataMap>().getData(0);
            if (null != data)
            {
                // The roll command carries 1 and the first intervalPoints entry of the data
                // returned for 0.
                EldaRaCore.HandleGMCmd("rollTravelChinaDice 1 " + data.intervalPoints[0]);
            }

          
        }
        else if (btn == Button_Description.gameObject)                          // 玩法说明
        {
            // The rules panel is only activated here; its own click handler hides it.
            infoPanel.gameObject.SetActive(true);
        }
        else if (btn == Button_3RoundReward.gameObject)             // 显示轮次奖励面板
        {
            // The panel is activated before Show fills in its reward counts.
            threeRoundPanel.gameObject.SetActive(true);
            threeRoundPanel.Show();
        }
    }

    public void destroy()
    {
        Button_Back = null;
        Button_addPlayPoint = null;
        m_tweenScale = null;
        Button_Description = null;
        Button_3RoundReward = null;
        Label_CurrentRound = null;
        Label_Playpoint = null;
        Button_ThrowDice = null;
        m_throwDice = null;
        // Releases the character model before the panel object goes away.
        if (role != null)
        {
            role.UnInstantiate();
            role = null;
        }
        clipList.Clear();
        followObj = null;
        sprite_cutDown = null;
        // Sub-panels and bubbles are torn down before the panel object that contains them is
        // destroyed.
        if (infoPanel != null)
        {
            infoPanel.Destory();
            infoPanel = null;
        }
        if (threeRoundPanel != null)
        {
            threeRoundPanel.Destory();
            threeRoundPanel = null;
        }
        m_toggle = null;
        if (rewardBubblePanels != null)
        {
            rewardBubblePanels.Destory();
        }
        if (null != gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        gameObject = null;
    }

    public void SetTravelUIData(GameClient.CTravelChinaData data)
    {
        if (data == null)
        {
            return;
        }
        // The play-point label shows travel_times_, the same field that SetBuyDiceTimesData
        // writes.
        Label_Playpoint.text = data.travel_times_.ToString();
        // Example: total_round_ 3 and reward_round_ 3 show "3/3" and start the pulse, while a
        // reward_round_ of 1 hides the label.
        if (data.reward_round_ == 1)
        {
            Label_CurrentRound.gameObject.SetActive(false);
        }
        else
        {
            Label_CurrentRound.gameObject.SetActive(true);
        }
        Label_CurrentRound.text = string.Format("{0}/{1}", data.total_round_.ToString(), data.reward_round_.ToString());
        // This only turns the effect on; stopping it is left to SetRoundEffect(false).
        if (data.total_round_ == data.reward_round_)
        {
            SetRoundEffect(true);
        }
        
    }


    public void SetRoundEffect(bool _isShow)
    {
        m_tweenScale.enabled = _isShow;
        // Disabling the tween leaves the scale wherever it stopped, so the scale is reset to one.
        if (!_isShow)
        {
            m_tweenScale.gameObject.transform.localScale = Vector3.one;
        }
        

    }

    public void SetBuyDiceTimesData(GameClient.CTravelChinaData travelData)
    {
        // Unlike SetTravelUIData there is no null check here, so travelData must be set.
        Label_Playpoint.text = travelData.travel_times_.ToString();
    }


}
