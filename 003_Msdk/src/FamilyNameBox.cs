/*
 * Fills one family-name row: it shows the row, toggles its background and writes the family name
 * and count text from FamilyNameData.
 */
using UnityEngine;

public class FamilyNameBox
{
    private GameObject m_gameObject;

    private GameObject m_bgGO;

    private UILabel m_familyName;

    private UILabel m_signCount;

    public FamilyNameBox(GameObject gameObject)
    {
        m_gameObject = gameObject;
        m_bgGO = TGCommonFunc.GetGameObjectByName(m_gameObject, "Sprite_Bg");
        m_familyName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_FamilyName");
        m_signCount = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_Count");
    }

    public void Show(FamilyNameData nameData ,bool showBg) 
    {
        m_gameObject.SetActive(true);
        // The caller decides the background; FamilyListScrollView turns it on for even rows only.
        m_bgGO.SetActive(showBg);
        m_familyName.text = nameData.FamilyName;
        m_signCount.text = nameData.Count;
    }

    public void Hide()
    {
        m_gameObject.SetActive(false);
    }
}
