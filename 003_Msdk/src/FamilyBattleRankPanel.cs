/*
 * Drives the family-battle ranking screen. It holds two scroll views, one for family entries and
 * one for self-rank entries, each built from its own item prefab. It also holds three bottom
 * summary labels and the stage-button strip. Public methods forward list data or empty states to
 * the matching scroll view. All four stage buttons report to one click handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilyBattleRankPanel
{
    GameObject m_gameObject;

    UILabel m_familyRank;
    UILabel m_familyPoint;
    UILabel m_selfRank;


    FamilySelfRankScrollView m_selfScollView;
    FamilyRankScrollView m_familyScrollView;

    FamilyBattleStageBtnBox m_stageBtnBox;
    public FamilyBattleRankPanel(GameObject gameObject, GameObject familyPrefab, GameObject selfPrefab)
    {
        m_gameObject = gameObject;

        m_familyRank = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_FamilyRank");
        m_familyPoint = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_FamilyPoint");
        m_selfRank = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label_SelfRank");

        GameObject selfRankGo = TGCommonFunc.GetGameObjectByName(m_gameObject, "ScrollView_SelfList");
        m_selfScollView = new FamilySelfRankScrollView(selfRankGo, selfPrefab);

        GameObject familyRankGo = TGCommonFunc.GetGameObjectByName(m_gameObject, "ScrollView_FamilyList");
        m_familyScrollView = new FamilyRankScrollView(familyRankGo, familyPrefab);

        GameObject top = TGCommonFunc.GetGameObjectByName(m_gameObject, "AnimTop");
        m_stageBtnBox = new FamilyBattleStageBtnBox(top);

        // The four buttons share one handler, which tells them apart by comparing the clicked
        // object with each button reference.
        TGCommonFunc.AddBtnMsg(m_stageBtnBox.BtnPre0,OnStageBtnClick);
        TGCommonFunc.AddBtnMsg(m_stageBtnBox.BtnPre1, OnStageBtnClick);
        TGCommonFunc.AddBtnMsg(m_stageBtnBox.BtnPre2, OnStageBtnClick);
        TGCommonFunc.AddBtnMsg(m_stageBtnBox.BtnFinal, OnStageBtnClick);
    }

    public void SetActive(bool active)
    {
        m_gameObject.SetActive(active);
    }

    public void Destroy()
    {
        // Destroys the panel's root and drops the reference; the scroll view wrappers and labels
        // are not released separately.
        GameObject.Destroy(m_gameObject);
        m_gameObject = null;
    }

    public void ShowFamilyRankList(List<FamilyRankBoxData> dataList,bool repos)
    {
        // The repos flag passes through unchanged to the scroll view.
        m_familyScrollView.ShowRankList(dataList,repos);
    }

    public void ShowFamilyEmptyList()
    {
        m_familyScrollView.ShowEmpty();
    }
    
    public void ShowFamilySelfRankList(List<FamilySelfRankBoxData> dataList,bool repos)
    {
        m_selfScollView.ShowRankList(dataList,repos);
    }

    public void ShowFamilySelfEmptyList()
    {
        m_selfScollView.ShowEmpty();
    }

    public void SetBottomInfo(string familyRank,string familyPoint,string selfRank)
    {
        // All three values arrive as preformatted strings and are written without conversion.
        m_familyRank.text = familyRank;
        m_familyPoint.text = familyPoint;
        m_selfRank.text = selfRank;
    }


    void OnStageBtnClick(GameObject go)
    {
        if (m_stageBtnBox.BtnPre0 == go)
        {

        }
        else if (m_stageBtnBox.BtnPre1 == go)
        {

        }
        else if (m_stageBtnBox.BtnPre2 == go)
        {

        }
        else if (m_stageBtnBox.BtnFinal == go)
        {
            
        }
    }
}
