/*
 * Extends the standard player head with a team-number label, which is filled after the base class
 * has shown the shared head data.
 */
using UnityEngine;

public class FamilyBattlePlayerHeadUI : NormalPlayerHeadUI
{
    UILabel m_teamLabel;
    public FamilyBattlePlayerHeadUI(GameObject gameObject) : base(gameObject)
    {
        m_teamLabel = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_TeamNo");
    }

    public void Show(FamilyBattlePlayerHeadData headData)
    {
        base.Show(headData);
        m_teamLabel.text = headData.TeamNo;
    }
}

public class FamilyBattlePlayerHeadData : NormalPlayerHeadData
{
    public string TeamNo;
}
