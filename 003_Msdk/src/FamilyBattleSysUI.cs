/*
 * Sets up a screen root by finding four buttons by child name (Button_Back, Btn_Formations,
 * Btn_BattleInfo and Btn_Rank) and registering a click handler with the default sound for each. It
 * also exposes two public sprite-name constants, GrayTabStr and NormalTabStr.
 */
using UnityEngine;

public class FamilyBattleSysUI
{
    /// <summary>
    /// These are the same sprite names FamilyBattleRecordPanel writes for its unselected
    /// ("moment_tab1") and selected ("moment_tab2") tabs.
    /// </summary>
    public const string GrayTabStr = "moment_tab1";
    public const string NormalTabStr = "moment_tab2";

    private GameObject m_gameObejct;    

    public FamilyBattleSysUI(GameObject gameObject)
    { 
        m_gameObejct = gameObject;
        // One local is reused for each button, because only the registration needs it.
        GameObject btn;
        btn = TGCommonFunc.GetGameObjectByName(m_gameObejct, "Button_Back");
        TGCommonFunc.AddBtnMsg(btn, OnBackClick, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);

        btn = TGCommonFunc.GetGameObjectByName(m_gameObejct, "Btn_Formations");
        TGCommonFunc.AddBtnMsg(btn, OnFormationClick, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);

        btn = TGCommonFunc.GetGameObjectByName(m_gameObejct, "Btn_BattleInfo");
        TGCommonFunc.AddBtnMsg(btn, OnBattleRecordClick, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);

        btn = TGCommonFunc.GetGameObjectByName(m_gameObejct, "Btn_Rank");
        TGCommonFunc.AddBtnMsg(btn, OnRankClick, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);

        GameObject recordPrefab = EldaRaCore.GetIntance().GetResourceMgr().
            GetResourceByPath<GameObject>("FamilyBattleSys/FamilyNameBox");
    }

    void OnFormationClick(GameObject go)
    {

    }

    void OnBattleRecordClick(GameObject go)
    {

    }

    void OnRankClick(GameObject go)
    {

    }

    void OnBackClick(GameObject go)
    {
    }

   
}
