/*
 * Queues reward runes and shows them one at a time in a rune info dialog. AddRewardRune only
 * appends. Show builds the dialog on demand, fills it from the first queued rune and removes that
 * rune. The dialog's close callback, Close, shows the next rune if any remain. Otherwise it hides
 * and immediately destroys the dialog, so the next Show rebuilds it.
 */
using UnityEngine;
using static GameClient;
using System.Collections.Generic;

public class RewardRuneDialog
{
    private const string m_dialogName = "DialogUISystemPrefab/RewardRuneDialog";
    private GameObject m_parent;
    private GameObject m_dialogGO;
    private RewardRuneDialogUI m_dialogUI;

    private List<RuneInst> m_rewardInstList;

    public RewardRuneDialog(GameObject parent)
    {
        m_parent = parent;
        m_rewardInstList = new List<RuneInst>();
    }

    /// <summary>
    /// False when the dialog has not been built yet, or has been destroyed after the last rune was
    /// closed.
    /// </summary>
    public bool IsShow
    {
        get
        {
            if (m_dialogGO == null)
            {
                return false;
            }
            return m_dialogGO.activeSelf;
        }
    }

    private void InitSysGO()
    {
        if (m_dialogGO == null)
        {
            m_dialogGO = PubMethod.GetInstanceGObyPath(m_dialogName, m_parent);
            m_dialogUI = new RewardRuneDialogUI(m_dialogGO, Close);
            // Created hidden; SetDialogInfo activates it once it has content.
            m_dialogUI.Hide();
        }
    }

    public void Show()
    {
        if (m_rewardInstList.Count > 0)
        {
            RuneInst runeInst = m_rewardInstList[0];
            // A null entry stops Show without being removed, so it stays at the head of the list.
            if (runeInst == null)
            {
                EldaRaCore.LogError("Debug  :RewardRuneDialog runeInst ==null");
                return;
            }
            InitSysGO();
            FuWenSysItemData itemData = new FuWenSysItemData(runeInst, false);

            string qualityName = string.Empty;
            string equipState = string.Empty;
            string fuWenName = FuWenSysDataMgr.GetRuneName(itemData, ref qualityName, ref equipState);
            List<FuWenPropData> suitProps = new List<FuWenPropData>();
            List<FuWenPropData> runeProps = FuWenSysDataMgr.GetFuWenProps(itemData, false, ref suitProps);
            m_dialogUI.SetDialogInfo(itemData, fuWenName, qualityName, equipState, runeProps, suitProps);
            // The rune is removed only after its details reach the dialog, so Close sees just the
            // runes still waiting.
            m_rewardInstList.RemoveAt(0);
        }
    }

    public void AddRewardRune(RuneInst runeInst)
    {
        m_rewardInstList.Add(runeInst);
    }

    private void Close()
    {
        if (m_rewardInstList.Count == 0)
        {
            m_dialogUI.Hide();
            GameObject.DestroyImmediate(m_dialogGO);
            m_dialogGO = null;
            m_dialogUI = null;
        }
        else
        {
            Show();
        }
    }
}
