/*
 * Wraps a rank-change dialog object that already exists. The constructor looks up its labels, a
 * box and a close button by child name once. Show fills them with the current rank, the previous
 * rank and the reward count, then activates the root. The close button calls the caller's callback
 * instead of hiding the dialog itself.
 */
using System;
using UnityEngine;

public class RankNoUpDialogUI
{
    GameObject m_dialogGO = null;
    UILabel m_moneyCount = null;
    UISpriteLabel m_nowRankNo = null;
    UISpriteLabel m_preRankNo = null;
    UILabel m_upCount = null;
    Transform m_upBox = null;
    System.Action m_closeCall = null;

    public RankNoUpDialogUI(GameObject dialogGo, System.Action closeCall)
    {
        m_dialogGO = dialogGo;
        m_closeCall = closeCall;

        GameObject bgBtn = TGCommonFunc.GetGameObjectByName(m_dialogGO, "Btn_CloseBg");
        TGCommonFunc.AddBtnMsg(bgBtn, OnClose);

        m_moneyCount = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_Count");
        m_nowRankNo = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_dialogGO, "NowRankNo");
        m_preRankNo = TGCommonFunc.GetComponentByName<UISpriteLabel>(m_dialogGO, "PreRankNo");
        m_upCount = TGCommonFunc.GetComponentByName<UILabel>(m_dialogGO, "Label_UpCount");
        m_upBox = TGCommonFunc.GetComponentByName<UnityEngine.Transform>(m_dialogGO, "UpBox");
    }

    public void Show(int rewardCount, int nowRankNo, int preRankNo)
    {
        m_nowRankNo.text = nowRankNo.ToString();
        m_preRankNo.text = preRankNo.ToString();
        // The difference is absolute, so a move from rank 12 to 5 and a move from 5 to 12 both
        // show "7)".
        m_upCount.text = Math.Abs(nowRankNo - preRankNo) + ")";

        // Moves the box right by the rendered width of the current-rank digits so that it sits
        // after them.
        m_upBox.localPosition = new Vector3(m_upBox.localPosition.x + m_nowRankNo.GetTotalSpriteWidth(),
            m_upBox.localPosition.y, m_upBox.localPosition.z);

        m_moneyCount.text = rewardCount.ToString();

        m_dialogGO.SetActive(true);
    }

    public void Hide()
    {
        m_dialogGO.SetActive(false);
    }

    /// <summary>
    /// Does nothing when no close callback was given, so the dialog stays active until the owner
    /// calls Hide.
    /// </summary>
    void OnClose(GameObject btnGO)
    {
        if (m_closeCall != null)
            m_closeCall();
    }
}
