/*
 * Builds and drives the rune function screen, which is shared by synthesis, decomposition,
 * strengthening and recast. Init instantiates the main UI under the UI camera, wires the back,
 * return and filter buttons, creates the bag, quality and info sub-panels, and then hides the
 * screen. Init must run before Show or before any access to the mode panels, because those panels
 * are created lazily from the shared center object and the handler that Init stores. Show
 * activates the screen, sets the header sprite for the mode and turns on that mode's panel. Panel
 * actions are forwarded to the IFuwenFunctionSys callback, and Destroy tears down any mode panels
 * that were created and then the root object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 符文功能系统界面
/// </summary>
public class FuwenFunctionSysUI
{
    /// <summary>
    /// Resource path of the main UI prefab, which Init instantiates under the UI camera object.
    /// </summary>
    private const string m_functionMainUIPath = "FuWenSys/FuwenFunctionUI/FuWenFunctionMainUI";
    /// <summary>
    /// Names of child objects looked up under the instantiated root; if a child in the prefab is
    /// renamed, the matching lookup in Init finds nothing.
    /// </summary>
    private const string m_backBtnStr = "Button_Back";
    private const string m_funcTypeStr = "Sprite_FuncType";
    private const string m_fuwenInfoStr = "FuwenInfo";
    private const string m_fuwenBagInfoStr = "FuwenBagInfo";
    private const string m_fuwenQualitySelectStr = "FuwenQualitySelect";
    private const string m_centerInfoStr = "FuwenCenterInfo";

    /// <summary>
    /// 符文功能类型对应的图集名字
    /// </summary>
    private static readonly Dictionary<int, string> m_funcTypeToSpriteNameDic = new Dictionary<int, string> { 
            {(int)EFuwenFuncType.Synthsis, "header_up_1"},
            {(int)EFuwenFuncType.Decompose, "header_up_5"},
            {(int)EFuwenFuncType.Strengthen, "header_up_7"},
            {(int)EFuwenFuncType.Recast, "header_up_6"},
        };

    /// <summary>
    /// Root of the instantiated screen; it is null after Destroy, and Show expects it to be set.
    /// </summary>
    private GameObject m_ui;
    private GameObject m_centerInfo;       //合成 分解 强化 重铸公用部分
    private UISprite m_funcType;
    private FuwenFunctionBagUI m_bagUI;
    private FuwenFunctionQualityUI m_qualityUI;
    private FuwenFunctionInfoUI m_itemInfoUI;
    private FuwenFunctionSynthsisUI m_synthsisUI;
    private FuwenFunctionDecomposeUI m_decomposeUI;
    private FuwenFunctionStrengthUI m_strengthUI;
    private FuwenFunctionRecastUI m_recastUI;


    /// <summary>
    /// Receives the screen's actions: bag selection, quality toggle changes, synthesis,
    /// decomposition, recast and the delayed close.
    /// </summary>
    private IFuwenFunctionSys m_callBack;
    private IFuWenHandler m_handle;

    //属性
    public FuwenFunctionBagUI BagUI { get { return m_bagUI; } }
    public FuwenFunctionQualityUI QualityUI { get { return m_qualityUI; } }
    public FuwenFunctionInfoUI InfoUI { get { return m_itemInfoUI; } }
    /// <summary>
    /// Created on first access, so only the modes actually shown get a panel; Init must have run
    /// first so that m_centerInfo and m_handle are set.
    /// </summary>
    public FuwenFunctionSynthsisUI SynthsisUI
    {
        get
        {
            if (m_synthsisUI == null)
            {
                m_synthsisUI = new FuwenFunctionSynthsisUI(m_centerInfo, OnSynthsisCall, m_handle);
            }

            return m_synthsisUI;
        }
    }

    public FuwenFunctionDecomposeUI DecomposeUI
    {
        get
        {
            if (m_decomposeUI == null)
            {
                m_decomposeUI = new FuwenFunctionDecomposeUI(m_centerInfo, OnDecomposeCall, m_handle);
            }

            return m_decomposeUI;
        }
    }

    /// <summary>
    /// Unlike the other mode panels, the strengthen panel gets no action callback, only the center
    /// object and the handler.
    /// </summary>
    public FuwenFunctionStrengthUI StrengthUI
    {
        get
        {
            if (m_strengthUI == null)
            {
                m_strengthUI = new FuwenFunctionStrengthUI(m_centerInfo, m_handle);
            }

            return m_strengthUI;
        }
    }

    public FuwenFunctionRecastUI RecastUI
    {
        get
        {
            if (m_recastUI == null)
            {
                m_recastUI = new FuwenFunctionRecastUI(m_centerInfo, OnRecastCall, m_handle);
            }

            return m_recastUI;
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(IFuwenFunctionSys callBack, IFuWenHandler handler)
    {
        m_callBack = callBack;
        m_handle = handler;

        // The whole screen is parented to the UI camera object.
        GameObject parentGo = EldaRaCore.GetIntance().GetUICameraGO();
        m_ui = PubMethod.GetInstanceGObyPath(m_functionMainUIPath, parentGo) as GameObject;

        m_funcType = TGCommonFunc.GetComponentByName<UISprite>(m_ui, m_funcTypeStr);

        GameObject backBtnObj = TGCommonFunc.GetGameObjectByName(m_ui, m_backBtnStr);
        TGCommonFunc.AddBtnMsg(backBtnObj, OnBackBtnCall, UIButtonMsg.Trigger.OnClick, AudioType.AudioType_0);

        GameObject fuwenBagInfo = TGCommonFunc.GetGameObjectByName(m_ui, m_fuwenBagInfoStr);
        // Rune selections in the bag go straight to the callback's OnSelectRune.
        m_bagUI = new FuwenFunctionBagUI(fuwenBagInfo, m_callBack.OnSelectRune);

        GameObject fuwenQualitySelect = TGCommonFunc.GetGameObjectByName(m_ui, m_fuwenQualitySelectStr);
        m_qualityUI = new FuwenFunctionQualityUI(fuwenQualitySelect, OnToggleChange);

        GameObject fuwenInfo = TGCommonFunc.GetGameObjectByName(m_ui, m_fuwenInfoStr);
        m_itemInfoUI = new FuwenFunctionInfoUI(fuwenInfo);

        m_centerInfo = TGCommonFunc.GetGameObjectByName(m_ui, m_centerInfoStr);

        GameObject returnBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Return");
        // The return and filter buttons bypass the callback and call the handler directly to
        // cancel or show filtering.
        TGCommonFunc.AddBtnMsg(returnBtn, (go) => { m_handle.CancelFiltrate(); }, UIButtonMsg.Trigger.OnClick, AudioType.AudioType_0);
        GameObject FiltrateBtn = TGCommonFunc.GetGameObjectByName(m_ui, "Button_Filtrate");
        TGCommonFunc.AddBtnMsg(FiltrateBtn, (go) => { m_handle.ShowFiltrate(); }, UIButtonMsg.Trigger.OnClick, AudioType.AudioType_0);

        // Stays hidden until Show is called.
        m_ui.SetActive(false);
    }

    /// <summary>
    /// 系统销毁
    /// </summary>
    public void Destroy()
    {
        // Each mode panel is destroyed and its field nulled, so a later access through its getter
        // creates a new panel instead of reusing the destroyed one; the root object is destroyed
        // last.
        if (m_synthsisUI != null)
        {
            m_synthsisUI.Destroy();
            m_synthsisUI = null;
        }

        if (m_decomposeUI != null)
        {
            m_decomposeUI.Destroy();
            m_decomposeUI = null;
        }

        if (m_strengthUI != null)
        {
            m_strengthUI.Destroy();
            m_strengthUI = null;
        }

        if (m_recastUI != null)
        {
            m_recastUI.Destroy();
            m_recastUI = null;
        }

        //销毁界面UI
        if (m_ui != null)
        {
            GameObject.Destroy(m_ui);
            m_ui = null;
        }
    }

    /// <summary>
    /// 系统显示
    /// </summary>
    public void Show(EFuwenFuncType funcType)
    {
        m_ui.SetActive(true);
        // Each of the four handled modes has an entry here; a value without one would make the
        // dictionary indexer throw before any panel is shown.
        m_funcType.spriteName = m_funcTypeToSpriteNameDic[(int)funcType];

        //在相应界面显示相关显示
        if (funcType == EFuwenFuncType.Synthsis)
        {
            // Only the requested mode's panel is switched on here; panels of other modes are left
            // as they are.
            SynthsisUI.SetActive(true);
        }
        else if (funcType == EFuwenFuncType.Decompose)
        {
            DecomposeUI.SetActive(true);
        }
        else if (funcType == EFuwenFuncType.Strengthen)
        {
            StrengthUI.SetActive(true);
        }
        else if (funcType == EFuwenFuncType.Recast)
        {
            RecastUI.SetActive(true);
        }
    }

    /// <summary>
    /// 隐藏
    /// </summary>
    public void Hide()
    {
        if (m_ui != null)
        {
            m_ui.SetActive(false);
        }
    }

    /// <summary>
    /// Back plays the closing tweens of the info and bag panels, then waits briefly before asking
    /// the callback to tear the system down.
    /// </summary>
    private void OnBackBtnCall(GameObject go)
    {
        InfoUI.PlayTween(false);
        BagUI.PlayTween(false);
        EldaRaCore.GetIntance().StartCoroutine(HideUI());
    }

    /// <summary>
    /// These handlers pass panel actions on unchanged to the callback.
    /// </summary>
    private void OnSynthsisCall()
    {
        m_callBack.OnSynthsisFuwen();
    }

    private void OnToggleChange()
    {
        m_callBack.OnToggleChange();
    }

    private void OnDecomposeCall()
    {
        m_callBack.OnDecomposeFuwen();
    }

    private void OnRecastCall()
    {
        m_callBack.OnRecastFuwen();
    }

    /// <summary>
    /// Runs on the core object's coroutine runner because this class is not a MonoBehaviour; the
    /// 0.5 s wait lets the closing tweens play before OnDestroyFunctionSys.
    /// </summary>
    IEnumerator HideUI()
    {
        yield return new WaitForSeconds(0.5f);
        m_callBack.OnDestroyFunctionSys();
    }
}
