/*
 * Drives a battle-record screen. It finds its labels, two tab buttons and a back button under the
 * root object by child name, and hands the record list to a FamilyBattleRecordsScrollView built
 * over the child "ScrollView_BattleRecord". Callers fill the header with SetBasicInfo, mark the
 * active tab with SetCurSelectBtn and pass records to Show. Destroy removes the root, and after
 * that no other method may be called.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyBattleRecordPanel
{
    private GameObject m_gameObject;

    private UILabel m_point;                        // 家族获得点数

    private UILabel m_maxWinPerson;             // 胜利最多的家族成员

    private UISprite m_familyBtnBg;

    private UISprite m_selfBtnBg;
    private FamilyBattleRecordsScrollView m_scrollView;

    /// <summary>
    /// The two prefabs are not used here; they go straight to the scroll view, which builds its
    /// rows from them.
    /// </summary>
    private FamilyBattleRecordPanel(GameObject gameObject, GameObject recordsPrefab, GameObject vsPrefab) 
    {
        m_gameObject = gameObject;
        GameObject scrollView = TGCommonFunc.GetGameObjectByName(m_gameObject, "ScrollView_BattleRecord");
        m_scrollView = new FamilyBattleRecordsScrollView(scrollView, recordsPrefab, vsPrefab);
        m_point = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_PointCount");
        m_maxWinPerson = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_WinName"); 
        GameObject btn;
        btn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_FamilyBattleRecord");
        TGCommonFunc.AddBtnMsg(btn, OnFamilyBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);
        // The button's own sprite is kept so SetCurSelectBtn can swap its image later.
        m_familyBtnBg = btn.GetComponent<UISprite>();
        btn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_MyBattleRecord");
        TGCommonFunc.AddBtnMsg(btn, OnSelfBtnClick, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);
        m_selfBtnBg = btn.GetComponent<UISprite>();
        btn = TGCommonFunc.GetGameObjectByName(m_gameObject, "Button_Back");
        TGCommonFunc.AddBtnMsg(btn, OnBackClick, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);
    }

    public void Show(List<FamilyBattleRecordData> dataList, bool repos)
    {
        m_gameObject.SetActive(true);
        // This panel always passes true for showBig, so every match row is drawn at the widened
        // size; repos only decides whether the list jumps back to its start.
        m_scrollView.Show(dataList, true, repos);
    }

    public void SetBasicInfo(string point, string maxWinPerson)
    {
        m_point.text = point;
        m_maxWinPerson.text = maxWinPerson;
    }
    // true 家族，false 自己
    public void  SetCurSelectBtn(bool isFamily)
    {
        if (isFamily)
        {
            m_familyBtnBg.spriteName = "moment_tab2";
            m_selfBtnBg.spriteName = "moment_tab1";
        }
        else
        {
            m_familyBtnBg.spriteName = "moment_tab1";
            m_selfBtnBg.spriteName = "moment_tab2";
        }
    }
    
    public void Hide()
    {
        m_gameObject.SetActive(false); 
    }

    public void Destroy()
    {
        GameObject.Destroy(m_gameObject);
        // With the reference cleared, a later Show or Hide would act on a null root, so the panel
        // cannot be reused after this.
        m_gameObject = null;
    }

    void OnFamilyBtnClick(GameObject go)
    {

    }

    void OnSelfBtnClick(GameObject go)
    {

    }

    void OnBackClick(GameObject go)
    {

    }
}
