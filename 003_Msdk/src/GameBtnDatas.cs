/*
 * Holds one input event as a direction plus a button type; ClearProperties resets both to their
 * MAX sentinels, and the copy members copy another instance field by field.
 */
using UnityEngine;


public class GameBtnDatas 
{
    public AbsDir  m_dir;
    public BtnType m_btnType;

    public GameBtnDatas()
    {
        ClearProperties();
    }

    public GameBtnDatas( GameBtnDatas otherDatas )
    {
        SetGameBtnDatas( otherDatas );
    }

    public void SetGameBtnDatas( GameBtnDatas otherDatas )
    {
        m_dir = otherDatas.m_dir;
        m_btnType = otherDatas.m_btnType;
    }

    public void ClearProperties()
    {
        m_dir       = AbsDir.MAX;
        m_btnType   = BtnType.TypeMax;
    }
}
