/*
 * Lays out a final bracket view, all found by child name: two top family boxes with a result box,
 * two bottom family boxes with a result box, a center family box and three watch buttons. The
 * constructor starts with the results, the center box and every watch button hidden. Callers fill
 * the four outer families with ShowTopAndBottomBoxInfo, report each half's result with
 * ShowTopBottomResult and set the center family with SetCenterFamilyInfo. Reporting a result hides
 * the center family info, so SetCenterFamilyInfo must be called after it.
 */
using UnityEngine;

public class FinalFamilyAgainstPanel {
    private GameObject m_gameObject;
    private FinalFamilyInfoBox m_topInfo0;
    private FinalFamilyInfoBox m_topInfo1;
    private FinalResultBox m_topResult;

    private FinalFamilyInfoBox m_bottomInfo0;
    private FinalFamilyInfoBox m_bottomInfo1;
    private FinalResultBox m_bottomResult;

    private FinalFamilyInfoBox m_cenrterInfo;

    /// <summary>
    /// All three watch buttons share one click handler, which tells them apart by object reference.
    /// </summary>
    private GameObject m_watchBtn0;
    private GameObject m_watchBtn1;
    private GameObject m_watchBtn2;

    public FinalFamilyAgainstPanel(GameObject gameObject)
    {
        m_gameObject = gameObject;

        GameObject infoGO;
        GameObject watchBtn;

        infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "FinalFamilyInfoBox0");
        m_topInfo0 = new FinalFamilyInfoBox(infoGO);

        infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "FinalFamilyInfoBox1");
        m_topInfo1 = new FinalFamilyInfoBox(infoGO);

        infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "ResultBox0");
        m_topResult = new FinalResultBox(infoGO);

        infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "FinalFamilyInfoBox2");
        m_bottomInfo0 = new FinalFamilyInfoBox(infoGO);

        infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "FinalFamilyInfoBox3");
        m_bottomInfo1 = new FinalFamilyInfoBox(infoGO);

        infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "ResultBox1");
        m_bottomResult = new FinalResultBox(infoGO);

        infoGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "FinalFamilyInfoBox4");
        m_cenrterInfo = new FinalFamilyInfoBox(infoGO);

        m_watchBtn0 = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_WatchBattle0");
        TGCommonFunc.AddBtnMsg(m_watchBtn0, OnWatchBtn, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);

        m_watchBtn1 = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_WatchBattle1");
        TGCommonFunc.AddBtnMsg(m_watchBtn1, OnWatchBtn, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);

        m_watchBtn2 = TGCommonFunc.GetGameObjectByName(m_gameObject, "Btn_WatchBattle2");
        TGCommonFunc.AddBtnMsg(m_watchBtn2, OnWatchBtn, UIButtonMsg.Trigger.OnClick, AudioType.DEFAULT);

        // The panel starts with no results, no center box and no watch buttons shown until results
        // are reported.
        m_topResult.Show(false);
        m_bottomResult.Show(false);
        m_cenrterInfo.ShowBox(false);

        ShowWatchBtn(0, false);
        ShowWatchBtn(1, false);
        ShowWatchBtn(2, false);
    }

    public void Show(bool show)
    {
        m_gameObject.SetActive(show);
    }

    /// <summary>
    /// Each box is shown before it is filled, and the arguments map in order to FinalFamilyInfoBox0
    /// to FinalFamilyInfoBox3.
    /// </summary>
    public void ShowTopAndBottomBoxInfo(FamilyNameData topFamily0, FamilyNameData topFamily1, FamilyNameData bottomFamily0, FamilyNameData bottomFamily1)
    {
        m_topInfo0.ShowBox(true);
        m_topInfo0.ShowFamilyInfo(topFamily0);
        m_topInfo1.ShowBox(true);
        m_topInfo1.ShowFamilyInfo(topFamily1);
        m_bottomInfo0.ShowBox(true);
        m_bottomInfo0.ShowFamilyInfo(bottomFamily0);
        m_bottomInfo1.ShowBox(true);
        m_bottomInfo1.ShowFamilyInfo(bottomFamily1);
    }

    public void ShowTopBottomResult(bool isTop, bool isLeftWin) 
    {
        // The center box becomes visible with its family info hidden, so it looks empty until
        // SetCenterFamilyInfo fills it.
        m_cenrterInfo.ShowBox(true);
        m_cenrterInfo.HideFamilyInfo();
        
        // Top results reveal watch button 0 and bottom results reveal watch button 1.
        if (isTop)
        {
            ShowWatchBtn(0, true);
            // The left box gets isLeftWin and the right box its negation, so the two boxes of a
            // pair always receive opposite values.
            m_topInfo0.SetBg(isLeftWin);
            m_topInfo1.SetBg(!isLeftWin);
            m_topResult.ShowResult(isLeftWin, true);
        }
        else
        {
            ShowWatchBtn(1, true);
            m_bottomInfo0.SetBg(isLeftWin);
            m_bottomInfo1.SetBg(!isLeftWin);
            m_bottomResult.ShowResult(isLeftWin, true);
        }
    }

    public void SetCenterFamilyInfo(FamilyNameData familyInfo) 
    {
        m_cenrterInfo.ShowBox(true);
        m_cenrterInfo.ShowFamilyInfo(familyInfo);
    }

    /// <summary>
    /// Only indices 0, 1 and 2 do anything; any other index is ignored.
    /// </summary>
    private void ShowWatchBtn(int index, bool show) 
    {
        if (index == 0)
        {
            m_watchBtn0.SetActive(show);
        }else
            if (index == 1)
            {
                m_watchBtn1.SetActive(show);
            }
            else if (index == 2)
            {
                m_watchBtn2.SetActive(show);
            }
    }

    public void Destroy()
    {
        GameObject.Destroy(m_gameObject);
        // After this, Show would act on a null root, so the panel must be dropped.
        m_gameObject = null;
    }

    /// <summary>
    /// go is compared with the stored button objects, which is how the handler tells the three
    /// buttons apart.
    /// </summary>
    void OnWatchBtn(GameObject go)
    {
        if (go == m_watchBtn0)
        { 

        }
        else if(go == m_watchBtn1)
        {

        }
        else if (go == m_watchBtn2)
        {

        }

    }
}
