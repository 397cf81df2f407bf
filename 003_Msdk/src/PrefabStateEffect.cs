/*
 * Shows a prefab from the shared factory attached to a hero bone, falling back to the hero's root
 * transform when the bone has no attach point. It hands the prefab back to the factory when the
 * effect ends.
 */
using UnityEngine;

public class PrefabStateEffect : StateEffectBase {
	private PrefabStateEffectInfo m_info;
	private PrefabEffectFactory   m_prefabEffectFactory;
	private GameObject            m_gameObject;
	
	public PrefabStateEffect (BattleHeroEntity hero, StateEffectInfoBase info, PrefabEffectFactory prefabEffectFactory) 
		: base(TGStateEffectType.Prefab, hero) {
		m_info = new PrefabStateEffectInfo((PrefabStateEffectInfo)info);
		m_prefabEffectFactory = prefabEffectFactory;
	}

	/// <summary>
	/// Hides by shrinking to zero scale, so the object stays active; showing sets scale to one, not
	/// to any earlier scale.
	/// </summary>
	public void Appear(bool appear) {
		if (m_gameObject != null) {
			m_gameObject.transform.localScale = appear ? Vector3.one : Vector3.zero;
		}
	}

	public void Replay() {
		if (m_gameObject != null) {
			// Deactivating and reactivating makes the object's components run their disable and
			// enable logic again.
			m_gameObject.SetActive (false);
			m_gameObject.SetActive (true);
		}
	}
	
	public override void StartEffect () {
		var parent = m_hero.GetEffectAttachPoint(m_info.m_bone);
        if (parent == null)
        {
            parent = m_hero.GetGameObject().transform;
        }
		
		m_gameObject = m_prefabEffectFactory.GetPrefabEffect (m_info.m_prefabName);
		
		if (m_gameObject != null) {
			m_gameObject.transform.parent 		 = parent;

			m_gameObject.transform.localPosition = m_info.m_relativePos;
			m_gameObject.transform.localRotation = Quaternion.Euler (m_info.m_rotation);
		}
	}
	
	public override void EndEffect () {
		if (m_gameObject != null) {
            m_prefabEffectFactory.DestroyPrefabEffect(m_gameObject);
		}
		m_gameObject = null;
	}
}
