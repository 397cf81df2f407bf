/*
 * Shows one pet attribute row (icon, name and value) in a cell built from the given prefab path
 * under a parent. It also defines the attribute record it reads. SetData formats the value through
 * GetValueStr and can put a plus sign in front.
 */
using UnityEngine;

public class PetBasePropertyItemUI : UIBase
{
    private UISprite Sprite_Property;
    private UILabel Label_PropertyName;
    private UILabel Label_PropertyValue;

    public PetBasePropertyItemUI (string prefabPath, GameObject parentGo) : base(prefabPath, parentGo)
    {
        Sprite_Property = TGCommonFunc.GetComponentByName<UISprite>(m_root, "Sprite_Property");
        Label_PropertyName = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_PropertyName");
        Label_PropertyValue = TGCommonFunc.GetComponentByName<UILabel>(m_root, "Label_PropertyValue");
    }

    public override void Destroy()
    {
        Sprite_Property = null;
        Label_PropertyName = null;
        Label_PropertyValue = null;

        base.Destroy();
    }

    /// <summary>
    /// A null record leaves the row unchanged.
    /// </summary>
    public void SetData(PetPropertyItemData data, bool showPlus)
    {
        if (data != null)
        {
            Sprite_Property.spriteName = data.icon;
            Label_PropertyName.text = data.name;
            Label_PropertyValue.text = showPlus ? ("+" + data.GetValueStr(data.value)) : data.GetValueStr(data.value);
        }
    }
}

public class PetPropertyItemData
{
    public int propIndex;
    public string icon;
    public string name;
    public double value;
    public double nextVaule;

    public PetPropertyItemData()
    {
    }

    /// <summary>
    /// Copies field by field, so copyData must not be null.
    /// </summary>
    public PetPropertyItemData(PetPropertyItemData copyData)
    {
        propIndex = copyData.propIndex;
        icon = copyData.icon;
        name = copyData.name;
        value = copyData.value;
        nextVaule = copyData.nextVaule;
    }

    /// <summary>
    /// Uses its parameter, not the field of the same name. It keeps two decimals only when the
    /// fractional part is at least 0.01: 12.5 gives "12.50", 12.004 gives "12", and 12.996 gives
    /// "13.00".
    /// </summary>
    public string GetValueStr(double value)
    {
        string valueStr;
        if (value - (int)value >= 0.01)
        {
            valueStr = value.ToString("f2");
        }
        else
        {
            valueStr = value.ToString("f0");
        }
        return valueStr;
    }
}
