/*
 * Singleton that keeps at most one skill tip on screen. ShowTips reuses the existing tip, or
 * creates one when there is none or its GameObject was destroyed, then fills it and places it
 * against the pressed object. HideTips destroys the tip. The shorter overloads use a zero offset
 * and BottomCenter alignment unless one is given.
 */
using UnityEngine;

public class CardTipsDialogSkillTipsMgr
{
    private static CardTipsDialogSkillTipsMgr instance;

    private CardTipsDialogSkillTipsMgr()
    {
    }

    public static CardTipsDialogSkillTipsMgr GetInstance()
    {
        if (instance == null)
        {
            instance = new CardTipsDialogSkillTipsMgr();
        }

        return instance;
    }

    private CardTipsDialogSkillTipsUI m_cardTipsDialogSkillTipsUi;

    public void ShowTips(CardTipsCardSkillData data, GameObject go)
    {
        ShowTips(data, go, Vector3.zero, ESkillTipsPosAlign.BottomCenter);
    }

    public void ShowTips(CardTipsCardSkillData data, GameObject go, ESkillTipsPosAlign align)
    {
        ShowTips(data, go, Vector3.zero, align);
    }


    public void ShowTips(CardTipsCardSkillData data, GameObject go, Vector3 offset, ESkillTipsPosAlign align)
    {
        if(m_cardTipsDialogSkillTipsUi == null || m_cardTipsDialogSkillTipsUi.gameObject == null)
        {
            m_cardTipsDialogSkillTipsUi = new CardTipsDialogSkillTipsUI();
        }
        m_cardTipsDialogSkillTipsUi.SetData(data);
        m_cardTipsDialogSkillTipsUi.SetPos(go, offset, align);
    }

    /// <summary>
    /// Dropping the reference makes the next ShowTips build a fresh tip.
    /// </summary>
    public void HideTips()
    {
        if (m_cardTipsDialogSkillTipsUi != null)
        {
            m_cardTipsDialogSkillTipsUi.Destroy();
        }
        m_cardTipsDialogSkillTipsUi = null;
    }
}
