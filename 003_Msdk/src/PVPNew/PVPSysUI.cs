/*
 * Builds and drives the PVP screen. The constructor instantiates the screen prefab under the UI
 * camera, caches its labels, gift slots and buttons, and wires each button to a method of the
 * supplied callback. Callers then push display state in through SetData and the Refresh and Enable
 * methods, which only write to the cached widgets. The record, reward and score sub-panels are
 * created on first use and reused afterwards. Destroy removes the whole prefab tree and drops the
 * sub-panel references.
 */
using System;
using System.Collections.Generic;
using static GameClient;
using UnityEngine;

namespace PVPNew
{
    public class PVPSysUI
    {
        /// <summary>
        /// Receives every button click. It is assigned only in the constructor.
        /// </summary>
        private IPVPSysCallBack m_callBack;

        public GameObject m_root;
        public GameObject m_mainPanelGo;
        private UILabel m_timeLeft;
        private UILabel m_matchText;
        /// <summary>
        /// The four gift arrays are indexed in parallel by the integer value of an EGiftIndex. The
        /// constructor fills slot 0 from Btn_FirstBlood and slot 1 from Btn_HolyShit.
        /// </summary>
        private UILabel[] m_giftLabels;
        private UISprite[] m_giftSprites;
        private GameObject[] m_giftActiveGo;
        private TweenScale[] m_giftTween;

        private GameObject m_matchBtnGo;
        private GameObject m_cancleBtnGo;

        private GameObject m_skipOpPanelGo;

        private UILabel m_pvpCoin;
        private UILabel m_matchTime;

        private RecordPanel m_recordPanel;
        private RewardPanel m_rewardPanel;

        /// <summary>
        /// Created on demand by InitCamp or SetCampScore, under the main panel.
        /// </summary>
        private PVPScorePanel m_PVPScorePanel;

        private CameraFader m_cameraFader;

        private UILabel m_matchBtnLabel;

        private UILabel m_fightCount;
        private UILabel m_winCount;
        private UILabel m_serialWinCount;

        private GameObject Panel_Buff;
        private UISpriteLabel SpriteLabel_BuffNum;

        public PVPSysUI(IPVPSysCallBack callBack, EPVPSysType pvpSysType, EHuLaoCamp myCamp)
        {
            m_callBack = callBack;

            var uiCamera = EldaRaCore.GetIntance().GetUICameraGO();
            m_root = PubMethod.GetInstanceGObyPath("PVPSys_New/PVPSys", uiCamera);

            m_mainPanelGo = TGCommonFunc.GetGameObjectByName(m_root, "Panel_Main");
            // m_mainPanelGo must already be set here: for the Camp type this reaches InitCamp,
            // which parents the score panel under the main panel.
            LoadNeedPrefab(pvpSysType, myCamp, m_mainPanelGo);

            m_skipOpPanelGo = TGCommonFunc.GetGameObjectByName(m_root, "Panel_SkipOp");

            m_timeLeft = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_TimeLeft");
            m_matchText = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Match");

            m_giftLabels = new UILabel[2];
            m_giftLabels[0] = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_FirstBlood");
            m_giftLabels[1] = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_HolyShit");

            m_giftSprites = new UISprite[2];
            // The sprite, active-marker and tween slots stay null until the button lookups below
            // fill them, and SetGiftState relies on all of them.
            m_giftActiveGo = new GameObject[2];
            m_giftTween = new TweenScale[2];

            m_cameraFader = TGCommonFunc.GetComponentByName<CameraFader>(m_root, "CameraFader");

            m_pvpCoin = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_pCoinCount");
            m_matchTime = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_MatchTime");

            var btnObj = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Back");
            TGCommonFunc.AddBtnMsg(btnObj, go => { m_callBack.OnClickBack(); });

            btnObj = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Record");
            TGCommonFunc.AddBtnMsg(btnObj, go => { m_callBack.OnClickRecord(); });

            btnObj = TGCommonFunc.GetGameObjectByName(m_root, "Btn_RankList");
            TGCommonFunc.AddBtnMsg(btnObj, go => { m_callBack.OnClickRankList(); });

            btnObj = TGCommonFunc.GetGameObjectByName(m_root, "Btn_FirstBlood");
            m_giftSprites[0] = TGCommonFunc.GetComponentByName<UISprite>(btnObj, "Background");
            m_giftTween[0] = TGCommonFunc.GetComponentByName<TweenScale>(btnObj, "Background");
            m_giftActiveGo[0] = TGCommonFunc.GetGameObjectByName(btnObj, "Active");
            TGCommonFunc.AddBtnMsg(btnObj, go => { m_callBack.OnClickFirstBlood(); });

            btnObj = TGCommonFunc.GetGameObjectByName(m_root, "Btn_HolyShit");
            m_giftSprites[1] = TGCommonFunc.GetComponentByName<UISprite>(btnObj, "Background");
            m_giftTween[1] = TGCommonFunc.GetComponentByName<TweenScale>(btnObj, "Background");
            m_giftActiveGo[1] = TGCommonFunc.GetGameObjectByName(btnObj, "Active");
            TGCommonFunc.AddBtnMsg(btnObj, go => { m_callBack.OnClickHolyShit(); });

            btnObj = TGCommonFunc.GetGameObjectByName(m_root, "Btn_SkipOp");
            TGCommonFunc.AddBtnMsg(btnObj, go => { m_callBack.OnClickSkipOp(); });

            m_matchBtnGo = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Match");
            TGCommonFunc.AddBtnMsg(m_matchBtnGo, go => { m_callBack.OnClickMatch(); });

            m_cancleBtnGo = TGCommonFunc.GetGameObjectByName(m_root, "Btn_Cancel");
            TGCommonFunc.AddBtnMsg(m_cancleBtnGo, go => { m_callBack.OnClickCancel(); });

            m_matchBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_matchBtnGo, "Label");

            m_fightCount = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_FightCount");
            m_winCount = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_WinCount");
            m_serialWinCount = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_SerialWinCount");

            Panel_Buff = TGCommonFunc.GetGameObjectByName(m_root, "Panel_Buff");
            SpriteLabel_BuffNum = TGCommonFunc.GetComponentByName<UISpriteLabel>(Panel_Buff, "SpriteLabel_BuffNum");

            // The buff panel starts hidden. It appears only once SetBuffNum receives a value that
            // rounds to a positive percentage.
            EnableBuff(false);
        }

        /// <summary>
        /// Shows num as a whole percentage. num is scaled by 100 and rounded with Math.Round's
        /// default round-half-to-even, so 0.125 gives 12.5 and then 12. A value of 0.004 gives 0,
        /// which hides the panel and leaves the label untouched; zero or negative values hide it
        /// too.
        /// </summary>
        public void SetBuffNum(float num)
        {
            double percent = Math.Round(num * 100);
            EnableBuff(percent > 0);

            if (percent > 0)
            {
                SpriteLabel_BuffNum.text = percent.ToString();
            }
        }

        /// <summary>
        /// Skips SetActive when the panel is already in the wanted state, and does nothing if
        /// Panel_Buff was not found.
        /// </summary>
        private void EnableBuff(bool enable)
        {
            if (Panel_Buff != null && (Panel_Buff.activeSelf != enable))
            {
                Panel_Buff.SetActive(enable);
            }
        }


        /// <summary>
        /// Instantiates the type-specific prefab named "Type_" plus the enum's name under the main
        /// panel. Only the Camp type needs extra setup, which is the camp score panel.
        /// </summary>
        private void LoadNeedPrefab(EPVPSysType pvpSysType, EHuLaoCamp myCamp, GameObject parent)
        {
            //load type需求的节目
            GameObject refObj = PubMethod.GetInstanceGObyPath("PVPSys_New/Type_" + pvpSysType.ToString(), parent);

            if (pvpSysType == EPVPSysType.Camp)
            {
                InitCamp(myCamp);
            }
        }

        /// <summary>
        /// Applies a full snapshot, and a null data is ignored. Every call resets the match buttons
        /// to Idle, so calling it while matching shows the match button again.
        /// </summary>
        public void SetData(PVPSysUIData data)
        {
            if (data != null)
            {
                RefreshTime(data.m_timeLeft);
                RefreshMatchText(data.m_matchText);
                SetGiftState(EGiftIndex.FirstBlood, data.m_firstBloodState);
                SetGiftState(EGiftIndex.HolyShit, data.m_holyShitState);

                m_giftLabels[0].text = data.m_firstBloodLabel;
                m_giftLabels[1].text = data.m_holyShitLabel;

                SetMatchBtnStage(EPVPStage.Idle);

                m_pvpCoin.text = data.m_pvpCoin;
            }
        }

        /// <summary>
        /// Each counter is written only when its label exists and its string is non-empty. Passing
        /// null or "" leaves that counter's current text in place, so callers can update any
        /// subset.
        /// </summary>
        public void RefreshFWS(string fightCount, string winCount, string serialWinCount)
        {
            if (m_fightCount != null && !string.IsNullOrEmpty(fightCount))
            {
                m_fightCount.text = fightCount;
            }

            if (m_winCount != null && !string.IsNullOrEmpty(winCount))
            {
                m_winCount.text = winCount;
            }

            if (m_serialWinCount != null && !string.IsNullOrEmpty(serialWinCount))
            {
                m_serialWinCount.text = serialWinCount;
            }
        }

        /// <summary>
        /// Writes into the same label that RefreshFWS uses for the fight count. There is no
        /// empty-string check here, so an empty value clears that label.
        /// </summary>
        public void RefrashMeatCount(string meatCount)
        {
            if (m_fightCount != null)
            {
                m_fightCount.text = meatCount;
            }
        }

        public void EnableMainPanel(bool enable)
        {
            if (m_mainPanelGo != null)
            {
                m_mainPanelGo.SetActive(enable);
            }
        }

        public void EnableSkipOpPanel(bool enable)
        {
            if (m_skipOpPanelGo != null)
            {
                m_skipOpPanelGo.SetActive(enable);
            }
        }

        /// <summary>
        /// Creates the reward panel under the root on the first call and reuses it afterwards. Its
        /// SetData makes it visible.
        /// </summary>
        public void ShowRewardPanel(RewardPanelData data)
        {
            if (m_rewardPanel == null)
            {
                m_rewardPanel = new RewardPanel(m_root);
            }

            m_rewardPanel.SetData(data);
        }

        /// <summary>
        /// Same reuse pattern as the reward panel: one record panel, created on first call.
        /// </summary>
        public void ShowRecordPanel(List<RecordInfoBoxData> datas)
        {
            if (m_recordPanel == null)
            {
                m_recordPanel = new RecordPanel(m_root);
            }

            m_recordPanel.SetData(datas);
        }

        public void RefreshTime(string time)
        {
            m_timeLeft.text = time;
        }

        public void RefreshMatchText(string text)
        {
            m_matchText.text = text;
        }

        /// <summary>
        /// Idle shows only the match button, Matching swaps it for the cancel button, and Matched
        /// hides both. Any other stage leaves the buttons as they are.
        /// </summary>
        public void SetMatchBtnStage(EPVPStage stage)
        {
            switch (stage)
            {
                case EPVPStage.Idle:
                    m_matchBtnGo.SetActive(true);
                    m_cancleBtnGo.SetActive(false);
                    break;
                case EPVPStage.Matching:
                    m_matchBtnGo.SetActive(false);
                    m_cancleBtnGo.SetActive(true);
                    break;
                case EPVPStage.Matched:
                    m_matchBtnGo.SetActive(false);
                    m_cancleBtnGo.SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Does not toggle the button itself. It switches the match button's label between two
        /// fixed texts, and it shows the match time label only when enable is false.
        /// </summary>
        public void EnableMatchBtn(bool enable)
        {
            if (enable)
            {
                m_matchBtnLabel.text = "开始匹配";
            }
            else
            {
                m_matchBtnLabel.text = "清除惩罚";
            }

            EnableMatchTime(!enable);
        }

        /// <summary>
        /// A non-empty state uses the sprite "gift box" followed by the index value plus one, so
        /// index value 0 gives "gift box1"; Empty always uses "gift box0". Only Activate shows the
        /// Active marker and plays the scale tween forward.
        /// </summary>
        public void SetGiftState(EGiftIndex index, EGiftState state)
        {
            m_giftSprites[(int) index].spriteName = (state == EGiftState.Empty ? "gift box0" : "gift box" + ((byte) index + 1));

            m_giftActiveGo[(int) index].SetActive(state == EGiftState.Activate);

            if (state == EGiftState.Activate)
            {
                m_giftTween[(int)index].enabled = true;
                m_giftTween[(int)index].PlayForward();
            }
            else
            {
                // Disabling the tween alone would leave the sprite at whatever scale it had
                // reached, so the scale is snapped back to the tween's start value.
                m_giftTween[(int)index].enabled = false;
                m_giftTween[(int)index].transform.localScale = m_giftTween[(int)index].from;
            }
        }

        /// <summary>
        /// Forwards to the CameraFader found in the prefab. callBack may be left null.
        /// </summary>
        public void PlayCameraFade(float fadeFrom, float fadeTo, float duration, Action callBack = null)
        {
            m_cameraFader.PlayCameraFade(fadeFrom, fadeTo, duration, callBack);
        }

        /// <summary>
        /// Destroying m_root also destroys the sub-panels instantiated beneath it, so only their
        /// references are cleared. Because m_root is nulled, a second call does nothing.
        /// </summary>
        public void Destroy()
        {
            if (m_root != null)
            {
                GameObject.Destroy(m_root);
                m_root = null;
                m_recordPanel = null;
                m_rewardPanel = null;
                m_PVPScorePanel = null;
            }
        }

        public void RefreshPCoin(string count)
        {
            m_pvpCoin.text = count;
        }

        /// <summary>
        /// EnableMatchBtn calls this with the opposite of its own flag.
        /// </summary>
        public void EnableMatchTime(bool enable)
        {
            m_matchTime.gameObject.SetActive(enable);
        }

        public void RefreshMatchTime(string content)
        {
            m_matchTime.text = content;
        }

        /// <summary>
        /// InitCamp and SetCampScore both create the score panel if it is missing, so either may
        /// run first.
        /// </summary>
        public void InitCamp(EHuLaoCamp myCamp)
        {
            if (m_PVPScorePanel == null)
            {
                m_PVPScorePanel = new PVPScorePanel(m_mainPanelGo);
            }

            m_PVPScorePanel.InitCamp(myCamp);
        }

        public void SetCampScore(Dictionary<int, int> scoreDict)
        {
            if (m_PVPScorePanel == null)
            {
                m_PVPScorePanel = new PVPScorePanel(m_mainPanelGo);
            }

            m_PVPScorePanel.SetData(scoreDict);
        }
    }
}
