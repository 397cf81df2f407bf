/*
 * Builds and drives the wishing-tree panel from a prefab instance. The constructor finds child
 * widgets by name, hides the overlays, and wires the wish button, whose click runs a chain of
 * checks before calling the wishClick callback from WishTreeSys. RefreshSecenes takes each
 * tree-info reply, records whether the view is the player's own tree (playerId 0), derives the
 * harvest and wish countdowns from server timestamps, and updates the level slider, button look
 * and timers. Harvesting on the own tree starts a timed shake session, and the count is sent with
 * a wishingTree command when time runs out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static GameClient;

public class WishTreeUI
{
    /// <summary>
    /// Prefab path that WishTreeSys uses both to load the panel and to clear its bundle.
    /// </summary>
    public const string m_goStr = "WishTreeSys/WishTreeUI";
    const string m_treeLevelSliderStr = "Slider_WishTreeLevel";
    const string m_treeLevelSliderValueStr = "Label_SliderValue";

    const string m_treeLevelStr = "Label_WishTreeLevel";

    const string m_shakeSliderGoStr = "ShakeGo";
    const string m_shakeSliderStr = "Slider_ShakeCount";
    const string m_shakeSecLabelStr = "Label_SecCount";

    const string m_countDownGoStr = "CountDown";
    const string m_getRewardDesLabelStr = "Label_GetSec";

    const string m_getRewardBtnStr = "Button_Get";
    const string m_getRewardBtnDesStr = "Label";
    const string m_getRewardBtnBgStr = "Sprite";

    const string m_myWishStr = "Button_MyWish";

    const string m_btnMaskStr = "Panel_Mask";

    private GameObject m_go;
    private int m_playerId;

    private GameObject m_shakeHelpGo;
    private ShakeListener m_shakeListener;

    private System.Action<bool> m_wishingFxu;

    private UISlider m_treeLevelSlider;
    private UILabel m_treeLevelSliderValue;
    private UILabel m_sliderLev;
    private GameObject m_sliderFollow;
    private GameObject m_sliderFull;

    private GameObject m_shakeSliderGo;
    private UISlider m_shakeSlider;
    private UILabel m_shakeSecLabel;

    private GameObject m_countDownGo;
    private UILabel m_getRewardSecDes;

    private GameObject m_myWish;
    private UISprite m_myWishBtnBg;
    private UILabel m_myWishBtnDes;

    /// <summary>
    /// Seconds until the daily reset, set only on the own tree with stat 2.
    /// </summary>
    private long m_GetDownNum;
    /// <summary>
    /// Wish timestamp minus now in seconds; it may be negative, which means no wish countdown.
    /// </summary>
    private long m_WishDownNum;
    /// <summary>
    /// Timer ids, where -1 means no timer; each setup method kills the previous timer before
    /// starting a new one.
    /// </summary>
    private int m_GetDownId = -1;
    private int m_WishDownId = -1;

    private GameObject m_clickMask;
    /// <summary>
    /// Repeat timer for the shake session, stopped in OverShake.
    /// </summary>
    private int m_timerId = -1;

    /// <summary>
    /// Holds home_wish_stat (0, 1 or 2) as an int.
    /// </summary>
    private int m_isGetReward;
    private bool isMyScene = false;

    /// <summary>
    /// Seconds left in the shake session; SetSecFunc lowers it by one each second.
    /// </summary>
    private float m_ShakeTimerMake = 10;
    /// <summary>
    /// Caps the shake count that is sent and divides it for the slider.
    /// </summary>
    private float m_ShakeCountMax = 1;
    private float m_shakeCount = 1;

    private float m_wishingCountMax;
    /// <summary>
    /// True when the tree has stat 2, or, on a friend's tree, stat 1 or 2; while true the wish
    /// click only shows a message.
    /// </summary>
    private bool m_curIsGetReward;

    public WishTreeUI(GameObject obj, System.Action wishClick, System.Action<bool> wishingFxu)
    {
        m_ShakeCountMax = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WishingShakeCountMax");
        m_wishingCountMax = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WishingTreeDailyCount");
        m_ShakeTimerMake = (int)EldaRaCore.GetIntance().getGlobalVar("GV_WishingShakeTimer");
        m_go = obj;
        m_go.SetActive(false);
        m_shakeHelpGo = new GameObject();
        m_wishingFxu = wishingFxu;

        m_treeLevelSlider = TGCommonFunc.GetComponentByName<UISlider>(m_go, m_treeLevelSliderStr);
        // Every lookup name must match a child in the prefab; the value label and both effects are
        // searched under the slider object.
        m_treeLevelSliderValue = TGCommonFunc.GetComponentByName<UILabel>(m_treeLevelSlider.gameObject, m_treeLevelSliderValueStr);
        m_sliderLev = TGCommonFunc.GetComponentByName<UILabel>(m_go, m_treeLevelStr);
        m_sliderFollow = TGCommonFunc.GetGameObjectByName(m_treeLevelSlider.gameObject, "FXU_WishFllow");
        m_sliderFull = TGCommonFunc.GetGameObjectByName(m_treeLevelSlider.gameObject, "FXU_WishFull");

        m_shakeSliderGo = TGCommonFunc.GetGameObjectByName(m_go, m_shakeSliderGoStr);
        m_shakeSliderGo.SetActive(false);
        m_shakeSlider = TGCommonFunc.GetComponentByName<UISlider>(m_go, m_shakeSliderStr);
        m_shakeSecLabel = TGCommonFunc.GetComponentByName<UILabel>(m_go, m_shakeSecLabelStr);

        m_clickMask = TGCommonFunc.GetGameObjectByName(m_go, m_btnMaskStr);
        m_clickMask.SetActive(false);

        m_countDownGo = TGCommonFunc.GetGameObjectByName(m_go, m_countDownGoStr);
        m_countDownGo.SetActive(false);
        m_getRewardSecDes = TGCommonFunc.GetComponentByName<UILabel>(m_go, m_getRewardDesLabelStr);


        m_myWish = TGCommonFunc.GetGameObjectByName(m_go, m_myWishStr);
        m_myWishBtnBg = TGCommonFunc.GetComponentByName<UISprite>(m_myWish, m_getRewardBtnBgStr);
        m_myWishBtnDes = TGCommonFunc.GetComponentByName<UILabel>(m_myWish, m_getRewardBtnDesStr);
        // The checks run in order: no info returns silently, own tree at stat 1 starts harvesting,
        // then the daily cap, a wish time of 1, a harvested tree and a running wish countdown each
        // show a message; only if all pass is wishClick called.
        TGCommonFunc.AddBtnMsg(m_myWish, delegate(GameObject btnGo)
        {
            //state 0：空 1：己收获 2：他人收获
            if (game_client_.m_homeWishTreeInfo == null)
            {
                return;
            }

            if (game_client_.m_homeWishTreeInfo.home_wish_stat == 1 && isMyScene)
            {
                OnClickGetReward();
                return;
            }

            if (game_client_.m_homeWishTreeInfo.player_wish_count >= m_wishingCountMax)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("今日许愿次数已达上限");
                return;
            }

            if (game_client_.m_homeWishTreeInfo.player_wish_time == 1)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("一天可以给自己许愿一次");
                return;
            }

            if (m_curIsGetReward)
            {
                if (m_playerId == 0)
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("今天已经收获过了，明天才可操作噢~");
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("好友许愿池已满或已经收获过，明天才可操作噢~");
                }
                return;
            }

            if (m_WishDownNum > 0)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("主公莫慌，许愿倒计时还未结束喔~");
                return;
            }
            wishClick();
        }, UIButtonMsg.Trigger.OnClick);
    }

    public void RefreshSecenes(GameClient.HomeLandWishTreeInfo info, int playerId)
    {
        // Reset first, so a null info leaves it false and changes nothing else.
        m_curIsGetReward = false;
        if (info == null) { return; }
        m_curIsGetReward = (info.home_wish_stat == 2);

        m_countDownGo.SetActive(false);

        m_playerId = playerId;
        
        isMyScene = (m_playerId == 0);

        m_isGetReward = info.home_wish_stat;

        // All countdowns are in seconds. Example: a reset stamp one hour ahead with stat 2 gives
        // m_GetDownNum 3600, and the first tick shows 00:59:59.
        long curTimeStamp = (long)GameClient.getDateSec();
        if (isMyScene)
        {
            //state 0：空 1：己收获 2：他人收获
            long curNextResetStamp = info.fresh_daily_time;
            // CompareTo returning 1 means the reset stamp is later than now.
            if (curNextResetStamp.CompareTo(curTimeStamp) == 1 && m_isGetReward == 2)
            {
                m_GetDownNum = curNextResetStamp - curTimeStamp;
            }
            else
            {
                m_GetDownNum = 0;
            }
        }

        Dictionary<long, long> idToTimeMap = info.player_id_to_time_map;
        long timeStamp = 0;
        if (!isMyScene)
        {
            long id = ClientImport.getPlayerDBId(game_client_.local_client_id_);
            // A missing entry counts as 0, which makes m_WishDownNum negative, so no wish
            // countdown is started.
            timeStamp = idToTimeMap.ContainsKey(id) ? idToTimeMap[id] : 0;
        }
        else
        {
            timeStamp = info.player_wish_time;
        }        
        m_WishDownNum = timeStamp - curTimeStamp;

        int maxCount = info.home_max_count;
        // The count is cast to float before dividing, so 3 of 5 gives 0.6; a value of exactly 1
        // shows the full effect below.
        m_treeLevelSlider.value = (float)info.home_cur_wish_count / maxCount;
        int curCount = info.home_cur_wish_count;
        int maxC = info.home_max_count;
        m_treeLevelSliderValue.text = string.Format("{0}/{1}", curCount, maxC);
        m_sliderLev.text = info.home_wish_lev + "级";

        if (m_treeLevelSlider.value > 0)
        {
            m_sliderFollow.SetActive(true);
        }
        else
        {
            m_sliderFollow.SetActive(false);
        }
        if (m_treeLevelSlider.value == 1)
        {
            m_sliderFull.SetActive(true);
        }
        else
        {
            m_sliderFull.SetActive(false);
        }

        // The wishing effect turns on only on the own tree with stat 1.
        if (m_wishingFxu != null && m_isGetReward == 1 && m_playerId == 0)
        {
            m_wishingFxu(true);
        }

        if (!isMyScene)
        {
            m_countDownGo.SetActive(false);
            // On a friend's tree with stat 1 or 2, the button is greyed and the method returns,
            // skipping SetBtnState and the countdown setup.
            if (info.home_wish_stat == 1 || info.home_wish_stat == 2)
            {
                m_curIsGetReward = true;
                m_myWishBtnBg.spriteName = "button1_0";
                m_myWishBtnDes.text = "[8796a2]许 愿[-]";
                return;
            }
            m_myWish.SetActive(true);
        }

        if (isMyScene && m_isGetReward == 2)
        {
            m_countDownGo.SetActive(true);
        }
        
        SetBtnState(isMyScene);
        SetCountDown();
        SetCountDownWish();
    }

    /// <summary>
    /// 按钮状态（主角场景显示两种状态）
    /// </summary>
    void SetBtnState(bool isMyScene)
    {
        m_myWish.SetActive(true);
        m_myWishBtnBg.spriteName = m_WishDownNum <= 0 && game_client_.m_homeWishTreeInfo.player_wish_count < m_wishingCountMax ? "button1" : "button1_0";
        m_myWishBtnDes.text = m_WishDownNum >= 0 && game_client_.m_homeWishTreeInfo.player_wish_count < m_wishingCountMax ? "[8796a2]许 愿[-]" : "[f5f5f5]许 愿[-]";
        if (isMyScene)
        {
            if (m_isGetReward == 1)
            {
                m_myWishBtnBg.spriteName = "button1";
                m_myWishBtnDes.text = "[f5f5f5]收 获[-]";
            }
            else if (m_isGetReward == 2)
            {
                m_myWishBtnBg.spriteName = "button1_0";
                m_myWishBtnDes.text = "[8796a2]收 获[-]";
            }
        }
    }

    /// <summary>
    /// 刷新收获cd
    /// </summary>
    void SetCountDown()
    {
        if (m_GetDownId != -1)
        {
            TimerHelper.KillTimer(m_GetDownId);
            m_GetDownId = -1;
        }
        if (m_GetDownNum > 0)
        {
            m_GetDownId = TimerHelper.SetRepeatTimer(CountDownFunc, 1.0f);
        }
    }

    /// <summary>
    /// 收获cd
    /// </summary>
    void CountDownFunc()
    {
        // The value is lowered before it is shown, so 3600 is displayed as 00:59:59; at 0 or
        // below, the panel hides and the timer kills itself.
        m_GetDownNum--;

        if (m_getRewardSecDes != null)
        {
            System.TimeSpan t = System.TimeSpan.FromSeconds(m_GetDownNum);
            string hour = t.Hours.ToString("00");
            string minute = t.Minutes.ToString("00");
            string second = t.Seconds.ToString("00");
            m_getRewardSecDes.text = (string.Format("{0}:{1}:{2}", hour, minute, second));
        }
        if (m_GetDownNum <= 0)
        {
            m_countDownGo.SetActive(false);
            TimerHelper.KillTimer(m_GetDownId);
            m_GetDownId = -1;
        }
    }

    void SetCountDownWish()
    {
        // Kills any timer from an earlier refresh first, then returns when the new value is 0 or less.
        if (m_WishDownId != -1)
        {
            TimerHelper.KillTimer(m_WishDownId);
            m_WishDownId = -1;
        }
        if (m_WishDownNum <= 0)
        {
            return;
        }

        m_WishDownId = TimerHelper.SetRepeatTimer(CountDownWishFunc, 1.0f);
    }

    void CountDownWishFunc()
    {
        // When the wish countdown ends, a stat-0 tree gets the bright wish button back; stat 1 or
        // 2 keeps its harvest look.
        m_WishDownNum--;

        if (m_WishDownNum <= 0)
        {
            TimerHelper.KillTimer(m_WishDownId);
            m_WishDownId = -1;
            if (!(m_isGetReward == 1 || m_isGetReward == 2))
            {
                m_myWishBtnBg.spriteName = "button1";
                m_myWishBtnDes.text = "[f5f5f5]许 愿[-]";
            }
        }
    }

    //日志

    public void RefreshLog()
    {
        List<string> logs = new List<string>();
    }

    void OnClickGetReward()
    {
        // The mask blocks other clicks until OverShake hides it.
        m_shakeSliderGo.SetActive(true);
        m_clickMask.SetActive(true);

        m_shakeSlider.value = 0;
        m_shakeCount = 0;
        // The one-second timer drives SetSecFunc, and the new helper object hosts the
        // ShakeListener, whose ShakeNotify updates the slider.
        m_timerId = TimerHelper.SetRepeatTimer(SetSecFunc, 1);
        //创建帮助类，用于相应摇一摇操作
        m_shakeHelpGo = new GameObject();
        m_shakeListener = TGCommonFunc.AddSingleComponent<ShakeListener>(m_shakeHelpGo);
        m_shakeListener.ShakeNotify = ShakeNotify;
        m_shakeListener.StartListen(true);
    }

    void SetSecFunc()
    {
        // Example: starting from 10, the first tick shows 00:09, and the session ends when the
        // value reaches 0.
        m_ShakeTimerMake--;
        if (m_shakeSecLabel != null)
        {
            System.TimeSpan t = System.TimeSpan.FromSeconds(m_ShakeTimerMake);
            string minute = t.Minutes.ToString("00");
            string second = t.Seconds.ToString("00");
            m_shakeSecLabel.text = (string.Format("{0}:{1}", minute, second));
        }

        if (m_ShakeTimerMake <= 0)
        {
            OverShake();
        }
    }

    /// <summary>
    /// Stops listening, destroys the helper, kills the timer and hides the overlays before sending
    /// the result.
    /// </summary>
    void OverShake()
    {
        if (m_shakeListener != null)
        {
            m_shakeListener.ShopListen();
            m_shakeListener = null;
        }
        if (m_shakeHelpGo != null)
        {
            GameObject.Destroy(m_shakeHelpGo);
            m_shakeHelpGo = null;
        }
        TimerHelper.KillTimer(m_timerId);
        m_timerId = -1;
        if (m_shakeSliderGo != null)
        {
            m_shakeSliderGo.SetActive(false);
        }
        m_clickMask.SetActive(false);

        // Example: 15 shakes with a maximum of 10 sends "wishingTree 10".
        if (m_shakeCount > m_ShakeCountMax)
        {
            m_shakeCount = m_ShakeCountMax;
        }
        string cmdStr = string.Format("wishingTree {0}", m_shakeCount);
        EldaRaCore.HandleGMCmd(cmdStr);
    }

    void OnClickLogBtn()
    {
        PublicDialogSys.GetInstance().ShowFlashDialog("功能暂时关闭");
    }

    void ShakeNotify(bool shake)
    {
        if (shake)
        {
            // ShakeCount is the listener's running total, so 4 shakes with a maximum of 10 sets
            // the slider to 0.4; each shake also vibrates the device.
            m_shakeCount = m_shakeListener.ShakeCount;
            m_shakeSlider.value = m_shakeCount / m_ShakeCountMax;
            iPhoneUtils.Vibrate();
        }
    }

    public void SetUIActive(bool active)
    {
        if (m_go != null)
        {
            m_go.SetActive(active);
        }
    }

    /// <summary>
    /// Destroys the panel and stops both countdown timers; the shake timer is handled by OverShake.
    /// </summary>
    public void Exit()
    {
        if (m_go != null)
        {
            UnityEngine.GameObject.Destroy(m_go);
            m_go = null;
        }
        if (m_GetDownId != -1)
        {
            TimerHelper.KillTimer(m_GetDownId);
            m_GetDownId = -1;
        }
        if (m_WishDownId != -1)
        {
            TimerHelper.KillTimer(m_WishDownId);
            m_WishDownId = -1;
        }
    }
   
}
