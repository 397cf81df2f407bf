/*
 * Builds the expedition screen's UI: a closable introduction dialog that lists rewards per degree,
 * one row view per reward entry, and the controller for the main expedition panel. The main
 * controller instantiates its prefab under the UI camera and finds child widgets by name. It
 * routes every button click to an IExpeditionUICallBack and receives state from the game side
 * through SetData and the Show/Enable methods. The introduction dialog builds one
 * ExpeditionRewardItem per data entry under its grid. Closing the dialog, or calling Destroy on
 * the controller, destroys the instantiated panels.
 */
using Battle;
using static GameClient;
using ProtoTable;
using System.Collections.Generic;
using UnityEngine;

public class ExpeditionIntroductionDialog
{
    private GameObject m_panel;
    private UIGrid m_grid;

    /// <summary>
    /// Instantiates the dialog under the UI camera and wires both the Shelter object and Close_Btn
    /// to OnClose, so clicking either one dismisses it.
    /// </summary>
    public ExpeditionIntroductionDialog()
    {
        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();
        m_panel = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionIntroduction", parent);

        m_grid = TGCommonFunc.GetComponentByName<UIGrid>(m_panel, "RewardList");
        GameObject shelter = TGCommonFunc.GetGameObjectByName(m_panel, "Shelter");
        TGCommonFunc.AddBtnMsg(shelter, OnClose, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);
        GameObject closeBtn = TGCommonFunc.GetGameObjectByName(m_panel, "Close_Btn");
        TGCommonFunc.AddBtnMsg(closeBtn, OnClose, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);
        // The panel stays hidden until Show is called.
        m_panel.SetActive(false);
    }

    /// <summary>
    /// Activates the panel and adds one reward row under the grid for each entry, in list order; an
    /// empty list shows the panel with no rows.
    /// </summary>
    public void Show(List<ExpeditionDegreeRewardsData> datas)
    {
        m_panel.SetActive(true);

        int count = datas.Count;
        for (int i = 0; i < count; ++i)
        {
            var rewardItem = new ExpeditionRewardItem(m_grid.gameObject);
            rewardItem.SetData(datas[i]);
        }
        // Set after all rows are added so the grid lays them out together on its next update.
        m_grid.repositionNow = true;
    }

    /// <summary>
    /// Closing destroys the panel and clears both references, so this instance cannot be shown
    /// again; a new dialog must be constructed.
    /// </summary>
    private void OnClose(GameObject obj)
    {
        m_grid = null;
        if (m_panel != null)
        {
            GameObject.Destroy(m_panel);
            m_panel = null;
        }
    }
}

/// <summary>
/// One reward row: instantiates its prefab under the given parent and caches its three labels for
/// SetData.
/// </summary>
public class ExpeditionRewardItem
{
    private GameObject m_root;

    public UILabel m_degree;

    public UILabel m_coinCount;

    public UILabel m_riskCoinCount;

    public ExpeditionRewardItem(GameObject parent)
    {
        m_root = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionRewardItem", parent);

        m_degree = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Degree");
        m_coinCount = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_Coin");
        m_riskCoinCount = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_RiskCoin");
    }

    public void SetData(ExpeditionDegreeRewardsData data)
    {
        m_degree.text = data.m_degreeLabel;
        m_coinCount.text = data.m_coinCount.ToString();
        m_riskCoinCount.text = data.m_riskCoinCount.ToString();
        // The risk-coin label is filled but hidden unless the count is positive, e.g. 0 hides it
        // and 5 shows "5".
        m_riskCoinCount.gameObject.SetActive(data.m_riskCoinCount > 0);
    }

    public void Enable(bool enable)
    {
        m_root.SetActive(enable);
    }
}

public class ExpeditionSysUISys
{
    /// <summary>
    /// Keeps the expedition system, which supplies the red-spot state, and the callback that
    /// receives all button presses. It then instantiates the panel prefab at unit scale and zero
    /// local position under the UI camera.
    /// </summary>
    public ExpeditionSysUISys(ExpeditionSys _ExpeditionSys, GameObject uiCamera, IExpeditionUICallBack callBack)
    {
        m_ExpeditionSys = _ExpeditionSys;

        m_callBack = callBack;

        var asset = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("ExpeditionSys/ExpeditionSys");

        m_expeditionSysPanel = GameObject.Instantiate(asset, Vector3.zero, Quaternion.identity) as GameObject;
        m_expeditionSysPanel.name = "ExpeditionSys";
        m_expeditionSysPanel.transform.parent = uiCamera.transform;
        m_expeditionSysPanel.transform.localScale = Vector3.one;
        m_expeditionSysPanel.transform.localPosition = Vector3.zero;

        m_title = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Title_ExpeditionTitle");

        m_chances = TGCommonFunc.GetComponentByName<UILabel>(m_expeditionSysPanel, "Chances");
        m_degreeLabel = TGCommonFunc.GetComponentByName<UILabel>(m_expeditionSysPanel, "Label_DegreeLabel");
        m_progressSlider = TGCommonFunc.GetComponentByName<UISlider>(m_expeditionSysPanel, "ProgressSlider");
        m_defenderName = TGCommonFunc.GetComponentByName<UILabel>(m_expeditionSysPanel, "Label_DefenderName");

        Button_PassReward = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Button_PassReward");
        TGCommonFunc.AddBtnMsg(Button_PassReward, (GameObject obj) =>
        {
            m_callBack.OnPassReward();
        }, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);
        Button_Respawn = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Button_Respawn");
        // Unity's implicit bool is false for a missing object, so a prefab without Button_Respawn
        // gets no handler and leaves m_RespawnRed null.
        if(Button_Respawn)
        {
            TGCommonFunc.AddBtnMsg(Button_Respawn, (GameObject obj) =>
            {
                m_callBack.OnRespawn();
            }, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);
            m_RespawnRed = TGCommonFunc.GetGameObjectByName(Button_Respawn, "RespawnRedSpot");
        }

        
        Button_PassReward_Active = TGCommonFunc.GetGameObjectByName(Button_PassReward, "Active");
        Button_MopUp = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Button_MopUp");
        TGCommonFunc.AddBtnMsg(Button_MopUp, (GameObject obj) =>
        {
            m_callBack.OnMopUp();
        }, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);

        var resetBtn = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Button_Reset");
        TGCommonFunc.AddBtnMsg(resetBtn, OnResetBtn, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);
        var backBtn = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Button_Back");
        TGCommonFunc.AddBtnMsg(backBtn, OnBackBtn, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);

        m_attackBtn = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Btn_Attack");
        TGCommonFunc.AddBtnMsg(m_attackBtn, (GameObject obj) =>
        {
            m_callBack.OnChallengeBtn();
        }, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);
        // The attack and challenge buttons both raise OnChallengeBtn; they differ only in which
        // one is shown or enabled.
        m_challengeBtn = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Btn_Challenge");
        TGCommonFunc.AddBtnMsg(m_challengeBtn, (GameObject obj) =>
        {
            m_callBack.OnChallengeBtn();
        }, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);
        m_challengeBtnLabel = TGCommonFunc.GetComponentByName<UILabel>(m_challengeBtn, "Label");

        Button_Buff = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Button_Buff");
        TGCommonFunc.AddBtnMsg(Button_Buff, (GameObject obj) =>
        {
            m_callBack.OnBuffBtn();
        }, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);
        Label_StarNum = TGCommonFunc.GetComponentByName<UILabel>(Button_Buff, "Label_StarNum");
        Grid_Buttons_Right = TGCommonFunc.GetComponentByName<UIGrid>(m_expeditionSysPanel, "Buttons_Right");
        Label_BuffInfo = TGCommonFunc.GetComponentByName<UILabel>(m_expeditionSysPanel, "Label_BuffInfo");
        Container_Shelter = TGCommonFunc.GetComponentByName<UIWidget>(m_expeditionSysPanel, "Container_Shelter");

        Button_StarReward = TGCommonFunc.GetGameObjectByName(m_expeditionSysPanel, "Button_StarReward");
        Button_StarReward_Active = TGCommonFunc.GetGameObjectByName(Button_StarReward, "Active");
        TGCommonFunc.AddBtnMsg(Button_StarReward, (GameObject go) =>
        {
            m_callBack.OnStarReward();
        }, UIButtonMsg.Trigger.OnClick, AudioType.T_Button01_Nomal);

        // Initial state: the pass panel is hidden without being created, the attack button and
        // mop-up are hidden, the title is shown, the challenge button is disabled, and the buff
        // info is hidden through the empty string.
        ShowPassPanel(false);
        ShowAttackBtn(false);
        ShowTitle(true);
        EnableChallengeBtn(false);
        ShowMopUpBtn(false);
        ShowBuffInfo(string.Empty);
    }

    /// <summary>
    /// Null-safe, and it calls SetActive only when the state actually changes.
    /// </summary>
    public void EnableShelter(bool enable)
    {
        if (Container_Shelter != null && Container_Shelter.gameObject.activeSelf != enable)
        {
            Container_Shelter.gameObject.SetActive(enable);
        }
    }

    public void RepositionBtnOnRight()
    {
        Grid_Buttons_Right.repositionNow = true;
    }

    public void ShowMopUpBtn(bool show)
    {
        Button_MopUp.SetActive(show);
    }

    public void ShowPassRewardActive(bool show)
    {
        Button_PassReward_Active.SetActive(show);
    }

    public void ShowStarRewardActive(bool show)
    {
        Button_StarReward_Active.SetActive(show);
    }

    public void ShowTitle(bool show)
    {
        m_title.SetActive(show);
    }

    public void ShowAttackBtn(bool show)
    {
        m_attackBtn.SetActive(show);
    }

    /// <summary>
    /// The pass panel is created lazily on the first show; hiding it before it exists does nothing.
    /// </summary>
    public void ShowPassPanel(bool show)
    {
        if(show && m_passPanel == null)
        {
            m_passPanel = PubMethod.GetInstanceGObyPath("ExpeditionSys/ExpeditionSysPassPanel", m_expeditionSysPanel);
        }

        if (m_passPanel != null && m_passPanel.gameObject.activeSelf != show)
        {
            m_passPanel.SetActive(show);
        }
    }


    /// <summary>
    /// Swaps the sprite and label gradient between the enabled and disabled looks, and toggles the
    /// 2D collider so a disabled button receives no clicks.
    /// </summary>
    public void EnableChallengeBtn(bool enable)
    {
        if (enable)
        {
            m_challengeBtn.GetComponent<UISprite>().spriteName = "button9";
            m_challengeBtnLabel.gradientTop = new Color(0.54509807f, 0.27450982f, 0.105882354f);
            m_challengeBtnLabel.gradientBottom = new Color(0.4117647f, 0.05882353f, 0.043137256f);
            m_challengeBtn.GetComponent<Collider2D>().enabled = true;
        }
        else
        {
            m_challengeBtn.GetComponent<UISprite>().spriteName = "button1_0";
            m_challengeBtnLabel.gradientTop = new Color(0.07058824f, 0.37254903f, 0.52156866f);
            m_challengeBtnLabel.gradientBottom = new Color(0.043137256f, 0.1882353f, 0.34117648f);
            m_challengeBtn.GetComponent<Collider2D>().enabled = false;
        }
    }

    /// <summary>
    /// Drops every cached widget reference and destroys the main panel; the instance must not be
    /// used afterwards.
    /// </summary>
    public void Destroy()
    {
        m_title = null;
        m_degreeLabel = null;
        m_chances = null;
        m_progressSlider = null;
        m_attackBtn = null;
        m_challengeBtn = null;
        m_challengeBtnLabel = null;
        m_passPanel = null;
        m_defenderName = null;

        Button_PassReward = null;
        Button_Respawn = null;
        Button_MopUp = null;
        Button_PassReward_Active = null;
        Button_Buff = null;
        Label_StarNum = null;
        Grid_Buttons_Right = null;
        Label_BuffInfo = null;
        Container_Shelter = null;
        Button_StarReward = null;
        Button_StarReward_Active = null;
        if (m_passPanel != null)
        {
            GameObject.Destroy(m_passPanel);
            m_passPanel = null;
        }
        if (m_expeditionSysPanel != null)
        {
            GameObject.Destroy(m_expeditionSysPanel);
            m_expeditionSysPanel = null;
        }
    }

    /// <summary>
    /// Stores the data and refreshes the chances text, degree, progress, defender name, star count
    /// and respawn red spot.
    /// </summary>
    public void SetData(ExpeditionData data)
    {
        m_data = data;

        // NGUI bracket tags colour the fixed text around the count, e.g. m_chances 3 puts "3"
        // between the two coloured phrases.
        m_chances.text = string.Format("[39accc]本日剩余次数[-] {0} [39accc]次[-]", data.m_chances);
        m_degreeLabel.text = data.m_degreeLabel;
        // The cast makes this a float division, e.g. step 3 of 10 gives 0.3; a total of 0 yields
        // Infinity or NaN rather than an exception.
        m_progressSlider.value = (data.m_curStep) / (float)(data.m_totalStep);
        m_defenderName.text = data.m_challengerName;

        RefreshStarNum(data.m_starNum);
        
        SetRespawnRedShow();

    }

    public void RefreshStarNum(int num)
    {
        Label_StarNum.text = num.ToString();
    }

    public bool BuffInfoActive()
    {
        return Label_BuffInfo.gameObject.activeSelf;
    }

    /// <summary>
    /// A null or empty string hides the label, which is what BuffInfoActive later reports.
    /// </summary>
    public void ShowBuffInfo(string buffInfo)
    {
        Label_BuffInfo.gameObject.SetActive(!string.IsNullOrEmpty(buffInfo));
        Label_BuffInfo.text = buffInfo;
    }

    private void OnResetBtn(GameObject obj)
    {
        m_callBack.OnResetBtn();
    }

    private void OnBackBtn(GameObject obj)
    {
        m_callBack.OnBackBtn();
    }

    /// <summary>
    /// Queries the expedition system on each call; when the prefab has no respawn red spot, the
    /// result is ignored.
    /// </summary>
    public void SetRespawnRedShow()
    {
        bool ishow = m_ExpeditionSys.NeedShowRedSpot();

        if (null == m_RespawnRed)
        {
            return;
        }
        m_RespawnRed.SetActive(ishow);
    }
    /// <summary>
    /// Widget references found once in the constructor and cleared in Destroy.
    /// </summary>
    private GameObject m_expeditionSysPanel;
    private ExpeditionData m_data;
    private IExpeditionUICallBack m_callBack;

    private GameObject m_title;
    private UILabel m_degreeLabel;
    private UILabel m_chances;

    private UISlider m_progressSlider;
    private GameObject m_attackBtn;

    private GameObject m_challengeBtn;
    private UILabel m_challengeBtnLabel;

    private GameObject m_passPanel;
    private UILabel m_defenderName;

    private GameObject Button_PassReward;
    private GameObject Button_MopUp;
    private GameObject Button_PassReward_Active;
    private GameObject Button_Buff;
    private GameObject Button_Respawn;
    private UILabel Label_StarNum;
    private UIGrid Grid_Buttons_Right;
    private UILabel Label_BuffInfo;
    private UIWidget Container_Shelter;
    private GameObject Button_StarReward;
    private GameObject Button_StarReward_Active;

    private GameObject m_RespawnRed;

    private ExpeditionSys m_ExpeditionSys;
}
