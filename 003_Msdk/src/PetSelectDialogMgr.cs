/*
 * Single shared controller for choosing a pet to combine with a card. Show stores the card id and
 * slot, loads and sorts every pet, creates PetSelectDialogUI once and fills it. Selecting a row
 * sends petCombineCard with the card id, the chosen pet's pid and the slot. The show-sleeping
 * toggle flips a flag and refills the same list. The flag starts true and Destroy does not reset
 * it, so it carries over to the next Show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PetSelectDialogMgr : IPetSelectDialogCallback
{
    private static PetSelectDialogMgr m_instance;

    private List<PetItemData> m_petItemDataList;
    private PetSelectDialogUI m_dialogUi;
    private GameClient.EPetSlot m_slotId;
    private int m_cardId;

    private bool m_showSleeping;

    private PetSelectDialogMgr()
    {
        m_showSleeping = true;
    }

    void IPetSelectDialogCallback.OnBack()
    {
        Destroy();
    }

    void IPetSelectDialogCallback.OnSelect(int index)
    {
        int pid = -1;
        // index maps straight into the sorted list because PetSelectDialogUI gives each row its
        // list position even when rows are hidden. An out-of-range index leaves pid at -1 and
        // sends nothing.
        if (m_petItemDataList.Count > index)
        {
            pid = m_petItemDataList[index].pid;
        }

        if (pid != -1)
        {
            EldaRaCore.HandleGMCmd(string.Format("petCombineCard {0} {1} {2}", m_cardId, pid, (int)m_slotId));
        }
    }

    void IPetSelectDialogCallback.OnShowSleeping()
    {
        m_showSleeping = !m_showSleeping;

        // The list is not fetched again, so only the filter changes.
        m_dialogUi.SetData(m_petItemDataList, m_showSleeping);
    }

    public static PetSelectDialogMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PetSelectDialogMgr();
        }
        return m_instance;
    }

    public void Show(int cardId, GameClient.EPetSlot slotId)
    {
        m_cardId = cardId;
        m_slotId = slotId;
        m_petItemDataList = PetDataHelper.GetAllPetItemData();
        m_petItemDataList.Sort(PetDataHelper.PetItemDataComparison);

        if (m_dialogUi == null)
        {
            m_dialogUi = new PetSelectDialogUI(this);
        }
        m_dialogUi.SetData(m_petItemDataList, m_showSleeping);
    }

    public void Destroy()
    {
        if (m_dialogUi != null)
        {
            m_dialogUi.Destroy();
            m_dialogUi = null;
        }
        if (m_petItemDataList != null)
        {
            m_petItemDataList.Clear();
            m_petItemDataList = null;
        }
    }
}
