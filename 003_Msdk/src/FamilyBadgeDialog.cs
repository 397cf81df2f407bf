/*
 * Keeps one shared badge picker. GetInstance creates a FamilyBadgeUI on the first call and keeps
 * that first badge-id callback even when later calls pass another one, and the other methods
 * forward to it. Destroy tears the UI down and clears the static instance, so the next GetInstance
 * builds a new one.
 */
using EVDEFEN.Data;
using System.Collections.Generic;
using System;
public class FamilyBadgeDialog
{
    static FamilyBadgeDialog m_instance;

    private FamilyBadgeUI m_badgeUI;

    public FamilyBadgeDialog(Action<int> badgeIDCall)
    {
        m_badgeUI = new FamilyBadgeUI(badgeIDCall);
    }

    public static FamilyBadgeDialog GetInstance(Action<int> badgeIDCall)
    {
        if (m_instance == null)
        {
            m_instance = new FamilyBadgeDialog(badgeIDCall);
        }
        return m_instance;
    }

    public void Destroy()
    {
        if (m_badgeUI != null)
        {
            m_badgeUI.Destroy();
            m_badgeUI = null;
        }
        if (m_instance != null)
        {
            m_instance = null;
        }
    }

    public void SetBadgeUIActive(bool active)
    {
        m_badgeUI.SetActive(active);
    }

    public void SetBadgeList(List<FamilySysBadgeData> badgeList)
    {
        m_badgeUI.SetBadgeList(badgeList);
    }
}
