/*
 * Shows another player's lineup. SetDpid or ShowCardTips stores a player id and sends a
 * queryPersonalLineup command; ShowCardTips also stores one card. When a handlePersonalLineupRsp
 * event arrives with status 0, the dialog either opens card tips for the stored card or fills its
 * own panel from the client's cached lineup and personal info. Card heads in the panel open card
 * tips when clicked. The close button destroys the panel, and the next request rebuilds it through
 * Init.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using EVDEFEN.Data;

public class LookLineupDialog : IEventHandler
{
    public GameObject gameObject;
    private GameObject Btn_Close;

    private UITexture headIcon;
    private UILabel levelLabel;
    private UISpriteLabel vipLabel;
    private UILabel NameLabel;
    private UILabel fightLabel;
    private UILabel familyLabel;
    private Transform TeamCards;

    /// <summary>
    /// The id of the player whose lineup was last requested. RefreshUI and the tips calls read data
    /// for this id.
    /// </summary>
    private long p_Id;

    private NormalCardHeadData data;
    private byte type;

    private List<string> m_needShowProps;
 
    //保存所有头像对应的vo；
    private Dictionary<GameObject, NormalCardHeadData> GameCardsDic;

    int[] valueArr = new int[6];
    int[] skillLevArr = new int[4];

    public LookLineupDialog()
    {

        Init();
    }

  


    /// <summary>
    /// Destroys the panel and clears the references. With gameObject null, the next SetDpid or
    /// ShowCardTips calls Init; with headIcon null, a late head-icon callback does nothing.
    /// </summary>
    public void HideUI()
    {
        GameObject.Destroy(gameObject);


        gameObject = null;
        Btn_Close = null;
        headIcon = null;
        levelLabel = null;
        vipLabel = null;
        NameLabel = null;
        fightLabel = null;
        familyLabel = null;
        data = null;
        GameCardsDic = null;
        
    }
    /// <summary>
    /// Registers for server and system-message events, then instantiates the panel under the UI
    /// camera and looks up its parts by name. The panel stays hidden until a lineup response
    /// arrives.
    /// </summary>
    private void Init()
    {
        GameCardsDic = new Dictionary<GameObject, NormalCardHeadData>();


        m_needShowProps = new List<string>();

        m_needShowProps.Add("hp_max_");
        m_needShowProps.Add("speed_");
        m_needShowProps.Add("attack_[1]");
        m_needShowProps.Add("attack_[2]");
        m_needShowProps.Add("defence_[1]");
        m_needShowProps.Add("defence_[2]");

        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer, EventMainType.SystemMessageEvent);
        gameObject = PubMethod.GetInstanceGObyPath("PublicDialog/LookLineupDialog", EldaRaCore.GetIntance().GetUICameraGO());
        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        headIcon = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_LeadIcon");
        levelLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "LevelLabel");
        vipLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "VipLabel");
        NameLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "NameLabel");
        fightLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "FightLabel");
        familyLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "FamilyLabel");
        TeamCards = TGCommonFunc.GetComponentByName<Transform>(gameObject, "TeamCards");
       
        TGCommonFunc.AddBtnMsg(Btn_Close, buttonClick);
        gameObject.SetActive(false);
    }

    public void SetDpid(long pid)
    {
        if (gameObject == null)
        {
            Init();
        }

        // Clearing data makes the coming response fill this dialog's panel instead of opening card
        // tips.
        this.data = null;
        p_Id = pid;
        // The lineup arrives later through HandleMessage, not as a return value.
        EldaRaCore.HandleGMCmd("queryPersonalLineup " + pid);

    }

    /// <summary>
    /// 界面主调用这个接口
    /// </summary>
    public void ShowCardTips(NormalCardHeadData data, long p_Id, byte type)
    {
        if (gameObject == null)
        {
            Init();
        }

        this.p_Id = p_Id;
        this.data = data;
        this.type = type;
        // The same query as SetDpid. Because data is set, the response opens card tips for this
        // card instead of the panel.
        EldaRaCore.HandleGMCmd("queryPersonalLineup " + p_Id);
    }


    #region 事件处理

    /// <summary>
    /// Claims only server events whose command is handlePersonalLineupRsp and passes on their first
    /// parameter as a status. All other events return false.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {

        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData m_evt = evt.Para as FromServerData;
            if (m_evt.m_cmd == "handlePersonalLineupRsp")
            {
                HandlePersonalLineuoRspStatus((int)m_evt.m_paraList[0]);
                return true;
            }
        }



        return false;
    }

    private void HandlePersonalLineuoRspStatus(int ret)
    {
        //获取玩家阵容
        if (ret == 0)
        {
            // A non-null data means the request came from ShowCardTips. Card tips are opened only
            // if the player's personal info is cached.
            if (data != null)
            {
                //从卡牌来的
                GameClient.SPersonalInfo_Pack m_playerData = GameClient.getPersonalInfo(p_Id);
                if (m_playerData != null)
                {
                    CardTipsDialogMgr.GetInstance().ShowTipsByHeadData(data, p_Id, type, m_playerData.Name_);
                }
            }
            else
            {
                // The panel may have been closed and destroyed before the reply arrived, so the
                // refresh is skipped in that case.
                if (gameObject != null)
                {
                    RefreshUI();
                }
            }

        }
    }
 

    #endregion
    /// <summary>
    /// Fills the panel from the cached lineup for p_Id, with up to one card per TeamCards child.
    /// Slots without a card are hidden, and the player's level, VIP, name, power and family are
    /// written out.
    /// </summary>
    public void RefreshUI()
    {
        gameObject.SetActive(true);
        List<GameClient.PersonCardDetail> cardList = GameClient.getPersonalLineupList(p_Id, 0);

        if (cardList != null && cardList.Count > 0)
        {
            List<GameClient.SCardDisplayInfo> m_cardInfoList = new List<GameClient.SCardDisplayInfo>();
            for (int i = 0; i < cardList.Count; i++)
            {
                GameClient.SCardDisplayInfo m_cardInfo = new GameClient.SCardDisplayInfo();
                m_cardInfo.card_sid_ = cardList[i].card_sid_;
                m_cardInfo.level_ = cardList[i].level_;
                m_cardInfo.rank_ = cardList[i].rank_;
                m_cardInfo.star_ = cardList[i].star_;
                m_cardInfo.speed_ = cardList[i].speed_;
                m_cardInfo.fight_ability_ = cardList[i].fightability_;
                m_cardInfoList.Add(m_cardInfo);
            }

            // Drops the head-to-card mapping from the previous refresh before it is rebuilt.
            GameCardsDic.Clear();
            for (int j = 0; j < m_cardInfoList.Count; j++)
            {
                // Card j is drawn into TeamCards child j, so the child count must be at least the
                // lineup size.
                NormalCardHeadWithPropertyUI m_cardHeadUI = new NormalCardHeadWithPropertyUI(TeamCards.GetChild(j).gameObject);
                NormalCardHeadWithPropertyData normalVo = new NormalCardHeadWithPropertyData();

                GameClient.SCardData m_cardData = GameClient.game_client_.getCardData(m_cardInfoList[j].card_sid_);

                // If the card's base data is missing, the head is still shown and recorded, using
                // default values.
                if (m_cardData != null)
                {
                    normalVo.NormalData = PubMethod.GetNormalCardHeadData(m_cardData, m_cardInfoList[j].star_, m_cardInfoList[j].rank_, m_cardInfoList[j].level_);
                    normalVo.Speed = m_cardInfoList[j].speed_.ToString();
                    normalVo.BattleValue = m_cardInfoList[j].fight_ability_.ToString();
                }

                m_cardHeadUI.SetData(normalVo);
                GameCardsDic.Add(m_cardHeadUI.BoxGO, normalVo.NormalData);
            }

            // Example: 4 cards and 6 slots hide children 4 and 5.
            for (int j = m_cardInfoList.Count; j < TeamCards.transform.childCount; j++)
            {
                TeamCards.transform.GetChild(j).gameObject.SetActive(false);
            }
            foreach (KeyValuePair<GameObject, NormalCardHeadData> pair in GameCardsDic)
            {
                // Every recorded head's click goes to ShowCardTips(GameObject), which looks the
                // head up in GameCardsDic.
                TGCommonFunc.AddBtnMsg(pair.Key, ShowCardTips);
            }

        }
        else
        {
            for (int j = 0; j < TeamCards.childCount; j++)
            {
                TeamCards.GetChild(j).gameObject.SetActive(false);
            }
        }

        //8#头像显示
        GameClient.SPersonalInfo_Pack m_playerInfo = GameClient.getPersonalInfo(p_Id);
        if (m_playerInfo != null)
        {
            // The head icon loads asynchronously, and budleCall applies it when the load finishes.
            EldaRaCore.GetIntance().GetResourceMgr().AnsycGetResourceByPath(PubMethod.GetPlayerTextureIconById(m_playerInfo.headIcon_), AssetType.AT_Material, budleCall);

            levelLabel.text = m_playerInfo.lev_.ToString();
            vipLabel.text = m_playerInfo.vip_.ToString();
            NameLabel.text = m_playerInfo.Name_;
            fightLabel.text = m_playerInfo.fightability_.ToString();
            // An empty or missing family name shows a fixed "no family" text instead.
            if (m_playerInfo.FamilyName_ != null && m_playerInfo.FamilyName_ != string.Empty)
            {
                familyLabel.text = m_playerInfo.FamilyName_;
            }
            else
            {
                familyLabel.text = "玩家暂未加入军团";
            }



        }

    }


    private void budleCall(UnityEngine.Object bundle, params object[] _params)
    {
        // The panel may have been closed while the icon was loading.
        if (headIcon == null)
        {
            return;
        }
        // The main texture is cleared so the icon is drawn from the loaded material.
        headIcon.mainTexture = null;
        headIcon.material = (Material)bundle;
    }

    private void buttonClick(GameObject btn)
    {
        if (btn == Btn_Close)
        {
            HideUI();
        }
    }

    /// <summary>
    /// Finds the clicked head's card and opens its tips. The card type is passed as 0 here, not the
    /// stored type.
    /// </summary>
    private void ShowCardTips(GameObject btn)
    {
        foreach (KeyValuePair<GameObject, NormalCardHeadData> pair in GameCardsDic)
        {
            if (pair.Key == btn)
            {
                //从阵容来的

                GameClient.SPersonalInfo_Pack m_playerData = GameClient.getPersonalInfo(p_Id);
                if (m_playerData != null)
                {
                    CardTipsDialogMgr.GetInstance().ShowTipsByHeadData(pair.Value, p_Id, 0, m_playerData.Name_);
                }
            }
        }
    }

    #region IEventHandler Members


    public bool IsHasHandler(GameEvent evt)
    {
        // Always false for every event.
        return false;
    }

    #endregion

}
