/*
 * Two NGUI panel controllers for runes, one for strengthening and one for synthesis, plus a small
 * holder that pairs a synthesis slot with its overlays. Each controller instantiates a prefab
 * under a parent, looks up children by name and forwards clicks to an IFuWenHandler or callback.
 * The strengthen panel keeps the selected rune, the discounted cost, the coins owned and the last
 * result in fields. SetStrengthData fills those fields, FreshData draws them, and ShowSynthResult
 * starts the result animation and arms a 0.1 s timer whose OnAnimEnd redraws the panel and
 * notifies the handler. The synthesis panel shows a top rune and four material slots, and 1.4 s
 * after ShowSynthResult it shows the outcome and empties the slots.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Controller for the strengthen panel. While ten-times mode is on, it blocks slot clicks, toggles
/// and both strengthen buttons.
/// </summary>
public class FuwenFunctionStrengthUI
{
    public GameObject m_ui;                     // UI界面
    GameObject m_strengthResult = null;         // 强化结果
    GameObject m_strengthLowLev = null;         // 强化失败提示
    GameObject m_strenghtCrazing = null;        // 强化失败魔力消减

    UISprite m_spriteNum = null;                // 失败的等级
    FuWenSysItemUI m_item = null;               // 强化符文
    FuWenSysItemUI m_guardItem = null;          // 保护符文目标
    FuWenSysItemUI m_successItem = null;        // 成功符文目标
    UILabel m_costValue = null;                 // 花费
    UILabel m_haveValue = null;                 // 拥有
    UISprite m_strengthBtnBg = null;            // 强化按钮背景
    UISprite m_tenTimesBtnBg = null;            // 连续10次按钮背景
    UISprite m_resultLabel = null;              // 强化结果文字
    UISprite m_resultHalo = null;               // 强化结果光
    GameObject m_boom = null;                   // 爆炸
    GameObject m_strength = null;               // 强化
    List<ScreenPannerHelper> m_helpers = null;  // 粒子特效

    int m_timerID = 0;                          // 定时器ID
    IFuWenHandler m_callBack = null;            // 合成回调
    FuWenSysItemData m_itemData = null;         // 选择的符文信息
    int m_cost = 0;                             //花费
    int m_have = 0;                             // 拥有
    /// <summary>
    /// Zero means no result is pending. FreshData plays sounds and shows failure hints only for 1
    /// or 2.
    /// </summary>
    int m_success = 0;                          // 是否成功，1表示成功，2表示失败
    /// <summary>
    /// -1 makes FreshData clear the selection and disable both buttons. SetStrengthData writes -2
    /// so the rune is drawn normally. After a failure, another negative value shows the crazing
    /// hint, a positive value shows the sprite named by that number, and 0 shows neither hint.
    /// </summary>
    int m_faileType = 0;                        // 失败类型

    /// <summary>
    /// StrengthCall does nothing while this is true. Every assignment here sets it to false.
    /// </summary>
    bool m_playParticle = false;                // 播放粒子动画
    /// <summary>
    /// Given by SetTimes from outside. StrengthCall reports 10 minus this value as the number of
    /// strengthenings done, so 10 means none were done yet.
    /// </summary>
    int m_times = 0;                            // 次数
    UIToggle m_protectToggle = null;            // 保护符文开关
    UIToggle m_luckyToggle = null;              // 幸运符文开关

    Animation m_animation = null;               // 强化图盘动画;

    UILabel m_costLab = null;                   // 连续强化10次的cost;
    GameObject m_mulityResult = null;           // 连续强化游戏对象
    /// <summary>
    /// ID of the rune passed to SetStrengthData, or 0 when it was given null.
    /// </summary>
    public int m_runeID = 0;                // 符文ID
    bool m_tenTimesStrength = false;            // 是否连续强化
    /// <summary>
    /// Stored by ShowSynthResult and run at the end of OnAnimEnd, after FreshData and the handler
    /// callback.
    /// </summary>
    System.Action m_setDataCall = null;
    private GameObject m_strengthContainer;     // 连续强化容器
    private GameObject m_god;                   // 主神徽章
    private GameObject m_green;                 // green符文
    // 构造函数
    public FuwenFunctionStrengthUI(GameObject parent, IFuWenHandler callBack)
    {
        // callBack为空报错返回
        if (callBack == null)
        {
            // Returns before the prefab is instantiated, so m_ui and every other reference stay
            // null.
            EldaRaCore.LogError("callBack is null");
            return;
        }
        m_callBack = callBack;
        m_success = 0;
        m_playParticle = false;
        // All later lookups search inside this instance, so the prefab's child names must match
        // the names used here.
        m_ui = PubMethod.GetInstanceGObyPath(string.Format("FuWenSys/FuwenFunctionUI/Strengthen"), parent);
        m_strengthResult = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_strengthFuWenResultStr);
        m_animation = m_strengthResult.GetComponent<Animation>();
        m_strengthLowLev = TGCommonFunc.GetGameObjectByName(m_strengthResult, FuWenSysPredefine.m_strengthLowLevStr);
        m_strenghtCrazing = TGCommonFunc.GetGameObjectByName(m_strengthResult, FuWenSysPredefine.m_strenghtCrazingStr);
        m_spriteNum = TGCommonFunc.GetComponentByName<UISprite>(m_strengthLowLev, FuWenSysPredefine.m_spriteNumStr);
        m_costValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_strengthCostValueStr);
        m_haveValue = TGCommonFunc.GetComponentByName<UILabel>(m_ui, FuWenSysPredefine.m_strengthHaveValueStr);
        GameObject item = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_strengthFuWenItemStr);
        m_item = new FuWenSysItemUI(item);
        // The main slot stays hidden until FreshData fills it from m_itemData.
        m_item.SetActive(false, true, false);
        // 保护符文
        GameObject protectGo = TGCommonFunc.GetGameObjectByName(m_ui, "GuardItem");
        GameObject protectItem = TGCommonFunc.GetGameObjectByName(protectGo, "FuWenItem");
        m_guardItem = new FuWenSysItemUI(protectItem);
        m_guardItem.SetItemClickHandler(ItemClickType.OnClickGuardItemCall, (List<object> list) => 
        {
            if (m_callBack != null && !m_tenTimesStrength)
            {
                m_callBack.OnClickGuardItemCall();
            }
        });
        // 幸运符文
        GameObject successGo = TGCommonFunc.GetGameObjectByName(m_ui, "SuccessItem");
        // The protectItem variable is reused here to hold the success slot's item object.
        protectItem = TGCommonFunc.GetGameObjectByName(successGo, "FuWenItem");
        m_successItem = new FuWenSysItemUI(protectItem);
        m_successItem.SetItemClickHandler(ItemClickType.OnClickSuccessItemCall, (List<object> list) =>
        {
            if (m_callBack != null && !m_tenTimesStrength)
            {
                m_callBack.OnClickSuccessItemCall();
            }
        });
        m_protectToggle = TGCommonFunc.GetComponentByName<UIToggle>(m_ui, "Toggle0");
        m_protectToggle.value = false;
        // Passes the guard slot type and the toggle's new value, so the handler can fill or clear
        // that slot.
        EventDelegate.Add(m_protectToggle.onChange, delegate()
        {
            if (m_callBack != null && !m_tenTimesStrength)
            {
                m_callBack.OnAutoAddProtectItem((int)ItemClickType.OnClickGuardItemCall, m_protectToggle.value);
            }
        }
        );

        // Runs as a separate click message on the same toggle. It only shows a prompt when no rune
        // is selected and does not undo the toggle change.
        TGCommonFunc.AddBtnMsg(m_protectToggle.gameObject, (GameObject obj) =>
        {
            if (m_itemData == null)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文！");
            }
        });

        m_luckyToggle = TGCommonFunc.GetComponentByName<UIToggle>(m_ui, "Toggle1");
        m_luckyToggle.value = false;
        EventDelegate.Add(m_luckyToggle.onChange, delegate()
        {
            if (m_callBack != null && !m_tenTimesStrength)
            {
                m_callBack.OnAutoAddSuccessItem((int)ItemClickType.OnClickSuccessItemCall, m_luckyToggle.value);
            }
        }
        );
        TGCommonFunc.AddBtnMsg(m_luckyToggle.gameObject, (GameObject obj) =>
        {
            if (m_itemData == null)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文！");
            }
        });

        // 连续强化
        GameObject tenTimes = TGCommonFunc.GetGameObjectByName(m_ui, "Button_StrengthTenTimes");
        // Sends the rune IDs in the guard and success slots. A slot cleared by ResetItem sends 0.
        TGCommonFunc.AddBtnMsg(tenTimes, (GameObject obj) =>
        {
            if(m_itemData == null)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文！");
                return;
            }
            if (!m_tenTimesStrength && m_callBack != null)
            {
                m_callBack.OnTenTimesStrength(m_itemData.m_fuWenID, m_guardItem.RuneID, m_successItem.RuneID);
            }
        });

        GameObject strengthBtn = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_strengthBtnStr);
        // The main button gives no feedback itself. All checks and the server request happen in
        // StrengthCall.
        TGCommonFunc.AddBtnMsg(strengthBtn, (GameObject obj) =>
        {
            if (!m_tenTimesStrength)
            {
                StrengthCall();
            }
        });
        // The sprite names of these backgrounds also act as the enabled state. FreshData sets
        // them, and StrengthCall reads the main one.
        m_strengthBtnBg = TGCommonFunc.GetComponentByName<UISprite>(strengthBtn, FuWenSysPredefine.m_backgroundStr);

        m_tenTimesBtnBg = TGCommonFunc.GetComponentByName<UISprite>(tenTimes, FuWenSysPredefine.m_backgroundStr);

        m_resultLabel = TGCommonFunc.GetComponentByName<UISprite>(m_strengthResult, FuWenSysPredefine.m_resultLabelSprStr);
        m_resultHalo = TGCommonFunc.GetComponentByName<UISprite>(m_strengthResult, FuWenSysPredefine.m_resultHaloSprStr);
        m_boom = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_FuWenQiangHua_Boom");
        m_strength = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_FuWenQiangHua");
        m_mulityResult = TGCommonFunc.GetGameObjectByName(m_ui, "MuiltyStrengthGo");
        m_costLab = TGCommonFunc.GetComponentByName<UILabel>(m_mulityResult, "Label_Cost");

        // All result and effect objects start hidden. The show methods turn them on later.
        m_boom.SetActive(false);
        m_strength.SetActive(false);
        m_strengthLowLev.SetActive(false);
        m_strenghtCrazing.SetActive(false);
        m_strengthResult.SetActive(false);

        m_helpers = new List<ScreenPannerHelper>();
        // Only direct children of the effect object are searched. Children without a
        // ScreenPannerHelper are skipped.
        for (int i = 0; i < m_strength.transform.childCount; ++i)
        {
            ScreenPannerHelper pannerHelper = m_strength.transform.GetChild(i).GetComponent<ScreenPannerHelper>();
            if (pannerHelper != null)
            {
                m_helpers.Add(pannerHelper);
            }
        }

        // m_god and m_green are still null at this point, so the reset skips them. That is why
        // they are looked up and hidden separately just below.
        ResetItem();
        m_mulityResult.SetActive(false);
        m_strengthContainer = TGCommonFunc.GetGameObjectByName(m_ui, "StrengthContainer");
        m_strengthContainer.SetActive(false);
        m_god = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_God");
        m_green = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_Green");
        m_god.SetActive(false);
        m_green.SetActive(false);

        GameObject collider = TGCommonFunc.GetGameObjectByName(m_ui, "ContainerCollider");
        // Forwarded even in ten-times mode, unlike the other clicks.
        TGCommonFunc.AddBtnMsg(collider, new UIMsgDelegate((GameObject obj) =>
            {
                if (m_callBack != null)
                {
                    m_callBack.OnFuwenPlayTween(null);
                }
            }));
    }

    // 销毁
    public void Destroy()
    {
        // Killing the timer first stops a pending OnAnimEnd from running against destroyed
        // objects.
        TimerHelper.KillTimer(m_timerID);

        if (m_item != null)
        {
            m_item.Destroy();
            m_item = null;
        }
        if (m_guardItem != null)
        {
            m_guardItem.Destroy();
            m_guardItem = null;
        }
        if (m_successItem != null)
        {
            m_successItem.Destroy();
            m_successItem = null;
        }
        if (m_ui != null)
        {
            Object.Destroy(m_ui);
            m_ui = null;
        }
    }

    // 设置是否激活
    public void SetActive(bool active)
    {
        // The transient effects and the result are hidden whether the panel is being shown or
        // hidden.
        m_ui.SetActive(active);
        m_mulityResult.SetActive(false);
        m_boom.SetActive(false);
        m_strength.SetActive(false);
        m_strengthResult.SetActive(false);
        m_strengthLowLev.SetActive(false);
    }

    // 设置保护或成功符文信息
    public void SetGuardOrSuccessItemData(int type, FuWenSysItemData itemData)
    {
        if (itemData == null)
        {
            return;
        }
        // Any type other than the guard type goes to the success slot.
        FuWenSysItemUI item = type == (int)ItemClickType.OnClickGuardItemCall ? m_guardItem : m_successItem;
        item.SetData(itemData, false, false, false);
        // The badge effect stays on until ResetProtectItem or ResetSuccessItem hides it.
        if (m_god != null && m_green != null)
        {
            if (type == (int)ItemClickType.OnClickGuardItemCall)
            {
                m_god.SetActive(true);
            }
            else
            {
                m_green.SetActive(true);
            }
        }
    }

    // 重置保护符文和成功符文
    public void ResetItem()
    {
        ResetProtectItem();
        ResetSuccessItem();
    }

    // 重置保护符文
    public void ResetProtectItem()
    {
        m_guardItem.SetActive(false, true, true);
        // A RuneID of 0 is what the strengthen requests send when no guard rune is used.
        m_guardItem.RuneID = 0;
        if (m_god != null)
        {
            m_god.SetActive(false);
        }
    }

    // 重置成功符文
    public void ResetSuccessItem()
    {
        m_successItem.SetActive(false, true, true);
        // Cleared to 0 so that later requests send no lucky rune.
        m_successItem.RuneID = 0;
        if (m_green != null)
        {
            m_green.SetActive(false);
        }
    }

    // 重置Toggle
    public void ResetToggleValue()
    {
        ResetProtectToggle();
        ResetLuckyToggle();
    }

    // 获取保护符文Toggle值
    public bool GetProectToggleValue()
    {
        return m_protectToggle.value;
    }

    // 获取（幸运符文）成功Toggle值
    public bool GetSuccessToggleValue()
    {
        return m_luckyToggle.value;
    }

    // 重置保护符文Toggle
    public void ResetProtectToggle()
    {
        m_protectToggle.value = false;
    }

    // 重置幸运符文Toggle
    public void ResetLuckyToggle()
    {
        m_luckyToggle.value = false;
    }

    /// <summary>
    /// Stores a new selection and its prices. With set false, only the fields change: the panel is
    /// not redrawn and m_faileType keeps its old value.
    /// </summary>
    public void SetStrengthData(FuWenSysItemData itemdata, int costValue, int haveValue, bool set = true)
    {
        m_runeID = 0;
        if (itemdata != null)
        {
            m_runeID = itemdata.m_fuWenID;
        }
        m_success = 0;
        // Cancels a pending OnAnimEnd so that an old result does not redraw over the new data.
        TimerHelper.KillTimer(m_timerID);
        m_playParticle = false;
        m_itemData = itemdata;
        // The cost is cut by the time-limited rune discount and then truncated. For example, 999
        // with a factor of 0.8 gives 799.2, stored as 799.
        m_cost = (int)(costValue * PubMethod.GetTimeLimtActiveDiscount(GameClient.ETimeLimitDiscountType.RUNE_UP_DISCOUNT));
        m_have = haveValue;
        if (set)
        {
            // -2 sends FreshData down the normal drawing branch. With m_success reset to 0, no
            // result sound or hint appears.
            m_faileType = -2;
            m_item.m_preFuWenID = 0;
            FreshData();
        }
    }

    /// <summary>
    /// Records a strengthen outcome for display. The panel itself is redrawn 0.1 s later by
    /// OnAnimEnd.
    /// </summary>
    public void ShowSynthResult(bool success, int faileType, System.Action call)
    {
        m_strengthResult.SetActive(false);
        // Turning the result object off and on restarts it, even if it was already showing.
        m_strengthResult.SetActive(true);
        string playName = success == true ? "FXU_HeChengChengGongAnim" : "FXU_QiangHuaShiBaiAnim";
        // Rewinding the clip to 0 makes a repeated result play from the start.
        m_animation[playName].time = 0;
        m_animation.Play(playName);
        string labelStr = success == true ? FuWenSysPredefine.m_successLabelSprStr : FuWenSysPredefine.m_faileLabelSprStr;
        string haloStr = success == true ? FuWenSysPredefine.m_successtHaloSprStr : FuWenSysPredefine.m_failetHaloSprStr;
        m_resultLabel.spriteName = labelStr;
        m_resultLabel.transform.localPosition = Vector3.zero;
        m_resultHalo.spriteName = haloStr;
        m_setDataCall = call;

        m_strength.SetActive(false);
        TimerHelper.KillTimer(m_timerID);
        // Any earlier timer is killed first, so only one OnAnimEnd can be pending. The delay is a
        // fixed 0.1 s, not the clip length.
        m_timerID = TimerHelper.SetTimer(OnAnimEnd, 0.1f);

        // These fields are read by FreshData when the timer fires, so setting them after the timer
        // call is fine.
        m_faileType = faileType;
        if (success == true)
        {
            m_success = 1;
        }
        else
        {
            m_success = 2;
        }
    }

    /// <summary>
    /// Runs once per ShowSynthResult. The handler is assumed to be non-null here because the
    /// constructor set it.
    /// </summary>
    private void OnAnimEnd()
    {
        TimerHelper.KillTimer(m_timerID);

        FreshData();

        m_callBack.OnStrengthAnimEndCall();
        if (m_setDataCall != null)
        {
            m_setDataCall();
        }
    }

    /// <summary>
    /// Redraws the result hints, the main slot, the prices and the button states from the stored
    /// fields.
    /// </summary>
    public void FreshData()
    {
        if (m_success == 1 || m_success == 2)
        {
            m_playParticle = false;
            m_strenghtCrazing.SetActive(false);
            m_strengthLowLev.SetActive(false);
            if (m_success == 2)
            {

                // Example: a failure with m_faileType 3 shows the low-level hint with the sprite
                // named "3". With -1, the crazing hint shows and the selection is then cleared
                // below.
                if (m_faileType < 0)
                {
                    m_strenghtCrazing.SetActive(true);
                }
                else if (m_faileType > 0)
                {
                    m_strengthLowLev.SetActive(true);
                    m_spriteNum.spriteName = m_faileType.ToString();
                }

                PubMethod.PlaySound(AudioType.HP_L);
            }
            else
            {
                PubMethod.PlaySound(AudioType.HP_K);
            }
        }

        if (m_faileType == -1)
        {
            m_item.SetActive(false, true, false);
            m_costValue.text = "0";
            // The "##,###" format turns 1234567 into "1,234,567" but turns 0 into an empty string.
            m_haveValue.text = m_have.ToString("##,###");
            m_strengthBtnBg.spriteName = FuWenSysPredefine.m_synthBtnUNClick;
            m_tenTimesBtnBg.spriteName = FuWenSysPredefine.m_synthBtnUNClick;
            m_itemData = null;
        }
        else
        {
            // The last argument marks the slot as freshly strengthened only after a success.
            m_item.SetData(m_itemData, true, false, m_success == 1);
            m_costValue.text = m_cost.ToString("##,###");
            m_haveValue.text = m_have.ToString("##,###");
            // Zero is written out by hand because the group format would leave the label empty.
            if (m_cost == 0)
            {
                m_costValue.text = "0";
            }
            if (m_have == 0)
            {
                m_haveValue.text = "0";
            }
            int nCoin = (int)GameClient.game_client_.player_.coin_;
            // The main button needs coins at least equal to the cost, while ten-times needs
            // strictly more. With 500 coins and a cost of 500, only the main button is enabled. A
            // cost of 0 enables both.
            m_strengthBtnBg.spriteName = (nCoin >= m_cost || m_cost == 0) ? FuWenSysPredefine.m_synthBtnCanClick : FuWenSysPredefine.m_synthBtnUNClick;
            m_tenTimesBtnBg.spriteName = (nCoin > m_cost || m_cost == 0) ? FuWenSysPredefine.m_synthBtnCanClick : FuWenSysPredefine.m_synthBtnUNClick;
        }
    }

    // 强化回调
    public void StrengthCall()
    {
        // 播放动画中不点击
        if (!m_playParticle)
        {
            if (m_itemData == null)
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文！");
                return;
            }

            // This reads the affordability that FreshData stored in the sprite name, instead of
            // checking coins again.
            if (m_strengthBtnBg.spriteName == FuWenSysPredefine.m_synthBtnCanClick)
            {
                if (m_itemData != null)
                {
                    // Fetches the data for the next level. The requirement checked below belongs
                    // to level + 1.
                    GameClient.SFuwenStrengthenData levInfo = GameClient.game_client_.getRuneStrengthenData(m_itemData.m_level + 1);
                    //数据校验 最大强化等级也要检测服务器下发数据，始终以服务器为准
                    int maxstrengthen = GameClient.game_client_.getRuneStrengthenMaxLevel();
                    if (m_itemData.m_level >= maxstrengthen)
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog("已强化到最大等级！");
                        if (m_tenTimesStrength)
                        {
                            m_callBack.OnAutoStrengthErrorStop();
                        }
                        return;
                    }
                    // With no data for the next level it returns silently, with no prompt and no
                    // ten-times stop.
                    if (null == levInfo)
                    {
                        return;
                    }
                    if (GameClient.game_client_.player_.player_level_ >= levInfo.need_level_)
                    {
                        // Ten-times mode refuses runes already at level 15 or above. The manual
                        // button has no such cap.
                        if (m_tenTimesStrength && m_itemData != null && m_itemData.m_level >= 15)
                        {
                            PublicDialogSys.GetInstance().ShowFlashDialog("强化十次功能最多只能强化符文到15级，继续强化请使用左边的强化功能。");
                            m_callBack.OnAutoStrengthErrorStop();
                            return;
                        }
                        // Only this call sends a strengthen request. The guard and success IDs are
                        // 0 when those slots are empty.
                        m_callBack.OnStrengthFuWen(m_itemData.m_fuWenID, m_guardItem.RuneID, m_successItem.RuneID);
                    }
                    else
                    {
                        // The player level is too low for the next rune level. The message shows
                        // the rune's current level as the cap.
                        string strShowInfo = string.Format("当前强化上限为{0}级，每提升一定主公等级则额外开放一定等级的强化上限\n。请努力升级哦。", m_itemData.m_level.ToString());
                        PublicDialogSys.GetInstance().ShowFlashDialog(strShowInfo);
                        if (m_tenTimesStrength)
                        {
                            if(m_times != 10)
                            {
                                m_callBack.OnAutoStrengthErrorStop();
                            }
                        }
                        // Leaves ten-times mode on the handler side, whichever mode this call came
                        // from.
                        m_strengthContainer.SetActive(false);
                        m_callBack.SetTenStrengthFalse();
                    }
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文！");
                }
            }
            else if (m_faileType == -1)
            {
                if (m_tenTimesStrength)
                {
                    m_callBack.OnAutoStrengthErrorStop();
                    return;
                }
                PublicDialogSys.GetInstance().ShowFlashDialog("请选择一个符文！");
            }
            else
            {
                // Remaining case: a rune is selected but coins are short.
                if (m_tenTimesStrength)
                {
                    if (m_times != 10)
                    {
                        // For example, m_times 7 reports 3 strengthenings done before the money
                        // ran out.
                        string strContent = string.Format("金钱不足，进行了{0}次强化", (10 - m_times).ToString());
                        PublicDialogSys.GetInstance().ShowFlashDialog(strContent);
                    }
                    else
                    {
                        // When none of the ten steps has run yet, the get-coins dialog opens
                        // instead of a count.
                        PublicDialogSys.GetInstance().ShowGetPathDialog(GameClient.ECostType.ECOST_CASH, null);
                    }
                    m_callBack.OnAutoStrengthErrorStop();
                }
                else
                {
                    PublicDialogSys.GetInstance().ShowGetPathDialog(GameClient.ECostType.ECOST_CASH, null);
                }
            }
        }
    }

    public void SetTentimesStrength(bool tenTimesStrength)
    {
        // Turning off the toggles' colliders makes them unclickable while ten-times mode runs.
        // Both toggles need a BoxCollider2D.
        m_protectToggle.GetComponent<BoxCollider2D>().enabled = !tenTimesStrength;
        m_luckyToggle.GetComponent<BoxCollider2D>().enabled = !tenTimesStrength;
        m_strengthContainer.SetActive(tenTimesStrength);
        m_tenTimesStrength = tenTimesStrength;
    }

    public void SetTimes(int times)
    {
        m_times = times;
    }

    /// <summary>
    /// Turning the object off and on restarts its display each time the label is set.
    /// </summary>
    public void ShowLab(string label)
    {
        m_mulityResult.SetActive(false);
        m_mulityResult.SetActive(true);
        m_costLab.text = label;
    }

    public void HideMulityResult()
    {
        m_mulityResult.SetActive(false);
    }
}

/// <summary>
/// Pairs a synthesis rune slot with its placeholder flag and an optional overlay for more than four
/// selections. The overlay is hidden on construction.
/// </summary>
public class FuWenSynthItemUI
{
    public FuWenSysItemUI m_synthUI;
    public GameObject m_synthFlag;
    public GameObject m_mulityGo;
    public FuWenSynthItemUI(FuWenSysItemUI ui, GameObject flag, GameObject mulitGo = null)
    {
        m_synthUI = ui;
        m_synthFlag = flag;
        m_mulityGo = mulitGo;
        if (m_mulityGo != null)
        {
            m_mulityGo.SetActive(false);
        }
    }
}

// 符文合成UI
public class FuwenFunctionSynthsisUI
{
    const string m_pathStr = "FuWenSys/FuwenFunctionUI/Synthesis";

    const string m_synthFuWenStr = "SynthFuWen";
    const string m_synthStr = "Synth";
    const string m_synthBtnStr = "Button_Synth";

    const string m_fuwenItemStr = "FuWenItem";
    const string m_qualityStr = "Sprite_Question";

    /// <summary>
    /// Number of material slots, keyed 1 to 4 in m_dic.
    /// </summary>
    const int m_index = 4;
    GameObject m_ui = null;                                 // UI界面

    FuWenSynthItemUI m_fuwenSynth = null;                   // 合成栏符文
    Dictionary<int, FuWenSynthItemUI> m_dic = null;         // 合成材料

    System.Action m_callBack = null;                        // 合成回调
    int m_timerID = 0;                                      // 定时器ID

    GameObject m_synth = null;                              // 合成粒子特效
    FuWenSysItemData m_itemData = null;                     // 选中的符文信息
    bool m_success = false;                                 // 是否成功
    /// <summary>
    /// Critical-hit flag, read only by SetData when choosing which result object to show.
    /// </summary>
    bool m_iscrticle = false;                               // 是否暴击
    GameObject m_synthLabel = null;                         // 合成文字

    GameObject m_crticle = null;                            // 合成暴击特效
    GameObject m_fail = null;                               // 合成失败文字
    GameObject m_synthResult = null;                        // 合成成功文字
    IFuWenHandler m_handler = null;

    // 构造函数
    public FuwenFunctionSynthsisUI(GameObject parent, System.Action callBack, IFuWenHandler handler)
    {
        m_ui = PubMethod.GetInstanceGObyPath(m_pathStr, parent);
        m_callBack = callBack;
        m_handler = handler;

        // The top slot shows the selected or resulting rune. The keyed slots below hold the
        // materials.
        m_fuwenSynth = GetSynthItemUI(m_synthFuWenStr);

        m_dic = new Dictionary<int, FuWenSynthItemUI>();
        for (int i = 1; i <= m_index; ++i)
        {
            // Keys 1 to 4 map to children named Synth1 to Synth4.
            string curName = m_synthStr + i.ToString();
            FuWenSynthItemUI item = GetSynthItemUI(curName);
            m_dic.Add(i, item);
        }

        GameObject synthBtn = TGCommonFunc.GetGameObjectByName(m_ui, m_synthBtnStr);
        // The synth button only invokes the callback. All checks belong to the caller.
        TGCommonFunc.AddBtnMsg(synthBtn, OnSynthFuWen);

        m_synth = TGCommonFunc.GetGameObjectByName(m_ui, "FXU_HeCheng");
        m_synth.SetActive(false);
        m_synthLabel = TGCommonFunc.GetGameObjectByName(m_ui, "Label_MaxLevelTips");
        if (m_synthLabel != null)
        {
            m_synthLabel.SetActive(true);
        }

        m_crticle = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_critcleStr);
        m_crticle.SetActive(false);
        m_fail = TGCommonFunc.GetGameObjectByName(m_ui, "Faile");
        m_fail.SetActive(false);

        m_synthResult = TGCommonFunc.GetGameObjectByName(m_ui, FuWenSysPredefine.m_synthFuWenResultStr);

        GameObject go = TGCommonFunc.GetGameObjectByName(m_ui, "Colldier");
        // Each child of this object reports its zero-based child index to FuWenSelect.
        for (int i = 0; i < go.transform.childCount; ++i)
        {
            GameObject child = go.transform.GetChild(i).gameObject;
            // This local copy gives each lambda its own index. The for-loop variable is shared and
            // would be 4 for every click.
            int index = i;
            TGCommonFunc.AddBtnMsg(child, (GameObject obj) =>
                {
                    m_handler.FuWenSelect(index);
                });
        }
    }

    // 销毁
    public void Destroy()
    {
        // Killing the timer stops SetData from running after the prefab is destroyed.
        TimerHelper.KillTimer(m_timerID);
        if (m_ui != null)
        {
            Object.Destroy(m_ui);
            m_ui = null;
        }
    }

    /// <summary>
    /// Draws the selected materials, assuming dataList is not null.
    /// </summary>
    public void SetSelectFuwenData(List<FuWenSysItemData> dataList)
    {
        // With up to four entries, slot k shows entry k - 1, and missing or null entries show the
        // flag. For example, two entries fill slots 1 and 2 and flag slots 3 and 4.
        if (dataList.Count <= 4)
        {
            foreach (int key in m_dic.Keys)
            {
                if (m_dic[key].m_mulityGo != null)
                {
                    m_dic[key].m_mulityGo.SetActive(false);
                }
                if (key - 1 >= dataList.Count)
                {
                    m_dic[key].m_synthFlag.SetActive(true);
                    m_dic[key].m_synthUI.SetActive(false, true, true);
                    continue;
                }
                m_dic[key].m_synthFlag.SetActive(dataList[key - 1] == null);
                m_dic[key].m_synthUI.SetActive(dataList[key - 1] != null, true, true);
                if (dataList[key - 1] != null)
                {
                    m_dic[key].m_synthUI.SetData(dataList[key - 1], false, false, false);
                }
            }
            // 设置顶部符文信息
            SetTopFuwenData(m_itemData);
        }
        else
        {
            // With more than four entries, only the overlays are turned on. The slot contents and
            // the top slot are left as they were.
            foreach (int key in m_dic.Keys)
            {
                if (m_dic[key].m_mulityGo != null)
                {
                    m_dic[key].m_mulityGo.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// A null value shows the placeholder flag instead of a rune.
    /// </summary>
    public void SetTopFuwenData(FuWenSysItemData fuwenItemData)
    {
        if (fuwenItemData != null)
        {
            m_fuwenSynth.m_synthFlag.SetActive(false);
            m_fuwenSynth.m_synthUI.SetActive(true, true, true);
            m_fuwenSynth.m_synthUI.SetData(fuwenItemData, true, true, false);
        }
        else
        {
            m_fuwenSynth.m_synthFlag.SetActive(true);
            m_fuwenSynth.m_synthUI.SetActive(false, true, false);
        }
    }

    /// <summary>
    /// Empties the material slots but keeps the top slot and m_itemData.
    /// </summary>
    public void SetActive(bool active)
    {
        m_ui.SetActive(active);
        m_synthResult.SetActive(false);
        m_synth.SetActive(false);
        m_crticle.SetActive(false);
        m_fail.SetActive(false);
        foreach (int key in m_dic.Keys)
        {
            m_dic[key].m_synthFlag.SetActive(true);
            m_dic[key].m_synthUI.SetActive(false, true, true);
        }
    }

    /// <summary>
    /// Records the outcome and restarts the synthesis effect. The result text and slots update 1.4
    /// s later in SetData.
    /// </summary>
    public void ShowSynthResult(bool success, FuWenSysItemData itemData, bool crticle = false)
    {
        m_synth.SetActive(false);
        m_synth.SetActive(true);

        m_iscrticle = crticle;
        m_success = success;
        m_crticle.SetActive(false);
        m_fail.SetActive(false);
        m_itemData = itemData;

        m_synth.SetActive(false);
        m_synth.SetActive(true);
        // SetData runs after this delay and is the only place that uses the stored outcome.
        m_timerID = TimerHelper.SetTimer(SetData, 1.4f);
    }

    // 设置数据
    private void SetData()
    {
        TimerHelper.KillTimer(m_timerID);

        m_synthResult.SetActive(false);
        m_crticle.SetActive(m_success == true && m_crticle);
        m_fail.SetActive(m_success == false);
        m_synthResult.SetActive(m_success == true && m_iscrticle == false);
        m_crticle.SetActive(m_success == true && m_iscrticle == true);

        SetTopFuwenData(m_itemData);
        if (m_itemData != null)
        {
            SetTopFuwenData(m_itemData);
        }

        // The materials are treated as consumed whether the synthesis succeeded or failed.
        foreach (int key in m_dic.Keys)
        {
            m_dic[key].m_synthFlag.SetActive(true);
            m_dic[key].m_synthUI.SetActive(false, true, true);
        }

        // On failure, the top rune is cleared as well. On success, the new rune stays shown.
        if (!m_success)
        {
            ResetUI();
        }
    }

    // 重置Ui
    public void ResetUI()
    {
        // Clearing m_itemData first matters, because SetSelectFuwenData redraws the top slot from
        // it. The empty list then flags all four slots.
        m_itemData = null;
        SetSelectFuwenData(new List<FuWenSysItemData>());
        SetTopFuwenData(null);
    }

    // 获得符文合成UI
    FuWenSynthItemUI GetSynthItemUI(string synthItemName)
    {
        // Expects children named FuWenItem, Sprite_Question and Sprite_Mulity under the named slot
        // object.
        GameObject goItem = TGCommonFunc.GetGameObjectByName(m_ui, synthItemName);
        GameObject goFuwenItem = TGCommonFunc.GetGameObjectByName(goItem, m_fuwenItemStr);
        FuWenSysItemUI ui = new FuWenSysItemUI(goFuwenItem);
        ui.SetActive(false, true, false);

        GameObject goQuality = TGCommonFunc.GetGameObjectByName(goItem, m_qualityStr);

        GameObject goMulity = TGCommonFunc.GetGameObjectByName(goItem, "Sprite_Mulity");
        // The Sprite_Mulity overlay, if found, is hidden by the FuWenSynthItemUI constructor.
        FuWenSynthItemUI item = new FuWenSynthItemUI(ui, goQuality, goMulity);
        return item;
    }

    // 符文合成回调
    private void OnSynthFuWen(GameObject go)
    {
        // A null callback makes the click do nothing.
        if (m_callBack != null)
        {
            m_callBack();
        }
    }
}
