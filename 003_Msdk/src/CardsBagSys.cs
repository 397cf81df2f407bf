/*
 * Builds and refreshes the card bag screen: it splits every card in the player's bag into an
 * activated list and a not-yet-activated list, sorts both, converts them into display data and
 * hands them to a cached CardsBagUI. SetCardType is the central refresh; EnterSys, the guide
 * callback and the star-up server message all rebuild through it. The UI reports clicks back
 * through the ICardsBagInterface methods, which pass list indices that are resolved against
 * m_activedCardList. Recruiting a card is a two-step exchange: ChangeToPreview stores the index
 * and cost and opens a confirm window, and HandleMessageImpl reads the confirm event and sends the
 * activate command. Guide steps are threaded through m_moveToSpecialId and m_guideStep, which
 * SetCardType and ResetFinish each consume once.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static GameClient;
using Protocol;
using Network;
/// <summary>
/// 武将背包系统
/// </summary>
public class CardsBagSys : SubSysBase, ICardsBagInterface
{
    /// <summary>
    /// Created in EnterSys or taken from InteractedSysUiCacheMgr, so the same UI object is reused
    /// across visits; ExitSys only disables it.
    /// </summary>
    private CardsBagUI m_cardsBagUI;
    /// <summary>
    /// Sorted by SortCard in SetCardType; the m_num each ActivedCardData carries is an index into
    /// this list, and SelectCard, OpenEquipSys, OpenUpgradeSys and OnActivedCardHandler index it
    /// with numbers the UI sends back, so the list must not be reordered between a refresh and
    /// those calls.
    /// </summary>
    private List<GameCard> m_activedCardList;
    /// <summary>
    /// Cards with star level 0 that do not yet hold enough fragments to recruit; sorted by fragment
    /// count in SetCardType.
    /// </summary>
    private List<GameCard> m_unActivedCardList;

    /// <summary>
    /// Maps UI toggle names to attack-type filters; SetCardType throws KeyNotFoundException for a
    /// name not in this table.
    /// </summary>
    private Dictionary<string, ECardAttackType> m_attackTypeDic;
    /// <summary>
    /// Reverse of m_attackTypeDic, keyed by the enum's integer value, so a filter or a card's
    /// attack type can be turned back into the toggle name that gets a red point.
    /// </summary>
    private Dictionary<int, string> m_btnAttackTypeDic;

    /// <summary>
    /// Holds the equipment slot indices 0 to 5 that GetEquipmentStates and GetEquipmentIsOK walk,
    /// one entry per slot.
    /// </summary>
    private EEquipIndex[] m_index;

    /// <summary>
    /// The filter last applied by SetCardType; HandleCardStarCmd and a backward EnterSys rebuild
    /// with it.
    /// </summary>
    private ECardAttackType m_currentAttackType;

    /// <summary>
    /// Holds the UI name of the card awaiting recruitment, which is its index in m_activedCardList
    /// as a string; OnActivedCardHandler parses it back.
    /// </summary>
    private string m_activeCardName;
    /// <summary>
    /// Coin cost of the pending recruitment, summed in ChangeToPreview and compared with the
    /// player's coin again when the confirm event arrives.
    /// </summary>
    private int m_cost;

    /// <summary>
    /// Card sid the next SetCardType should scroll to; -1 means none, and SetCardType resets it to
    /// -1 after one use.
    /// </summary>
    int m_moveToSpecialId;
    /// <summary>
    /// Guide step waiting for the UI to finish laying out cards; ResetFinish consumes it and sets
    /// it back to null.
    /// </summary>
    GuideStep m_guideStep;
    /// <summary>
    /// Set only when the screen is entered with a CardBagSysPara; it filters cards out of the bag
    /// in SetCardType and switches SelectCard to a PracticedChangeSysPara.
    /// </summary>
    CardBagSysPara m_para;
    /// <summary>
    /// Builds the two lookup tables and the slot index array once; per-visit state is reset in
    /// EnterSys instead.
    /// </summary>
    public CardsBagSys()
        : base(ESubSys.CARDSBAG)
    {
        m_activedCardList = new List<GameCard>();
        m_unActivedCardList = new List<GameCard>();
        m_attackTypeDic = new Dictionary<string, ECardAttackType>() 
        {
            {"Toggle_All", ECardAttackType.ECAT_NONE},
            {"Toggle_MT", ECardAttackType.ECAT_MAGIC_TYPE},
            {"Toggle_HMT", ECardAttackType.ECAT_HEIGH_MAGIC_TYPE},
            {"Toggle_AD", ECardAttackType.ECAT_ATTACK_TYPE},
            {"Toggle_AP", ECardAttackType.ECAT_ASSISTANT_TYPE},
            {"Toggle_SPT", ECardAttackType.ECAT_SPECAIL_TYPE}
        };

        // Example: ECAT_NONE maps to Toggle_All here, so
        // m_btnAttackTypeDic[(int)ECardAttackType.ECAT_NONE] yields "Toggle_All"; two toggles
        // sharing one enum value would make Add throw.
        m_btnAttackTypeDic = new Dictionary<int, string>();
        if (this.m_attackTypeDic != null)
        {
            var enumerator = m_attackTypeDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (m_btnAttackTypeDic == null) return;
                m_btnAttackTypeDic.Add((int)enumerator.Current.Value, enumerator.Current.Key);
            }
        }

        // Slot i holds (EEquipIndex)i, so the cast back to byte in checkEquipItem calls gives 0 to
        // 5.
        m_index = new EEquipIndex[6];
        for (int i = 0; i < m_index.Length; i++)
        {
            m_index[i] = (EEquipIndex)i;
        }
    }

    #region InteractedSys interface
    void ICardsBagInterface.SelectCardAttackType(string name)
    {
        SetCardType(name);
    }

    /// <summary>
    /// The name is the card's index in m_activedCardList, not its sid; a name that does not parse
    /// does nothing, and an index outside the list throws from the indexer.
    /// </summary>
    void ICardsBagInterface.SelectCard(string name)
    {
        int cardID = -1;
        if (int.TryParse(name, out cardID))
        {
            GameCard currentCardData = m_activedCardList[cardID];

            ChangeSysPara sysPara = null;
            // With a CardBagSysPara present, selecting a card returns it to the practice flow with
            // the chosen sid and the platform id from m_para instead of opening the card info
            // screen.
            if (m_para != null)
            {
                sysPara = new PracticedChangeSysPara(false)
                {
                    floatTableIndex = m_para.practicedPlantFormId,
                     selectCardId = currentCardData.game_card_.card_sid_,
                };
            }
            else
            {
                // The third argument is 0 here and in OpenUpgradeSys and 3 in OpenEquipSys, which
                // is how these entry points differ when opening the same card info screen.
                sysPara = new CardInfoSysPara(true, currentCardData.game_card_.card_sid_, 0);
            }
            if (sysPara == null)
            {
                return;
            }
            GameEvent subsysEvent = new GameEvent();
            subsysEvent.EvtType = EventMainType.ChangeSys;
            subsysEvent.Para = sysPara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(subsysEvent);
        }
    }

    /// <summary>
    /// Releases the CardBag limit check taken in EnterSys before handing navigation back.
    /// </summary>
    void ICardsBagInterface.BackToLastSys()
    {
        EldaRaCore.LeaveCheckSys(ELimitSystemType.CardBag);

        PubMethod.NormalBackToLastSysCall();
    }

    /// <summary>
    /// Looks the card up by sid in the global card bag and opens the get-path dialog for its
    /// fragment item; the dialog result goes to HandleShowGetPathDialog, which ignores it.
    /// </summary>
    void ICardsBagInterface.ActivedCard(UnActivedCardData data)
    {
        GameCard gameCard = EldaRaCore.GetIntance().card_bag_.getGameCard(data.m_cardID);
        if (gameCard != null)
        {
            ushort fragID = gameCard.card_data_.fragment_id_;

            PublicDialogSys.GetInstance().ShowGetPathDialog(fragID, HandleShowGetPathDialog);
        }
    }






    /// <summary>
    /// Two outcomes: with enough fragments it opens the recruit confirmation, otherwise it opens
    /// the preview screen for the card; the guide is advanced in every case, even when the card sid
    /// is not found.
    /// </summary>
    void ICardsBagInterface.ChangeToPreview(UnActivedCardData data, string name)
    {
        GameCard gameCard = EldaRaCore.GetIntance().card_bag_.getGameCard(data.m_cardID);
        if (gameCard != null)
        {
            ushort fragID = gameCard.card_data_.fragment_id_;

            // Fragment counts come from the UnActivedCardData built in GetUnActivedCardData, so
            // the comparison uses the same total that decided the card's list in SetCardType.
            if (data.m_currentFrag >= data.m_totalFrag)
            {
                m_activeCardName = name;
                m_cost = 0;
                SCardStarData starData = null;
                // Cost is the sum of next_coin_ over star levels 0 up to init_star_ - 1; for
                // example init_star_ 2 with next_coin_ 100 at level 0 and 200 at level 1 gives
                // m_cost 300, and a missing level adds nothing.
                for (int i = 0; i < gameCard.card_data_.init_star_; i++)
                {
                    starData = EldaRaCore.GetIntance().getCardStarData((byte)i);
                    if (starData != null)
                    {
                        m_cost += starData.next_coin_;
                    }
                }
                List<string> list = new List<string>();
                list.Add(m_cost.ToString());
                list.Add("招募武将");

                List<string> stringList = new List<string>();
                stringList.Add("coin");

                // The "activeCard" tag is what HandleMessageImpl compares against when the window
                // reports the player's choice, so both strings must stay equal.
                ResourcesLackSys.GetInstance().ShowFunctionWindow((int)ECostType.PAY_EVENT_TYPE_ACTIVE_CARD, list, stringList,
                    "武将招募", "activeCard", "取 消", "确 定");

            }
            else
            {
                ChangeToPreviewSys(data.m_cardID);
            }
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }


    void ICardsBagInterface.ChangeToPreviewForActivedCard(int cardId)
    {
        ChangeToPreviewSys(cardId);
    }

    /// <summary>
    /// cardID is an index into m_activedCardList; only the upper bound is checked, so a negative
    /// index throws from the indexer.
    /// </summary>
    void ICardsBagInterface.OpenEquipSys(int cardID)
    {
        if (cardID < m_activedCardList.Count)
        {
            GameCard gameCard = m_activedCardList[cardID];
            CardInfoSysPara para = new CardInfoSysPara(true, gameCard.game_card_.card_sid_, 3);
            GameEvent subsysEvent = new GameEvent();
            subsysEvent.EvtType = EventMainType.ChangeSys;
            subsysEvent.Para = para;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(subsysEvent);
        }
    }



    void ICardsBagInterface.OpenUpgradeSys(int cardID)
    {
        if (cardID < m_activedCardList.Count)
        {
            GameCard gameCard = m_activedCardList[cardID];
            CardInfoSysPara para = new CardInfoSysPara(true, gameCard.game_card_.card_sid_, 0);
            GameEvent subsysEvent = new GameEvent();
            subsysEvent.EvtType = EventMainType.ChangeSys;
            subsysEvent.Para = para;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(subsysEvent);
        }
    }

    #endregion

    /// <summary>
    /// Resets per-visit state first, then builds or reuses the UI and applies a filter; if the
    /// language map is missing or the event targets another system, no UI is shown.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        // Only used as scratch space by GetItemFrag while GetEquipmentStates computes slot states.
        m_getFragItems = new List<ItemData>();

        m_activeCardName = string.Empty;
        m_cost = 0;
        m_moveToSpecialId = -1;
        LanguageMap languageData = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        if (languageData == null)
        {
            return;
        }
        if (changeSysPara != null 
            && changeSysPara.m_targetSys == ESubSys.CARDSBAG)
        {
            if (changeSysPara is CardBagSysPara)
                m_para = changeSysPara as CardBagSysPara;
            // The cache is keyed by the system and its name, so a second visit reuses the UI made
            // on the first.
            m_cardsBagUI = InteractedSysUiCacheMgr.GetInstance().GetCacheUi(ESubSys.CARDSBAG,ESubSys.CARDSBAG.ToString()) as CardsBagUI;
            if (m_cardsBagUI == null)
            {
                GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
                string tips = languageData.Translate("CardsBag_Tips");
                m_cardsBagUI = new CardsBagUI(uiCameraGO, tips, this);

                InteractedSysUiCacheMgr.GetInstance().AddCacheUi(ESubSys.CARDSBAG, m_cardsBagUI, ESubSys.CARDSBAG.ToString());

            }
            ((IInteractedSysUiCallback)m_cardsBagUI).Enable(true);

            ECardAttackType cardType = ECardAttackType.ECAT_NONE;
            if (m_btnAttackTypeDic == null) return;
            // A forward entry always starts on the All toggle; coming back (m_bForward false)
            // restores the filter that was active when the player left.
            string currentAttackTypeName = m_btnAttackTypeDic[(int)cardType];

            if (changeSysPara.m_bForward == false)
            {
                currentAttackTypeName = m_btnAttackTypeDic[(int)m_currentAttackType];
            }


            // SetCardType returns whatever CardsBagUI.SetCard returns, and that value is passed on
            // to the guide check as bGuide.
            bool bGuide = SetCardType(currentAttackTypeName);

            // After the rebuild the stored filter is set to ECAT_NONE, so a later
            // HandleCardStarCmd refresh applies the All toggle regardless of the one just
            // restored.
            m_currentAttackType = cardType;
            EldaRaCore.EnterCheckSys(ELimitSystemType.CardBag);

            // The guide system may call back into OnSpecialGuide, which triggers a second rebuild
            // scrolled to a specific card.
            GuideSys.GetInstance().CheckGuide(m_subSysType, OnSpecialGuide, bGuide);
        }
    }
    // 设置公共系统界面生效与否
    void SetCommonSysActive(bool active)
    {
        //通知LobbySys
        CommonEventData evt = new CommonEventData();
        // Sends a ShowTopUI common event whose first parameter is the visibility flag, so the
        // shared top bar can be shown or hidden by whichever system handles it.
        evt.m_evtType = CommonEventType.ShowTopUI;

        evt.m_evtParaList = new List<object>();
        evt.m_evtParaList.Add(active);
        GameEvent lobbyEvent = new GameEvent();
        lobbyEvent.EvtType = EventMainType.CommonEvent;
        lobbyEvent.Para = evt;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(lobbyEvent);
    }

    /// <summary>
    /// A step with SpecialId above 0 is handled here by rebuilding on the All toggle with a target
    /// card; any other step is reported through WrongGuide.
    /// </summary>
    void OnSpecialGuide(GuideStep step)
    {
        bool bRight = true;
        if (step.SpecialId > 0)
        {
            m_moveToSpecialId = step.SpecialId;

            // The leader card is replaced by the player's own card sid, which is the sid the bag
            // lists it under.
            if (GameClient.game_client_.isLeaderCard(m_moveToSpecialId))
            {
                m_moveToSpecialId = GameClient.game_client_.getPlayerCardSid();
            }
            // Stored so ResetFinish, called by the UI once SetCard finishes, can anchor the guide
            // dialog on the target card.
            m_guideStep = step;
            if (m_btnAttackTypeDic == null) return;
            string currentAttackTypeName = m_btnAttackTypeDic[(int)ECardAttackType.ECAT_NONE];
            SetCardType(currentAttackTypeName);
            bRight = false;
        }

        if (bRight) GuideSys.GetInstance().WrongGuide();
    }

    void HandleShowGetPathDialog(DialogEventType eventType, object param)
    {

    }


    /// <summary>
    /// Server messages are matched by name: a star-up rebuilds the list and an activation shows the
    /// new card; each lambda casts m_paraList entries, so the sender's types must match exactly.
    /// </summary>
    protected override void RegisterHandler()
    {
        base.RegisterHandler();

        //注册公共界面消息
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.CommonAlertWinEvent);

		this.m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>() 
        {
           
            {"HandleCardStarCmd", (serverData) => { HandleCardStarCmd((int)serverData.m_paraList[0], (byte)serverData.m_paraList[1]); } },
            {"HandleCardActiveOkCmd", (serverData) => { HandleActiveCardCmd((int)serverData.m_paraList[0]); } },
        };
    }

    /// <summary>
    /// Stops every coroutine on the core and hides any open get-path dialog so nothing from this
    /// screen outlives it; the UI stays in the cache, only disabled.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();

        EldaRaCore.GetIntance().StopAllCoroutine();

        PublicDialogSys.GetInstance().HideGetPathDialog();

        ((IInteractedSysUiCallback)m_cardsBagUI).Enable(false);

        if (m_para != null)
            m_para = null;
    }
    /// <summary>
    /// Static check for whether the bag entry should show a red tip; it walks the top six cards
    /// from LazyUpChecker and stops at the first card that qualifies.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        bool bShow = false;

        // The false argument is passed through to LazyUpChecker.GetTopCard; the result may include
        // cards with star level 0, which skip the activated checks below but still reach the
        // equipment and pet checks.
        List<GameCard> cardDataList = LazyUpChecker.GetTopCard(6, false);

        ItemData itemData = null;

        bool result = true;

        int equipNum = 0;
        int bringNum = 0;

        SOfficialRankUp officialRankUpData = null;
        SCardStarData starData = null;

        ushort fragID = 0;
        int fragNum = 0;
        int fragTotal = 0;
        List<ESkillSlot> activeOrSlots;
        float skillQualifiedRate = 0;
		CardEquipPoint cardEquipPoint = null;

        if (cardDataList != null)
        {
            for (int i = 0; i < cardDataList.Count; ++i)
            {
                // Once any card has set bShow, later cards are skipped entirely.
                if (bShow) break;
                if (cardDataList[i].game_card_.card_star_level_ > 0)
                {
                    result = true;
                    // Equipment readiness means every slot's bag count is at least the slot's
                    // maximum equip number; GetEquipmentIsOK applies the same rule plus the same
                    // rank-up checks.
                    for (byte j = 0; j < 6; ++j)
                    {
                        EldaRaCore.GetIntance().checkEquipItem(cardDataList[i].card_data_.card_sid_, j, ref itemData);
                        equipNum = EldaRaCore.GetIntance().getEquipItemMaxNum(cardDataList[i].card_data_.card_sid_, j);
                        bringNum = EldaRaCore.GetIntance().item_bag_.getItemCount(itemData.sitem_data_.item_sid_);
                        if (bringNum < equipNum)
                        {
                            result = false;
                        }
                    }

                    // Rank-up also needs enough coin and a card level at least the leader level
                    // limit; a missing rank-up record skips both checks.
                    officialRankUpData = EldaRaCore.GetIntance().getOfficialRankUp(cardDataList[i].game_card_.card_sid_, cardDataList[i].game_card_.card_official_rank_);
                    if (officialRankUpData != null && officialRankUpData.cost_coin_ > EldaRaCore.GetIntance().getPlayerCoin())
                    {
                        result = false;
                    }
                    if (officialRankUpData != null
                        && officialRankUpData.leader_level_limit_ > cardDataList[i].game_card_.card_level_)
                    {
                        result = false;
                    }
                    bShow = result;

                    if (!bShow)//碎片
                    {

                        // Star-up needs the card below star level 25, enough fragments for the
                        // next star and enough coin; the break here leaves the card loop at once.
                        starData = EldaRaCore.GetCardStarData(cardDataList[i].game_card_.card_star_level_);
                        if (starData != null)
                        {
                            fragID = cardDataList[i].card_data_.fragment_id_;
                            fragNum = EldaRaCore.GetIntance().item_bag_.getItemCount(fragID);
                            fragTotal = starData.next_fragment_num_;
                            if (cardDataList[i].game_card_.card_star_level_ < 25
                                 && fragNum >= fragTotal
                                && EldaRaCore.GetIntance().player_.coin_ >= starData.next_coin_)
                            {
                                bShow = true;
                                break;
                            }
                        }
                    }
                    if (!bShow)
                    {
                        // Skill readiness comes from LazyUpChecker; the out slot list is not used
                        // here.
                        bShow = LazyUpChecker.CheckCardSkill(cardDataList[i], out activeOrSlots, true);
                    }
                    if (!bShow)
                    {

                        if (cardDataList[i].game_card_.card_star_level_ >= 25)
                        {
                            bShow = false;
                        }
                        else
                        {
                            fragID = cardDataList[i].card_data_.fragment_id_;
                            starData = EldaRaCore.GetCardStarData(cardDataList[i].game_card_.card_star_level_);
                            fragNum = EldaRaCore.GetIntance().item_bag_.getItemCount(fragID);
                            fragTotal = 0;
                            if (starData != null)
                            {
                                fragTotal = starData.next_fragment_num_;
                            }
                            // Float division: with fragTotal 0, any fragment count above zero
                            // gives infinity and shows the tip, while zero fragments gives NaN,
                            // which fails the comparison.
                            skillQualifiedRate = (float)fragNum / fragTotal;
                            if (skillQualifiedRate >= 1)
                            {
                                bShow = true;
                            }
                        }
                    }
                }

                // Awake or intensify readiness on any equipped item shows the tip; the break only
                // leaves this inner equip loop, and the outer loop stops at its next check of
                // bShow.
                for (int j = 0; cardDataList[i].equips_ != null && j < cardDataList[i].equips_.Count; j++)
                {
                    if ( cardDataList[i].equips_ == null )
                    {
                        continue;
                    }
                    cardEquipPoint = CardEquipPanelUI.GetCardEquipPoint(cardDataList[i].equips_[j], cardDataList[i] );

                    if (cardEquipPoint != null)
                    {
                        if (cardEquipPoint.bAwake || cardEquipPoint.bIntensify)
                        {
                            bShow = true;
                            break;
                        }
                    }
                }

                // The pet check only runs while the XIANSHENGSYS system is open for the player.
                if (!bShow)
                {
                    if (PubMethod.CheckSysOpen(ELimitSystemType.XIANSHENGSYS))
                    {
                        bShow = PetDataHelper.CheckCardCanEquipPet(cardDataList[i].game_card_.card_sid_, 0);
                    }
                }
            }
        }

        return bShow;
    }

    /// <summary>
    /// Both parameters are ignored; any star-up simply rebuilds the whole list with the stored
    /// filter.
    /// </summary>
    void HandleCardStarCmd(int cardID, byte starLevel)
    {
        if (m_btnAttackTypeDic == null) return;
        string currentAttackTypeName = m_btnAttackTypeDic[(int)m_currentAttackType];
        SetCardType(currentAttackTypeName);
    }

    void HandleActiveCardCmd(int cardId)
    {
        GameCard card = EldaRaCore.GetIntance().card_bag_.getGameCard(cardId);
        // The card dialog's close callback shows the destiny screen and advances the guide, and
        // the guide is also advanced right away below, so an active guide moves on twice for one
        // activation.
        CardShowDialog.GetInstance().Show(card, ()=>
            {
                DestinyActiveShowMgr.GetInstance().Show(null, -1, -1);
                GuideSys.GetInstance().ExcuteNextGuide();
            }, 0);
        GuideSys.GetInstance().ExcuteNextGuide();
    }

    //激活好的
    List<CardInfoData> SetActivedCardData(ECardAttackType cardType, List<GameCard> cardList)
    {
        // Builds display data for the activated list; cards that are still star 0 but can be
        // recruited go through the unactivated path, so one result list mixes both kinds.
        List<CardInfoData> tagerCardList = new List<CardInfoData>();
        CardInfoData infoData = null;
        ActivedCardData cardData = null;
        UnActivedCardData unActiveData = null;
        for (int i = 0; i < cardList.Count; i++)
        {
            // && binds tighter than ||: ECAT_MAX hides every card, ECAT_NONE shows every card, and
            // any other type keeps only cards whose attack_type_ equals it.
            if (cardType == ECardAttackType.ECAT_MAX
                || cardType != ECardAttackType.ECAT_NONE
                && cardList[i].card_data_.attack_type_ != (byte)cardType)
                continue;
            infoData = new CardInfoData();
            infoData.m_activeCard = cardList[i].game_card_.card_star_level_ > 0 ? true : false;
            if (infoData.m_activeCard)
            {
                // i is the card's position in cardList, so filtering leaves gaps in the numbers
                // but each number still indexes the unfiltered list; a card whose data comes back
                // null is dropped.
                cardData = GetActivedCardData(cardList[i], i);
                if (cardData != null)
                {
                    infoData.m_activedData = cardData;
                }
            }
            else
            {
                unActiveData = GetUnActivedCardData(cardList[i], i);
                if (unActiveData != null)
                {
                    infoData.m_unActivedData = unActiveData;
                }
            }

            if (infoData.m_activedData != null || infoData.m_unActivedData != null)
            {
                tagerCardList.Add(infoData);
            }
        }

        return tagerCardList;
    }

    /// <summary>
    /// Same filter and numbering as SetActivedCardData, but every card is converted as unactivated.
    /// </summary>
    List<UnActivedCardData> SetUnActivedCardData(ECardAttackType cardType, List<GameCard> cardList)
    {
        List<UnActivedCardData> tagerCardList = new List<UnActivedCardData>();
        UnActivedCardData infoData = null;
        for (int i = 0; i < cardList.Count; i++)
        {
            if (cardType == ECardAttackType.ECAT_MAX
                || cardType != ECardAttackType.ECAT_NONE
                && cardList[i].card_data_.attack_type_ != (byte)cardType)
                continue;
            infoData = GetUnActivedCardData(cardList[i], i);
            if (infoData != null)
            {
                tagerCardList.Add(infoData);
            }
        }

        return tagerCardList;
    }

    /// <summary>
    /// True only for a non-leader card below the player's level whose fragment-exp items together
    /// give more exp than the card needs to reach its next level; a null card, the leader card or
    /// missing exp data returns false.
    /// </summary>
    public static bool CheckCanGetItem(GameCard card)
    {
        if (card == null)
        {
            return false;
        }

        if (!EldaRaCore.GetIntance().isLeaderCard(card.game_card_.card_sid_))
        {
            SCardExpData cardExpData = CardsInfoDlg.GetCardExpData((int)card.game_card_.card_level_);
            if (cardExpData == null)
            {
                return false;
            }

            // Example: next_exp_ 500 and card_exp_ 200 need 300; two items with param 100 give
            // 200, which is not above 300, so the result is false, and exactly 300 is also false
            // because the comparison is strict.
            if (card.game_card_.card_level_ < EldaRaCore.GetIntance().getPlayerLevel())
            {
                // 需要多少经验
                float needExp = cardExpData.next_exp_ - card.game_card_.card_exp_;

                // 能得到多少经验道具的经验之和
                float totalExpCount = 0;

                ushort itemSID = 0;

                ushort[] itemIDs = EldaRaCore.GetIntance().getCardExpItems();

                ItemData itemData = null;

                EItemEffect itemEffect = EItemEffect.INVALID_BASE_ITEM;

                int itemNum = 0;

                for (int i = 0; i < itemIDs.Length; i++)
                {
                    itemSID = itemIDs[i];

                    itemData = EldaRaCore.GetIntance().getItemData(itemSID);

                    if (itemData != null)
                    {
                        itemEffect = (EItemEffect)itemData.sitem_data_.item_effect_;

                        itemNum = EldaRaCore.GetIntance().item_bag_.getItemCount(itemSID);

                        // Only items with the CARD_FRAG_IMMEDIATE_EXP effect count; other items
                        // returned by getCardExpItems add nothing.
                        if (itemEffect == EItemEffect.CARD_FRAG_IMMEDIATE_EXP)
                        {
                            totalExpCount += itemData.sitem_data_.item_effect_param1_ * itemNum;
                        }
                    }
                }

                if (totalExpCount > needExp)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Collects the header, faction, equipment and red-point data for one activated card; it
    /// returns null when the card is not in the bag or its star record is missing, and the caller
    /// then leaves it out.
    /// </summary>
    ActivedCardData GetActivedCardData(GameCard card, int num)
    {
        if (card == null)
        {
            return null;
        }
        LanguageMap languageData = TGLocalDataManager.GetLocalDataMap<LanguageMap>();

        string forceTypeIcon = PubMethod.GetForceTypeIcon(card.card_data_.force_type_);
        string forceTypeName = languageData.Translate(((EForceType)card.card_data_.force_type_).ToString());
        string cardName = card.cardName_;
        string attackTypeName = PubMethod.GetCardAttackTypeName(card.card_data_.attack_type_);
        int star = card.game_card_.card_star_level_;
        int level = card.game_card_.card_level_;

        EquipIconData[] iconArr = null;

        EquipmentState[] equipsCheckStatus;

        // states feed the icons while equipsCheckStatus carries the refined per-slot outcome; both
        // arrays have one entry per slot in m_index.
        EquipmentState[] states = GetEquipmentStates(card.game_card_.card_sid_, ref iconArr, out equipsCheckStatus);
        bool isLeadCard = EldaRaCore.GetIntance().isLeaderCard(card.card_data_.card_sid_);
        bool showPoint = false;

        if (states == null)
        {
            return null;
        }

        int equipMountNumRemain = 0;
        for (int i = 0; i < states.Length; i++)
        {
            if (states[i] == EquipmentState.CONDITION_FAIL)
            {
                showPoint = true;
            }
            if (states[i] == EquipmentState.NO_ITEM && equipsCheckStatus[i] == EquipmentState.CONDITION_FAIL)
                showPoint = true;
            if (states[i] == EquipmentState.ALREADY_EQUIPED)
            {
                ++equipMountNumRemain;
            }
        }
        if (equipMountNumRemain == 6)
        {
            showPoint = true;
        }

        // From here on showPoint means the equipment and rank-up requirements are met, and the
        // skill and star-up checks below can only turn it on.
        showPoint = GetEquipmentIsOK(card.game_card_.card_sid_);

        List<ESkillSlot> activeOrSlots;
        if (LazyUpChecker.CheckCardSkill(card, out activeOrSlots, true))
        {
            showPoint = true;
        }


        int fragNum = EldaRaCore.GetIntance().item_bag_.getItemCount(card.card_data_.fragment_id_);
        SCardStarData starData = EldaRaCore.GetCardStarData(card.game_card_.card_star_level_);
        if (starData == null)
        {
            return null;
        }
        // Same star-up rule as CheckShowRedTips: below star 25, enough fragments for the next star
        // and enough coin.
        if (card.game_card_.card_star_level_ < 25
            && fragNum >= starData.next_fragment_num_
            && EldaRaCore.GetIntance().player_.coin_ >= starData.next_coin_)
        {
            showPoint = true;
        }
        ECardAttackType forceType = (ECardAttackType)card.card_data_.attack_type_;

        NormalCardHeadData headData = PubMethod.GetNormalCardHeadData(card.card_data_, star, card.game_card_.card_official_rank_, level, false);
        if (isLeadCard)
        {
            cardName = EldaRaCore.GetIntance().player_.playerName_;
        }
        // Wraps the name in a color tag opened with the quality color and closed with [-]; for the
        // leader the player's name replaces the card name first.
        cardName = string.Format("{0}{1}{2}{3}{4}", "[", PubMethod.GetQualityStringColor(card.game_card_.card_official_rank_), "]", cardName, "[-]");
        string realName = PubMethod.GetRealNameByQuality(cardName, card.game_card_.card_official_rank_);
        headData.CardName = realName;

        int fightVal = EldaRaCore.GetIntance().getUnitZhanLi(card.game_card_.card_sid_);

        bool bRedPoint = false;
        // bRedPoint is kept apart from showPoint: it tracks equipment awake or intensify readiness
        // and pet equipping, checked in the same way as CheckShowRedTips.
        if (card.equips_ != null)
        {
            CardEquipPoint cardEquipPoint = null;
            for (int j = 0; j < card.equips_.Count; j++)
            {
                if (card.equips_ == null)
                {
                    continue;
                }
                cardEquipPoint = CardEquipPanelUI.GetCardEquipPoint(card.equips_[j], card);

                if (cardEquipPoint != null)
                {
                    if (cardEquipPoint.bAwake || cardEquipPoint.bIntensify)
                    {
                        bRedPoint = true;
                        break;
                    }
                }
            }
        }
        if (!bRedPoint && PubMethod.CheckSysOpen(ELimitSystemType.XIANSHENGSYS))
        {
            bRedPoint = PetDataHelper.CheckCardCanEquipPet(card.game_card_.card_sid_, 0);
        }


        string attributeTypeName = ((ECardArrtibuteType)card.card_data_.attribute_id_).ToString();

        ActivedCardData data = new ActivedCardData(num, headData, isLeadCard, showPoint, bRedPoint, forceTypeIcon,
            forceTypeName, attackTypeName, equipsCheckStatus, iconArr, forceType, states, attributeTypeName);

        data.m_fightVal = fightVal.ToString();
        return data;
    }

    /// <summary>
    /// Builds display data for a card not yet recruited, including its held and required fragment
    /// counts and a grey atlas for its portrait.
    /// </summary>
    UnActivedCardData GetUnActivedCardData(GameCard card, int num)
    {
        if (card == null)
        {
            return null;
        }
        LanguageMap languageData = TGLocalDataManager.GetLocalDataMap<LanguageMap>();

        string icon = card.card_data_.cardIcon_;
        string forceTypeIcon = PubMethod.GetForceTypeIcon(card.card_data_.force_type_);
        string forceTypeName = languageData.Translate(((EForceType)card.card_data_.force_type_).ToString());
        string cardName = string.Format("{0}", languageData.Translate(card.card_data_.cardName_));

        string realName = PubMethod.GetRealNameByQuality(string.Empty, card.game_card_.card_official_rank_);
        string attackTypeName = PubMethod.GetCardAttackTypeName(card.card_data_.attack_type_);
        ushort fragID = card.card_data_.fragment_id_;
        int fragNum = EldaRaCore.GetIntance().item_bag_.getItemCount(fragID);

        int fragTotalNum = 0;
        // At star 0 the requirement is the sum over levels 0 to init_star_ - 1; for example
        // init_star_ 3 with 10, 20 and 30 fragments gives 60. Otherwise it is only the next
        // level's requirement.
        if (card.game_card_.card_star_level_ == 0)
        {
            for (byte i = 0; i < card.card_data_.init_star_; i++)
            {
                fragTotalNum += GetCardStarData(i).next_fragment_num_;
            }
        }
        else
        {
            fragTotalNum = GetCardStarData(card.game_card_.card_star_level_).next_fragment_num_;
        }
        UIAtlas atlas = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UIAtlas>(PubMethod.GetGrayAtlasName(card.card_data_.atlasName_));
        ECardAttackType forceType = (ECardAttackType)card.card_data_.attack_type_;
        string attributeTypeName = ((ECardArrtibuteType)card.card_data_.attribute_id_).ToString();
        UnActivedCardData data = new UnActivedCardData(card.card_data_.card_sid_, num, icon,
            forceTypeIcon, forceTypeName, cardName, realName, attackTypeName, fragNum, fragTotalNum, atlas,
            forceType, attributeTypeName);


        return data;
    }
    #region 排序
    /// <summary>
    /// A comparison signature; SortCard below passes lambdas straight to List.Sort instead.
    /// </summary>
    private delegate bool SortCardFunc(GameCard currentData, GameCard compareData);

    /// <summary>
    /// Returns a sorted copy and leaves the input list untouched; activedSortRule picks the rule
    /// for the activated list or the fragment rule for the other list.
    /// </summary>
    public static List<GameCard> SortCard(List<GameCard> cardDataList, bool activedSortRule = true)
    {
        List<GameCard> tempCardDataList = new List<GameCard>(cardDataList);

        // 设置排序规则
        if (activedSortRule)
        {
            // Order: cards with star level 0 or below first, then the leader card, then higher
            // card_level_, higher card_official_rank_, higher star level, and finally lower sid;
            // the variable names for level and rank are swapped relative to the fields they read.
            tempCardDataList.Sort((GameCard currentData, GameCard compareData) =>
            {
                bool isLeadCardCurrent = EldaRaCore.GetIntance().isLeaderCard(currentData.card_data_.card_sid_);
                bool isLeadCardCompared = EldaRaCore.GetIntance().isLeaderCard(compareData.card_data_.card_sid_);

                bool notActiveCurrent = currentData.game_card_.card_star_level_ <= 0;
                bool notActiveCompared = compareData.game_card_.card_star_level_ <= 0;

                bool rankHighCurrent = currentData.game_card_.card_level_ > compareData.game_card_.card_level_;

                bool rankLowCurrent = currentData.game_card_.card_level_ < compareData.game_card_.card_level_;

                bool levelHighCurrent = currentData.game_card_.card_official_rank_ > compareData.game_card_.card_official_rank_;

                bool levelLowCurrent = currentData.game_card_.card_official_rank_ < compareData.game_card_.card_official_rank_;

                bool starHighCurrent = currentData.game_card_.card_star_level_ > compareData.game_card_.card_star_level_;

                bool starLowCurrent = currentData.game_card_.card_star_level_ < compareData.game_card_.card_star_level_;

                bool sidLowCurrent = currentData.game_card_.card_sid_ < compareData.game_card_.card_sid_;

                bool sidHighCurrent = currentData.game_card_.card_sid_ > compareData.game_card_.card_sid_;

                int sortValue = 0;
                if (currentData == compareData)
                {
                    sortValue = 0;
                }

                else if (notActiveCurrent && !notActiveCompared)
                {
                    sortValue = -1;
                }

                else if (notActiveCompared && !notActiveCurrent)
                {
                    sortValue = 1;
                }

                else if (isLeadCardCurrent)
                {
                    sortValue = -1;
                }

                else if (isLeadCardCompared)
                {

                    sortValue = 1;
                }

                else if (rankHighCurrent)
                {
                    sortValue = -1;
                }

                else if (rankLowCurrent)
                {
                    sortValue = 1;
                }

                else if (levelHighCurrent)
                {
                    sortValue = -1;
                }

                else if (levelLowCurrent)
                {
                    sortValue = 1;
                }

                else if (starHighCurrent)
                {
                    sortValue = -1;
                }

                else if (starLowCurrent)
                {
                    sortValue = 1;
                }

                else if (sidLowCurrent)
                {
                    sortValue = -1;
                }

                else if (sidHighCurrent)
                {
                    sortValue = 1;
                }
                return sortValue;
            });

        }

        else
        {
            // Cards holding more fragments come first, ties broken by lower sid; counts are read
            // from the bag on every comparison.
            tempCardDataList.Sort((GameCard currentData, GameCard compareData) =>
            {
                int cardFragCountCurrent = EldaRaCore.GetIntance().item_bag_.getItemCount(currentData.card_data_.fragment_id_);
                int cardFragCountCompared = EldaRaCore.GetIntance().item_bag_.getItemCount(compareData.card_data_.fragment_id_);
                bool fragHighCurrent = cardFragCountCurrent > cardFragCountCompared;
                bool fragLowCurrent = cardFragCountCurrent < cardFragCountCompared;

                bool sidLowCurrent = currentData.game_card_.card_sid_ < compareData.game_card_.card_sid_;

                bool sidHighCurrent = currentData.game_card_.card_sid_ > compareData.game_card_.card_sid_;
                int sortValue = 0;
                if (currentData == compareData)
                {
                    sortValue = 0;
                }
                else if (fragHighCurrent)
                {
                    sortValue = -1;
                }

                else if (fragLowCurrent)
                {

                    sortValue = 1;
                }

                else if (sidLowCurrent)
                {
                    sortValue = -1;
                }

                else if (sidHighCurrent)
                {
                    sortValue = 1;
                }
                return sortValue;
            });

        }
        return tempCardDataList;
    }
    #endregion
    string GetAttackType(byte type)
    {
        ECardAttackType cardType = (ECardAttackType)type;

        return cardType.ToString();
    }

    /// <summary>
    /// A missing star record is logged and replaced by a new empty SCardStarData, so callers can
    /// read next_fragment_num_ without a null check.
    /// </summary>
    SCardStarData GetCardStarData(byte starLevel)
    {
        SCardStarData data = EldaRaCore.GetCardStarData(starLevel);
        if (data == null)
        {
            EldaRaCore.LogError("找不到 SCardStarData 数据 starLevel " + starLevel);
            data = new SCardStarData();
        }

        return data;
    }


    #region 
    /// <summary>
    /// Scratch list for GetItemFrag, cleared again by GetEquipmentStates after each slot uses it.
    /// </summary>
    List<ItemData> m_getFragItems;
    /// <summary>
    /// Clears m_getFragItems at every call, including the recursive ones, then either recurses into
    /// each material item or, for an item with no materials, adds the item its fragment_id_ names.
    /// </summary>
    void GetItemFrag(ItemData itemData)
    {
        if (m_getFragItems == null)
        {
            m_getFragItems = new List<ItemData>();
        }
        m_getFragItems.Clear();
        if (itemData == null)
        {
            return;
        }
        List<SItemMaterialData> materials = itemData.materials_;
        if (materials != null && materials.Count > 0)
        {
            ItemData tempItem = null;
            for (int i = 0; i < materials.Count; i++)
            {
                tempItem = EldaRaCore.GetIntance().getItemData(materials[i].item_sid_);
                GetItemFrag(tempItem);
            }
        }
        else
        {
            ItemData frag = EldaRaCore.GetIntance().getItemData(itemData.sitem_data_.fragment_id_);
            if (frag != null)
            {
                m_getFragItems.Add(frag);
            }
        }
    }
    #endregion

    /// <summary>
    /// Returns the raw per-slot state with the "question" icon forced to CHECK_PATH, puts the
    /// refined state in getStates and the slot icons in icons; returns null with icons untouched
    /// when the card is not in the bag.
    /// </summary>
    EquipmentState[] GetEquipmentStates(int cardSID, ref EquipIconData[] icons, out EquipmentState[] getStates)
    {

        ItemData itemData = null;

        GameCard card = EldaRaCore.GetIntance().card_bag_.getGameCard(cardSID);

        EquipmentState[] states = new EquipmentState[m_index.Length];
        getStates = new EquipmentState[m_index.Length];
        if (card == null)
        {
            return null;
        }
        icons = new EquipIconData[m_index.Length];

        EquipIconData iconsData = null;

        List<DropPathData> paths = null;

        DropPathData data = null;

        int checkResult = 0;
        for (int i = 0; i < m_index.Length; i++)
        {
            // itemData is passed by ref and shared across slots, so each slot reads whatever
            // checkEquipItem leaves in it.
            states[i] = EldaRaCore.GetIntance().checkEquipItem(cardSID, (byte)m_index[i], ref itemData);

            getStates[i] = states[i];
            iconsData = new EquipIconData();

            iconsData.m_showBox = states[i] == EquipmentState.ALREADY_EQUIPED;
            if (itemData != null)
            {
                // A CHECK_PATH slot becomes CONDITION_FAIL when any drop path of the item itself
                // passes checkNodeField with 0; otherwise the fragment route below is tried.
                if (getStates[i] == EquipmentState.CHECK_PATH)
                {
                    //测试装备 看看有没有路径，如果有，则根据场景id和地图id 去判断状态
                    bool hasEnough = false;
                    paths = EldaRaCore.GetIntance().getDropPathData(itemData.sitem_data_.item_sid_);
                    if (paths != null)
                    {
                        for (int j = 0; j < paths.Count; j++)
                        {
                            data = paths[j];
                            checkResult = EldaRaCore.GetIntance().checkNodeField(data.scene_data_id_, data.scene_node_id_);
                            if (checkResult == 0)
                            {
                                hasEnough = true;
                                getStates[i] = EquipmentState.CONDITION_FAIL;
                            }
                        }
                    }
                    if (!hasEnough)
                    {
                        GetItemFrag(itemData);

                        // hasEnough starts true and any fragment drop path that checks non-zero
                        // clears it; fragments without drop paths are skipped rather than counted
                        // as failures.
                        hasEnough = true;
                        for (int j = 0; j < m_getFragItems.Count; j++)
                        {
                            paths = EldaRaCore.GetIntance().getDropPathData(m_getFragItems[j].sitem_data_.item_sid_);
                            if (paths == null)
                            {
                                continue;
                            }
                            for (int k = 0; k < paths.Count; k++)
                            {
                                checkResult = EldaRaCore.GetIntance().checkNodeField(paths[k].scene_data_id_, paths[k].scene_node_id_);
                                if (checkResult != 0)
                                {
                                    hasEnough = false;
                                }
                            }
                        }
                        // Requiring a non-empty fragment list stops an item with no fragments from
                        // passing just because the loop never ran.
                        if (m_getFragItems.Count != 0 && hasEnough)
                        {
                            getStates[i] = EquipmentState.CONDITION_FAIL;
                        }
                        m_getFragItems.Clear();

                    }
                }
                // An item the player lacks becomes ALREADY_LEVEL_FAIL when its need_level_ exceeds
                // the card level, and CONDITION_FAIL otherwise.
                if (getStates[i] == EquipmentState.NO_ITEM)
                {
                    if (itemData.sitem_data_.need_level_ > card.game_card_.card_level_)
                    {
                        getStates[i] = EquipmentState.ALREADY_LEVEL_FAIL;
                    }
                    else
                    {
                        getStates[i] = EquipmentState.CONDITION_FAIL;
                    }
                }


                if (itemData.itemIcon_ == "question")
                {
                    states[i] = EquipmentState.CHECK_PATH;
                }
                iconsData.m_icon = itemData.itemIcon_;
                iconsData.m_itemAtlas = PubMethod.GetAtlasByAtlasName(itemData.itemAtlas_,
                    PubMethod.IsCardDebris(itemData.sitem_data_.item_type_));

                iconsData.m_greyItemAtlas = PubMethod.GetAtlasByAtlasName(itemData.itemAtlas_,
                    PubMethod.IsCardDebris(itemData.sitem_data_.item_type_), true);
                iconsData.m_qualityBox = PubMethod.GetQualityBGName(itemData.sitem_data_.quality_level_, 0, false);
            }
            else
            {
                // An empty slot gets the "wh" icon from the lobby atlas with no grey atlas or
                // quality box.
                iconsData.m_icon = "wh";
                iconsData.m_itemAtlas = PubMethod.GetAtlasByAtlasName("Atlas/LobbySys_Atlas", false, false);
                iconsData.m_greyItemAtlas = null;
                iconsData.m_qualityBox = string.Empty;
            }
            icons[i] = iconsData;
        }

        return states;
    }


    /// <summary>
    /// True only when every slot has at least its maximum equip number in the bag and the rank-up
    /// record, if present, is affordable and within the card's level; false for a card not in the
    /// bag.
    /// </summary>
    bool GetEquipmentIsOK(int cardSID)
    {
        ItemData itemData = null;

        GameCard card = EldaRaCore.GetIntance().card_bag_.getGameCard(cardSID);

        EquipmentState[] states = new EquipmentState[m_index.Length];

        if (card == null)
        {
            return false;
        }

        for (int i = 0; i < m_index.Length; i++)
        {
            states[i] = EldaRaCore.GetIntance().checkEquipItem(cardSID, (byte)m_index[i], ref itemData);

            int equipNum = EldaRaCore.GetIntance().getEquipItemMaxNum(cardSID, (byte)m_index[i]);
            int bringNum = EldaRaCore.GetIntance().item_bag_.getItemCount(itemData.sitem_data_.item_sid_);
            if (bringNum < equipNum)
            {
                return false;
            }
        }
        SOfficialRankUp officialRankUpData = EldaRaCore.GetIntance().getOfficialRankUp(card.game_card_.card_sid_, card.game_card_.card_official_rank_);
        if (officialRankUpData != null)
        {
            if (officialRankUpData.cost_coin_ > EldaRaCore.GetIntance().getPlayerCoin())
            {
                return false;
            }
            if (officialRankUpData.leader_level_limit_ > card.game_card_.card_level_)
            {
                return false;
            }
        }
        return true;
    }

    // 设置卡牌的类型
    bool SetCardType(string cardType)
    {
        // Applies the new filter first, because the filtered pass below reads m_currentAttackType.
        m_currentAttackType = m_attackTypeDic[cardType];

        // Reads sid_cards_ from the data manager's card bag, the source for the whole refresh.
        Dictionary<int, GameCard> cardDataDic = EldaRaCore.GetIntance().GetDataMgr().GetCardBag().sid_cards_;

        m_activedCardList.Clear();
        m_unActivedCardList.Clear();

        List<CardInfoData> infoList = new List<CardInfoData>();

        List<UnActivedCardData> unactivedList = new List<UnActivedCardData>();

        int fragNum = 0;

        int fragToal = 0;
        GameCard card = null;
        byte k = 0;
        if (cardDataDic != null)
        {
            var enumerator = cardDataDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // Cards that m_para's CheckIgnoreCard reports as ignored are left out of both
                // lists.
                if (m_para != null)
                {
                    if (m_para.CheckIgnoreCard(enumerator.Current.Key))
                        continue;
                }

                fragNum = EldaRaCore.GetIntance().item_bag_.getItemCount(enumerator.Current.Value.card_data_.fragment_id_);
                fragToal = 0;
                card = enumerator.Current.Value;
                // Same requirement rule as GetUnActivedCardData, so a card's list here matches the
                // fragment totals shown later.
                if (card.game_card_.card_star_level_ == 0)
                {
                    k = 0;
                    for (; k < card.card_data_.init_star_; k++)
                    {
                        fragToal += GetCardStarData(k).next_fragment_num_;
                    }
                }
                else
                {
                    fragToal = GetCardStarData(card.game_card_.card_star_level_).next_fragment_num_;
                }
                // A card counts as activated when it has any star or already holds enough
                // fragments; for example init_star_ 2 needing 10 and 20 fragments puts a star-0
                // card holding 30 into the activated list.
                if (fragNum >= fragToal || enumerator.Current.Value.game_card_.card_star_level_ > 0)
                {
                    m_activedCardList.Add(enumerator.Current.Value);
                }

                else
                {
                    m_unActivedCardList.Add(enumerator.Current.Value);
                }


            }
        }

        // The lists are replaced by sorted copies, so indices handed to the UI later refer to
        // these sorted orders.
        m_activedCardList = SortCard(m_activedCardList, true);
        m_unActivedCardList = SortCard(m_unActivedCardList, false);

        // An unfiltered pass first collects the toggle name of every card type that has a red
        // point, so toggles light up even while another filter is shown.
        infoList = SetActivedCardData(ECardAttackType.ECAT_NONE, m_activedCardList);

        unactivedList = SetUnActivedCardData(ECardAttackType.ECAT_NONE, m_unActivedCardList);

        List<string> tempShowPointBtnList = new List<string>();

        string showPointBtnStr = string.Empty;
        if (this.m_btnAttackTypeDic == null) return false;
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].m_activeCard)
            {
                if (infoList[i].m_activedData.m_showPoint)
                {

                    showPointBtnStr = m_btnAttackTypeDic[(int)infoList[i].m_activedData.m_forceType];
                }
            }
            else
            {
                if (infoList[i].m_unActivedData.m_showPoint)
                {

                    showPointBtnStr = m_btnAttackTypeDic[(int)infoList[i].m_unActivedData.m_forceType];
                }
            }
            if (showPointBtnStr != string.Empty && !tempShowPointBtnList.Contains(showPointBtnStr))
            {
                tempShowPointBtnList.Add(showPointBtnStr);
            }
        }

        for (int i = 0; i < unactivedList.Count; i++)
        {
            if (unactivedList[i] != null && unactivedList[i].m_showPoint)
            {

                showPointBtnStr = m_btnAttackTypeDic[(int)unactivedList[i].m_forceType];
            }
            if (showPointBtnStr != string.Empty && !tempShowPointBtnList.Contains(showPointBtnStr))
            {
                tempShowPointBtnList.Add(showPointBtnStr);
            }
        }
        // When any type toggle is marked, the All toggle is marked too.
        if (tempShowPointBtnList.Count > 0)
        {
            tempShowPointBtnList.Add(m_btnAttackTypeDic[(int)ECardAttackType.ECAT_NONE]);
        }

        // Second pass with the real filter; this is the data the UI displays.
        infoList = SetActivedCardData(m_currentAttackType, m_activedCardList);
        unactivedList = SetUnActivedCardData(m_currentAttackType, m_unActivedCardList);

        int specialCardIndex = -1;
        // Finds the position in the filtered list of the card the guide targets; an activated
        // entry's m_num is mapped back through m_activedCardList to get its sid.
        if (m_moveToSpecialId >= 0)
        {
            for (int i = 0; i < infoList.Count; i++)
            {
                int cardID = -1;
                if (infoList[i].m_activedData != null)
                {
                    int key = infoList[i].m_activedData.m_num;
                    if (key >= 0 && key < m_activedCardList.Count)
                        cardID = m_activedCardList[key].game_card_.card_sid_;
                }
                else if (infoList[i].m_unActivedData != null)
                {
                    cardID = infoList[i].m_unActivedData.m_cardID;
                }

                if (cardID == m_moveToSpecialId)
                {
                    specialCardIndex = i;
                    break;
                }

            }
            // Cleared after one search so later refreshes do not scroll again.
            m_moveToSpecialId = -1;
        }
        // The UI calls ResetFinish with an index once it has laid out the cards.
        return m_cardsBagUI.SetCard(tempShowPointBtnList, infoList, unactivedList, cardType, specialCardIndex, ResetFinish);
    }

    /// <summary>
    /// Runs after the UI lays out cards; if a guide step is pending it looks up the guided button
    /// by the step's current guide id, finds its collider on the indexed card and shows the guide
    /// dialog, or reports WrongGuide when none is found.
    /// </summary>
    void ResetFinish(int activedIndex)
    {
        if (m_cardsBagUI == null)
        {
            return;
        }
        if (m_guideStep != null)
        {
            string btnFullName = string.Empty;
            GuideBtnInfoData btnInfo = GuideSys.GetInstance().GetGuideBtnInfo(m_guideStep.GuideIdList[GuideSys.GetInstance().CurGuideIndex]);
            if (btnInfo != null)
            {
                btnFullName = btnInfo.GuideObjPath;
            }

            BoxCollider2D specialBox = m_cardsBagUI.GetSpecialBoxCollider(activedIndex, btnFullName);

            if (specialBox != null)
            {
                GuideSys.GetInstance().ShowGuideDialog(specialBox, m_guideStep.Index);
            }
            else
            {
                GuideSys.GetInstance().WrongGuide();
            }

            // Cleared so the guide dialog is shown once per guide step.
            m_guideStep = null;
        }
    }

    /// <summary>
    /// Only the right button acts; with a parsable index it sends the activate command for that
    /// card's sid, otherwise it just advances the guide.
    /// </summary>
    void OnActivedCardHandler(DialogEventType type, System.Object para)
    {
        if (type == DialogEventType.RightBtn)
        {
            int cardID = -1;
            // m_activeCardName is empty after EnterSys, so confirming without a prior
            // ChangeToPreview takes the else branch.
            if (int.TryParse(m_activeCardName, out cardID))
            {
                GameCard currentCardData = m_activedCardList[cardID];

                // The reply arrives as HandleCardActiveOkCmd, which RegisterHandler routes to
                // HandleActiveCardCmd.
                EldaRaCore.HandleGMCmd("activeCard " + currentCardData.game_card_.card_sid_);
                GuideSys.GetInstance().HideGuideTool(true);
            }
            else
            {
                GuideSys.GetInstance().ExcuteNextGuide();
            }
        }
    }

    #region implement AbstractInteractiveSys
    /// <summary>
    /// Para is read as a list whose first entry is the yes flag and whose second is the window tag;
    /// the coin check repeats here because the player's coin may have changed while the window was
    /// open.
    /// </summary>
    protected override bool HandleMessageImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            List<object> m_Paralist = (List<object>)evt.Para;
            bool bClickYesBtn = (bool)m_Paralist[0];
            if (bClickYesBtn)
            {
                if (m_Paralist[1].ToString() == "activeCard")
                {
                    if (m_cost <= EldaRaCore.GetIntance().getPlayerCoin())
                    {
                        OnActivedCardHandler(DialogEventType.RightBtn, null);
                    }
                    else
                    {
                        // With too little coin the player is offered a gold-lack window instead of
                        // recruiting.
                        ResourcesLackSys.GetInstance().ShowJumpOrTipWindow(ETipWindownType.GoldMoneyLack, string.Empty, "取 消", "前 往");
                    }

                }
            }
        }
        return base.HandleMessageImpl(evt);
    }

    protected override bool IsHasHandlerImpl(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.CommonAlertWinEvent)
        {
            // For this event Para is the list read in HandleMessageImpl.
            return evt.Para is List<object>;
        }
        return base.IsHasHandlerImpl(evt);
    }

    #endregion
    /// <summary>
    /// Passes both sorted lists joined, activated first, with the start index so the preview can
    /// page through every card; a sid not found in either list does nothing.
    /// </summary>
    void ChangeToPreviewSys(int cardId)
    {
        List<GameCard> cardDataList = new List<GameCard>();
        cardDataList.AddRange(m_activedCardList);
        cardDataList.AddRange(m_unActivedCardList);

        int curCardDataIndex = cardDataList.FindIndex(d => d.game_card_.card_sid_ == cardId);

        if (cardDataList.Count > 0 && curCardDataIndex >= 0)
        {
            ESubSys eNextSubSys = ESubSys.CardPreviewSys;
            ChangeSysPara cardPreviewSysPara = new CardPreviewPara(eNextSubSys, cardDataList, curCardDataIndex);
            GameEvent subsysEvent = new GameEvent();
            subsysEvent.EvtType = EventMainType.ChangeSys;
            subsysEvent.Para = cardPreviewSysPara;
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(subsysEvent);
        }
    }
}
