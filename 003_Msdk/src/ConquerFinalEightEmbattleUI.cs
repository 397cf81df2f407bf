/*
 * Shows a final-eight formation screen in one of two modes. The first is the player's own
 * formation, with a live countdown and save and back buttons; the second is another conqueror's
 * formation, with name, level and a win/loss tally. The constructor instantiates the prefab under
 * the UI camera, builds one FinalHeroCardInfo per child of EmbattleList, and attaches a
 * drag-reorder component whose swaps go to IConquerSys.OnFEDragEquipFashion. Show picks the card
 * list for the mode and fills every slot. In own mode it also keeps a one-second repeating timer
 * on RefreshMatchTime, which reads partyOverTime and hides the save button when time runs out.
 * Button clicks are forwarded to IConquerSys, and Destroy tears down the cards, the prefab and the
 * timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

 public class ConquerFinalEightEmbattleUI
    {
        private IConquerSys m_callBack;

        /// <summary>
        /// Holds the id returned by TimerHelper.SetRepeatTimer for the countdown; it is set to -1
        /// after the countdown expires or Destroy runs.
        /// </summary>
        private int m_matchTimeTimeId;           //匹配时刻计时器ID

        /// <summary>
        /// Set by Show: true while the own formation is displayed. It is passed to the back handler
        /// so the owner knows which mode was closed.
        /// </summary>
        public bool bo_self = false;

        public GameObject gameObject;

        private UIButton m_Button_Back;                                  //返回按钮

        private GameObject Obj_self = null;
        private GameObject Obj_other = null;
        private GameObject rewardList = null;                               //奖励列表
        private List<FinalHeroCardInfo> FinalHeroCardInfoList;

        //战况值
        private UISprite Sprite_ShengLi_0;
        /// <summary>
        /// Together with Sprite_ShengLi_0 and Sprite_ShengLi_2, marks the results of the cards in
        /// slots 0, 3 and 6. Show resets all three before reading the statuses.
        /// </summary>
        private UISprite Sprite_ShengLi_1;
        private UISprite Sprite_ShengLi_2;
        
        private UILabel Label_Time = null;          //时间
        private GameObject Btn_0 = null;
        private GameObject Btn_1 = null;

        private UILabel Label_Name;
        private UILabel Label_Lv;
        private UILabel Label_State;
        private UILabel Label_Situation;


        private ReplaceKnockoutEmbattleList replaceFashion;                     //布阵拖动排序组件
        /// <summary>
        /// The prefab is searched by name for Obj_self (countdown, Btn_0 back, Btn_1 save),
        /// Obj_other (the other player's labels) and EmbattleList.
        /// </summary>
        public ConquerFinalEightEmbattleUI(IConquerSys callBack)
        {
            m_callBack = callBack;
            GameObject cameraObject = EldaRaCore.GetIntance().GetUICameraGO();
            gameObject = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerFinalEightEmbattleUI", cameraObject);

            m_Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");

            Obj_self = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_self");
            Obj_other = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_other");

            rewardList = TGCommonFunc.GetGameObjectByName(gameObject, "EmbattleList");

            Label_Time = TGCommonFunc.GetComponentByName<UILabel>(Obj_self, "Label_Time");
            Btn_0 = TGCommonFunc.GetGameObjectByName(Obj_self, "Btn_0");
            Btn_1 = TGCommonFunc.GetGameObjectByName(Obj_self, "Btn_1");
            Label_Name = TGCommonFunc.GetComponentByName<UILabel>(Obj_other, "Label_Name");
            Label_Lv = TGCommonFunc.GetComponentByName<UILabel>(Obj_other, "Label_Lv");
            Label_State = TGCommonFunc.GetComponentByName<UILabel>(Obj_other, "Label_State");
            Label_Situation = TGCommonFunc.GetComponentByName<UILabel>(Obj_other, "Label_Situation");
            Sprite_ShengLi_0 = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_ShengLi_0");
            Sprite_ShengLi_1 = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_ShengLi_1");
            Sprite_ShengLi_2 = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_ShengLi_3");

            replaceFashion = rewardList.AddComponent<ReplaceKnockoutEmbattleList>();
            // Drag swaps are reported to the owner as two slot indices. Single clicks on a card
            // are not forwarded on this screen.
            replaceFashion.ReplaceAction = new Action<int, int>(m_callBack.OnFEDragEquipFashion);
            replaceFashion.ClickAction = null;

            FinalHeroCardInfoList = new List<FinalHeroCardInfo>();
            //显示所有的卡牌信息
            for (int i = 0; i < rewardList.transform.childCount; i++)
            {
                GameObject panel = TGCommonFunc.GetGameObjectByName(rewardList, "HeroInfo_" + i);
                FinalHeroCardInfo card = new FinalHeroCardInfo(panel, i, callBack);
                FinalHeroCardInfoList.Add(card);
            }

            // Btn_0 and the top Button_Back both lead to OnBackBtn.
            TGCommonFunc.AddBtnMsg(Btn_0, OnBackBtn);
            TGCommonFunc.AddBtnMsg(Btn_1, OnSaveBtn);
            TGCommonFunc.AddBtnMsg(m_Button_Back.gameObject, OnBackBtn, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        }

        /// <summary>
        /// 是否开启卡牌可拖动
        /// </summary>
        /// <param name="enable"></param>
        public void EnableReplaceKnockoutEmbattleList(bool enable)
        {
            if (replaceFashion != null)
            {
                replaceFashion.enabled = enable;
            }
        }

        public void Show(bool self, ConquerorInfo conquerorInfo = null,ConquerFormation formation = null)
        {
            // After Destroy the root is null, so Show does nothing.
            if (gameObject == null)
            {
                return;
            }

            bo_self = self;

            // All three result marks are reset first, so marks from a previously shown formation
            // do not linger.
            Sprite_ShengLi_0.gameObject.SetActive(false);
            Sprite_ShengLi_1.gameObject.SetActive(false);
            Sprite_ShengLi_2.gameObject.SetActive(false);

            List<SConquerCardInfo> cards;
            if (self)
            {
                Obj_self.SetActive(true);
                Obj_other.SetActive(false);
                // Own mode ignores the conquerorInfo and formation arguments and reads the
                // player's current formation from the conquer system.
                cards = GameClient.game_client_.conquer_system_.getMyFormation().cards_;
                RefreshMatchTime();
                // Any earlier countdown is killed before a new one starts, so repeated Show calls
                // do not stack timers. RefreshMatchTime runs once first so the label is correct
                // before the first tick.
                if (m_matchTimeTimeId != -1)
                {
                    TimerHelper.KillTimer(m_matchTimeTimeId);
                }
                m_matchTimeTimeId = TimerHelper.SetRepeatTimer(RefreshMatchTime, 1f);
            }
            else
            {
                // Without both arguments, this mode returns before touching the screen and leaves
                // whatever it showed before.
                if (conquerorInfo == null || formation == null)
                {
                    return;
                }

                cards = formation.cards_;
              
                // The own-mode countdown stops while another player's formation is viewed.
                TimerHelper.KillTimer(m_matchTimeTimeId);
                Obj_self.SetActive(false);
                Obj_other.SetActive(true);
                Label_Name.text = conquerorInfo.playerName_;
                Label_Lv.text = "Lv." + conquerorInfo.player_level_;
                Label_State.text = "在线";
                // Placeholder tally; it is overwritten after the loop once wins and losses are
                // counted.
                Label_Situation.text = "战况:0胜0负";
            }

            // Only slots 0, 3 and 6 feed the tally. Status 0 hides that slot's mark, 1 counts a
            // win and shows momentum_16, and 2 counts a loss and shows momentum_17.
            int winnum = 0;
            int losenum = 0;
            for (int i = 0; i < FinalHeroCardInfoList.Count; i++)
            {
                if (i < cards.Count)
                {

                    if (i == 0)
                    {
                        if (cards[i].status_ == 0)
                        {
                            Sprite_ShengLi_0.gameObject.SetActive(false);
                        }
                        else
                        {
                            Sprite_ShengLi_0.gameObject.SetActive(true);
                            if (cards[i].status_ == 1)
                            {
                                winnum++;
                                Sprite_ShengLi_0.spriteName = "momentum_16";
                            }
                            else
                            {
                                losenum++;
                                Sprite_ShengLi_0.spriteName = "momentum_17";
                            }
                        }
                    }

                    if (i == 3)
                    {
                        if (cards[i].status_ == 0)
                        {
                            Sprite_ShengLi_1.gameObject.SetActive(false);
                        }
                        else
                        {
                            Sprite_ShengLi_1.gameObject.SetActive(true);
                            if (cards[i].status_ == 1)
                            {
                                winnum++;
                                Sprite_ShengLi_1.spriteName = "momentum_16";
                            }
                            else
                            {
                                losenum++;
                                Sprite_ShengLi_1.spriteName = "momentum_17";
                            }
                        }
                    }

                    // In slot 6 only status 2 counts as a loss. Any other nonzero value shows the
                    // mark with its previous sprite name and adds to neither count.
                    if (i == 6)
                    {
                        if (cards[i].status_ == 0)
                        {
                            Sprite_ShengLi_2.gameObject.SetActive(false);
                        }
                        else
                        {
                            Sprite_ShengLi_2.gameObject.SetActive(true);
                            if (cards[i].status_ == 1)
                            {
                                winnum++;
                                Sprite_ShengLi_2.spriteName = "momentum_16";
                            }
                            else if (cards[i].status_ == 2)
                            {
                                losenum++;
                                Sprite_ShengLi_2.spriteName = "momentum_17";
                            }
                        }
                    }



                    FinalHeroCardInfoList[i].gameObject.SetActive(true);
                    FinalHeroCardInfoList[i].SetCardInfo(cards[i],i);
                }
                else
                {
                    // Slots beyond the card list stay visible but are drawn empty, so the layout
                    // always shows every slot.
                    FinalHeroCardInfoList[i].gameObject.SetActive(true);
                    FinalHeroCardInfoList[i].SetCardInfo(null, i);
                }
            }

            if (!self)
            {
                // For example, statuses 1, 2 and 0 in slots 0, 3 and 6 give one win and one loss,
                // shown as 战况:1胜1负.
                Label_Situation.text = "战况:" + winnum + "胜" + losenum + "负";
            }

            gameObject.SetActive(true);
        }

        /// <summary>
        /// 刷新排行时间
        /// </summary>
        private void RefreshMatchTime()
        {
            // When time is up, the timer stops, the id is reset to -1 and the save button is
            // hidden. The label is still written and shows 00:00:00, because partyOverTime is
            // clamped to zero.
            if (partyOverTime <= 0)
            {
                TimerHelper.KillTimer(m_matchTimeTimeId);
                m_matchTimeTimeId = -1;
                Btn_1.SetActive(false);
            }
            TimeSpan spann = TimeSpan.FromSeconds(partyOverTime);
            // Only the hours component of the TimeSpan is printed, so days are not shown. 3500
            // seconds reads 00:58:20, while 90000 seconds (1 day and 1 hour) reads 01:00:00.
            Label_Time.text = string.Format("倒计时：{0}:{1}:{2}", spann.Hours.ToString("00"), spann.Minutes.ToString("00"), spann.Seconds.ToString("00"));
        }

        /// <summary>
        /// Seconds left to edit the formation: the conquer system's remain_time_ minus the seconds
        /// elapsed since its time_stamp_, clamped at zero. For example, remain_time_ 3600 with a
        /// time_stamp_ from 100 seconds ago gives 3500.
        /// </summary>
        public long partyOverTime
        {
            get
            {
                // Local now minus the Unix epoch converted to local time gives the current time in
                // Unix seconds, the same scale as time_stamp_.
                TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
                long timeInSec = GameClient.game_client_.conquer_system_.getEmbattleTime().remain_time_ - ((long)(ts.TotalSeconds) - GameClient.game_client_.conquer_system_.getEmbattleTime().time_stamp_);
                return timeInSec >= 0 ? timeInSec : 0;
            }
        }

        /// <summary>
        /// Each card destroys its own panel before the root prefab is destroyed, and the countdown
        /// is killed last with its id set to -1. After this, Show returns immediately.
        /// </summary>
        public void Destroy()
        {
            m_callBack = null;
            m_Button_Back = null;
            Obj_self = null;
            Obj_other = null;
            rewardList = null;
            Sprite_ShengLi_0 = null;
            Sprite_ShengLi_1 = null;
            Sprite_ShengLi_2 = null;
            Label_Time = null;
            Btn_0 = null;
            Btn_1 = null;
            Label_Name = null;
            Label_Lv = null;
            Label_State = null;
            Label_Situation = null;

            if (FinalHeroCardInfoList != null)
            {
                for (int i = 0; i < FinalHeroCardInfoList.Count; i++)
                {
                    if (FinalHeroCardInfoList[i] != null)
                    {
                        FinalHeroCardInfoList[i].Destroy();
                        FinalHeroCardInfoList[i] = null;
                    }
                }
                FinalHeroCardInfoList.Clear();
            }

            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
                gameObject = null;
            }

            TimerHelper.KillTimer(m_matchTimeTimeId);
            m_matchTimeTimeId = -1;
        }

        /// <summary>
        /// bo_self tells the owner whether the player's own formation or another player's was being
        /// viewed.
        /// </summary>
        private void OnBackBtn(GameObject go)
        {
            m_callBack.OnBackBtn_FinalEightEmbattle(bo_self);
        }

        private void OnSaveBtn(GameObject go)
        {
            // This class stores no pending order itself; reordering is reported only through the
            // drag callback.
            m_callBack.OnSaveEmbattleBtn();
        }


    }


    /// <summary>
    /// One formation slot. It shows a card head built from star, rank and level plus the card's
    /// fight ability, or the Normal placeholder when the slot is empty.
    /// </summary>
    public class FinalHeroCardInfo
    {
        private IConquerSys m_callBack;
        public GameObject gameObject;
        public int indexID;

        /// <summary>
        /// The card currently shown, or null for an empty slot. It is public so callers can read
        /// which card sits at indexID.
        /// </summary>
        public SConquerCardInfo ConquerCardData;
        private GameClient.SCardData cardData;

        private NormalCardHeadData m_data;          //卡牌头像数据
        private NormalCardHeadUI m_cardHead;        //卡牌头像

        private GameObject NormalCardHead = null;
        private GameObject normal = null;

        private UISprite Sprite_Type;                                   //武将背景
        private UILabel Label_ZhanLi = null;                 //战力

        public FinalHeroCardInfo(GameObject panel, int index, IConquerSys callBack)
        {
            gameObject = panel;
            m_callBack = callBack;
            indexID = index;
            NormalCardHead = TGCommonFunc.GetGameObjectByName(gameObject, "NormalCardHead");
            Sprite_Type = TGCommonFunc.GetComponentByName<UISprite>(panel, "Sprite_Type");
            Label_ZhanLi = TGCommonFunc.GetComponentByName<UILabel>(panel, "Label_ZhanLi");
            normal = TGCommonFunc.GetGameObjectByName(gameObject,"Normal");

            // The head view wraps the NormalCardHead child and is reused for every card shown in
            // this slot.
            m_cardHead = new NormalCardHeadUI(NormalCardHead);
        }

        public void SetCardInfo(SConquerCardInfo data,int id)
        {
            if (data != null)
            {
                NormalCardHead.SetActive(true);
                normal.SetActive(false);
                ConquerCardData = data;
                // Static card data is looked up by card_sid_ and combined with this instance's
                // star, rank and level into the head's display data.
                cardData = GameClient.game_client_.getCardData(ConquerCardData.card_sid_);
                m_data = PubMethod.GetNormalCardHeadData(cardData, (int)data.star_, data.rank_, (int)data.level_);
                m_cardHead.SetData(m_data);

                // The type background is hidden whether or not a card is present.
                Sprite_Type.gameObject.SetActive(false);

                Label_ZhanLi.text = data.fight_ability_.ToString();
            }
            else
            {
                ConquerCardData = null;
                NormalCardHead.SetActive(false);
                normal.SetActive(true);
                Sprite_Type.gameObject.SetActive(false);
                Label_ZhanLi.text = string.Empty;
            }
        }

        /// <summary>
        /// Destroys the slot's panel. The parent screen calls this for each slot before destroying
        /// its root.
        /// </summary>
        public void Destroy()
        {
            m_callBack = null;
            cardData = null;
            m_data = null;
            m_cardHead = null;
            NormalCardHead = null;
            Sprite_Type = null;
            Label_ZhanLi = null;
            if (ConquerCardData != null)
            {
                ConquerCardData = null;
            }

            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
                gameObject = null;
            }
        }
    }
