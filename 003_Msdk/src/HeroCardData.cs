/*
 * Holds display state for one hero card: its slot, head data, battle and death flags, and health
 * fraction.
 */
using UnityEngine;
using static GameClient;
using ProtoTable;
public class HeroCardData
{
    public CardSlot m_cardSlot;
    public NormalCardHeadData m_data = new NormalCardHeadData();
    public bool m_onBattle = false;
    public bool m_isDead = false;
    public float m_healthPercent = 0.0f;
}
