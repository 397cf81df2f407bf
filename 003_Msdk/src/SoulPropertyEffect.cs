/*
 * Shows a staggered list of property labels. Play fills pooled labels and hides them all. Update
 * then reveals one label every 0.2 s of accumulated time and restarts its tweens.
 * SoulPropertyEffectItem wraps one label object and its tweeners.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulPropertyEffect : MonoBehaviour 
{
    private const float m_interval = 0.2f;

    private List<SoulPropertyEffectItem> m_propertyLabels;
    private bool m_play;
    private int m_index;
    private int m_count;
    private float m_time;
    private float m_nextTime;

    void Start() 
    {

    }
    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }
    /// <summary>
    /// property and value are parallel, so value needs at least property.Count entries. Timing with
    /// 3 entries: labels appear on the first frames with elapsed time of at least 0.2, 0.4 and 0.6
    /// s. The tick at 0.8 s ends playback. At most one label is revealed per frame.
    /// </summary>
    public void Play(List<string> property, List<double> value)
    {
        m_play = true;
        m_index = -1;
        m_count = property.Count;
        m_time = 0;
        m_nextTime = m_time + m_interval;

        if (m_propertyLabels == null)
        {
            m_propertyLabels = new List<SoulPropertyEffectItem>();
        }
        if (m_propertyLabels.Count < property.Count)
        {
            for (int i = m_propertyLabels.Count, count = property.Count; i < count; i++)
            {
                GameObject item = PubMethod.GetInstanceGObyPath("PlayerSys/SoulPropertyEffectItem",gameObject);
                m_propertyLabels.Add(new SoulPropertyEffectItem(item));
            }
        }
        // Every pooled label is hidden, including spares left from a longer earlier call, which
        // are never revealed.
        for (int i = 0, count = m_propertyLabels.Count; i < count; i++)
        {
            m_propertyLabels[i].Show(false);
        }
        for (int i = 0, count = property.Count; i < count; i++)
        {
            m_propertyLabels[i].Refresh(property[i], value[i]);
        }
    }

    void Update()
    {
        if (m_play)
        {
            if (m_time >= m_nextTime)
            {
                m_nextTime += m_interval;
                m_index++;
                if (m_index < m_count)
                {
                    m_propertyLabels[m_index].Show(true);
                    m_propertyLabels[m_index].Play();
                }
                else
                {
                    m_play = false;
                }

            }
            m_time += Time.deltaTime;
        }
    }
}
public class SoulPropertyEffectItem
{
    private GameObject m_item;
    private UILabel m_label;
    private UITweener[] m_tweeners;


    public SoulPropertyEffectItem(GameObject item)
    {
        m_item = item;
        m_label = m_item.GetComponent<UILabel>();
        m_tweeners = m_item.GetComponents<UITweener>();
    }
    public void Refresh(string name,double value)
    {
        // "F" uses the culture's default decimal count (two under the invariant culture), giving
        // text like name+12.50.
        m_label.text = string.Format("{0}+{1}", name, value.ToString("F"));
    }
    public void Show(bool show)
    {
        m_item.SetActive(show);
    }
    /// <summary>
    /// Rewinds and replays every tweener on the object, so each reveal starts its animation from
    /// the beginning.
    /// </summary>
    public void Play()
    {
        for(int i = 0; i < m_tweeners.Length; i++)
        {
            m_tweeners[i].ResetToBeginning();
            m_tweeners[i].Play(true);
        }
    }
}
