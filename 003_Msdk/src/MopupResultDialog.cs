/*
 * Shows the result of a mop-up run as one shared dialog that reveals one result box per batch on a
 * timer. A Show overload stores its arguments in the public v-fields and calls Init, which builds
 * the UI object on first use and passes those fields to ABShow. ABShow resets the run state and
 * either starts the RefreshShow timer chain or, when there are no batches, shows the list at once.
 * After the last box MopUpEnd enables closing, may open a special-item dialog and checks for a
 * level-up, whose dialog can lead to OnToLobby. Hide stops the timer and clears the run state, and
 * Destroy also drops the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class MopupResultDialog
{
        const string m_dialogName = "PrewarSys/MopupResultDialog";
        const string m_mopupBoxPrefabName = "PrewarSys/MopupResultBox";

        /// <summary>
        /// The one instance handed out by GetInstance, so every field below keeps its value from
        /// one show to the next.
        /// </summary>
        static MopupResultDialog m_instance = null;
        MopupResultDialogUI m_dialogUI = null;
        GameObject m_dialogGO = null;
        /// <summary>
        /// Id of the pending RefreshShow timer; ABShow, MopUpEnd and Hide kill it.
        /// </summary>
        int m_timerId = 0;

        GameClient.MopUpReward m_mopupReward = null;
        /// <summary>
        /// Number of batches already turned into boxes, which is also the title of the newest box;
        /// ABShow sets it to 0 and Hide to -1.
        /// </summary>
        int m_curIndex = 0;
        List<MopupResultDialogUI.MopupResultData> m_dialogDataList = null;
        /// <summary>
        /// Set by the centre button; it cuts the delay before each later box to 0.03 seconds.
        /// </summary>
        bool m_skip = false;

        System.Action<DialogEventType> m_callBack = null;

        /// <summary>
        /// When positive, MopUpEnd searches the rewards for an actor with this id.
        /// </summary>
        int m_getItemId = 0;
        int m_getItemCount = 0;

        private bool m_showContinueBtn = false;
        /// <summary>
        /// True when an overload has already chosen m_showContinueBtn, so the full Show does not
        /// derive it from btnNum.
        /// </summary>
        private bool m_continueBtnSet = false;
        private bool isDouble;
        private bool isShowPrivilege = false;

    public MopupResultDialog()
    {
    }

        /// <summary>
        /// Creates the instance on the first call and returns that same object on every later call.
        /// </summary>
        public static MopupResultDialog GetInstance()
        {
                if( m_instance == null )
                {
                        m_instance = new MopupResultDialog();
                }
                return m_instance;
        }

        /// <summary>
        /// Init reads the v-fields, so a Show overload must fill them before calling it.
        /// </summary>
        private void Init()
        {
                if( m_dialogUI == null )
                {
                        // A new UI is hidden at once so nothing shows before ABShow fills it; it
                        // gets OnUIEvent and OnItemEvent as its callbacks.
                        m_dialogUI = new MopupResultDialogUI(this, m_dialogName, m_mopupBoxPrefabName, OnUIEvent, OnItemEvent);
                        Hide();
                        m_skip = false;
                }

                if(m_dialogUI.m_scrollView != null)
                {
                    // Resetting the scroll view makes a reopened dialog start at the top rather
                    // than where the last run was left.
                    m_dialogUI.m_scrollView.ResetPosition();
                }

                ABShow(vmopupReward, visDouble, vgetItemId, vgetItemCount, vbtnNum, vleftBtnName, vrightBtnName, vcallBack, vcontinueCall, visShowPrivilege);
        }

        /// <summary>
        /// With a UI set here, Init skips building its own.
        /// </summary>
        public void SetM_dialogUI(MopupResultDialogUI _dialogUI)
        {
            m_dialogUI = _dialogUI;
        }

        public void Show(GameClient.MopUpReward mopupReward, bool isDouble, bool showContinueBtn, int getItemId, int getItemCount, System.Action<DialogEventType> callBack = null, System.Action<bool> continueCall = null, bool isShowPrivilege = false)
        {
            SetShowContinueBtn(showContinueBtn);
            m_continueBtnSet = true;
            // Uses btnNum 1 with empty button names.
            Show(mopupReward, isDouble, getItemId, getItemCount, 1, string.Empty, string.Empty, callBack, continueCall, isShowPrivilege);
        }
        public void Show(GameClient.MopUpReward mopupReward, bool isDouble,bool showContinueBtn)
        {
            SetShowContinueBtn(showContinueBtn);
            m_continueBtnSet = true;
            // getItemId -1 keeps MopUpEnd from looking for an actor; btnNum is 0 and there are no
            // callbacks.
            Show(mopupReward, isDouble, -1, 1, 0, string.Empty, string.Empty, null, null);
        }
        public void SetShowContinueBtn(bool showBtn)
        {
               m_showContinueBtn = showBtn;
        }

        /// <summary>
        /// Plays the sound, copies every argument into the v-fields and lets Init hand them on to
        /// ABShow.
        /// </summary>
        public void Show(GameClient.MopUpReward mopupReward, bool isDouble, int getItemId, int getItemCount, byte btnNum, string leftBtnName, string rightBtnName, System.Action<DialogEventType> callBack, System.Action<bool> continueCall, bool isShowPrivilege = false)
        {
                PubMethod.PlaySound("Sound_Player_StarUp");
                this.vmopupReward = mopupReward;
                this.vgetItemId = getItemId;
                this.vgetItemCount = getItemCount;
                this.vbtnNum = btnNum;
                this.vleftBtnName = leftBtnName;
                this.vrightBtnName = rightBtnName;
                this.vcallBack = callBack;
                this.vcontinueCall = continueCall;
                this.visShowPrivilege = isShowPrivilege;
                this.visDouble = isDouble;
                // Unless a Show overload passed its own continue-button flag, the btnNum argument
                // decides: only btnNum == 1 shows the continue button.
                if (!m_continueBtnSet)
                    m_showContinueBtn = btnNum == 1;
                // Cleared so the next call that comes straight here decides by btnNum again.
                m_continueBtnSet = false;
                Init();
        }
        /// <summary>
        /// Arguments of the latest Show; Init passes them to ABShow and RefreshShow reads
        /// visDouble.
        /// </summary>
        public GameClient.MopUpReward vmopupReward = null;
        public int vgetItemId = 0;
        public int vgetItemCount = 0;
        public byte vbtnNum = 0;
        public string vleftBtnName = null;
        public string vrightBtnName = null;
        public System.Action<DialogEventType> vcallBack = null;
        public System.Action<bool> vcontinueCall = null;
        public bool visShowPrivilege = false;
        public bool visDouble = false;
        /// <summary>
        /// Starts a run: index 0, skip off and a new empty box list.
        /// </summary>
        public void ABShow(GameClient.MopUpReward mopupReward, bool isDouble,int getItemId, int getItemCount, byte btnNum, string leftBtnName, string rightBtnName, System.Action<DialogEventType> callBack, System.Action<bool> continueCall, bool isShowPrivilege = false)
        {
                this.isShowPrivilege = isShowPrivilege;
                m_mopupReward = mopupReward;
                m_getItemId = getItemId;
                m_getItemCount = getItemCount;
                m_callBack = callBack;
                m_curIndex = 0;
                m_skip = false;

                m_dialogDataList = new List<MopupResultDialogUI.MopupResultData>();
                m_dialogUI.SetNormalData(btnNum, leftBtnName, rightBtnName);

                // With batches, any older timer is killed so two chains never add to one list,
                // closing is disabled, and the first box is due after GetShowNextTime(null), 0.2
                // seconds.
                if( m_mopupReward.other_reward_.Count > 0 )
                {
                        TimerHelper.KillTimer(m_timerId);
                        m_dialogUI.SetCloseBtn(false, m_showContinueBtn);
                        m_timerId = TimerHelper.SetTimer(RefreshShow, GetShowNextTime(null));
                }
                else
                {
                        // Without batches, the empty list shows at once with closing allowed; no
                        // finish box is added and MopUpEnd does not run, so no level-up check
                        // follows.
                        m_dialogUI.Show(m_dialogDataList, isDouble,isShowPrivilege);
                        m_dialogUI.SetCloseBtn(true, m_showContinueBtn);
                }
                // The UI's continue callback is only replaced when one is given.
                if (continueCall != null)
                {
                    this.SetContinueCall(continueCall);
                }
        }

        public void SetContinueCall(System.Action<bool> callBack)
        {
            // Does nothing before Init has built the UI.
            if (m_dialogUI != null)
            {
                m_dialogUI.SetContinueCall(callBack);
            }
        }

    /// <summary>
    /// Delay before the next box: 0.2 seconds plus 0.1 per item in the batch just shown, so 3 items
    /// give 0.5 seconds; skipping overrides this with 0.03.
    /// </summary>
    private float GetShowNextTime(GameClient.FieldReward fieldReward)
        {
                if( m_skip ) { return 0.03f; }

                float time = 0.2f;

                if (fieldReward != null) {
                    time += fieldReward.other_reward_.Count * 0.1f;
                }

                return time;
    }

    /// <summary>
    /// The timer's step: the next batch of the mop-up becomes one more result box (its number,
    /// exp, coins and items) and the following one is due after GetShowNextTime; after the last
    /// batch the finished box closes the list and MopUpEnd runs. Nothing happens once Hide has
    /// cleared the reward.
    /// </summary>
    private void RefreshShow()
        {
                if (m_mopupReward == null)
                {
                        return;
                }
                MopupResultDialogUI.MopupResultData resultData = new MopupResultDialogUI.MopupResultData();
                if (m_curIndex < m_mopupReward.other_reward_.Count)
                {
                        GameClient.FieldReward fieldReward = m_mopupReward.other_reward_[m_curIndex];
                        // Counting up before the title makes titles start at 1: the first batch is
                        // titled "1".
                        m_curIndex++;
                        resultData.Title = m_curIndex.ToString();
                        resultData.ExpCount = fieldReward.player_inc_exp_.ToString();
                        // Coin gain is the difference: old 1000 and new 1250 give "250".
                        resultData.CoinCount = (fieldReward.new_coin_ - fieldReward.old_coin_).ToString();
                        resultData.rewardDataList = PubMethod.GetItemNormalDataList(fieldReward.other_reward_, false, "Plan1");
                        m_dialogDataList.Add(resultData);
                        // The whole list is passed again, one box longer each time.
                        m_dialogUI.Show(m_dialogDataList, visDouble, isShowPrivilege);
                        // The delay comes from the batch just shown, so a batch with more items
                        // stays longer before the next appears.
                        m_timerId = TimerHelper.SetTimer(RefreshShow, GetShowNextTime(fieldReward));
                }
                else
                {
                        // The finish box carries only this flag, with no title or counts.
                        resultData.IsFinish = true;
                        m_dialogDataList.Add(resultData);
                        m_dialogUI.Show(m_dialogDataList, visDouble, isShowPrivilege);
                        MopUpEnd();
                }
        }

    private void MopUpEnd()
        {
                // Closing is enabled and the timer killed before the follow-up dialogs open.
                m_dialogUI.SetCloseBtn(true, m_showContinueBtn);
                TimerHelper.KillTimer(m_timerId);

                //actor自己抓宠
                bool isGetMyActor = false;
                // All batches are scanned; the break leaves only the inner loop, and once set the
                // flag stays true.
                if (m_getItemId > 0) {
                    for (int i = 0; i < m_mopupReward.other_reward_.Count; i++)
                    {
                        List<GameClient.PlayerReward> rewardlist = m_mopupReward.other_reward_[i].other_reward_;
                        for (int j = 0; j < rewardlist.Count;j ++)
                        {
                            if (rewardlist[j].reward_type_ == (ushort)GameClient.ERewardType.ERT_ACTOR && rewardlist[j].reward_id_ == m_getItemId)
                            {
                                isGetMyActor = true;
                                break;
                            }
                        }
                    }
                }
                if(isGetMyActor == true)
                {
                    // The dialog gets m_getItemCount from Show, not a count taken from the
                    // rewards.
                    GetSpecialItemDialog.GetInstance().Show(GetSpecialItemDialog.GetDialogData(m_getItemId, m_getItemCount), null);
                }

                // Runs whether or not the special-item dialog opened.
                CheckLevelUp();
        }

        void CheckLevelUp()
        {
            if (m_mopupReward == null)
                return;
            
            // Only a changed level opens the dialog; the limits before and after come from the
            // player exp data of the old and new levels.
            if (m_mopupReward.old_level_ != m_mopupReward.new_level_)
            {
                LeadLevelUpDialogData dialogData = new LeadLevelUpDialogData();

                dialogData.CurHeroMaxLevel = ((GameClient.game_client_.getPlayerExpData((int)m_mopupReward.new_level_)).card_level_max_);
                dialogData.CurLeadLevel = m_mopupReward.new_level_;
                dialogData.CurPower = (int)m_mopupReward.new_play_point_;
                dialogData.CurHpMax = ((GameClient.game_client_.getPlayerExpData((int)m_mopupReward.new_level_)).play_point_max_);

                dialogData.PreHeroMaxLevel = ((GameClient.game_client_.getPlayerExpData((int)m_mopupReward.old_level_)).card_level_max_);
                dialogData.PreLeadLevel = m_mopupReward.old_level_;
                dialogData.PrePower = (int)m_mopupReward.old_play_point_;
                dialogData.PreHpMax = ((GameClient.game_client_.getPlayerExpData((int)m_mopupReward.old_level_)).play_point_max_);

                // When the level-up dialog calls back, NewSysOpenDialog checks the level range and
                // is given OnToLobby as its callback.
                LeadLevelUpDialog.GetInstance().ShowLeadLevelUpDialog(dialogData, () => 
                    {
                        NewSysOpenDialog.GetInstance().CheckLevelNeedShow(dialogData.PreLeadLevel, dialogData.CurLeadLevel, OnToLobby);
                    });               
            }
        }

        /// <summary>
        /// Hides and destroys this dialog; only now true also moves to the lobby.
        /// </summary>
        void OnToLobby(bool now)
        {
            Hide();
            Destroy();
            if (now)
                PubMethod.ToLobby();

        }

        /// <summary>
        /// Clearing m_mopupReward makes a RefreshShow that is already queued return at once;
        /// m_dialogUI must be set, so this needs Init to have run since the last Destroy.
        /// </summary>
        public void Hide()
        {
                TimerHelper.KillTimer(m_timerId);
                m_timerId = -1;
                m_mopupReward = null;
                m_curIndex = -1;
                m_dialogDataList = null;
                m_dialogUI.Hide();
        }
    private int count=0;
    public void ShoweventCount(int count)
    {
        this.count = count;
    }
        /// <summary>
        /// Drops the UI so the next Init builds a new one, and clears the asset bundles for both
        /// prefab paths.
        /// </summary>
        public void Destroy()
        {
            UnityEngine.Object.DestroyImmediate( m_dialogGO );
                m_dialogGO = null;
                m_dialogUI = null;

                ClearAbPool();
        }

        void ClearAbPool()
        {
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_dialogName);
            EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_mopupBoxPrefabName);
        }

        void OnUIEvent(DialogEventType eventType)
        {
            // Close, left and right hide the dialog; centre only switches on skipping so the rest
            // of the boxes follow quickly.
            if( eventType == DialogEventType.CloseDialog || eventType == DialogEventType.LeftBtn || eventType == DialogEventType.RightBtn)
                {
                        Hide();
                }
                else if (eventType == DialogEventType.CenterBtn)
                {
                    m_skip = true;
                }
                // The caller's callback gets every event, after any Hide above.
                if( m_callBack != null )
                {
                        m_callBack(eventType);
                }
        }

        void OnItemEvent(bool isShow, Vector3 offset, ItemNormalData data)
        {
                if( isShow )
                {
                        // A tip shows only when drop info is found for the item; otherwise nothing
                        // happens.
                        if( data != null )
                        {
                                MopupResultDialogUI.MopupDropInfoData infodata = new MopupResultDialogUI.MopupDropInfoData();
                                infodata.DropInfoData = PubMethod.GetDropInfoData(data.ItemId, (GameClient.ERewardType)data.RewardType);
                                infodata.OffsetPos = offset;

                                if( infodata.DropInfoData != null )
                                {
                                        m_dialogUI.ShowTips(infodata);
                                }
                        }
                }
                else
                {
                        // Any event with isShow false hides the tip.
                        m_dialogUI.HideTips();
                }
        }
}
