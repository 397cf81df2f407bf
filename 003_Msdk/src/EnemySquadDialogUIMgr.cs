/*
 * Lazily created singleton holding at most one enemy squad dialog. ShowDialog creates the dialog
 * and calls ShowTips only on first use, then passes the data and action on every call. Destory
 * drops the dialog, so the next ShowDialog builds a new one.
 */
using static GameClient;
using UnityEngine;

public class EnemySquadDialogUIMgr
{
    private static EnemySquadDialogUIMgr m_instance;

    private EnemySquadDialogUI m_enemySquadDialogUI;

    private EnemySquadDialogUIMgr()
    {
    }

    public static EnemySquadDialogUIMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new EnemySquadDialogUIMgr();
        }
        return m_instance;
    }

    public void ShowDialog(EnemySquadDialogData data,System.Action action)
    {
        if (m_enemySquadDialogUI == null)
        {
            m_enemySquadDialogUI = new EnemySquadDialogUI();
            m_enemySquadDialogUI.ShowTips();
        }
        m_enemySquadDialogUI.SetData(data,action);        
    }

    public void HideUI()
    {
        // Needs an earlier ShowDialog, because the dialog is created only there.
        m_enemySquadDialogUI.Hide();
    }

    public void Destory()
    {
        if (m_enemySquadDialogUI != null)
        {
            m_enemySquadDialogUI.Destory();
            m_enemySquadDialogUI = null;
        }
    }
}
