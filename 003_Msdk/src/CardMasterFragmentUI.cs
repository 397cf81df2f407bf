/*
 * Runs a fragment-exchange dialog. The constructor finds child widgets by name, wires four
 * buttons, reads the master fragment template ID from a global variable and then hides the dialog.
 * The two exchange buttons forward to ICardInfoSystem.OnUseMasterFragment, at most once every two
 * seconds, and record which button was pressed in m_clickOneOrTen. A later SetData call with
 * playAnim false uses that record to light the pressed button's particle. A call with playAnim
 * true clears the record instead. SetActive only ever activates the object and chooses between the
 * open and close clips.
 */
using System;
using UnityEngine;

/// <summary>
/// 卡牌碎片兑换界面
/// </summary>
public class CardMasterFragmentUI
{
    //兑换物品按钮延迟间隔
    private const float m_waitTime = 2f;

    //兑换界面
    private GameObject m_dialog;
    //卡牌碎片
    private ItemNormalUI m_masterFragment;
    //卡牌本身碎片
    private ItemNormalUI m_cardFragment;
    //碎片合成进度数量文本
    private UILabel m_debrisLabel;
    //碎片合成进度
    private UISlider m_debrisSlider;
    //界面回调接口
    private ICardInfoSystem m_callBack;

    //动画：用来控制开始和关闭
    private Animation m_animation;

    private GameObject m_tenParticle;                   //一键全兑按钮特效
    private GameObject m_oneParticle;                   //兑换按钮特效

    /// <summary>
    /// ClickExchangeBtn writes this value and SetData reads it, so the particle shown after a
    /// refresh matches the button last pressed.
    /// </summary>
    private int m_clickOneOrTen;                        //点击按钮类型        0 = 默认  1 = 兑换一次  2 = 兑换十次
    private int m_masterFragmentID;                     //万能碎片模板ID
    /// <summary>
    /// Holds the earliest Time.time at which another exchange is accepted. It starts at 0, so the
    /// first click always passes.
    /// </summary>
    private float m_time;                               //兑换按钮间隔计时器

    /// <summary>
    /// 初始化界面
    /// </summary>
    public CardMasterFragmentUI(GameObject go, ICardInfoSystem callBack)
    {
        m_dialog = go;
        m_callBack = callBack;
        // An early return here leaves every widget and particle field null and the dialog in its
        // current active state.
        if (m_dialog == null || m_callBack == null)
            return;

        // The global variable is cast to int, and the result is passed both to the exchange
        // callback and to CardMasterFragmentData in SetData.
        m_masterFragmentID = (int)GameClient.game_client_.getGlobalVar("AllCardFragmentID");

        // Both close buttons only play the close clip through SetActive(false, true). Neither of
        // them deactivates the dialog object.
        SetBtn("Btn_CloseBg", delegate(GameObject obj)
        {
            SetActive(false, true);
        });
        SetBtn("Btn_CloseBox", delegate(GameObject obj)
        {
            SetActive(false, true);
        });
        // Each button passes a count and a click type: ten exchanges with type 2, or one exchange
        // with type 1. These types are the codes that SetData tests.
        SetBtn("Button_ExchangeTenTimes", delegate(GameObject obj)
        {
            ClickExchangeBtn(10, 2);
        });
        SetBtn("Button_ExchangeOneTime", delegate(GameObject obj)
        {
            ClickExchangeBtn(1, 1);
        });

        m_debrisLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Debris");
        m_debrisSlider = TGCommonFunc.GetComponentByName<UISlider>(m_dialog, "Slider_Debris");
        m_masterFragment = InitNormalItem("MasterFragment");
        m_cardFragment = InitNormalItem("CardFragment");

        m_animation = m_dialog.GetComponent<Animation>();

        m_tenParticle = TGCommonFunc.GetGameObjectByName(m_dialog, "FXU_Effect_Ten");
        m_oneParticle = TGCommonFunc.GetGameObjectByName(m_dialog, "FXU_Effect_One");
        // This check always succeeds, because a null dialog already returned earlier in the
        // constructor.
        if (m_dialog != null)
        {
            m_dialog.SetActive(false);
        }
        m_clickOneOrTen = 0;
    }

    #region 接口
    /// <summary>
    /// 设置界面显示状态
    /// </summary>
    public void SetActive(bool active, bool playAnim)
    {
        // The dialog is activated whenever it is inactive, whatever the active argument is. This
        // method never deactivates it, so a call with active false and playAnim false only makes
        // sure the dialog is shown.
        if (m_dialog != null && !m_dialog.activeSelf)
        {
            m_dialog.SetActive(true);
        }
        if (m_animation != null && playAnim)
        {
            string clipName = active ? "FXU_CardMasterFragmentDialog_Open" : "FXU_CardMasterFragmentDialog_Close";
            m_animation.Play(clipName);
        }
    }

    /// <summary>
    /// 摧毁界面
    /// </summary>
    public void Destroy()
    {
        if (null != m_dialog)
        {
            // Destroys the whole dialog hierarchy. Clearing the field makes a second call do
            // nothing.
            UnityEngine.Object.Destroy(m_dialog);
            m_dialog = null;
        }
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    public void SetData(int cardID, bool playAnim = true)
    {
        // Both particles are hidden first, so at most one reappears: the one matching the last
        // pressed button.
        m_oneParticle.SetActive(false);
        m_tenParticle.SetActive(false);
        // A call with animation counts as a fresh open, so it forgets the previous click. A call
        // without animation is treated as a refresh after an exchange.
        if (playAnim == true)
        {
            m_clickOneOrTen = 0;
        }
        else
        {
            if (m_clickOneOrTen == 1)
            {
                m_oneParticle.SetActive(true);
            }
            if (m_clickOneOrTen == 2)
            {
                m_tenParticle.SetActive(true);
            }
        }
        SetActive(true, playAnim);
        // One CardMasterFragmentData, built from the master fragment ID and the card ID, supplies
        // both item displays, the progress text and the slider value.
        CardMasterFragmentData cardData = new CardMasterFragmentData(m_masterFragmentID, cardID);
        if (m_masterFragment != null)
        {
            m_masterFragment.Show(cardData.m_masterFragmentData);
        }
        if (m_cardFragment != null)
        {
            m_cardFragment.Show(cardData.m_cardFragmentData);
        }
        if (m_debrisLabel != null)
        {
            m_debrisLabel.text = cardData.m_debrisLabel;
        }
        if (m_debrisSlider != null)
        {
            m_debrisSlider.value = cardData.m_debrisSlider;
        }
    }
    #endregion 接口

    /// <summary>
    /// 设置按钮
    /// </summary>
    private void SetBtn(string name, UIMsgDelegate UICallback, UIButtonMsg.Trigger funcType = UIButtonMsg.Trigger.OnClick)
    {
        GameObject obj = TGCommonFunc.GetGameObjectByName(m_dialog, name);
        // A missing child or a null callback makes this method return silently, so the button
        // simply does nothing.
        if (obj == null || UICallback == null)
            return;
        TGCommonFunc.AddBtnMsg(obj, UICallback, UIButtonMsg.Trigger.OnClick, AudioType.Normal);
    }

    /// <summary>
    /// 初始化物品
    /// </summary>
    private ItemNormalUI InitNormalItem(string name)
    {
        GameObject go = TGCommonFunc.GetGameObjectByName(m_dialog, name);
        if (go == null)
        {
            return null;
        }
        // The ItemNormalUI is built on the "RewardItemPrefab" child of the named object, not on
        // the object itself.
        GameObject rewardGo = TGCommonFunc.GetGameObjectByName(go, "RewardItemPrefab");
        ItemNormalUI item = new ItemNormalUI(rewardGo);
        return item;
    }

    /// <summary>
    /// 点击兑换物品按钮
    /// </summary>
    private void ClickExchangeBtn(int num, int clickType)
    {
        // For example, a click at Time.time 5.0 calls back and sets m_time to 7.0. Any click
        // before 7.0 is dropped rather than queued.
        if (Time.time >= m_time)
        {
            m_callBack.OnUseMasterFragment(num, m_masterFragmentID);
            m_clickOneOrTen = clickType;
            m_time = Time.time + m_waitTime;
        }
    }
}
