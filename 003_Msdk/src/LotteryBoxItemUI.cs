/*
 * Drives one chest entry on the chest screen. The constructor finds the entry's NGUI child widgets
 * by name and sends the one-pull, ten-pull and preview buttons to a single click handler, which
 * forwards to the ILotteryBoxCallBack owner. InitData must run before clicks do anything, because
 * it stores the chest data that the handler reads the id from. After that, the owner pushes state
 * through Refresh, which overwrites only the fields a LotteryBoxItemRefreshData carries, and
 * through RefreshTime and RefreshForFree for the free-cooldown text.
 */
using UnityEngine;

/// <summary>
/// 宝箱界面的单个item
/// </summary>
public class LotteryBoxItemUI
{
    public GameObject gameObject;

    private GameObject Btn_One;
    private UILabel Label_OneCost;
    private UISprite Sprite_OneCost;

    private GameObject Btn_Ten;
    private UILabel Label_TenCost;
    private UISprite Sprite_TenCost;

    private UISprite Sprite_Left;
    private UILabel Label_FreeTime;
    private UILabel Label_BuyNum;
    private UILabel Label_Title;
    private UILabel Label_Description;

    private GameObject Btn_Preview;

    private GameObject BuyNum;

    /// <summary>
    /// Stays null until InitData runs. OnBtnClick and the "/limit" suffix in Refresh both depend on
    /// it.
    /// </summary>
    private LotteryBoxItemData data;

    /// <summary>
    /// Receives every button action. OnBtnClick calls it without a null check.
    /// </summary>
    private ILotteryBoxCallBack callback;

    public LotteryBoxItemUI(GameObject go, ILotteryBoxCallBack callback)
    {
        this.callback = callback;

        gameObject = go;

        Btn_One = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_One");
        Label_OneCost = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_OneCost");
        Sprite_OneCost = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_OneCost");

        Btn_Ten = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Ten");
        Label_TenCost = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_TenCost");
        Sprite_TenCost = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_TenCost");

        Sprite_Left = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Left");
        Label_FreeTime = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_FreeTime");
        Label_BuyNum = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_BuyNum");
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        Label_Description = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Description");

        Btn_Preview = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Preview");

        BuyNum = TGCommonFunc.GetGameObjectByName(gameObject, "BuyNum");

        // Clears the cost, counter and description labels so that prefab text does not show before
        // the first Refresh fills them.
        Label_OneCost.text = string.Empty;
        Label_TenCost.text = string.Empty;
        Label_BuyNum.text = string.Empty;
        Label_Description.text = string.Empty;

        // All three buttons share OnBtnClick, which tells them apart by comparing the clicked
        // object with the stored button references.
        TGCommonFunc.AddBtnMsg(Btn_One, OnBtnClick);
        TGCommonFunc.AddBtnMsg(Btn_Ten, OnBtnClick);
        TGCommonFunc.AddBtnMsg(Btn_Preview, OnBtnClick);
    }

    /// <summary>
    /// Drops the widget references and destroys the root object. The gameObject null check means a
    /// second call destroys nothing.
    /// </summary>
    public void Destroy()
    {
        Btn_One = null;
        Label_OneCost = null;
        Sprite_OneCost = null;
        Btn_Ten = null;
        Label_TenCost = null;
        Sprite_TenCost = null;
        Sprite_Left = null;
        Label_FreeTime = null;
        Label_BuyNum = null;
        Label_Title = null;
        Label_Description = null;

        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }

    private void OnBtnClick(GameObject go)
    {
        if (data != null)
        {
            // The bool passed to OnLottery is true for the single pull and false for the ten pull.
            if (go == Btn_One)
            {
                callback.OnLottery(data.id, true);
            }
            else if (go == Btn_Ten)
            {
                callback.OnLottery(data.id, false);
            }
            else if (go == Btn_Preview)
            {
                callback.OnPreview(data.id);
            }
        }
        else
        {
            EldaRaCore.LogError("data has not been set");
        }
    }

    /// <summary>
    /// A null argument is ignored, and any earlier data stays in place.
    /// </summary>
    public void InitData(LotteryBoxItemData data)
    {
        if (data != null)
        {
            this.data = data;

            Sprite_Left.spriteName = this.data.icon;
            Label_Title.text = this.data.title;
            // Clears the cooldown text. The owner fills it later through RefreshTime.
            Label_FreeTime.text = string.Empty;

            // The purchase counter shows only for chests with a positive limit. The owner's checks
            // treat zero or a negative limit as unlimited.
            BuyNum.SetActive(this.data.limitTimes > 0);
        }
    }

    /// <summary>
    /// Works as a partial update. A null atlas or a null or empty string leaves that widget
    /// unchanged. This lets the owner send cost data and times/description data in separate calls
    /// without one wiping out the other.
    /// </summary>
    public void Refresh(LotteryBoxItemRefreshData refreshData)
    {
        if (refreshData.cost1Atlas != null)
        {
            Sprite_OneCost.atlas = refreshData.cost1Atlas;
        }

        if (!string.IsNullOrEmpty(refreshData.cost1Icon))
        {
            Sprite_OneCost.spriteName = refreshData.cost1Icon;
        }

        if (!string.IsNullOrEmpty(refreshData.cost1Str))
        {
            Label_OneCost.text = refreshData.cost1Str;
        }

        if (refreshData.cost10Atlas != null)
        {
            Sprite_TenCost.atlas = refreshData.cost10Atlas;
        }

        if (!string.IsNullOrEmpty(refreshData.cost10Icon))
        {
            Sprite_TenCost.spriteName = refreshData.cost10Icon;
        }

        if (!string.IsNullOrEmpty(refreshData.cost10Str))
        {
            Label_TenCost.text = refreshData.cost10Str;
        }

        // With data set, the limit is appended. For example, currentTimes "3" with limitTimes 5
        // shows "3/5". Without data, it shows just "3".
        if (!string.IsNullOrEmpty(refreshData.currentTimes))
        {
            string timesStr = refreshData.currentTimes;
            if (data != null)
            {
                timesStr = timesStr + "/" + data.limitTimes;
            }

            Label_BuyNum.text = timesStr;
        }

        if (!string.IsNullOrEmpty(refreshData.description))
        {
            Label_Description.text = refreshData.description;
        }
    }

    public void RefreshTime(string timeStr)
    {
        Label_FreeTime.text = timeStr;
    }

    /// <summary>
    /// Replaces the one-pull cost text with a coloured free label. The next Refresh that carries
    /// cost1Str writes the cost back.
    /// </summary>
    public void RefreshForFree()
    {
        Label_OneCost.text = "[5aff7d]免费[-]";
    }
}

/// <summary>
/// 刷新宝箱的数据
/// </summary>
public class LotteryBoxItemRefreshData
{
    /// <summary>
    /// Any field left null or empty is skipped by LotteryBoxItemUI.Refresh, so a caller fills only
    /// what changed.
    /// </summary>
    public UIAtlas cost1Atlas;
    public string cost1Icon;
    public string cost1Str;

    public UIAtlas cost10Atlas;
    public string cost10Icon;
    public string cost10Str;

    /// <summary>
    /// Raw explore count as text. LotteryBoxItemUI.Refresh appends the "/limit" part itself.
    /// </summary>
    public string currentTimes;

    public string description;
}
