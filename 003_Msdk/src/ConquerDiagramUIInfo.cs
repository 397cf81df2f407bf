/*
 * Drives a tournament bracket panel with two views: a bracket of numbered player slots with replay
 * buttons and winner highlight lines under Obj_1, and a personal battle list with win, loss and
 * score totals under Obj_0. The constructor resolves every child widget by name once and wires the
 * seven replay buttons and the two page buttons. SetInfo, SetInfoDiagram_Review and
 * SetInfoMyDiagram_Review then read the shared GameClient.game_client_.conquer_system_ state and
 * toggle which view and which bracket pieces are visible. SetInfo also starts a one-second repeat
 * timer that counts down the prepare time and calls SetInfo again when it reaches zero. Replay
 * buttons carry a record id in their GameObject name, which Movie reads on click, and Destroy
 * drops every reference and destroys the panel root.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Collections;

public class ConquerDiagramUIInfo
{
    /// <summary>
    /// Id of the repeating countdown timer from TimerHelper.SetRepeatTimer; -1 means none is
    /// running, and every place that kills it either resets it to -1 or replaces it with a new id
    /// at once.
    /// </summary>
    private int m_DiagramUI_MatchTimeTimeId = - 1;
    //是否可以点击
    private bool canClick = false;
    /// <summary>
    /// Handed to each DiagramPlayerInfo at construction and to each ConquerFightInfo built for the
    /// battle list.
    /// </summary>
    private IConquerSys m_callBack;

    public GameObject gameObject;
    private GameObject Sprite_TitleBG;
    private GameObject Label_Title_0;
    private GameObject Label_Title_1;
    private GameObject Label_Title_2;
    private GameObject Label_Title_3;
    private UILabel Label_Time;
    private GameObject Sprite_TimeBG;
    private GameObject Btn_Page_0;
    private GameObject Btn_Page_1;
    private GameObject Obj_0;
    private UILabel Label_ZhanKuang;
    private UILabel Label_JiFen;
    private UILabel Label_PaiMing;
    private GameObject FightList;
    private UIGrid FightList_UIGrid;
    /// <summary>
    /// Wrappers for the fight items instanced under FightList; cleared and refilled by
    /// SetInfoMyDiagram_Review.
    /// </summary>
    private List<ConquerFightInfo> m_ConquerFightInfoList;
    private GameObject Obj_1;
    private GameObject Obj_HeroList;
    /// <summary>
    /// One entry per child of Obj_HeroList, looked up as HeroInfo_0, HeroInfo_1 and so on; the same
    /// index is the bracket slot used by DiagramPlayerInfoList and SetDiagramPlayerInfo.
    /// </summary>
    private List<GameObject> HeroList;
    private GameObject Sprite_TitleVS;
    private GameObject Sprite_GuanJun;
    private GameObject Obj_Xian;
    /// <summary>
    /// The seven replay buttons: 0-3 for the first-round matches in clasli_4_, 4-5 for clasli_2_
    /// and 6 for the final. Each button's name holds its battle record id, or "**" when none is
    /// available.
    /// </summary>
    private List<GameObject> Btn_CheckList;
    /// <summary>
    /// Ten highlight lines under Obj_Xian: 0-7 follow the eight first-round slots and 8-9 the two
    /// second-round winner slots; a line is lit when the player in that slot won.
    /// </summary>
    private List<GameObject> Sprite_Yellow_List;
    private List<DiagramPlayerInfo> DiagramPlayerInfoList;

    public ConquerDiagramUIInfo(GameObject panel, IConquerSys callBack)
    {
        gameObject = panel;
        m_callBack = callBack;
        HeroList = new List<GameObject>();
        DiagramPlayerInfoList = new List<DiagramPlayerInfo>();
        Btn_CheckList = new List<GameObject>();
        Sprite_Yellow_List = new List<GameObject>();
        m_ConquerFightInfoList = new List<ConquerFightInfo>();
        Sprite_TitleBG = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_TitleBG");
        Label_Title_0 = TGCommonFunc.GetGameObjectByName(Sprite_TitleBG, "Label_Title_0");
        Label_Title_1 = TGCommonFunc.GetGameObjectByName(Sprite_TitleBG, "Label_Title_1");
        Label_Title_2 = TGCommonFunc.GetGameObjectByName(Sprite_TitleBG, "Label_Title_2");
        Label_Title_3 = TGCommonFunc.GetGameObjectByName(Sprite_TitleBG, "Label_Title_3");
        Label_Time = TGCommonFunc.GetComponentByName<UILabel>(Sprite_TitleBG, "Label_Time");
        Sprite_TimeBG = TGCommonFunc.GetGameObjectByName(Sprite_TitleBG, "Sprite_TimeBG");
        Btn_Page_0 = TGCommonFunc.GetGameObjectByName(Sprite_TitleBG, "Btn_Page_0");
        Btn_Page_1 = TGCommonFunc.GetGameObjectByName(Sprite_TitleBG, "Btn_Page_1");
        Obj_0 = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_0");
        Label_ZhanKuang = TGCommonFunc.GetComponentByName<UILabel>(Obj_0, "Label_ZhanKuang");
        Label_JiFen = TGCommonFunc.GetComponentByName<UILabel>(Obj_0, "Label_JiFen");
        Label_PaiMing = TGCommonFunc.GetComponentByName<UILabel>(Obj_0, "Label_PaiMing");
        FightList = TGCommonFunc.GetGameObjectByName(Obj_0, "FightList");
        FightList_UIGrid = TGCommonFunc.GetComponentByName<UIGrid>(Obj_0, "FightList");
        Obj_1 = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_1");
        Obj_HeroList = TGCommonFunc.GetGameObjectByName(Obj_1, "Obj_HeroList");
        // The slot count follows the prefab: one hero widget and one DiagramPlayerInfo per child
        // of Obj_HeroList, and the loop expects those children to be named HeroInfo_0 up to count
        // minus one.
        for (int i = 0; i < Obj_HeroList.transform.childCount; i++)
        {
            HeroList.Add(TGCommonFunc.GetGameObjectByName(Obj_HeroList, string.Format("HeroInfo_{0}", i)));
            DiagramPlayerInfoList.Add(new DiagramPlayerInfo(HeroList[i], i, m_callBack));
        }
        Sprite_TitleVS = TGCommonFunc.GetGameObjectByName(Obj_1, "Sprite_TitleVS");
        Sprite_GuanJun = TGCommonFunc.GetGameObjectByName(Obj_1, "Sprite_GuanJun");
        Obj_Xian = TGCommonFunc.GetGameObjectByName(Obj_1, "Obj_Xian");
        // Fixed count of seven; the button indexes 0-6 used by the fill methods rely on it.
        // Clicking any of them calls Movie with that button.
        for (int i = 0; i < 7; i++)
        {
            Btn_CheckList.Add(TGCommonFunc.GetGameObjectByName(Obj_1, string.Format("Btn_Check_{0}", i)));
            TGCommonFunc.AddBtnMsg(Btn_CheckList[i], Movie, UIButtonMsg.Trigger.OnClick);
        }
        for (int i = 0; i < 10; i++)
        {
            Sprite_Yellow_List.Add(TGCommonFunc.GetGameObjectByName(Obj_Xian, string.Format("Sprite_Yellow_{0}", i)));
        }
        TGCommonFunc.AddBtnMsg(Btn_Page_0, OnClickMyDiagram);
        TGCommonFunc.AddBtnMsg(Btn_Page_1, OnClickDiagram);
    }
    /// <summary>
    /// Shows the live bracket view. Returns with no change until peak_info_ exists; otherwise hides
    /// the page buttons, shows the countdown, applies the layout for the current round, fills the
    /// slots with the round_ gates, and finally shows Obj_1 in place of Obj_0.
    /// </summary>
    public void SetInfo()
    {
        if (GameClient.game_client_.conquer_system_.peak_info_ == null)
            return;

        // Both bracket views enable clicking; the flag is forwarded to every slot through
        // SetPlayerInfo.
        canClick = true;
        Btn_Page_0.SetActive(false);
        Btn_Page_1.SetActive(false);
        Label_Title_3.SetActive(false);
        Sprite_TimeBG.SetActive(true);
        //剩余时长秒数
        if (partyOverTime_Diagram > 0)
        {
            // Kill any previous countdown before starting a new one, so repeated SetInfo calls
            // never leave two timers writing Label_Time.
            if (m_DiagramUI_MatchTimeTimeId != -1)
            {
                TimerHelper.KillTimer(m_DiagramUI_MatchTimeTimeId);
            }
            m_DiagramUI_MatchTimeTimeId = TimerHelper.SetRepeatTimer(RefreshMatchTime_Diagram, 1);
        }
        else
        {
            // No time left: stop the timer and blank the label.
            TimerHelper.KillTimer(m_DiagramUI_MatchTimeTimeId);
            m_DiagramUI_MatchTimeTimeId = -1;
            Label_Time.text = string.Empty;
        }
        // ROUND_4 layout: slots 0-7 shown and any later slots hidden, with no lines, no champion
        // sprite and no replay buttons.
        if (GameClient.game_client_.conquer_system_.peak_info_.round_ == EConquerRound.ROUND_4)
        {
            Label_Title_0.SetActive(true);
            Label_Title_1.SetActive(false);
            Label_Title_2.SetActive(false);
            for (int i = 0; i < Sprite_Yellow_List.Count; i++)
            {
                Sprite_Yellow_List[i].SetActive(false);
            }
            Obj_Xian.SetActive(false);
            Sprite_TitleVS.SetActive(true);
            Sprite_GuanJun.SetActive(false);
            for (int i = 0; i < Btn_CheckList.Count; i++)
            {
                Btn_CheckList[i].SetActive(false);
            }
            for (int i = 0; i < HeroList.Count; i++)
            {
                if (i < 8)
                {
                    HeroList[i].SetActive(true);
                }
                else
                {
                    HeroList[i].SetActive(false);
                }
            }
        }
        else if (GameClient.game_client_.conquer_system_.peak_info_.round_ == EConquerRound.ROUND_2)
        {
            // ROUND_2 layout: slots 0-9 and the lines are shown, replay buttons 0-3 only, no
            // champion sprite.
            Label_Title_0.SetActive(false);
            Label_Title_1.SetActive(true);
            Label_Title_2.SetActive(false);
            Obj_Xian.SetActive(true);
            Sprite_TitleVS.SetActive(true);
            Sprite_GuanJun.SetActive(false);
            for (int i = 0; i < Sprite_Yellow_List.Count; i++)
            {
                Sprite_Yellow_List[i].SetActive(false);
            }
            for (int i = 0; i < Btn_CheckList.Count; i++)
            {
                if (i < 4)
                {
                    Btn_CheckList[i].SetActive(true);
                }
                else
                {
                    Btn_CheckList[i].SetActive(false);
                }
            }
            for (int i = 0; i < HeroList.Count; i++)
            {
                if (i < 10)
                {
                    HeroList[i].SetActive(true);
                }
                else
                {
                    HeroList[i].SetActive(false);
                }
            }
        }
        else
        {
            Label_Title_0.SetActive(false);
            Label_Title_1.SetActive(false);
            Label_Title_2.SetActive(true);
            Obj_Xian.SetActive(true);
            Sprite_TitleVS.SetActive(true);
            Sprite_GuanJun.SetActive(true);
            for (int i = 0; i < Sprite_Yellow_List.Count; i++)
            {
                if (i < 8)
                {
                    Sprite_Yellow_List[i].SetActive(false);
                }
                else
                {
                    Sprite_Yellow_List[i].SetActive(true);
                }
            }
            for (int i = 0; i < Btn_CheckList.Count; i++)
            {
                Btn_CheckList[i].SetActive(true);
            }
            // With no champion id yet, the final's replay button 6 is hidden.
            if (GameClient.game_client_.conquer_system_.peak_info_.top1_ <= 0)
            {
                Btn_CheckList[6].SetActive(false);
            }
            for (int i = 0; i < HeroList.Count; i++)
            {
                HeroList[i].SetActive(true);
            }
        }
        //按钮赋值
        for (int i = 0; i < Btn_CheckList.Count; i++)
        {
            // Reset every replay button to hidden with the "**" placeholder name. This overrides
            // the per-round choices above, so in this view a button ends up visible only if
            // SetDiagramPlayerInfoList finds a record id for it.
            Btn_CheckList[i].SetActive(false);
            Btn_CheckList[i].name = "**";
        }
        // Filled after the layout, so slot contents and lines from the data replace the defaults
        // set above.
        SetDiagramPlayerInfoList();
        Obj_0.SetActive(false);
        Obj_1.SetActive(true);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Shows the bracket as a review: the same round layouts as SetInfo, but with the countdown
    /// stopped and hidden, Btn_Page_0 offered, and the slots filled without the round_ gates.
    /// Unlike SetInfo, the replay buttons are not reset first, so buttons the data does not touch
    /// keep their round-layout state.
    /// </summary>
    public void SetInfoDiagram_Review()
    {
        if (GameClient.game_client_.conquer_system_.peak_info_ == null)
            return;

        canClick = true;
        // Btn_Page_0 leads to the personal battle list and is offered only when there is at least
        // one elimination battle.
        Btn_Page_0.SetActive(GameClient.game_client_.conquer_system_.getElimBattles().Count > 0 ? true : false);
        Btn_Page_1.SetActive(false);

        Label_Title_3.SetActive(false);
        Sprite_TimeBG.SetActive(false);
        Label_Time.text = string.Empty;
        // The review has no countdown, so any running timer is stopped here.
        TimerHelper.KillTimer(m_DiagramUI_MatchTimeTimeId);
        m_DiagramUI_MatchTimeTimeId = -1;

        if (GameClient.game_client_.conquer_system_.peak_info_.round_ == EConquerRound.ROUND_4)
        {
            Label_Title_0.SetActive(true);
            Label_Title_1.SetActive(false);
            Label_Title_2.SetActive(false);
            Obj_Xian.SetActive(false);
            Sprite_TitleVS.SetActive(true);
            Sprite_GuanJun.SetActive(false);
            for (int i = 0; i < Sprite_Yellow_List.Count; i++)
            {
                Sprite_Yellow_List[i].SetActive(false);
            }
            for (int i = 0; i < Btn_CheckList.Count; i++)
            {
                Btn_CheckList[i].SetActive(false);
            }
            for (int i = 0; i < HeroList.Count; i++)
            {
                if (i < 8)
                {
                    HeroList[i].SetActive(true);
                }
                else
                {
                    HeroList[i].SetActive(false);
                }
            }
        }
        else if (GameClient.game_client_.conquer_system_.peak_info_.round_ == EConquerRound.ROUND_2)
        {
            Label_Title_0.SetActive(false);
            Label_Title_1.SetActive(true);
            Label_Title_2.SetActive(false);
            Obj_Xian.SetActive(true);
            Sprite_TitleVS.SetActive(true);
            Sprite_GuanJun.SetActive(false);
            for (int i = 0; i < Sprite_Yellow_List.Count; i++)
            {
                Sprite_Yellow_List[i].SetActive(false);
            }
            for (int i = 0; i < Btn_CheckList.Count; i++)
            {
                if (i < 4)
                {
                    Btn_CheckList[i].SetActive(true);
                }
                else
                {
                    Btn_CheckList[i].SetActive(false);
                }
            }
            for (int i = 0; i < HeroList.Count; i++)
            {
                if (i < 10)
                {
                    HeroList[i].SetActive(true);
                }
                else
                {
                    HeroList[i].SetActive(false);
                }
            }
        }
        else
        {
            Label_Title_0.SetActive(false);
            Label_Title_1.SetActive(false);
            Label_Title_2.SetActive(true);
            Obj_Xian.SetActive(true);
            Sprite_TitleVS.SetActive(true);
            Sprite_GuanJun.SetActive(true);
            for (int i = 0; i < Sprite_Yellow_List.Count; i++)
            {
                if (i < 8)
                {
                    Sprite_Yellow_List[i].SetActive(false);
                }
                else
                {
                    Sprite_Yellow_List[i].SetActive(true);
                }
            }
            for (int i = 0; i < Btn_CheckList.Count; i++)
            {
                Btn_CheckList[i].SetActive(true);
            }
            if (GameClient.game_client_.conquer_system_.peak_info_.top1_ <= 0)
            {
                Btn_CheckList[6].SetActive(false);
            }
            for (int i = 0; i < HeroList.Count; i++)
            {
                HeroList[i].SetActive(true);
            }
        }
        SetDiagramPlayerInfoList_0();
        Obj_0.SetActive(false);
        Obj_1.SetActive(true);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Fills one bracket slot. A player is shown only if id is positive and found in
    /// peak_info_.conquerors_. The status is WIN when id equals winnerId, LOSE otherwise, and
    /// DEFAULT when winnerId is not positive. Example: id 5 with winner 5 gives WIN, winner 7 gives
    /// LOSE, winner 0 gives DEFAULT. Out-of-range indexes are ignored, and an empty or unknown id
    /// clears the slot.
    /// </summary>
    private void SetDiagramPlayerInfo(long id, long winnerId, int index)
    {
        if (index >= 0 && index < DiagramPlayerInfoList.Count)
        {
            if (id > 0)
            {
                if (GameClient.game_client_.conquer_system_.peak_info_.conquerors_.ContainsKey(id))
                {
                    EConquerUnitStatus status = id == winnerId ? EConquerUnitStatus.EUS_WIN : EConquerUnitStatus.EUS_LOSE;
                    if (winnerId <= 0)
                    {
                        status = EConquerUnitStatus.EUS_DEFAULT;
                    }
                    DiagramPlayerInfoList[index].SetPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.conquerors_[id], status,canClick);
                }
                else
                {
                    DiagramPlayerInfoList[index].SetPlayerInfo(null, EConquerUnitStatus.EUS_DEFAULT,canClick);
                }
            }
            else
            {
                DiagramPlayerInfoList[index].SetPlayerInfo(null, EConquerUnitStatus.EUS_DEFAULT,canClick);
            }
        }
    }
    /// <summary>
    /// Lights a line only when id is a real player (positive) equal to the match winner. Passing
    /// -1, -1 always hides it, which the bye handling relies on. Out-of-range indexes are ignored.
    /// </summary>
    private void SetYellowListInfo(long id, long winnerId, int index)
    {
        if (index >= 0 && index < Sprite_Yellow_List.Count)
        {
            Sprite_Yellow_List[index].SetActive(id > 0 && id == winnerId);
        }
    }
    private void SetDiagramPlayerInfoList()
    {

        if (GameClient.game_client_.conquer_system_.peak_info_.clasli_4_ != null && GameClient.game_client_.conquer_system_.peak_info_.clasli_4_.Count != 0 && GameClient.game_client_.conquer_system_.round_ >= 11)
        {
            for (int i = 0; i < GameClient.game_client_.conquer_system_.peak_info_.clasli_4_.Count; i++)
            {
                // A non-empty record id makes the button visible and stores the id in its name for
                // Movie; otherwise the placeholder leads Movie to show a message.
                if (!string.IsNullOrEmpty(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].record_id_))
                {
                    Btn_CheckList[i].SetActive(true);
                    Btn_CheckList[i].name = GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].record_id_;
                }
                else
                {
                    Btn_CheckList[i].SetActive(false);
                    Btn_CheckList[i].name = "**";
                }
                // Both players of a match share its winner id, so one gets WIN and the other LOSE,
                // or both DEFAULT while undecided. Example: match 2 writes slots 4 and 5.
                SetDiagramPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].conquerorID_1_, GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].winner_id_, i * 2);
                SetDiagramPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].conquerorID_2_, GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].winner_id_, i * 2 + 1);
                SetYellowListInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].conquerorID_1_, GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].winner_id_, i * 2);
                SetYellowListInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].conquerorID_2_, GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].winner_id_, i * 2 + 1);
            }
        }
        if (GameClient.game_client_.conquer_system_.peak_info_.clasli_2_ != null && GameClient.game_client_.conquer_system_.peak_info_.clasli_2_.Count != 0 && GameClient.game_client_.conquer_system_.round_ >= 12)
        {
            for (int i = 0; i < GameClient.game_client_.conquer_system_.peak_info_.clasli_2_.Count; i++)
            {
                if (!string.IsNullOrEmpty(GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].record_id_))
                {
                    Btn_CheckList[i + 4].SetActive(true);
                    Btn_CheckList[i + 4].name = GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].record_id_;
                }
                else
                {
                    Btn_CheckList[i + 4].SetActive(false);
                    Btn_CheckList[i + 4].name = "**";
                }
                SetDiagramPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_, GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_, 8 + i);
                SetYellowListInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_, GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_, 8 + i);
                //处理已胜出玩家的特效
                if (GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_ <= 0)
                {
                    if (GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].conquerorID_1_ <= 0)
                    {
                        //越边的人轮空情况
                        for (int j = 0; j < 2; j++)
                        {
                            SetYellowListInfo(-1, -1, j + i * 4);
                        }
                    }
                    else if (GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].conquerorID_2_ <= 0)
                    {
                        for (int j = 2; j < 4; j++)
                        {
                            SetYellowListInfo(-1, -1, j + i * 4);
                        }
                    }
                }
            }
        }
        // clasli_final_ is a single match, so there is no count check; only its replay button and
        // the champion slot are set.
        if (GameClient.game_client_.conquer_system_.peak_info_.clasli_final_ != null && GameClient.game_client_.conquer_system_.round_ >= 13)
        {
            if (!string.IsNullOrEmpty(GameClient.game_client_.conquer_system_.peak_info_.clasli_final_.record_id_))
            {
                Btn_CheckList[6].SetActive(true);
                Btn_CheckList[6].name = GameClient.game_client_.conquer_system_.peak_info_.clasli_final_.record_id_;
            }
            else
            {
                Btn_CheckList[6].SetActive(false);
                Btn_CheckList[6].name = "**";
            }
            // top1_ is passed as both id and winner, so a known champion shows in slot 10 with WIN
            // status, and a top1_ of 0 or less clears the slot.
            SetDiagramPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.top1_, GameClient.game_client_.conquer_system_.peak_info_.top1_, 10);
        }
    }
    /// <summary>
    /// Same slot, line and button mapping as SetDiagramPlayerInfoList, but without the round_
    /// thresholds, so every stage present in peak_info_ is drawn; used by the review view.
    /// </summary>
    private void SetDiagramPlayerInfoList_0()
    {
        if (GameClient.game_client_.conquer_system_.peak_info_.clasli_4_ != null && GameClient.game_client_.conquer_system_.peak_info_.clasli_4_.Count != 0)
        {
            for (int i = 0; i < GameClient.game_client_.conquer_system_.peak_info_.clasli_4_.Count; i++)
            {
                if (!string.IsNullOrEmpty(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].record_id_))
                {
                    Btn_CheckList[i].SetActive(true);
                    Btn_CheckList[i].name = GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].record_id_;
                }
                else
                {
                    Btn_CheckList[i].SetActive(false);
                    Btn_CheckList[i].name = "**";
                }
                SetDiagramPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].conquerorID_1_, GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].winner_id_, i * 2);
                SetDiagramPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].conquerorID_2_, GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].winner_id_, i * 2 + 1);
                SetYellowListInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].conquerorID_1_, GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].winner_id_, i * 2);
                SetYellowListInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].conquerorID_2_, GameClient.game_client_.conquer_system_.peak_info_.clasli_4_[i].winner_id_, i * 2 + 1);
            }
        }
        if (GameClient.game_client_.conquer_system_.peak_info_.clasli_2_ != null && GameClient.game_client_.conquer_system_.peak_info_.clasli_2_.Count != 0)
        {
            for (int i = 0; i < GameClient.game_client_.conquer_system_.peak_info_.clasli_2_.Count; i++)
            {
                if (!string.IsNullOrEmpty(GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].record_id_))
                {
                    Btn_CheckList[i + 4].SetActive(true);
                    Btn_CheckList[i + 4].name = GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].record_id_;
                }
                else
                {
                    Btn_CheckList[i + 4].SetActive(false);
                    Btn_CheckList[i + 4].name = "**";
                }
                SetDiagramPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_, GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_, 8 + i);
                SetYellowListInfo(GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_, GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_, 8 + i);
                //处理已胜出玩家的特效
                if (GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].winner_id_ <= 0)
                {
                    if (GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].conquerorID_1_ <= 0)
                    {
                        //越边的人轮空情况
                        for (int j = 0; j < 2; j++)
                        {
                            SetYellowListInfo(-1, -1, j + i * 4);
                        }
                    }
                    else if (GameClient.game_client_.conquer_system_.peak_info_.clasli_2_[i].conquerorID_2_ <= 0)
                    {
                        for (int j = 2; j < 4; j++)
                        {
                            SetYellowListInfo(-1, -1, j + i * 4);
                        }
                    }
                }
            }
        }
        if (GameClient.game_client_.conquer_system_.peak_info_.clasli_final_ != null)
        {
            if (!string.IsNullOrEmpty(GameClient.game_client_.conquer_system_.peak_info_.clasli_final_.record_id_))
            {
                Btn_CheckList[6].SetActive(true);
                Btn_CheckList[6].name = GameClient.game_client_.conquer_system_.peak_info_.clasli_final_.record_id_;
            }
            else
            {
                Btn_CheckList[6].SetActive(false);
                Btn_CheckList[6].name = "**";
            }
            SetDiagramPlayerInfo(GameClient.game_client_.conquer_system_.peak_info_.top1_, GameClient.game_client_.conquer_system_.peak_info_.top1_, 10);
        }
    }
    /// <summary>
    /// Shows the personal record view: the rank label, then, only during STAGE_ELIM or STAGE_PEAK,
    /// a rebuilt battle list with win, loss and score totals. In other stages only the titles, page
    /// buttons and rank label change, and the visibility of the panel and its two views is left as
    /// it was.
    /// </summary>
    public void SetInfoMyDiagram_Review()
    {
        Btn_Page_0.SetActive(false);
        Btn_Page_1.SetActive(true);
        Sprite_TimeBG.SetActive(false);
        Label_Time.text = string.Empty;
        Label_Title_0.SetActive(false);
        Label_Title_1.SetActive(false);
        Label_Title_2.SetActive(false);
        Label_Title_3.SetActive(true);
        Label_PaiMing.text = string.Format("[ffff00]排名:[-]{0}", GameClient.game_client_.conquer_system_.rank_info_.sort_index);
        if (GameClient.game_client_.conquer_system_.getStage() == EConquerStage.STAGE_ELIM ||
            GameClient.game_client_.conquer_system_.getStage() == EConquerStage.STAGE_PEAK)
        {
            // Clears the previous items. Object.Destroy is deferred until the end of the frame, so
            // childCount and GetChild(i) stay valid during this loop, while SetActive(false) hides
            // each item at once.
            for (int i = 0; i < FightList.transform.childCount; i++)
            {
                GameObject destroyGO = FightList.transform.GetChild(i).gameObject;
                destroyGO.SetActive(false);
                UnityEngine.Object.Destroy(FightList.transform.GetChild(i).gameObject);
            }
            int totalPoint = 0;
            int winCount = 0;
            int loseCount = 0;
            m_ConquerFightInfoList.Clear();
            // Peak battles are added first, then elimination battles, each walked from the last
            // index down so higher indexes come first in the list; the battle's own index i is
            // still passed to SetCardInfo.
            if (GameClient.game_client_.conquer_system_.getPeakBattles() != null &&
                GameClient.game_client_.conquer_system_.getPeakBattles().Count > 0)
            {
                for (int i = GameClient.game_client_.conquer_system_.getPeakBattles().Count - 1; i >= 0; i--)
                {
                    GameObject go = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysFighrItem", FightList);
                    ConquerFightInfo conquerFightInfo = new ConquerFightInfo(go, m_callBack);
                    conquerFightInfo.SetCardInfo(GameClient.game_client_.conquer_system_.getPeakBattles()[i], i);
                    m_ConquerFightInfoList.Add(conquerFightInfo);
                    // Only settled battles count. A WIN on unit1_ counts as a win and any other
                    // status as a loss, and the battle's score_ is added. Example: three settled
                    // battles where unit1_ won two, with scores 10, 5 and 8, give 2 wins, 1 loss
                    // and 23 points; unsettled battles are listed but not counted.
                    if (GameClient.game_client_.conquer_system_.getPeakBattles()[i].base_info_.status_ == EConquerBattleStatus.STATUS_SETTLED)
                    {
                        if (GameClient.game_client_.conquer_system_.getPeakBattles()[i].unit1_.status_ == EConquerUnitStatus.EUS_WIN)
                        {
                            winCount++;
                        }
                        else
                        {
                            loseCount++;
                        }
                        totalPoint += GameClient.game_client_.conquer_system_.getPeakBattles()[i].result_.score_;
                    }
                }
            }
            if (GameClient.game_client_.conquer_system_.getElimBattles() != null &&
                GameClient.game_client_.conquer_system_.getElimBattles().Count > 0)
            {
                for (int i = GameClient.game_client_.conquer_system_.getElimBattles().Count - 1; i >= 0; i--)
                {
                    GameObject go = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerSysFighrItem", FightList);
                    ConquerFightInfo conquerFightInfo = new ConquerFightInfo(go, m_callBack);
                    conquerFightInfo.SetCardInfo(GameClient.game_client_.conquer_system_.getElimBattles()[i], i);
                    m_ConquerFightInfoList.Add(conquerFightInfo);
                    if (GameClient.game_client_.conquer_system_.getElimBattles()[i].base_info_.status_ == EConquerBattleStatus.STATUS_SETTLED)
                    {
                        if (GameClient.game_client_.conquer_system_.getElimBattles()[i].unit1_.status_ == EConquerUnitStatus.EUS_WIN)
                        {
                            winCount++;
                        }
                        else
                        {
                            loseCount++;
                        }
                        totalPoint += GameClient.game_client_.conquer_system_.getElimBattles()[i].result_.score_;
                    }
                }
            }
            Label_ZhanKuang.text = string.Format("[ffff00]战况:[-]{0}胜{1}负", winCount, loseCount); ;
            Label_JiFen.text = string.Format("[ffff00]积分:[-]{0}", totalPoint);
            // The grid layout waits one frame in rePos so the destroyed items are gone and the new
            // ones are in place before Reposition. It runs on the EldaRaCore instance because this
            // class is not a MonoBehaviour and cannot start coroutines itself.
            EldaRaCore.GetIntance().StartCoroutine(rePos());
            Obj_0.SetActive(true);
            Obj_1.SetActive(false);
            gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Click handler for every replay button. The button's name is the record id set by the fill
    /// methods: a real id sends the requestBattleReplay command with that id, and the "**"
    /// placeholder shows a flash message instead.
    /// </summary>
    private void Movie(GameObject go)
    {
        if(go.name != "**")
            EldaRaCore.HandleGMCmd(string.Format("requestBattleReplay {0} {1}", 1, go.name));
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("无法查看战斗录像，请稍候再看");
        }
    }
    /// <summary>
    /// yield return 0 resumes on the next frame; the null check covers a FightList without a UIGrid
    /// or one cleared by Destroy.
    /// </summary>
    IEnumerator rePos()
    {
        yield return 0;
        if (FightList_UIGrid != null)
        {
            FightList_UIGrid.repositionNow = true;
            FightList_UIGrid.Reposition();
        }
    }
    #region 计时器
    /// <summary>
    /// For callers closing the panel: stops the countdown and marks no timer as running.
    /// </summary>
    public void KillTimer_Diagram()
    {
        TimerHelper.KillTimer(m_DiagramUI_MatchTimeTimeId);
        m_DiagramUI_MatchTimeTimeId = -1;
    }
    /// <summary>
    /// Tick of the one-second repeat timer started by SetInfo. At zero it stops itself and, if the
    /// panel is still showing, rebuilds the live view, where SetInfo sees no remaining time and
    /// clears the label. Execution continues below either way, so the label is then written from a
    /// remaining time of 0 and reads 00:00.
    /// </summary>
    private void RefreshMatchTime_Diagram()
    {
        //如果按照服务器下发时间倒计时已到0，则刷新赛区界面
        if (partyOverTime_Diagram <= 0)
        {
            TimerHelper.KillTimer(m_DiagramUI_MatchTimeTimeId);
            m_DiagramUI_MatchTimeTimeId = -1;
            if (gameObject.activeInHierarchy)
            {
                SetInfo();
            }
        }
        TimeSpan SendTime = TimeSpan.FromSeconds(partyOverTime_Diagram);
        // Only the Minutes and Seconds parts are shown, so whole hours are dropped: 3725 seconds
        // shows as 02:05.
        Label_Time.text = string.Format("{0}:{1}", SendTime.Minutes.ToString("00"), SendTime.Seconds.ToString("00"));
    }
    /// <summary>
    /// Seconds left in the prepare phase, recomputed on every read. Using the epoch converted to
    /// local time makes ts roughly the current Unix time in seconds; the time elapsed since the
    /// server's time_stamp_ is taken off remain_time_, and the result is clamped at 0. Example:
    /// remain_time_ 300, time_stamp_ 1000 and a current time of 1120 give 300 - 120 = 180.
    /// </summary>
    private long partyOverTime_Diagram
    {
        get
        {
            //sec
            TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            long timer = GameClient.game_client_.conquer_system_.getPrepareTime().remain_time_ - ((long)ts.TotalSeconds - GameClient.game_client_.conquer_system_.getPrepareTime().time_stamp_);
            return timer < 0 ? 0 : timer;
        }
    }
    #endregion
    /// <summary>
    /// Btn_Page_0 switches from the bracket to the personal battle list.
    /// </summary>
    private void OnClickMyDiagram(GameObject go)
    {
        SetInfoMyDiagram_Review();
    }
    /// <summary>
    /// Btn_Page_1 switches from the personal list back to the bracket review.
    /// </summary>
    private void OnClickDiagram(GameObject go)
    {
        SetInfoDiagram_Review();
    }

    /// <summary>
    /// Tears the panel down: drops the widget references, calls Destroy on every DiagramPlayerInfo
    /// and destroys the root GameObject. After this the instance cannot be shown again, since its
    /// lists and widgets are null.
    /// </summary>
    public void Destroy()
    {
        m_callBack = null;

        Sprite_TitleBG = null;
        Label_Title_0 = null;
        Label_Title_1 = null;
        Label_Title_2 = null;
        Label_Title_3 = null;
        Label_Time = null;
        Sprite_TimeBG = null;
        Btn_Page_0 = null;
        Btn_Page_1 = null;
        Obj_0 = null;
        Label_ZhanKuang = null;
        Label_JiFen = null;
        Label_PaiMing = null;
        FightList = null;
        FightList_UIGrid = null;
        Obj_1 = null;
        Obj_HeroList = null;
        Sprite_TitleVS = null;
        Sprite_GuanJun = null;
        Obj_Xian = null;

        if (HeroList != null)
        {
            for (int i = 0; i < HeroList.Count; i++)
            {
                HeroList[i] = null;
            }

            HeroList.Clear();
            HeroList = null;
        }

        if (Btn_CheckList != null)
        {
            for (int i = 0; i < Btn_CheckList.Count; i++)
            {
                Btn_CheckList[i] = null;
            }

            Btn_CheckList.Clear();
            Btn_CheckList = null;
        }

        if (Sprite_Yellow_List != null)
        {
            for (int i = 0; i < Sprite_Yellow_List.Count; i++)
            {
                Sprite_Yellow_List[i] = null;
            }

            Sprite_Yellow_List.Clear();
            Sprite_Yellow_List = null;
        }

        if (DiagramPlayerInfoList != null)
        {
            for (int i = 0; i < DiagramPlayerInfoList.Count; i++)
            {
                // Each slot wrapper gets its own Destroy before its reference is dropped.
                DiagramPlayerInfoList[i].Destroy();
                DiagramPlayerInfoList[i] = null;
            }

            DiagramPlayerInfoList.Clear();
            DiagramPlayerInfoList = null;
        }

        if (gameObject != null)
        {
            // Destroying the root also destroys its children, including the widgets whose
            // references were cleared above.
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
