/*
 * Drives the battle UI for one boss hero. This covers up to three copies of its health bar, skill
 * slots with cooldown sliders, state icons and target arrows, plus floating damage, crit, recovery
 * and state texts taken from four object pools. The constructor picks which panel copies to wire
 * from bossIdx and appends each copy to a set of parallel lists, so later updates loop over every
 * copy. InitiateBossUI must run before Update, the damage handlers and the HP handlers, because it
 * sets m_heroEntity, which they all read. Floating texts are collected in lists while an attack
 * plays and returned to their pools by HandleUnitAttackEndCmd, which then re-reads HP from the
 * hero's properties.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static GameClient;
using ProtoBuf;
using Games.GlobeDefine;
using Games.LogicObj;
using DataCenter;


public class BattleBossUIMgr
{
    /// <summary>
    /// Skill slots per panel copy, looked up as children BossSkill0 to BossSkill5; a hero's skills
    /// past this count get no icon or slider, though they are still mapped in
    /// m_skillIdxToSkillIDMap.
    /// </summary>
    private const int BOSS_SKILL_COUNT = 6;
    /// <summary>
    /// State icon slots per copy, StateIcon0 to StateIcon9; ResetStateIcons shows at most this many
    /// current states and leaves the rest out.
    /// </summary>
    private const int BOSS_STATE_COUNT = 10;
    /// <summary>
    /// 暴击伤害UI资源
    /// </summary>
    private ResourcePool m_critUiPool = null;

    /// <summary>
    /// 伤害UI资源
    /// </summary>
    private ResourcePool m_damageUiPool = null;

    /// <summary>
    /// 状态UI资源
    /// </summary>
    private ResourcePool m_stateUiPool = null;

    /// <summary>
    /// 恢复UI资源
    /// </summary>
    private ResourcePool m_recoveryUiPool = null;

    /// <summary>
    /// boss的UI血条
    /// </summary>
    private List<BossHpUI> m_bossHpList = null;

    /// <summary>
    /// 动态生成物体的根结点
    /// </summary>
    private GameObject m_oneTime = null;

    /// <summary>
    /// Cameras read by WorldPosToScreenPos for every placement; ResetCamera swaps them without
    /// rebuilding anything.
    /// </summary>
    private Camera m_gameCamera = null;
    private UICamera m_uiCamera = null;

    /// <summary>
    /// The boss hero whose values are shown; it stays null until InitiateBossUI sets it.
    /// </summary>
    private BattleHeroEntity m_heroEntity = null;

    /// <summary>
    /// 暴击伤害UI列表
    /// </summary>
    private List<GameObject> m_critGo = new List<GameObject>();

    /// <summary>
    /// 英雄伤害GO
    /// </summary>
    private List<GameObject> m_damageGo = new List<GameObject>();

    /// <summary>
    /// 英雄恢复GO
    /// </summary>
    private List<GameObject> m_recoveryGo = new List<GameObject>();


    /// <summary> 
    /// 状态UI
    /// </summary>
    private List<GameObject> m_stateGo = new List<GameObject>();

    /// <summary>
    /// Parallel lists: entry i of each list belongs to the i-th panel copy wired by the
    /// constructor, and element j of each array is skill slot j of that copy.
    /// </summary>
    private List<GameObject[]> m_bossSkills;
    private List<UITexture[]> m_bossSkillIcons;
    private List<UISlider[]> m_bossSkillSliders;

    /// <summary>
    /// The three root panels; HideUI hides all of them, whichever copies inside them were wired.
    /// </summary>
    private GameObject m_boss1;
    private GameObject m_boss2;
    private GameObject m_boss3;


    // UI Skill Tips
    private BattleBossSkillTipsDialog m_bossSkillTips;
    private UILabel m_bossSkillTipContent;
    private UISprite m_bossSkillTipBackground;
    /// <summary>
    /// Per-copy arrays of state icon sprites, all using the buff atlas assigned in
    /// InitBossUIComponent.
    /// </summary>
    private List<UISprite[]> m_bossStates;
    /// <summary>
    /// Active states keyed by state id, with the icon sprite name as value; the enumeration order
    /// of this dictionary decides which slot each icon lands in.
    /// </summary>
    private Dictionary<int, string> m_curStates;

    /// <summary>
    /// Rotating attach points: each floating number dequeues the front and re-enqueues it, so
    /// successive numbers appear at FX_Hit, HEAD, FX_Hand_L, FX_Hand_R and then FX_Hit again
    /// instead of stacking on one spot.
    /// </summary>
    private Queue<EffectAttachPoint> m_hitPoints;

    /// <summary>
    /// Last cooldown dictionary received, skill id to current cooldown, used as the numerator of
    /// each slider value.
    /// </summary>
    private Dictionary<int, int> m_heroCoolDown = null;

    /// <summary>
    /// Slot index to skill id, rebuilt by HandleCoolDownCmd in the enumeration order of
    /// m_heroEntity.m_skills.
    /// </summary>
    private Dictionary<int, int> m_skillIdxToSkillIDMap = null;

    /// <summary>
    /// Arrow objects per copy; m_arrowSpriteList gets two sprites per copy (Arrow0's, then
    /// Arrow1's), so SetSkillTarget restyles both arrows of every copy.
    /// </summary>
    private List<GameObject> m_arrow0List;
    private List<GameObject> m_arrow1List;
    private List<UISprite> m_arrowSpriteList;

    private HeroSpeakDialog m_speakDialog;
    /// <summary>
    /// Set by SetHeroSpeak and consumed by the next ShowHeroSpeak, so each queued line is shown
    /// once.
    /// </summary>
    private bool m_showDialog = false;
    /// <summary>
    /// Invoked with the clicked object after the skill tips open, if it is non-null.
    /// </summary>
    private Action<GameObject> m_guideEvent;

    /// <summary>
    /// bossIdx picks the copies. With 0, the copies are m_boss1 itself plus the Boss00 children of
    /// m_boss2 and m_boss3, three in all. With 1, they are the Boss01 children of m_boss2 and
    /// m_boss3. Any other value wires only Boss02 under m_boss3. The order of InitBossUIComponent
    /// calls fixes each copy's index in the parallel lists.
    /// </summary>
    public BattleBossUIMgr(GameObject battlePanel, GameObject m_boss1Panel, GameObject m_boss2Panel, GameObject m_boss3Panel, BattleBossSkillTipsDialog bossSkillTips,int bossIdx,Camera gameCamera, UICamera uiCamera, Action<GameObject> guideEvent, HeroSpeakDialog dialog)
    {
        m_speakDialog = dialog;
        m_boss1 = m_boss1Panel;
        m_boss2 = m_boss2Panel;
        m_boss3 = m_boss3Panel;
        m_guideEvent = guideEvent;
        m_bossSkillTips = bossSkillTips;
        m_gameCamera = gameCamera;
        m_uiCamera = uiCamera;
        // Root for all floating texts; it stays hidden until InitiateBossUI activates it, and
        // Update moves it to the hero each frame.
        m_oneTime = TGCommonFunc.GetGameObjectByName(battlePanel, "BossOneTime");
        m_oneTime.SetActive(false);

        m_skillIdxToSkillIDMap = new Dictionary<int, int>();

        // Each pool is built from its prefab with the shared count BattleHerosUIMgr.MaxInitUICount
        // and with m_oneTime as parent.
        GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject critInfo = resourceMgr.GetResourceByPath<GameObject>("FieldSys/CritValueInfo");
        m_critUiPool = new ResourcePool(critInfo, BattleHerosUIMgr.MaxInitUICount, m_oneTime);

        GameObject damageInfo = resourceMgr.GetResourceByPath<GameObject>("FieldSys/DamageValueInfo");
        m_damageUiPool = new ResourcePool(damageInfo, BattleHerosUIMgr.MaxInitUICount, m_oneTime);

        GameObject heroState = resourceMgr.GetResourceByPath<GameObject>("FieldSys/HeroStateType");
        m_stateUiPool = new ResourcePool(heroState, BattleHerosUIMgr.MaxInitUICount, m_oneTime);

        GameObject recoveryInfo = resourceMgr.GetResourceByPath<GameObject>("FieldSys/RecoveryValueInfo");
        m_recoveryUiPool = new ResourcePool(recoveryInfo, BattleHerosUIMgr.MaxInitUICount, m_oneTime);

        m_critGo = new List<GameObject>();
        m_damageGo = new List<GameObject>();
        m_recoveryGo = new List<GameObject>();
        m_stateGo = new List<GameObject>();

        m_bossHpList = new List<BossHpUI>();

        m_bossSkills = new List<GameObject[]>();
        m_bossSkillIcons = new List<UITexture[]>();
        m_bossSkillSliders = new List<UISlider[]>();
        m_bossStates = new List<UISprite[]>();

        m_arrow0List = new List<GameObject>();
        m_arrow1List = new List<GameObject>();
        m_arrowSpriteList = new List<UISprite>();

        // The buff atlas is shared by every state icon sprite, so the names stored in m_curStates
        // must exist in it.
        UIAtlas stateAtlas = resourceMgr.GetResourceByPath<UIAtlas>("ShareResources/Icon_Buff_Atlas");
        if (bossIdx == 0)
        {
            InitBossUIComponent(m_boss1, stateAtlas);

            GameObject boss2 = m_boss2.transform.FindChild("Boss00").gameObject;
            InitBossUIComponent(boss2, stateAtlas);

            GameObject boss3 = m_boss3.transform.FindChild("Boss00").gameObject;
            InitBossUIComponent(boss3, stateAtlas);
        }
        else if(bossIdx == 1)
        {
            GameObject boss2 = m_boss2.transform.FindChild("Boss01").gameObject;
            InitBossUIComponent(boss2, stateAtlas);

            GameObject boss3 = m_boss3.transform.FindChild("Boss01").gameObject;
            InitBossUIComponent(boss3, stateAtlas);
        }
        else
        {
            GameObject boss3 = m_boss3.transform.FindChild("Boss02").gameObject;
            InitBossUIComponent(boss3, stateAtlas);
        }

        // Hides every skill slot until HandleCoolDownCmd shows as many as the hero has skills.
        for (int i = 0; i < m_bossSkills.Count; ++i )
        {
            for (int j = 0 ; j < m_bossSkills[i].Length; ++j)
                m_bossSkills[i][j].SetActive(false);
        }

        m_curStates = new Dictionary<int, string>();

        // m_curStates is still empty here, so this only hides every state icon.
        ResetStateIcons();

        m_hitPoints = new Queue<EffectAttachPoint>();
        m_hitPoints.Enqueue(EffectAttachPoint.FX_Hit);
        m_hitPoints.Enqueue(EffectAttachPoint.HEAD);
        m_hitPoints.Enqueue(EffectAttachPoint.FX_Hand_L);
        m_hitPoints.Enqueue(EffectAttachPoint.FX_Hand_R);
    }

    /// <summary>
    /// Only swaps the camera references; objects already placed keep their positions until they are
    /// positioned again.
    /// </summary>
    public void ResetCamera(Camera gameCamera, UICamera uiCamera)
    {
        m_gameCamera = gameCamera;
        m_uiCamera = uiCamera;

    }

    /// <summary>
    /// Appends exactly one entry to each per-copy list, which keeps the lists the same length so
    /// one index names the same copy in all of them.
    /// </summary>
    private void InitBossUIComponent(GameObject parent, UIAtlas stateAtlas)
    {
        BossHpUI hpUI = new BossHpUI(parent);
        m_bossHpList.Add(hpUI);

        GameObject[] skills = new GameObject[BOSS_SKILL_COUNT];
        UITexture[] icons = new UITexture[BOSS_SKILL_COUNT];
        UISlider[] sliders = new UISlider[BOSS_SKILL_COUNT];
        for (int i = 0; i < BOSS_SKILL_COUNT; ++i)
        {
            skills[i] = TGCommonFunc.GetGameObjectByName(parent, "BossSkill" + i);
            icons[i] = TGCommonFunc.GetComponentByName<UITexture>(skills[i], "Sprite_SkillIcon");
            sliders[i] = TGCommonFunc.GetComponentByName<UISlider>(skills[i], "BossCDUISlider");
        }
        // One click handler sits on the container named BossSkill rather than on each slot; any
        // click opens the tips listing all skills.
        TGCommonFunc.AddBtnMsg(TGCommonFunc.GetGameObjectByName(parent, "BossSkill"), new UIMsgDelegate(OnSkillPressed), UIButtonMsg.Trigger.OnClick, (AudioType)30);
        
        m_bossSkills.Add(skills);
        m_bossSkillIcons.Add(icons);
        m_bossSkillSliders.Add(sliders);

        UISprite[] stateSprites = new UISprite[BOSS_STATE_COUNT];
        for (int i = 0; i < BOSS_STATE_COUNT; ++i)
        {
            stateSprites[i] = TGCommonFunc.GetComponentByName<UISprite>(parent, "StateIcon" + i);
            // The atlas must be set before ResetStateIcons assigns spriteName, or the names would
            // not resolve against the buff icons.
            stateSprites[i].atlas = stateAtlas;
        }
        m_bossStates.Add(stateSprites);

        GameObject arrow0 = TGCommonFunc.GetGameObjectByName(parent, "Arrow0");
        // The Arrow0 sprite is added before the Arrow1 sprite, so the sprite list holds pairs in
        // copy order.
        m_arrowSpriteList.Add(arrow0.GetComponentInChildren<UISprite>());
        arrow0.SetActive(false);
        m_arrow0List.Add(arrow0);

        GameObject arrow1 = TGCommonFunc.GetGameObjectByName(parent, "Arrow1");
        m_arrowSpriteList.Add(arrow1.GetComponentInChildren<UISprite>());
        arrow1.SetActive(false);
        m_arrow1List.Add(arrow1);
    }

    #region 初始化和卸载

    /// <summary>
    /// Reads hp, max hp and level from the hero's property dictionary, keyed by the enum names, and
    /// truncates each to int. If card data is missing it logs an error and passes a null atlas and
    /// an empty icon name. Every copy receives the same values.
    /// </summary>
    public void InitiateBossUI(int bossIdx, BattleHero heroEntity)
    {
        // The floating-text root becomes visible only once a hero exists to position it against.
        m_oneTime.SetActive(true);
        m_heroEntity = heroEntity.GetHeroEntity();
        int hpValue = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
        int hpMax = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];
        int level = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.level_.ToString()];
        SCardData cardData = game_client_.getCardData(heroEntity.GetHeroEntity().m_heroResourceID);
        UIAtlas icon = null;
        string iconName = string.Empty;
        if (null != cardData){
            icon = PubMethod.GetAtlasByAtlasName(cardData.atlasName_,false,false);
            iconName = cardData.cardIcon_;
        }
        else{
            EldaRaCore.LogError("Debug : 找不到卡牌数据 cardId =" + heroEntity.GetHeroEntity().m_heroResourceID);
        }
        string heroName = heroEntity.GetHeroEntity().m_heroName;

        for (int i = 0; i < m_bossHpList.Count; ++i)
        {
            m_bossHpList[i].InitData(hpMax, hpValue, level);
            m_bossHpList[i].SetNameAndIcon(heroName, icon, iconName);
        }

        //显示血条
        SetHpShow(true);
    }

    public void ShowSkillTips(bool show)
    {
        if (m_bossSkillTips != null)
        {
            m_bossSkillTips.Show(show);
        }
    }

    public void Uninitiate()
    {

    }

    /// <summary>
    /// 当切换到后台之后，重新切换回来的时候，刷新血条上的值，
    /// 因为有可能后台中的攻击指令之前都会被丢弃
    /// </summary>
    /// <param name="pauseStatus"></param>
    public void OnApplicationPause(bool pauseStatus)
    {
        // Only a resume refreshes the bar; a pause does nothing. Because m_heroEntity is
        // dereferenced, this needs InitiateBossUI to have run.
        if (pauseStatus == false)
        {
            int hpValue = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
            int hpMax = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];
            SetHeroHp(hpValue, hpMax);
        }
    }

    /// <summary>
    /// Pushes the same current and maximum HP to every copy's bar.
    /// </summary>
    private void SetHeroHp(int curHP, int totalHP)
    {
        for (int i = 0; i < m_bossHpList.Count; ++i)
        {
            m_bossHpList[i].SetHeroHp(curHP, totalHP);
        }
    }

    /// <summary>
    /// Forwards the same damage amount to every copy's bar; a negative amount comes from
    /// ShowAttackDamage when the absorb is larger than the damage back.
    /// </summary>
    private void SetDamage(int damage)
    {
        for (int i = 0; i < m_bossHpList.Count; ++i)
        {
            m_bossHpList[i].SetDamage(damage);
        }
    }
    #endregion

    /// <summary>
    /// 技能技能冷却
    /// </summary>
    /// <param name="heroCoolDown"></param>
    public void HandleCoolDownCmd(Dictionary<int, int> heroCoolDown)
    {
        m_heroCoolDown = heroCoolDown;

        // A null dictionary is treated as every skill being off cooldown.
        if (m_heroCoolDown == null)
        {
            m_heroCoolDown = new Dictionary<int, int>();
        }

        // Clearing first lets Add reuse indices from 0 without throwing on duplicate keys.
        m_skillIdxToSkillIDMap.Clear();

        for (int i = 0; i < m_bossSkills.Count; ++i)
        {
            for (int j = 0; j < m_bossSkills[i].Length; ++j)
            {
                m_bossSkills[i][j].SetActive(false);
            }
        }
        int index = 0;
        // With no skill dictionary, every slot stays hidden and the map stays empty.
        if (m_heroEntity.m_skills != null)
        {
            for (int i = 0; i < m_bossSkills.Count; ++i)
            {
                // For example, a hero with 3 skills shows slots 0 to 2 in each copy; one with 8
                // skills shows all 6.
                for (int j = 0; j < Mathf.Min(m_heroEntity.m_skills.Count, m_bossSkills[i].Length); ++j)
                {
                    m_bossSkills[i][j].SetActive(true);
                }
            }
            foreach (var item in m_heroEntity.m_skills)
            {
                m_skillIdxToSkillIDMap.Add(index, item.Key);
                SSkillData skillData = m_heroEntity.m_skills[item.Key].m_skillData;
                for (int i = 0; i < m_bossSkillIcons.Count; ++i)
                {
                    if (index < m_bossSkillIcons[i].Length)
                    {
                        m_bossSkillIcons[i][index].material = PubMethod.GetSkillIcon(skillData.skillIcon_);
                    }
                }
                for (int i = 0; i < m_bossSkillSliders.Count; ++i)
                {
                    if (index < m_bossSkillSliders[i].Length)
                    {
                        if (skillData.cooldown_round_ <= 0)
                        {
                            m_bossSkillSliders[i][index].value = 0.0f;
                        }
                        else
                        {
                            int coolDown;
                            m_heroCoolDown.TryGetValue(item.Key, out coolDown);
                            m_bossSkillSliders[i][index].value = (float)coolDown / (float)skillData.cooldown_round_;
                        }
                    }
                }

                index++;
            }
        }
    }

    /// <summary>
    /// The tips list follows the enumeration order of m_skills, the same order HandleCoolDownCmd
    /// uses to fill the slots.
    /// </summary>
    private void OnSkillPressed(GameObject go)
    {
        m_bossSkillTips.Show(true);

        List<SSkillData> skillList = new List<SSkillData>();
        foreach (var item in m_heroEntity.m_skills)
        {
            skillList.Add(item.Value.m_skillData);
        }
        m_bossSkillTips.Refresh(skillList);

        if (null != m_guideEvent)
        {
            m_guideEvent(go);
        }
        
    }

    public void ShowAttack(SSkillData skillData)
    {        
    }

    public void ShowAttackChange(string attackChangeStr)
    {
        if (!string.IsNullOrEmpty(attackChangeStr))
        {
            SetStateContent(m_oneTime, attackChangeStr, StateTypeEnum.AttackChange);
        }
    }
    
    #region
    /// <summary>
    /// 处理状态持有的回合数改变
    /// </summary>
    /// <param name="target_id"></param>
    /// <param name="state_sid"></param>
    /// <param name="state_id"></param>
    /// <param name="left_round"></param>
    public void HandleStateRoundChangeCmd(int target_id, int state_sid, int state_id, int left_round)
    {
        // The parameters are ignored; the icons are rebuilt from m_curStates because the round
        // count is not displayed.
        ResetStateIcons();
    }

    /// <summary>
    /// 添加状态
    /// </summary>
    /// <param name="state"></param>
    public void HandleAddStateCmd(SkillState state)
    {
        // A repeated state id keeps its first icon, and the check prevents Add from throwing on
        // the duplicate.
        if (!m_curStates.ContainsKey(state.state_.state_id_))
        {
            m_curStates.Add(state.state_.state_id_, state.state_data_.icon_);
        }
        ResetStateIcons();

        if (!string.IsNullOrEmpty(state.state_data_.stateName_))
        {
            SetStateContent(m_oneTime, state.state_data_.stateName_, StateTypeEnum.AttackState);
        }
    }

    /// <summary>
    /// 移除状态
    /// </summary>
    /// <param name="stateID"></param>
    public void HandleRemoveStateCmd(int stateID)
    {
        // Removing an unknown id just leaves the set unchanged before the rebuild.
        if (m_curStates.ContainsKey(stateID))
        {
            m_curStates.Remove(stateID);
        }
        ResetStateIcons();
    }

    /// <summary>
    /// 重新设置状态图标
    /// </summary>
    private void ResetStateIcons()
    {
        for (int i = 0; i < m_bossStates.Count; ++i)
        {
            for (int j = 0; j < BOSS_STATE_COUNT; ++j)
            {
                m_bossStates[i][j].gameObject.SetActive(false);
            }
        }
        int index = 0;
        foreach (KeyValuePair<int, string> item in m_curStates)
        {
            if (!string.IsNullOrEmpty(item.Value) && index < BOSS_STATE_COUNT)
            {
                bool has = false;
                for (int i = 0; i < m_bossStates.Count; ++i)
                {
                    has = true;
                    m_bossStates[i][index].gameObject.SetActive(true);
                    m_bossStates[i][index].spriteName = item.Value;
                }
                if (has)
                {
                    index++;
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// 播放
    /// </summary>
    /// <param name="time"></param>
    public void Update(double time)
    {
        m_oneTime.transform.position = WorldPosToScreenPos(m_gameCamera, m_uiCamera, m_heroEntity.GetEffectAttachPos(EffectAttachPoint.POSITION_BLOOD));
        for (int i = 0; i < m_bossHpList.Count; ++i)
        {
            m_bossHpList[i].Update(time);
        }
    }

    public void HideUI()
    {
        m_boss1.SetActive(false);
        m_boss2.SetActive(false);
        m_boss3.SetActive(false);
    }

    /// <summary>
    /// 控制血条的显隐
    /// </summary>
    /// <param name="show"></param>
    public void SetHpShow(bool show)
    {
        for (int i = 0; i < m_bossHpList.Count; ++i)
        {
            m_bossHpList[i].Show(show);
        }
    }

    public void RemoveHero()
    {
        
    }
    /// <summary>
    /// Returns all tracked floating texts to their pools, then resyncs the bar from the hero's
    /// properties, so values shown during the attack are replaced by the stored HP.
    /// </summary>
    public void HandleUnitAttackEndCmd()
    {
        for (int i = 0; i < m_critGo.Count; ++i)
            m_critUiPool.InActiveGameObject(m_critGo[i]);

        for (int i = 0; i < m_damageGo.Count; ++i)
            m_damageUiPool.InActiveGameObject(m_damageGo[i]);

        //临时方案,由于协议修改而产生的兼容性修改
        for (int i = 0; i < m_recoveryGo.Count; ++i)
            m_recoveryUiPool.InActiveGameObject(m_recoveryGo[i]);

        for (int i = 0; i < m_stateGo.Count; ++i)
            m_stateUiPool.InActiveGameObject(m_stateGo[i]);

        int hpValue = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
        int hpMax = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];
        SetHeroHp(hpValue, hpMax);
    }

    /// <summary>
    /// Zero shows nothing. Otherwise the absolute value appears at FX_Hit from the damage pool, and
    /// the bar is set from the stored properties rather than from the damage amount.
    /// </summary>
    private void NormalDamage(int damage)
    {
        if (damage == 0)
            return;

        GameObject go = SetDamageContent(m_damageUiPool, damage, EffectAttachPoint.FX_Hit);
        m_damageGo.Add(go);

        int hpValue = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
        int hpMax = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];
        SetHeroHp(hpValue, hpMax);
    }

    #region
    /// <summary>
    /// 处理状态扣血
    /// </summary>
    /// <param name="damage"></param>
    public void ShowStateDamageCmd(int damage, string damage_str)
    {
        NormalDamage(damage);

        if (!string.IsNullOrEmpty(damage_str))
        {
            SetStateContent(m_oneTime, damage_str, StateTypeEnum.StateDamage);
        }
    }


    public void ShowExtraDamageCmd(int attacker, SDamageInfo damage)
    {
        NormalDamage(damage.damage_sum_);
    }

    /// <summary>
    /// Crit results always use the crit pool. Other results use the damage pool for a positive sum,
    /// the recovery pool for a negative sum, and nothing for zero. For example, a sum of -40 that
    /// is not a crit shows "40" from the recovery pool. Then result and attacked-state texts float
    /// above the head.
    /// </summary>
    public void ShowAttackedDamage(SDamageInfo damage, int relation, List<string> attackedStateList)
    {
        SetDamage(damage.damage_sum_);

        GameClient.ESkillResult result = (GameClient.ESkillResult)damage.damage_result_;
        ResourcePool pool = null;
        List<GameObject> goList = null;
        if (result == GameClient.ESkillResult.ESR_DAMAGE_CRIT)
        {
            pool = m_critUiPool;
            goList = m_critGo;
        }
        else
        {
            if (damage.damage_sum_ > 0)
            {
                pool = m_damageUiPool;
                goList = m_damageGo;
            }
            else if (damage.damage_sum_ < 0)
            {
                pool = m_recoveryUiPool;
                goList = m_recoveryGo;
            }
        }
        // The attach point rotates even when no number ends up being shown.
        EffectAttachPoint point = m_hitPoints.Dequeue();
        m_hitPoints.Enqueue(point);

        // A crit whose sum is zero shows no number.
        if (pool != null && damage.damage_sum_ != 0)
        {
            GameObject go = SetDamageContent(pool, damage.damage_sum_, point, relation);
            goList.Add(go);
        }

        if (BattleHeroUIMap.m_attackedStateMap.ContainsKey((int)result))
        {
            GameObject go = SetStateContent(m_oneTime, BattleHeroUIMap.m_attackedStateMap[(int)result], StateTypeEnum.RealStateType);
            m_stateGo.Add(go);
        }

        for (int i = 0; i < attackedStateList.Count;++i )
        {
            GameObject go = SetStateContent(m_oneTime, attackedStateList[i], StateTypeEnum.AttackedState,i);
            m_stateGo.Add(go);
        }
    }

    /// <summary>
    /// The local transform is reset before the world position is set at the hero's HEAD point. The
    /// label colour comes from m_stateGOColorMap indexed by the state type, so every StateTypeEnum
    /// value used here needs an entry.
    /// </summary>
    private GameObject SetStateContent(GameObject parent, string content, StateTypeEnum type,int index = 0)
    {
        GameObject targetGo = m_stateUiPool.ActiveGameObject();
        if (parent != null)
        {
            targetGo.transform.parent = parent.transform;
        }
            
        targetGo.transform.localPosition = Vector3.zero;
        targetGo.transform.localScale = Vector3.one;
        targetGo.transform.localRotation = Quaternion.identity;
        targetGo.transform.position = WorldPosToScreenPos(m_gameCamera, m_uiCamera, m_heroEntity.GetEffectAttachPos(EffectAttachPoint.HEAD));
        UILabel dl = TGCommonFunc.GetComponentByName<UILabel>(targetGo, "DamageLabel");
        dl.text = content;
        Color color = BattleHeroUIMap.m_stateGOColorMap[(int)type];
        dl.color = color;

        Animation anim = targetGo.GetComponentInChildren<Animation>();
        anim.Play();

        return targetGo;
    }

    /// <summary>
    /// Relation 1 shows the "Strength" sprite and 2 shows "Weak"; any other value hides the
    /// relation sprite. The label shows the absolute value, so a recovery passed as -35 reads "35".
    /// </summary>
    private GameObject SetDamageContent(ResourcePool pool, int damage, EffectAttachPoint attackPoint, int relation = 0)
    {
        string relationStr = string.Empty;
        switch (relation)
        {
            case 1:
                relationStr = "Strength";
                break;
            case 2:
                relationStr = "Weak";
                break;
            default:
                break;
        }

        GameObject go = pool.ActiveGameObject();
        go.transform.parent = m_oneTime.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.transform.position = WorldPosToScreenPos(m_gameCamera, m_uiCamera, m_heroEntity.GetEffectAttachPos(attackPoint));

        UISpriteLabel sl = TGCommonFunc.GetComponentByName<UISpriteLabel>(go, "SpriteLabel_Damage");
        sl.text = Mathf.Abs(damage).ToString();

        UISprite sprite = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_Relation");
        if (sprite != null)
        {
            if (string.IsNullOrEmpty(relationStr))
            {
                sprite.enabled = false;
            }
            else
            {
                sprite.enabled = true;
                sprite.spriteName = relationStr;
            }
        }

        Animation anim = TGCommonFunc.GetComponentByName<Animation>(go, "Animation");
        anim.Play();

        return go;
    }

    /// <summary>
    /// A damage_back_ above zero floats as damage and an absorb_hp_ above zero floats as recovery,
    /// each at the next rotating point. The bar receives their difference: back 30 with absorb 10
    /// gives 20, and absorb 10 alone gives -10.
    /// </summary>
    public void ShowAttackDamage(SDamageInfo damage)
    {
        if (damage.damage_back_ > 0)
        {
            EffectAttachPoint point = m_hitPoints.Dequeue();
            m_hitPoints.Enqueue(point);
            GameObject go = SetDamageContent(m_damageUiPool, damage.damage_back_, point);
            m_damageGo.Add(go);
        }

        if (damage.absorb_hp_ > 0)
        {
            EffectAttachPoint point = m_hitPoints.Dequeue();
            m_hitPoints.Enqueue(point);
            GameObject go = SetDamageContent(m_recoveryUiPool, -damage.absorb_hp_, point);
            m_recoveryGo.Add(go);
        }

        SetDamage(damage.damage_back_ - damage.absorb_hp_);

        GameClient.ESkillResult result = (GameClient.ESkillResult)damage.damage_result_;
        if (BattleHeroUIMap.m_attackerStateMap.ContainsKey((int)result))
        {
            GameObject go = SetStateContent(m_oneTime, BattleHeroUIMap.m_attackerStateMap[(int)result], StateTypeEnum.RealStateType);       
            m_stateGo.Add(go);
        }
    }

    #region 反击
    /// <summary>
    /// Floats the localized "beatBack" text over the head and tracks it so the attack end returns
    /// it to the pool.
    /// </summary>
    public void SetBeatBackSkill()
    {
        LanguageMap map = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        GameObject go = SetStateContent(m_oneTime, map.Translate("beatBack", true), StateTypeEnum.RealStateType);
        m_stateGo.Add(go);
    }
    #endregion
    #endregion

    #region
    /// <summary>
    /// 处理单位属性改变
    /// </summary>
    /// <param name="propName"></param>
    /// <param name="proVal"></param>
    public void HandleUnitPropChangeCmd(string propName, double proVal)
    {
    }

    /// <summary>
    /// 设置单位属性
    /// </summary>
    /// <param name="prop_name"></param>
    /// <param name="prop_val"></param>
    public void setUnitPropCmd(string prop_name, double prop_val)
    {
        if (prop_name == BattleHeroPropertyType.hp_.ToString())
        {
            int hpMax = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];
            SetHeroHp((int)prop_val, hpMax);
        }
        else if (prop_name == BattleHeroPropertyType.hp_max_.ToString())
        {
            int hpValue = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
            SetHeroHp(hpValue, (int)prop_val);
        }
    }
    #endregion

    /// <summary>
    /// 世界坐标转屏幕坐标
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    public static Vector3 WorldPosToScreenPos(Camera gameCamera, UICamera uiCamera, Vector3 position)
    {
        Vector3 screenPosition = Vector3.zero;
        if (gameCamera != null && uiCamera != null)
        {
            position = gameCamera.WorldToScreenPoint(position);
            screenPosition = uiCamera.cachedCamera.ScreenToWorldPoint(position);
            screenPosition.z = 0.0f;
        }

        return screenPosition;
    }

    /// <summary>
    /// Arrow0 follows the first position and Arrow1 the second, each shown only when show is true
    /// and enough positions exist. Setting the world position first and then adding -80 to the
    /// local y places the arrow 80 units below the target in its parent's space.
    /// </summary>
    public void SetArrowPos(bool show)
    {
        List<Vector3> posList = m_heroEntity.GetArrowPosList();
        for (int i = 0; i < m_arrow0List.Count; ++i)
        {
            m_arrow0List[i].SetActive(posList.Count > 0 && show);
            if (posList.Count > 0)
            {
                m_arrow0List[i].transform.position = WorldPosToScreenPos(m_gameCamera, m_uiCamera, posList[0]);
                m_arrow0List[i].transform.localPosition =  m_arrow0List[i].transform.localPosition + new Vector3(0, -80.0f, 0);
            }
        }
        for (int i = 0; i < m_arrow1List.Count; ++i)
        {
            m_arrow1List[i].SetActive(posList.Count > 1 && show);
            if (posList.Count > 1)
            {
                m_arrow1List[i].transform.position = WorldPosToScreenPos(m_gameCamera, m_uiCamera, posList[1]);
                m_arrow1List[i].transform.localPosition =  m_arrow1List[i].transform.localPosition + new Vector3(0, -80.0f, 0);
            }
        }
    }

    /// <summary>
    /// An unmapped target type keeps the arrows' previous sprite, but the arrows are still shown.
    /// </summary>
    public void SetSkillTarget(SSkillTarget target)
    {
        EForceRelationType forceType = (EForceRelationType)target.target_type_;
        if(BattleHeroUIMap.m_targetTypeMap.ContainsKey((int)forceType))
        {
            for (int i = 0; i < m_arrowSpriteList.Count;++i)
            {
                m_arrowSpriteList[i].spriteName = BattleHeroUIMap.m_targetTypeMap[(int)forceType];
            }
        }
        SetArrowPos(true);
    }

    public void ClearTarget()
    {
        SetArrowPos(false);
    }

    /// <summary>
    /// Only queues the text and action; nothing appears until ShowHeroSpeak runs.
    /// </summary>
    public void SetHeroSpeak(string str, float time, Action action)
    {
        m_speakDialog.SetContents(str, time, action);
        m_showDialog = true;
    }
    /// <summary>
    /// Runs once per SetHeroSpeak call and places the dialog at the hero's HEAD point as projected
    /// at that moment.
    /// </summary>
    public void ShowHeroSpeak()
    {
        if (m_showDialog)
        {
            m_showDialog = false;
            Vector3 pos = WorldPosToScreenPos(m_gameCamera, m_uiCamera, m_heroEntity.GetEffectAttachPos(EffectAttachPoint.HEAD));
            m_speakDialog.Show(true);
            m_speakDialog.SetPosition(pos);
        }
    }
}
