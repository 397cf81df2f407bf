/*
 * Runs one input pass per frame in three steps. PreUpdateInput clears the shared direction data,
 * event object and mouse flags. The subclass's DoUpdataInput then polls devices and calls the
 * callback in _keyCallbacks that sits at the same index as the key in _keyCodes. PostUpdateInput
 * sends at most one GameBtnDatas to the listener. Mouse1 outranks Mouse0, which outranks a plain
 * direction event, and a direction event is sent only when the direction has changed since the
 * last one sent.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class InputMgrBase
{
    #region properties
    protected IInputEventListener m_inputEventListener = null;
    /// <summary>
    /// Order matters: each key pairs by index with a callback, so W, S, A, D, Mouse0 and Mouse1 map
    /// to ArrowUp, ArrowDown, ArrowLeft, ArrowRight, OnMouse0 and OnMouse1, as added in
    /// InitInputFunctions.
    /// </summary>
    protected List<KeyCode> _keyCodes = new List<KeyCode>()
    {
        KeyCode.W,
        KeyCode.S,
        KeyCode.A,
        KeyCode.D,
        KeyCode.Mouse0,
        KeyCode.Mouse1,
    };
    protected List<ButtonStateDelegate> _keyCallbacks = new List<ButtonStateDelegate>();
    protected delegate void ButtonStateDelegate(BtnState btnState);

    private DirMsgInfo m_btnDirData = null;
    /// <summary>
    /// One instance is reused for every event and cleared by PreUpdateInput each frame, so a
    /// listener that keeps it must copy it, for example with the GameBtnDatas copy constructor.
    /// </summary>
    protected GameBtnDatas m_clientKeyDatas = null;

    private const float m_unpressedTime = -1f;

    private bool m_bMouse0Down = false;
    private bool m_bMouse1Down = false;

    /// <summary>
    /// Last direction sent to the listener; starting at MAX means the first real direction produces
    /// an event.
    /// </summary>
    private AbsDir m_pressDir = AbsDir.MAX;
    #endregion

    #region method
    public InputMgrBase(IInputEventListener clientinputEventListener)
    {
        m_pressDir = AbsDir.MAX;
        m_btnDirData = new DirMsgInfo();
        m_clientKeyDatas = new GameBtnDatas();

        InitInputFunctions();

        m_inputEventListener = clientinputEventListener;

        m_bMouse0Down = false;
        m_bMouse1Down = false;
    }

    public void UpdateInputMgr(float fTime)
    {
        PreUpdateInput();
        DoUpdataInput(fTime);
        PostUpdateInput();
    }

    protected abstract void DoUpdataInput(float fTime);

    private void PreUpdateInput()
    {
        m_btnDirData.ClearDirMsgDate();
        m_clientKeyDatas.ClearProperties();

        m_bMouse0Down = false;
        m_bMouse1Down = false;
    }

    public virtual void UnInitiate()
    {
    }

    private void PostUpdateInput()
    {
        // A click carries the current direction and suppresses the direction-only event for that
        // frame; m_pressDir is not updated here.
        if (m_bMouse1Down)
        {
            m_clientKeyDatas.m_btnType = BtnType.Mouse1Down;
            m_clientKeyDatas.m_dir = AbsDirMgr.GetAbsDirByBtn( m_btnDirData.GetCurrentPressedDir() );
            m_inputEventListener.OnInputKeysEvent(m_clientKeyDatas);
        }
        else if (m_bMouse0Down)
        {
            m_clientKeyDatas.m_btnType = BtnType.Mouse0Down;
            m_clientKeyDatas.m_dir = AbsDirMgr.GetAbsDirByBtn(m_btnDirData.GetCurrentPressedDir());
            m_inputEventListener.OnInputKeysEvent(m_clientKeyDatas);
        }
        else
        {
            AbsDir curDir = AbsDirMgr.GetAbsDirByBtn(m_btnDirData.GetCurrentPressedDir());
            // Holding W sends one event on the first frame, then nothing until the combined
            // direction differs, for example when W is released.
            if(curDir != m_pressDir)
            {
                m_clientKeyDatas.m_btnType = BtnType.DirType;
                m_clientKeyDatas.m_dir = curDir;
                m_inputEventListener.OnInputKeysEvent(m_clientKeyDatas);
                m_pressDir = curDir;
            }
        }
    }

    protected virtual void InitBaseBtns()
    {
    }

    private void InitInputFunctions()
    {
        _keyCallbacks.Add(ArrowUp);
        _keyCallbacks.Add(ArrowDown);
        _keyCallbacks.Add(ArrowLeft);
        _keyCallbacks.Add(ArrowRight);
        _keyCallbacks.Add(OnMouse0);
        _keyCallbacks.Add(OnMouse1);
    }

    private void ArrowUp(BtnState btnState)
    {
        // DOWN stamps the current time, PRESS writes back m_upMsgLastTime rather than a fresh
        // time, and any other state stores -1 for unpressed.
        if (btnState == BtnState.DOWN)
            m_btnDirData.UpMsgTime = (float)OSTime.time;
        else if (btnState == BtnState.PRESS)
            m_btnDirData.UpMsgTime = m_btnDirData.m_upMsgLastTime;
        else
            m_btnDirData.UpMsgTime = m_unpressedTime;
    }

    private void ArrowDown(BtnState btnState)
    {
        if (btnState == BtnState.DOWN)
            m_btnDirData.DownMsgTime = (float)OSTime.time;
        else if (btnState == BtnState.PRESS)
            m_btnDirData.DownMsgTime = m_btnDirData.m_downMsgLastTime;
        else
            m_btnDirData.DownMsgTime = m_unpressedTime;
    }

    private void ArrowRight(BtnState btnState)
    {
        if (btnState == BtnState.DOWN)
            m_btnDirData.RightMsgTime = (float)OSTime.time;
        else if (btnState == BtnState.PRESS)
            m_btnDirData.RightMsgTime = m_btnDirData.m_rightMsgLastTime;
        else
            m_btnDirData.RightMsgTime = m_unpressedTime;
    }

    private void ArrowLeft(BtnState btnState)
    {
        if (btnState == BtnState.DOWN)
            m_btnDirData.LeftMsgTime = (float)OSTime.time;
        else if (btnState == BtnState.PRESS)
            m_btnDirData.LeftMsgTime = m_btnDirData.m_leftMsgLastTime;
        else
            m_btnDirData.LeftMsgTime = m_unpressedTime;
    }

    private void OnMouse0(BtnState btnState)
    {
        // Only DOWN sets the flag, and PreUpdateInput resets it, so a held button yields one mouse
        // event per click, not one per frame.
        if (btnState == BtnState.DOWN)
        {
            m_bMouse0Down = true;
        }
    }

    private void OnMouse1(BtnState btnState)
    {
        if (btnState == BtnState.DOWN)
        {
            m_bMouse1Down = true;
        }
    }
    #endregion
}
