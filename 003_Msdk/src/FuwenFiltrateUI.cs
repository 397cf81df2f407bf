/*
 * Runs the rune filter panel: a scrolling list of property toggles, a suit label, a sort label and
 * two equip toggles, with the chosen filter handed to an IFuwenFiltrate callback. The constructor
 * builds the suit-name table from config, Init instantiates the panel and one item per property,
 * and Show and Hide then switch it without rebuilding. Each toggle change goes from
 * FuWenPropFiltrateItemUI to OnClickToggle, which caps the selection at five and rebuilds
 * m_selectPropNameQueue from the toggle states. Suit and sort are stored only through SetSuitLabel
 * and SetSortLabel, and Start Filtrate sends the queue, sort type, suit ID and Equip0 state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// 符文筛选界面
/// </summary>
public class FuWenFiltrateUI
{
    const string m_fuWenFiltrateUIPath = "FuWenSys/FuWenFiltrateUI";

    const string m_fuWenFiltratePropItemPath = "FuWenSys/FuWenPropFiltrateItem";

    const string m_scrollViewStr = "ScrollView";

    const string m_includeSuitLabelStr = "Label_IncludeSuit";

    const string m_sortLabelStr = "Label_SortLabel";

    const string m_equip0ToggleStr = "Equip0";

    const string m_equip1ToggleStr = "Equip1";

    //最多可选择5条属性
    const int m_limitPropCount = 5;

    GameObject m_ui;

    UIScrollView m_scrollView;

    UILabel m_includeSuit;

    UILabel m_sortLabel;

    UIToggle m_equip0;

    UIToggle m_equip1;

    List<FuWenPropFiltrateItemUI> m_items;

    Dictionary<string, UIMsgDelegate> m_uiBtnHandler;

    /// <summary>
    /// SetSortLabel looks sort types up here, so a type without an entry makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    public static readonly Dictionary<int, string> m_sortTypeToLabelDic = new Dictionary<int, string>()
    {
        {(int)EFuWenSortType.Normal, "默认排序"},
        {(int)EFuWenSortType.NewGet, "最新获得"},
        {(int)EFuWenSortType.QuilityUp, "品质由高到低"},
        {(int)EFuWenSortType.QuilityDown, "品质由低到高"},
    };

    /// <summary>
    /// Suit ID to display name; ID 0 stands for all suits.
    /// </summary>
    Dictionary<int, string> m_suitNameDic;

    EFuWenSortType m_curSortType;

    int m_suitID;

    IFuwenFiltrate m_callBack;

    /// <summary>
    /// Raw names of the ticked properties, kept in item order rather than click order.
    /// </summary>
    List<string> m_selectPropNameQueue;

    public FuWenFiltrateUI(IFuwenFiltrate callBack)
    {
        m_callBack = callBack;
        m_uiBtnHandler = new Dictionary<string, UIMsgDelegate>()
        {
            {"Button_Close", OnCloseBtn},
            {"Button_IncludeSuit", OnIncludeSuitBtn},
            {"Button_Sort", OnSortBtn},
            {"Button_Reset", OnResetBtn},
            {"Button_StartFiltrate", OnStartFiltrateBtn},
            {"Button_Background", OnCloseBtn},
        };
        m_suitNameDic = new Dictionary<int, string>();
        // Key 0 is taken before config suits are added, so a config suit with ID 0 would make Add
        // throw.
        m_suitNameDic.Add(0, "全部");
        FuWenSysConfigDataMap dataMap = TGLocalDataManager.GetLocalDataMap<FuWenSysConfigDataMap>();
        if (dataMap != null)
        {
            Dictionary<int, FuWenSysConfigData> dataDic = dataMap.GetFuwenSuitConfigData();
            foreach (var item in dataDic)
            {
                m_suitNameDic.Add(item.Key, item.Value.m_name);
            }
        }
    }

    public void Init()
    {
        GameObject rootUI = EldaRaCore.GetIntance().GetUICameraGO();
        m_ui = PubMethod.GetInstanceGObyPath(m_fuWenFiltrateUIPath, rootUI);
        // When the prefab cannot be instantiated, Init stops here and the child references, items
        // and queue stay unset.
        if (m_ui == null)
        {
            Debug.LogError(string.Format("{0} is not found!", m_fuWenFiltrateUIPath));
            return;
        }
        m_scrollView = TGCommonFunc.GetComponentByName<UIScrollView>(m_ui, m_scrollViewStr);
        m_includeSuit = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_includeSuitLabelStr);
        m_sortLabel = TGCommonFunc.GetComponentByName<UILabel>(m_ui, m_sortLabelStr);
        m_equip0 = TGCommonFunc.GetComponentByName<UIToggle>(m_ui, m_equip0ToggleStr);
        m_equip1 = TGCommonFunc.GetComponentByName<UIToggle>(m_ui, m_equip1ToggleStr);
        InitBtnMsg();
        // The queue is created before InitItems, so it already exists when the items are built and
        // wired to OnClickToggle.
        m_selectPropNameQueue = new List<string>();
        InitItems();
        // Sort and suit start at their defaults, but their labels are only written when Show or
        // ResetUI runs.
        m_curSortType = EFuWenSortType.Normal;
        m_suitID = 0;
    }

    public void Destroy()
    {
        if (m_ui != null)
        {
            UnityEngine.GameObject.Destroy(m_ui);
            m_ui = null;
        }

        if (m_uiBtnHandler != null)
        {
            m_uiBtnHandler.Clear();
            m_uiBtnHandler = null;
        }

        if (m_suitNameDic != null)
        {
            m_suitNameDic.Clear();
            m_suitNameDic = null;
        }

        if (m_selectPropNameQueue != null)
        {
            m_selectPropNameQueue.Clear();
            m_selectPropNameQueue = null;
        }
    }

    public void Show(EFuWenSortType type, int suitID)
    {
        if (m_ui != null)
        {
            m_ui.SetActive(true);
        }
        // Each time the panel opens, the property selection is rebuilt from the toggles, which keep
        // whatever state they were left in.
        m_selectPropNameQueue.Clear();
        for (int i = 0; i < m_items.Count; i++)
        {
            if (m_items[i].GetToggle())
            {
                m_selectPropNameQueue.Add(m_items[i].m_propName);
            }
        }
        // Besides the sort and suit labels, this forces Equip0 on and Equip1 off on every Show,
        // whatever was chosen before.
        SetUIData(type, suitID);
    }

    public void Hide()
    {
        if (m_ui != null)
        {
            m_ui.SetActive(false);
        }
    }

    void SetUIData(EFuWenSortType type, int suitID)
    {
        SetSortLabel(type);
        SetSuitLabel(suitID);
        m_equip0.value = true;
        m_equip1.value = false;
    }

    void InitBtnMsg()
    {
        if (m_ui == null)
        {
            return;
        }
        
        GameObject go = null;
        foreach (KeyValuePair<string, UIMsgDelegate> iter in m_uiBtnHandler)
        {
            go = TGCommonFunc.GetGameObjectByName(m_ui, iter.Key);
            // Entries without a matching child are skipped, so the prefab may leave out any of
            // these buttons; close and background both just hide the panel.
            if (go == null)
            {
                continue;
            }
            TGCommonFunc.AddBtnMsg(go, iter.Value, UIButtonMsg.Trigger.OnClick);
        }
    }

    /// <summary>
    /// Closing only hides the panel, so items, toggles and the queue carry over to the next Show.
    /// </summary>
    void OnCloseBtn(GameObject go)
    {
        Hide();
    }

    void OnIncludeSuitBtn(GameObject go)
    {
        m_callBack.ShowIncludeSuitBtn();
    }

    void OnSortBtn(GameObject go)
    {
        m_callBack.ShowSortFuWenBtn();
    }

    void OnResetBtn(GameObject go)
    {
        // The callback is told first; then the toggles, sort, suit and equip toggles return to
        // their defaults.
        m_callBack.OnResetUI();
        ResetAllToggle();
        SetUIData(EFuWenSortType.Normal, 0);
    }

    void OnStartFiltrateBtn(GameObject go)
    {
        // The queue list itself is passed, together with whether Equip0 is on.
        m_callBack.StartFiltrate(m_selectPropNameQueue, m_curSortType, m_suitID, m_equip0.value);
    }

    /// <summary>
    /// Example: with five toggles ticked, ticking a sixth arrives with toggle true and a count of
    /// 5, so the message shows, that item is unticked again, and the queue keeps the five earlier
    /// names. Unticking, or ticking while under five, rebuilds the queue.
    /// </summary>
    void OnClickToggle(string propName, bool toggle)
    {
        //如果选择的属性数量超过限制，则不能再选择
        if (m_selectPropNameQueue.Count >= m_limitPropCount && toggle)
        {
            string message = string.Format("最多可选择{0}条属性", m_limitPropCount.ToString());
            //符文属性最多选择5条
            PublicDialogSys.GetInstance().ShowFlashDialog(message);
            for (int i = 0; i < m_items.Count; i++)
            {
                if (m_items[i].m_propName == propName)
                {
                    m_items[i].SetToggle(false);
                }
            }
            return;
        }
        // Rebuilding from every toggle, instead of adding or removing one name, keeps the queue
        // free of duplicates and in item order.
        m_selectPropNameQueue.Clear();
        for (int i = 0; i < m_items.Count; i++)
        {
            if (m_items[i].GetToggle())
            {
                m_selectPropNameQueue.Add(m_items[i].m_propName);
            }
        }
    }

    void InitItems()
    {
        m_items = new List<FuWenPropFiltrateItemUI>();
        TGPropIconDataMap dataMap = TGLocalDataManager.GetLocalDataMap<TGPropIconDataMap>();
        if (dataMap != null)
        {
            List<TGPropIconData> datas = dataMap.GetPropDesList();
            LanguageMap map = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            if (map != null)
            {
                GameObject go = null;
                for (int i = 0; i < datas.Count; i++)
                {
                    // Items are parented to the scroll view inside m_ui, so destroying m_ui also
                    // removes them.
                    go = PubMethod.GetInstanceGObyPath(m_fuWenFiltratePropItemPath, m_scrollView.gameObject);
                    FuWenPropFiltrateItemUI ui = new FuWenPropFiltrateItemUI(go, OnClickToggle);
                    //属性名字需要国际化
                    string propName = map.Translate(datas[i].m_propName, true);
                    // The label shows the translated text, but m_propName keeps the raw config
                    // name, which is what the queue and StartFiltrate receive.
                    ui.SetData(i == 0, propName, datas[i].m_icon, datas[i].m_propName);
                    m_items.Add(ui);
                }
            }
            // Unticks every item, including the first one that SetData ticked, so the panel starts
            // with nothing selected; this runs only when the icon data map exists.
            ResetAllToggle();
        }
    }

    /// <summary>
    /// Resets the same state as the reset button but does not call OnResetUI on the callback.
    /// </summary>
    public void ResetUI()
    {
        ResetAllToggle();
        SetSuitLabel(0);
        SetSortLabel(EFuWenSortType.Normal);
        m_equip0.value = true;
        m_equip1.value = false;
    }

    void ResetAllToggle()
    {
        for (int i = 0; i < m_items.Count; i++)
        {
            m_items[i].SetToggle(false);
        }
    }

    void SetSortLabel(EFuWenSortType type)
    {
        m_curSortType = type;
        m_sortLabel.text = m_sortTypeToLabelDic[(int)m_curSortType];
    }

    /// <summary>
    /// The ID is stored even when it is unknown, and the label then keeps its previous text.
    /// </summary>
    void SetSuitLabel(int suitID)
    {
        m_suitID = suitID;
        if (m_suitNameDic.ContainsKey(m_suitID))
        {
            m_includeSuit.text = m_suitNameDic[m_suitID];
        }
    }
}

/// <summary>
/// 符文属性的筛选界面的item
/// </summary>
public class FuWenPropFiltrateItemUI
{
    GameObject m_ui;

    UIToggle m_toggle;

    UILabel m_label;

    UISprite m_icon;

    /// <summary>
    /// Raw, untranslated property name sent with each toggle change.
    /// </summary>
    public string m_propName;

    Action<string, bool> m_callBack;

    public FuWenPropFiltrateItemUI(GameObject go, Action<string, bool> callBack)
    {
        m_ui = go;
        m_toggle = TGCommonFunc.GetComponentByName<UIToggle>(m_ui, "Toggle");
        m_label = TGCommonFunc.GetComponentByName<UILabel>(m_ui, "Label");
        m_icon = TGCommonFunc.GetComponentByName<UISprite>(m_ui, "Sprite");
        m_callBack = callBack;
        // Each onChange of the toggle is forwarded to the owner with this item's property name and
        // the new value.
        EventDelegate.Add(m_toggle.onChange, OnToggleChange);
    }

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="toggle"></param>
    /// <param name="label"></param>
    /// <param name="icon"></param>
    public void SetData(bool toggle, string label, string icon, string propName)
    {
        SetToggle(toggle);
        m_label.text = label;
        m_icon.spriteName = icon;
        m_propName = propName;
    }

    public void SetToggle(bool toggle)
    {
        m_toggle.value = toggle;
    }

    public bool GetToggle()
    {
        return m_toggle.value;
    }

    void OnToggleChange()
    {
        m_callBack(m_propName, m_toggle.value);
    }
}
