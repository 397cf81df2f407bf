/*
 * Builds a monthly sign-in panel. SignSysUI places the panel under the UI camera, finds its two
 * month-digit sprites, its count label and its privilege widgets, and creates 31 SignRewardUI day
 * cells under a grid. SetSignUIInfo pushes one SignSysData into the panel and hands each cell
 * either a SignRewardData or null, which hides that cell. Every cell reports a click back through
 * the shared ISignSysInterface with its own day number, and shows a tip while it is pressed. The
 * two-argument constructor loads the panel and then the cell template asynchronously, and only
 * after both loads does it finish setup and hand itself to SignSys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
using ProtoTable;
using Utils;

/// <summary>
/// One day cell of the sign-in grid, bound to a single SignRewardData at a time and holding the day
/// number it sends back on click.
/// </summary>
public class SignRewardUI
{
    /// <summary>
    /// Obj is the cell template to instantiate under parent. The press, release and click handlers
    /// are all attached to the cell root, so pressing a cell shows a tip, releasing it hides the
    /// tip, and clicking it claims that day.
    /// </summary>
    public SignRewardUI(GameObject parent, ISignSysInterface callBack, GameObject Obj = null)
    {
        m_callBack = callBack;
        m_rewardGo = PubMethod.GetInstanceGobyPrefab(Obj, parent);

        //initBox
        GameObject itemNormalGo = TGCommonFunc.GetGameObjectByName(m_rewardGo, "RewardItemPrefabPos");
        // The item display comes from a shared prefab placed under the RewardItemPrefabPos anchor.
        // Its collider is turned off, and touches are handled by the cell root instead.
        GameObject item = PubMethod.GetInstanceGObyPath("SharePrefab/RewardItemPrefab", itemNormalGo);
        m_itemNormalBox = new ItemNormalUI(item);
        m_itemNormalBox.EnableBoxCollider(false);

        m_decade = TGCommonFunc.GetComponentByName<UISprite>(m_rewardGo, SignSysUI.m_decadeStr);
        m_unit = TGCommonFunc.GetComponentByName<UISprite>(m_rewardGo, SignSysUI.m_unitStr);
        m_vipLevel = TGCommonFunc.GetComponentByName<UILabel>(m_rewardGo, SignSysUI.m_vipLevelStr);
        m_signNum = TGCommonFunc.GetComponentByName<UILabel>(m_rewardGo, SignSysUI.m_signNumStr);
        m_signedGo = TGCommonFunc.GetGameObjectByName(m_rewardGo, SignSysUI.m_signGoStr);
        m_signedCheckGo = TGCommonFunc.GetGameObjectByName(m_rewardGo, SignSysUI.m_signCheckGoStr);
        m_vipInfo = TGCommonFunc.GetGameObjectByName(m_rewardGo, SignSysUI.m_vipInfoStr);

        // The check clip is fetched once per cell and played later by SetRewardInfo when the data
        // asks for it.
        m_checkAnimation = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(SignSysUI.m_checkAnimationStr);

        TGCommonFunc.AddBtnMsg(
            m_rewardGo,
            ShowTip,
            UIButtonMsg.Trigger.OnPress,
            AudioType.nothing);
        TGCommonFunc.AddBtnMsg(
             m_rewardGo,
             UnShowTip,
             UIButtonMsg.Trigger.OnRelease,
             AudioType.nothing);

        TGCommonFunc.AddBtnMsg(
              m_rewardGo,
              HandlerSignReward,
              UIButtonMsg.Trigger.OnClick,
              AudioType.nothing);


    }

    /// <summary>
    /// Null data hides the cell, which is how SignSysUI blanks the cells beyond the end of the
    /// list. Otherwise every widget is rebound, so one cell can be reused across refreshes.
    /// </summary>
    public void SetRewardInfo(SignRewardData data)
    {
        if (null != data)
        {
            m_rewardGo.SetActive(true);

            m_itemNormalBox.Show(data.ItemNormalData, string.Empty);
            m_itemNormalBox.nameShow = false;//不显示名称

            // The cell object is renamed to its day, so day 7 becomes "7".
            m_rewardGo.name = data.m_day.ToString();
            m_day = data.m_day;
            // Digits arrive as sprite-name strings, and "0" in the tens place hides that sprite.
            // For example, decade "1" with unit "2" shows both sprites and the info group, decade
            // "0" with unit "5" shows only the unit sprite, and "0"/"0" also hides the info group
            // at the next step.
            if (data.m_decade == "0")
            {
                m_decade.gameObject.SetActive(false);
            }
            else
            {
                m_decade.gameObject.SetActive(true);
                m_decade.spriteName = data.m_decade;
            }
            m_vipInfo.SetActive(data.m_unit != "0" || data.m_decade != "0");
            m_unit.spriteName = data.m_unit;
            m_vipLevel.text = data.m_vipLevel + data.m_times;
            m_signNum.text = data.m_day.ToString();

            // The current-day highlight is created once and destroyed when the flag clears, so
            // repeated refreshes never stack copies of it.
            if (data.m_curSign)
            {
                if (m_curSign == null)
                {
                    m_curSign = PubMethod.GetInstanceGObyPath(SignSysUI.m_rewardCurSignStr, m_rewardGo);
                }
            }
            else
            {
                if (m_curSign != null)
                {
                    GameObject.Destroy(m_curSign);
                    m_curSign = null;
                }
            }

            // The check animation plays only when the data requests it and the check object was
            // found. The clip is registered under the name "check" before it is played.
            if (data.m_showCheckAnimation && m_signedCheckGo != null)
            {
                Animation animation = TGCommonFunc.AddSingleComponent<Animation>(m_signedCheckGo);
                if (animation != null)
                {
                    animation.AddClip(m_checkAnimation, "check");
                    //此方法很重要，不可缺少
                    animation.playAutomatically = false;
                    animation.Play("check");
                }
            }

            m_signedGo.SetActive(data.m_signed);
            // For signed days, the item's particle effect is hidden as well as the signed overlay
            // being shown.
            if (data.m_signed)
            {
                m_itemNormalBox.HideParticleGo();
            }
        }
        else
        {
            m_rewardGo.SetActive(false);
        }

    }

    /// <summary>
    /// Sends the stored m_day, so a click before any SetRewardInfo call reports 0.
    /// </summary>
    private void HandlerSignReward(GameObject go)
    {
        m_callBack.SignReward(m_day);
    }

    /// <summary>
    /// Builds a color-tagged tip around the day number and anchors it at the pressed object, offset
    /// 70 units to the left.
    /// </summary>
    private void ShowTip(GameObject go)
    {
        string tips =
            "[85d8ff]本月第[-]" + m_day.ToString() + "[85d8ff]次签到可领取此奖励[-]";
        CommonTipsManager.getInstance().showTips(
        EldaRaCore.GetIntance().GetUICameraGO(),
        m_itemNormalBox.DialogData,
        go.transform.position, new Vector3(-70, 0, 0), true, tips);

    }

    private void UnShowTip(GameObject go)
    {
        CommonTipsManager.getInstance().hideTips();
    }

    /// <summary>
    /// Drops the references, then destroys the item box and the highlight before the cell root that
    /// contains them.
    /// </summary>
    public void Destory()
    {
        m_callBack = null;
        m_decade = null;
        m_unit = null;       
        m_vipLevel = null;
        m_signNum = null;
        m_signedGo = null;
        m_signedCheckGo = null;
        m_vipInfo = null;
        m_checkAnimation = null;

        if (m_itemNormalBox != null)
        {
            m_itemNormalBox.Destory();
            m_itemNormalBox = null;
        }     

        if (m_curSign != null)
        {
            GameObject.Destroy(m_curSign);
            m_curSign = null;
        }

        if (null != m_rewardGo)
        {
            GameObject.Destroy(m_rewardGo);
            m_rewardGo = null;
        }       
    }

    ISignSysInterface m_callBack;
    GameObject m_rewardGo;
    GameObject m_curSign;
    UISprite m_decade;
    UISprite m_unit;
    UILabel m_vipLevel;
    UILabel m_signNum;
    GameObject m_signedGo;
    GameObject m_signedCheckGo;
    GameObject m_vipInfo;
    /// <summary>
    /// Day number from the last bound data and the value passed to SignReward on click.
    /// </summary>
    int m_day;

    ItemNormalUI m_itemNormalBox;

    AnimationClip m_checkAnimation;
}

/// <summary>
/// m_signMonth is expected in 1–12 for the month sprites. m_signRewardList is matched to cells by
/// index: entries past the 31st are ignored, and missing ones hide their cells.
/// </summary>
public class SignSysData
{
    public int m_signMonth;
    public string m_signNumTips;
    public List<SignRewardData> m_signRewardList;
}

public class SignSysUI
{
    /// <summary>
    /// Synchronous setup. Unlike the loading constructor, it never calls SetM_signSysUI or ABCall,
    /// and it builds the cells while m_SignRewardTemplate is still null.
    /// </summary>
    public SignSysUI(ISignSysInterface callBack)
    {
        GameObject UICamera = EldaRaCore.GetIntance().GetUICameraGO();
        m_callBack = callBack;
        m_signSysGo = PubMethod.GetInstanceGObyPath(SignSysUI.m_signSysStr, UICamera);

        // Index 0 is the tens-digit sprite and index 1 the units-digit sprite, found as
        // Sprite_SignMonth0 and Sprite_SignMonth1.
        this.m_signMonthTips = new UISprite[2];
        for (int i = 0; i < 2; ++i)
        {
            this.m_signMonthTips[i] = TGCommonFunc.GetComponentByName<UISprite>(m_signSysGo, SignSysUI.m_signMonthTipsPreStr + i);
        }
        this.m_signNumTips = TGCommonFunc.GetComponentByName<UILabel>(m_signSysGo, SignSysUI.m_signNumTipsStr);

        platIcon = TGCommonFunc.GetComponentByName<UISprite>(m_signSysGo, "privilegeIcon");
        // The description, reward icon and count are searched for under the privilege icon, not
        // under the panel root.
        platDes = TGCommonFunc.GetComponentByName<UILabel>(this.platIcon.gameObject, "privilegeDes");
        rewardIcon = TGCommonFunc.GetComponentByName<UISprite>(this.platIcon.gameObject, "rewardIcon");
        rewardCount = TGCommonFunc.GetComponentByName<UILabel>(this.platIcon.gameObject, "rewardCount");

        InitRewardInfoList();
        HideSignSysDes();
    }

    /// <summary>
    /// 加载
    /// </summary>
    /// <param name="callBack"></param>
    public SignSysUI(SignSys _SignSys, ISignSysInterface callBack)
    {
        m_callBack = callBack;
        m_SignSys = _SignSys;
        // Starts the load chain: CallBack0 receives the panel, requests the template, and
        // CallBack1 then runs UIInit.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(SignSysUI.m_signSysStr, CallBack0);
    }

    #region CallBack
    /// <summary>
    /// A null load result stops the chain here, so UIInit never runs and SignSys is never given
    /// this UI.
    /// </summary>
    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
            return;
        GameObject UICamera = EldaRaCore.GetIntance().GetUICameraGO();
        // The loaded asset is cloned, and the clone is positioned as a child of the UI camera.
        this.m_signSysGo = (UnityEngine.GameObject.Instantiate(obj as GameObject) as GameObject);
        PubMethod.DefineChildPosition(this.m_signSysGo, UICamera);
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().GetAssetBundleByPath(SignSysUI.m_rewardGoStr, CallBack1);
    }
    private void CallBack1(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
            return;
        // The template is kept uninstantiated; each SignRewardUI instantiates its own copy of it.
        this.m_SignRewardTemplate = obj as GameObject;
        UIInit();
    }
    #endregion
    /// <summary>
    /// Must run after both loads, because InitRewardInfoList reads m_signSysGo and
    /// m_SignRewardTemplate. Registering with SignSys and calling ABCall come last, once the
    /// widgets exist.
    /// </summary>
    private void UIInit()
    {
        this.m_signMonthTips = new UISprite[2];
        for (int i = 0; i < 2; ++i)
        {
            this.m_signMonthTips[i] = TGCommonFunc.GetComponentByName<UISprite>(m_signSysGo, SignSysUI.m_signMonthTipsPreStr + i);
        }
        this.m_signNumTips = TGCommonFunc.GetComponentByName<UILabel>(m_signSysGo, SignSysUI.m_signNumTipsStr);

        platIcon = TGCommonFunc.GetComponentByName<UISprite>(m_signSysGo, "privilegeIcon");
        platDes = TGCommonFunc.GetComponentByName<UILabel>(this.platIcon.gameObject, "privilegeDes");
        rewardIcon = TGCommonFunc.GetComponentByName<UISprite>(this.platIcon.gameObject, "rewardIcon");
        rewardCount = TGCommonFunc.GetComponentByName<UILabel>(this.platIcon.gameObject, "rewardCount");

        InitRewardInfoList();
        HideSignSysDes();

        m_SignSys.SetM_signSysUI(this);
        m_SignSys.ABCall();

    }
    /// <summary>
    /// Month 7 sets the units sprite to "7" and hides the tens sprite. Month 11 sets the units
    /// sprite to "1" and shows the tens sprite. Values outside 1–12 leave both sprites as they
    /// were.
    /// </summary>
    public void SetSignUIInfo(SignSysData data)
    {
        m_signSysGo.SetActive(true);
        if (data.m_signMonth < 10 && data.m_signMonth > 0)
        {
            m_signMonthTips[1].spriteName = data.m_signMonth.ToString();
            m_signMonthTips[0].gameObject.SetActive(false);
        }
        else if(data.m_signMonth >= 10 && data.m_signMonth < 13)
        {
            m_signMonthTips[1].spriteName = (data.m_signMonth % 10).ToString();
            m_signMonthTips[0].gameObject.SetActive(true);
        }
            
        m_signNumTips.text = data.m_signNumTips;

        // The loop runs over all 31 cells rather than over the data, so every cell is either bound
        // or hidden.
        for (int i = 0; i < m_rewardInfoList.Count; ++i)
        {
            SignRewardData fgData = null;
            if (i < data.m_signRewardList.Count)
            {
                fgData = data.m_signRewardList[i];
            }
            m_rewardInfoList[i].SetRewardInfo(fgData);
        }

        PrivilegeShow();
    }

    void PrivilegeShow()
    {
        // The privilege icon and its child widgets are always hidden on refresh.
        platIcon.gameObject.SetActive(false);
    }

    public void ShowSignSysDes()
    {
    }

    public void HideSignSysDes()
    {
    }

    public void HideUI()
    {
        m_signSysGo.SetActive(false);
    }

    /// <summary>
    /// Each cell is destroyed before the panel that contains the cells.
    /// </summary>
    public void Destroy()
    {
        m_signNumTips = null;
        if (m_rewardInfoList != null)
        {
            for (int i = 0; i < m_rewardInfoList.Count; ++i)
            {
                m_rewardInfoList[i].Destory();
            }
            m_rewardInfoList.Clear();
            m_rewardInfoList = null;
        }
        
        platIcon = null;
        platDes = null;
        rewardIcon = null;
        rewardCount = null;
        if (m_signMonthTips != null)
        {
            m_signMonthTips = null;
        }

        if (m_signSysGo != null)
        {
            GameObject.Destroy(m_signSysGo);
            m_signSysGo = null;
        }
    }

    #region init
    /// <summary>
    /// Creates 31 cells under Panel_Rewards. The grid is then flagged for reposition and the scroll
    /// view reset so the new cells are laid out from the start; that object needs both a UIGrid and
    /// a UIScrollView.
    /// </summary>
    void InitRewardInfoList()
    {
        m_rewardInfoList = new List<SignRewardUI>();
        GameObject rewardsGo = TGCommonFunc.GetGameObjectByName(m_signSysGo, m_rewardsPanelStr);
        for (int i = 0; i < m_rewardListCount; ++i)
        {
            SignRewardUI fgInfo = new SignRewardUI(rewardsGo, m_callBack, m_SignRewardTemplate);
            m_rewardInfoList.Add(fgInfo);
        }
        rewardsGo.GetComponent<UIGrid>().repositionNow = true;
        rewardsGo.GetComponent<UIScrollView>().ResetPosition();
    }
    #endregion

    /// <summary>
    /// Values with a folder prefix are resource paths, and the rest are child object names looked
    /// up inside the prefabs.
    /// </summary>
    public static string m_rewardGoStr = "SignSys/SignReward";
    public static string m_rewardBoxStr = "Sprite_RewardBox";
    public static string m_rewardIconStr = "Sprite_RewardIcon";
    public static string m_rewardCountStr = "Label_RewardCount";
    public static string m_rewardCurSignStr = "SignSys/RewardActive";
    public static string m_cornerStr = "Sprite_Corner";

    public const string m_signSysStr = "SignSys/SignSys";
    public static string m_signGoStr = "Singed";
    public static string m_signCheckGoStr = "Sprite_Check";
    private static readonly string m_signMonthTipsPreStr = "Sprite_SignMonth";
    private static readonly string m_signNumTipsStr = "Label_SignNumTips";
    private static readonly string m_rewardsPanelStr = "Panel_Rewards";
    //天数图标
    public static string m_decadeStr = "Sprite_1";
    public static string m_unitStr = "Sprite_2";
    //vip指数与倍增
    public static string m_timesStr = "Label_VipTimes";
    public static string m_vipLevelStr = "Label_VipLevel";

    public static string m_signNumStr = "Label_SignNum";
    public static string m_vipInfoStr = "VipInfo";
    public static string m_checkAnimationStr = "SignSys/FXU_CheckAnim";
    public static string m_rewardBgStr = "Sprite_Bg";

    /// <summary>
    /// One cell per possible day of a month.
    /// </summary>
    private static readonly int m_rewardListCount = 31;
    ISignSysInterface m_callBack;
    GameObject m_signSysGo;
    UISprite[] m_signMonthTips;
    UILabel m_signNumTips;
    List<SignRewardUI> m_rewardInfoList;
    UISprite platIcon;
    UILabel platDes;
    UISprite rewardIcon;
    UILabel rewardCount;

    public GameObject m_SignRewardTemplate = null;
    public SignSys m_SignSys = null;
}
