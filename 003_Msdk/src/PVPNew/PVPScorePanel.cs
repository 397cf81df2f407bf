/*
 * Drives a two-sided score bar for a camp-based PVP mode. The constructor instantiates the panel
 * and finds its sprites, labels and slider. InitCamp places the local camp on the left, derives
 * the opposing camp and the sprites for each side, and then resets the scores. SetData writes both
 * scores and moves the slider to the left side's share of the total. PVPOpenInfo is a separate
 * holder for a mode's schedule and rewards.
 */
using UnityEngine;
using System;

namespace PVPNew
{
    /// <summary>
    /// 虎牢积分面板
    /// </summary>
    public class PVPScorePanel
    {
        #region Sprite Keys
        /// <summary>
        /// 吕布  蓝色
        /// </summary>
        private const string LVBU = "haemal strand_blue3";
        /// <summary>
        /// 群雄 红色
        /// </summary>
        private const string QUNXIONG = "haemal strand_red3";
        #endregion

        /// <summary>
        /// Keeps the bar from filling completely for either side; a score of 10 to 0 gives 1.0,
        /// which is clamped to 0.97.
        /// </summary>
        private const float MINSLIDERVALUE = 0.03f;
        private const float MAXSLIDERVALUE = 0.97f;

        public GameObject gameObject;
        private UISprite Sprite_LeftCamp;
        private UISprite Sprite_RightCamp;
        private UILabel Label_LeftScore;
        private UILabel Label_RightScore;
        private UISlider Slider_Score;

        /// <summary>
        /// Until InitCamp runs, the dictionary overload reads Lvbu for the left side, and rightCamp
        /// stays at its enum default.
        /// </summary>
        private GameClient.EHuLaoCamp leftCamp = GameClient.EHuLaoCamp.EHuLaoCamp_Lvbu;
        private GameClient.EHuLaoCamp rightCamp;

        public PVPScorePanel(GameObject parent)
        {
            gameObject = PubMethod.GetInstanceGObyPath("PVPSys_New/Panel_Score", parent);
            Sprite_LeftCamp = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_LeftCamp");
            Sprite_RightCamp = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_RightCamp");
            Label_LeftScore = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_LeftScore");
            Label_RightScore = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_RightScore");
            Slider_Score = TGCommonFunc.GetComponentByName<UISlider>(gameObject, "Slider_Score");
        }

        /// <summary>
        /// 指定阵营
        /// </summary>
        public void InitCamp(GameClient.EHuLaoCamp myCamp)
        {
            leftCamp = myCamp;
            // Any camp other than Lvbu, not only Yuan, puts Lvbu on the right.
            rightCamp = myCamp == GameClient.EHuLaoCamp.EHuLaoCamp_Lvbu ? GameClient.EHuLaoCamp.EHuLaoCamp_Yuan : GameClient.EHuLaoCamp.EHuLaoCamp_Lvbu;

            Sprite_LeftCamp.spriteName = myCamp == GameClient.EHuLaoCamp.EHuLaoCamp_Lvbu ? LVBU : QUNXIONG;
            Sprite_RightCamp.spriteName = myCamp == GameClient.EHuLaoCamp.EHuLaoCamp_Lvbu ? QUNXIONG : LVBU;

            // Shows the panel with both labels at 0 and the slider centred.
            SetData(0, 0);
        }

        public void SetData(System.Collections.Generic.Dictionary<int, int> scoreDict)
        {
            // Keys are camp enum values cast to int, and a camp missing from the dictionary counts
            // as 0.
            int leftScore = scoreDict.ContainsKey((int)leftCamp) ? scoreDict[(int)leftCamp] : 0;
            int rightScore = scoreDict.ContainsKey((int)rightCamp) ? scoreDict[(int)rightCamp] : 0;

            SetData(leftScore, rightScore);
        }

        /// <summary>
        /// 设置数据
        /// </summary>
        public void SetData(int leftScore, int rightScore)
        {
            // Every score update also makes the panel visible.
            Enable(true);

            Label_LeftScore.text = leftScore.ToString();
            Label_RightScore.text = rightScore.ToString();

            // Avoids dividing by zero below, so an empty match shows an even 0.5 bar.
            if (leftScore == 0 && rightScore == 0)//0,0
            {
                Slider_Score.value = 0.5f;
            }
            else
            {
                // Gives the left side's share of the total; 30 against 10 gives 30 / 40 = 0.75.
                var value = Mathf.Clamp(leftScore / (float)(leftScore + rightScore), MINSLIDERVALUE, MAXSLIDERVALUE);
                Slider_Score.value = value;
            }
        }

        public void Enable(bool enable)
        {
            // Activation is skipped when no panel object is held.
            if (gameObject != null)
            {
                gameObject.SetActive(enable);
            }
        }
    }

    /// <summary>
    /// 系统开放信息
    /// </summary>
    public class PVPOpenInfo
    {
        public EPVPSysType type;                        //玩法类型
        public GameClient.ELimitSystemType limitType;   //限时类型
        public DateTime openTime;                       //开启时间
        public DateTime closeTime;                      //关闭时间
        public int[] week;                              //每周开启天数
        public int exWinCount;                          //额外胜利次数
        public int[] rewardIndex;                       //奖励索引

        public PVPOpenInfo()
        {
            type = EPVPSysType.None;
            limitType = GameClient.ELimitSystemType.LIMIT_SYS_NONE;
            // Preallocates two reward indices and seven weekday entries.
            rewardIndex = new int[2];
            week = new int[7];
        }
    }
}
