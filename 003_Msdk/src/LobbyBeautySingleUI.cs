/*
 * Plays one portrait's shake-for-reward scene. Show opens the panel and starts a timer. When the
 * timer fires, ShakeListener starts feeding ShakeNotify, which counts the shakes inside the
 * configured windows and ends the listening. OnShakeCallBack then passes the count to the
 * callback. ShowReward is called later by the manager with the server's result and switches the
 * portrait, line, reward item and critical badge. Closing through the background is allowed only
 * after EnableClose or ShowReward has set m_showReward and while no reward animation is playing.
 */
using UnityEngine;
using static GameClient;

/// <summary>
/// 爱情预兆美女界面
/// Piece_Details_Likeabilty
/// </summary>
public class LobbyBeautySingleUI {

    private GameObject m_gameObject;                        // 挂载界面的父节点
    private GameObject Texture_Bg;                          // 背景大图(可点击)
    private GameObject Button_Back;                         // 返回按钮
    

    // 界面元素
    private UITexture Texture_Beauty;                       // 美女
    private UILabel Label_Beauty;                           // 美女对话框
    private GameObject Sprite_Tips;                         // 长按查看提示
    private GameObject Reward_Panel;                        // 奖励容器
    private ItemNormalUI m_itemNormalUI;
    private GameObject Crit;                                // 暴击
    private UISprite Sprite_CritNum;                        // 暴击倍数

    // 特效相关
    private GameObject Curtain;                             // 幕布

    // 回调
    private ILobbyBeautyCallBack m_callBack;
    private ShakeListener m_shakeListener;                  // 摇晃监听

    private LobbyBeautyData m_data;    

    // 脚本控制的动画
    private Animation Animation_Panel;                      // Panel动画
    private Animation Animation_FXU_YaoYMod;                // 幕动画
    private TweenRotation TweenRotation_Sprite_Tips;        // 摇摆动画
    private TweenPosition TweenPosition_Sprite_Tips;        // 移动动画

    /// <summary>
    /// Id of the timer started in Show. Enable(false) and Destroy kill it so that a hidden screen
    /// never starts listening.
    /// </summary>
    private int m_timerId;
    /// <summary>
    /// Shakes counted inside the valid window. This is the value sent with OnShake and the one that
    /// picks the line in ShowReward.
    /// </summary>
    private int m_shakeCount;                               // 摇晃次数
    /// <summary>
    /// Seconds from the start of listening to the first shake. It is the origin of the valid and
    /// total windows.
    /// </summary>
    private float m_firstShakeTime;                         // 第一个摇晃发生时间
    /// <summary>
    /// Gates the background tap in OnClickBtn. Show clears it; EnableClose sets it.
    /// </summary>
    private bool m_showReward;                              // 是否已展示奖励

    /// <summary>
    /// Clip names used to play the animations and to check IsPlaying; they must match clips on the
    /// prefab's Animation components.
    /// </summary>
    private const string PANELOPEN = "FXU_LobbyBeautySingle_Anim";              // Panel打开动画
    private const string PANELSHOWREWARD = "FXU_LobbyBeautySingle_Reward_Anim"; // Panel显示奖励动画
    private const string CURTAINOPEN = "FXU_YaoYMod_Close";                     // 窗帘打开动画
    private const string CURTAINCLOSE = "FXU_YaoYMod_Open";                     // 窗帘关闭动画

    /// <summary>
    /// If the prefab fails to load, every field stays null and later calls will fail on them.
    /// </summary>
    public LobbyBeautySingleUI(ILobbyBeautyCallBack callBack) {
        m_callBack = callBack;
        GameObject uiCameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        // 获取
        m_gameObject = PubMethod.GetInstanceGObyPath("LobbySys/LobbyBeautySingle", uiCameraGO);

        if (m_gameObject != null) {
            // 获取
            Texture_Bg = TGCommonFunc.GetGameObjectByName(m_gameObject, "Texture_Bg");
            Button_Back = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Back");
            Texture_Beauty = TGCommonFunc.GetComponentByName<UITexture>(m_gameObject, "Texture_Beauty");
            Label_Beauty = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Beauty");
            Sprite_Tips = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_Tips");
            Reward_Panel = TGCommonFunc.GetGameObjectByName(m_gameObject, "Reward_Panel");
            m_itemNormalUI = new ItemNormalUI(TGCommonFunc.GetGameObjectByName(Reward_Panel, "RewardItemPrefab"));
            Crit = TGCommonFunc.GetGameObjectByName(Reward_Panel, "Crit");
            Sprite_CritNum = TGCommonFunc.GetComponentByName<UISprite>(Crit, "Sprite_CritNum");

            Curtain = TGCommonFunc.GetGameObjectByName(m_gameObject, "Curtain");

            // 脚本控制的动画
            Animation_Panel = m_gameObject.GetComponent<Animation>();
            Animation_FXU_YaoYMod = TGCommonFunc.GetComponentByName<Animation>(m_gameObject, "FXU_YaoYMod");

            TweenRotation_Sprite_Tips = Sprite_Tips.GetComponent<TweenRotation>();
            TweenPosition_Sprite_Tips = Sprite_Tips.GetComponent<TweenPosition>();

            // 按钮按下处理  + 声音           
            TGCommonFunc.AddBtnMsg(m_itemNormalUI.BoxGO, ShowTips, UIButtonMsg.Trigger.OnPress);
            // Press and release on the reward item show and hide its tooltip.
            TGCommonFunc.AddBtnMsg(m_itemNormalUI.BoxGO, HideTips, UIButtonMsg.Trigger.OnRelease);
            TGCommonFunc.AddBtnMsg(Texture_Bg, OnClickBtn);
            TGCommonFunc.AddBtnMsg(Button_Back, OnClickBtn);

            // The listener lives on the screen's root, so it is destroyed with it.
            m_shakeListener = TGCommonFunc.AddSingleComponent<ShakeListener>(m_gameObject);
            m_shakeListener.ShakeNotify = ShakeNotify;
        }
    }

    /// <summary>
    /// The background closes the whole feature; the back button only hides this screen and stops
    /// listening.
    /// </summary>
    private void OnClickBtn(GameObject go) {
        if (go == Texture_Bg && m_callBack != null) {
            // Taps during the reward or curtain animation are ignored so the result cannot be
            // skipped.
            if (Animation_Panel.IsPlaying(PANELSHOWREWARD) || Animation_FXU_YaoYMod.IsPlaying(CURTAINOPEN)) {
                // 动画正在播放则不可关闭
            }
            else if (m_showReward) {
                m_callBack.OnCloseSingle();
            }
        }
        else if (go == Button_Back) {
            Enable(false);
        }
    }

    private void ShowTips(GameObject go) {
        CommonTipsManager.getInstance().showTips(m_gameObject, m_itemNormalUI.DialogData);
    }

    private void HideTips(GameObject go) {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Resets the screen for a new portrait. With null data the previous portrait and line stay.
    /// </summary>
    public void Show(LobbyBeautyData data) {
        Enable(true);
        if (data != null) {
            m_data = data;
            // Loads the material from the "LobbyBeautyDialog/" folder plus the row's beautyRes2
            // name.
            Texture_Beauty.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("LobbyBeautyDialog/" + data.beautyRes2);
            Label_Beauty.text = data.beautySay;
        }
        EnableGo(Button_Back, true);
        EnableGo(Sprite_Tips, true);
        EnableGo(Reward_Panel, false);

        // 计时
        m_timerId = TimerHelper.SetTimer(delegate() {
            // Runs once after the delay of 4 given to TimerHelper: starts listening, switches the
            // tip to its rotation tween and hides the speech line.
            if (m_shakeListener != null) {
                m_shakeListener.StartListen(true);
            }
            Sprite_TipsShake(true);
            EnableGo(Label_Beauty.gameObject, false);
        }, 4);

        // Stopping first restarts the open animation from its start on a repeated Show.
        Animation_Panel.Stop();
        Animation_FXU_YaoYMod.Stop();
        Animation_Panel.Play(PANELOPEN);
        // Sets the curtain's default clip to CURTAINCLOSE so it plays on its own when the object
        // is activated.
        Animation_FXU_YaoYMod.clip = Animation_FXU_YaoYMod[CURTAINCLOSE].clip;
        Animation_FXU_YaoYMod.playAutomatically = true;
        Sprite_TipsShake(false);
        // 可以close
        m_showReward = false;
    }

    /// <summary>
    /// Toggles only on change and skips a null object.
    /// </summary>
    private void EnableGo(GameObject go, bool show) {
        if (go != null && go.activeSelf != show) {
            go.SetActive(show);
        }
    }

    /// <summary>
    /// The line and material depend on whether any shake was counted; with none, the no-shake line
    /// and the opening material are used.
    /// </summary>
    public void ShowReward(PlayerReward reward, int mutiNum, int range_index) {
        if (m_data != null) {
            bool isHasCount = m_shakeCount > 0;
            if (isHasCount) {
                // A range_index above 1 that still fits picks entry range_index-1 (3 gives [2]);
                // any other value falls back to entry 0. beautyShakeSay must have at least one
                // entry.
                Label_Beauty.text = range_index > 1 && m_data.beautyShakeSay.Length >= range_index ?
                    m_data.beautyShakeSay[range_index - 1] : m_data.beautyShakeSay[0];
                Texture_Beauty.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(
                    "LobbyBeautyDialog/" + m_data.beautyRes3);
            }
            else {
                Label_Beauty.text = m_data.beautyNoShakeSay;
                Texture_Beauty.material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(
                    "LobbyBeautyDialog/" + m_data.beautyRes2);
            }
        }

        ItemNormalData data = PubMethod.GetItemNormalData(reward, false);
        m_itemNormalUI.Show(data);
        m_itemNormalUI.nameShow = false;
        EnableGo(Sprite_Tips, false);
        EnableGo(Button_Back, false);
        EnableGo(Reward_Panel, true);
        EnableGo(Label_Beauty.gameObject, true);
        // The badge appears only for a multiplier above 1. For example, 3 shows sprite "vip_3".
        EnableGo(Crit, mutiNum > 1);
        if (mutiNum > 1) {
            Sprite_CritNum.spriteName = "vip_" + mutiNum;
        }
        // This animation pair blocks closing in OnClickBtn until it ends.
        Animation_Panel.Stop();
        Animation_FXU_YaoYMod.Stop();
        Animation_FXU_YaoYMod.Play(CURTAINOPEN);
        Animation_Panel.Play(PANELSHOWREWARD);

        // 可以close
        EnableClose();
    }

    /// <summary>
    /// Called by ShowReward and by the manager on a failed claim.
    /// </summary>
    public void EnableClose() {
        m_showReward = true;
    }

    /// <summary>
    /// The two tweens are exclusive: rotation while waiting for shakes, position otherwise.
    /// </summary>
    private void Sprite_TipsShake(bool shake) {
        TweenRotation_Sprite_Tips.enabled = shake;
        TweenPosition_Sprite_Tips.enabled = !shake;
    }

    /// <summary>
    /// Called by ShakeListener on each check, with shake telling whether that check saw a shake.
    /// </summary>
    private void ShakeNotify(bool shake) {
        // Case with no shake at all: after m_shakeWaitTime (default 10) it ends with a count of 0.
        if (m_shakeListener.ShakeCount == 0 && m_shakeListener.ListenTime >= LobbyBeautyMgr.GetInstance().m_shakeWaitTime) {  // 没有摇晃10秒钟无摇晃时
            m_shakeCount = 0;
            OnShakeCallBack();
        }
        else if (m_shakeListener.ShakeCount > 0) {
            // 记录第一个摇晃时间
            if (shake && m_shakeListener.ShakeCount == 1) {
                // Stored relative to the start of listening so it can be compared with ListenTime.
                m_firstShakeTime = Time.time - m_shakeListener.ListenStartTime;
            }
            // Only shakes before first+valid count. For example, first shake at 2 with valid 3:
            // shakes up to 5 update the count and vibrate.
            if (shake && m_shakeListener.ListenTime <= m_firstShakeTime + LobbyBeautyMgr.GetInstance().m_shakeValidTime) {
                // 摇晃一次有震动
                m_shakeCount = m_shakeListener.ShakeCount;
                Handheld.Vibrate();                         // 手机震动调用的真机的系统震动
            }
            // 第一次摇晃后到有效时间都没有摇晃则算是完成
            if (!shake && m_shakeListener.NoShakeCount > 15
                && m_shakeListener.ListenTime <= m_firstShakeTime + LobbyBeautyMgr.GetInstance().m_shakeTotalTime
                && m_shakeListener.ListenTime > m_firstShakeTime + LobbyBeautyMgr.GetInstance().m_shakeValidTime) {
                // Ends early after a quiet stretch of more than 15 checks between first+valid and
                // first+total (5 to 7 in the example).
                OnShakeCallBack();
            }
            // 摇晃超过规定时间会强制停止
            if (m_shakeListener.ListenTime > m_firstShakeTime + LobbyBeautyMgr.GetInstance().m_shakeTotalTime) {
                // Past first+total (7 in the example) it ends regardless of shaking.
                OnShakeCallBack();
            }
        }
    }

    /// <summary>
    /// Stops the listener before reporting; the report is skipped when no data was shown.
    /// </summary>
    private void OnShakeCallBack() {
        m_shakeListener.ShopListen();
        if (m_callBack != null && m_data != null) {
            m_callBack.OnShake(m_data.beautyId, m_shakeCount);
        }
    }

    /// <summary>
    /// Hiding also kills the pending timer and stops listening, so nothing is sent while hidden.
    /// </summary>
    public void Enable(bool enable) {
        EnableGo(m_gameObject, enable);
        if (!enable) {
            TimerHelper.KillTimer(m_timerId);
            m_shakeListener.ShopListen();
        }
    }

    /// <summary>
    /// Listener and timer are released along with the root object.
    /// </summary>
    public void Destroy() {
        Texture_Bg = null;
        Button_Back = null;
        Texture_Beauty = null;
        Label_Beauty = null;
        Sprite_Tips = null;
        Reward_Panel = null;
        Crit = null;
        Sprite_CritNum = null;
        Curtain = null;
        Animation_Panel = null;
        Animation_FXU_YaoYMod = null;
        TweenRotation_Sprite_Tips = null;
        TweenPosition_Sprite_Tips = null;
        if (m_itemNormalUI != null) {
            m_itemNormalUI.Destory();
            m_itemNormalUI = null;
        }
        TimerHelper.KillTimer(m_timerId);
        
        if (m_gameObject != null) {
            Object.Destroy(m_gameObject);
            m_gameObject = null;
            m_shakeListener = null;
        }
    }
}
