/*
 * Wraps one formation slot, made of a card head, an attack-speed label and an add marker, and
 * fills it from a slot data object whose card-head data is created up front.
 */
using UnityEngine;

public class FamilyBattleFormationSlotBox
{
    GameObject m_gameObejct;
    UILabel m_attackSpeed;
    GameObject m_addGO;

    NormalCardHeadUI m_cardHead;

    public FamilyBattleFormationSlotBox(GameObject gameObject)
    {
        m_gameObejct = gameObject;
        m_attackSpeed = TGCommonFunc.GetComponentByName<UILabel>(m_gameObejct, "Label_Speed");
        m_addGO = TGCommonFunc.GetGameObjectByName(m_gameObejct, "Sprite_Add");
        GameObject cardHeadGo = TGCommonFunc.GetGameObjectByName(m_gameObejct, "NormalCardHead");
        m_cardHead = new NormalCardHeadUI(cardHeadGo);
    }

    public void SetActive(bool active)
    {
        m_gameObejct.SetActive(active);
    }

    public void SetAddActive(bool active)
    {
        m_addGO.SetActive(active);
    }

    public void ShowCard(FamilyBattleFormationSlotData cardData)
    {
        m_cardHead.SetData(cardData.CardHead);
        m_attackSpeed.text = cardData.Speed;
    }

    /// <summary>
    /// Only the card head is hidden, so the speed label keeps its last text.
    /// </summary>
    public void HideCard()
    {
        m_cardHead.Hide();
    }
}

public class FamilyBattleFormationSlotData
{
    /// <summary>
    /// Created with the object, so callers can fill its fields directly.
    /// </summary>
    public NormalCardHeadData CardHead = new NormalCardHeadData();
    public string Speed;
}
