/*
 * Drives the hero formation screen. It builds a FormationPanel and a HeroPanel on the same root
 * and forwards data setters to them. Back, fight, skip, background, deploy/undeploy and barbarian
 * team clicks all go to the IFormationBaseInterface callback. The tips label shows either a static
 * tip or a once-per-second countdown run as a coroutine on the root UIPanel. Static fields hold
 * the last tip, skip state, enable flag and countdown arguments, so ABRender can replay them onto
 * an instance. Uninitiate must come last, because it stops the countdown before releasing the
 * widgets the countdown writes to.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Collections;
using ProtoTable;
using static GameClient;

public class FormationSysUI
{
    private GameObject m_formationSysUI;
    private UIPanel m_panel;
    private FormationPanel m_formationPanel;
    private HeroPanel m_heroPanel;
    private GameObject m_backBtn;
    private GameObject m_fight;
    /// <summary>
    /// Receives every button action; it is nulled in Uninitiate, so no click should reach it
    /// afterwards.
    /// </summary>
    private IFormationBaseInterface m_callBack;
    private UILabel m_expeditionTips;
    private GameObject m_skipHeroOpBtn;
    private GameObject m_skipHeroCheckMark;
    private GameObject m_BarbarianTeamGo;//蛮族小队组件
    private GameObject Button_UpDown;
    private UILabel Label_Button_UpDown;
    /// <summary>
    /// Holds the state last shown on the deploy/undeploy button. It changes only through
    /// SetUpDownState, never on click.
    /// </summary>
    private bool m_up = false;
    public FormationSysUI(GameObject go, IFormationBaseInterface callBack)
    {
        m_formationSysUI = go;
        m_callBack = callBack;
        m_panel = m_formationSysUI.GetComponent<UIPanel>();
        m_formationPanel = new FormationPanel(m_formationSysUI, callBack);
        m_heroPanel = new HeroPanel(m_formationSysUI, callBack);
        m_BarbarianTeamGo = TGCommonFunc.GetGameObjectByName(m_formationSysUI, "BarbarianTeamGo");
        // The barbarian team container is optional, and without it there are no team buttons.
        if(m_BarbarianTeamGo != null)
        {
            //武将布阵，蛮族小队类型
            for (int Index = 0; Index < m_BarbarianTeamGo.transform.childCount; ++Index)
            {
                // Copied into a local inside the loop so each lambda keeps its own value, because
                // the for variable is shared across iterations. The team number is 1-based, so
                // child 0 reports 1.
                int btnIndex = Index + 1;
                TGCommonFunc.AddBtnMsg(m_BarbarianTeamGo.transform.GetChild(Index).gameObject,
                (GameObject btn) =>
                {
                    m_callBack.OnBarbarianTeamClick(btnIndex);
                },UIButtonMsg.Trigger.OnClick);
            }
        }
        
        m_backBtn = TGCommonFunc.GetGameObjectByName(m_formationSysUI, FormationSysPredefine.m_backBtn);
        TGCommonFunc.AddBtnMsg(m_backBtn, OnBackBntHandler, UIButtonMsg.Trigger.OnClick);
        m_fight = TGCommonFunc.GetGameObjectByName(m_formationSysUI, FormationSysPredefine.m_fightBtn);
        TGCommonFunc.AddBtnMsg(m_fight, OnStartBattleHandler, UIButtonMsg.Trigger.OnClick);
        m_expeditionTips = TGCommonFunc.GetComponentByName<UILabel>(m_formationSysUI, "Label_Tips");

        m_skipHeroOpBtn = TGCommonFunc.GetGameObjectByName(m_formationSysUI, "Btn_SkipHeroOp");
        m_skipHeroCheckMark = TGCommonFunc.GetGameObjectByName(m_skipHeroOpBtn, "Sprite_Check");
        TGCommonFunc.AddBtnMsg(m_skipHeroOpBtn, OnSkipHeroOpClick, UIButtonMsg.Trigger.OnClick);

        GameObject panelbg = TGCommonFunc.GetGameObjectByName(m_formationSysUI, "Sprite_PanelBg");
        // Clicking the panel background counts as a cancel.
        TGCommonFunc.AddBtnMsg(panelbg, delegate(GameObject senderObj)
        {
            callBack.ClickCancel();
        }, UIButtonMsg.Trigger.OnClick);

        Button_UpDown = TGCommonFunc.GetGameObjectByName(m_formationSysUI, "Button_UpDown");
        Label_Button_UpDown = TGCommonFunc.GetComponentByName<UILabel>(Button_UpDown, "Label");
        TGCommonFunc.AddBtnMsg(Button_UpDown, OnUpDownClick, UIButtonMsg.Trigger.OnClick);
        // The button starts in the deploy state.
        SetUpDownState(true);
    }

    /// <summary>
    /// Static, so this value survives across instances and ABRender reapplies it.
    /// </summary>
    public static string m_tipsStr = string.Empty;
    public static bool tisCheck = false;
    //打开蛮族类型按钮
    public void BarbarianBtnType(bool show)
    {
        if(m_BarbarianTeamGo != null)
        {
            m_BarbarianTeamGo.SetActive(show);
        }
    }
    /// <summary>
    /// Replays the static tip, skip button, skip check and countdown state onto this instance's
    /// widgets. Because it calls ShowRemainTime, it restarts the countdown from m_remainTime.
    /// </summary>
    void ABRender()
    {
        ShowTips(m_tipsStr);
        EnableSkipHeroOpBtn(m_enable);
        SetHeroSkipCheckState(tisCheck);
        ShowRemainTime(m_remainTime, m_finishCall);
    }
    public void SetUpDownState(bool up)
    {
        m_up = up;
        if(m_up)
        {
            Label_Button_UpDown.text = "一键上阵";
        }
        else
        {
            Label_Button_UpDown.text = "一键下阵";
        }
    }

    void OnUpDownClick(GameObject go)
    {
        // Passes the state currently shown on the button, and the callback decides what to do. The
        // label updates only if the callback then calls SetUpDownState.
        m_callBack.OnUpDownClick(m_up);
    }
    

    public void EnableSkipHeroOpBtn(bool enable)
    {
        // SetActive is called only when the state actually changes.
        if (m_skipHeroOpBtn != null && m_skipHeroOpBtn.activeSelf != enable)
        {
            m_skipHeroOpBtn.SetActive(enable);
        }
    }

    public void ShowTips(string tipsStr)
    {
        bool nonEmptyStr = !string.IsNullOrEmpty(tipsStr);
        m_expeditionTips.text = tipsStr;
        // Tells the hero panel whether any tip text is present; an empty or null string passes
        // false.
        m_heroPanel.AdjustScrollView(nonEmptyStr);
    }

    public void Uninitiate()
    {
        if (m_formationSysUI != null)
        {
            // Coroutines stop first, because TimeDown writes to m_expeditionTips, which is nulled
            // below.
            m_panel.StopAllCoroutines();
            m_panel = null;
            if (m_formationPanel != null)
            {
                m_formationPanel.Destory();
                m_formationPanel = null;
            }
            if (m_heroPanel != null)
            {
                m_heroPanel.Destory();
                m_heroPanel = null;
            }
            m_backBtn = null;
            m_fight = null;
            m_callBack = null;
            m_expeditionTips = null;
            m_skipHeroOpBtn = null;
            m_skipHeroCheckMark = null;
            Button_UpDown = null;
            Label_Button_UpDown = null;
            UnityEngine.Object.Destroy(m_formationSysUI);
            m_formationSysUI = null;
        }
    }
    public static int m_remainTime = 0;
    public static Action m_finishCall = null;

    

    public void ShowRemainTime(int remainTime, Action finishCall)
    {
        // Stopping every coroutine on the panel first keeps at most one countdown running.
        m_panel.StopAllCoroutines();
        // A countdown always counts as visible tip text, so true is passed regardless of
        // remainTime.
        m_heroPanel.AdjustScrollView(true);
        m_panel.StartCoroutine(TimeDown(remainTime, finishCall));
    }
    /// <summary>
    /// Shows the seconds left and waits one second per step, then calls finishCall. For remainTime
    /// 3 the label shows 3, 2 and 1 before finishCall runs about three seconds later. With 0 or
    /// less the loop is skipped, and finishCall runs at once inside StartCoroutine.
    /// </summary>
    public IEnumerator TimeDown(int remainTime,Action finishCall)
    {
        var wait = new WaitForSeconds(1.0f);
        for (int i = 0; i < remainTime; i++)
        {
            m_expeditionTips.text = string.Format("剩余武将选择时间{0}秒", (remainTime - i));
            yield return wait;
        }
        if (finishCall != null)
        {
            finishCall();
        }
    }
    public static bool m_enable = false;

    public void SetHeroPanelInfo(List<FormationHeroInfoData> dataList, bool resetPosition, int index,Action<int> reposFinishCall)
    {
        m_heroPanel.SetCardInfo(dataList, resetPosition, index , reposFinishCall);
    }
    public BoxCollider2D GetSpecialBoxCollider(int index, string btnName)
    {
        return m_heroPanel.GetSpecialBoxCollider(index, btnName);
    }
    public void SetFormationPanelInfo(List<FormationHeroInfoData> dataList, int fightNum)
    {
        m_formationPanel.SetFormationPanelInfo(dataList, fightNum);
    }
    public void SetSelectBtns(string name)
    {
        m_heroPanel.SetSelectBtns(name);
    }
    void OnStartBattleHandler(GameObject go)
    {
        m_callBack.StartBattle();
    }
    void OnBackBntHandler(GameObject go)
    {
        m_callBack.BackToLastSys();
    }
    void OnSkipHeroOpClick(GameObject go)
    {
        m_callBack.OnSkipOpClick();
    }
    public void SetHeroSkipCheckState(bool isCheck)
    {
        m_skipHeroCheckMark.SetActive(isCheck);
    }
}
