/*
 * Loads the GameDebuggerNGUI prefab from Resources, keeps it across scene loads, and turns it into
 * a GM/debug panel. Widgets are found by name, and buttons and inputs are wired to handlers. Each
 * user action is forwarded, with the raw string values of the relevant inputs, to an
 * IGameDebuggerEvent. The caller pushes results back through the public Set* and Show* methods.
 * The constructor must run GetUiComponent before any panel toggle or SetButtonEvent, because those
 * read the cached widget fields. The public methods other than EnableGM assume the prefab loaded,
 * since otherwise every widget field stays null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Proto;

public class GameDebuggerUi4NGUI
{
    /// <summary>
    /// Instance of the prefab; stays null when the prefab cannot be loaded, which also leaves every
    /// widget field unset.
    /// </summary>
    GameObject m_root;
    /// <summary>
    /// Mirrors the console panel's visibility. OnButtonCall toggles from this flag, so it has to be
    /// changed only through SetConsolePanelActive to stay in step with the panel.
    /// </summary>
    bool m_consoleActive;
    GameObject m_consolePanel;
    UILabel m_buttonCallText;
    UIInput m_leadLevel;
    UIInput m_leadVipLevel;
    UIInput m_specialCmd;
    UIInput m_cardId;
    UIInput m_cardName;
    UIInput m_cardStar;
    UIInput m_cardRank;
    UIInput m_cardLevel;
    UIInput m_itemId;
    UIInput m_itemName;
    UIInput m_itemCount;
    UIInput m_costType;
    UILabel m_costName;
    UIInput m_costCount;
    UIInput m_log;
    GameObject m_lazyButtonGrid;
    UILabel   m_phoneRank;
    UIInput m_guideIndex;
    UIInput m_scene;
    UIInput m_field;
    UIInput m_diffcult;
    UIInput m_computerCount;
    UILabel m_serverTime;
    UILabel m_deviceInfo;

    /// <summary>
    /// Receives every forwarded action. It is assigned only after the initial panel setup, which
    /// never calls it.
    /// </summary>
    IGameDebuggerEvent m_gameDebuggerEvent;
    /// <summary>
    /// Maps child object names under m_root to click handlers; SetButtonEvent looks up each key by
    /// name.
    /// </summary>
    Dictionary<string, UIMsgDelegate> m_events;

    GameObject m_msgPanel;
    UIInput m_msgTest;
    GameObject m_logPanel;
    UILabel m_logBtnLabel;
    GameObject m_consoleBtnsParent;
    UIScrollView m_logScrollview;

    GameObject m_mainBtnPanel;
    GameObject m_popListPanel;
    UIGrid m_popListTabel;
    UILabel m_popListItem;
    /// <summary>
    /// Pool of pop-list labels. Index 0 is the template m_popListItem; clones are appended only
    /// when a list is longer than the pool, and are reused afterwards.
    /// </summary>
    List<UILabel> m_popListLabelList;
    /// <summary>
    /// Selection callback for the pop list currently shown; every ShowPopList call replaces it, and
    /// a null list leaves it null.
    /// </summary>
    Action<string> OnPopLabelCall;
    /// <summary>
    /// When true, picking an entry hides the pop list again.
    /// </summary>
    bool m_closeAfterSelect;

    public GameDebuggerUi4NGUI(IGameDebuggerEvent gameDebuggerEvent, Dictionary<GameDebugger.ELazyType, string> lazyButtonNameDict)
    {
        // If the load fails, only the error log below runs, and no widgets or events are set up.
        var prefab = (GameObject)Resources.Load("GameDebuggerNGUI");
        if (prefab != null)
        {
            m_root = (GameObject)UnityEngine.Object.Instantiate(prefab);
            UnityEngine.Object.DontDestroyOnLoad(m_root);
            m_root.name = "GameDebuggerNGUI";
            GetUiComponent();
            m_consoleActive = false;
            // Starts with the console hidden, which also hides the log panel and message box; the
            // two calls after it repeat that explicitly.
            SetConsolePanelActive(m_consoleActive);
            SetLogPanelActive(false);
            ShowMsg(string.Empty);
            m_mainBtnPanel.SetActive(true);
            // A null list hides the pop-list panel and clears its callback.
            ShowPopList(null);

            m_gameDebuggerEvent = gameDebuggerEvent;
            m_events = new Dictionary<string, UIMsgDelegate>
            {
                { "Button_Call",        OnButtonCall },
                { "Button_ShowLog",     OnButtonShowLog },
                { "Button_SpecialCmd",  OnButtonSpecialCmd },
                { "Button_Lead",        OnButtonLead },
                { "Button_Card",        OnButtonCard},
                { "Button_Item",        OnButtonItem},
                { "Button_Cost",        OnButtonCost},
                { "Button_GetEquipment",    OnButtonGetEquipment},
                { "Button_SetGuide",        SetGuideIndex},
                { "Button_StartBattle",     SetSpecialBattle},
                { "Button_CloseMsg",    OnButtonCloseMsg},
                { "CardName",           OnCardName},
                { "Button_ClosePopList",OnButtonClosePopList},
                { "CostName",           OnCostName},
            };
            // Must follow the m_events initializer, since it walks that dictionary.
            SetButtonEvent();

            // Lazy buttons go into m_lazyButtonGrid, which GetUiComponent has already resolved.
            GenerateLazyButtons(lazyButtonNameDict);
            EnableGM(true); //前端自测，打开console
        }
        else
        {
            Debug.LogError("can't find GameDebugger prefab");
        }
    }

    public void EnableGM(bool enable)
    {
        if (m_root != null)
        {
            m_root.SetActive(enable);
        }
    }

    /// <summary>
    /// Creates one clone of LazyButtonNGUI per dictionary entry. The object's name is set to the
    /// enum key's ToString, which OnButtonLazy later sends back as the identifier. The visible
    /// label shows the value. An empty dictionary creates no buttons.
    /// </summary>
    void GenerateLazyButtons(Dictionary<GameDebugger.ELazyType, string> lazyButtonNameDict)
    {
        var prefab = (GameObject)Resources.Load("LazyButtonNGUI");
        if (prefab != null)
        {
            foreach (var iter in lazyButtonNameDict)
            {
                GameObject tmpBtn = (GameObject)GameObject.Instantiate(prefab, Vector3.zero, Quaternion.identity);
                tmpBtn.transform.SetParent(m_lazyButtonGrid.transform, false);
                tmpBtn.name = iter.Key.ToString();
                // Assumes the prefab's first child carries the UILabel.
                UILabel btnLabel = tmpBtn.transform.GetChild(0).GetComponent<UILabel>();
                btnLabel.text = iter.Value;
                TGCommonFunc.AddBtnMsg(tmpBtn, OnButtonLazy, UIButtonMsg.Trigger.OnClick, AudioType.UI);
                // Gives the button a press feedback that scales it to 0.9, the same as the named
                // buttons in SetButtonEvent.
                var btnScale = TGCommonFunc.AddSingleComponent<UIButtonScale>(tmpBtn);
                btnScale.tweenTarget = tmpBtn.transform;
                btnScale.hover = Vector3.one;
                btnScale.pressed = new Vector3(0.9f, 0.9f, 0.9f);
            }
        }
        else
        {
            Debug.LogError("can't find LazyButton prefab");
        }
    }
    //加载界面UI
    void GetUiComponent()
    {
        // Besides caching widgets by name, this seeds default field values, such as star 25, rank
        // 23, level 90, item count 999, cost type 1 and cost count 9999999.
        m_consolePanel = TGCommonFunc.GetGameObjectByName(m_root, "Panel_Console");
        m_buttonCallText = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Text_Button_Call");

        m_leadLevel = TGCommonFunc.GetComponentByName<UIInput>(m_root, "LeadLevel");
        m_leadVipLevel = TGCommonFunc.GetComponentByName<UIInput>(m_root, "LeadVipLevel");
        
        m_cardId = TGCommonFunc.GetComponentByName<UIInput>(m_root, "CardId");
        m_cardName = TGCommonFunc.GetComponentByName<UIInput>(m_root, "CardName");
        m_cardName.value = "点我";
        m_cardStar = TGCommonFunc.GetComponentByName<UIInput>(m_root, "CardStar");
        m_cardStar.value = "25";
        m_cardRank = TGCommonFunc.GetComponentByName<UIInput>(m_root, "CardRank");
        m_cardRank.value = "23";
        m_cardLevel = TGCommonFunc.GetComponentByName<UIInput>(m_root, "CardLevel");
        m_cardLevel.value = "90";
        

        m_itemId = TGCommonFunc.GetComponentByName<UIInput>(m_root, "ItemId");
        m_itemName = TGCommonFunc.GetComponentByName<UIInput>(m_root, "ItemName");
        m_itemCount = TGCommonFunc.GetComponentByName<UIInput>(m_root, "ItemCount");
        m_itemCount.value = "999";

        m_costType = TGCommonFunc.GetComponentByName<UIInput>(m_root, "CostType");
        m_costType.value = "1";
        m_costName = TGCommonFunc.GetComponentByName<UILabel>(m_root, "CostName");
        m_costCount = TGCommonFunc.GetComponentByName<UIInput>(m_root, "CostCount");
        m_costCount.value = "9999999";

        m_guideIndex = TGCommonFunc.GetComponentByName<UIInput>(m_root, "GuideIndex");

        m_specialCmd = TGCommonFunc.GetComponentByName<UIInput>(m_root, "InputField_SpecialCmd");

        m_log = TGCommonFunc.GetComponentByName<UIInput>(m_root, "Text_Log");
        m_phoneRank = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Text_PhoneRank");
        m_lazyButtonGrid = TGCommonFunc.GetGameObjectByName(m_root, "Grid_LazyButtons");

        // Turns off the log input's collider so it serves only as a display.
        m_log.GetComponent<Collider2D>().enabled = false;

        m_scene = TGCommonFunc.GetComponentByName<UIInput>(m_root, "AutoScene");
        m_field = TGCommonFunc.GetComponentByName<UIInput>(m_root, "AutoField");
        m_diffcult = TGCommonFunc.GetComponentByName<UIInput>(m_root, "AutoType");
        m_computerCount = TGCommonFunc.GetComponentByName<UIInput>(m_root, "ComputerCount");
        m_computerCount.value = "0";

        m_serverTime = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Text_ServerTime");
        m_deviceInfo = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Text_DeviceInfo");

        m_msgPanel = TGCommonFunc.GetGameObjectByName(m_root, "Panel_Msg");
        m_msgTest = TGCommonFunc.GetComponentByName<UIInput>(m_root, "Text_Msg");
        // The message input is likewise display-only.
        m_msgTest.GetComponent<Collider2D>().enabled = false;
        m_logPanel = TGCommonFunc.GetGameObjectByName(m_root, "Panel_Log");
        m_logBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Text_Button_ShowLog");
        m_consoleBtnsParent = TGCommonFunc.GetGameObjectByName(m_root, "ConsoleBtns");
        m_logScrollview = TGCommonFunc.GetComponentByName<UIScrollView>(m_root, "ScrollView_Log");

        m_mainBtnPanel = TGCommonFunc.GetGameObjectByName(m_root, "Panel_MainBtn");
        m_popListPanel = TGCommonFunc.GetGameObjectByName(m_root, "Panel_PopList");
        m_popListTabel = TGCommonFunc.GetComponentByName<UIGrid>(m_root, "Scroll_PopList");
        m_popListItem = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Text_Item");
        // The pool starts with the template label, so a list with one item needs no clone.
        m_popListLabelList = new List<UILabel>
        {
            m_popListItem
        };
        TGCommonFunc.AddBtnMsg(m_popListItem.gameObject, OnPopLabel, UIButtonMsg.Trigger.OnClick, AudioType.UI);
    }

    public void SetLogPanelActive(bool active)
    {
        m_logPanel.SetActive(active);
        m_logBtnLabel.text = active ? "隐藏log框" : "显示log框";
    }

    public void ShowMsg(string msg)
    {
        // The message panel is visible only for a non-empty message, so ShowMsg(string.Empty) both
        // hides it and clears the text.
        m_msgPanel.SetActive(!string.IsNullOrEmpty(msg));
        m_msgTest.value = msg;
    }

    public void SetConsolePanelActive(bool active)
    {
        m_consoleActive = active;
        m_consolePanel.SetActive(active);
        m_buttonCallText.text = active ? "隐藏GM框" : "显示GM框";
        m_consoleBtnsParent.SetActive(active);
        // Hiding the console also closes the log panel and any message, so they do not remain
        // after the console closes.
        if (!active)
        {
            SetLogPanelActive(false);
            ShowMsg(string.Empty);
        }
    }

    public void OnComputerCountChange()
    {
        // TryParse writes straight into the static GameDebugger.ComputerCount and sets it to 0 if
        // the text does not parse. OnAddPlayer is called either way.
        int.TryParse(m_computerCount.value, out GameDebugger.ComputerCount);
        m_gameDebuggerEvent.OnAddPlayer();
    }
    //设置卡牌id
    public void SetCardID(string id)
    {
        m_cardId.value = id;
    }

    //卡牌名字
    public void SetCardName(string name)
    {
        m_cardName.value = name;
    }

    //设置服务器时间
    public void SetSeverTime(string time)
    {
        m_serverTime.text = time;
    }
    //设置手机型号
    public void SetDeviceInfo(string text)
    {
        m_deviceInfo.text = text;
    }
    //设置道具名字
    public void SetItemName(string name)
    {
        m_itemName.value = name;
    }

    //通过输入框填入道具Id
    public void SetItemId(string id)
    {
        m_itemId.value = id;
    }

    //消耗品名字
    public void SetCostName(string name)
    {
        m_costName.text = name;
    }

    public void SetCostType(string type)
    {
        m_costType.value = type;
    }

    public void SetCostCount(int count)
    {
        m_costCount.value = count.ToString();
    }

    //设置log
    public void SetLog(string content)
    {
        m_log.value = content;
        // Resets the scroll view after the text changes so the new content is laid out from its
        // start.
        m_logScrollview.ResetPosition();
    }
    //设置机型等级
    public void SetPhoneRank(string content)
    {
        m_phoneRank.text = content;
    }

    /// <summary>
    /// The first loop fills labels 0 to items.Count-1, cloning when the pool runs out, and the
    /// second loop hides the rest. For example, with 5 pooled labels, 3 items show labels 0–2 and
    /// hide 3–4, while 7 items create two clones at i=5 and i=6. A null or empty list hides the
    /// panel, and the callback and close flag are still replaced.
    /// </summary>
    public void ShowPopList(List<string> items, Action<string> popLabelCall = null, bool closeAfterSelect = true)
    {
        OnPopLabelCall = popLabelCall;
        m_closeAfterSelect = closeAfterSelect;
        if (items != null && items.Count > 0)
        {
            m_popListPanel.SetActive(true);
            int i = 0;
            for (; i < items.Count; i++)
            {
                // The pool grows by one each time this matches, so equality is enough to detect
                // that it is exhausted.
                if (m_popListLabelList.Count == i)
                {
                    var tmpLabel = GameObject.Instantiate(m_popListItem) as UILabel;
                    tmpLabel.gameObject.transform.SetParent(m_popListTabel.transform, false);
                    m_popListLabelList.Add(tmpLabel);
                    TGCommonFunc.AddBtnMsg(tmpLabel.gameObject, OnPopLabel, UIButtonMsg.Trigger.OnClick, AudioType.UI);
                }
                m_popListLabelList[i].gameObject.SetActive(true);
                m_popListLabelList[i].text = items[i];
            }

            for (; i < m_popListLabelList.Count; i++)
            {
                m_popListLabelList[i].gameObject.SetActive(false);
            }
            // Asks the grid to lay out its children again, since their count or visibility
            // changed.
            m_popListTabel.repositionNow = true;
        }
        else
        {
            m_popListPanel.SetActive(false);
        }
    }

    private void OnPopLabel(GameObject go)
    {
        if (OnPopLabelCall != null)
        {
            // Passes the clicked label's text, meaning the item string shown, not its index.
            OnPopLabelCall(go.GetComponent<UILabel>().text);
        }
        if (m_closeAfterSelect)
        {
            ShowPopList(null);
        }
    }

    //设置监听按键
    void SetButtonEvent()
    {
        foreach (var iter in m_events)
        {
            // Each key must name an object under m_root that is clickable.
            var btn = TGCommonFunc.GetGameObjectByName(m_root, iter.Key);
            TGCommonFunc.AddBtnMsg(btn, iter.Value, UIButtonMsg.Trigger.OnClick, AudioType.UI);
            var btnScale = TGCommonFunc.AddSingleComponent<UIButtonScale>(btn);
            btnScale.tweenTarget = btn.transform;
            btnScale.hover = Vector3.one;
            btnScale.pressed = new Vector3(0.9f, 0.9f, 0.9f);
        }
        // These edit handlers are triggered by onChange, so they run on value changes rather than
        // only when editing ends. The special command is the exception and runs on submit.
        m_cardId.onChange.Add(new EventDelegate(() => { OnEndEditCardId(m_cardId.gameObject); }));
        m_cardName.onChange.Add(new EventDelegate(() => { OnEndEditCardName(m_cardName.gameObject); }));
        m_itemId.onChange.Add(new EventDelegate(() => { OnEndEditItemId(m_itemId.gameObject); }));
        m_itemName.onChange.Add(new EventDelegate(() => { OnEndEditItemName(m_itemName.gameObject); }));
        m_costType.onChange.Add(new EventDelegate(() => { OnEndEditCostType(m_costType.gameObject); }));
        // Pressing submit in the command field does the same as the command button, including
        // clearing the field.
        m_specialCmd.onSubmit.Add(new EventDelegate(() => { OnButtonSpecialCmd(m_specialCmd.gameObject); }));
        m_computerCount.onChange.Add(new EventDelegate(OnComputerCountChange));
    }
  
    private void OnButtonCall(GameObject go)
    {
        SetConsolePanelActive(!m_consoleActive);
    }
        
    private void OnButtonShowLog(GameObject go)
    {
        // Toggles from the panel's own active state, because no separate flag is kept for the log
        // panel.
        SetLogPanelActive(! m_logPanel.activeSelf);
    }

    private void OnButtonSpecialCmd(GameObject go)
    {
        m_gameDebuggerEvent.OnButtonSpecialCmd(m_specialCmd.value);
        // Clears the field only after its value has been sent.
        m_specialCmd.text = string.Empty;
    }

    private void OnButtonLead(GameObject go)
    {
        m_gameDebuggerEvent.OnButtonLead(m_leadLevel.value, m_leadVipLevel.value);
    }

    private void OnButtonCard(GameObject go)
    {
        // Values are passed as raw strings; no parsing or range check happens here.
        m_gameDebuggerEvent.OnButtonCard(m_cardId.value, m_cardStar.value, m_cardRank.value, m_cardLevel.value);
    }

    private void OnEndEditCardId(GameObject go)
    {
        m_gameDebuggerEvent.OnEndEditCardId(m_cardId.value);
    }

    private void OnEndEditCardName(GameObject go)
    {
        m_gameDebuggerEvent.OnEndEditCardName(m_cardName.value);
    }

    private void OnButtonGetEquipment(GameObject go)
    {
        // Equipment is requested with the card id field, not a separate input.
        m_gameDebuggerEvent.OnButtonGetEquipment(m_cardId.value);
    }

    private void SetGuideIndex(GameObject go)
    {
        m_gameDebuggerEvent.OnGuideIndex(m_guideIndex.value);
    }

    private void OnButtonItem(GameObject go)
    {
        m_gameDebuggerEvent.OnButtonItem(m_itemId.value, m_itemCount.value);
    }

    private void OnEndEditItemId(GameObject go)
    {
        m_gameDebuggerEvent.OnEndEditItemId(m_itemId.value);
    }

    private void OnEndEditItemName(GameObject go)
    {
        m_gameDebuggerEvent.OnEndEditItemName(m_itemName.value);
    }

    private void OnButtonCost(GameObject go)
    {
        m_gameDebuggerEvent.OnButtonCost(m_costType.value, m_costCount.value);
    }

    private void OnEndEditCostType(GameObject go)
    {
        m_gameDebuggerEvent.OnEndEditCostType(m_costType.value);
    }

    private void OnButtonLazy(GameObject go)
    {
        // The object name is the enum key text set in GenerateLazyButtons.
        m_gameDebuggerEvent.OnButtonLazy(go.name);
    }

    private void SetSpecialBattle(GameObject go)
    {
        // Scene, field and difficulty come from the AutoScene, AutoField and AutoType inputs.
        m_gameDebuggerEvent.OnSpecialBattle(m_scene.value,
                                                m_field.value,
                                                m_diffcult.value);
    }

    private void OnButtonCloseMsg(GameObject go)
    {
        ShowMsg(string.Empty);
    }

    private void OnCardName(GameObject go)
    {
        m_gameDebuggerEvent.OnCardName();
    }

    private void OnButtonClosePopList(GameObject go)
    {
        ShowPopList(null);
    }

    private void OnCostName(GameObject go)
    {
        m_gameDebuggerEvent.OnCostName();
    }
}
