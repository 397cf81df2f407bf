/*
 * Shows a one-shot target-selection particle effect at a world position. The effect is created
 * lazily from a prefab, and the same instance is reused on each Play.
 */
using UnityEngine;

public class AttackTargetEffectMgr {

	private GameObject m_targetFx;
	private ParticleSystem[] m_particleArray;
	
	public AttackTargetEffectMgr(){
	}

	public void Init ()
	{
		if (m_targetFx == null) {
			m_targetFx = PubMethod.GetInstanceGObyPath ("BattleParticle/FX_Out_Select");

			if (m_targetFx != null) {
				m_particleArray = m_targetFx.GetComponentsInChildren<ParticleSystem> ();
				m_targetFx.SetActive (false);
			}
		}
	}

	public void Play (Vector3 pos)
	{	
		// Init instantiates only on the first call, and later calls reuse the cached object.
		Init ();
		m_targetFx.SetActive (true);
		m_targetFx.transform.position = pos;
		if (m_particleArray != null) {
			for(int i=0; i<m_particleArray.Length; i++){
				// Looping is forced off so that each Play runs the particles once.
				m_particleArray[i].loop = false;
				m_particleArray[i].Play();
			}
		}
	}

	public void Destroy ()
	{
        GameObject.Destroy(m_targetFx);
		m_particleArray = null;
	}
}
