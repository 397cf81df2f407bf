/*
 * Wraps the enhancement-promotion panel object. The constructor instantiates it under the UI
 * camera, from a supplied prefab or by loading prefabPath, looks up its labels and sprites by
 * name, and wires Button_Go to the IEnhanceCall click handler. SetUiData fills the static text and
 * icons, RefreshCutDown redraws the countdown from EnhancePromotionMgr.activityOverTime, and
 * Destroy removes the object and clears the cached bundle.
 */
using static GameClient;
using System;
using UnityEngine;

public class EnhancePromotionUI
{
    /// <summary>
    /// Same path that EnhancePromotionMgr.Show loads and that ABClear releases.
    /// </summary>
    public const string  prefabPath = "EnhancePromotionSys/EnhancePromotion";
    //显示对象
    public GameObject gameObject;
    //遮罩
    GameObject camera;
    //按钮
    GameObject Button_Go;
    //描述
    UILabel Label_Description;
    //开始时间
    UILabel Label_begin_start;
    //倒计时
    UILabel Label_cutDown;
    // 油画描述
    UILabel Label_subDesLabel;
    //油画品阶图标
    UISprite Spr_titleIcon;
    //油画图标
    UISprite Spr_childIcon;
    #region 初始化
    /// <summary>
    /// 构造初始化
    /// </summary>
    public EnhancePromotionUI(IEnhanceCall calls, GameObject Obg = null)
    {
        GameObject UICamera = EldaRaCore.GetIntance().GetUICameraGO();
        // A null prefab makes the constructor load by path instead; EnhancePromotionMgr always
        // passes the prefab it loaded.
        if (Obg == null)
        {
            gameObject = PubMethod.GetInstanceGObyPath(prefabPath, UICamera);
        }
        else
        {
            gameObject = PubMethod.GetInstanceGobyPrefab(Obg, UICamera);
            
        }
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_begin_start = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeBeginEnd");
        Label_cutDown = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeCountDown");
        Spr_titleIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_TitleIcon");
        Spr_childIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_childIcon");
        Button_Go = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Go");
        // Clicks go to the owner's OnClickGoBtn, with the button sound.
        TGCommonFunc.AddBtnMsg(Button_Go, calls.OnClickGoBtn, UIButtonMsg.Trigger.OnClick, AudioType.Button);


    }
    #endregion

    public void SetUiData(string beginEndTime, string description, string titleIcon, string childIcon)
    {
        // [32ffd1] opens an NGUI colour tag and [-] closes it.
        Label_begin_start.text = string.Format("[32ffd1]{0}[-]", beginEndTime);
        Label_Description.text = description;
        Spr_titleIcon.spriteName=titleIcon;
        Spr_childIcon.spriteName=childIcon;
    
    }
    /// <summary>
    /// 刷新倒计时
    /// </summary>
    public void RefreshCutDown()
    {
        // Skipped while the object is destroyed or inactive in the hierarchy.
        if (gameObject == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        Int64 timeData = EnhancePromotionMgr.Instance().activityOverTime;
        TimeSpan ts = TimeSpan.FromSeconds(timeData);
        // Same split as the rebate panel: under a day shows hh:mm:ss, from one day up adds a day
        // count.
        if (ts.Days == 0)
        {
            Label_cutDown.text = string.Format("倒计时:[32ffd1]{0}:{1}:{2}[-]", ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }
        else
        {
            Label_cutDown.text = string.Format("倒计时:[32ffd1]{0}天{1}:{2}:{3}[-]", ts.Days.ToString("D2"), ts.Hours.ToString("D2"), ts.Minutes.ToString("D2"), ts.Seconds.ToString("D2"));
        }
    }
    /// <summary>
    /// 销毁对象
    /// </summary>
    public void Destroy()
    {
        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
        // The bundle is cleared even when the object is already gone.
        ABClear();
    }
    /// <summary>
    /// 卸载预处置对象
    /// </summary>
    private void ABClear()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(prefabPath);
    }
    /// <summary>
    /// 界面显示
    /// </summary>
    /// <param name="enable"></param>
    public void Enable(bool enable)
    {
        if (null != gameObject)
        {
            gameObject.SetActive(enable);
        }
    }
}
