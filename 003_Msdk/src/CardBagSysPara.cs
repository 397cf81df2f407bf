/*
 * Carries the settings for switching to the card bag subsystem: a platform id plus an optional
 * list of card ids that CheckIgnoreCard matches against.
 */
using UnityEngine;
using System.Collections.Generic;

using static GameClient;
using UI;

public class CardBagSysPara : ChangeSysPara
{
    List<int> m_cardIDList;

    public ESubSys m_switchSys;

    public bool m_forward;

    public int practicedPlantFormId;

    public CardBagSysPara(int _practicedPlantFormId, List<int> cardIDList = null)
        :base(true, ESubSys.ESubSys_CardBagSystem)
    {
        practicedPlantFormId = _practicedPlantFormId;

        m_cardIDList = cardIDList;
    }

    /// <summary>
    /// A null or empty list means no card is ignored. Otherwise, only the ids in the list return
    /// true.
    /// </summary>
    public bool CheckIgnoreCard(int cardID)
    {
        if (m_cardIDList == null || m_cardIDList.Count == 0)
            return false;

        return m_cardIDList.Contains(cardID);
    }
}
