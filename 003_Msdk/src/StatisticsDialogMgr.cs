/*
 * Shows a post-battle damage statistics panel for both teams, with an animated damage number and
 * bar for each hero. StatisticsDialogMgr is a lazily created singleton. It instantiates the panel
 * on the first Show, passes each damage dictionary to AfterStatistics and forwards per-frame time
 * through Update. AfterStatistics sorts entries into local and opponent rows by corps id, keeps a
 * pool of one AfterStatisticsHero per row, and puts each team's leader in the first slot. Each row
 * counts its label and slider up from zero over one time unit, so Update must keep being called
 * for the numbers to reach their final values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StatisticsDialogMgr
{
    /// <summary>
    /// Created on the first GetInstance call and then kept.
    /// </summary>
    static StatisticsDialogMgr m_instance;
    private AfterStatistics m_damageStatistics;
    private GameObject m_dialogGO;
    public StatisticsDialogMgr()
    {
        
    }

    public static StatisticsDialogMgr GetInstance()
    {
        if(m_instance == null)
        {
            m_instance = new StatisticsDialogMgr();
        }
        return m_instance;
    }

    public void Show(Dictionary<int, GameClientDamageInfo> damageShow)
    {
        // The panel is built once and reused, so later calls only refresh its data.
        if (m_dialogGO == null)
        {
            m_dialogGO = PubMethod.GetInstanceGObyPath("FieldSys/BattleStatistics", EldaRaCore.GetIntance().GetUICameraGO());
            // The close button and background call Hide with no argument, which only deactivates
            // the panel and keeps it for the next Show.
            m_damageStatistics = new AfterStatistics(m_dialogGO, () => {
                Hide();
            });
        }
        m_damageStatistics.SetStatistics(damageShow);
    }
    public void Setm_dialogGO(GameObject dialogGO)
    {
        m_dialogGO = dialogGO;
    }
    public void Hide(bool destroy = false)
    {
        if(m_damageStatistics != null)
        {
            m_damageStatistics.Enable(false);
        }

        // Only destroy=true frees the panel, and after that the next Show instantiates a new one.
        if (destroy)
        {
            if (m_dialogGO != null)
            {
                GameObject.Destroy(m_dialogGO);
                m_dialogGO = null;
                m_damageStatistics = null;
            }
        }
    }

    public void Update(double time)
    {
        // Before the first Show there is nothing to animate, so this does nothing.
        if(m_damageStatistics != null)
        {
            m_damageStatistics.Update(time);
        }
    }
}

public class AfterStatisticsHero
{
    /// <summary>
    /// Duration of the count-up animation, in the same units as the time passed to Update.
    /// </summary>
    const double LENGTH = 1.0;
    GameObject m_panel;
    NormalCardHeadUI m_cardHead;
    UILabel m_damageLabel;
    UISlider m_damageSlider;
    /// <summary>
    /// Full-scale value of the slider.
    /// </summary>
    int m_maxDamage;
    int m_damage;
    double m_startTime;

    public AfterStatisticsHero(GameObject panel)
    {
        m_panel = panel;
        m_cardHead = new NormalCardHeadUI(TGCommonFunc.GetGameObjectByName(m_panel, "HeroHead"));
        m_damageLabel = TGCommonFunc.GetComponentByName<UILabel>(m_panel, "DamageLabel");
        m_damageSlider = TGCommonFunc.GetComponentByName<UISlider>(m_panel, "DamageSlider");
        m_panel.SetActive(false);
        m_maxDamage = 0;
        m_damage = 0;
        // A negative value means not started, and the first Update then takes its time as the
        // start.
        m_startTime = -1;
    }

    public void Enable(bool enable)
    {
        m_panel.SetActive(enable);
    }

    public void ResetHero(double time)
    {
        m_startTime = time;
        m_damageLabel.text = "0";
        m_damageSlider.value = 0.0f;
    }

    public void SetHero(GameClientDamageInfo damage, int maxDamage)
    {
        // Clamping to at least 1 keeps the slider division from dividing by zero; for example, a
        // maxDamage of 0 becomes 1.
        m_maxDamage = Mathf.Clamp(maxDamage, 1, int.MaxValue);
        m_damage = damage.damage_;
        m_damageLabel.text = "0";
        m_damageSlider.value = 0.0f;
        // The rank is used as the card head position only when it is in 1..254, so 0 and 255 fall
        // back to 1.
        byte position = 1;
        if (damage.official_rank_ > 0 && damage.official_rank_ < 255)
        {
            position = damage.official_rank_;
        }
        m_cardHead.SetData(PubMethod.GetNormalCardHeadData(damage.card_data_, damage.star_level_, position, damage.card_level_, false), true);
    }

    public void Update(double time)
    {
        // This is the first frame after a reset with no valid time, so it shows zero and starts
        // timing from this frame.
        if(m_startTime < 0)
        {
            m_damageLabel.text = "0";
            m_damageSlider.value = 0.0f;
            m_startTime = time;
        }
        else if((time - m_startTime) > LENGTH)
        {
            m_damageLabel.text = m_damage.ToString();
            m_damageSlider.value = (float)m_damage / (float)m_maxDamage;
        }
        else
        {
            // Example with m_maxDamage 300 and m_damage 150: at 0.25 elapsed the label shows 75
            // and the bar 0.25. At 0.6 the label caps at 150 and the bar at 0.5, the same values
            // the branch above sets once 1.0 has passed.
            float percent = (float)(time - m_startTime) / (float)LENGTH;
            m_damageLabel.text = Mathf.Clamp((int)(percent * m_maxDamage), 0, m_damage).ToString();
            m_damageSlider.value = Mathf.Clamp(percent, 0, (float)m_damage / (float)m_maxDamage);
        }
    }
}

public class AfterStatistics
{
    string m_path = string.Empty;
    List<AfterStatisticsHero> m_localHeros;
    List<AfterStatisticsHero> m_opponentHeros;
    GameObject m_panel;

    GameObject  m_myTeam;
    UIGrid m_myGrid;
    UIScrollView m_myScroll;

    GameObject m_opponentTeam;
    UIGrid m_opponentGrid;
    UIScrollView m_opponentScroll;

    /// <summary>
    /// Holds the latest time from Update, -1 until the first Update; Enable uses it to restart each
    /// row's animation.
    /// </summary>
    double m_time;

    System.Action m_closeCall;
    bool isCallBack;
    Dictionary<int, GameClientDamageInfo> m_damageShow;
    bool m_enable;
    public AfterStatistics(GameObject panel, System.Action close)
    {
        m_panel = panel;
        m_closeCall = close;

        GameObject  bgGo        = TGCommonFunc.GetGameObjectByName(panel, "Background");
        GameObject  closeGo     = TGCommonFunc.GetGameObjectByName(panel, "Sprite_CloseBtn");
        TGCommonFunc.AddBtnMsg(closeGo, OnDisableStatistic, UIButtonMsg.Trigger.OnClick, AudioType.TMP_General_Click);
        TGCommonFunc.AddBtnMsg(bgGo, OnDisableStatistic, UIButtonMsg.Trigger.OnClick, AudioType.TMP_General_Click);
        m_myTeam = TGCommonFunc.GetGameObjectByName(panel, "MyTeam");
        m_myGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_myTeam, "Heros");
        m_myScroll = TGCommonFunc.GetComponentByName<UIScrollView>(m_myTeam, "Heros");

        m_opponentTeam = TGCommonFunc.GetGameObjectByName(panel, "Opponent");
        m_opponentGrid = TGCommonFunc.GetComponentByName<UIGrid>(m_opponentTeam, "Heros");
        m_opponentScroll = TGCommonFunc.GetComponentByName<UIScrollView>(m_opponentTeam, "Heros");

        m_localHeros = new List<AfterStatisticsHero>();
        m_opponentHeros = new List<AfterStatisticsHero>();

        m_time = -1; 
    }

    public void SetStatistics(Dictionary<int, GameClientDamageInfo> damageShow)
    {
        // Despite its name, this ends as the largest single damage, which becomes every row's full
        // bar, so the top hero's bar reaches 1.
        int sumDamage = 0;
        int mvpKey = -1;
        int topdamage = -1;

        int localMVPCount = 0;
        int opponentMvPCount = 0;
        foreach (KeyValuePair<int, GameClientDamageInfo> damage in damageShow)
        {
            GameClientDamageInfo info = damage.Value;
            if (sumDamage < info.damage_)
            {
                sumDamage = info.damage_;
            }

            // Records one leader key per team, and if several leaders are on one side, the last
            // one seen wins. A count of 1 reserves slot 0 of that team's rows for its leader, and
            // the other heroes fill from slot 1.
            if (info.is_leader_)
            {
                if (info.corps_id_ == EldaRaCore.GetIntance().GetDataMgr().m_localTeamID)
                {
                    mvpKey = damage.Key;
                    localMVPCount = 1;
                }
                else
                {
                    topdamage = damage.Key;
                    opponentMvPCount = 1;
                }
            }
        }

        // This pass only grows the row pools so each team has at least as many rows as it has
        // entries; rows are reused across calls and never removed.
        int localCount = 0;
        int opponentCount = 0;
        
        GameObject localHeroGrid = TGCommonFunc.GetGameObjectByName(m_myTeam, "Heros");
        GameObject opponentHeroGrid = TGCommonFunc.GetGameObjectByName(m_opponentTeam, "Heros");
        foreach (KeyValuePair<int, GameClientDamageInfo> damage in damageShow)
        {
            GameClientDamageInfo info = damage.Value;
            if (info.corps_id_ == EldaRaCore.GetIntance().GetDataMgr().m_localTeamID)
            {
                localCount++;
                if (localCount > m_localHeros.Count)
                {
                    GameObject heroGo = PubMethod.GetInstanceGObyPath("FieldSys/HeroMyTeam", localHeroGrid);
                    var hero = new AfterStatisticsHero(heroGo);
                    m_localHeros.Add(hero);
                }
            }
            else
            {
                opponentCount++;
                if (opponentCount > m_opponentHeros.Count)
                {
                    GameObject heroGo = PubMethod.GetInstanceGObyPath("FieldSys/HeroOpponent", opponentHeroGrid);
                    var hero = new AfterStatisticsHero(heroGo);
                    m_opponentHeros.Add(hero);
                }
            }
        }

        // Hiding the panel and every row first keeps rows left over from a larger earlier result
        // hidden.
        Enable(false);
        for (int i = 0; i < m_localHeros.Count; i++)
        {
            m_localHeros[i].Enable(false);
        }
        for (int i = 0; i < m_opponentHeros.Count; i++)
        {
            m_opponentHeros[i].Enable(false);
        }

        foreach (KeyValuePair<int, GameClientDamageInfo> damage in damageShow)
        {
            GameClientDamageInfo info = damage.Value;
            if (info.corps_id_ == EldaRaCore.GetIntance().GetDataMgr().m_localTeamID)
            {
                // Example: local entries A, L (the leader) and B, seen in that order, give L slot
                // 0, A slot 1 and B slot 2, wherever L falls in the dictionary.
                if (mvpKey == damage.Key)
                {
                    m_localHeros[0].Enable(true);
                    m_localHeros[0].SetHero(info, sumDamage);
                }
                else
                {
                    // With no leader the count starts at 0, so entries fill from slot 0.
                    if (localMVPCount < m_localHeros.Count)
                    {
                        m_localHeros[localMVPCount].Enable(true);
                        m_localHeros[localMVPCount].SetHero(info, sumDamage);
                        localMVPCount++;
                    }
                }
            }
            else
            {
                if (topdamage == damage.Key)
                {
                    m_opponentHeros[0].Enable(true);
                    m_opponentHeros[0].SetHero(info, sumDamage);
                }
                else
                {
                    if (opponentMvPCount < m_opponentHeros.Count)
                    {
                        m_opponentHeros[opponentMvPCount].Enable(true);
                        m_opponentHeros[opponentMvPCount].SetHero(info, sumDamage);
                        opponentMvPCount++;
                    }
                }
            }
        }
        // Enabling resets every row's start to m_time, so counting restarts on each SetStatistics.
        // If no Update has run yet, m_time is -1, and each row starts its clock on its own first
        // Update.
        Enable(true);
        // Setting repositionNow lets the grid lay out the newly enabled rows on its next update.
        m_myGrid.repositionNow = true;
        m_myScroll.ResetPosition();
        m_opponentGrid.repositionNow = true;
        m_opponentScroll.ResetPosition();
    }

    public void Enable(bool enable)
    {
        m_enable = enable;
        // m_enable is recorded even when the panel is gone.
        if (m_panel == null)
        {
            return;
        }
        m_panel.SetActive(enable);
        if (enable)
        {
            for (int i = 0; i < m_localHeros.Count; i++)
            {
                m_localHeros[i].ResetHero(m_time);
            }
            for (int i = 0; i < m_opponentHeros.Count; i++)
            {
                m_opponentHeros[i].ResetHero(m_time);
            }
        }
    }

    /// <summary>
    /// Only the callback runs here, and hiding is left to the owner, which for StatisticsDialogMgr
    /// is Hide().
    /// </summary>
    private void OnDisableStatistic(GameObject go)
    {
        if(m_closeCall != null)
        {
            m_closeCall();
        }
    }

    void DeleABPool()
    {
        EldaRaCore.GetIntance().GetAssetBundlePoolMgr().ClearAssetBundleByPath(m_path);
    }

    public void Update(double time)
    {
        // Every row reads the same time, so the bars on both sides animate in step.
        m_time = time;
        for (int i = 0; i < m_localHeros.Count; i++)
        {
            m_localHeros[i].Update(m_time);
        }
        for (int i = 0; i < m_opponentHeros.Count; i++)
        {
            m_opponentHeros[i].Update(m_time);
        }
    }
}
