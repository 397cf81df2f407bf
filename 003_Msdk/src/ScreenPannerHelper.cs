using UnityEngine;

/// <summary>
/// Scrolls a shader time value on this object's particle material, restarting from zero each time
/// the object is enabled.
/// </summary>
public class ScreenPannerHelper : MonoBehaviour {
	Material m_material;
	float m_time;
	// Use this for initialization
	void Start () {
		ParticleSystem ps = gameObject.GetComponent<ParticleSystem>();
		Reset();
		if(ps != null){
			// Takes the renderer's own material instance, so other renderers sharing the asset are
			// not scrolled.
			m_material = ps.renderer.material;
			if(m_material != null){
				m_material.SetFloat("_UntiyTime", m_time);
			}
		}
	}
	// OnEnable is called just after the object is enabled.

	void OnEnable () {
		Reset();
	}

	// Update is called once per frame
	void Update () {
		if(m_material != null){
			m_material.SetFloat("_UntiyTime", m_time);
			// The value rises by one every 20 seconds. It is sent before the increment, so the
			// first frame always sends 0.
			m_time += Time.deltaTime/20f;
		}
	}

	public void Reset(){
		m_time = 0;
	}
}
