/*
 * Describes state effects as plain data, each tagged with a TGStateEffectType that its
 * constructors set. The concrete types can be built from values, copied from another instance, or
 * built from a '|'-separated string whose field 0 is not read here. Floats are parsed with the
 * invariant culture, so decimals use a dot. A missing field throws IndexOutOfRangeException, and a
 * malformed number throws FormatException.
 */
using UnityEngine;
using System.Globalization;

public abstract class StateEffectInfoBase
{
    /// <summary>
    /// Set by the constructor and carried over by the copy constructors, so each subclass keeps its
    /// own kind.
    /// </summary>
    public TGStateEffectType m_stateEffectType;

    public StateEffectInfoBase(TGStateEffectType stateEffectType)
    {
        m_stateEffectType = stateEffectType;
    }

    /// <summary>
    /// Copies only the type tag; each subclass copies its own fields.
    /// </summary>
    public StateEffectInfoBase(StateEffectInfoBase other)
    {
        m_stateEffectType = other.m_stateEffectType;
    }
}

[System.Serializable]
public class AnimatorEnableStateEffectInfo : StateEffectInfoBase
{
    public AnimatorEnableStateEffectInfo()
        : base(TGStateEffectType.AnimatorEnable)
    {

    }

    public AnimatorEnableStateEffectInfo(AnimatorEnableStateEffectInfo other)
        : base(other)
    {

    }

    /// <summary>
    /// The string is not read; only the type tag is set.
    /// </summary>
    public AnimatorEnableStateEffectInfo(string para)
        : base(TGStateEffectType.AnimatorEnable)
    {
        
    }
}

[System.Serializable]
public class IdleStateEffectInfo : StateEffectInfoBase
{
    public int m_idleState;

    public IdleStateEffectInfo(int idleState)
        : base(TGStateEffectType.IdleState)
    {
        m_idleState = idleState;
    }

    public IdleStateEffectInfo(IdleStateEffectInfo other)
        : base(other)
    {
        m_idleState = other.m_idleState;
    }

    public IdleStateEffectInfo(string para)
        : base(TGStateEffectType.IdleState)
    {
        // Field 1 holds the idle state number, so "x|2" gives 2. int.Parse here uses the current
        // culture.
        string[] paras = para.Split('|');
        m_idleState = int.Parse(paras[1]);
    }
}

[System.Serializable]
public class PrefabStateEffectInfo : StateEffectInfoBase
{
    public string m_prefabName;
    public Vector3 m_relativePos;
    public Vector3 m_rotation;
    public EffectAttachPoint m_bone;

    public PrefabStateEffectInfo(string prefabName, Vector3 relativePos, Vector3 rotation, EffectAttachPoint bone)
        : base(TGStateEffectType.Prefab)
    {
        m_prefabName = prefabName;
        m_relativePos = relativePos;
        m_rotation = rotation;
        m_bone = bone;
    }

    public PrefabStateEffectInfo(PrefabStateEffectInfo other)
        : base(other)
    {
        m_prefabName = other.m_prefabName;
        m_relativePos = other.m_relativePos;
        m_rotation = other.m_rotation;
        m_bone = other.m_bone;
    }

    /// <summary>
    /// Field layout: 1 is the prefab name, 2 the bone name, 3 to 5 the relative position and 6 to 8
    /// the rotation, so at least nine fields are needed.
    /// </summary>
    public PrefabStateEffectInfo(string para)
        : base(TGStateEffectType.Prefab)
    {
        char[] delimiterChars = { '|' };
        string[] words = para.Split(delimiterChars);

        m_prefabName = words[1];
        // Enum.Parse matches the bone by member name or number and throws ArgumentException if
        // nothing matches.
        m_bone = (EffectAttachPoint)System.Enum.Parse(typeof(EffectAttachPoint), words[2]);
        
        float x = float.Parse(words[3], CultureInfo.InvariantCulture);
        float y = float.Parse(words[4], CultureInfo.InvariantCulture);
        float z = float.Parse(words[5], CultureInfo.InvariantCulture);
        m_relativePos = new Vector3(x, y, z);

        // For example, fields 6 to 8 of 0, 90 and 0 give rotation (0, 90, 0).
        x = float.Parse(words[6], CultureInfo.InvariantCulture);
        y = float.Parse(words[7], CultureInfo.InvariantCulture);
        z = float.Parse(words[8], CultureInfo.InvariantCulture);
        m_rotation = new  Vector3(x,y,z);
    }
}

[System.Serializable]
public class ColorStateEffectInfo : StateEffectInfoBase
{
    public string m_propertyName;
    public Color m_color;

    public ColorStateEffectInfo(string propertyName, Color color) : base(TGStateEffectType.ColorChange)
    {
        m_propertyName = propertyName;
        m_color = color;
    }

    public ColorStateEffectInfo(ColorStateEffectInfo other)
        : base(other)
    {
        m_propertyName = other.m_propertyName;
        m_color = other.m_color;
    }

    /// <summary>
    /// Field layout: 1 is the property name and 2 to 4 are red, green and blue. Alpha is always 1
    /// because the three-argument Color constructor is used.
    /// </summary>
    public ColorStateEffectInfo(string para)
        : base(TGStateEffectType.ColorChange)
    {
        char[] delimiterChars = { '|' };
        string[] words = para.Split(delimiterChars);

        m_propertyName = words[1];

        float r = float.Parse(words[2], CultureInfo.InvariantCulture);
        float g = float.Parse(words[3], CultureInfo.InvariantCulture);
        float b = float.Parse(words[4], CultureInfo.InvariantCulture);
        m_color = new Color(r, g, b);

    }
}
