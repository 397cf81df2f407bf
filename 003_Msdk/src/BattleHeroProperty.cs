/*
 * Holds a hero's numeric properties, keyed by BattleHeroPropertyType name. Every type from angry_
 * up to, but not including, shield_max starts at 0. The copy constructor builds a separate
 * dictionary with the same entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleHeroProperty
{
    public Dictionary<string, double> m_propertys;
    public BattleHeroProperty()
    {
        m_propertys = new Dictionary<string, double>();
        for (BattleHeroPropertyType index = BattleHeroPropertyType.angry_; index < BattleHeroPropertyType.shield_max; index++)
        {
            m_propertys[index.ToString()] = 0;
        }
    }
    public BattleHeroProperty(BattleHeroProperty property) 
    {
        m_propertys = new Dictionary<string, double>(property.m_propertys);
    }
}
