/*
 * Creates one stat row from the CardTipsCardProp prefab under a parent and fills its icon, name
 * and value from a CardTipsCardPropData. Destroy frees the row.
 */
using UnityEngine;

public class CardTipsCardPropUI
{
    private GameObject m_gameObject;
    private UISprite Sprite_PropIcon;
    private UILabel Label_PropName;
    private UILabel Label_PropValue;
    
    public CardTipsCardPropUI(GameObject parent)
    {
        // CardTipsDialogMgr must have loaded its prefabs first, because the prefab is read from
        // its prefabGoDict.
        m_gameObject = PubMethod.GetInstanceGobyPrefab(CardTipsDialogMgr.GetInstance().prefabGoDict["CardTipsDialog/CardTipsCardProp"] as GameObject, parent);

        Sprite_PropIcon = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "Sprite_PropIcon");
        Label_PropName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_PropName");
        Label_PropValue = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "Label_PropValue");
    }

    public void SetData(CardTipsCardPropData data)
    {
        // A null data leaves the row as it was.
        if (data != null)
        {
            Sprite_PropIcon.spriteName = data.propIcon;
            Label_PropName.text = data.propName;
            Label_PropValue.text = data.propValue.ToString();
        }
    }

    /// <summary>
    /// Clears the widget fields and destroys the row; a second call only clears the fields again.
    /// </summary>
    public void Destroy()
    {
        Sprite_PropIcon = null;
        Label_PropName = null;
        Label_PropValue = null;

        if (m_gameObject != null)
        {
            Object.Destroy(m_gameObject);
            m_gameObject = null;
        }
    }
}
