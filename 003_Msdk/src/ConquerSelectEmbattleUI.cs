/*
 * Drives the conquer formation editor, which has a roster of the player's active cards filtered by
 * tab and a row of slots that mirror the formation list held by the conquer system. The
 * constructor binds the prefab's buttons, tab widgets and fixed slot widgets. Show rebuilds the
 * roster and refreshes the slots, and it must run before any roster click because the roster list
 * starts empty. Roster and slot clicks come back through the IConquerSelectEmbattleUI methods,
 * which use two selection indexes to add, replace or swap cards directly in the formation list.
 * The auto and save buttons act only while the stage is embattling, the player has joined and time
 * remains.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Proto;

/// <summary>
/// Roster entry i is built from dataList[i] in Show, and slot i displays cards_[i] of the
/// formation, so one index addresses both the view and its data.
/// </summary>
public class ConquerSelectEmbattleUI : IConquerSelectEmbattleUI
{
    /// <summary>
    /// Maps a tab index to the attack_type_ the roster is filtered by, where a mapped 0 turns the
    /// filter off. Tab 0 shows every active card, and tab 2 keeps only cards whose attack_type_ is
    /// 3. Only keys 0 to 3 exist, so Show with another tab index throws KeyNotFoundException once a
    /// card reaches the filter.
    /// </summary>
    private static readonly Dictionary<int, int> m_btnsNameDic = new Dictionary<int, int>{
        {0,0},
        {1,1},
        {2,3},
        {3,4},
    };

    private IConquerSys m_callBack;
    public GameObject gameObject;
    private UIButton m_Button_Back;
    GameObject Btn_1;
    GameObject Btn_0;

    public GameObject m_heroPanel;
    public GameObject m_panel;
    UIScrollView m_scrollView;
    UIGrid m_grid;
    List<ConquerSelectHeroTypeBtn> conquerSelectHeroTypeBtnList;
    List<ConquerSelectHeroInfoUI> m_heroInfoList;
    public List<int> heroSortList;
    public List<NormalCardHeadData> dataList;

    public GameObject m_panel_0;
    UIScrollView m_scrollView_0;
    UIGrid m_grid_0;
    List<ConquerSelectHeroInfoEmbattleUI> m_heroInfoList_0;

    /// <summary>
    /// Index of the selected roster hero, or -1. Every path that sets one of SelectedID_0 and
    /// SelectedID_1 resets the other, so at most one is non-negative, and the click handlers branch
    /// on which one it is.
    /// </summary>
    private int SelectedID_0 = -1;
    /// <summary>
    /// Index of the selected formation slot, or -1. This is also the entry's index in the
    /// formation's cards_ list.
    /// </summary>
    private int SelectedID_1 = -1;

    /// <summary>
    /// Tab last passed to Show, reused to rebuild the roster after a hero is appended to the
    /// formation.
    /// </summary>
    private int typeID;

    /// <summary>
    /// Instantiates the screen under the UI camera and looks up its parts by name. Nothing is
    /// populated or shown until Show runs.
    /// </summary>
    public ConquerSelectEmbattleUI(IConquerSys callBack)
    {
        m_callBack = callBack;
        GameObject uiParent = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath(@"ConquerSys/ConquerSelectEmbattleUI", uiParent);
        m_Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");

        Btn_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_1");
        Btn_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_0");

        m_heroPanel = TGCommonFunc.GetGameObjectByName(gameObject, "Panel_Hero");
        m_panel = TGCommonFunc.GetGameObjectByName(m_heroPanel, "Panel");
        m_scrollView = m_panel.GetComponent<UIScrollView>();
        m_grid = m_panel.GetComponent<UIGrid>();



        m_panel_0 = TGCommonFunc.GetGameObjectByName(m_heroPanel, "Panel_0");
        m_scrollView_0 = m_panel_0.GetComponent<UIScrollView>();
        m_grid_0 = m_panel_0.GetComponent<UIGrid>();

        conquerSelectHeroTypeBtnList = new List<ConquerSelectHeroTypeBtn>();
        GameObject buttons = TGCommonFunc.GetGameObjectByName(m_heroPanel, "Buttons");
        // Creates one tab widget per child of Buttons, each found by the name TabBtn_ plus its
        // index. That index becomes the tab id reported on click and later passed to Show.
        for (int i = 0; i < buttons.transform.childCount; i++)
        {
            ConquerSelectHeroTypeBtn structure = new ConquerSelectHeroTypeBtn(TGCommonFunc.GetGameObjectByName(buttons, "TabBtn_" + i), i, m_callBack);
            conquerSelectHeroTypeBtnList.Add(structure);
        }

        dataList = new List<NormalCardHeadData>();
        heroSortList = new List<int>();

        // init
        m_heroInfoList = new List<ConquerSelectHeroInfoUI>();
        m_heroInfoList_0 = new List<ConquerSelectHeroInfoEmbattleUI>();
        // Slots are fixed widgets, one per child of Panel_0, each found by the name
        // SelectHeroInfoEmbattle_ plus its index. The slot count caps how many formation entries
        // can be displayed, while roster entries are created in Show.
        for (int i = 0; i < m_panel_0.gameObject.transform.childCount; i++)
        {
            GameObject infoGo = TGCommonFunc.GetGameObjectByName(m_panel_0, "SelectHeroInfoEmbattle_" + i);
            ConquerSelectHeroInfoEmbattleUI structure = new ConquerSelectHeroInfoEmbattleUI(infoGo, i, this);
            m_heroInfoList_0.Add(structure);
        }

        //  add listeners on close button here
        TGCommonFunc.AddBtnMsg(m_Button_Back.gameObject, OnBackBtn, UIButtonMsg.Trigger.OnClick, AudioType.OK);

        // Btn_1 saves the formation and Btn_0 fills it automatically. Both handlers check the same
        // stage, joined and time conditions.
        TGCommonFunc.AddBtnMsg(Btn_1, OnSaveBtn, UIButtonMsg.Trigger.OnClick, AudioType.OK);
        TGCommonFunc.AddBtnMsg(Btn_0, OnAutoBtn, UIButtonMsg.Trigger.OnClick, AudioType.OK);
    }

    /// <summary>
    /// Handles a click on roster entry id. If a hero is held, clicking it again appends it to the
    /// formation, or cancels when the formation is full; clicking another free hero moves the
    /// selection. If a slot is held, a free hero replaces that slot's card. If nothing is held, a
    /// free hero becomes selected and every slot shows its switch marker.
    /// </summary>
    void IConquerSelectEmbattleUI.ClickConquerSelectHero(int id)
    {
        if (0 <= SelectedID_0)
        {
            if (id == SelectedID_0)
            {
                // The formation holds at most 10 cards. With 9 present the hero is appended as the
                // tenth; with 10 present the selection is cancelled instead.
                if(GameClient.game_client_.conquer_system_.getMyFormation().cards_.Count < 10)
                {
                    GameCard gCard = GameClient.game_client_.card_bag_.getGameCard(dataList[SelectedID_0].Id);
                    if (gCard != null)
                    {
                        // Snapshots the card's level, rank and star, plus the fighting power from
                        // getUnitZhanLi, into a new formation entry.
                        SConquerCardInfo info = new SConquerCardInfo();
                        info.card_sid_ = dataList[SelectedID_0].Id;
                        info.level_ = gCard.game_card_.card_level_;
                        info.rank_ = gCard.game_card_.card_official_rank_;
                        info.star_ = gCard.game_card_.card_star_level_;
                        info.fight_ability_ = EldaRaCore.GetIntance().getUnitZhanLi(dataList[SelectedID_0].Id);

                        GameClient.game_client_.conquer_system_.getMyFormation().cards_.Add(info);
                    }

                    // Show rebuilds the roster so the hero gets its on-battle marker and a new
                    // slot becomes visible, and it resets both selection indexes. It runs even
                    // when the card lookup failed, which only refreshes the view.
                    Show(typeID);
               
                }
                else 
                {
                    m_heroInfoList[SelectedID_0].SetSelected(false);
                    for (int i = 0; i < m_heroInfoList_0.Count; i++)
                    {
                        m_heroInfoList_0[i].SetSlot_Switch(false);
                    }
                    SelectedID_0 = -1;
                    SelectedID_1 = -1;
                }
            }
            else
            {
                // A hero already on battle cannot be picked, so clicking one cancels the held
                // selection instead of moving it.
                if (m_heroInfoList[id].GetHero_OnBattleActive())
                {
                    m_heroInfoList[SelectedID_0].SetSelected(false);
                    for (int i = 0; i < m_heroInfoList_0.Count; i++)
                    {
                        m_heroInfoList_0[i].SetSlot_Switch(false);
                    }
                    SelectedID_0 = -1;
                    SelectedID_1 = -1;
                }
                else
                {
                    // Slot switch markers stay on from the first selection, since only the
                    // highlighted hero changes.
                    m_heroInfoList[SelectedID_0].SetSelected(false);
                    m_heroInfoList[id].SetSelected(true);
                    SelectedID_0 = id;
                    SelectedID_1 = -1;
                }
            }
        }
        else if (0 <= SelectedID_1)
        {
            // Empty branch: a hero already in the formation cannot fill a slot, so the click does
            // nothing and the slot stays selected.
            if (m_heroInfoList[id].GetHero_OnBattleActive())
            {

            }
            else
            {
                GameCard gCard = GameClient.game_client_.card_bag_.getGameCard(dataList[id].Id);
                if(gCard == null)
                {
                    return;
                }
                // Before the slot is overwritten, this clears the on-battle marker of the roster
                // entry whose card is leaving. It also drops every Hero_Up hint that was shown
                // while the slot was selected.
                for (int i = 0; i < m_heroInfoList.Count; i++)
                {
                    if(m_heroInfoList[i].card_sid_ == GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1].card_sid_)
                    {
                        m_heroInfoList[i].SetHero_OnBattle(false);
                    }
                    m_heroInfoList[i].SetHero_Up(false);
                }
                m_heroInfoList[id].SetHero_OnBattle(true);
                // The slot's SConquerCardInfo is updated field by field in place, so the entry
                // keeps its object and its position in cards_.
                GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1].card_sid_ = dataList[id].Id;
                GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1].level_ = gCard.game_card_.card_level_;
                GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1].rank_ = gCard.game_card_.card_official_rank_;
                GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1].star_ = gCard.game_card_.card_star_level_;
                GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1].fight_ability_ = EldaRaCore.GetIntance().getUnitZhanLi(dataList[id].Id);

                for (int i = 0; i < m_heroInfoList_0.Count; i++)
                {
                    m_heroInfoList_0[i].SetSlot_Switch(false);
                }
                // SetData also clears the slot's Selected marker, ending the slot highlight.
                m_heroInfoList_0[SelectedID_1].SetData(GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1]);

                SelectedID_1 = -1;
                SelectedID_0 = -1;
            }
        }
        else
        {
            if (m_heroInfoList[id].GetHero_OnBattleActive())
            {

            }
            else
            {
                m_heroInfoList[id].SetSelected(true);
                for (int i = 0; i < m_heroInfoList_0.Count; i++)
                {
                    m_heroInfoList_0[i].SetSlot_Switch(true);
                }
                SelectedID_0 = id;
                SelectedID_1 = -1;
            }
        }
    }
    /// <summary>
    /// Handles a click on formation slot id. A second click on the held slot cancels, and a click
    /// on another slot swaps the two entries in cards_. With a roster hero held, that hero replaces
    /// the slot's card. With nothing held, the slot becomes selected, the other slots show switch
    /// markers and each hero not on battle shows its Hero_Up hint.
    /// </summary>
    void IConquerSelectEmbattleUI.ConquerSelectHeroInfoEmbattle(int id)
{
        if (0 <= SelectedID_1)
        {
            if (id == SelectedID_1)
            {
                m_heroInfoList_0[SelectedID_1].SetSelected(false);
                for (int i = 0; i < m_heroInfoList.Count; i++)
                {
                    m_heroInfoList[i].SetHero_Up(false);
                }
                for (int i = 0; i < m_heroInfoList_0.Count; i++)
                {
                    m_heroInfoList_0[i].SetSlot_Switch(false);
                }
                SelectedID_0 = -1;
                SelectedID_1 = -1;
            }
            else
            {
                for (int i = 0; i < m_heroInfoList.Count; i++)
                {
                    m_heroInfoList[i].SetHero_Up(false);
                }
                for (int i = 0; i < m_heroInfoList_0.Count; i++)
                {
                    m_heroInfoList_0[i].SetSlot_Switch(false);
                }
                // Swapping the references reorders the formation. Both slot views are then
                // refreshed because each shows the entry at its own index.
                SConquerCardInfo auxConquerCardInfo = GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1];
                GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1] = GameClient.game_client_.conquer_system_.getMyFormation().cards_[id];
                GameClient.game_client_.conquer_system_.getMyFormation().cards_[id] = auxConquerCardInfo;

                m_heroInfoList_0[SelectedID_1].SetData(GameClient.game_client_.conquer_system_.getMyFormation().cards_[SelectedID_1]);
                m_heroInfoList_0[id].SetData(GameClient.game_client_.conquer_system_.getMyFormation().cards_[id]);
                SelectedID_0 = -1;
                SelectedID_1 = -1;
            }
        }
        else if (0 <= SelectedID_0)
        {
            // If the card is missing from the bag, the click is dropped and the selection and
            // markers stay as they were.
            GameCard gCard = GameClient.game_client_.card_bag_.getGameCard(dataList[SelectedID_0].Id);
            if(gCard == null)
            {
                return;
            }
            // The card leaving slot id loses its roster on-battle marker. For example, if the slot
            // held card 1005 and the held hero is 1007, 1005 is unmarked here and 1007 is marked
            // below.
            for (int i = 0; i < m_heroInfoList.Count; i++)
            {
                if(m_heroInfoList[i].card_sid_ == GameClient.game_client_.conquer_system_.getMyFormation().cards_[id].card_sid_)
                {
                    m_heroInfoList[i].SetHero_OnBattle(false);
                }
                m_heroInfoList[i].SetHero_Up(false);
            }

            GameClient.game_client_.conquer_system_.getMyFormation().cards_[id].card_sid_ = dataList[SelectedID_0].Id;
            GameClient.game_client_.conquer_system_.getMyFormation().cards_[id].level_ = gCard.game_card_.card_level_;
            GameClient.game_client_.conquer_system_.getMyFormation().cards_[id].rank_ = gCard.game_card_.card_official_rank_;
            GameClient.game_client_.conquer_system_.getMyFormation().cards_[id].star_ = gCard.game_card_.card_star_level_;
            GameClient.game_client_.conquer_system_.getMyFormation().cards_[id].fight_ability_ = EldaRaCore.GetIntance().getUnitZhanLi(dataList[SelectedID_0].Id);
            m_heroInfoList[SelectedID_0].SetHero_OnBattle(true);
            m_heroInfoList[SelectedID_0].SetSelected(false);
            for (int i = 0; i < m_heroInfoList_0.Count; i++)
            {
                m_heroInfoList_0[i].SetSlot_Switch(false);
            }
            m_heroInfoList_0[id].SetData(GameClient.game_client_.conquer_system_.getMyFormation().cards_[id]);
            SelectedID_0 = -1;
            SelectedID_1 = -1;
        }
        else
        {
            for (int i = 0; i < m_heroInfoList.Count; i++)
            {
                // Empty branch: heroes already in the formation get no Hero_Up hint, since they
                // cannot be placed.
                if (m_heroInfoList[i].GetHero_OnBattleActive())
                {

                }
                else
                {
                    m_heroInfoList[i].SetHero_Up(true);
                }
                    
            }
            // The clicked slot shows Selected and every other slot shows Slot_Switch as a swap
            // target.
            for (int i = 0; i < m_heroInfoList_0.Count; i++)
            {
                if (i == id)
                {
                    m_heroInfoList_0[i].SetSelected(true);
                }
                else
                {
                    m_heroInfoList_0[i].SetSlot_Switch(true);
                }
            }
            SelectedID_0 = -1;
            SelectedID_1 = id;
        }
    }

/// <summary>
/// Rebuilds the view for tab id. It collects the active cards, sorts their ids with
/// LazyUpChecker.SortCard and filters them by the tab's attack type into dataList. It then
/// recreates one roster entry per item and refreshes the slots from the formation. Both selection
/// indexes are reset first, so any pending pick is discarded.
/// </summary>
public void Show(int id)
{
        if (gameObject == null)
            return;

        SelectedID_0 = -1;
        SelectedID_1 = -1;

        typeID = id;
        Dictionary<int, GameCard> datas = GameClient.game_client_.card_bag_.GetActivedCards();

        // On a null list or card dictionary the method returns before the screen is activated.
        if (heroSortList == null || dataList == null || datas == null)
            return;

        heroSortList.Clear();
        foreach (int key in datas.Keys)
        {
            heroSortList.Add(key);
        }

        LazyUpChecker.SortCard(heroSortList, false);

        dataList.Clear();
        for (int i = 0; i < heroSortList.Count; i++)
        {
            // Only ids present in the active dictionary are kept.
            if (!datas.ContainsKey(heroSortList[i]))
            {
                continue;
            }
            GameCard gCard = GameClient.game_client_.card_bag_.getGameCard(heroSortList[i]);
            if (gCard != null)
            {
                // With id 1 the mapped value is 1, so only cards with attack_type_ 1 pass. With id
                // 0 the mapped 0 lets every card pass.
                if (m_btnsNameDic[id] == 0 || gCard.card_data_.attack_type_ == m_btnsNameDic[id])
                {
                    NormalCardHeadData cardHeadData = new NormalCardHeadData();
                    cardHeadData = PubMethod.GetNormalCardHeadData(gCard.card_data_, (int)gCard.game_card_.card_star_level_, gCard.game_card_.card_official_rank_, (int)gCard.game_card_.card_level_, false);
                    dataList.Add(cardHeadData);
                }
            }
        }

        // Old roster entries are destroyed with their GameObjects before new ones are made, so the
        // entry indexes restart at 0.
        for (int i = 0; i < m_heroInfoList.Count; i++)
        {
            m_heroInfoList[i].Destroy();
        }
        m_heroInfoList.Clear();

        for (int i = 0; i < dataList.Count; i++)
        {
            GameObject infoGo = PubMethod.GetInstanceGObyPath(@"ConquerSys/SelectHeroInfo", m_grid.gameObject);
            if (null == infoGo)
            {
                continue;
            }

            // Appending the index gives each instantiated entry a distinct name.
            infoGo.name += i;
            ConquerSelectHeroInfoUI structure = new ConquerSelectHeroInfoUI(infoGo, i, this);
            m_heroInfoList.Add(structure);

            m_heroInfoList[i].SetData(dataList[i]);
        }

        // Slot i shows cards_[i], and slots past the end of the formation are hidden. A formation
        // of 6 cards therefore shows slots 0 to 5 only.
        for (int i = 0; i < m_heroInfoList_0.Count; i++)
        {
            if (i < GameClient.game_client_.conquer_system_.getMyFormation().cards_.Count)
            {
                m_heroInfoList_0[i].m_root.SetActive(true);
                m_heroInfoList_0[i].SetData(GameClient.game_client_.conquer_system_.getMyFormation().cards_[i]);
            }
            else
            {
                m_heroInfoList_0[i].m_root.SetActive(false);
            }

        }

        // After the entry counts change, both grids are flagged to reposition and both scroll
        // views are reset.
        m_grid.repositionNow = true;
        m_scrollView_0.ResetPosition();

        m_grid_0.repositionNow = true;
        m_scrollView.ResetPosition();

        SetSelectTabBtn(id);

        gameObject.SetActive(true);

    }

    /// <summary>
    /// Highlights the tab whose id equals id and unhighlights the rest. An id matching no tab
    /// leaves all of them unhighlighted.
    /// </summary>
    public void SetSelectTabBtn(int id)
    {
        for (int i = 0; i < conquerSelectHeroTypeBtnList.Count; i++)
        {
            conquerSelectHeroTypeBtnList[i].Select(id == conquerSelectHeroTypeBtnList[i].id);
        }
    }

    /// <summary>
    /// Seconds of embattling time left, never negative. The remain_time_ value is reduced by the
    /// seconds elapsed since time_stamp_. For example, remain_time_ 600, time_stamp_ 1000 and a
    /// current time of 1150 give 600 - 150 = 450.
    /// </summary>
    public long partyOverTime
    {
        get
        {
            // Subtracting the Unix epoch, converted to local time, from the local current time
            // gives the current time as seconds since the epoch.
            TimeSpan cha = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();

            long defTime = GameClient.game_client_.conquer_system_.getEmbattleTime().remain_time_ - ((long)cha.TotalSeconds - GameClient.game_client_.conquer_system_.getEmbattleTime().time_stamp_);

            return defTime >= 0 ? defTime : 0;
        }
    }

    /// <summary>
    /// Releases the tab widgets, roster entries and slots, then destroys the screen's root
    /// GameObject. Show returns early afterwards because gameObject is null.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;
        if (m_Button_Back != null)
        {
            m_Button_Back = null;
        }
        Btn_1 = null;
        Btn_0 = null;

        m_heroPanel = null;
        m_panel = null;
        m_scrollView = null;
        m_grid = null;
        m_panel_0 = null;
        m_scrollView_0 = null;
        m_grid_0 = null;
        if (conquerSelectHeroTypeBtnList != null)
        {
            for (int i = 0; i < conquerSelectHeroTypeBtnList.Count; i++)
            {
                if (conquerSelectHeroTypeBtnList[i] != null)
                {
                    conquerSelectHeroTypeBtnList[i].Destroy();
                    conquerSelectHeroTypeBtnList[i] = null;
                }
            }
            conquerSelectHeroTypeBtnList.Clear();
            conquerSelectHeroTypeBtnList = null;
        }
        if (m_heroInfoList != null)
        {
            for (int i = 0; i < m_heroInfoList.Count; i++)
            {
                if (m_heroInfoList[i] != null)
                {
                    m_heroInfoList[i].Destroy();
                    m_heroInfoList[i] = null;
                }
            }
            m_heroInfoList.Clear();
            m_heroInfoList = null;
        }
        if (heroSortList != null)
        {
            heroSortList.Clear();
            heroSortList = null;
        }
        if (dataList != null)
        {
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i] != null)
                {
                    dataList[i] = null;
                }
            }
            dataList.Clear();
            dataList = null;
        }
        if (m_heroInfoList_0 != null)
        {
            for (int i = 0; i < m_heroInfoList_0.Count; i++)
            {
                if (m_heroInfoList_0[i] != null)
                {
                    m_heroInfoList_0[i].Destroy();
                    m_heroInfoList_0[i] = null;
                }
            }
            m_heroInfoList_0.Clear();
            m_heroInfoList_0 = null;
        }
        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
    }

    void OnBackBtn(GameObject go)
    {
        m_callBack.OnBackBtn_ConquerSelectEmbattle();
    }
    /// <summary>
    /// Asks the owner to save only while the conquer stage is embattling, the player has joined and
    /// time remains. Otherwise the click is ignored.
    /// </summary>
    void OnSaveBtn(GameObject go)
    {
        if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_Embattling
           && GameClient.game_client_.conquer_system_.getSelfJoined()
           && partyOverTime > 0)
        {
            m_callBack.OnSaveEmbattleBtn();
        }
    }
    /// <summary>
    /// Replaces the formation with the first ten cards of the current tab's sorted list, under the
    /// same stage, joined and time conditions as saving.
    /// </summary>
    void OnAutoBtn(GameObject go)
    {
        if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.EConquerStage_Embattling
           && GameClient.game_client_.conquer_system_.getSelfJoined()
           && partyOverTime > 0)
        {

            // The formation is cleared first, so any manual arrangement is lost.
            GameClient.game_client_.conquer_system_.getMyFormation().cards_.Clear();
            for (int i = 0; i < dataList.Count; i++)
            {
                GameCard gCard = GameClient.game_client_.card_bag_.getGameCard(dataList[i].Id);
                if (gCard != null)
                {
                    SConquerCardInfo info = new SConquerCardInfo();
                    info.card_sid_ = dataList[i].Id;
                    info.level_ = gCard.game_card_.card_level_;
                    info.rank_ = gCard.game_card_.card_official_rank_;
                    info.star_ = gCard.game_card_.card_star_level_;
                    info.fight_ability_ = EldaRaCore.GetIntance().getUnitZhanLi(dataList[i].Id);

                    GameClient.game_client_.conquer_system_.getMyFormation().cards_.Add(info);
                }

                // After the tenth candidate (i == 9) the loop stops. If an eleventh exists and its
                // fighting power beats the first candidate's, it overwrites slot 0 and the
                // formation is re-sorted by fight_ability_ in descending order. For example, with
                // 12 candidates where entry 0 has 500 and entry 10 has 800, entry 10 takes slot 0
                // and the sort moves it to the front.
                if (i == 9)
                {
                    if(dataList.Count > 10)
                    {
                        int zhanli = EldaRaCore.GetIntance().getUnitZhanLi(dataList[0].Id);
                        int zhanli10 = EldaRaCore.GetIntance().getUnitZhanLi(dataList[10].Id);
                        if (zhanli10 > zhanli)
                        {
                            GameCard gCard10 = GameClient.game_client_.card_bag_.getGameCard(dataList[10].Id);

                            GameClient.game_client_.conquer_system_.getMyFormation().cards_[0].card_sid_ = dataList[10].Id;
                            // When the card is missing, only the id and fighting power of slot 0
                            // change; level, rank and star keep the replaced card's values.
                            if(gCard10 != null)
                            {
                                GameClient.game_client_.conquer_system_.getMyFormation().cards_[0].level_ = gCard10.game_card_.card_level_;
                                GameClient.game_client_.conquer_system_.getMyFormation().cards_[0].rank_ = gCard10.game_card_.card_official_rank_;
                                GameClient.game_client_.conquer_system_.getMyFormation().cards_[0].star_ = gCard10.game_card_.card_star_level_;
                            }
                            GameClient.game_client_.conquer_system_.getMyFormation().cards_[0].fight_ability_ = zhanli10;
                            GameClient.game_client_.conquer_system_.getMyFormation().cards_.Sort(delegate (SConquerCardInfo l, SConquerCardInfo r) 
                            {
                                return r.fight_ability_.CompareTo(l.fight_ability_);
                            });
                        }
                    }
                    break;
                }
            }
            // Show(0) rebuilds the view on the unfiltered tab, whichever tab supplied the
            // candidates.
            Show(0);
        }
    }
}

/// <summary>
/// Tab widget in the roster's type bar, whose id is the tab index the owner passes to Show.
/// </summary>
public class ConquerSelectHeroTypeBtn
{
    private GameObject m_btn;
    private UISprite Sprite_BG;
    private UILabel Label_0;
    private UILabel Label_1;
    public int id;
    private bool bSelect;
    public ConquerSelectHeroTypeBtn(GameObject go, int id, IConquerSys callBack)
    {
        m_btn = go;
        this.id = id;
        bSelect = false;
        Sprite_BG = TGCommonFunc.GetComponentByName<UISprite>(m_btn, "Sprite");
        Label_0 = TGCommonFunc.GetComponentByName<UILabel>(m_btn, "Label_0");
        Label_1 = TGCommonFunc.GetComponentByName<UILabel>(m_btn, "Label_1");

        TGCommonFunc.AddBtnMsg(Sprite_BG.gameObject, delegate (GameObject g)
        {
            // Also passes bSelect, so the owner can tell whether the clicked tab was already
            // selected.
            callBack.ConquerSelectChangeTab(this.id, bSelect);
        }, UIButtonMsg.Trigger.OnClick, AudioType.OK);
    }

    /// <summary>
    /// A selected tab and an unselected tab differ by background sprite and by which of the two
    /// labels is visible. bSelect records the state for the click callback.
    /// </summary>
    public void Select(bool select)
    {
        Sprite_BG.spriteName = select ? "momentum_20" : "momentum_19";

        if (select)
        {
            Label_0.gameObject.SetActive(true);
            Label_1.gameObject.SetActive(false);
            bSelect = true;
        }
        else
        {
            Label_0.gameObject.SetActive(false);
            Label_1.gameObject.SetActive(true);
            bSelect = false;
        }
    }

    /// <summary>
    /// Drops references only; the tab GameObject is part of the screen's prefab.
    /// </summary>
    public void Destroy()
    {
        m_btn = null;
        Sprite_BG = null;
        Label_0 = null;
        Label_1 = null;
    }
}

/// <summary>
/// Roster entry for one active card. Its click reports its index to the owner, and its markers show
/// whether the card is on battle, selected, or a candidate for the held slot.
/// </summary>
public class ConquerSelectHeroInfoUI
{
    public GameObject m_root;
    private GameObject m_infoGo;
    private GameObject m_stateGo;

    GameObject Hero_OnBattle;
    GameObject Hero_Up;
    GameObject Selected;
    private NormalCardHeadUI m_cardHead;
    private IConquerSelectEmbattleUI m_callBack;
    public int id_;
    public int card_sid_;
    public ConquerSelectHeroInfoUI(GameObject go, int id, IConquerSelectEmbattleUI callBack)
    {
        m_callBack = callBack;
        m_root = go;
        id_ = id;
        m_infoGo = TGCommonFunc.GetGameObjectByName(m_root, "Info");
        m_stateGo = TGCommonFunc.GetGameObjectByName(m_root, "State");

        Hero_OnBattle = TGCommonFunc.GetGameObjectByName(m_stateGo, "Hero_OnBattle");
        Selected = TGCommonFunc.GetGameObjectByName(m_stateGo, "Selected");
        Hero_Up = TGCommonFunc.GetGameObjectByName(m_stateGo, "Hero_Up");

        m_cardHead = new NormalCardHeadUI(m_root);

        TGCommonFunc.AddBtnMsg(m_root,
            delegate(GameObject senderObj)
            {
                m_callBack.ClickConquerSelectHero(id_);
            }, UIButtonMsg.Trigger.OnClick, AudioType.OK);
    }

    /// <summary>
    /// Shows the card head, clears all markers and stores the card id. It then turns on the
    /// on-battle marker if that id already appears in the formation. Null data leaves the entry
    /// unchanged.
    /// </summary>
    public void SetData(NormalCardHeadData data)
    {
        if (data == null)
            return;
        m_cardHead.SetData(data, true);
        Hero_OnBattle.SetActive(false);
        Selected.SetActive(false);
        Hero_Up.SetActive(false);
        card_sid_ = data.Id;

        for (int i = 0; i < GameClient.game_client_.conquer_system_.getMyFormation().cards_.Count; i++)
        {
            if(data.Id == GameClient.game_client_.conquer_system_.getMyFormation().cards_[i].card_sid_)
            {
                Hero_OnBattle.SetActive(true);
                break;
            }
        }
    }
    public void SetHero_OnBattle(bool bo)
    {
        Hero_OnBattle.SetActive(bo);
    }
    public void SetSelected(bool bo)
    {
        Selected.SetActive(bo);
    }
    public void SetHero_Up(bool bo)
    {
        Hero_Up.SetActive(bo);
    }
    /// <summary>
    /// Uses activeInHierarchy, so it reads false whenever the entry or any parent is inactive, not
    /// only when the marker itself is off.
    /// </summary>
    public bool GetHero_OnBattleActive()
    {
        return Hero_OnBattle.activeInHierarchy;
    }
    public bool GetSelectedActive()
    {
        return Selected.activeInHierarchy;
    }
    public bool GetHero_UpActive()
    {
        return Hero_Up.activeInHierarchy;
    }

    /// <summary>
    /// Destroys the entry's GameObject; Show calls this on each old entry before rebuilding.
    /// </summary>
    public void Destroy()
    {
        m_infoGo = null;
        m_stateGo = null;
        Hero_OnBattle = null;
        Hero_Up = null;
        Selected = null;
        m_cardHead = null;
        m_callBack = null;
        if (m_root != null)
        {
            UnityEngine.Object.Destroy(m_root);
            m_root = null;
        }
    }
}

/// <summary>
/// Widget for one formation slot, whose index equals the slot's index in cards_.
/// </summary>
public class ConquerSelectHeroInfoEmbattleUI
{
    public GameObject m_root;
    private GameObject m_infoGo;
    private GameObject m_stateGo;

    GameObject Slot_Out;
    GameObject Selected;
    GameObject Slot_Switch;

    private NormalCardHeadUI m_cardHead;
    private IConquerSelectEmbattleUI m_callBack;
    public int id_;

    public ConquerSelectHeroInfoEmbattleUI(GameObject go, int id, IConquerSelectEmbattleUI callBack)
    {
        m_callBack = callBack;
        m_root = go;
        id_ = id;
        m_infoGo = TGCommonFunc.GetGameObjectByName(m_root, "Info");
        m_stateGo = TGCommonFunc.GetGameObjectByName(m_root, "State");

        Slot_Out = TGCommonFunc.GetGameObjectByName(m_stateGo, "Slot_Out");
        Selected = TGCommonFunc.GetGameObjectByName(m_stateGo, "Selected");
        Slot_Switch = TGCommonFunc.GetGameObjectByName(m_stateGo, "Slot_Switch");

        m_cardHead = new NormalCardHeadUI(m_root);

        TGCommonFunc.AddBtnMsg(m_root,
            delegate(GameObject senderObj)
            {
                m_callBack.ConquerSelectHeroInfoEmbattle(id_);
            }, UIButtonMsg.Trigger.OnClick, AudioType.OK);
    }
    
    /// <summary>
    /// Builds head data from the card's static data plus the star, rank and level stored in the
    /// formation entry, so the slot shows the formation's snapshot. All slot markers are then
    /// cleared. Null data leaves the slot unchanged.
    /// </summary>
    public void SetData(SConquerCardInfo data)
    {
        if (data == null)
            return;

        GameClient.SCardData card_data = GameClient.game_client_.getCardData(data.card_sid_);
        NormalCardHeadData cardHeadData = PubMethod.GetNormalCardHeadData(card_data, (int)data.star_, data.rank_, (int)data.level_, false);


        m_cardHead.SetData(cardHeadData, true);

        SetSlot_Out(false);
        SetSelected(false);
        SetSlot_Switch(false);
    }

    public void SetSlot_Out(bool bo)
    {
        Slot_Out.SetActive(bo);
    }
    public void SetSelected(bool bo)
    {
        Selected.SetActive(bo);
    }
    public void SetSlot_Switch(bool bo)
    {
        Slot_Switch.SetActive(bo);
    }
    /// <summary>
    /// These getters also use activeInHierarchy, so a hidden slot reads false for every marker.
    /// </summary>
    public bool GetSlot_OutActive()
    {
        return Slot_Out.activeInHierarchy;
    }
    public bool GetSelectedActive()
    {
        return Selected.activeInHierarchy;
    }
    public bool GetSlot_SwitchActive()
    {
        return Slot_Switch.activeInHierarchy;
    }
    public void Destroy()
    {
        m_root = null;
        m_infoGo = null;
        m_stateGo = null;

        Slot_Out = null;
        Selected = null;
        Slot_Switch = null;
        m_cardHead = null;
        m_callBack = null;
        if (m_root != null)
        {
            UnityEngine.Object.Destroy(m_root);
            m_root = null;
        }
    }
}
