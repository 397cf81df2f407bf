/*
 * Shows a stepped bar, in the editor and in play, by keeping active only a leading share of the
 * Forground object's transforms in proportion to value.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SlideBarSimp : MonoBehaviour {
    public GameObject Forground;
    private Transform[] m_bars;
    private int numberOfSteps;

    private float m_oldvalue = 1;

    [Range(0, 1)]
    public float value = 1;
	
	void Start () {
        // The array includes inactive children and Forground's own transform as well.
        m_bars = Forground.GetComponentsInChildren<Transform>(true);
        numberOfSteps = m_bars.Length;
    }
	
	
	void Update () {
        // Work runs only when value changes from the last one applied. With 8 transforms and value
        // 0.5, indices 4 to 7 are turned off.
        if(m_oldvalue!=value)
        {
            for(int i =0;i<numberOfSteps;i++)
            {
                m_bars[i].gameObject.SetActive(true);
                if(i>=value*numberOfSteps)
                {
                    m_bars[i].gameObject.SetActive(false);
                }
            }
            m_oldvalue = value;
        }
	}
}
