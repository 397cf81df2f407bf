/*
 * Extends the card head with speed and battle value labels, which are filled after the base card
 * data.
 */
using UnityEngine;

//普通卡牌头像、带有属性的ui, 继承基础头像ui
public class NormalCardHeadWithPropertyUI : NormalCardHeadUI
{
    private UILabel m_speed;
    private UILabel m_battleValue;

    public NormalCardHeadWithPropertyUI(GameObject boxGO) : base(boxGO)
    {
        m_speed = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Speed");
        m_battleValue = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_CardBattleValue");
    }

    public void SetData(NormalCardHeadWithPropertyData data, bool enableCollider = true)
    {
        if (data == null)
        {
            Hide();
            return;
        }

        // If NormalData is null, the base hides the box, but the speed and battle labels below are
        // still written.
        base.SetData(data.NormalData, enableCollider);

        m_speed.text = data.Speed;
        m_battleValue.text = data.BattleValue;
    }
}

//卡头带属性数据对象
public class NormalCardHeadWithPropertyData
{
    public NormalCardHeadData NormalData = new NormalCardHeadData();
    public string Speed;
    public string BattleValue;
}
