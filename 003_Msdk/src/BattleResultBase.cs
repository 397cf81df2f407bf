/*
 * Base for the result panels. The constructor instantiates the prefab at the given path under the
 * UI camera object. It wires the child Btn_Continue to the continue callback and Btn_Data to the
 * statistics callback, and a null callback is simply skipped. Subclasses override Update, Hide,
 * Destroy and the two button handlers.
 */
using UnityEngine;
using System;

/// <summary>
/// 结算界面基类
/// </summary>
public class BattleResultBase : IInteractedSysUiCallback
{
    protected GameObject m_gameObject;
    protected Action m_statisticsCall;
    protected Action m_continueCall;
    private bool m_enable;
    protected string m_path = string.Empty;

    public BattleResultBase(string path, Action statisticsCall, Action continueCall)
    {
        m_statisticsCall = statisticsCall;
        m_continueCall = continueCall;
        m_gameObject = PubMethod.GetInstanceGObyPath(path, EldaRaCore.GetIntance().GetUICameraGO());
        var ContinueBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Continue");
        TGCommonFunc.AddBtnMsg(ContinueBtn,OnFinishBtnHandler);
        var DataBtn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_Data");
        TGCommonFunc.AddBtnMsg(DataBtn, OnEnableStatistic);      
    }

    /// <summary>
    /// This is an explicit implementation, so it is reached only through an
    /// IInteractedSysUiCallback cast, as AfterBattleUIMgr does. It toggles the whole panel
    /// GameObject.
    /// </summary>
    void IInteractedSysUiCallback.Enable(bool enable)
    {
        m_gameObject.SetActive(enable);
    }

    /// <summary>
    /// Routes the interface call to the virtual Destroy, so a subclass override also runs on this
    /// path.
    /// </summary>
    void IInteractedSysUiCallback.Destroy()
    {
        Destroy();
    }
    public virtual void Update(double time)
    {
    }
    protected virtual void OnFinishBtnHandler(GameObject go)
    {
        if (m_continueCall != null)
        {
            m_continueCall();
        }
    }
    protected virtual void OnEnableStatistic(GameObject go)
    {
        if(m_statisticsCall != null)
        {
            m_statisticsCall();
        }
    }
    public void Show()
    {
        m_gameObject.SetActive(true);
    }
    public virtual void Hide()
    {
        m_gameObject.SetActive(false);
    }
    public virtual void Destroy()
    {
        GameObject.Destroy(m_gameObject);
    }
}
