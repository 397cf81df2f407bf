/*
 * Animates a hero's level label and experience slider after a battle. Experience is a fraction of
 * one level from 0 to 1. SetData shows the starting values from AfterHeroBaseData and sets
 * m_startTime to 0 to arm the animation. The first Update then records the start time, and each
 * later Update passes the time elapsed since start to ProcessExpIncrease. That method fills the
 * slider, calls ProcessLevelUp whenever it crosses 1 below the target level, and stops with
 * m_startTime back at -1 once LevelAfter and ExpAfter are reached.
 */
using UnityEngine;


/// <summary>
/// 结算英雄基础数据
/// </summary>
public class AfterHeroBaseData
{
    public int LevelBefore;
    public int LevelAfter;
    public float ExpBefore;
    public float ExpAfter;
    public float ExpInc;
    public bool ExpTop;
}

/// <summary>
/// 结算英雄栏位基类
/// </summary>
public class AfterHeroUIBase
{
    protected GameObject m_boxGO;
    protected UILabel m_levelLabel;
    protected UILabel m_expLabel;
    protected UISlider m_expSlider;
    protected GameObject m_expTop;
    protected int m_curLevel;
    protected bool m_finishLevelUp;

    protected double m_startTime;
    protected float m_expSpeed = 2f;
    protected float m_curExp;
    protected AfterHeroBaseData m_baseData;
    private string m_levelPre;

    public AfterHeroUIBase(GameObject boxGO)
    {
        m_boxGO = boxGO;
        m_levelLabel = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Level");
        m_expLabel = TGCommonFunc.GetComponentByName<UILabel>(m_boxGO, "Label_Exp");
        m_expSlider = TGCommonFunc.GetComponentByName<UISlider>(m_boxGO, "ExpSlider");
        m_expTop = TGCommonFunc.GetGameObjectByName(m_boxGO, "FullSprite");
        m_expTop.SetActive(false);
        // A value of -1 means idle: Update does nothing until SetData arms the animation.
        m_startTime = -1.0;
    }

    public virtual void SetData(AfterHeroBaseData baseData, string levelPre = "")
    {
        m_boxGO.SetActive(true);
        m_levelPre = levelPre;
        m_baseData = baseData;
        m_curLevel = m_baseData.LevelBefore;
        m_levelLabel.text = m_levelPre + m_curLevel.ToString();
        m_expLabel.text = "+" + (int)m_baseData.ExpInc;
        m_expSlider.value = m_baseData.ExpBefore;
        m_finishLevelUp = false;
        m_startTime = 0.0;
        m_curExp = m_baseData.ExpBefore;
        //升级增长速度计算
        if (m_baseData.LevelAfter - m_baseData.LevelBefore > 0)
        {
            int levelInc = m_baseData.LevelAfter - m_baseData.LevelBefore - 1;
            float remianExp = m_baseData.ExpAfter + 1.0f - m_baseData.ExpBefore;
            // m_expSpeed is the total fill in level units divided by 0.5. For example, going from
            // level 3 at 0.4 to level 5 at 0.2 gives levelInc 1 and remianExp 0.8. That is 1.8
            // units, so the speed is 3.6.
            m_expSpeed = (((float)levelInc) + remianExp) / 0.5f;
        }
        else
        {
            m_expSpeed = (m_baseData.ExpAfter - m_baseData.ExpBefore) / 0.5f;
        }
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
    }

    void ProcessExpIncrease(float deltaTime)
    {
        if (m_curLevel < m_baseData.LevelAfter)
        {
            m_curExp += deltaTime * m_expSpeed;
            m_expSlider.value = Mathf.Clamp(m_curExp, 0.0f, 1.0f);
        }
        else if (m_curLevel == m_baseData.LevelAfter && m_curExp < m_baseData.ExpAfter)
        {
            m_curExp += deltaTime * m_expSpeed;
            m_expSlider.value = Mathf.Clamp(m_curExp, 0.0f, m_baseData.ExpAfter);
        }
        else
        {
            m_expSlider.value = m_baseData.ExpAfter;
            m_finishLevelUp = true;
            m_startTime = -1.0f;
        }
        // On reaching 1 the bar restarts at 0, and any excess beyond 1 is dropped. The level is
        // clamped so it never passes LevelAfter.
        if (m_curExp >= 1.0f && m_curLevel < m_baseData.LevelAfter)
        {
            ProcessLevelUp();
        }
    }

    public virtual void ProcessLevelUp()
    {
        m_curExp = 0.0f;
        m_curLevel = Mathf.Clamp(m_curLevel + 1, m_baseData.LevelBefore, m_baseData.LevelAfter);
        m_levelLabel.text = m_levelPre + m_curLevel.ToString();
    }

    public void Update(double time)
    {
        // m_startTime below 0.01 is treated as the armed state left by SetData, so the first
        // Update stores the current time as the start.
        if (m_startTime >= 0.0 && !m_finishLevelUp)
        {
            if (m_startTime < 0.01f)
            {
                m_startTime = time;
            }
            // The value passed is the total time since the start, not the time since the previous
            // frame. It is multiplied by m_expSpeed and added to m_curExp on every Update.
            ProcessExpIncrease((float)(time - m_startTime));
        }
    }
}
