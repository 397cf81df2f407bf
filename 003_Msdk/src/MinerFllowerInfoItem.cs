/*
 * Wraps one enemy squad slot as a card head view plus a dead marker. SetMemberInfo with null hides
 * the whole slot; otherwise it fills the head and shows the marker for a dead member, and the
 * getters let the owner match clicks to slots.
 */
using UnityEngine;
using Cross;

public class MinerFllowerInfoItem
{
    GameObject m_memberGo;
    GameObject m_dead;
    NormalCardHeadUI m_cardHead;

    public MinerFllowerInfoItem(GameObject go)
    {
        m_memberGo = go;
        m_cardHead = new NormalCardHeadUI(m_memberGo);
        m_dead = TGCommonFunc.GetGameObjectByName(m_memberGo, "Sprite_Dead");
    }

    public void SetMemberInfo(EnemySquadMemberData data)
    {
        m_memberGo.SetActive(data != null);
        if (null == data)
        {
            return;
        }
        m_cardHead.SetData(data.m_cardData, true);
        m_dead.SetActive(data.m_isDead);       
    }

    public GameObject GetBoxGo()
    {
        return m_memberGo;
    }

    public NormalCardHeadUI GetHeadUI()
    {
        return m_cardHead;
    }
}
