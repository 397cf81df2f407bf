/*
 * Manages a single black-background frame that shows one expedition panel at a time: level pick,
 * skill pick, level or box rewards, pay box, or star rewards. EnableBg builds the background
 * prefab lazily the first time any content is shown or hidden. SetContent tears down every panel
 * when the dialog type changes. ShowContent then builds the needed panel if absent, casts the
 * untyped parameter to that panel's data, and applies a title, background alpha, next button, tab
 * and tip style. Back and next taps go to the callback, which is also handed to the panels that
 * take one.
 */
using UnityEngine;
using TG;
using System.Collections.Generic;

public class ExpeditionBlackStyleUI
{
    private GameObject gameObject;
    private GameObject Button_Back;
    private UISprite Sprite_Center;
    private UILabel Label_Title;
    private GameObject ContentParent;
    private GameObject Button_Next;
    private UILabel Label_Button_Next;
    private GameObject Tab;
    private List<UISprite> Sprite_TabList;
    private UILabel Label_Tips;

    /// <summary>
    /// The type currently shown. It is None after HideContent and before the first SetContent.
    /// </summary>
    private EExpeditionDialogType curType;

    private ExpeditionLevelPickUI m_expeditionLevelPickUI = null;
    private ExpeditionSkillPickUI m_expeditionSkillPickUI = null;
    private ExpeditionLevelRewardUI m_expeditionLevelRewardUI = null;
    private ExpeditionPayBoxInMopupUI m_expeditionPayBoxInMopupUI = null;
    private ExpeditionStarRewardUI m_expeditionStarRewardUI = null;

    private IExpeditionUICallBack callBack;

    public ExpeditionBlackStyleUI(IExpeditionUICallBack callBack)
    {
        this.callBack = callBack;
        curType = EExpeditionDialogType.None;
    }

    public EExpeditionDialogType GetCurType()
    {
        return curType;
    }

    /// <summary>
    /// Calling again with the same type keeps the existing panel and refills it. A different type
    /// destroys every panel first, so the new panel is rebuilt from para.
    /// </summary>
    public void SetContent(EExpeditionDialogType type, object para)
    {
        if (curType != type)
        {
            HideContent(curType);
        }

        ShowContent(type, para);
    }

    public void Hide()
    {
        HideContent(curType);
    }

    /// <summary>
    /// 仅针对隐秘宝箱Tab
    /// </summary>
    public void ShowPayBoxTab(bool show)
    {
        // Index 3 is the fourth tab. With fewer than four tabs, or before the background exists,
        // nothing changes.
        if (Sprite_TabList != null && Sprite_TabList.Count >= 4)
        {
            if (Sprite_TabList[3].gameObject.activeSelf != show)
            {
                Sprite_TabList[3].gameObject.SetActive(show);
            }
        }
    }

    private bool PayBoxTabIsShow()
    {
        // Reports shown when the tab list is missing or shorter than four.
        bool isShow = true;
        if (Sprite_TabList != null && Sprite_TabList.Count >= 4)
        {
            isShow = Sprite_TabList[3].gameObject.activeSelf;
        }
        return isShow;
    }

    /// <summary>
    /// EnableBg has already activated the root, so activeInHierarchy here reflects the next button
    /// and the tab strip themselves. The next button appears only for a non-empty name, and the
    /// tabs only for a tabIndex above 0.
    /// </summary>
    private void SetStyle(string title, float centerBgAlpha, string nextBtnName, int tabIndex, string tips, bool showBackBtn)
    {
        Label_Title.text = title;
        Sprite_Center.alpha = centerBgAlpha;
        Button_Next.SetActive(!string.IsNullOrEmpty(nextBtnName));
        if (Button_Next.activeInHierarchy)
        {
            Label_Button_Next.text = nextBtnName;
        }
        Tab.SetActive(tabIndex > 0);
        if (Tab.activeInHierarchy)
        {
            for (int i = 0; i < Sprite_TabList.Count; i++)
            {
                // The selected tab gets suffix 1 and the others 2. With tabIndex 2 and four tabs,
                // the names end in 12, 21, 32 and 42.
                Sprite_TabList[i].spriteName = string.Format("guoguanzhanjiang_txt2_{0}{1}", i + 1, tabIndex == i + 1 ? 1 : 2);
            }
        }
        Label_Tips.text = tips;

        Button_Back.SetActive(showBackBtn);
    }

    /// <summary>
    /// This form hides the back button.
    /// </summary>
    private void SetStyle(string title, float centerBgAlpha, string nextBtnName, int tabIndex, string tips)
    {
        SetStyle(title, centerBgAlpha, nextBtnName, tabIndex, tips, false);
    }

    /// <summary>
    /// This form shows the back button with no next button, no tabs and empty tips.
    /// </summary>
    private void SetStyle(string title, float centerBgAlpha)
    {
        SetStyle(title, centerBgAlpha, string.Empty, 0, string.Empty, true);
    }

    private void ShowContent(EExpeditionDialogType type, object para)
    {
        // The type is recorded and the background enabled before the switch, so an unmatched type
        // such as None leaves an empty but visible frame.
        curType = type;

        EnableBg(true);

        switch (type)
        {
            case EExpeditionDialogType.LevelPick:
                if (m_expeditionLevelPickUI == null)
                {
                    m_expeditionLevelPickUI = new ExpeditionLevelPickUI(ContentParent);
                }
                // para must be the data class for the given type; any other object makes the cast
                // throw InvalidCastException.
                List<ExpeditionLevelPickItemData> datas = (List<ExpeditionLevelPickItemData>)para;
                m_expeditionLevelPickUI.SetData(datas);
                this.SetStyle("选择难度", 0.5f);
                break;

            case EExpeditionDialogType.SkillPick:
            case EExpeditionDialogType.SkillPickInMopUp:
                if (m_expeditionSkillPickUI == null)
                {
                    m_expeditionSkillPickUI = new ExpeditionSkillPickUI(ContentParent, callBack);
                }
                ExpeditionSkillPickData data = (ExpeditionSkillPickData)para;
                m_expeditionSkillPickUI.SetData(data);
                if (type == EExpeditionDialogType.SkillPickInMopUp)
                {
                    // In mop-up mode the next label depends on the remaining times: more than 1
                    // offers to skip this round, otherwise to end buying. Tab 3 is selected and
                    // the back button hidden.
                    this.SetStyle("锦囊妙计", 0.7f, data.times > 1 ? "跳过本次" : "结束锦囊购买", 3, string.Empty);
                }
                else
                {
                    this.SetStyle("锦囊妙计", 0.5f);
                }
                break;

            case EExpeditionDialogType.LevelRewardInMopUp:
            case EExpeditionDialogType.BoxRewardInMopUp:
                if (m_expeditionLevelRewardUI == null)
                {
                    m_expeditionLevelRewardUI = new ExpeditionLevelRewardUI(ContentParent);
                }

                ExpeditionLevelRewardData levelRewardData = (ExpeditionLevelRewardData)para;

                // Doubled rewards are flagged only when sysType is 42 and the current other-scene
                // type is 2.
                bool isDoubleReward = (DoubleRevenueSys.GetInstance().sysType==42) && EldaRaCore.GetIntance().GetDataMgr().m_currOtherSceneType == 2;
                m_expeditionLevelRewardUI.SetData(levelRewardData,isDoubleReward);
                // Colour tags set the sentence in one colour and levelCount in another. For
                // example, levelCount 15 is highlighted as 15 inside the text.
                string markTips = "[85d8ff]您一路过关斩将，闯过 [ffe957]" + levelRewardData.levelCount + "[-] 关，获得战利品如下：";
                // Level rewards select tab 1 and box rewards tab 2. Both types share one panel
                // object.
                this.SetStyle(type == EExpeditionDialogType.LevelRewardInMopUp ? "关卡奖励" : "宝箱奖励", 0.7f, "下一步",
                    type == EExpeditionDialogType.LevelRewardInMopUp ? 1 : 2, markTips);
                break;

            case EExpeditionDialogType.PayBoxInMopUp:
                if (m_expeditionPayBoxInMopupUI == null)
                {
                    m_expeditionPayBoxInMopupUI = new ExpeditionPayBoxInMopupUI(ContentParent, callBack);
                }
                ExpeditionPayBoxInMopupData payBoxData = (ExpeditionPayBoxInMopupData)para;
                m_expeditionPayBoxInMopupUI.SetData(payBoxData);
                markTips = "[85d8ff]您一路过关斩将，闯过 [ffe957]" + payBoxData.levelCount + "[-] 关，获得战利品如下：";
                // The pay box step selects tab 4, the same tab that ShowPayBoxTab toggles.
                this.SetStyle("隐秘宝箱", 0.7f, "完成", 4, markTips);
                break;

            case EExpeditionDialogType.StarReward:
                if (m_expeditionStarRewardUI == null)
                {
                    m_expeditionStarRewardUI = new ExpeditionStarRewardUI(ContentParent, callBack);
                }
                ExpeditionStarRewardData starRewardData = (ExpeditionStarRewardData)para;
                m_expeditionStarRewardUI.SetData(starRewardData);
                this.SetStyle("星数奖励", 0.5f);
                break;
        }
    }

    /// <summary>
    /// Returns the panel serving the given type. It returns null if that panel has not been built
    /// since the last type change or teardown. Both skill-pick types map to one panel, as do both
    /// reward types.
    /// </summary>
    public object GetDialogUi(EExpeditionDialogType type)
    {
        object dialogUi = null;

        switch (type)
        {
            case EExpeditionDialogType.PayBoxInMopUp:
                dialogUi = m_expeditionPayBoxInMopupUI;
                break;

            case EExpeditionDialogType.SkillPick:
            case EExpeditionDialogType.SkillPickInMopUp:
                dialogUi = m_expeditionSkillPickUI;
                break;

            case EExpeditionDialogType.LevelPick:
                dialogUi = m_expeditionLevelPickUI;
                break;

            case EExpeditionDialogType.BoxRewardInMopUp:
            case EExpeditionDialogType.LevelRewardInMopUp:
                dialogUi = m_expeditionLevelRewardUI;
                break;

            case EExpeditionDialogType.StarReward:
                dialogUi = m_expeditionStarRewardUI;
                break;
        }
        return dialogUi;
    }

    /// <summary>
    /// Besides resetting the type and hiding the background, this destroys every panel, not just
    /// the one for the given type.
    /// </summary>
    private void HideContent(EExpeditionDialogType type)
    {
        curType = EExpeditionDialogType.None;

        EnableBg(false);

        DestroyAllContent();

    }

    private void CreateBg()
    {
        GameObject uiGameObject = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionBlackStyle", uiGameObject);
        Button_Back = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Back");
        Sprite_Center = TGCommonFunc.GetComponentByName<UISprite>(gameObject, "Sprite_Center");
        Label_Title = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Title");
        ContentParent = TGCommonFunc.GetGameObjectByName(gameObject, "ContentParent");
        Button_Next = TGCommonFunc.GetGameObjectByName(gameObject, "Button_Next");
        Label_Button_Next = TGCommonFunc.GetComponentByName<UILabel>(Button_Next, "Label");
        Tab = TGCommonFunc.GetGameObjectByName(gameObject, "Tab");
        Sprite_TabList = new List<UISprite>();
        // Tabs are taken in child order, so tab number i+1 in SetStyle is the i-th child.
        for (int i = 0; i < Tab.transform.childCount; i++)
        {
            Sprite_TabList.Add(Tab.transform.GetChild(i).GetComponent<UISprite>());
        }
        Label_Tips = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_Tips");

        TGCommonFunc.AddBtnMsg(Button_Back, OnClickBtn);
        TGCommonFunc.AddBtnMsg(Button_Next, OnClickBtn);
    }

    private void OnClickBtn(GameObject go)
    {
        if (callBack != null)
        {
            // The tapped object is compared with the two buttons by identity. Taps are dropped
            // when no callback was supplied.
            if (go == Button_Back)
            {
                callBack.OnBackBtn();
            }
            else if (go == Button_Next)
            {
                callBack.OnNextBtn();
            }
        }
    }

    private void EnableBg(bool enable)
    {
        // Because creation happens here, even Hide builds the background before deactivating it.
        if (gameObject == null)
        {
            CreateBg();
        }
        // SetActive is called only when the state actually changes.
        if (gameObject != null && gameObject.activeSelf != enable)
        {
            gameObject.SetActive(enable);
        }
    }

    private void DestroyAllContent()
    {
        if (m_expeditionLevelPickUI != null)
        {
            m_expeditionLevelPickUI.Destroy();
            m_expeditionLevelPickUI = null;
        }
        if (m_expeditionSkillPickUI != null)
        {
            m_expeditionSkillPickUI.Destroy();
            m_expeditionSkillPickUI = null;
        }
        if (m_expeditionLevelRewardUI != null)
        {
            m_expeditionLevelRewardUI.Destroy();
            m_expeditionLevelRewardUI = null;
        }
        if (m_expeditionPayBoxInMopupUI != null)
        {
            m_expeditionPayBoxInMopupUI.Destroy();
            m_expeditionPayBoxInMopupUI = null;
        }
        if (m_expeditionStarRewardUI != null)
        {
            m_expeditionStarRewardUI.Destroy();
            m_expeditionStarRewardUI = null;
        }
    }



    /// <summary>
    /// Panels are destroyed before the root that holds ContentParent. A later EnableBg would build
    /// a fresh background, since gameObject is null afterwards.
    /// </summary>
    public void Destroy()
    {
        DestroyAllContent();
        if (Sprite_TabList != null)
        {
            Sprite_TabList.Clear();
            Sprite_TabList = null;
        }
        Button_Back = null;
        Sprite_Center = null;
        Label_Title = null;
        ContentParent = null;
        Button_Next = null;
        Label_Button_Next = null;
        Tab = null;
        Sprite_TabList = null;
        Label_Tips = null;
        if (gameObject != null)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
