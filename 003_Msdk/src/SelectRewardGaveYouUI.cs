/*
 * Drives a reward-selection panel and a share dialog that shows the player's card formation, both
 * built on Unity UI widgets found by name. SelectRewardGaveYouUI wires every button to an
 * ISelectRewardGaveYouSys callback, fills its widgets from SetData, and runs a one-second
 * repeating timer that counts down the remaining time; itemUI renders one of its three selectable
 * reward slots. ShareWithFormationDialog is a lazily created singleton that picks a UI subclass
 * from the runtime type of the share data, and routes that UI's button events back to itself. Each
 * UI class owns the GameObjects it instantiates and must be torn down through its Destory or
 * Detroy method.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds references to widgets under one root object. Create it with the constructor, push state
/// with SetData, and call Destory once to release the root and stop the countdown timer.
/// </summary>
public class SelectRewardGaveYouUI
{
    /// <summary>
    /// Public constant that this class never reads itself.
    /// </summary>
    public const string m_goStr = "SelectRewardGaveYouSys/SelectRewardGaveYouSys";
    private string m_haveSelectWidgetStr = "Container_SelectReward";
    private string m_notHaveSelectWidgetStr = "Container_ActivityOver";
    private string m_selectWidgetStr = "Container_notSelect";
    private string m_selectedWidgetStr = "Sprite_selected";
    private string m_getRewardItemStr = "RewardItemPrefab";
    private string m_selectRewardItemsStr = "RewardItem_Select";
    private string m_costCountStr = "Label_Cost";
    private string m_theSysDesLabelStr = "Label_Des";
    private string m_closeBtn = "Button_Close";
    private string m_refreshBtn = "Button_Refresh";
    private string m_selectRewardBtn = "Button_SelectReward";
    private string m_getRewardBtnStr = "Button_GetReward";
    private string m_getRewardTipBtn = "Sprite_getRewardTip";

    private string m_dayCountdownLStr = "Sprite_CountDownL";
    private string m_dayCountdownRStr = "Sprite_CountDownR";
    private string m_timeCountdwnStr = "Label_CountDown";
    private string m_introduceStr = "IntroduceBtn";

    private string m_getRewardItemNameStr = "Label_GetRewardName";
    string m_SelectPicStr = "Sprite_SelectPic";
    string m_getRewardPanel = "Container_GetReward";

    GameObject m_go;
    GameObject m_haveSelectWidget;
    GameObject m_notHaveSelectWidget;
    GameObject m_selectPic;
    GameObject m_GetRewardGo;
    GameObject m_selectWidget;
    GameObject m_selectedWidget;
    GameObject m_getRewardBtn;
    GameObject m_getRewardTips;



    ItemNormalUI m_getRewardItem;
    ItemNormalData m_getRewardData;

    UILabel m_getRewardItemName;
    //three reward info
    Dictionary<int, itemUI> m_selectRewardItems;

    UILabel m_costCount;
    UILabel m_theSysDesLabel;

    UILabel m_timeCountDown;
    UISprite m_dayCountDownL;
    UISprite m_dayCountDownR;

    /// <summary>
    /// Seconds left on the countdown. SetData overwrites it, and each timer tick decrements it by
    /// one while it is above zero.
    /// </summary>
    long m_timeSecond;

    /// <summary>
    /// Id of the repeating countdown timer. The value -1 means no timer is running, and both the
    /// constructor and Destory test for it.
    /// </summary>
    int m_countDownId = -1;
    /// <summary>
    /// Looks up each widget by name under the root or under a sub-container, so the prefab must
    /// contain those names. It then wires the buttons to call.OnClickBtn, builds the three reward
    /// slots, fills in the description text and starts the countdown timer.
    /// </summary>
    public SelectRewardGaveYouUI(GameObject go, ISelectRewardGaveYouSys call)
    {
        m_go = go;
        m_haveSelectWidget = TGCommonFunc.GetGameObjectByName(m_go,m_haveSelectWidgetStr);
        m_notHaveSelectWidget = TGCommonFunc.GetGameObjectByName(m_go, m_notHaveSelectWidgetStr);
        m_selectPic = TGCommonFunc.GetGameObjectByName(m_go, m_SelectPicStr);
        m_selectWidget = TGCommonFunc.GetGameObjectByName(m_go, m_selectWidgetStr);
        m_selectedWidget = TGCommonFunc.GetGameObjectByName(m_go, m_selectedWidgetStr);
        m_GetRewardGo = TGCommonFunc.GetGameObjectByName(m_go, m_getRewardPanel);
        m_costCount = TGCommonFunc.GetComponentByName<UILabel>(m_haveSelectWidget,m_costCountStr);
        m_theSysDesLabel = TGCommonFunc.GetComponentByName<UILabel>(m_haveSelectWidget, m_theSysDesLabelStr);
        GameObject getRewardItem = TGCommonFunc.GetGameObjectByName(m_go,m_getRewardItemStr);
        // Shows an item tooltip on press and hides it on release. The press handler does nothing
        // until SetData has stored reward data.
        TGCommonFunc.AddBtnMsg(getRewardItem, delegate(GameObject gb)
        {
            if (m_getRewardData == null)
                return;

            CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_getRewardData, gb);
        }, UIButtonMsg.Trigger.OnPress);

        TGCommonFunc.AddBtnMsg(getRewardItem, delegate(GameObject gb)
        {
            CommonTipsManager.getInstance().hideTips();
        }, UIButtonMsg.Trigger.OnRelease);

        m_getRewardItem = new ItemNormalUI(getRewardItem);
        m_getRewardItemName = TGCommonFunc.GetComponentByName<UILabel>(m_go, m_getRewardItemNameStr);


        //refrash 
        GameObject btn = TGCommonFunc.GetGameObjectByName(m_haveSelectWidget,m_refreshBtn);
        TGCommonFunc.AddBtnMsg(btn,
                            delegate(GameObject gb)
                            {
                                call.OnClickBtn(theSysBtnType.Refresh, 0);
                            });

        btn = TGCommonFunc.GetGameObjectByName(m_go,m_closeBtn);
        TGCommonFunc.AddBtnMsg(btn,
                            delegate(GameObject gb)
                            {
                                call.OnClickBtn(theSysBtnType.Close, 0);
                            });

        btn = TGCommonFunc.GetGameObjectByName(m_selectWidget, m_selectRewardBtn);
        TGCommonFunc.AddBtnMsg(btn,
                            delegate(GameObject gb)
                            {
                                call.OnClickBtn(theSysBtnType.SureSelect, 0);
                            });

        m_getRewardBtn = TGCommonFunc.GetGameObjectByName(m_go, m_getRewardBtnStr);
        TGCommonFunc.AddBtnMsg(m_getRewardBtn,
                                delegate(GameObject gb)
                                {
                                    call.OnClickBtn(theSysBtnType.GetReward, 0);
                                });

        m_getRewardTips = TGCommonFunc.GetGameObjectByName(m_go,m_getRewardTipBtn);

        m_selectRewardItems = new Dictionary<int, itemUI>();
        // Slots are numbered 1 to 3 because the widget names end in those digits. The same numbers
        // become the dictionary keys that SetData and SelectOneReward use.
        for (int i = 1; i <= 3; ++i)//1,2,3
        {
            // Copies the loop variable so that each click handler keeps its own slot number
            // instead of sharing the variable.
            int index = i;
            btn = null;
            btn = TGCommonFunc.GetGameObjectByName(m_haveSelectWidget, string.Format("{0}{1}", m_selectRewardItemsStr, index));
            TGCommonFunc.AddBtnMsg(btn,
                                delegate(GameObject gb)
                                {
                                    // Passes the slot number (1, 2 or 3) as the second argument,
                                    // so the callback can tell which reward was clicked.
                                    call.OnClickBtn(index == 0 ? theSysBtnType.HeroReward : theSysBtnType.Normal, index);
                                });

            m_selectRewardItems.Add(index, new itemUI(btn));
        }

        btn = TGCommonFunc.GetGameObjectByName(m_go, m_introduceStr);
        TGCommonFunc.AddBtnMsg(btn,
                            delegate(GameObject gb)
                            {
                                Introduce();
                            });

        m_timeCountDown = TGCommonFunc.GetComponentByName<UILabel>(m_go, m_timeCountdwnStr);
        m_dayCountDownL = TGCommonFunc.GetComponentByName<UISprite>(m_go, m_dayCountdownLStr);
        m_dayCountDownR = TGCommonFunc.GetComponentByName<UISprite>(m_go, m_dayCountdownRStr);

        SetTheSysDes();

        // Starts at most one timer per instance. The id stays set until Destory kills the timer.
        if (-1 == m_countDownId)
        {
            m_countDownId = TimerHelper.SetRepeatTimer(SetTheSysCountDown, 1.0f);
        }
    }

    /// <summary>
    /// Destroys the root GameObject, releases the item views and clears the slot dictionary. Each
    /// reference is checked before it is released, so a second call does nothing harmful.
    /// </summary>
    public void Destory()
    {
        if (m_go)
        {
            GameObject.Destroy(m_go);
            m_go = null;
        }

        m_haveSelectWidget = null;
        m_selectPic = null;
        m_notHaveSelectWidget = null;
        m_selectWidget = null;
        m_selectedWidget = null;
        m_GetRewardGo = null;
        if (m_getRewardItem != null)
        {
            m_getRewardItem.Destory();
            m_getRewardItem = null;
        }
        if (m_selectRewardItems != null)
        {
            foreach (KeyValuePair<int, itemUI> kvp in m_selectRewardItems)
            {
                kvp.Value.Destroy();
            }
            m_selectRewardItems.Clear();
            m_selectRewardItems = null;
        }

        m_costCount = null;
        m_theSysDesLabel = null;
        // Kills the timer and resets the id to -1. Without this, the one-second callback would
        // keep ticking after the panel is gone.
        if (-1 != m_countDownId)
        {
            TimerHelper.KillTimer(m_countDownId);
            m_countDownId = -1;
        }
    }

    /// <summary>
    /// Reads the description from the localized NPC instruction map under a fixed key. If the map
    /// or the key is missing, the label keeps whatever text it already had.
    /// </summary>
    void SetTheSysDes()
    {
        NPCWordInstruction npc_word = TGLocalDataManager.getInstance().GetDataMap<NPCWordInstruction>();
        if (npc_word != null && npc_word.m_npcInstructionDic.ContainsKey("SelectRewardGaveYouSys"))
        {
            string word = npc_word.m_npcInstructionDic["SelectRewardGaveYouSys"];

            if(m_theSysDesLabel)
                m_theSysDesLabel.text = word;
        }

    }

    /// <summary>
    /// Timer callback, fired once per second. It decrements before formatting, so a value of 90061
    /// becomes 90060 and shows "01:01:00" with Days = 1. Hours, minutes and seconds go to the
    /// label, and the day count goes to two digit sprites. Once the value reaches zero, later ticks
    /// change nothing and the last text stays on screen.
    /// </summary>
    void SetTheSysCountDown()
    {
        if (m_timeSecond > 0)
        {
            m_timeSecond--;
            System.TimeSpan time = System.TimeSpan.FromSeconds(m_timeSecond);
            int Days = time.Days;
            string showText = string.Format("{0}:{1}:{2}", time.Hours.ToString("00"), time.Minutes.ToString("00"), time.Seconds.ToString("00"));
            if (m_timeCountDown)
            {
                if (!(m_timeCountDown).gameObject.activeSelf)
                {
                    (m_timeCountDown).gameObject.SetActive(true);
                }
                m_timeCountDown.text = showText;
            }

            if (m_dayCountDownL && m_dayCountDownR)
            {
                if (!(m_dayCountDownR).gameObject.activeSelf)
                {
                    (m_dayCountDownR).gameObject.SetActive(true);
                }
                (m_dayCountDownL).gameObject.SetActive(Days > 9 );
                if(Days > 9)
                    m_dayCountDownL.spriteName = (Days / 10).ToString();

                m_dayCountDownR.spriteName = (Days % 10).ToString();
            }
        }
    }

    /// <summary>
    /// Applies one full state snapshot. The data and its m_getRewardData are dereferenced without
    /// checks, so both must be present. A status of -1 shows the get-reward button and a status of
    /// 1 shows the tip; any other value hides both.
    /// </summary>
    public void SetData(SelectRewardGaveYouSysData data)
    {
        //reward data
        m_getRewardData = data.m_getRewardData;
        if (m_getRewardItem != null)
        {
            m_getRewardItem.Show(data.m_getRewardData);
            m_getRewardItem.HideItemName();
        }
        
        m_getRewardItemName.text = data.m_getRewardData.ItemName;
        m_getRewardItemName.color = Color.white;
        m_getRewardItemName.color = data.m_getRewardData.QualityColor;

        m_GetRewardGo.SetActive(true);
        //not get reward
        m_getRewardBtn.SetActive( data.m_GetRewardStatue == -1 ? true : false );

        m_getRewardTips.SetActive(data.m_GetRewardStatue == 1 ? true : false);

        //have selcet system
        m_haveSelectWidget.SetActive(data.m_SelectPanelStatue == 1 ? true : false);

        //not select reward yet
        m_selectPic.SetActive(data.m_SelectPanelStatue == 1 && data.m_selectPanelSelectStatue == false ? true : false);

        //no selcet system
        m_notHaveSelectWidget.SetActive(data.m_SelectPanelStatue == 1 ? false : true);


        //seletc one reward button
        m_selectWidget.SetActive(data.m_selectPanelSelectStatue == false ? true : false);
        //has select one reward
        m_selectedWidget.SetActive(data.m_selectPanelSelectStatue == true ? true : false);


        //three reward infomation
        if (m_selectRewardItems != null && data.m_SelectPanelStatue == 1)
        {

            foreach (KeyValuePair<int, itemUI> kvp in m_selectRewardItems)
            {
                kvp.Value.SetData(data.m_selectRewardDatas[kvp.Key], data.m_selectRewardStatues[kvp.Key]);
            }
        }
        m_costCount.text = data.m_money.ToString();
        // Resets the countdown source, so the display jumps to this value on the next timer tick.
        m_timeSecond = data.m_timeSecond;

    }

    /// <summary>
    /// Marks the slot whose key equals id with status 2 and every other slot with status -1. An id
    /// that matches no key therefore puts all three slots at -1.
    /// </summary>
    public void SelectOneReward(int id)
    {
        if (m_selectRewardItems != null)
        {
            foreach (KeyValuePair<int, itemUI> kvp in m_selectRewardItems)
            {
                if (kvp.Key == id)
                {
                    kvp.Value.RefreshStatue(2);
                }
                else
                {
                    kvp.Value.RefreshStatue(-1);
                }
            }
        }
    }


    void Introduce()
    {
        string title = "SelectRewardGaveYouSys1";
        NPCWordInstructionDialog.GetInstance().ShowExplain(title);
    }
}

/// <summary>
/// Wraps one reward slot: a background sprite, a name label and an ItemNormalUI child. The
/// constructor hides the slot until the first SetData call.
/// </summary>
public class itemUI
{
    GameObject m_go;
    GameObject m_rewardGo;
    UISprite m_bg;

    UILabel m_name;
    ItemNormalUI m_item;
    ItemNormalData m_data;

    public itemUI(GameObject go)
    {
        m_go = go;
        m_bg = m_go.GetComponent<UISprite>();
        m_name = TGCommonFunc.GetComponentByName<UILabel>(m_go,"Label_ItemCount");
        m_rewardGo = TGCommonFunc.GetGameObjectByName(m_go, "RewardItemPrefab");
        m_item = new ItemNormalUI(m_rewardGo);
        m_go.SetActive(false);
    }

    /// <summary>
    /// Status chooses the background sprite, and a status of 1 also hides the item icon. When data
    /// is null, the previously stored m_data is reused, which is how RefreshStatue changes only the
    /// status. Any status other than 1, -1 or 2 sets an empty sprite name.
    /// </summary>
    public void SetData(ItemNormalData data, int statue)
    {
        // Runs before the data is stored, so the tooltip handlers it adds read m_data when the
        // press happens, not when they are registered.
        SetBtnMgr(statue);
        if (data != null)
            m_data = data;


        if (m_go)
            m_go.SetActive(true);

        if (m_item != null && m_data != null)
        {
            m_item.Show(m_data);
            m_item.HideItemName();
            m_item.EnableBoxCollider(true);
            if (1 == statue)
            {
                m_item.Hide();
            }
        }

        if (m_data != null)
        {
            m_name.text = m_data.ItemName;
            m_name.color = Color.white;
            m_name.color = m_data.QualityColor;
        }

        string str = string.Empty;
        switch (statue)
        {
            case 1:
                str = "setting_dlnxws_04";
                break;
            case -1:
                str = "setting_dlnxws_02";
                break;
            case 2:
                str = "setting_dlnxws_03";
                break;
            default:
                break;
        }

        if (m_bg)
            m_bg.spriteName = str;
    }

    /// <summary>
    /// Status 1 calls DelBtnMsg on the slot root. Any other status registers tooltip press and
    /// release handlers on the item child.
    /// </summary>
    public void SetBtnMgr( int statue )
    {
        if (1 == statue)
        {
            TGCommonFunc.DelBtnMsg(m_go, null);
        }
        else
        {
            TGCommonFunc.AddBtnMsg(m_rewardGo, delegate(GameObject btn)
            {
                CommonTipsManager.getInstance().showTips(EldaRaCore.GetIntance().GetUICameraGO(), m_data, btn);
            }, UIButtonMsg.Trigger.OnPress);

            TGCommonFunc.AddBtnMsg(m_rewardGo, delegate(GameObject btn)
            {
                CommonTipsManager.getInstance().hideTips();
            }, UIButtonMsg.Trigger.OnRelease);
        }
    }

    /// <summary>
    /// Re-renders with the stored item and a new status. It depends on an earlier SetData call with
    /// non-null data, otherwise the icon and name are skipped.
    /// </summary>
    public void RefreshStatue(int statue)
    {
        SetData(null, statue);
    }

    /// <summary>
    /// Releases only the item view and references. The slot's GameObject belongs to the panel root,
    /// which the owning UI destroys.
    /// </summary>
    public void Destroy()
    {
        m_go = null;
        m_bg = null;
        m_name = null;
        if (m_item != null)
        {
            m_item.Destory();
            m_item = null;
        }
    }

}

//
//share dialog
//
public class ShareWithFormationDialog
{
    /// <summary>
    /// Created on the first GetInstance call and kept for the rest of the run.
    /// </summary>
    private static ShareWithFormationDialog m_instance = null;

    private ShareWithFormationDialogUIBase m_dialogUI = null;

    /// <summary>
    /// Close callback for the dialog currently shown. Each Show call replaces it, and OnUIEvent
    /// invokes it after Close.
    /// </summary>
    private System.Action m_onClose = null;

    public ShareWithFormationDialog()
    {

    }

    public static ShareWithFormationDialog GetInstance()
    {
        if (m_instance == null)
            m_instance = new ShareWithFormationDialog();

        return m_instance;
    }

    /// <summary>
    /// Builds arena-rank share data using the given battle value (calculateBattleValue is false), a
    /// fixed title key and the full texture for the player's profession, then forwards it to the
    /// general Show.
    /// </summary>
    public void Show(List<GameCard> formationList, int battleValue, int RankNo)
    {
        ShareDialogForArenaRankData data = new ShareDialogForArenaRankData();
        data.InitData(formationList, false, battleValue);
        data.RankNo = RankNo;
        data.TitleName = "xuanyao_biaoti_2_1";
        GameClient.EPlayerProfession proty = (GameClient.EPlayerProfession)GameClient.game_client_.player_.player_pro_id_;
        data.PlayerTexture = PubMethod.GetPlayerFullTexture(proty);
        this.Show(data);
    }

    /// <summary>
    /// Destroys any dialog that is already open before creating a new one, so only one is kept. The
    /// prefab and UI class are chosen by the runtime type of shareData. If nothing is assigned, the
    /// method returns without setting data.
    /// </summary>
    public void Show(ShareWithFormationDialogDataBase shareData, System.Action OnClose = null)
    {
        m_onClose = OnClose;

        if (m_dialogUI != null)
            m_dialogUI.Detroy();

        if (shareData is ShareDialogForArenaRankData)
        {
            GameObject dialogGO = PubMethod.GetInstanceGObyPath("ShareDialog/ShareWithFormationDialog", EldaRaCore.GetIntance().GetUICameraGO());
            m_dialogUI = new ShareDialogForArenaRankUI(dialogGO, OnUIEvent);
        }
        else if (shareData is ShareDialogForHeroLegendData)
        {
            GameObject dialogGO = PubMethod.GetInstanceGObyPath("ShareDialog/ShareDialogForHeroLegend", EldaRaCore.GetIntance().GetUICameraGO());
            m_dialogUI = new ShareDialogForHeroLegendUI(dialogGO, OnUIEvent);
        }

        if (m_dialogUI == null)
            return;

        // Always true here, so SetData picks the first sprite of each share-button pair.
        bool isQQ = true;
        // The callback runs when the battle-value label repositions. It switches the dialog back
        // to its button box.
        m_dialogUI.SetData(shareData, isQQ, delegate()
        {
            m_dialogUI.ShowShare(false);
        });
    }

    private void Destroy()
    {
        if (m_dialogUI != null)
        {
            m_dialogUI.Detroy();
            m_dialogUI = null;
        }
    }

    private void FinishShare()
    {
        m_dialogUI.ShowShare(false);
    }

    //是否分享给朋友（发给qq、或者qq空间）
    private void ShareOpr(bool toFriend)
    {
        m_dialogUI.ShowShare(true);
    }

    /// <summary>
    /// Close tears the dialog down before calling the stored callback. Both share buttons go to
    /// ShareOpr, which switches the view to the share-show box.
    /// </summary>
    private void OnUIEvent(ShareBtnType type)
    {
        if (ShareBtnType.Close == type)
        {
            Destroy();

            if (m_onClose != null)
                m_onClose();
        }
        else if (ShareBtnType.ToFriend == type)
        {
            ShareOpr(true);
        }
        else if (ShareBtnType.ToZone == type)
        {
            ShareOpr(false);
        }
    }
}

public class ShareWithFormationDialogDataBase
{
    public List<NormalCardHeadData> FormationDataList = new List<NormalCardHeadData>();

    public int BattleValue = 0;

    public Material CircleHead = null;

    public string PlayerName = null;
    public string ServerName = null;

    /// <summary>
    /// Appends one head entry per card to FormationDataList, without clearing entries already in
    /// it. With calculateBattleValue set, the battle value is the sum of each card's value; for
    /// example, cards worth 100, 200 and 300 give 600. Otherwise the battleValue argument is used
    /// as given. When there is no player, the icon id falls back to 0 and the name fields stay
    /// null.
    /// </summary>
    public void InitData(List<GameCard> formationList, bool calculateBattleValue, int battleValue)
    {
        int iconId = 0;
        if (GameClient.game_client_.player_ != null)
        {
            iconId = GameClient.game_client_.player_.headIcon_id_;
            this.PlayerName = GameClient.game_client_.player_.playerName_;
            if (EldaRaCore.GetIntance().GetDataMgr().cur_gate_ != null)
                this.ServerName = EldaRaCore.GetIntance().GetDataMgr().cur_gate_.server_name_;
        }

        this.CircleHead = PubMethod.GetPlayerIconMaterialById(iconId, false);

        this.BattleValue = 0;

        for (int index = 0; index < formationList.Count; ++index)
        {
            NormalCardHeadData normalHead = PubMethod.GetNormalCardHeadData(formationList[index].card_data_, (int)formationList[index].game_card_.card_star_level_,
                 formationList[index].game_card_.card_official_rank_, 0, false);
            this.FormationDataList.Add(normalHead);

            if (calculateBattleValue)
            {
                this.BattleValue += GameClient.game_client_.getUnitZhanLi(formationList[index].card_data_.card_sid_);
            }
        }

        if (calculateBattleValue == false)
        {
            this.BattleValue = battleValue;
        }
    }
}

/// <summary>
/// Common dialog view. The constructor finds shared widgets by name, and subclasses extend SetData
/// and Detroy to add their own parts.
/// </summary>
public class ShareWithFormationDialogUIBase
{
    protected GameObject m_dialogGO = null;

    UISpriteLabel m_battleValue = null;

    GameObject m_shareBtnBox = null;

    UISprite m_toFriend = null;

    UISprite m_toZone = null;

    GameObject m_shareShowBox = null;

    UITexture m_playerCircleHead = null;

    UILabel m_playerName = null;

    UILabel m_severName = null;

    List<NormalCardHeadUI> m_formationList = null;

    GameObject m_closeBtn = null;

    System.Action<ShareBtnType> m_callBack = null;

    public ShareWithFormationDialogUIBase(GameObject dialogGO, System.Action<ShareBtnType> callBack)
    {
        m_dialogGO = dialogGO;
        m_callBack = callBack;

        m_battleValue = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_dialogGO, "SpriteLabel_BattleValue");

        m_shareBtnBox = TGCommonFunc.GetGameObjectByName(m_dialogGO, "ShareBtnBox");
        m_shareShowBox = TGCommonFunc.GetGameObjectByName(m_dialogGO, "ShareShowBox");

        m_playerCircleHead = TGCommonFunc.GetComponentByName<UITexture>(m_dialogGO, "Sprite_Head");
        m_playerName = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_PlayerName");
        m_severName = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_ServerName");

        m_toFriend = TGCommonFunc.GetComponentByName<UISprite>(m_shareBtnBox, "Sprite_BtnToFriend");
        m_toZone = TGCommonFunc.GetComponentByName<UISprite>(m_shareBtnBox, "Sprite_BtnToZone");

        m_closeBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_BtnClose");
        TGCommonFunc.AddBtnMsg(m_closeBtn, OnCloseBtn);

        GameObject go1 = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_BtnToFriend");
        TGCommonFunc.AddBtnMsg(go1, OnShareFriend);

        GameObject go2 = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Sprite_BtnToZone");
        TGCommonFunc.AddBtnMsg(go2, OnShareZone);

        m_formationList = new List<NormalCardHeadUI>();
        // Every child of FormationBox becomes a card slot. The prefab therefore fixes how many
        // formation cards can be displayed.
        Transform tr = TGCommonFunc.GetComponentByName<Transform>(m_dialogGO, "FormationBox");
        for (int i = 0; i < tr.childCount; ++i)
        {
            NormalCardHeadUI card = new NormalCardHeadUI(tr.GetChild(i).gameObject);
            m_formationList.Add(card);
        }
    }

    /// <summary>
    /// Shows the dialog and fills the shared fields. Slots beyond the data count are hidden, so 5
    /// slots and 3 heads fill slots 0 to 2 and hide slots 3 and 4.
    /// </summary>
    public virtual void SetData(ShareWithFormationDialogDataBase dialogData, bool isQQ, System.Action SetOver)
    {
        m_dialogGO.SetActive(true);

        m_battleValue.text = dialogData.BattleValue.ToString();
        m_battleValue.OnReposition = (() =>
        {
            if (SetOver != null)
                SetOver();
        });

        //圆头像
        m_playerCircleHead.mainTexture = null;
        m_playerCircleHead.material = dialogData.CircleHead;
        m_playerName.text = dialogData.PlayerName;
        m_severName.text = dialogData.ServerName;

        //阵容
        for (int loop = 0; loop < m_formationList.Count; ++loop)
        {
            if (loop < dialogData.FormationDataList.Count)
            {
                m_formationList[loop].SetData(dialogData.FormationDataList[loop], true);
            }
            else
            {
                m_formationList[loop].Hide();
            }
        }

        m_toFriend.spriteName = isQQ ? "xuanyao_button_3" : "xuanyao_button_1";
        m_toZone.spriteName = isQQ ? "xuanyao_button_4" : "xuanyao_button_2";
    }

    /// <summary>
    /// The two boxes are mutually exclusive: true shows the share-show box and hides the buttons,
    /// false does the reverse.
    /// </summary>
    public void ShowShare(bool show)
    {
        m_shareBtnBox.SetActive(!show);
        m_shareShowBox.SetActive(show);
    }

    private void OnCloseBtn(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack(ShareBtnType.Close);
        }
    }

    private void OnShareFriend(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack(ShareBtnType.ToFriend);
        }
    }

    private void OnShareZone(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack(ShareBtnType.ToZone);
        }
    }

    /// <summary>
    /// Destroys the instantiated dialog and clears the reference, so a repeated call does nothing.
    /// </summary>
    public virtual void Detroy()
    {
        if (m_dialogGO != null)
        {
            GameObject.Destroy(m_dialogGO);
            m_dialogGO = null;
        }
    }
}

//
//arena rank
//
public class ShareDialogForArenaRankUI : ShareWithFormationDialogUIBase
{
    UISpriteLabel m_rankNo = null;

    UITexture m_playerTexture = null;

    public ShareDialogForArenaRankUI(GameObject dialogGO, System.Action<ShareBtnType> callBack)
        : base(dialogGO, callBack)
    {
        m_rankNo = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_dialogGO, "SpriteLabel_RankNo");
        m_playerTexture = TGCommonFunc.GetComponentByName<UITexture>(m_dialogGO, "Texture_Hero");
    }

    /// <summary>
    /// The cast requires arena-rank data. ShareWithFormationDialog.Show guarantees this by creating
    /// this class only for ShareDialogForArenaRankData.
    /// </summary>
    public override void SetData(ShareWithFormationDialogDataBase dialogData, bool isQQ, System.Action SetOver)
    {
        base.SetData(dialogData, isQQ, SetOver);

        ShareDialogForArenaRankData arenaData = (ShareDialogForArenaRankData)dialogData;

        m_rankNo.text = arenaData.RankNo.ToString();

        m_playerTexture.mainTexture = null;
        m_playerTexture.material = arenaData.PlayerTexture;
    }
}
public class ShareDialogForArenaRankData : ShareWithFormationDialogDataBase
{
    public string TitleName;
    public int RankNo;

    public Material PlayerTexture;
}

//
//hero legend
//
public class ShareDialogForHeroLegendUI : ShareWithFormationDialogUIBase
{
    GameObject m_cameraGO = null;
    CharacterAnimPlayer m_animationPlayer = null;

    UISpriteLabel SpriteLabel_Num;
    public ShareDialogForHeroLegendUI(GameObject dialogGO, System.Action<ShareBtnType> callBack)
        : base(dialogGO, callBack)
    {
        SpriteLabel_Num = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_dialogGO, "SpriteLabel_Num");
    }

    /// <summary>
    /// Requires hero-legend data for the cast. The render camera is created once and reused, while
    /// the model player is rebuilt on each call from the data's modelData.
    /// </summary>
    public override void SetData(ShareWithFormationDialogDataBase dialogData, bool isQQ, System.Action SetOver)
    {
        base.SetData(dialogData, isQQ, SetOver);

        ShareDialogForHeroLegendData arenaData = (ShareDialogForHeroLegendData)dialogData;
        SpriteLabel_Num.text = arenaData.maxPass.ToString();

        // enemy model
        if (m_cameraGO == null)
        {
            // The camera is placed at (3000, 0, 0) and marked DontDestroyOnLoad, so it survives
            // scene loads. Detroy has to destroy it explicitly.
            m_cameraGO = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera", null);
            m_cameraGO.transform.position = new Vector3(3000, 0, 0);
            GameObject.DontDestroyOnLoad(m_cameraGO);
        }

        // Releases the previous model before creating the next one, so repeated SetData calls keep
        // only one instance.
        if (m_animationPlayer != null)
        {
            m_animationPlayer.UnInstantiate();
            m_animationPlayer = null;
        }

        m_animationPlayer = new CharacterAnimPlayer(arenaData.modelData, "TemplateController");
        m_animationPlayer.SetAvatarPos(Vector3.zero, Vector3.zero, m_cameraGO);
    }

    /// <summary>
    /// Releases the camera and model first, then calls the base class to destroy the dialog object.
    /// </summary>
    public override void Detroy()
    {
        // enemy model
        if (m_cameraGO != null)
        {
            GameObject.Destroy(m_cameraGO);
            m_cameraGO = null;
        }
        if (m_animationPlayer != null)
        {
            m_animationPlayer.UnInstantiate();
            m_animationPlayer = null;
        }

        base.Detroy();
    }
}
public class ShareDialogForHeroLegendData : ShareWithFormationDialogDataBase
{
    public int maxPass;
    public PlayerModelInfoData modelData;

    /// <summary>
    /// The battle value is computed by summing card values (calculateBattleValue is true) over the
    /// cards from LazyUpChecker.GetTopCard. modelData stays null when storyData is null.
    /// </summary>
    public ShareDialogForHeroLegendData(GameClient.SGeneralStoryData storyData, int maxPass)
    {
        this.maxPass = maxPass;

        InitData(LazyUpChecker.GetTopCard(6, true), true, 0);

        if (storyData != null)
            modelData = HeroLegendSceneMgr.GetEnemyModelData(storyData);
    }
}
