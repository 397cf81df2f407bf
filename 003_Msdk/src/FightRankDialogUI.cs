/*
 * Builds and drives the fight-rank dialog. It instantiates the dialog under the UI camera root,
 * creates one tab button per child of Menus, and forwards close, detail and tab clicks to the
 * IFightRankDialogCallback given by its owner. The owner switches pages with ChangeTab. ChangeTab
 * hides every page, highlights the matching button, shows or hides the bottom bar, and lazily
 * creates that page under Content. The Refresh methods push values into the countdown, the bottom
 * labels and the fight-reward rows. Destroy releases buttons, pages and the root object and nulls
 * every reference, so no other method may be called after it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class FightRankDialogData
{
    public string myFightNum;       //我的战力
    public string myFightRank;      //我的排名
}

public class FightRankDialogUI
{
    public GameObject gameObject;

    private GameObject Btn_Close;
    private UILabel Label_LeftTime;
    private UISpriteLabel Sprite_Day;
    private GameObject Menus;
    private List<FightRankTabBtnUI> fightRankTabBtnList;
    private GameObject Content;
    private GameObject Bottom;
    private UILabel Label_MyFightNum;
    private UILabel Label_MyFightRank;
    private GameObject Btn_Detail;
    private UITexture Texture_Title;

    private IFightRankDialogCallback callback;

    /// <summary>
    /// Page types whose screen has no personal fight value or rank, so ChangeTab hides the Bottom
    /// bar for them.
    /// </summary>
    private List<EFightRankDialogType> hideBottom = new List<EFightRankDialogType>()
    {
        EFightRankDialogType.Introduce,
        EFightRankDialogType.Rule,
    };

    private FightRankRewardTab activityRewardTab;
    private FightRankRewardTab fightRewardTab;
    private FightRankRankTab rankTab;
    private FightRankIntroduceTab introduceTab;
    private FightRankRuleTab ruleTab;

    /// <summary>
    /// The order of this list is matched by index to the children of Menus. The first child gets
    /// the FightReward config, the second ActivityReward, and so on.
    /// </summary>
    private List<EFightRankDialogType> tabList = new List<EFightRankDialogType>()
    {
        EFightRankDialogType.FightReward,
        EFightRankDialogType.ActivityReward,
        EFightRankDialogType.FightRank,
        EFightRankDialogType.Introduce,
        EFightRankDialogType.Rule
    };

    /// <summary>
    /// Loads the dialog from the prefab path, in contrast to the overload below that clones a given
    /// object. Apart from that, both constructors wire the same children in the same order.
    /// </summary>
    public FightRankDialogUI(IFightRankDialogCallback callback)
    {
        this.callback = callback;
        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("FightRankDialog/FightRankDialog", uiRoot);

        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        Label_LeftTime = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_LeftTime");
        Sprite_Day = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "Sprite_Day");
        fightRankTabBtnList = new List<FightRankTabBtnUI>();
        Menus = TGCommonFunc.GetGameObjectByName(gameObject, "Menus");

        // Every child of Menus becomes a button that shares the dialog's callback, so the number
        // of tabs follows the prefab, not tabList.
        for (int i = 0; i < Menus.transform.childCount; i++)
        {
            FightRankTabBtnUI tabBtnUI = new FightRankTabBtnUI(Menus.transform.GetChild(i).gameObject, this.callback);
            fightRankTabBtnList.Add(tabBtnUI);
        }

        Content = TGCommonFunc.GetGameObjectByName(gameObject, "Content");
        Bottom = TGCommonFunc.GetGameObjectByName(gameObject, "Bottom");
        Label_MyFightNum = TGCommonFunc.GetComponentByName<UILabel>(Bottom, "Label_MyFightNum");
        Label_MyFightRank = TGCommonFunc.GetComponentByName<UILabel>(Bottom, "Label_MyFightRank");
        Btn_Detail = TGCommonFunc.GetGameObjectByName(Bottom, "Btn_Detail");

        Texture_Title = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Title");

        // The close and detail buttons do no work here; each only reports the click to the
        // callback.
        TGCommonFunc.AddBtnMsg(Btn_Close,
            delegate(GameObject g)
            {
                callback.OnClose();
            });
        TGCommonFunc.AddBtnMsg(Btn_Detail,
            delegate(GameObject g)
            {
                callback.OnDetail();
            });

        // This must run after fightRankTabBtnList is filled, because InitTabBtn walks that list to
        // assign each button its type and name.
        InitTabBtn();

        // The labels stay blank until RefreshLeftTime and RefreshBottom are called.
        Label_LeftTime.text = string.Empty;
        Label_MyFightNum.text = string.Empty;
        Label_MyFightRank.text = string.Empty;
    }

    /// <summary>
    /// Clones an already loaded object instead of loading by path, then parents the clone to the UI
    /// root with DefineChildPosition.
    /// </summary>
    public FightRankDialogUI(UnityEngine.Object obj, IFightRankDialogCallback callback)
    {
        this.callback = callback;
        GameObject uiRoot = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = GameObject.Instantiate(obj) as GameObject;
        PubMethod.DefineChildPosition(gameObject, uiRoot);

        Btn_Close = TGCommonFunc.GetGameObjectByName(gameObject, "Btn_Close");
        Label_LeftTime = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_LeftTime");
        Sprite_Day = TGCommonFunc.GetComponentByName<UISpriteLabel>(gameObject, "Sprite_Day");
        fightRankTabBtnList = new List<FightRankTabBtnUI>();
        Menus = TGCommonFunc.GetGameObjectByName(gameObject, "Menus");

        for (int i = 0; i < Menus.transform.childCount; i++)
        {
            FightRankTabBtnUI tabBtnUI = new FightRankTabBtnUI(Menus.transform.GetChild(i).gameObject, this.callback);
            fightRankTabBtnList.Add(tabBtnUI);
        }

        Content = TGCommonFunc.GetGameObjectByName(gameObject, "Content");
        Bottom = TGCommonFunc.GetGameObjectByName(gameObject, "Bottom");
        Label_MyFightNum = TGCommonFunc.GetComponentByName<UILabel>(Bottom, "Label_MyFightNum");
        Label_MyFightRank = TGCommonFunc.GetComponentByName<UILabel>(Bottom, "Label_MyFightRank");
        Btn_Detail = TGCommonFunc.GetGameObjectByName(Bottom, "Btn_Detail");

        Texture_Title = TGCommonFunc.GetComponentByName<UITexture>(gameObject, "Texture_Title");

        TGCommonFunc.AddBtnMsg(Btn_Close,
            delegate(GameObject g)
            {
                callback.OnClose();
            });
        TGCommonFunc.AddBtnMsg(Btn_Detail,
            delegate(GameObject g)
            {
                callback.OnDetail();
            });

        InitTabBtn();

        Label_LeftTime.text = string.Empty;
        Label_MyFightNum.text = string.Empty;
        Label_MyFightRank.text = string.Empty;
    }

    /// <summary>
    /// Gives each tab button its type and caption from the config fetched by the enum name, for
    /// example "FightReward" for index 0, then starts loading the title material.
    /// </summary>
    private void InitTabBtn()
    {
        for (int i = 0; i < fightRankTabBtnList.Count; i++)
        {
            // If Menus has more children than tabList has entries, the extra buttons never get
            // InitData and keep their default type and empty label.
            if (tabList.Count > i)
                fightRankTabBtnList[i].InitData(new FightRankConfigData(GameClient.getFightRankConfig(tabList[i].ToString())));
        }

        if (Texture_Title != null)
        {
            // The load is asynchronous. Clearing mainTexture before assigning the material leaves
            // the loaded material in control of what is drawn.
            EldaRaCore.GetIntance().GetResourceMgr().LoadResCheckUpdate("top_icon.mat", "FightRankDialog/top_icon", AssetType.AT_Material,
                delegate(UnityEngine.Object texture)
                {
                    // Destroy may null Texture_Title before the load finishes, so the callback
                    // checks it again.
                    if (Texture_Title != null && texture != null)
                    {
                        Texture_Title.mainTexture = null;
                        Texture_Title.material = texture as Material;
                    }
                });
        }
    }

    /// <summary>
    /// Only the first button whose type matches is changed. An unknown type, or a call after
    /// Destroy, does nothing.
    /// </summary>
    public void ShowRedTips(EFightRankDialogType type, bool show)
    {
        if (fightRankTabBtnList != null && fightRankTabBtnList.Count > 0)
        {
            for (int i = 0; i < fightRankTabBtnList.Count; i++)
            {
                if (fightRankTabBtnList[i].type == type)
                {
                    fightRankTabBtnList[i].ShowRedTips(show);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The seconds are split by GetTimeDesBySecondsWithoutDay. The time text goes to Label_LeftTime
    /// and the whole-day count it returns through day goes to Sprite_Day.
    /// </summary>
    public void RefreshLeftTime(int leftTime)
    {
        int day = 0;
        Label_LeftTime.text = PubMethod.GetTimeDesBySecondsWithoutDay(leftTime, out day);
        Sprite_Day.text = day.ToString();
    }

    /// <summary>
    /// A null data argument leaves the previous values on screen.
    /// </summary>
    public void RefreshBottom(FightRankDialogData data)
    {
        if (data != null)
        {
            Label_MyFightNum.text = data.myFightNum;
            Label_MyFightRank.text = data.myFightRank;
        }
    }

    /// <summary>
    /// Does nothing until the FightReward page has been opened at least once, because
    /// fightRewardTab is only created in ChangeTab.
    /// </summary>
    public void RefreshFightRewardState(Dictionary<int, byte> statesDict)
    {
        if (statesDict != null && fightRewardTab != null)
        {
            fightRewardTab.RefreshRewardState(statesDict);
        }
    }

    /// <summary>
    /// Updates every fight-reward row whose goal equals goal; the rows do not need to be visible.
    /// </summary>
    public void RefreshFightRewardState(int goal, byte state)
    {
        if (fightRewardTab != null)
        {
            fightRewardTab.RefreshRewardState(goal, state);
        }
    }

    /// <summary>
    /// The para argument depends on type. FightReward expects a List of FightRankRewardData and
    /// FightRank expects a List of FightRankRankInfoBoxData. The other types ignore it.
    /// </summary>
    public void ChangeTab(EFightRankDialogType type, object para)
    {
        // Hiding every page first ensures that only the page chosen below is visible.
        HideAllTab();
        SetSelectTabBtn(type);
        Bottom.SetActive(!hideBottom.Contains(type));

        // The config is looked up by the enum's name, the same key InitTabBtn uses. It feeds the
        // page description.
        FightRankConfigData configData = new FightRankConfigData(GameClient.getFightRankConfig(type.ToString()));

        switch (type)
        {
            case EFightRankDialogType.ActivityReward:
                {
                    // A page is rebuilt when its wrapper exists but its object has been destroyed,
                    // for example after the page's own Destroy.
                    if (activityRewardTab == null || activityRewardTab.gameObject == null)
                        activityRewardTab = new FightRankRewardTab(Content);
                    List<FightRankRewardData> rewardDatas = new List<FightRankRewardData>();
                    // The activity rewards are not taken from para. Ten rows are always built, of
                    // type 0, for ranks 1 to 10, each holding the items that getFightRankReward
                    // returns for that rank.
                    for (int i = 1; i <= 10; i++)
                    {
                        FightRankRewardData data = new FightRankRewardData();
                        data.type = 0;
                        data.goal = i;
                        data.items = EldaRaCore.GetIntance().getFightRankReward(data.type, data.goal);
                        rewardDatas.Add(data);
                    }
                    activityRewardTab.ShowActivityReward(configData, rewardDatas);
                    activityRewardTab.Enable(true);
                }
                break;
            case EFightRankDialogType.FightReward:
                {
                    if (fightRewardTab == null || fightRewardTab.gameObject == null)
                        fightRewardTab = new FightRankRewardTab(Content);
                    // The direct cast throws if para has another type. A null para reaches
                    // ShowFightReward, which then only enables the page.
                    List<FightRankRewardData> rewardDatas = (List<FightRankRewardData>)para;
                    fightRewardTab.ShowFightReward(configData, rewardDatas);
                    fightRewardTab.Enable(true);
                }
                break;
            case EFightRankDialogType.FightRank:
                {
                    if (rankTab == null || rankTab.gameObject == null)
                        rankTab = new FightRankRankTab(Content);
                    List<FightRankRankInfoBoxData> rankDatas = (List<FightRankRankInfoBoxData>)para;
                    // No Enable call is made here, because FightRankRankTab.SetData enables its
                    // own page.
                    rankTab.SetData(rankDatas);
                }
                break;
            case EFightRankDialogType.Introduce:
                {
                    if (introduceTab == null || introduceTab.gameObject == null)
                        introduceTab = new FightRankIntroduceTab(Content);
                    introduceTab.SetData(configData);
                    introduceTab.Enable(true);
                }
                break;
            case EFightRankDialogType.Rule:
                {
                    if (ruleTab == null || ruleTab.gameObject == null)
                        ruleTab = new FightRankRuleTab(Content);
                    ruleTab.SetData(configData);
                    ruleTab.Enable(true);
                }
                break;
            // An unknown type is only logged. By then every page is already hidden and the button
            // highlight and bottom bar have been updated.
            default:
                EldaRaCore.LogError("error type" + type);
                break;
        }
    }

    /// <summary>
    /// Highlights the button whose type matches and unselects all others. If no button matches,
    /// every button is unselected.
    /// </summary>
    private void SetSelectTabBtn(EFightRankDialogType type)
    {
        for (int i = 0; i < fightRankTabBtnList.Count; i++)
        {
            fightRankTabBtnList[i].Select(type == fightRankTabBtnList[i].type);
        }
    }

    /// <summary>
    /// Pages that were never opened are still null and are skipped.
    /// </summary>
    private void HideAllTab()
    {
        if (activityRewardTab != null)
            activityRewardTab.Enable(false);

        if (fightRewardTab != null)
            fightRewardTab.Enable(false);

        if (rankTab != null)
            rankTab.Enable(false);

        if (introduceTab != null)
            introduceTab.Enable(false);

        if (ruleTab != null)
            ruleTab.Enable(false);

    }

    /// <summary>
    /// Each page's Destroy nulls its own fields. The wrappers are then dropped so that a later
    /// ChangeTab would create them again.
    /// </summary>
    public void Destroy()
    {
        if (fightRankTabBtnList != null)
        {
            for (int i = 0; i < fightRankTabBtnList.Count; i++)
            {
                fightRankTabBtnList[i].Destroy();
            }
            fightRankTabBtnList.Clear();
            fightRankTabBtnList = null;
        }
        Btn_Close = null;
        Label_LeftTime = null;
        Sprite_Day = null;
        Menus = null;
        Content = null;
        Bottom = null;
        Label_MyFightNum = null;
        Label_MyFightRank = null;
        Btn_Detail = null;
        Texture_Title = null;

        if (activityRewardTab != null)
        {
            activityRewardTab.Destroy();
            activityRewardTab = null;
        }

        if (fightRewardTab != null)
        {
            fightRewardTab.Destroy();
            fightRewardTab = null;
        }

        if (rankTab != null)
        {
            rankTab.Destroy();
            rankTab = null;
        }

        if (introduceTab != null)
        {
            introduceTab.Destroy();
            introduceTab = null;
        }

        if (ruleTab != null)
        {
            ruleTab.Destroy();
            ruleTab = null;
        }

        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
        // After the instance is destroyed, the asset bundle loaded for the dialog path is released
        // from the pool.
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("FightRankDialog/FightRankDialog");
    }
}
