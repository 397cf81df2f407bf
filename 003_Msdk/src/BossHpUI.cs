/*
 * Drives a layered boss health bar: total HP is split into colored sections, and a green slider
 * with a trailing gray slider shows progress inside the current section. InitData builds the
 * sections and places the bar. SetHeroHp and SetDamage record a new target and a fixed per-frame
 * step. Update, called every frame, moves the displayed HP toward the target, changes section when
 * it leaves the current one, and refreshes both sliders, the colors, the layer beneath and the
 * layer-count label. The displayed value m_curHp, the start m_preHp and the goal m_targetHp are
 * shared across these calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class BossHpUI
{
    const int HP_SLICE = 10;
    /// <summary>
    /// Multiplier for the section count and also the minimum number of sections.
    /// </summary>
    const int HP_ONCEADD = 1;
    private GameObject m_gameObject;
    private UISlider m_bossHpSlider;
    private UISprite m_hpColor;
    private UISlider m_bossHpGraySlider;
    private UILabel m_bossHpNum;
    private UILabel m_bossName;
    private UISprite m_bossIcon;
    private UISprite m_hpNext;
    private GameObject m_hpNextGO;
    private Animation m_hpAnimation;
    private int m_curHp = 0;
    private int m_preHp = 0;
    /// <summary>
    /// HP moved per Update; positive while HP falls, negative while it rises, 0 when idle.
    /// </summary>
    private int m_graySpeed = 0;
    private int m_totalHp = 0;
    private int m_targetHp = 0;
    private List<BattleBossHpSection> m_hpColorSections = new List<BattleBossHpSection>();
    /// <summary>
    /// Sprite names for middle sections, rotated on each use and never reset, so their colors
    /// continue from wherever earlier InitData or Update calls left the rotation.
    /// </summary>
    private Queue<string> m_hpColors; 
    private int m_curSection;
    private float m_perSectionHp;

    public BossHpUI(GameObject gameObject)
    {
        m_gameObject = gameObject;
        m_bossHpSlider = TGCommonFunc.GetComponentByName<UISlider>(m_gameObject, "BossHpGreen");
        m_hpColor = TGCommonFunc.GetComponentByName<UISprite>(m_bossHpSlider.gameObject, "Foreground");
        m_bossHpGraySlider = TGCommonFunc.GetComponentByName<UISlider>(m_gameObject, "BossHpGray");
        m_bossHpNum = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "HPLabel");
        m_bossName = TGCommonFunc.GetComponentByName<UILabel>(m_gameObject, "NameLabel");
        m_bossIcon = TGCommonFunc.GetComponentByName<UISprite>(m_gameObject, "BossIcon");
        m_hpNext = TGCommonFunc.GetComponentByName<UISprite>(m_bossHpSlider.gameObject, "Mid");
        m_hpNextGO = m_hpNext.gameObject;
        m_hpAnimation = TGCommonFunc.GetComponentByName<Animation>(m_gameObject, "BossHP");
        m_hpColors = new Queue<string>();
        m_hpColors.Enqueue("progress3_2");
        m_hpColors.Enqueue("progress3_3");
        m_hpColors.Enqueue("progress3_4");
    }

    public void InitData(int totalHP, int curHp,int level)
    {
        m_preHp = m_curHp = m_totalHp = totalHP;
        m_targetHp = totalHP;
        m_graySpeed = 0;
        m_hpColorSections.Clear();
        // Example: level 29 gives (int)(30 / 10f) = 3 sections; level 5 gives (int)0.6 = 0, which
        // the check below raises to 1.
        var sectionAmount = (int)((level +1)/ 10f) * HP_ONCEADD;
        if(sectionAmount == 0)
        {
            sectionAmount = HP_ONCEADD;
        }
        m_perSectionHp = totalHP/(float)sectionAmount;
        float min = 0;
        for(int i=0;i< sectionAmount;i++)
        {
            string color = string.Empty;
            // With 3000 HP in 3 sections: [0,1000] gets progress3_5, [1000,2000] the next rotated
            // color, and [2000,3000] gets progress3_1.
            float max = Mathf.Min(min + m_perSectionHp, totalHP);
            if (i == 0)
            {
                color = "progress3_5";
            }
            else if(i == sectionAmount -1)
            {
                color = "progress3_1";
                // The top section is forced to end exactly at totalHP so that float sums cannot
                // leave it short.
                max = totalHP;
            }
            else
            {
                color = m_hpColors.Dequeue();
                m_hpColors.Enqueue(color);
            }
            var section = new BattleBossHpSection(max, min, color);
            m_hpColorSections.Add(section);
            min = max;
        }     

        // Default is the top section; the loop picks the section whose range holds curHp, where
        // the lower bound is exclusive, so 1000 lies in [0,1000], not [1000,2000].
        m_curSection = sectionAmount -1;
        for (int i = 0; i < m_hpColorSections.Count; i++)
        {
            if (curHp > m_hpColorSections[i].m_minHp && curHp <= m_hpColorSections[i].m_maxHp)
            {
                m_curSection = i;
                m_preHp = m_curHp = curHp;
                m_targetHp = curHp;
            }
        }
        // The displayed HP already equals curHp when a section was found, so this only animates
        // when curHp lay in no section, for example 0, where the bar slides down from full.
        SetHeroHp(curHp, totalHP);
    }

    public void Show(bool show)
    {
       m_gameObject.SetActive(show);
    }

    // set hero hp progress bar
    public void SetHeroHp(int curHP, int totalHP)
    {
        // Reacts only to a changed target or total. Example: target 1000 to 600 with deltaTime
        // 0.016 gives a step of 400 × 0.05 = 20 per Update; the frame time is sampled once here,
        // so the step stays fixed until the next change.
        if (m_targetHp != curHP || m_totalHp != totalHP)
        {
            m_preHp = m_targetHp;
            m_totalHp = totalHP;
            m_targetHp = curHP;
            // Truncation to int is kept to at least one point per frame, so small gaps still
            // slide.
            m_graySpeed = (int)((m_preHp - m_targetHp) * Mathf.Max(Time.deltaTime, 0.05f));
            if (m_graySpeed == 0 && m_preHp != m_targetHp) m_graySpeed = m_preHp > m_targetHp ? 1 : -1;
            PlayAnim();
        }
    }

    //直接设置伤害值
    public void SetDamage(int damage)
    {
        // Damage is taken from the last target, not from the HP currently displayed, so quick hits
        // add up even while the bar is still sliding.
        SetHeroHp(m_targetHp - damage, m_totalHp);
    }

    public void SetNameAndIcon(string name,UIAtlas atlas,string spriteName)
    {
        m_bossName.text = name;
        m_bossIcon.atlas = atlas;
        m_bossIcon.spriteName = spriteName;
    }

    void PlayAnim()
    {
        if (m_hpAnimation != null)
        {
            m_hpAnimation.Play();
        }
    }

    void SetBossHp(float gray, float normal)
    {
        m_bossHpGraySlider.value = gray;
        m_bossHpSlider.value = normal;
    }

    public void Update(double time)
    {
        // Once the section index drops below 0, Update no longer changes anything.
        if (0 <= m_curSection && m_curSection < m_hpColorSections.Count)
        {
            // The first clamp stops the step from overshooting the target in either direction; the
            // second keeps the value within 0 to totalHP.
            m_curHp = Mathf.Clamp(m_curHp - m_graySpeed, Mathf.Min(m_preHp, m_targetHp), Mathf.Max(m_preHp, m_targetHp));
            m_curHp = Mathf.Clamp(m_curHp, 0, m_totalHp);
            BattleBossHpSection section = m_hpColorSections[m_hpColorSections.Count -1];
            if (m_curSection < m_hpColorSections.Count)
            {
                section = m_hpColorSections[m_curSection];
            }
           
            BattleBossHpSection nextSection = null;
            // Falling below the section moves one layer down; for that frame the gray slider is
            // full and the green one empty.
            if (m_curHp < section.m_minHp)
            {
                m_curSection--;
                if (m_curSection >= 0)
                {
                    section = m_hpColorSections[m_curSection];
                }
                SetBossHp(1, 0);
            }
            else if (m_curHp > section.m_maxHp)
            {
                // Rising above the section moves one layer up; both sliders are empty for that
                // frame.
                m_curSection++;
                if (m_curSection< m_hpColorSections.Count)
                {
                    section = m_hpColorSections[m_curSection];
                }
                else
                {
                    // Past the last section, a new one is appended above it with the next rotated
                    // color, capped at totalHP, so the index stays valid.
                    var preSection = m_hpColorSections[m_hpColorSections.Count - 1];
                    var color = m_hpColors.Dequeue();
                    m_hpColors.Enqueue(color);
                    float min = preSection.m_maxHp;
                    float max = Mathf.Min(min + m_perSectionHp, m_totalHp);
                    var newSection = new BattleBossHpSection(max, min, color);
                    m_hpColorSections.Add(newSection);
                }
                SetBossHp(0, 0);
            }
            else
            {
                // Example: section [1000,2000], current 1800, target 1500 gives gray 0.8 and green
                // 0.5.
                float targetNormal = (m_targetHp - section.m_minHp) / (section.m_maxHp - section.m_minHp);
                float curNormal = (m_curHp - section.m_minHp) / (section.m_maxHp - section.m_minHp);
                // While HP falls, green jumps to the target and gray trails behind it; when rising
                // or idle, both sit at the displayed value.
                if (this.m_graySpeed > 0)
                {
                    SetBossHp(curNormal, targetNormal);
                }
                else
                {
                    SetBossHp(curNormal, curNormal);
                }
            } 
			// The section below the current one supplies the Mid sprite color; on the bottom
			// section there is none, so the Mid object is hidden.
			if(m_curSection > 0)
			{
				nextSection = m_hpColorSections[m_curSection-1];
			}
            m_hpColor.spriteName = section.m_color;
            if(nextSection != null)
			{	
				m_hpNextGO.SetActive(true);	
 				m_hpNext.spriteName  = nextSection.m_color;
            }
			else
			{
				m_hpNextGO.SetActive(false);
			}
            // Shows the remaining layers, counting the current one: section index 2 gives "X3".
            m_bossHpNum.text = "X" +(m_curSection + 1);
        }
    }
}
