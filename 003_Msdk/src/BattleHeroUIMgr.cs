/*
 * Drives the overhead UI of one battle hero: an HP bar with a green slider and a lagging gray
 * slider, plus level, element, target arrow, up to four status icons with round counters, a
 * skill-cast label, a speed badge and floating damage, recovery, crit and state text. The
 * constructor takes one bar from the shared pool passed in, finds its child widgets by name,
 * builds four private pools for floating text and seeds HP from the hero's property table. Battle
 * commands spawn floating objects into per-kind lists and push new HP through SetHeroHp. Update,
 * called each frame, drains the gray bar toward current HP and moves the bar and speech dialog to
 * the hero's screen position. RecyclingGameObject hands the floating objects back to their pools
 * at attack end and on removal, and Uninitiate destroys the bar and the private pools.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameClient;
public class BattleHeroUIMgr
{
    /// <summary>
    /// Number of status icon slots; the constructor expects children StateIcon0 to StateIcon3, and
    /// states beyond four stay in m_curStates without being drawn.
    /// </summary>
    private const int MAX_STATE_COUNT = 4;
    private ResourcePool m_heroUIPool = null;
    /// <summary>
    /// Created per hero in the constructor and released in Uninitiate; each object taken from these
    /// pools is kept in the matching list below until it is recycled.
    /// </summary>
    private ResourcePool m_critUiPool = null;
    private ResourcePool m_damageUiPool = null;
    private ResourcePool m_stateUiPool = null;
    private ResourcePool m_recoveryUiPool = null;

    private GameObject m_heroUI = null;
    /// <summary>
    /// Child toggled by ShowHeroUI, so hiding the bar leaves m_heroUI itself active and still
    /// positioned by Update.
    /// </summary>
    private GameObject m_heroUIHidable = null;

    private Camera m_gameCamera = null;
    private UICamera m_uiCamera = null;

    private BattleHeroEntity m_heroEntity = null;
    private UISlider m_HPSliderGreen = null;
    private UISlider m_HPSliderGray = null;

    private UILabel m_levelLabel = null;
    private UISprite m_arrow = null;

    private GameObject m_waiting = null;

    //数据类参数
    private int m_curHP = 0;
    /// <summary>
    /// HP before the latest change; the gray bar drains from here toward m_curHP.
    /// </summary>
    private int m_preHP = 0;
    /// <summary>
    /// Animated position of the gray bar, kept between m_preHP and m_curHP by Update.
    /// </summary>
    private int m_curHPGray = 0;
    /// <summary>
    /// Kept at least 1 by SetHeroHp.
    /// </summary>
    private int m_totalHP = 0;

    GameObject m_angryPosition = null;
    /// <summary>
    /// Parent node of every floating number; its transform is also the parent passed to the four
    /// floating-text pools.
    /// </summary>
    GameObject m_damagePosition = null;
    GameObject m_headPosition = null;

    Vector3 m_offsetPosition = Vector3.zero;

    //状态
    private UISprite[] m_states = null;
    /// <summary>
    /// Round-count labels, one per icon slot with the same index as m_states.
    /// </summary>
    private UILabel[] m_stateCD = null;

    GameObject m_skillEffect = null;
    UILabel m_skillName = null;
    UITexture m_skillIcon = null;

    //元素属性
    UISprite m_element = null;

    //对话框
    HeroSpeakDialog m_speakDialog = null;


    //press技能提示
    GameObject m_pressTips = null;
    UISprite m_tipsArrow = null;

    //速度滤镜
    GameObject m_speedGO = null;
    UISprite m_speedSprite = null;

    //显示列表 用于批量回收
    List<GameObject> m_critGo = null;
    /// <summary>
    /// Objects handed out since the last RecyclingGameObject call, grouped by the pool they came
    /// from.
    /// </summary>
    List<GameObject> m_damageGo = null;
    List<GameObject> m_recoveryGo = null;
    List<GameObject> m_stateGo = null;
    List<GameObject> m_angryGo = null;

    /// <summary>
    /// Icon sprite name and remaining rounds of one active state; m_curStates keys these by state
    /// id.
    /// </summary>
    private class StateUIInfo
    {
        public string Icon;
        public int LeftRound;
    }

    // 当前状态
    Dictionary<int, StateUIInfo> m_curStates = null;

    // 受伤点轮播
    Queue<EffectAttachPoint> m_hitPoints = null;
    /// <summary>
    /// Shown and hidden together with the waiting label by ShowWaiting.
    /// </summary>
    GameObject m_heroSliderBg = null;
    /// <summary>
    /// Id of the hero's default skill, whose name ShowAttack does not display; stays 0 when there
    /// is no entity or no default skill.
    /// </summary>
    int m_defaultSkillID = 0;

    public BattleHeroUIMgr(ResourcePool heroUiPool, Camera gameCamera, UICamera uiCamera, BattleHero heroEntity, HeroSpeakDialog speakDialog)
    {
        m_heroUIPool = heroUiPool;

        m_gameCamera = gameCamera;
        m_uiCamera = uiCamera;

        //创建npc的血条UI
        m_heroEntity = heroEntity.GetHeroEntity();
        m_heroUI = m_heroUIPool.ActiveGameObject();
        if (m_heroEntity != null)
        {
            m_heroUI.name = m_heroEntity.m_heroID + "HP";
        }

        m_damagePosition = TGCommonFunc.GetGameObjectByName(m_heroUI, "Damage");
        m_headPosition = TGCommonFunc.GetGameObjectByName(m_heroUI, "Head");
        m_heroUIHidable = TGCommonFunc.GetGameObjectByName(m_heroUI, "Hidable");
        m_angryPosition = TGCommonFunc.GetGameObjectByName(m_heroUI, "Angry");


        //初始化血条飘字对象池
        GameResourceMgr resourceMgr = EldaRaCore.GetIntance().GetResourceMgr();
        GameObject tempContent = resourceMgr.GetResourceByPath<GameObject>("FieldSys/CritValueInfo");
        // Each floating-text prefab gets its own pool sized by BattleHerosUIMgr.MaxInitUICount,
        // all parented to the Damage node found above.
        m_critUiPool = new ResourcePool(tempContent, BattleHerosUIMgr.MaxInitUICount, m_damagePosition);

        tempContent = resourceMgr.GetResourceByPath<GameObject>("FieldSys/DamageValueInfo");
        m_damageUiPool = new ResourcePool(tempContent, BattleHerosUIMgr.MaxInitUICount, m_damagePosition);

        tempContent = resourceMgr.GetResourceByPath<GameObject>("FieldSys/HeroStateType");
        m_stateUiPool = new ResourcePool(tempContent, BattleHerosUIMgr.MaxInitUICount, m_damagePosition);

        tempContent = resourceMgr.GetResourceByPath<GameObject>("FieldSys/RecoveryValueInfo");
        m_recoveryUiPool = new ResourcePool(tempContent, BattleHerosUIMgr.MaxInitUICount, m_damagePosition);

        //初始化状态icon
        UIAtlas atlas = resourceMgr.GetResourceByPath<UIAtlas>("ShareResources/Icon_Buff_Atlas");

        //初始化收集容器
        m_critGo = new List<GameObject>();
        m_damageGo = new List<GameObject>();
        m_recoveryGo = new List<GameObject>();
        m_stateGo = new List<GameObject>();
        m_angryGo = new List<GameObject>();

        m_HPSliderGreen = TGCommonFunc.GetComponentByName<UISlider>(m_heroUI, "SliderHPGreen");
        m_HPSliderGray = TGCommonFunc.GetComponentByName<UISlider>(m_heroUI, "SliderHPGray");
        m_heroSliderBg = TGCommonFunc.GetGameObjectByName(m_heroUI, "Background1");
        m_HPSliderGray.gameObject.SetActive(false);

        m_levelLabel = TGCommonFunc.GetComponentByName<UILabel>(m_heroUI, "LevelLabel");
        m_arrow = TGCommonFunc.GetComponentByName<UISprite>(m_heroUI, "Arrow");

        //元素属性
        m_element = TGCommonFunc.GetComponentByName<UISprite>(m_heroUI, "Sprite_Element");
        if (m_heroEntity != null)
        {
            m_element.spriteName = m_heroEntity.m_element.ToString();
        }

        //等待标签
        m_waiting = TGCommonFunc.GetGameObjectByName(m_heroUI, "Waiting");
        // Hides both the waiting label and the slider background.
        ShowWaiting(false);


        //绘制技能吟唱标签
        m_skillEffect = TGCommonFunc.GetGameObjectByName(m_heroUI, "SkillInfo");
        // The SkillInfo node must have children SkillNameLabel and SkillIcon, or these lookups
        // fail.
        m_skillName = m_skillEffect.transform.FindChild("SkillNameLabel").GetComponent<UILabel>();
        m_skillIcon = m_skillEffect.transform.FindChild("SkillIcon").GetComponent<UITexture>();

        m_states = new UISprite[MAX_STATE_COUNT];
        m_stateCD = new UILabel[MAX_STATE_COUNT];
        for (int i = 0; i < MAX_STATE_COUNT; i++)
        {
            // Each StateIcon child must itself contain a child LevelLabel, used as its round
            // counter.
            m_states[i] = TGCommonFunc.GetComponentByName<UISprite>(m_heroUI, "StateIcon" + i);
            m_states[i].atlas = atlas;
            m_stateCD[i] = m_states[i].transform.FindChild("LevelLabel").GetComponent<UILabel>();
        }

        m_speedGO = TGCommonFunc.GetGameObjectByName(m_heroUI, "SpeedBox");
        m_speedSprite = TGCommonFunc.GetComponentByName<UISprite>(m_speedGO, "Sprite_Speed");

        if (m_heroEntity != null)
        {
            // HP values come from the property dictionary keyed by the enum member names and are
            // truncated to int.
            m_curHP = m_preHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
            m_totalHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];
        }

        ShowHeroUI(true);
        // m_curHP and m_totalHP already equal these arguments, so SetHeroHp takes its no-change
        // branch: it only sets the green slider and makes m_preHP equal m_curHP, so the gray bar
        // starts at rest.
        SetHeroHp((int)m_curHP, (int)m_totalHP);
        if (m_heroEntity != null)
        {
            m_levelLabel.text = ((int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.level_.ToString()]).ToString();
        }
        // Hides the target arrow until SetSkillTarget shows it.
        ClearTarget();

        SSkillData defaultSkill = null;
        if (m_heroEntity != null)
        {
            defaultSkill = EldaRaCore.GetIntance().getDefaultSkill(m_heroEntity.m_heroID);
        }

        if (defaultSkill != null)
        {
            m_defaultSkillID = defaultSkill.skill_id_;
        }

        // Skill label stays hidden until ShowAttack shows it for a named skill.
        m_skillEffect.SetActive(false);

        // 初始化状态字典
        m_curStates = new Dictionary<int, StateUIInfo>();
        // 初始化icon列表
        ResetStateIcons();

        // Floating numbers rotate through these attach points: each use dequeues the front and
        // enqueues it again, so hits land on FX_Hit, HEAD, FX_Hand_L, FX_Hand_R, then FX_Hit
        // again.
        m_hitPoints = new Queue<EffectAttachPoint>();
        m_hitPoints.Enqueue(EffectAttachPoint.FX_Hit);
        m_hitPoints.Enqueue(EffectAttachPoint.HEAD);
        m_hitPoints.Enqueue(EffectAttachPoint.FX_Hand_L);
        m_hitPoints.Enqueue(EffectAttachPoint.FX_Hand_R);

        m_speakDialog = speakDialog;

        HideSpeed();
    }

    public void Uninitiate()
    {
        // The bar is destroyed here instead of being returned to m_heroUIPool; afterwards the
        // private pools are torn down and their fields cleared.
        GameObject.Destroy(m_heroUI);
        m_critUiPool.Uninitiate();
        m_damageUiPool.Uninitiate();
        m_stateUiPool.Uninitiate();
        m_recoveryUiPool.Uninitiate();

        m_heroUI = null;

        m_critUiPool = null;
        m_damageUiPool = null;
        m_stateUiPool = null;
        m_recoveryUiPool = null;
    }

    public void HandleCoolDownCmd(Dictionary<int, int> heroCoolDown)
    {

    }

    public void OnApplicationPause(bool pauseStatus)
    {
        // On resume (pauseStatus false) HP is read again from the entity so the bar matches it
        // after the pause.
        if (!pauseStatus)
        {
            //重置血条数据
            int curHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
            int totalHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];

            SetHeroHp(curHP, totalHP);
        }
    }

    #region action 表现 对外接口
    //状态指令
    public void HandleAddStateCmd(SkillState state)
    {
        // 添加和刷新状态只显示图标
        m_curStates[state.state_.state_id_] = new StateUIInfo()
        {
            Icon = state.state_data_.icon_,
            LeftRound = state.state_.left_round_
        };
        // The indexer above adds a new state or overwrites one with the same id, so refreshing a
        // state replaces its icon and rounds; the icon row is then redrawn from scratch.
        ResetStateIcons();

        // A named state also floats its name above the head, tracked in m_stateGo for recycling.
        if (!string.IsNullOrEmpty(state.state_data_.stateName_))
        {
            GameObject ga = SetStateContent(m_headPosition, state.state_data_.stateName_, StateTypeEnum.AttackState);
            m_stateGo.Add(ga);
        }
    }

    //删除状态
    public void HandleRemoveStateCmd(int stateID)
    {
        // 删除状态只删除图标
        if (m_curStates.ContainsKey(stateID))
        {
            m_curStates.Remove(stateID);
        }
        // Redraws even when the id was not present.
        ResetStateIcons();
    }

    //增加伤害 例如背刺之类的需要再计算
    public void ShowExtraDamageCmd(int attacker, SDamageInfo damage)
    {
        // Shows damage_sum_ through the same path as state damage.
        NormalDamage(damage.damage_sum_);
    }

    //刷新状态回合
    public void HandleStateRoundChangeCmd(int target_id, int state_sid, int state_id, int left_round)
    {
        // Unknown state ids are ignored and the icons are redrawn unchanged.
        if (m_curStates.ContainsKey(state_id))
        {
            m_curStates[state_id].LeftRound = left_round;
        }
        ResetStateIcons();
    }

    //绘制状态UI
    private void ResetStateIcons()
    {
        // All slots are hidden first so slots freed by removed states do not keep old icons or
        // counters.
        for (int i = 0; i < MAX_STATE_COUNT; i++)
        {
            m_states[i].gameObject.SetActive(false);
            m_stateCD[i].gameObject.SetActive(false);
        }

        int stateIndex = 0;
        // Slots fill in dictionary enumeration order; a state with an empty icon takes no slot,
        // and with five iconed states only the first four are drawn.
        foreach (StateUIInfo state in m_curStates.Values)
        {
            // 图标为空和数量超过上限都不显示
            if (!string.IsNullOrEmpty(state.Icon) && (stateIndex < MAX_STATE_COUNT))
            {
                m_states[stateIndex].gameObject.SetActive(true);
                m_states[stateIndex].spriteName = state.Icon;
                // 只有回合数大于0才显示
                int leftRound = state.LeftRound;
                // Counter shows only for positive rounds, so a state with 0 rounds left shows its
                // icon alone.
                if (leftRound > 0)
                {
                    m_stateCD[stateIndex].gameObject.SetActive(true);
                    m_stateCD[stateIndex].text = leftRound.ToString();
                }
                stateIndex++;
            }
        }
    }

    //设置当前HP和最大HP
    private void SetHeroHp(int curHP, int totalHP)
    {
        // On a change, both m_preHP and the gray position start from the old m_curHP. Example:
        // total 1000, HP 800 to 500 puts green at 0.5 at once while gray is left at 800 for Update
        // to drain; a heal from 500 to 800 holds both sliders at 0.5 and Update then sets them to
        // 0.8.
        if (curHP != m_curHP || totalHP != m_totalHP)
        {
            m_curHPGray = m_preHP = m_curHP;

            //数值合法性检测
            m_totalHP = Mathf.Clamp(totalHP, 1, Int32.MaxValue);
            // Current HP is clamped into 0 to the new total, so overkill damage shows as an empty
            // bar.
            m_curHP = Mathf.Clamp(curHP, 0, m_totalHP);

            if (m_curHP < m_preHP)
            {
                m_HPSliderGreen.value = (float)m_curHP / (float)m_totalHP;
            }
            else if (m_curHP > m_preHP)
            {
                m_HPSliderGreen.value = (float)m_preHP / (float)m_totalHP;
                m_HPSliderGray.value = (float)m_preHP / (float)m_totalHP;
            }
            else
            {
                m_HPSliderGreen.value = (float)m_curHP / (float)m_totalHP;
                m_HPSliderGray.value = (float)m_curHP / (float)m_totalHP;
            }
        }
        else
        {
            // No change: making m_preHP equal m_curHP stops any gray drain still running.
            m_preHP = m_curHP;

            //数值合法性检测
            m_totalHP = Mathf.Clamp(totalHP, 1, Int32.MaxValue);

            m_HPSliderGreen.value = (float)curHP / (float)totalHP;
        }
    }

    public void Update(double time)
    {
        // Screen position of the hero's blood attach point, computed each frame through
        // BattleBossUIMgr.
        Vector3 ScreenPos = BattleBossUIMgr.WorldPosToScreenPos(m_gameCamera, m_uiCamera, m_heroEntity.GetBloodAttachPos());

        //hp灰色条移动逻辑
        float moveHPPercent = (m_preHP - m_curHP) * Mathf.Max(Time.deltaTime, 0.05f);
        int moveHPGray = (int)moveHPPercent;

        // Clamping between m_preHP and m_curHP keeps the gray bar from passing the new HP; the
        // second clamp keeps it inside the bar's range.
        m_curHPGray = Mathf.Clamp(m_curHPGray - moveHPGray, Mathf.Min(m_preHP, m_curHP), Mathf.Max(m_preHP, m_curHP));
        m_curHPGray = Mathf.Clamp(m_curHPGray, 0, m_totalHP);

        // A heal gives a negative step, so it lands in the else branch and both sliders jump to
        // the healed value.
        if (moveHPGray > 0)
        {
            m_HPSliderGray.value = (float)m_curHPGray / (float)m_totalHP;
        }
        else
        {
            m_HPSliderGreen.value = (float)m_curHP / (float)m_totalHP;
            m_HPSliderGray.value = (float)m_curHP / (float)m_totalHP;
        }

        // Bar and speech dialog follow the hero each frame.
        m_heroUI.transform.position = ScreenPos;
        m_speakDialog.SetPosition(ScreenPos);
    }

    //移除npc
    public void RemoveHero()
    {
        // Hides the bar and recycles floating text before handing the bar back to the shared pool;
        // the private pools stay until Uninitiate.
        ShowHeroUI(false);
        RecyclingGameObject();

        m_heroUIPool.InActiveGameObject(m_heroUI);
    }

    //英雄坠毁
    public void HeroDead()
    {
        ShowHeroUI(false);
    }

    //复活
    public void HeroRevive()
    {
        // ShowHeroUI also checks GetIsDead, so the bar reappears only once the entity no longer
        // reports dead.
        ShowHeroUI(true);
    }

    //显示技能名称和图标
    public void ShowAttack(SSkillData skillData)
    {
        // The default skill and skills with an empty name show no label.
        if (skillData.skill_id_ != m_defaultSkillID && !string.IsNullOrEmpty(skillData.skillName_))
        {
            m_skillEffect.SetActive(false);
            // Toggling off then on restarts the label even when it is already showing, so
            // components that react on enable run again.
            m_skillEffect.SetActive(true);
            LanguageMap lang = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
            m_skillName.text = lang.Translate(skillData.skillName_);
            m_skillIcon.material = PubMethod.GetSkillIcon(skillData.skillIcon_);
        }
    }

    // 显示技能变身信息
    public void ShowAttackChange(string attackChangeStr)
    {
        // Empty text shows nothing.
        if (!string.IsNullOrEmpty(attackChangeStr))
        {
            GameObject ga = SetStateContent(m_headPosition, attackChangeStr, StateTypeEnum.AttackChange);
            m_stateGo.Add(ga);
        }
    }

    //显示隐藏hpui
    public void ShowHeroUI(bool show)
    {
        // The bar is hidden whenever the entity reports dead, whatever is passed in.
        m_heroUIHidable.SetActive(show && !m_heroEntity.GetIsDead());
    }

    //技能结束
    public void HandleUnitAttackEndCmd()
    {
        // Ends an attack: floating text is recycled, the skill label hidden and HP synced again
        // from the entity.
        RecyclingGameObject();
        m_skillEffect.SetActive(false);

        int curHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
        int totalHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];

        SetHeroHp(curHP, totalHP);
    }

    //回收游戏物体
    public void RecyclingGameObject()
    {
        // 重击
        for (int i = 0; i < m_critGo.Count; i++)
        {
            m_critUiPool.InActiveGameObject(m_critGo[i]);
        }
        m_critGo.Clear();//已经回收了 清除list

        // 受击
        for (int i = 0; i < m_damageGo.Count; i++)
        {
            m_damageUiPool.InActiveGameObject(m_damageGo[i]);
        }
        m_damageGo.Clear();

        //回复
        for (int i = 0; i < m_recoveryGo.Count; i++)
        {
            m_recoveryUiPool.InActiveGameObject(m_recoveryGo[i]);
        }
        m_recoveryGo.Clear();

        //状态
        for (int i = 0; i < m_stateGo.Count; i++)
        {
            m_stateUiPool.InActiveGameObject(m_stateGo[i]);
        }
        m_stateGo.Clear();
    }

    //显示普通伤害
    private void NormalDamage(int damage)
    {
        // The sign picks the pool: positive uses the damage pool, negative the recovery pool, and
        // zero shows nothing and leaves the HP bar alone.
        ResourcePool pool = null;
        List<GameObject> listGo = new List<GameObject>();

        if (damage > 0)
        {
            pool = m_damageUiPool;
            listGo = m_damageGo;
        }
        else if (damage < 0)
        {
            pool = m_recoveryUiPool;
            listGo = m_recoveryGo;
        }
        if (pool != null)
        {
            // Always shown at FX_Hit; this path does not use the rotating hit points.
            GameObject ga = SetDamageContent(pool, damage, EffectAttachPoint.FX_Hit);
            listGo.Add(ga);

            //刷新血条
            m_curHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
            m_totalHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];
            SetHeroHp(m_curHP, m_totalHP);
        }

    }

    //状态伤害
    public void ShowStateDamageCmd(int damage, string damage_str)
    {
        // Shows the number, then optionally the damage text above the head.
        NormalDamage(damage);
        //特殊类型伤害

        if (!string.IsNullOrEmpty(damage_str))
        {
            GameObject ga = SetStateContent(m_headPosition, damage_str, StateTypeEnum.StateDamage);
            m_stateGo.Add(ga);
        }
    }

    // 设置伤害内容
    private GameObject SetDamageContent(ResourcePool pool, int damage, EffectAttachPoint attackPoint, int relation = 0)
    {
        // Relation 1 shows the "Strength" sprite, 2 shows "Weak", and any other value hides the
        // relation sprite.
        string spriteName = string.Empty;
        if (relation == 1)
        {
            spriteName = "Strength";
        }
        else if (relation == 2)
        {
            spriteName = "Weak";
        }

        GameObject ga = pool.ActiveGameObject();
        // Reparented under the Damage node with local transform reset, then moved to the screen
        // position of the chosen attach point.
        ga.transform.parent = m_damagePosition.transform;
        ga.transform.localScale = Vector3.one;
        ga.transform.localPosition = Vector3.zero;
        ga.transform.position = BattleBossUIMgr.WorldPosToScreenPos(m_gameCamera, m_uiCamera, m_heroEntity.GetEffectAttachPos(attackPoint));

        //伤害数值显示
        UISpriteLabel spriteLabel = TGCommonFunc.GetComponentByName<UISpriteLabel>(ga, "SpriteLabel_Damage");
        // Absolute value, so a recovery passed as -120 shows as "120"; the pool alone marks it as
        // recovery.
        spriteLabel.text = Mathf.Abs(damage).ToString();

        // 元素
        UISprite relationSprite = TGCommonFunc.GetComponentByName<UISprite>(ga, "Sprite_Relation");
        // The relation sprite is optional in the prefab.
        if (relationSprite != null)
        {
            if (string.IsNullOrEmpty(spriteName))
            {
                relationSprite.enabled = false;
            }
            else
            {
                relationSprite.enabled = true;
                relationSprite.spriteName = spriteName;
            }
        }

        Animation am = TGCommonFunc.GetComponentByName<Animation>(ga, "Animation");
        // Expects a child named Animation with an Animation component.
        am.Play();

        return ga;
    }

    //攻击自己  选择源
    public void ShowAttackedDamage(SDamageInfo damage, int relation, List<string> attackedStateList)
    {
        // HP comes from the cached m_curHP, not the entity: 800 with damage_sum_ 300 becomes
        // SetHeroHp(500, total), and a negative sum raises HP.
        SetHeroHp(m_curHP - damage.damage_sum_, m_totalHP);

        ESkillResult damageResult = (ESkillResult)damage.damage_result_;

        GameObject ga = null;
        ResourcePool pool = null;
        List<GameObject> listGO = null;

        // A critical result uses the crit pool whatever the sign of the damage.
        if (damageResult == ESkillResult.ESKILL_RESULT_CRITICAL)
        {
            pool = m_critUiPool;
            listGO = m_critGo;
        }
        else if (damage.damage_sum_ > 0)
        {
            pool = m_damageUiPool;
            listGO = m_damageGo;
        }
        else if (damage.damage_sum_ < 0)
        {
            pool = m_recoveryUiPool;
            listGO = m_recoveryGo;
        }

        // The hit point rotates even when no number is shown.
        EffectAttachPoint attackPoint = m_hitPoints.Dequeue();
        m_hitPoints.Enqueue(attackPoint);

        // A zero sum shows no number, even for a critical result.
        if (pool != null && damage.damage_sum_ != 0)
        {
            ga = SetDamageContent(pool, damage.damage_sum_, attackPoint, relation);
            listGO.Add(ga);
        }

        //状态伤害 例如失衡 子弹时间等伤害的功能
        if (BattleHeroUIMap.m_attackedStateMap.ContainsKey((int)damageResult))
        {
            GameObject ga2 = SetStateContent(m_headPosition, BattleHeroUIMap.m_attackedStateMap[(int)damageResult], StateTypeEnum.RealStateType);
            m_stateGo.Add(ga2);
        }

        // Each entry of attackedStateList floats as its own text; the list must not be null.
        for (int i = 0; i < attackedStateList.Count; i++)
        {
            GameObject ga3 = SetStateContent(m_headPosition, attackedStateList[i], StateTypeEnum.AttackedState);
            m_stateGo.Add(ga3);
        }
    }

    // 设置内容方法
    private GameObject SetStateContent(GameObject parent, string content, StateTypeEnum type, int index = 0)
    {
        // Parented under the given node when there is one, then moved to the screen position of
        // the head attach point.
        GameObject ga = m_stateUiPool.ActiveGameObject();
        if (parent != null)
        {
            ga.transform.parent = parent.transform;
        }
        ga.transform.localPosition = Vector3.zero;
        ga.transform.localScale = Vector3.one;
        ga.transform.localRotation = Quaternion.identity;
        ga.transform.position = BattleBossUIMgr.WorldPosToScreenPos(m_gameCamera, m_uiCamera, m_heroEntity.GetEffectAttachPos(EffectAttachPoint.HEAD));
        // Lowered 10 units per enum value of the type plus 10 per index, so kinds of text stack at
        // separate heights; a type with value 2 and index 0 sits 20 units down.
        ga.transform.localPosition -= new Vector3(0f, (float)((int)type * 10 + index * 10), 0f);

        UILabel label = TGCommonFunc.GetComponentByName<UILabel>(ga, "DamageLabel");
        if (label != null)
        {
            label.text = content;
            // The color for the type fills both gradient ends, giving one flat color.
            Color color = BattleHeroUIMap.m_stateGOColorMap[(int)type];
            label.gradientTop = color;
            label.gradientBottom = color;
        }

        // Includes inactive children and plays the first Animation found, logging an error when
        // there is none.
        Animation[] ams = ga.GetComponentsInChildren<Animation>(true);
        if (ams != null && ams.Length > 0)
        {
            ams[0].Play();
        }
        else
        {
            EldaRaCore.LogError("Debug : 找不到animation");
        }

        return ga;
    }

    //攻击他人
    public void ShowAttackDamage(SDamageInfo damage)
    {
        //需要弹的数字
        if (damage.damage_back_ > 0 )
        {
            // A positive damage_back_ floats as damage on this hero at the next hit point.
            EffectAttachPoint attackPoint = m_hitPoints.Dequeue();
            m_hitPoints.Enqueue(attackPoint);
            GameObject ga = SetDamageContent(m_damageUiPool, damage.damage_back_, attackPoint);
            m_damageGo.Add(ga);
        }

        if (damage.absorb_hp_ > 0)
        {
            EffectAttachPoint attackPoint = m_hitPoints.Dequeue();
            m_hitPoints.Enqueue(attackPoint);
            // Absorbed HP floats from the recovery pool at the next hit point.
            GameObject ga = SetDamageContent(m_recoveryUiPool, -damage.absorb_hp_, attackPoint);
            m_recoveryGo.Add(ga);
        }

        // Net change on the cached HP: 800 with damage_back_ 50 and absorb_hp_ 120 becomes 870.
        SetHeroHp(m_curHP - damage.damage_back_ + damage.absorb_hp_, m_totalHP);

        ESkillResult damageResult = (ESkillResult)damage.damage_result_;

        //状态伤害 例如失衡 子弹时间等伤害的功能
        if (BattleHeroUIMap.m_attackerStateMap.ContainsKey((int)damageResult))
        {
            GameObject ga = SetStateContent(m_headPosition, BattleHeroUIMap.m_attackerStateMap[(int)damageResult], StateTypeEnum.RealStateType);
            m_stateGo.Add(ga);
        }
    }

    //反击显示
    public void SetBeatBackSkill()
    {
        LanguageMap lang = TGLocalDataManager.GetLocalDataMap<LanguageMap>();
        // Text comes from the "beatBack" entry of the language map.
        GameObject ga = SetStateContent(m_headPosition, lang.Translate("beatBack"), StateTypeEnum.RealStateType);

        m_stateGo.Add(ga);
    }

    //处理单位属性改变的指令
    public void HandleUnitPropChangeCmd(string propName, double proVal)
    {
    }

    // 为属性管理器设置单位属性指令所用
    public void setUnitPropCmd(string prop_name, double prop_val)
    {
        // Only hp_ and hp_max_ change the bar; the other half of the pair is read from the entity,
        // and other properties are ignored.
        if (prop_name == BattleHeroPropertyType.hp_.ToString())
        {
            int totalHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_max_.ToString()];
            SetHeroHp((int)prop_val, totalHP);
        }
        else if (prop_name == BattleHeroPropertyType.hp_max_.ToString())
        {
            int curHP = (int)m_heroEntity.GetHeroProperty().m_propertys[BattleHeroPropertyType.hp_.ToString()];
            SetHeroHp(curHP, (int)prop_val);
        }
    }

    //设置敌对目标
    public void SetSkillTarget(SSkillTarget target)
    {
        EForceRelationType type = (EForceRelationType)target.target_type_;
        // Target types with no mapping leave the arrow as it was.
        if (BattleHeroUIMap.m_targetTypeMap.ContainsKey((int)type))
        {
            m_arrow.gameObject.SetActive(true);
            m_arrow.spriteName = BattleHeroUIMap.m_targetTypeMap[(int)type];
        }
    }

    //清楚敌对目标
    public void ClearTarget()
    {
        m_arrow.gameObject.SetActive(false);
    }

    //显示等待
    public void ShowWaiting(bool show)
    {
        m_waiting.SetActive(show);
        m_heroSliderBg.SetActive(show);
    }

    //设置制怒改变值
    public void SetAddAngry(int angry)
    {
    }

    //显示愤怒值改变
    public void ShowAddAngry()
    {
        // Replays the AngryLabel animation on each tracked object.
        for (int i = 0; i < m_angryGo.Count; ++i)
        {
            m_angryGo[i].SetActive(true);
            Animation angryAnimation = TGCommonFunc.GetComponentByName<Animation>(m_angryGo[i], "AngryLabel");
            angryAnimation.Play();
        }
    }

    /// <summary>
    /// Set by SetHeroSpeak and consumed by ShowHeroSpeak, so the dialog shows once per SetHeroSpeak
    /// and only when that call came first.
    /// </summary>
    bool m_showDialog = false;
    //设置英雄说话
    public void SetHeroSpeak(string str, float time, Action action)
    {
        m_showDialog = true;
        m_speakDialog.SetContents(str, time, action);
    }

    public void ShowHeroSpeak()
    {
        if (m_showDialog)
        {
            m_showDialog = false;
            m_speakDialog.Show(true);
        }
    }

    //速度改变
    public void SetSpeed(int speed)
    {
        m_speedGO.SetActive(true);
        if (m_speedSprite != null)
        {
            // The sprite name is built from the speed, so speed 3 shows "sequence_3"; the box is
            // shown even without a sprite.
            m_speedSprite.spriteName = "sequence_" + speed;
        }
    }

    //隐藏速度
    public void HideSpeed()
    {
        m_speedGO.SetActive(false);
    }
    #endregion
}
