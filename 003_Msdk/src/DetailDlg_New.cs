/*
 * Builds and drives several pop-up dialogs in an NGUI-based Unity interface: a hero skill panel, a
 * star-level-up result dialog, a fragment composite dialog with a count stepper, a cost
 * confirmation dialog and a daily sign-in reward dialog. Each UI class looks up its child widgets
 * by name once, in its constructor. After that it only writes text, materials and active state.
 * The singleton controllers (CompositeDialog, CostMoneyDialog, DailyRewardDialog) hold the data
 * and state, create their UI object, and get button events back through delegates. The daily
 * reward controller also registers with the event manager, so it handles the server's sign-in
 * reward reply only after Show or ABCall has registered it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Wraps an existing panel object and fills a hero type label plus exactly two skill slots; the
/// slot count 2 is written into both the constructor and SetData.
/// </summary>
public class HeroDescriptionPanel
{
    private GameObject m_root;
    private UILabel m_heroType;
    private UILabel[] m_skillName;
    private UILabel[] m_skillDesc;
    private UITexture[] m_skillIcon;

    public HeroDescriptionPanel(GameObject go)
    {
        this.m_root = go;

        m_heroType = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_HeroType");
        m_skillName = new UILabel[2];
        m_skillDesc = new UILabel[2];
        m_skillIcon = new UITexture[2];
        // Child names are built from the slot index, so slot 1 looks up "Label_Skill1Name",
        // "Label_Skill1Desc" and "Sprite_Skill1".
        for (int i = 0; i < 2; ++i)
        {
            m_skillName[i] = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Skill" + i + "Name");
            m_skillDesc[i] = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Skill" + i + "Desc");
            m_skillIcon[i] = TGCommonFunc.GetComponentByName<UITexture>(m_root, "Sprite_Skill" + i);
        }
    }

    /// <summary>
    /// Fills at most the first two skills and ignores any further entries in SkillBaseDatas. With
    /// only one skill, the second slot keeps whatever text and material it had before.
    /// </summary>
    public void SetData(CardShowDialogUI.CardShowDialogData data)
    {
        m_heroType.text = data.HeroType;
        List<CardShowDialogUI.SkillBaseData> ls = data.SkillBaseDatas;
        for (int index = 0; index < Math.Min(2, ls.Count); ++index)
        {
            m_skillName[index].text = ls[index].name;
            m_skillDesc[index].text = ls[index].desc;
            // Copies the loop index into a local so the asynchronous icon callback writes into the
            // slot it was requested for. A C# for-loop variable is shared across iterations, so
            // the lambda would otherwise see the advanced index when the load completes.
            int temp = index;
            PubMethod.GetSkillIcon(ls[index].icon, false, delegate(UnityEngine.Object material)
                {
                    // The icon can arrive after the slot's texture has been destroyed; Unity's
                    // overloaded null comparison then skips the assignment.
                    if (m_skillIcon[temp] == null)
                    {
                        return;
                    }

                    m_skillIcon[temp].material = (Material)material;
                }
            );
        }
    }

    public void Show(bool show)
    {
        m_root.SetActive(show);
    }
}

/// <summary>
/// One property row for the star-level-up dialog: the value before and after, the localized name
/// and the gain text.
/// </summary>
public class CardPropInfo
{
    public double m_preValue;
    public double m_afterValue;
    public string m_upInfo;       //强化属性上升显示(name+属性提高...)

    public string m_name;

    /// <summary>
    /// If the LanguageMap can't be obtained, m_name and m_upInfo stay null while both values are
    /// still set.
    /// </summary>
    public CardPropInfo(double preValue, double afterValue, string language)
    {
        LanguageMap map = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        m_preValue = preValue;
        m_afterValue = afterValue;
        if (null != map)
        {
            m_name = map.Translate(language, true) + "：";
            // The gain is formatted to one decimal; with preValue 10.0 and afterValue 12.5 this
            // gives "(name+2.5)".
            m_upInfo = "(" + map.Translate(language, true) + "+" + (afterValue - preValue).ToString("F1") + ")";
        }
    }
}

/// <summary>
/// Binds the four labels of one property row, found by name under the row object.
/// </summary>
public class CardPropUI
{
    private GameObject m_propGo;
    private UILabel m_preValue;
    private UILabel m_afterValue;
    private UILabel m_upInfo;
    private UILabel m_nameLabel;

    private const string m_preValueStr = "Label_Pre";
    private const string m_afterValueStr = "Label_After";
    private const string m_upInfoStr = "Label_StrengthUp";

    public CardPropUI(GameObject propGo)
    {
        m_propGo = propGo;
        m_preValue = TGCommonFunc.GetComponentByName<UILabel>(propGo, m_preValueStr);
        m_afterValue = TGCommonFunc.GetComponentByName<UILabel>(propGo, m_afterValueStr);
        m_upInfo = TGCommonFunc.GetComponentByName<UILabel>(propGo, m_upInfoStr);
        m_nameLabel = TGCommonFunc.GetComponentByName<UILabel>(propGo, "Label_Name");
    }

    /// <summary>
    /// Both values are shown with one decimal, so 12.34 is displayed as "12.3".
    /// </summary>
    public void SetPropInfo(CardPropInfo info)
    {
        m_preValue.text = info.m_preValue.ToString("F1");
        m_afterValue.text = info.m_afterValue.ToString("F1");
        m_upInfo.text = info.m_upInfo;
        m_nameLabel.text = info.m_name;
    }

    public void Show(bool show)
    {
        m_propGo.SetActive(show);
    }
}


/// <summary>
/// Instantiates the star-level-up prefab under the given parent when constructed and reuses that
/// instance. ShowDialogUI fills and shows it, and the background close button hides it again.
/// </summary>
public class CardStarLevelUpDialogUI
{
    private GameObject m_dialogGo;
    private NormalCardHeadUI m_preCardHead;
    private NormalCardHeadUI m_afterCardHead;
    private List<CardPropUI> m_cardProps;
    private UISpriteLabel m_preAbility;
    private UISpriteLabel m_afterAbility;

    private Action m_callBack;

    private const string m_dialogName = "PublicDialog/StarLevelUpDialog";
    private const string m_closeBgBtnStr = "Btn_CloseBg";
    private const string m_preCardHeadStr = "PreUpgrade";
    private const string m_afterCardHeadStr = "AfterUpgrade";

    public CardStarLevelUpDialogUI(GameObject parent)
    {
        GameResourceMgr mgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject prefabRes = mgr.GetResourceByPath<GameObject>(m_dialogName);
        m_dialogGo = PubMethod.GetInstanceGobyPrefab(prefabRes, parent);

        //头部
        GameObject preCardHeadGo = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_preCardHeadStr);
        m_preCardHead = new NormalCardHeadUI(preCardHeadGo);

        GameObject afterCardHeadGo = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_afterCardHeadStr);
        m_afterCardHead = new NormalCardHeadUI(afterCardHeadGo);

        //属性
        GameObject propParent = TGCommonFunc.GetGameObjectByName(m_dialogGo, "PropertyList");
        m_cardProps = new List<CardPropUI>();
        // Binds eight fixed rows, PropertyItem0 to PropertyItem7, up front. ShowDialogUI then
        // decides which of them are visible.
        for (int i = 0; i < 8; ++i)
        {
            GameObject propGo = TGCommonFunc.GetGameObjectByName(propParent, "PropertyItem" + i);
            m_cardProps.Add(new CardPropUI(propGo));
        }
        m_preAbility = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_dialogGo, "PreAbility");
        m_afterAbility = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_dialogGo, "AfterAbility");

        GameObject closeGo = TGCommonFunc.GetGameObjectByName(m_dialogGo, m_closeBgBtnStr);
        TGCommonFunc.AddBtnMsg(closeGo, OnBtnClick, UIButtonMsg.Trigger.OnClick);
    }

    /// <summary>
    /// The callback is stored and run only when the dialog is closed, not when it is shown.
    /// </summary>
    public void ShowDialogUI(NormalCardHeadData preInfo, NormalCardHeadData afterInfo, List<CardPropInfo> propInfos, int preAbility, int afterAbility, Action call)
    {
        m_callBack = call;
        m_dialogGo.SetActive(true);
        m_preCardHead.SetData(preInfo, true);
        m_afterCardHead.SetData(afterInfo, true);
        // With 3 property infos, rows 0 to 2 are shown and filled and rows 3 to 7 are hidden.
        // Infos beyond the eighth are not displayed.
        for (int i = 0; i < m_cardProps.Count; ++i)
        {
            if (propInfos.Count > i)
            {
                m_cardProps[i].Show(true);
                m_cardProps[i].SetPropInfo(propInfos[i]);
            }
            else
            {
                m_cardProps[i].Show(false);
            }
        }
        m_preAbility.text = preAbility.ToString();
        m_afterAbility.text = afterAbility.ToString();
    }


    public void HideUI()
    {
        m_dialogGo.SetActive(false);
    }

    /// <summary>
    /// Hides the dialog, runs the stored callback and then advances the guide system by one step,
    /// so closing this dialog also moves the guide on.
    /// </summary>
    private void OnBtnClick(GameObject go)
    {
        HideUI();
        if (m_callBack != null)
        {
            m_callBack();
        }
        GuideSys.GetInstance().ExcuteNextGuide();
    }
}

/// <summary>
/// Singleton controller for the fragment composite dialog. It owns the chosen count and the
/// maximum, and turns button events from CompositeItemDialogUI into count changes or the final
/// callback.
/// </summary>
public class CompositeDialog
{
    private GameObject m_parent;
    private GameObject m_sysGO;
    private CompositeItemDialogUI m_sysUI;

    private Action<bool, int> m_dialogEvent;                //为ture时进行合成返回数量
    /// <summary>
    /// Count shown in the stepper. It is kept between 1 and m_maxCount, or is 0 when nothing can be
    /// combined.
    /// </summary>
    private int m_compositeCount;
    private int m_maxCount;                                 //最大能合成数量

    private CompositeDialogData m_compositeData;

    private const string m_sysDialogPath = "PublicDialog/CompositeItemDialog";
    private static CompositeDialog m_dialogInstance;

    public CompositeDialog()
    {
        // Uses the UI camera object as the parent for the dialog prefab.
        m_parent = EldaRaCore.GetIntance().GetUICameraGO();
    }

    public static CompositeDialog GetInstance()
    {
        if (m_dialogInstance == null)
        {
            m_dialogInstance = new CompositeDialog();
        }
        return m_dialogInstance;
    }

    /// <summary>
    /// Instantiates the prefab on first use, and again after Destroy has cleared m_sysUI.
    /// </summary>
    private void Init()
    {
        if (m_sysUI == null)
        {
            GameResourceMgr mgr = EldaRaCore.GetIntance().GetResourceMgr();
            GameObject prefabRes = mgr.GetResourceByPath<GameObject>(m_sysDialogPath);
            m_sysGO = PubMethod.GetInstanceGobyPrefab(prefabRes, m_parent);
            m_sysUI = new CompositeItemDialogUI(m_sysGO, OnBtnClick);
        }
    }

    public void Show(CompositeDialogData compositeData, Action<bool, int> dialogEventCall)
    {
        Init();
        // Each Show starts again at a count of 1 and replaces the previous callback and data.
        m_compositeCount = 1;
        m_dialogEvent = dialogEventCall;
        m_compositeData = compositeData;

        m_sysUI.SetBaseData(compositeData);
        // Integer division with UseDebrisCount as the divisor, which must be nonzero. For example,
        // 7 fragments at 3 per item give a maximum of 2, while 2 fragments at 3 per item give 0,
        // so the count is forced to 0.
        m_maxCount = m_compositeData.DebrisData.ItemCount / m_compositeData.UseDebrisCount;
        if (m_maxCount == 0)
            m_compositeCount = 0;
        SetUICount();
    }

    /// <summary>
    /// The cost passed to the UI is OneCost times the count; OneCost 50 with a count of 3 shows
    /// 150.
    /// </summary>
    public void SetUICount()
    {
        m_sysUI.SetCompositeCount(m_compositeCount, m_maxCount, m_compositeData.OneCost * m_compositeCount);
    }

    /// <summary>
    /// Add and Reduce step the count by one, and any other event type jumps straight to the
    /// maximum. The result is then clamped: with a maximum of 5, Add at 5 gives 6, which is clamped
    /// back to 5. Reduce at 1 gives 0, which is raised back to 1.
    /// </summary>
    public void ChangeCount(ECompositeEventType eventType)
    {
        if (eventType == ECompositeEventType.AddBtn)
            ++m_compositeCount;
        else if (eventType == ECompositeEventType.ReduceBtn)
            --m_compositeCount;
        else
            m_compositeCount = m_maxCount;
        if (m_maxCount == 0)
        {
            m_compositeCount = 0;
        }
        else
        {
            m_compositeCount = Mathf.Clamp(m_compositeCount, 1, m_maxCount);
        }
        SetUICount();
    }

    private void Hide()
    {
        if (m_sysUI != null)    
        {
            m_sysUI.HideUI();
        }
    }

    /// <summary>
    /// Removes the dialog object immediately and clears both references, so the next Show rebuilds
    /// it through Init.
    /// </summary>
    public void Destroy()
    {
        Hide();
        GameObject.DestroyImmediate(m_sysGO);
        m_sysGO = null;
        m_sysUI = null;
    }

    //返回为：是否合成，使用数量
    private void OnBtnClick(ECompositeEventType dialogType)
    {
        // Reports the chosen count but leaves the dialog open; the callback's owner has to close
        // it.
        if (dialogType == ECompositeEventType.CenterBtn)
        {
            m_dialogEvent(true, m_compositeCount);
        }
        else if (dialogType == ECompositeEventType.CloseBtn)
        {
            // Destroys the dialog before reporting, so the callback sees it already gone.
            Destroy();
            m_dialogEvent(false, 0);
        }
        else if (dialogType == ECompositeEventType.ReduceBtn)
        {
            ChangeCount(dialogType);
        }
        else if (dialogType == ECompositeEventType.AddBtn)
        {
            ChangeCount(dialogType);
        }
        else if (dialogType == ECompositeEventType.MaxBtn)
        {
            ChangeCount(dialogType);
        }
    }
}

/// <summary>
/// Binds the composite dialog's widgets. Click buttons report their event type, looked up by object
/// name. Add and Reduce use press-and-hold timers instead.
/// </summary>
public class CompositeItemDialogUI
{
    /// <summary>
    /// 碎片合成弹框
    /// </summary>

    private const string m_costLabelName = "Label_SaleRecieveCount";

    private const string m_bgBtnName = "Btn_CloseBg";                       //弹框设计展示为两个关闭按钮，点击效果为相同
    private const string m_closeBtnName = "Btn_Close";

    private const string m_compositeBtnName = "Btn_Composite";
    private const string m_backgroundStr = "Background";

    private const string m_addBtnName = "Btn_Add";
    private const string m_reduceBtnName = "Btn_Reduce";
    private const string m_btnMaxName = "Btn_Max";

    private GameObject m_dialogGO;
    private ItemNormalUI m_debrisUI;
    private ItemNormalUI m_itemUI;
    private UILabel m_costLabel;
    private UILabel m_compositeCount;
    private UISprite m_compositeBtnBg;
    /// <summary>
    /// Id of the current hold timer, either the one-second delay or the repeat timer.
    /// </summary>
    private int m_timerID;
    private bool m_startPress;
    private GameObject m_btnGO;
    private Action<ECompositeEventType> m_dialogEventCall;
    private Dictionary<string, ECompositeEventType> m_btnNameTypeDic;

    public CompositeItemDialogUI(GameObject dialogGO, Action<ECompositeEventType> dialogEventCall)
    {
        m_dialogEventCall = dialogEventCall;
        m_dialogGO = dialogGO;

        GameObject debrisParent = TGCommonFunc.GetGameObjectByName(m_dialogGO, "DebrisInfo");
        m_debrisUI = new ItemNormalUI(debrisParent);

        GameObject itemParent = TGCommonFunc.GetGameObjectByName(m_dialogGO, "CompositeInfo");
        m_itemUI = new ItemNormalUI(itemParent);

        m_costLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, m_costLabelName);
        m_compositeCount = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_SaleCount");

        // Maps each clickable button's object name to the event it reports, and both close buttons
        // map to CloseBtn. OnBtnClick looks up the clicked object's name, so the object names must
        // match these keys. Add and Reduce are left out because they go through press and release.
        m_btnNameTypeDic = new Dictionary<string, ECompositeEventType>()
        {
            {m_bgBtnName, ECompositeEventType.CloseBtn},
            {m_closeBtnName,ECompositeEventType.CloseBtn},
            {m_compositeBtnName, ECompositeEventType.CenterBtn},
            {m_btnMaxName,ECompositeEventType.MaxBtn}
        };

        GameObject btnAdd = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_addBtnName);
        TGCommonFunc.AddBtnMsg(btnAdd, OnPressCount, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(btnAdd, OnReleaseBtn, UIButtonMsg.Trigger.OnRelease);
        GameObject btnReduce = TGCommonFunc.GetGameObjectByName(m_dialogGO, m_reduceBtnName);
        TGCommonFunc.AddBtnMsg(btnReduce, OnPressCount, UIButtonMsg.Trigger.OnPress);
        TGCommonFunc.AddBtnMsg(btnReduce, OnReleaseBtn, UIButtonMsg.Trigger.OnRelease);

        foreach (string key in m_btnNameTypeDic.Keys)
        {
            GameObject btn = TGCommonFunc.GetGameObjectByName(m_dialogGO, key);
            // Keeps the composite button's background so that SetBaseData can swap its sprite.
            if (key == m_compositeBtnName)
            {
                m_compositeBtnBg = TGCommonFunc.GetComponentByName<UISprite>(btn, m_backgroundStr);
            }
            TGCommonFunc.AddBtnMsg(btn, OnBtnClick, UIButtonMsg.Trigger.OnClick);
        }

        // Starts hidden; SetBaseData is what shows the dialog.
        m_dialogGO.SetActive(false);
    }

    public void SetBaseData(CompositeDialogData compositeData)
    {
        // Uses "button1" only when there is enough coin and enough count, and "button1_1" in every
        // other case.
        m_compositeBtnBg.spriteName = !compositeData.NoCoin && !compositeData.NoCount ? "button1" : "button1_1";

        // The fragment line reads owned over needed, for example "7/3".
        m_debrisUI.Show(compositeData.DebrisData, compositeData.DebrisData.ItemCount + "/" + compositeData.UseDebrisCount);
        m_itemUI.Show(compositeData.ItemData, string.Empty);
        m_dialogGO.SetActive(true);
    }

     public void SetCompositeCount(int count,int maxCount,int cost)
     {
        m_costLabel.text = cost.ToString();
        // The count line reads chosen over maximum, for example "2/5".
        m_compositeCount.text = count + "/" + maxCount;
     }

    /// <summary>
    /// Stops any hold timer first, so repeated Add or Reduce events can't keep firing after the
    /// dialog is hidden.
    /// </summary>
    public void HideUI()
    {
        StopTimer();
        m_dialogGO.SetActive(false);
    }

    public void OnBtnClick(GameObject btnGO)
    {
        if (m_btnNameTypeDic.ContainsKey(btnGO.name))
        {
            m_dialogEventCall(m_btnNameTypeDic[btnGO.name]);
        }
    }

    public void StopTimer()
    {
        TimerHelper.KillTimer(m_timerID);
    }

    /// <summary>
    /// Records which button was pressed and starts a one-second delay before auto-repeat begins.
    /// </summary>
    private void OnPressCount(GameObject btnGo)
    {
        m_btnGO = btnGo;
        m_startPress = true;
        m_timerID = TimerHelper.SetTimer(OnPressCountWaitEnd, 1f);
    }

    /// <summary>
    /// For a quick tap, the release comes while m_startPress is still set, so the delay timer is
    /// killed and exactly one step is sent. For a hold longer than one second, OnPressCountWaitEnd
    /// has already cleared the flag and started repeating, so the release only kills the repeat
    /// timer.
    /// </summary>
    private void OnReleaseBtn(GameObject btnGo)
    {
        TimerHelper.KillTimer(m_timerID);
        if (m_startPress)
        {
            m_startPress = false;
            OnRepeatCount();
        }
    }

    /// <summary>
    /// Replaces the delay timer with a timer that repeats every 0.1 seconds, giving about ten steps
    /// per second while the button is held.
    /// </summary>
    void OnPressCountWaitEnd()
    {
        TimerHelper.KillTimer(m_timerID);
        m_startPress = false;
        m_timerID = TimerHelper.SetRepeatTimer(OnRepeatCount, 0.1f);
    }

    void OnRepeatCount()
    {
        // Every button other than Add counts as Reduce; m_btnGO is the button recorded on the last
        // press.
        if (m_btnGO.name == m_addBtnName)
            m_dialogEventCall(ECompositeEventType.AddBtn);
        else
            m_dialogEventCall(ECompositeEventType.ReduceBtn);
    }
}

/// <summary>
/// Input that the caller fills in before passing it to CompositeDialog.Show.
/// </summary>
public class CompositeDialogData
{
    /// <summary>
    /// 合成弹框数据
    /// </summary>
    public bool NoCoin;                            //无钱
    public bool NoCount;                           //无次数
    public ItemNormalData DebrisData = new ItemNormalData();
    /// <summary>
    /// Number of fragments consumed per combined item; it is the divisor for the maximum count.
    /// </summary>
    public int UseDebrisCount;
    public ItemNormalData ItemData = new ItemNormalData();
    public int OneCost;                             //该物品及该次数扣费
}
/// <summary>
/// Singleton that picks a confirmation text for an operation type and shows it with the cost.
/// </summary>
public class CostMoneyDialog
{
    private CostMoneyDialogUI m_dialogUi;
    /// <summary>
    /// Format strings keyed by operation type. {0} receives the cost, and the bracketed codes are
    /// NGUI color tags.
    /// </summary>
    private readonly Dictionary<int, string> m_textDic = new Dictionary<int, string>()
    {
        {(int)CostMoneyDialogType.CostMoneyDialog_DrawCard,"[85d8ff]是否花费[-]         [ffdc5a]{0}[-] [85d8ff]进行此次染色？[-]"},
        {(int)CostMoneyDialogType.CostMoneyDialog_HeroReform ,"[85d8ff]是否花费[-]         [ffdc5a]{0}[-] [85d8ff]进行此次洗练？[-]"},
        {(int)CostMoneyDialogType.CostMoneyDialog_HeroRefine ,"[85d8ff]是否花费[-]         [ffdc5a]{0}[-] [85d8ff]进行此次精炼？[-]"},
        {(int)CostMoneyDialogType.CostMoneyDialog_Mopup , "[85d8ff]是否花费[-]         [ffdc5a]{0}[-] [85d8ff]进行此次扫荡？[-]"},
        {(int)CostMoneyDialogType.CostMoneyDialog_JobLevelUp , "[85d8ff]是否花费[-]         [ffdc5a]{0}[-] [85d8ff]晋升官阶？[-]"},
        {(int)CostMoneyDialogType.CostMoneyDialog_UsePlayName,"[85d8ff]是否花费[-]         [ffdc5a]{0}[-] [85d8ff]修改昵称？[-]"}
    };

    private static CostMoneyDialog m_inst;

    public CostMoneyDialog()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        // The UI object is created once, with the UI camera object as its parent.
        m_dialogUi = new CostMoneyDialogUI(parent);
    }

    public static CostMoneyDialog GetInstance()
    {
        if (m_inst == null)
        {
            m_inst = new CostMoneyDialog();
        }
        return m_inst;
    }

    /// <summary>
    /// If the type has no entry, nothing is shown and the action never runs.
    /// </summary>
    public void Refresh(CostMoneyType type, int cost, Action action)
    {
        string text;
        if (m_textDic.TryGetValue((int)type, out text))
            m_dialogUi.Refresh(text, cost, action);
    }

    public void Hide()
    {
        m_dialogUi.Show(false);
    }
}

/// <summary>
/// Confirmation dialog. The left button runs the stored action and then hides the dialog, while the
/// right and close buttons only hide it.
/// </summary>
public class CostMoneyDialogUI
{
    private const string m_CostMoneyDialogPath = "PublicDialog/CostMoneyDialog";
    private GameObject m_dialog;
    private UILabel m_contentLabel;
    private Action m_btnAction;

    private bool bShow;
    private string m_text;
    private int m_cost;
    private Action m_action;

    public CostMoneyDialogUI(GameObject parent)
    {
        // Instantiates the dialog directly from its resource path, so it exists as soon as the
        // constructor returns.
        m_dialog = PubMethod.GetInstanceGObyPath(m_CostMoneyDialogPath, parent);

        m_contentLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Content");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Right"), sender => { Show(false); });
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"), sender => { Show(false); });
        // Left hides the dialog only when an action is stored. With no action, clicking it does
        // nothing and the dialog stays open.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Left"), sender =>
        {
            if (m_btnAction != null)
            {
                m_btnAction();
                Show(false);
            }
        });
    }

    /// <summary>
    /// Builds the dialog from a loaded asset, with the parent passed as the first params entry. It
    /// wires the same three buttons and then reapplies the stored text, cost and action.
    /// </summary>
    private void CallBack0(UnityEngine.Object obj, params object[] _params)
    {
        if (obj == null)
        {
            return;
        }

        GameObject parent = _params[0] as GameObject;
        m_dialog = UnityEngine.GameObject.Instantiate(obj as GameObject) as GameObject;
        PubMethod.DefineChildPosition(m_dialog, parent);

        m_contentLabel = TGCommonFunc.GetComponentByName<UILabel>(m_dialog, "Label_Content");
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Right"), sender => { Show(false); });
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Close"), sender => { Show(false); });
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(m_dialog, "Btn_Left"), sender =>
        {
            if (m_btnAction != null)
            {
                m_btnAction();
                Show(false);
            }
        });
        Refresh(m_text , m_cost , m_action);
    }

    /// <summary>
    /// Clears the stored action on every call, including when showing. When the dialog object is
    /// null, it only records the requested state in bShow.
    /// </summary>
    public void Show(bool show)
    {
        if (m_dialog == null)
        {
            bShow = show;
            return;
        }

        m_dialog.SetActive(show);

        m_btnAction = null;
    }

    /// <summary>
    /// Order matters here: Show(true) clears m_btnAction, so the action has to be assigned after it
    /// or it would be wiped.
    /// </summary>
    public void Refresh(string text, int cost, Action action)
    {
        Show(true);

        m_contentLabel.text = string.Format(text, cost.ToString());
        m_btnAction = action;
    }

    /// <summary>
    /// Hides and destroys the dialog object and drops the action; it does nothing if the dialog is
    /// already gone.
    /// </summary>
    public void Destroy()
    {
        if (m_dialog != null)
        {
            m_dialog.SetActive(false);
            UnityEngine.Object.Destroy(m_dialog);

            m_dialog = null;
            m_btnAction = null;
        }
    }

    /// <summary>
    /// Asks the asset-bundle pool to drop the bundle for this dialog's path.
    /// </summary>
    private void ClearAbPool()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_CostMoneyDialogPath);
    }
}


/// <summary>
/// Singleton controller for the daily sign-in rewards. It reads each day's reward state from the
/// game client, gives the view a sorted list, sends claim commands and reacts to the server's
/// reward reply.
/// </summary>
public class DailyRewardDialog : IEventHandler
{
    private static DailyRewardDialog instance;
    private GameObject m_parent;

    /// <summary>
    /// Wing honor gift items from reward replies, waiting to be used one at a time as reward boxes
    /// close.
    /// </summary>
    private List<GameClient.ItemData> m_wingGiftList;
    /// <summary>
    /// Last day a claim was sent for; it stays -1 until the first claim.
    /// </summary>
    private int m_getSignActivityReward;

    private DailyRewardDialog()
    {
        m_parent = EldaRaCore.GetIntance().GetUICameraGO();
        m_wingGiftList = new List<GameClient.ItemData>();
        m_getSignActivityReward = -1;
    }




    private DailyRewardDialogUI m_ViewInstance;

    /// <summary>
    /// Read from the client's global variables on every access, so each loop below re-queries it
    /// per iteration.
    /// </summary>
    public static int TotalDay
    {
        get{ return (int)GameClient.game_client_.getGlobalVar("GV_SignActivityAllDay");}
    }

    public static DailyRewardDialog Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new DailyRewardDialog();
            }
            return instance;
        }
    }

    /// <summary>
    /// Creates the view on first use, with Destroy as its close callback and onRecieve as its claim
    /// callback. It then enables and fills the view and registers for server events.
    /// </summary>
    public void Show()
    {
        if (m_ViewInstance == null)
        {
            m_ViewInstance = new DailyRewardDialogUI(m_parent, Destroy, onRecieve);
        }
        this.Enable(true);
        SetData();
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    public void SetM_ViewInstance(DailyRewardDialogUI ViewInstance)
    {
        m_ViewInstance = ViewInstance;
    }

    /// <summary>
    /// Does the same enable, fill and register steps as Show, but never creates a view. A view has
    /// to be set through SetM_ViewInstance first, because SetData uses m_ViewInstance.
    /// </summary>
    public void ABCall()
    {
        this.Enable(true);
        SetData();
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, EventMainType.FromServer);
    }

    void SetData()
    {
        m_ViewInstance.SetData(GetDatas());
    }

    /// <summary>
    /// Adds one entry for each day on which getActivityReward returns 1, recording the day, its
    /// fetch flag and its rewards.
    /// </summary>
    public List<DailyRewardItemData> GetDatas()
    {
        List<DailyRewardItemData> datas = new List<DailyRewardItemData>();
        DailyRewardItemData tmpdata = null;
        int iRecived = 0;
        int rlt = -1;
        List<GameClient.PlayerReward> rewards;
        for (int day = 1; day <= TotalDay; day++)
        {
            rlt = GameClient.game_client_.getActivityReward(day, 0, out rewards, ref iRecived);
            if (rlt == 1)
            {
                tmpdata = new DailyRewardItemData();
                tmpdata.day = day;
                tmpdata.recivd = iRecived;
                tmpdata.rewards = rewards;
                datas.Add(tmpdata);
            }
        }
        //已领取的放后面
        datas.Sort((DailyRewardItemData a, DailyRewardItemData b) =>
        {
            if (a.recivd == b.recivd)
            {
                return a.day.CompareTo(b.day);
            }

            if (a.recivd == ((int)eFetchFlag.Reward_had_fetch_flag))
            {
                return 1;
            }
            else if (b.recivd == ((int)eFetchFlag.Reward_had_fetch_flag))
            {
                return -1;
            }

            return a.day.CompareTo(b.day);
        });
        return datas;
    }

    /// <summary>
    /// Goes through the days in order and stops at the first day beyond the player's logged days
    /// whose global value is positive, returning that value. If it never stops, it returns the last
    /// day's value, which may be 0. When logged days reach TotalDay, it returns TotalDay instead.
    /// For example, with TotalDay 7, 3 logged days and positive values on days 2 and 5, it returns
    /// day 5's value.
    /// </summary>
    public string GetNextRewardIconIndex()
    {
        int iReward = 0;
        for (int day = 1; day <= TotalDay; day++)
        {
            iReward = (int)GameClient.game_client_.getGlobalVar("GV_LuckPicChangeDay_" + day);
            if (iReward > 0)
            {
                if (day > GameClient.game_client_.player_.player_log_days_)
                {
                    break;
                }
            }
        }

        if (GameClient.game_client_.player_.player_log_days_ >= TotalDay)
        {
            iReward = TotalDay;
        }

        return iReward.ToString();
    }

    public void Enable(bool enable)
    {
        if (null != m_ViewInstance)
        {
            m_ViewInstance.Enable(enable);
        }
    }

    public bool opened()
    {
        return LazyUpChecker.ShowDailyReward();
    }

    /// <summary>
    /// Scans the days in order and looks only at days whose state is can-fetch. It stops at the
    /// first such day that the player hasn't reached yet, and returns true at the first reached one
    /// that isn't fetched. For example, with 2 logged days, day 1 fetched and day 2 unfetched, it
    /// returns true.
    /// </summary>
    public bool haveReward()
    {
        bool ret = false;
        int iShowFlag = 0;
        int temp = -1;
        List<GameClient.PlayerReward> rewards;
        for (int day = 1; day <= TotalDay; day++)
        {
            temp = GameClient.game_client_.getActivityReward(day, 0, out rewards, ref iShowFlag);
            //状态为可领取
            if (temp == ((int)eFetchFlag.Reward_can_fetch_flag))
            {
                //状态为已经登录
                if (GameClient.game_client_.player_.player_log_days_ >= day)
                {
                    //没领取
                    if (iShowFlag != ((int)eFetchFlag.Reward_had_fetch_flag))
                    {
                        ret = true;
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
        }

        return ret;
    }

    /// <summary>
    /// Also unregisters from the event manager, so server replies are ignored until Show or ABCall
    /// runs again.
    /// </summary>
    public void Destroy()
    {
        if (m_ViewInstance != null)
        {
            m_ViewInstance.Destroy();
            m_ViewInstance = null;
        }

        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
    }

    /// <summary>
    /// Drops the dialog and item bundles from the asset-bundle pool.
    /// </summary>
    void DeleABPool()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("DailyRewardDialog/DailyRewardDialog");
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath("DailyRewardDialog/DailyRewardItem");
    }

    /// <summary>
    /// Sends the claim as a command string, for example "getSignActivityReward 3", only when the
    /// player's logged days reach that day. Otherwise it shows a flash message and sends nothing.
    /// </summary>
    void onRecieve(int day)
    {
        GameClient.SUserPlayer player = GameClient.game_client_.player_;
        if (null != player)
        {
            if (player.player_log_days_ >= day)
            {
                string cmdStr = "getSignActivityReward " + day;
                EldaRaCore.HandleGMCmd(cmdStr);
                m_getSignActivityReward = day;
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("还不能领取哦");
            }
        }
        else
        {
            EldaRaCore.LogError("!!!EldaRaCore.game_client_.player_ in null");
        }
    }

    /// <summary>
    /// Uses only the first queued wing gift, by sending "useItem &lt;id&gt; 1 1 1", and removes it
    /// from the queue. Each closed reward box therefore uses one gift.
    /// </summary>
    void OnCloseRewardDialog()
    {
        if (m_wingGiftList.Count > 0)
        {
            GameClient.ItemData itemData = m_wingGiftList[0];
            int numId = PubMethod.GetSIdById(itemData.sitem_data_.item_sid_);
            string useItemStr = "useItem " + numId + " 1 1 1";
            EldaRaCore.HandleGMCmd(useItemStr);
            m_wingGiftList.RemoveAt(0);
        }
    }

    /// <summary>
    /// For the handleSignActReward reply, the first parameter is expected to be the reward list. A
    /// missing or empty list is marked handled without showing anything. Otherwise wing honor gifts
    /// are queued, the reward box is shown with OnCloseRewardDialog as its close callback, and the
    /// list is refreshed.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if(evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromServer = (FromServerData)evt.Para;
            if (fromServer.m_cmd == "handleSignActReward")
            {
                List<GameClient.PlayerReward> rewardList = fromServer.m_paraList[0] as List<GameClient.PlayerReward>;
                if (rewardList == null || rewardList.Count <= 0)
                {
                    return true;
                }
                
                for (int i = 0; i < rewardList.Count;++i )
                {
                    if (rewardList[i].reward_type_ == (int)GameClient.KKE_PRIZE_ITEM_TYPE.KKE_PRIZE_ITEM_TYLE)
                    {
                        GameClient.ItemData itemData = GameClient.game_client_.getItemData((ushort)rewardList[i].reward_id_);
                        if (null != itemData)
                        {
                            if (itemData.sitem_data_.item_effect_ == (int)GameClient.ITEM_CONFIG_EFFECT_TYPE.GIFT_WING_HONOR)
                            {
                                m_wingGiftList.Add(itemData);
                            }
                        }
                    }
                }

                RewardBoxDialogUIMgr.GetInstance().ShowDialog(rewardList, false, OnCloseRewardDialog, "Plan1", false, false);
                SetData();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks for the same command as HandleMessage, so the event manager routes only this reply to
    /// it.
    /// </summary>
    public bool IsHasHandler(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData fromServer = (FromServerData)evt.Para;
            if (fromServer.m_cmd == "handleSignActReward")
            {
                return true;
            }
        }
        return false;
    }

}
