/*
 * Shows a knockout-stage formation screen in one of two modes. The first is the player's own
 * lineup, with a countdown and save; the second is another conqueror's lineup, with name, level
 * and a win/loss tally. The constructor instantiates the prefab, makes one KnockouHeroCardInfo per
 * child of the EmbattleList grid, and attaches a drag component whose swaps and clicks go to
 * IConquerSys. Show enables dragging only in own mode and fills the slots. It also keeps a
 * one-second repeating timer on RefreshMatchTime, which reads partyOverTime and hides save at
 * zero. Destroy releases the cards, the prefab and the timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;

 public class ConquerKnockoutEmbattleUI
    {
        private IConquerSys m_callBack;

        /// <summary>
        /// Holds the id of the running countdown; it is set to -1 after the countdown expires or
        /// Destroy runs.
        /// </summary>
        private int m_matchTimeTimeId;           //匹配时刻计时器ID

        public bool bo_self = false;

        public GameObject gameObject;

        private UIButton m_Button_Back;                                  //返回按钮

        private GameObject Obj_self = null;
        private GameObject Obj_other = null;
        private UIGrid rewardList;                                      //奖励列表
        private List<KnockouHeroCardInfo> KnockouHeroCardInfoList;

        private UILabel Label_Time = null;          //时间
        private GameObject Btn_0 = null;
        private GameObject Btn_1 = null;

        private UILabel Label_Name;
        private UILabel Label_Lv;
        private UILabel Label_State;
        private UILabel Label_Situation;

        private ReplaceKnockoutEmbattleList replaceFashion;                     //布阵拖动排序组件
        public ConquerKnockoutEmbattleUI(IConquerSys callBack)
        {
            m_callBack = callBack;
            GameObject cameraObject = EldaRaCore.GetIntance().GetUICameraGO();
            gameObject = PubMethod.GetInstanceGObyPath("ConquerSys/ConquerKnockoutEmbattleUI", cameraObject);

            m_Button_Back = TGCommonFunc.GetComponentByName<UIButton>(gameObject, "Button_Back");

            Obj_self = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_self");
            Obj_other = TGCommonFunc.GetGameObjectByName(gameObject, "Obj_other");

            rewardList = TGCommonFunc.GetComponentByName<UIGrid>(gameObject, "EmbattleList");
            Label_Time = TGCommonFunc.GetComponentByName<UILabel>(Obj_self, "Label_Time");
            Btn_0 = TGCommonFunc.GetGameObjectByName(Obj_self, "Btn_0");
            Btn_1 = TGCommonFunc.GetGameObjectByName(Obj_self, "Btn_1");
            Label_Name = TGCommonFunc.GetComponentByName<UILabel>(Obj_other, "Label_Name");
            Label_Lv = TGCommonFunc.GetComponentByName<UILabel>(Obj_other, "Label_Lv");
            Label_State = TGCommonFunc.GetComponentByName<UILabel>(Obj_other, "Label_State");
            Label_Situation = TGCommonFunc.GetComponentByName<UILabel>(Obj_other, "Label_Situation");


            // The grid lookup is guarded: without EmbattleList the screen builds no slots and no
            // drag component, and the list stays empty.
            if (rewardList != null)
            {
                replaceFashion = rewardList.gameObject.AddComponent<ReplaceKnockoutEmbattleList>();
            }
            if (replaceFashion != null)
            {
                replaceFashion.ReplaceAction = new Action<int, int>(m_callBack.OnKEDragEquipFashion);
                // Single clicks on a card are forwarded to the owner along with the slot index, in
                // addition to drag swaps.
                replaceFashion.ClickAction = new Action<int>(m_callBack.OnKEClickFashionItems);
            }

            KnockouHeroCardInfoList = new List<KnockouHeroCardInfo>();
                //显示所有的卡牌信息

            if (rewardList != null)
            {
                // Slots follow the grid's child count, and each child must be named HeroInfo_ plus
                // its index.
                for (int i = 0; i < rewardList.gameObject.transform.childCount; i++)
                {
                    GameObject panel = TGCommonFunc.GetGameObjectByName(rewardList.gameObject, "HeroInfo_" + i);
                    KnockouHeroCardInfo card = new KnockouHeroCardInfo(panel, i, callBack);
                    KnockouHeroCardInfoList.Add(card);
                }
            }

            TGCommonFunc.AddBtnMsg(Btn_0, OnBackBtn);
            TGCommonFunc.AddBtnMsg(Btn_1, OnSaveBtn);
            TGCommonFunc.AddBtnMsg(m_Button_Back.gameObject, OnBackBtn, UIButtonMsg.Trigger.OnClick, AudioType.Click);
        }

        public void Show(bool self, ConquerorInfo conquerorInfo = null, ConquerFormation formation = null)
        {
            if (gameObject == null)
            {
                return;
            }
            bo_self = self;

            if (replaceFashion != null)
            {
                // Reordering is allowed only on the player's own formation; viewing someone else's
                // disables dragging.
                replaceFashion.enabled = self;
            }

            List<SConquerCardInfo> cards;
            if (self)
            {
                Obj_self.SetActive(true);
                Obj_other.SetActive(false);
                // Save is shown again on each own-mode Show because an expired countdown hides it.
                Btn_1.SetActive(true);
                cards = GameClient.game_client_.conquer_system_.getMyFormation().cards_;
                Debug.Log("布阵武将数量" + cards.Count);
                RefreshMatchTime();
                // Killing the previous timer before starting a new one keeps repeated Show calls
                // from stacking timers. RefreshMatchTime has already filled the label once.
                if (m_matchTimeTimeId != -1)
                {
                    TimerHelper.KillTimer(m_matchTimeTimeId);
                }
                m_matchTimeTimeId = TimerHelper.SetRepeatTimer(RefreshMatchTime, 1f);
            }
            else
            { 
                if (conquerorInfo == null ||  formation == null)
                {
                    return;
                }

                cards = formation.cards_;
                Debug.Log("查看武将数量" + cards.Count);
                // The own-mode countdown stops while another player's lineup is viewed.
                TimerHelper.KillTimer(m_matchTimeTimeId);
                Obj_self.SetActive(false);
                Obj_other.SetActive(true);
                Label_Name.text = conquerorInfo.playerName_;
                Label_Lv.text = "Lv." + conquerorInfo.player_level_;
                Label_State.text = "在线";
                Label_Situation.text = "战况:0胜0负";
            }

            int winnum = 0;
            int losenum = 0;
            // Every filled slot feeds the tally: status 1 is a win, 2 is a loss and any other
            // value counts as neither. For example, statuses 1, 1, 2 and 0 give 战况:2胜1负.
            for (int i = 0; i < KnockouHeroCardInfoList.Count; i++)
            {
                if (i < cards.Count)
                {

                    if (cards[i].status_ == 1)
                    {
                      winnum++;
                    }
                    else if (cards[i].status_ == 2)
                    {
                        losenum++;
                    }

                   KnockouHeroCardInfoList[i].gameObject.SetActive(true);
                   KnockouHeroCardInfoList[i].SetCardInfo(cards[i]);
                }
                else
                {
                    // Slots past the card list stay visible with their head hidden.
                    KnockouHeroCardInfoList[i].gameObject.SetActive(true);
                    KnockouHeroCardInfoList[i].SetCardInfo(null );
                }
            }

            if (!self)
            {
                Label_Situation.text = "战况:" + winnum + "胜" + losenum + "负";
            }

            gameObject.SetActive(true);
        }

        /// <summary>
        /// 刷新排行时间
        /// </summary>
        private void RefreshMatchTime()
        {
            // At zero the countdown stops, the id becomes -1 and save is hidden. The label still
            // shows 00:00:00, because partyOverTime is clamped to zero.
            if (partyOverTime <= 0)
            {
                TimerHelper.KillTimer(m_matchTimeTimeId);
                m_matchTimeTimeId = -1;
                Btn_1.SetActive(false);
            }
            TimeSpan spann = TimeSpan.FromSeconds(partyOverTime);
            Label_Time.text = string.Format("倒计时：{0}:{1}:{2}", spann.Hours.ToString("00"), spann.Minutes.ToString("00"), spann.Seconds.ToString("00"));
        }

        /// <summary>
        /// Remaining seconds: remain_time_ minus the Unix seconds elapsed since time_stamp_, never
        /// below zero. With remain_time_ 600 set 60 seconds ago it returns 540, which is shown as
        /// 00:09:00.
        /// </summary>
        public long partyOverTime
        {
            get
            {
                TimeSpan ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
                long timeInSec = GameClient.game_client_.conquer_system_.getEmbattleTime().remain_time_ - ((long)(ts.TotalSeconds) - GameClient.game_client_.conquer_system_.getEmbattleTime().time_stamp_);
                return timeInSec >= 0 ? timeInSec : 0;
            }
        }

        /// <summary>
        /// Card panels are destroyed one by one, then the list is dropped and the root is
        /// destroyed. After this, Show does nothing because gameObject is null.
        /// </summary>
        public void Destroy()
        {
            m_callBack = null;
            m_Button_Back = null;
            Obj_self = null;
            Obj_other = null;
            rewardList = null;
            Label_Time = null;
            Btn_0 = null;
            Btn_1 = null;
            Label_Name = null;
            Label_Lv = null;
            Label_State = null;
            Label_Situation = null;

            if (KnockouHeroCardInfoList != null)
            {
                for (int i = 0; i < KnockouHeroCardInfoList.Count; i++)
                {
                    if (KnockouHeroCardInfoList[i] != null)
                    {
                        KnockouHeroCardInfoList[i].Destroy();
                        KnockouHeroCardInfoList[i] = null;
                    }
                }
                KnockouHeroCardInfoList.Clear();
                KnockouHeroCardInfoList = null;
            }

            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
                gameObject = null;
            }

            TimerHelper.KillTimer(m_matchTimeTimeId);
            m_matchTimeTimeId = -1;
        }

        private void OnBackBtn(GameObject go)
        {
            // bo_self tells the owner which mode is being left.
            m_callBack.OnBackBtn_KnockoutEmbattle(bo_self);
        }

        private void OnSaveBtn(GameObject go)
        {
            m_callBack.OnSaveEmbattleBtn();
        }


    }


    /// <summary>
    /// A knockout slot: it shows a card head for a card and hides the head for an empty slot, with
    /// no placeholder or fight ability.
    /// </summary>
    class KnockouHeroCardInfo
    {
        private IConquerSys m_callBack;
        public GameObject gameObject;
        public int indexID;                         //对应的下标

        public SConquerCardInfo ConquerCardData;
        private GameClient.SCardData cardData;

        private NormalCardHeadData m_data;          //卡牌头像数据
        private NormalCardHeadUI m_cardHead;        //卡牌头像

        private GameObject NormalCardHead = null;

        public KnockouHeroCardInfo(GameObject panel, int index, IConquerSys callBack)
        {
            gameObject = panel;
            m_callBack = callBack;
            indexID = index;
            NormalCardHead = TGCommonFunc.GetGameObjectByName(gameObject, "NormalCardHead");
            m_cardHead = new NormalCardHeadUI(NormalCardHead);
        }

        public void SetCardInfo(SConquerCardInfo data)
        {
            if (data != null)
            {
                NormalCardHead.SetActive(true);
                ConquerCardData = data;
                // Head data comes from the card's static data, found by card_sid_, plus this
                // instance's star, rank and level.
                cardData = GameClient.game_client_.getCardData(ConquerCardData.card_sid_);
                m_data = PubMethod.GetNormalCardHeadData(cardData, (int)data.star_, data.rank_, (int)data.level_);
                m_cardHead.SetData(m_data);
            }
            else
            {
                ConquerCardData = null;
                NormalCardHead.SetActive(false);
            }
        }

        /// <summary>
        /// Destroys the slot's panel object; the screen's Destroy calls this for each slot.
        /// </summary>
        public void Destroy()
        {
            m_callBack = null;
            cardData = null;
            m_data = null;
            m_cardHead = null;
            NormalCardHead = null;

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
