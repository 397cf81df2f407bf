/*
 * Shows a rank-change popup through a lazily created singleton. Show builds the prefab under the
 * UI camera on first use and passes the reward count, new rank and previous rank to the UI, which
 * receives Destroy as its close callback.
 */
using System;
using UnityEngine;
/// <summary>
/// 排名变化提示
/// </summary>
public class RankNoUpDialog
{
    public static RankNoUpDialog m_instance = null;

    private RankNoUpDialogUI m_dialogUI = null;
    private GameObject m_dialogGO = null;

    public RankNoUpDialog()
    {
    }

    public static RankNoUpDialog GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new RankNoUpDialog();
        }

        return m_instance;
    }

    private void Init()
    {
        if (m_dialogGO == null)
        {
            m_dialogGO = PubMethod.GetInstanceGObyPath("PublicDialog/RankNoUpDialog", EldaRaCore.GetIntance().GetUICameraGO());
            m_dialogUI = new RankNoUpDialogUI(m_dialogGO, Destroy);
        }
    }

    public void Show(int rewardCount, int nowRankNo, int preRankNo)
    {
        Init();
        m_dialogUI.Show(rewardCount, nowRankNo, preRankNo);
    }

    private void Destroy()
    {
        // Frees the object and clears both fields, so the next Show runs Init again.
        UnityEngine.Object.DestroyImmediate(m_dialogGO);
        m_dialogGO = null;
        m_dialogUI = null;
    }
}
