/*
 * Holds a singleton that creates one RestraintDialogUI on the first show and re-enables it on
 * later shows. Destroy tears the UI down and clears the singleton, so the next GetInstance starts
 * fresh.
 */
using System;
public class RestraintDialogMgr
{
    private static RestraintDialogMgr m_instance;
    RestraintDialogUI m_restraintDialogUI;

    private RestraintDialogMgr() { }

    public static RestraintDialogMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new RestraintDialogMgr();
        }

        return m_instance;
    }

    public void ShowRestraintDialog(Action HideCall)
    {
        if(m_restraintDialogUI == null)
        {
            // HideCall is captured only when the UI is first built, so callbacks passed on later
            // calls are not used.
            m_restraintDialogUI = new RestraintDialogUI(HideCall);
        }

        m_restraintDialogUI.Enable(true);
    }

    public void Destroy()
    {
        if (m_restraintDialogUI != null)
        {
            m_restraintDialogUI.Destroy();
            m_restraintDialogUI = null;
        }

        m_instance = null;
    }
}
