/*
 * Drives a sliding lobby panel that holds a scrollable task grid. Its toggle button only forwards
 * clicks to the callback given at construction. SetState swaps the open and closed markers and
 * plays the panel's TweenPosition forward or back. Reposition re-lays the grid and can scroll to
 * one entry before reporting back through its callback.
 */
using UnityEngine;
using System;

public class LobbyTaskPanel
{
    private const string m_openBtnName = "Btn_Opr";
    private const string m_openStateName = "Sprite_Open";
    private const string m_closeStateName = "Sprite_Close";
    private const string m_taskListPanelName = "Panel_Task";

    private GameObject m_boxPanelGO;
    
    private GameObject m_openStateGO;
    private GameObject m_closeStateGO;

    private TweenPosition m_tweenPos;

    private Action m_changeStateClick;

    private GameObject m_taskPanelGO;
    private UIScrollView m_scrollView;
    private UIGrid m_grid;



    public LobbyTaskPanel(GameObject panelGO , Action changeStateClick)
    {
        m_boxPanelGO = panelGO;

        m_changeStateClick = changeStateClick;
        m_tweenPos = m_boxPanelGO.GetComponent<TweenPosition>();
        // The tween stays disabled until SetState first enables it, so the panel does not animate
        // on its own when created.
        m_tweenPos.enabled = false;

        GameObject stateBtn = TGCommonFunc.GetGameObjectByName(m_boxPanelGO, m_openBtnName);
        TGCommonFunc.AddBtnMsg(stateBtn, OnStateBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.AudioMenuBtn);

        m_openStateGO = TGCommonFunc.GetGameObjectByName(m_boxPanelGO, m_openStateName);
        m_closeStateGO = TGCommonFunc.GetGameObjectByName(m_boxPanelGO, m_closeStateName);

        m_taskPanelGO = TGCommonFunc.GetGameObjectByName(m_boxPanelGO, m_taskListPanelName);

        m_scrollView = m_taskPanelGO.GetComponent<UIScrollView>();
        m_grid = m_taskPanelGO.GetComponent<UIGrid>();
    }

    public GameObject TaskPanelGO
    {
        get
        {
            return m_taskPanelGO;
        }
    }

    public void Reposition(bool reset , int index , Action<int> FinishCall)
    {
        // A non-negative index defers FinishCall until the grid's onReposition fires, after the
        // scroll view has been moved to that entry. A negative index calls FinishCall at once,
        // before the grid is re-laid.
        if(index >=0)
        {
            m_grid.onReposition = delegate
            {
                m_scrollView.ShowSpecialOne(index);
                FinishCall(index);
            };
        }
        else
        {
            FinishCall(index);
        }
        
        m_grid.repositionNow = true;
        if (reset) m_scrollView.ResetPosition();
    }


    private void OnStateBtnClick(GameObject go)
    {
        m_changeStateClick();
    }


    public void SetState(bool isOpen , bool fast)
    {
        m_openStateGO.SetActive(isOpen);
        m_closeStateGO.SetActive(!isOpen);

        m_tweenPos.enabled = true;

        // With fast set, the near-zero duration makes the panel snap to its end position: 0.01
        // against 0.5 for a visible slide.
        m_tweenPos.duration = fast ? 0.01f : 0.5f;
        if (isOpen)
        {
            m_tweenPos.PlayForward();
        }
        else
        {
            // Closing also calls ItemPoppDestroy on the UILobbyTeamPanel singleton, so that
            // panel's instance must already exist.
            m_tweenPos.PlayReverse();
            UILobbyTeamPanel.GetInstance().ItemPoppDestroy();
        }
            
    }

}
