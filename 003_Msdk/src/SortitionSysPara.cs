/*
 * Change-system parameter that targets the sortition subsystem ID.
 */
using UnityEngine;

public class SortitionSysPara : ChangeSysPara
{
    public SortitionSysPara() : base((ESubSys)GameClient.SubSystemID.ESUBSYS_SORTITION_SYSTEM)
    {
        
    }
}
