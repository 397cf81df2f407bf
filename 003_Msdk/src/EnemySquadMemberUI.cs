/*
 * Wraps one enemy squad slot: a card head, a dead marker and a health bar instanced from a prefab
 * under the given parent, filled by SetData and hidden until then. If the resource manager or the
 * prefab is missing, m_root stays null, SetData and Hide do nothing, and GetBoxGO returns null.
 */
using UnityEngine;
using TG;

public class EnemySquadMemberUI
{
    private GameObject m_root = null;

    private NormalCardHeadUI m_cardHead = null;

    private GameObject m_dead = null;

    private UISlider m_healthPercent = null;

	public EnemySquadMemberUI(GameObject parent, float scale = 0.9f)
    {
        GameResourceMgr resMgr = EldaRaCore.GetIntance().GetResourceMgr();
        if (resMgr == null) return;
        GameObject prefab = resMgr.GetResourceByPath<GameObject>("ExpeditionSys/EnemySquadMember");
       
        if (prefab != null)
        {
            // The scale is set on the loaded prefab before instancing so the new instance starts
            // at that scale. The default is 0.9.
            prefab.transform.localScale = Vector3.one * scale;
            m_root = PubMethod.GetInstanceGobyPrefab(prefab, parent);

            m_cardHead = new NormalCardHeadUI(m_root);
            m_dead = TGCommonFunc.GetGameObjectByName(m_root, "IsDead");
            m_healthPercent = TGCommonFunc.GetComponentByName<UISlider>(m_root, "HealthPercent");

            Hide();
        }
    }

    public void Destroy()
    {
		m_dead = null;
		m_healthPercent = null;

        if (m_cardHead != null)
        {
            m_cardHead.Destory();
            m_cardHead = null;
        }

        if (m_root != null)
        {
            GameObject.Destroy(m_root);
            m_root = null;
        }
    }

    //设置数据
    public void SetData(EnemySquadMemberData heroInfo)
    {
		if (m_root != null)
		{
			m_cardHead.SetData(heroInfo.m_cardData, true);
			m_dead.SetActive(heroInfo.m_isDead);
	        // The health bar shows only for a living member whose health is above 0. For example,
	        // 0.4 while alive shows a 40% bar, while a dead member shows only the dead marker.
	        m_healthPercent.gameObject.SetActive(!heroInfo.m_isDead && heroInfo.m_healthPercent > 0);
			m_healthPercent.value = heroInfo.m_healthPercent;
			m_root.SetActive(true);
		}
    }

    public GameObject GetBoxGO()
    {
        return m_root;
    }

    public NormalCardHeadUI GetHeadUI()
    {
        return this.m_cardHead;
    }
    public void Hide()
    {
        if (m_root != null)
            m_root.SetActive(false);
    }

}
