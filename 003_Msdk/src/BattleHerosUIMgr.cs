/*
 * Routes battle events, keyed by unit id, to per-unit UI managers. Ordinary units get a
 * BattleHeroUIMgr built on a shared HeroSliderInfo pool, while bosses take one of three pre-built
 * BattleBossUIMgr slots that share the Boss1/Boss2/Boss3 panels. Most public methods look the id
 * up in m_heros first and m_bosses second, then forward the call to whichever holds it. Boss bar
 * layout combines two maps: slot index to unit id, and unit id to sorted position. The constructor
 * must run before anything else, and after Uninitiate the hero dictionary and pool are null, so no
 * hero-routing call may follow it.
 */
using UnityEngine;
using static GameClient;
using System;
using System.Collections.Generic;

public class BattleHerosUIMgr
{
    /// <summary>
    /// Public static and writable; nothing in this class reads it.
    /// </summary>
    public static int MaxInitUICount = 6;

    private ResourcePool  m_heroUIPool;
    private Dictionary<int, BattleHeroUIMgr> m_heros;
    private Camera      m_gameCamera;
    private UICamera    m_uiCamera;
    private Dictionary<int, BattleBossUIMgr> m_bosses;
    private List<BattleHero> m_bossEntities;
    private GameObject m_boss1;
    private GameObject m_boss2;
    private GameObject m_boss3;
    private BattleBossSkillTipsDialog m_bossSkillTips;
    /// <summary>
    /// Three fixed boss slots built once in the constructor and reused. A boss is bound to a slot
    /// in AddHero and released in RemoveClientUnitCmd.
    /// </summary>
    private BattleBossUIMgr[] m_bossUI;
    private BattleHeroComParer m_comparer;
    /// <summary>
    /// Local positions for the two-boss layout, indexed by a boss's sorted position. Only x and z
    /// are used, because ResetBossPanel overwrites y with Boss00's current height.
    /// </summary>
    private List<Vector3> m_boss2Pos;
    private List<Vector3> m_boss3Pos;
    /// <summary>
    /// Unit id to position (0, 1, 2) after m_bossEntities is sorted with m_comparer. It is rebuilt
    /// by ResetBossHpMap.
    /// </summary>
    private Dictionary<int, int> m_bossHPPosMap;
    /// <summary>
    /// Slot index (0..2) to the unit id of the boss occupying that slot. Slot N's bar is the BossNN
    /// child of the active panel.
    /// </summary>
    private Dictionary<int, int> m_bossHPIdxMap;
    /// <summary>
    /// Frame counter that throttles Update. The starting value -1 makes the first call update
    /// immediately.
    /// </summary>
    private int m_deltaTime = -1;
    private GameObject m_bossPanel;
    private GameObject m_speakDialogParent;
    /// <summary>
    /// Unit whose anger gain was staged by SetAddAngry and is waiting for ShowAddAngry. Its initial
    /// value is 0, and it becomes -1 once shown.
    /// </summary>
    private int m_unitId;

    public BattleHerosUIMgr(GameObject battlePanel, Camera gameCamera, UICamera uiCamera, Action<GameObject> guideEvent)
    {
        m_gameCamera = gameCamera;
        m_uiCamera = uiCamera;
        m_comparer = new BattleHeroComParer();

        GameResourceMgr grm = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject prefab = grm.GetResourceByPath<GameObject>("FieldSys/HeroSliderInfo");

        m_heroUIPool = new ResourcePool(prefab, 12, battlePanel);
        m_heros = new Dictionary<int, BattleHeroUIMgr>();
        m_bosses = new Dictionary<int, BattleBossUIMgr>();
        m_bossPanel = PubMethod.GetInstanceGObyPath("FieldSys/BattleBossInfoPanel", battlePanel);
        m_boss1 = TGCommonFunc.GetGameObjectByName(m_bossPanel, "Boss1");
        m_boss2 = TGCommonFunc.GetGameObjectByName(m_bossPanel, "Boss2");
        m_boss3 = TGCommonFunc.GetGameObjectByName(m_bossPanel, "Boss3");
        m_bossSkillTips = new BattleBossSkillTipsDialog(TGCommonFunc.GetGameObjectByName(m_bossPanel, "BossSkillTips"), guideEvent);
        m_bossEntities = new List<BattleHero>();
        m_speakDialogParent = TGCommonFunc.GetGameObjectByName(battlePanel, "SpeakDialogParent");
        m_bossUI = new BattleBossUIMgr[3];
        // Each of the three boss slots gets its own speak dialog. If that dialog cannot be
        // instantiated, the slot stays null.
        for (int i = 0; i < 3; ++i)
        {
            GameObject tempSpeakDialogObj = PubMethod.GetInstanceGObyPath("FieldSys/HeroSpeakDialog", m_speakDialogParent);
            if (tempSpeakDialogObj != null)
            {
                HeroSpeakDialog speakDialog = tempSpeakDialogObj.AddComponent<HeroSpeakDialog>();
                BattleBossUIMgr bossUI = new BattleBossUIMgr(battlePanel, m_boss1, m_boss2, m_boss3, m_bossSkillTips, i, m_gameCamera, m_uiCamera, guideEvent, speakDialog);
                m_bossUI[i] = bossUI;
            }
        }
        // The shared skill-tips dialog starts hidden and is shown only by the boss UIs that hold
        // it.
        m_bossSkillTips.Show(false);

        m_boss2Pos = new List<Vector3>();
        m_boss2Pos.Add(new Vector3(0, 360, 0));
        m_boss2Pos.Add(new Vector3(545, 360, 0));

        m_boss3Pos = new List<Vector3>();
        m_boss3Pos.Add(new Vector3(0, 360, 0));
        m_boss3Pos.Add(new Vector3(364, 360, 0));
        m_boss3Pos.Add(new Vector3(719, 360, 0));

        m_bossHPPosMap = new Dictionary<int, int>();
        m_bossHPIdxMap = new Dictionary<int, int>();
        // With no bosses yet, this only hides all three boss panels, because SetBossActive(0)
        // deactivates each of them.
        ResetBossPanel();
    }

    /// <summary>
    /// The new cameras are stored for hero UIs created by later AddHero calls and are pushed to all
    /// three boss slots.
    /// </summary>
    public void ResetCamera(Camera gameCamera, UICamera uiCamera)
    {
        m_gameCamera = gameCamera;
        m_uiCamera = uiCamera;

        for (int i = 0; i < m_bossUI.Length; ++i)
        {
            m_bossUI[i].ResetCamera(gameCamera, uiCamera);
        }
    }

    /// <summary>
    /// Hero UIs are uninitiated before the pool they were built from. Boss slots and m_bosses are
    /// not touched here.
    /// </summary>
    public void Uninitiate()
    {
        m_gameCamera = null;
        m_uiCamera = null;
        m_boss1 = null;
        m_boss2 = null;
        m_boss3 = null;
        if (m_bossSkillTips != null)
        {
            m_bossSkillTips.Destory();
        }
        m_speakDialogParent = null;
        foreach (KeyValuePair<int, BattleHeroUIMgr> kvp in m_heros)
        {
            kvp.Value.Uninitiate();
        }
        m_heros.Clear();

        m_heroUIPool.Uninitiate();
        m_heroUIPool = null;
        m_heros = null;
        m_bossPanel = null;
    }

    public void ExitHide()
    {
        if (m_bossSkillTips != null)
        {
            m_bossSkillTips.Show(false);
        }
    }

    public void OnApplicationPause(bool pauseStatus)
    {
        foreach (KeyValuePair<int, BattleHeroUIMgr> kvp in m_heros)
        {
            kvp.Value.OnApplicationPause(pauseStatus);
        }

        foreach (KeyValuePair<int, BattleBossUIMgr> kvp in m_bosses)
        {
            kvp.Value.OnApplicationPause(pauseStatus);
        }
    }

    /// <summary>
    /// The outer dictionary is keyed by unit id. Heroes and bosses are checked separately rather
    /// than with else-if, and units missing from the dictionary are left unchanged.
    /// </summary>
    public void HandleCoolDownCmd(Dictionary<int, Dictionary<int, int>> heroCoolDown)
    {
        foreach (KeyValuePair< int, BattleHeroUIMgr> kvp in m_heros)
        {
            if (heroCoolDown.ContainsKey(kvp.Key))
            {
                kvp.Value.HandleCoolDownCmd(heroCoolDown[kvp.Key]);
            }
        }

        foreach (KeyValuePair< int, BattleBossUIMgr> kvp in m_bosses)
        {
            if (heroCoolDown.ContainsKey(kvp.Key))
            {
                kvp.Value.HandleCoolDownCmd(heroCoolDown[kvp.Key]);
            }
        }
    }

    /// <summary>
    /// Hides the shared tips dialog and also tells each boss UI to hide its own tips.
    /// </summary>
    public void HideAllSkillTips()
    {
        if (m_bossSkillTips != null)
        {
            m_bossSkillTips.Show(false);
        }
        foreach (KeyValuePair<int, BattleBossUIMgr> kvp in m_bosses)
        {
            kvp.Value.ShowSkillTips(false);
        }
    }

    /// <summary>
    /// Shows the panel that matches the boss count, then moves each slot's bar to the sorted
    /// position of the boss in that slot. Example with two bosses: slot 0 holds id 50, slot 1 holds
    /// id 30, and the position map is {50:1, 30:0}. Boss00 then moves to x=545 and Boss01 to x=0,
    /// and both keep Boss00's y. For zero or one boss no child is moved.
    /// </summary>
    private void ResetBossPanel()
    {
        SetBossActive(m_bosses.Count);
        if (m_bosses.Count == 2)
        {
            Transform boss00 = m_boss2.transform.FindChild("Boss00");
            Transform boss01 = m_boss2.transform.FindChild("Boss01");
            if (boss00 != null && boss01 != null)
            {
                // If any slot or id is missing from the maps, the layout is left as it was. This
                // can happen while bosses are being added or removed.
                if (m_bossHPIdxMap.ContainsKey(0) && m_bossHPIdxMap.ContainsKey(1))
                {
                    int entityId0 = m_bossHPIdxMap[0];
                    int entityId1 = m_bossHPIdxMap[1];
                    if (m_bossHPPosMap.ContainsKey(entityId0) && m_bossHPPosMap.ContainsKey(entityId1))
                    {
                        int pos0 = m_bossHPPosMap[(entityId0)];
                        int pos1 = m_bossHPPosMap[entityId1];
                        float y = boss00.transform.localPosition.y;
                        Vector3 newPos0 = m_boss2Pos[pos0];
                        Vector3 newPos1 = m_boss2Pos[pos1];
                        newPos0.y = y;
                        newPos1.y = y;
                        boss00.localPosition = newPos0;
                        boss01.localPosition = newPos1;
                    }
                }
            }
        }
        else if (m_bosses.Count == 3)
        {
            Transform boss00 = m_boss3.transform.FindChild("Boss00");
            Transform boss01 = m_boss3.transform.FindChild("Boss01");
            Transform boss02 = m_boss3.transform.FindChild("Boss02");
            if (boss00 != null && boss01 != null && boss02 != null)
            {
                if (m_bossHPIdxMap.ContainsKey(0) && m_bossHPIdxMap.ContainsKey(1) && m_bossHPIdxMap.ContainsKey(2))
                {
                    int entityId0 = m_bossHPIdxMap[0];
                    int entityId1 = m_bossHPIdxMap[1];
                    int entityId2 = m_bossHPIdxMap[2];
                    if (m_bossHPPosMap.ContainsKey(entityId0) && m_bossHPPosMap.ContainsKey(entityId1) && m_bossHPPosMap.ContainsKey(entityId2))
                    {
                        int pos0 = m_bossHPPosMap[entityId0];
                        int pos1 = m_bossHPPosMap[entityId1];
                        int pos2 = m_bossHPPosMap[entityId2];
                        float y = boss00.transform.localPosition.y;
                        Vector3 newPos0 = m_boss3Pos[pos0];
                        Vector3 newPos1 = m_boss3Pos[pos1];
                        Vector3 newPos2 = m_boss3Pos[pos2];
                        newPos0.y = y;
                        newPos1.y = y;
                        newPos2.y = y;
                        boss00.localPosition = newPos0;
                        boss01.localPosition = newPos1;
                        boss02.localPosition = newPos2;
                    }
                }
            }
        }

        // After any relayout, every boss arrow is reset to its false state.
        foreach (KeyValuePair<int, BattleBossUIMgr> kvp in m_bosses)
        {
            kvp.Value.SetArrowPos(false);
        }
    }

    /// <summary>
    /// Exactly one panel is active for 1 to 3 bosses. All three are hidden for 0 bosses, or for any
    /// count above 3.
    /// </summary>
    private void SetBossActive(int count)
    {
        m_boss1.SetActive(count == 1);
        m_boss2.SetActive(count == 2);
        m_boss3.SetActive(count == 3);
    }

    /// <summary>
    /// Heroes and bosses are checked independently, so the state round change reaches both if the
    /// id is in both maps.
    /// </summary>
    public void HandleStateRoundChangeCmd(int target_id, int state_sid, int state_id, int left_round)
    {
        if (m_heros.ContainsKey(target_id))
        {
            m_heros[target_id].HandleStateRoundChangeCmd(target_id, state_sid, state_id, left_round);
        }
        if (m_bosses.ContainsKey(target_id))
        {
            m_bosses[target_id].HandleStateRoundChangeCmd(target_id, state_sid, state_id, left_round);
        }
    }

    /// <summary>
    /// Sorts m_bossEntities in place, then numbers the bosses 0, 1, 2 in sorted order. Every entity
    /// id must be unique, because Dictionary.Add throws on a repeated key.
    /// </summary>
    private void ResetBossHpMap()
    {
        m_bossEntities.Sort(m_comparer);
        int count = 0;
        m_bossHPPosMap.Clear();
        for(int i=0; i<m_bossEntities.Count; ++i)
        {
            m_bossHPPosMap.Add(m_bossEntities[i].GetHeroEntity().m_heroID, count);
            count++;
        }
    }

    /// <summary>
    /// A boss takes the lowest slot index not held by a remaining boss. The
    /// position map is rebuilt before the panel is laid out because ResetBossPanel reads it.
    /// Regular units get a fresh speak dialog. A duplicate id keeps the first UI, and the new
    /// dialog stays under SpeakDialogParent.
    /// </summary>
    public void AddHero(int heroID, BattleHero entity)
    {
        if (entity.GetHeroEntity().m_isBoss)
        {
            m_bossEntities.Add(entity);
            ResetBossHpMap();

            int index = 0;
            // Takes the first free slot. Example: if slots 0 and 2 are held, the index ends at 1.
            // At most three bosses can be present, because m_bossUI has three entries.
            while (m_bossHPIdxMap.ContainsKey(index))
            {
                ++index;
            }
            BattleBossUIMgr bossUI = m_bossUI[index];
            // Add throws if heroID is already registered as a boss.
            m_bosses.Add(heroID, bossUI);
            m_bossHPIdxMap[index] = heroID;

            bossUI.InitiateBossUI(index, entity);
            ResetBossPanel();
        }
        else
        {
            GameObject tempSpeakDialogObj = PubMethod.GetInstanceGObyPath("FieldSys/HeroSpeakDialog", m_speakDialogParent);
            if (tempSpeakDialogObj != null)
            {
                HeroSpeakDialog speakDialog = tempSpeakDialogObj.AddComponent<HeroSpeakDialog>();
                BattleHeroUIMgr heroUI = new BattleHeroUIMgr(m_heroUIPool, m_gameCamera, m_uiCamera, entity, speakDialog);
                if (!m_heros.ContainsKey(heroID))
                {
                    m_heros.Add(heroID, heroUI);
                }
            }
        }
    }

    /// <summary>
    /// An id found in m_heros never reaches the boss lookup, and an unknown id is ignored.
    /// </summary>
    public void ShowAttack(int attackHeroID, SSkillData skillData)
    {
        if (m_heros.ContainsKey(attackHeroID))
        {
            m_heros[attackHeroID].ShowAttack(skillData);
        }
        else if (m_bosses.ContainsKey(attackHeroID))
        {
            m_bosses[attackHeroID].ShowAttack(skillData);
        }
    }

    public void ShowAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {

    }

    /// <summary>
    /// Every hero and boss UI is told the attack ended, not only the UI of srcID.
    /// </summary>
    public void HandleUnitAttackEndCmd(int srcID)
    {
        foreach (KeyValuePair<int, BattleHeroUIMgr> kvp in m_heros)
        {
            kvp.Value.HandleUnitAttackEndCmd();
        }

        foreach (KeyValuePair<int, BattleBossUIMgr> kvp in m_bosses)
        {
            kvp.Value.HandleUnitAttackEndCmd();
        }
    }

    /// <summary>
    /// Recycles objects for hero UIs only; boss slots are not involved.
    /// </summary>
    public void RecyclingGameObject()
    {
        foreach (KeyValuePair<int, BattleHeroUIMgr> kvp in m_heros)
        {
            kvp.Value.RecyclingGameObject();
        }
    }

    /// <summary>
    /// A dead boss has its UI removed but stays in m_bosses and keeps its slot. Only
    /// RemoveClientUnitCmd frees the slot for reuse.
    /// </summary>
    public void HandleUnitDeadCmd(int heroId)
    {
        if (m_heros.ContainsKey(heroId))
        {
            m_heros[heroId].HeroDead();
        }
        else if (m_bosses.ContainsKey(heroId))
        {
            m_bosses[heroId].RemoveHero();
        }
    }

    /// <summary>
    /// Only ordinary heroes are revived here; boss ids are ignored.
    /// </summary>
    public void HandleUnitReviveCmd(int heroId)
    {
        if (m_heros.ContainsKey(heroId))
        {
            m_heros[heroId].HeroRevive();
        }
    }

    public void RemoveClientUnitCmd(int heroID)
    {
        if (m_heros.ContainsKey(heroID))
        {
            m_heros[heroID].RemoveHero();
            m_heros.Remove(heroID);
        }
        else if (m_bosses.ContainsKey(heroID))
        {
            // The HP bar is hidden before the boss UI is removed. The slot object itself stays in
            // m_bossUI for the next boss.
            m_bosses[heroID].SetHpShow(false);
            m_bosses[heroID].RemoveHero();
            m_bosses.Remove(heroID);

            BattleHero removeBoss = null;
            // Scans the whole list, so the last entity with a matching id is the one removed.
            for (int i = 0; i < m_bossEntities.Count; ++i)
            {
                if (m_bossEntities[i].GetHeroEntity().m_heroID == heroID)
                {
                    removeBoss = m_bossEntities[i];
                }
            }
            if (removeBoss != null)
            {
                m_bossEntities.Remove(removeBoss);
            }

            int removeIndex = -1;
            // Finds the slot this boss occupied so that AddHero can reuse the index.
            Dictionary<int, int>.Enumerator iter2 = m_bossHPIdxMap.GetEnumerator();
            while (iter2.MoveNext())
            {
                if (iter2.Current.Value == heroID)
                {
                    removeIndex = iter2.Current.Key;
                }
            }

            if (removeIndex != -1)
            {
                m_bossHPIdxMap.Remove(removeIndex);
            }

            // While other bosses remain, the position map, active panel and bar positions stay as
            // they were until the next AddHero. When the last boss leaves, the map is cleared and
            // all panels are hidden.
            if (m_bosses.Count == 0)
            {
                ResetBossHpMap();
                ResetBossPanel();
            }
        }
    }

    public void ShowStateDamageCmd(int unitID, int damage, string damage_str)
    {
        if(m_heros.ContainsKey(unitID))
        {
            m_heros[unitID].ShowStateDamageCmd(damage, damage_str);
        }
        else if (m_bosses.ContainsKey(unitID))
        {
            m_bosses[unitID].ShowStateDamageCmd(damage, damage_str);
        }
    }

    /// <summary>
    /// Updates run in a fixed order: the target's hit display, the attacker's damage display, an
    /// optional effect text on the unit named in text_show_, and finally the triggered skill on its
    /// source.
    /// </summary>
    public void ShowDamage(int attackerID, int targetID, int relation, DamageShowData damage, SSkillData raiseSkill, List<string> attackedStateList)
    {
        if(m_heros.ContainsKey(targetID))
        {
            m_heros[targetID].ShowAttackedDamage(damage.damage_info_, relation, attackedStateList);
        }
        else if(m_bosses.ContainsKey(targetID))
        {
            m_bosses[targetID].ShowAttackedDamage(damage.damage_info_, relation, attackedStateList);
        }

        if(m_heros.ContainsKey(attackerID))
        {
            m_heros[attackerID].ShowAttackDamage(damage.damage_info_);
        }
        else if(m_bosses.ContainsKey(attackerID))
        {
            m_bosses[attackerID].ShowAttackDamage(damage.damage_info_);
        }

        if(damage.text_show_!=null)
        {
            if(m_heros.ContainsKey(damage.text_show_.unit_id_))
            {
                m_heros[damage.text_show_.unit_id_].ShowAttackChange(damage.text_show_.effect_show_);
            }
            else if (m_bosses.ContainsKey(damage.text_show_.unit_id_))
            {
                m_bosses[damage.text_show_.unit_id_].ShowAttackChange(damage.text_show_.effect_show_);
            }
        }

        // Only raiseSkill is null-checked, but the source id is read from damage.raise_skill_.
        // That means damage.raise_skill_ must be set whenever raiseSkill is passed.
        if(raiseSkill != null)
        {
            if(m_heros.ContainsKey(damage.raise_skill_.src_id_))
            {
                m_heros[damage.raise_skill_.src_id_].ShowAttack(raiseSkill);
            }
            else if (m_bosses.ContainsKey(damage.raise_skill_.src_id_))
            {
                m_bosses[damage.raise_skill_.src_id_].ShowAttack(raiseSkill);
            }
        }

    }

    public void SetBeatBackSkill(int attackerID)
    {
        if (m_heros.ContainsKey(attackerID))
        {
            m_heros[attackerID].SetBeatBackSkill();
        }
        else if(m_bosses.ContainsKey(attackerID))
        {
            m_bosses[attackerID].SetBeatBackSkill();
        }
    }

    /// <summary>
    /// All marks are cleared first, so only the units in the current list stay targeted. Ids found
    /// in neither map are skipped.
    /// </summary>
    public void SetSkillTarget(List<SSkillTarget> targets)
    {
        ClearTarget();
        for (int i = 0; i < targets.Count; ++i)
        {
            if (m_heros.ContainsKey(targets[i].target_id_))
            {
                m_heros[targets[i].target_id_].SetSkillTarget(targets[i]);
            }
            else if(m_bosses.ContainsKey(targets[i].target_id_))
            {
                m_bosses[targets[i].target_id_].SetSkillTarget(targets[i]);
            }
        }
    }

    public void ClearTarget()
    {
        Dictionary<int, BattleHeroUIMgr>.Enumerator iter = m_heros.GetEnumerator();
        while(iter.MoveNext())
        {
            iter.Current.Value.ClearTarget();
        }

        Dictionary<int, BattleBossUIMgr>.Enumerator iter2 = m_bosses.GetEnumerator();
        while(iter2.MoveNext())
        {
            iter2.Current.Value.ClearTarget();
        }
    }

    /// <summary>
    /// Waiting indicators exist only for ordinary heroes; boss ids are ignored.
    /// </summary>
    public void ShowWaiting(int id, bool show)
    {
        if (m_heros.ContainsKey(id))
        {
            m_heros[id].ShowWaiting(show);
        }
    }

    public void HandleAddStateCmd(int targetID, SkillState state)
    {
        if(m_heros.ContainsKey(targetID))
        {
            m_heros[targetID].HandleAddStateCmd(state);
        }
        else if(m_bosses.ContainsKey(targetID))
        {
            m_bosses[targetID].HandleAddStateCmd(state);
        }
    }

    public void HandleRemoveStateCmd(int targetID, int stateID)
    {
        if(m_heros.ContainsKey(targetID))
        {
            m_heros[targetID].HandleRemoveStateCmd(stateID);
        }
        else if(m_bosses.ContainsKey(targetID))
        {
            m_bosses[targetID].HandleRemoveStateCmd(stateID);
        }
    }

    /// <summary>
    /// The call is routed by damage.target_id_; the attacker is only passed through to the unit UI.
    /// </summary>
    public void ShowExtraDamageCmd(int attacker, SDamageInfo damage) 
    {
        if(m_heros.ContainsKey(damage.target_id_))
        {
            m_heros[damage.target_id_].ShowExtraDamageCmd(attacker, damage);
        }
        else if(m_bosses.ContainsKey(damage.target_id_))
        {
            m_bosses[damage.target_id_].ShowExtraDamageCmd(attacker, damage);
        }
    }

    /// <summary>
    /// Child UIs are updated on every other call. Trace: the counter goes -1 (run) to 1, then 1
    /// (skip) to 2, then 2 (run) to 1, so calls 1, 3, 5 and so on do the work.
    /// </summary>
    public void Update(double time)
    {
        if (m_deltaTime == -1 || m_deltaTime >= 2)
        {
            m_deltaTime = 0;
            Dictionary<int, BattleHeroUIMgr>.Enumerator itUIInfo = m_heros.GetEnumerator();
            while (itUIInfo.MoveNext())
            {
                if (itUIInfo.Current.Value != null)
                {
                    itUIInfo.Current.Value.Update(time);
                }
            }

            Dictionary<int, BattleBossUIMgr>.Enumerator itUIInfo2 = m_bosses.GetEnumerator();
            while(itUIInfo2.MoveNext())
            {
                if(itUIInfo2.Current.Value != null)
                {
                    itUIInfo2.Current.Value.Update(time);
                }
            }
        }
        m_deltaTime++;
    }

    /// <summary>
    /// Toggles ordinary hero UIs only; boss bars are controlled separately.
    /// </summary>
    public void ShowHeroUI(bool show)
    {
        foreach(KeyValuePair<int, BattleHeroUIMgr> kvp in m_heros)
        {
            kvp.Value.ShowHeroUI(show);
        }
    }

    public void SetHeroSliderPoolActive(bool show)
    {
        m_heroUIPool.SetPoolGOActive(show);
    }

    /// <summary>
    /// This and setUnitPropCmd route the same way and forward the property name and value
    /// unchanged.
    /// </summary>
    public void HandleUnitPropChangeCmd(int heroID, string propName, double proVal )
    {
        if (m_heros.ContainsKey(heroID))
        {
            m_heros[heroID].HandleUnitPropChangeCmd(propName, proVal);
        }
        else if(m_bosses.ContainsKey(heroID))
        {
            m_bosses[heroID].HandleUnitPropChangeCmd(propName, proVal);
        }
    }

    public void setUnitPropCmd(int unit_id, string prop_name, double prop_val) 
    { 
        if(m_heros.ContainsKey(unit_id))
        {
            m_heros[unit_id].setUnitPropCmd(prop_name, prop_val);
        }
        else if(m_bosses.ContainsKey(unit_id))
        {
            m_bosses[unit_id].setUnitPropCmd(prop_name, prop_val);
        }
    }

    /// <summary>
    /// Stages the gain now and shows it later in ShowAddAngry. Only one pending unit is remembered,
    /// so a second call before the show replaces the first.
    /// </summary>
    public void SetAddAngry(int id, int angry)
    {
        if(m_heros.ContainsKey(id))
        {
            m_unitId = id;
            m_heros[id].SetAddAngry(angry);
        }
    }

    /// <summary>
    /// Clearing to -1 makes a repeat call do nothing. Before any SetAddAngry the field is 0, so a
    /// hero with id 0 would be shown.
    /// </summary>
    public void ShowAddAngry()
    {
        if(m_heros.ContainsKey(m_unitId))
        {
            m_heros[m_unitId].ShowAddAngry();
            m_unitId = -1;
        }
    }

    /// <summary>
    /// The speech is stored here and displayed by a later ShowHeroSpeak for the same id.
    /// </summary>
    public void SetHeroSpeak(int id, string str, float time, Action action)
    {
        if(m_heros.ContainsKey(id))
        {
            m_heros[id].SetHeroSpeak(str, time, action);
        }
        else if(m_bosses.ContainsKey(id))
        {
            m_bosses[id].SetHeroSpeak(str, time, action);
        }
    }

    public void ShowHeroSpeak(int id)
    {
        if(m_heros.ContainsKey(id))
        {
            m_heros[id].ShowHeroSpeak();
        }
        else if(m_bosses.ContainsKey(id))
        {
            m_bosses[id].ShowHeroSpeak();
        }
    }
    /// <summary>
    /// A unit's rank comes from its place in the list, starting at 1. Non-hero ids still use up a
    /// rank. Example: with [boss 9, hero 4], hero 4 shows 2.
    /// </summary>
    public void SetHeroSpeed(List<KeyValuePair<int, double>> heroSpeedDic)
    {
        for(int i = 0; i < heroSpeedDic.Count; ++i)
        {
            int id = heroSpeedDic[i].Key;
            if(m_heros.ContainsKey(id))
            {
                m_heros[id].SetSpeed(i + 1);
            }
        }
    }

    public void HideHeroSpeed()
    {
        Dictionary<int, BattleHeroUIMgr>.Enumerator itUIInfo = m_heros.GetEnumerator();
        while(itUIInfo.MoveNext())
        {
            itUIInfo.Current.Value.HideSpeed();
        }
    }
}

/// <summary>
/// Holds one HP band, given by its max and min bounds, together with a color string. The
/// constructor stores the values exactly as passed and performs no checks.
/// </summary>
public class BattleBossHpSection
{
    public float m_maxHp;
    public float m_minHp;
    public string m_color;
    public BattleBossHpSection(float maxHp, float minHp, string color)
    {
        m_maxHp = maxHp;
        m_minHp = minHp;
        m_color = color;
    }
}
