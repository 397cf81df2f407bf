/*
 * Plain record of one scene mine point: its effect, collider, mining spot, mineral type, index and
 * a flag.
 */
using static GameClient;
using UnityEngine;
public class MinePointInfo
{
    public GameObject m_particleGo;
    public GameObject m_boxCollider;
    public Transform m_playMinePos;
    public EMineralType m_mineraType;
    public int m_index;
    public bool m_isEnough;   
}
