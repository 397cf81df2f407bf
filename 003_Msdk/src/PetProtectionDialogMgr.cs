/*
 * Single shared controller for the protection dialog. Show stores the slot, creates the
 * PetProtectionDialogUI once and fills it with the pet found by pid. The UI reports button taps
 * back through the IPetProtectionDialogCallback methods. Take-off sends a petUncombineCard command
 * with the stored pet's protectCardId and the slot. Change passes both to PetSelectDialogMgr and
 * closes this dialog.
 */
using UnityEngine;

public class PetProtectionDialogMgr : IPetProtectionDialogCallback
{
    private static PetProtectionDialogMgr m_instance;

    private PetProtectionDialogUI m_petProtectionDialogUI;

    private PetItemData m_petItemData;
    private GameClient.EPetSlot m_slotId;

    private PetProtectionDialogMgr() { }

    void IPetProtectionDialogCallback.OnBack()
    {
        Destroy();
    }

    void IPetProtectionDialogCallback.OnTakeOff()
    {
        // m_petItemData is null after a failed pid lookup or after Destroy, and in that case these
        // taps do nothing.
        if (m_petItemData != null)
        {
            EldaRaCore.HandleGMCmd(string.Format("petUncombineCard {0} {1}", m_petItemData.protectCardId, (int)m_slotId));
        }
    }

    void IPetProtectionDialogCallback.OnChange()
    {
        if (m_petItemData != null)
        {
            PetSelectDialogMgr.GetInstance().Show(m_petItemData.protectCardId, m_slotId);
            // Destroy must run after Show, because Destroy clears m_petItemData and Show reads it.
            Destroy();
        }
    }

    public static PetProtectionDialogMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PetProtectionDialogMgr();
        }
        return m_instance;
    }

    public void Show(int pid, GameClient.EPetSlot slotId)
    {
        m_slotId = slotId;
        if (m_petProtectionDialogUI == null)
        {
            m_petProtectionDialogUI = new PetProtectionDialogUI(this);
        }
        // On a failed lookup the UI still exists but is not refilled.
        m_petItemData = PetDataHelper.GetPetItemDataByPid(pid);
        if (m_petItemData != null)
        {
            m_petProtectionDialogUI.SetData(m_petItemData);
        }
    }

    public void Destroy()
    {
        if (m_petProtectionDialogUI != null)
        {
            m_petProtectionDialogUI.Destroy();
            m_petProtectionDialogUI = null;
        }
        m_petItemData = null;
    }
}
