/*
 * Wraps the instantiated time-limit discount prefab. The constructor instantiates it under the UI
 * camera root, either from prefabPath or from a prefab object already loaded. It caches its labels
 * and sprites and routes the Go button to the IDiscoutCall supplied. TimeLimitDiscountMgr fills
 * the time range and description through SetUiData and calls updateCutdown once per second.
 * updateCutdown reads the remaining seconds back from the manager singleton. Destroy removes the
 * object and clears the bundle cached under prefabPath.
 */
using System;
using UnityEngine;

/// <summary>
/// The view calls this when the Go button is clicked, so the click goes back to the owner instead
/// of being handled here.
/// </summary>
public interface IDiscoutCall
{
    void Onclick(GameObject obj);
}

public class TimeLimitDiscountUI
{
    public const string prefabPath = "TimeLimitDiscount/TimeLimitDiscount";
    public GameObject gameObject;
    private GameObject camera;

    private UILabel Label_Description;
    private UILabel Label_begin_start;
    private UILabel Label_cutDown;
    private UILabel Label_subDesLabel;
    private UISprite Spr_titleIcon;
    private UISprite Spr_childIcon;
    private GameObject Button_Go;

    public TimeLimitDiscountUI(IDiscoutCall call, GameObject Obg = null)
    {
        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();        
        // With no prefab given, the prefab is loaded by path. TimeLimitDiscountMgr passes the
        // prefab object loaded from its asset bundle.
        if (Obg == null)
        {
            gameObject = PubMethod.GetInstanceGObyPath(prefabPath, uiRoot);
        }
        else
        {
            gameObject = PubMethod.GetInstanceGobyPrefab(Obg, uiRoot);
        }

        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");
        Label_begin_start = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeBeginEnd");
        Label_cutDown = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TimeCountDown");
        Label_subDesLabel = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_subDesLabel");
        Spr_titleIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_TitleIcon");
        Spr_childIcon = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_childIcon");

        Button_Go = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Go");
        // The click handler is wired only when a child named Button_Go exists.
        if (Button_Go)
        {
            TGCommonFunc.AddBtnMsg(Button_Go, call.Onclick);
        }
    }

    public void SetUiData(string beginEndTime, string description)
    {
        // The NGUI color tag colors the begin-end text, and [-] closes it so that later text keeps
        // its default color.
        Label_begin_start.text = string.Format("[32ffd1]{0}[-]", beginEndTime);
        Label_Description.text = description;
    }

    public void RefreshCutDown()
    {
        Label_cutDown.text = PubMethod.GetTimeDesBySeconds(TimeLimitDiscountMgr.Instance().activityOverTime);
    }

    public void Destroy()
    {
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
        }

        // Clearing the bundle by prefabPath frees the cache entry that TimeLimitDiscountMgr.Show
        // loaded under the same path.
        ABClear();
    }

    void ABClear()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(prefabPath);
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void updateCutdown()
    {
        // activeInHierarchy also skips the update while a parent is inactive. The days part
        // appears only when non-zero, and the color tag wraps only the digits.
        if (gameObject == null || !gameObject.activeInHierarchy) return;
        long time = TimeLimitDiscountMgr.Instance().activityOverTime;
        TimeSpan timeSpan = TimeSpan.FromSeconds(time);
        if (timeSpan.Days == 0)
        {
            Label_cutDown.text = string.Format("倒计时:[32ffd1]{0}:{1}:{2}[-]", timeSpan.Hours.ToString("D2"), timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
        }
        else
        {
            Label_cutDown.text = string.Format("倒计时:[32ffd1]{0}天{1}:{2}:{3}[-]", timeSpan.Days.ToString("D2"), timeSpan.Hours.ToString("D2"), timeSpan.Minutes.ToString("D2"), timeSpan.Seconds.ToString("D2"));
        }
    }
        
}
