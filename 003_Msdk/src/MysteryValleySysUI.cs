/*
 * Creates the mystery valley screen from its prefab under the given parent and builds the scene
 * and field panels on that one root. Both panels report to the same IMysteryValleySys callback.
 * Each Show call hides the other panel before filling its own, and the back button forwards to the
 * callback.
 */
using UnityEngine;

public class MysteryValleySysUI  
{
    #region Private Vars
    const string m_mysteryValleyStr = "MysteryValleySys/MysteryValleySystem";
    const string m_backBtnStr = "Button_Back"; 
    GameObject m_mysterySysGo;
    IMysteryValleySys m_callBack;

    
    #endregion
    #region Public Vars
    public MysteryValleyScenesUI m_sceneUI;
    MysteryValleyFieldsUI m_fieldUI;
    #endregion


    GameObject m_rewardTip;

    public MysteryValleySysUI(GameObject parent,Material material, IMysteryValleySys callBack)
    {
        m_callBack = callBack;
        m_mysterySysGo = PubMethod.GetInstanceGObyPath(m_mysteryValleyStr, parent);
      
        m_sceneUI = new MysteryValleyScenesUI(m_mysterySysGo, callBack);
        m_fieldUI = new MysteryValleyFieldsUI(m_mysterySysGo, material, callBack);
        m_sceneUI.ShowTips();

        
        GameObject btnBack = TGCommonFunc.GetGameObjectByName(m_mysterySysGo, m_backBtnStr);
        TGCommonFunc.AddBtnMsg(btnBack, new UIMsgDelegate(OnBakcToLastSys), UIButtonMsg.Trigger.OnClick, AudioType.BUTTON_SOUND);
    }

    /// <summary>
    /// Destroys the whole instantiated hierarchy and clears the reference, so a second call does
    /// nothing.
    /// </summary>
    public void DestroyUI()
    {
        if (m_mysterySysGo != null)
        {
            GameObject.Destroy(m_mysterySysGo);
            m_mysterySysGo = null;
        }
    }
    public void ShowSceneUI(System.Collections.Generic.List<MysterySceneInfoData> dataList, bool canChange, bool hideLeft, bool hideRight)
    {
        HideFieldUI();        
        m_sceneUI.SetScenePanelData(dataList, canChange,hideLeft, hideRight);
    }
    public void HideSceneUI()
    {
        m_sceneUI.HideScenePanel();
    }
    public void ShowFieldUI(MysterySceneFieldPanelData data)
    {
        HideSceneUI();
        m_fieldUI.SetFieldPanelData(data);
    }
    public void HideFieldUI()
    {
        m_fieldUI.HideFieldPanel();
    }

    void OnBakcToLastSys(GameObject go)
    {
        m_callBack.OnBakcToLastSys();
    }

    void OnRewardTipPressOrReleace(GameObject _go, bool _isTrue)
    {
    }
}
