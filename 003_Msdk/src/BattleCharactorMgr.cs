/*
 * Keeps the single registry of battle units, keyed by hero ID, and passes battle commands such as
 * attacks, states, deaths, revives, removals and team skills on to the matching BattleHero.
 * CreateHero takes a cached character object or loads one, places it at the formation spawn point
 * for its team and seat, and registers it. When it has to load, registration happens later, inside
 * the factory callback. UpdateCharactorMgr ticks every hero and then removes the heroes queued by
 * DeleteHero, so a deletion asked for during a frame takes effect after the update loop. The UI
 * manager is given to existing heroes in SetUISys and to new heroes when they are created.
 * UninitiateEntities clears all heroes and drops the manager references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using static GameClient;

public class BattleCharactorMgr
{
    public const int TEAMMATE_COUNT = 5;    //队员数

    /// <summary>
    /// Created on the first GetInstance call. UninitiateEntities empties it but keeps the same
    /// instance.
    /// </summary>
    private static BattleCharactorMgr m_instance;

    //所有的人物
    private Dictionary<int, BattleHero> m_heroes;
    /// <summary>
    /// IDs queued by DeleteHero and drained at the end of UpdateCharactorMgr. Removal waits until
    /// then because removing from m_heroes while it is being enumerated throws.
    /// </summary>
    private List<int> m_deadHeros;
    //UI系统
    private BattleUIMgr m_uiSysMgr;
    //当前的技能的特效
    private AttackTargetEffectMgr m_attackTarget;
    //摄像机
    private TGCameraMgr m_cameraMgr;

    public BattleCharactorMgr()
    {
        m_heroes = new Dictionary<int, BattleHero>();
        m_deadHeros = new List<int>();
        m_attackTarget = new AttackTargetEffectMgr();
    }

    public static BattleCharactorMgr GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BattleCharactorMgr();
        }
        return m_instance;
    }

    //设置ui管理器
    public void SetUISys(BattleUIMgr uiSysMgr)
    {
        // The manager is stored so heroes created later get it in CreateHero; heroes already
        // registered get it now.
        this.m_uiSysMgr = uiSysMgr;
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            hero.Value.SetUISys(uiSysMgr);
        }
    }

    //设置场景管理器
    public void SetSceneMgr(BattleSceneMgr sceneSysMgr)
    {
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            hero.Value.SetSceneMgr(sceneSysMgr);
        }
        //初始化技能目标特效管理
        this.m_attackTarget.Init();
    }

    public void SetCameraMgr(TGCameraMgr cameraMgr)
    {
        this.m_cameraMgr = cameraMgr;
    }

    // 获得所有英雄的ID
    public List<int> GetHeroIDList()
    {
        List<int> heroIDList = new List<int>();
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            heroIDList.Add(hero.Key);
        }
        return heroIDList;
    }

    /// <summary>
    /// Returns the live dictionary, so changes a caller makes to it change the registry itself.
    /// </summary>
    public Dictionary<int, BattleHero> GetHeros()
    {
        return m_heroes;
    }

    // 获得我方队伍里所有英雄的ID
    public List<int> GetMyTeamHeroIdList()
    {
        List<int> heroIDList = new List<int>();
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            // Filters on the entity's team and collects the entity's own m_heroID rather than the
            // dictionary key.
            if (hero.Value.GetHeroEntity().m_teamIdx == TEAM_IDX.MY_TEAM)
            {
                heroIDList.Add(hero.Value.GetHeroEntity().m_heroID);
            }
        }
        return heroIDList;
    }

    public void ResetSpawnPositions()
    {
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            hero.Value.ResetSpawnPositions();
        }
    }

    //获取某一个ID的人
    public BattleHero GetHero(int heroID)
    {
        // Unknown IDs give null; callers must check the result.
        BattleHero backHero = null;
        if (m_heroes.ContainsKey(heroID))
        {
            backHero = m_heroes[heroID];
        }
        return backHero;
    }

    //创建某一个ID的人
    public void CreateHero(int heroID, GameClient.SCardData cardData, TEAM_IDX teamIdx, byte seatID, EForceType force, ESceneType curSceneType, bool specialIn, ECardArrtibuteType element)
    {
        // resourceName keeps the raw card resource for BattleHero, while prefabResName may be
        // swapped for a real prefab name through FingureMap before loading.
        string resourceName = cardData.cardRes_; //卡牌资源名称
        string prefabResName = cardData.cardRes_;  //预置资源路径

        //外形
        PlayerFashion fashionData = null;

        //翅膀
        int   wingID = 0;

        //属性数据
        int prof = 0;
        byte showAppearance = 0;
        int weaponLevel = 0;

        // Appearance data is filled only for leader cards. Other cards keep null fashion and
        // zeroed values. For my team it comes from the local player; for the other team it comes
        // from the stored target pack.
        if (GameClient.game_client_.isLeaderCard(cardData.card_sid_))
        {

            if (teamIdx == TEAM_IDX.MY_TEAM)//我的队伍
            {
                //获取我的数据
                fashionData = PubMethod.GetLocalPlayerFashionData();
                wingID = PubMethod.GetLocalPlayerWingId();
                prof = (int)EldaRaCore.GetIntance().player_.player_pro_id_;
                showAppearance = EldaRaCore.GetIntance().player_.show_appearace_;
                weaponLevel = ArtifactSys.GetMyArtifactLv();
            }
            else
            {
                //获取别人的数据
                Locate_PlayerInfo_Pack locatePlayerInfo = null;
                // Scene types ordered below ESCENE_PVP are treated as PvE and read the PvE target
                // pack; all others read the PvP one.
                if (curSceneType < ESceneType.ESCENE_PVP)
                {
                    locatePlayerInfo = GameClient.game_client_.getPveTargetData();
                }
                else
                {
                    locatePlayerInfo = GameClient.game_client_.getPvpTargetData();
                }

                if (locatePlayerInfo != null)
                {
                    fashionData = new PlayerFashion();
                    // A fashion ID of zero or less falls back to the GV_DefaultFashionGuid global
                    // value.
                    fashionData.guid_ = (locatePlayerInfo.fashioId_ > 0) ? locatePlayerInfo.fashioId_ : (int)EldaRaCore.GetIntance().getGlobalVar("GV_DefaultFashionGuid");
                    fashionData.hair_plant_id_ = locatePlayerInfo.hair_plant_id_;
                    fashionData.custom_hair_color_ = locatePlayerInfo.custom_hair_color_;
                    fashionData.body_plant_id_ = locatePlayerInfo.body_plant_id_;
                    fashionData.custom_body_color_ = locatePlayerInfo.custom_body_color_;
                    wingID = locatePlayerInfo.wingId_;
                    prof = locatePlayerInfo.prof_;
                    showAppearance = locatePlayerInfo.show_appearace_;
                    weaponLevel = locatePlayerInfo.weapon_level_;
                }
            }
        }

        FingureMap fingureMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
        if (fingureMap.m_finfureMapDataDic.ContainsKey(prefabResName))
        {
            prefabResName = fingureMap.m_finfureMapDataDic[prefabResName].RealPrefabName;
        }

        TGFormationMap formationMap = TGLocalDataManager.GetLocalDataMap<TGFormationMap>();

        // An empty prefab name is only logged, and creation still goes ahead.
        if (string.IsNullOrEmpty(prefabResName))
        {
            EldaRaCore.LogError("Debug : cardData.card_sid_ :" + cardData.card_sid_ + "cardData.cardRes_为Empty");
        }

        // A cached instance is used at once; otherwise the factory loads one and the same
        // placement steps run in the callback. The two branches repeat each other, so any change
        // must be made in both.
        GameObject heroGO = FieldResCacheMgr.getInstance().GetRemoveInstance(teamIdx == TEAM_IDX.MY_TEAM, cardData.card_sid_);
        if(heroGO != null)
        {
            EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(heroGO,fashionData,wingID,prof,showAppearance,weaponLevel,true,true);
            //去除PlayerWink
            PlayerWink playerWink = heroGO.GetComponent<PlayerWink>();
            if (playerWink != null)
            {
                GameObject.Destroy(playerWink);
            }
            if (!EldaRaCore.GetIntance().isLeaderCard(cardData.card_sid_))
            {
                GameClientUnit unit = EldaRaCore.GetIntance().getGameUnit(heroID);
                if (unit != null)
                {
                    PubMethod.SetCardStarParticle(heroGO, unit.star_);
                }
            }

            Quaternion rotation = teamIdx == TEAM_IDX.OPPONET_TEAM ? formationMap.m_opponentRotation : formationMap.m_myRotation;
            // A hero is registered only if the formation has a spawn point for both this team and
            // this seat; otherwise the error is logged and the object is not registered.
            if (formationMap.m_spawnPositions.ContainsKey((int)teamIdx) && formationMap.m_spawnPositions[(int)teamIdx].ContainsKey((int)seatID))
            {
                // For a duplicate ID the first registration stays and the new object is left
                // unregistered.
                if (!m_heroes.ContainsKey(heroID))
                {
                    Vector3 pos = formationMap.m_spawnPositions[(int)teamIdx][(int)seatID];                    
                    heroGO.transform.position = pos;
                    heroGO.transform.rotation = rotation;

                    //BOSS大小1.2倍
                    Vector3 scale = (cardData.monster_type_ == 3) ? Vector3.one * 1.2f : Vector3.one;
                    heroGO.transform.localScale = scale;

                    BattleHero hero = new BattleHero(heroID, resourceName, cardData, (POSITION_IDX)seatID, heroGO, pos, rotation, teamIdx, force, curSceneType, specialIn, element);
                    hero.SetUISys(this.m_uiSysMgr);
                    m_heroes.Add(heroID, hero);
                }
                else 
                {
                    EldaRaCore.LogError("Debug  :CreateHero:  " + heroID);
                }
            }
            else
            {
                EldaRaCore.LogError("Debug  :CreateHero  teamID:  " + teamIdx + "   seatID:  " + seatID);
            }
        }
        else
        {
            // Until this callback runs, GetHero returns null for heroID. A null load result
            // returns quietly and the hero is never registered.
            EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, prefabResName, fashionData, wingID, prof, showAppearance, weaponLevel, true, true, (UnityEngine.Object _obj) =>
            {
                if (null == _obj) return;
                heroGO = _obj as GameObject;

                //去除PlayerWink
                PlayerWink playerWink = heroGO.GetComponent<PlayerWink>();
                if (playerWink != null)
                {
                    GameObject.Destroy(playerWink);
                }
                if (!EldaRaCore.GetIntance().isLeaderCard(cardData.card_sid_))
                {
                    GameClientUnit unit = EldaRaCore.GetIntance().getGameUnit(heroID);
                    if (unit != null)
                    {
                        PubMethod.SetCardStarParticle(heroGO, unit.star_);
                    }
                }

                Quaternion rotation = teamIdx == TEAM_IDX.OPPONET_TEAM ? formationMap.m_opponentRotation : formationMap.m_myRotation;
                if (formationMap.m_spawnPositions.ContainsKey((int)teamIdx) && formationMap.m_spawnPositions[(int)teamIdx].ContainsKey((int)seatID))
                {
                    if (!m_heroes.ContainsKey(heroID))
                    {
                        Vector3 pos = formationMap.m_spawnPositions[(int)teamIdx][(int)seatID];                        
                        heroGO.transform.position = pos;
                        heroGO.transform.rotation = rotation;

                        //BOSS大小1.2倍
                        Vector3 scale = (cardData.monster_type_ == 3) ? Vector3.one * 1.2f : Vector3.one;
                        heroGO.transform.localScale = scale;

                        BattleHero hero = new BattleHero(heroID, resourceName, cardData, (POSITION_IDX)seatID, heroGO, pos, rotation, teamIdx, force, curSceneType, specialIn, element);
                        hero.SetUISys(this.m_uiSysMgr);
                        m_heroes.Add(heroID, hero);
                    }
                    else
                    {
                        EldaRaCore.LogError("Debug  :CreateHero:  " + heroID);
                    }
                }
                else
                {
                    EldaRaCore.LogError("Debug  :CreateHero  teamID:  " + teamIdx + "   seatID:  " + seatID);
                }
            });
        }
    }
        
    /// <summary>
    /// 管理Hero的更新和删除
    /// 根据不同状态统一管理所有的Hero
    /// </summary>
    public void UpdateCharactorMgr(double time)
    {
        // Heroes are not removed during this loop, which is why DeleteHero only queues IDs.
        Dictionary<int, BattleHero>.Enumerator enumerator = m_heroes.GetEnumerator();
        while (enumerator.MoveNext())
        {
            BattleHero hero = enumerator.Current.Value;
            hero.UpdateHero(time);
        }

        //移除死亡英雄
        List<int>.Enumerator enumerDeadHero = m_deadHeros.GetEnumerator();
        while (enumerDeadHero.MoveNext())
        {
            int heroId = enumerDeadHero.Current;
            // An ID that was queued twice, or already removed another way, is skipped by this
            // check.
            if (m_heroes.ContainsKey(heroId))
            {
                ForceRemove(heroId);
            }
        }
        m_deadHeros.Clear();
    }

    //删除某一个ID的人
    public void DeleteHero(int heroID)
    {
        // Only known IDs are queued; the removal itself waits for the next UpdateCharactorMgr.
        if (m_heroes.ContainsKey(heroID))
        {
            m_deadHeros.Add(heroID);
        }
    }

    //清除所有缓存的Hero
    public void UninitiateEntities()
    {
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            // Each hero tears itself down before the registry is cleared.
            hero.Value.RemoveClientUnitCmd();
        }
        m_heroes.Clear();
        m_deadHeros.Clear();
        this.m_attackTarget.Destroy();

        m_uiSysMgr = null;
        m_cameraMgr = null;
    }

    //设置当期的被攻击的人,场景顺序显示
    public void SetCurAttackHero(BattleHeroEntity attackhero)
    {
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            // Dead heroes do not get the current attacker.
            if(hero.Value.GetIsDead() == false)
            {
                hero.Value.SetCurAttackHero(attackhero);
            }
        }
    }

    // 英雄属性该变
    public void HeroPropChange(int heroID, string propName, double proVal)
    {
        if (m_heroes.ContainsKey(heroID))
        {
            m_heroes[heroID].HeroPropChange(propName, proVal);
        }
    }

    // 释放合技
    public void TeamSkill(int attackHeroID, int defendHeroID, Dictionary<int, List<DamageShowData>> targets, string presentID, double time)
    {
        Dictionary<int, BattleHero> heros = GetHeros();
        if (null == heros)
            heros = new Dictionary<int, BattleHero>();
        // The loop keeps the latest key seen for each team until both teams are found. Example:
        // enumeration order my A, my B, enemy C gives myHero_1 = B and opHero_1 = C.
        int myHero_1 = -1;
        int opHero_1 = -1;
        //获取当前我方或者对方第一个英雄ID
        foreach (KeyValuePair<int, BattleHero> pair in heros)
        {
            int key = pair.Key;
            if (heros[key].GetHeroEntity().m_teamIdx == TEAM_IDX.MY_TEAM)
                myHero_1 = key;
            else
                opHero_1 = key;

            if (myHero_1 != -1 && opHero_1 != -1)
                break;
        }
        //现有我方第一个英雄没有死，那么拿我方的第一个英雄做发起二技能的人
        if (myHero_1 != -1 && opHero_1 != -1)
        {
            if (!this.m_heroes.ContainsKey(attackHeroID))
                attackHeroID = myHero_1;
            if (!this.m_heroes.ContainsKey(defendHeroID))
                defendHeroID = opHero_1;
        }

        TGTeamSkillMap teamSkillMap = TGLocalDataManager.GetLocalDataMap<TGTeamSkillMap>();
        if (teamSkillMap.m_teamSkills.ContainsKey(presentID)
            && this.m_heroes.ContainsKey(attackHeroID)
            && this.m_heroes.ContainsKey(defendHeroID))
        {
            List<TGTeamSkillCharInfo> charInfos = teamSkillMap.m_teamSkills[presentID].m_teamSkills;
            // Layout of the 12 entries: 0 is the attacker, 1 is the defender, and then pairs of
            // entries for the other units of each side. With fewer than 12 entries nothing plays
            // and nothing is logged.
            if (charInfos.Count >= 12)
            {
                BattleHero attackHero = this.m_heroes[attackHeroID];
                BattleHero defendHero = this.m_heroes[defendHeroID];
                attackHero.TeamSkill(charInfos[0]);
                defendHero.TeamSkill(charInfos[1]);
                //播放合技动作
                Queue<TGTeamSkillCharInfo> myTeamQueue = new Queue<TGTeamSkillCharInfo>();
                Queue<TGTeamSkillCharInfo> opTeamQueue = new Queue<TGTeamSkillCharInfo>();
                // The first queue gets entries 2, 4, 6, 8 and 10; the second gets 3, 5, 7, 9 and
                // 11.
                for (int i = 0; i < 5; ++i)
                {
                    myTeamQueue.Enqueue(charInfos[(i + 1) * 2]);
                    opTeamQueue.Enqueue(charInfos[(i + 1) * 2 + 1]);
                }
                Dictionary<int, BattleHero>.Enumerator enumeratorHero = this.m_heroes.GetEnumerator();
                while (enumeratorHero.MoveNext())
                {
                    int key = enumeratorHero.Current.Key;
                    BattleHero battleHero = enumeratorHero.Current.Value;
                    if (!battleHero.GetIsDead())
                    {
                        if (attackHeroID != key && defendHeroID != key)
                        {
                            // The first queue goes to heroes on the attacker's team, whichever
                            // side that is, and the second to all others. Entries are given out in
                            // dictionary order, and heroes beyond five per side get none.
                            if (battleHero.GetHeroEntity().m_teamIdx == attackHero.GetHeroEntity().m_teamIdx)
                            {
                                if (myTeamQueue.Count > 0)
                                    battleHero.TeamSkill(myTeamQueue.Dequeue());
                            }
                            else
                            {
                                if (opTeamQueue.Count > 0)
                                    battleHero.TeamSkill(opTeamQueue.Dequeue());
                            }
                        }
                    }
                    else
                    {
                        if (attackHeroID != key && defendHeroID != key)
                        {
                            // Dead heroes that are not taking part are moved far off along x, out
                            // of the scene.
                            battleHero.GetHeroEntity().SetPosition(new Vector3(-10000, 0, 0));
                        }
                    }
                }

                // The last flag tells the effect manager whether the attacker belongs to MY_TEAM.
                EldaRaCore.GetIntance().GetEffectMgr().TeamSkillHappened(attackHero.GetHeroEntity(), defendHero.GetHeroEntity(), null, attackHero.GetHeroEntity().m_teamIdx == TEAM_IDX.MY_TEAM, presentID, time);
            }
        }
        else
        {
            EldaRaCore.LogError("Debug  :presentID:  " + presentID + "  attackHeroID:  " + attackHeroID + "  defendHeroID:  " + defendHeroID);
        }
    }

    //停止合技
    public void TeamSkillEnd()
    {
        Dictionary<int, BattleHero> heros = GetHeros();
        if (null != heros)
        {
            Dictionary<int, BattleHero>.Enumerator enumUnit = heros.GetEnumerator();
            while (enumUnit.MoveNext())
            {
                int key = enumUnit.Current.Key;
                heros[key].TeamSkillEnd();
            }
        }
    }

    //攻击命令
    public void ShowAttackCmd(int attackHeroID, List<int> stageTargets, Dictionary<int, List<DamageShowData>> targets, SSkillData skillData, Dictionary<int, List<SStateOperation>> heroStates, double time)
    {
        if (m_heroes.ContainsKey(attackHeroID))
        {
            // A missing attacker is only logged; the state changes below are still applied to the
            // other heroes.
            m_heroes[attackHeroID].ShowAttackCmd(stageTargets, targets, skillData);
        }
        else
        {
            EldaRaCore.LogError("Debug  :找不到发起攻击的人物,Id:  " + attackHeroID);
        }

        // Entries for IDs not in the registry are skipped without a log.
        Dictionary<int, List<SStateOperation>>.Enumerator enumStateHeros = heroStates.GetEnumerator();
        while (enumStateHeros.MoveNext())
        {
            if (m_heroes.ContainsKey(enumStateHeros.Current.Key))
            {
                m_heroes[enumStateHeros.Current.Key].DamageState(enumStateHeros.Current.Value,skillData,time);
            }
        }
    }

    // 添加反击表现
    public void ShowAttackBackCmd(int HeroID, SSkillData skillData)
    {
        if (m_heroes.ContainsKey(HeroID))
        {
            m_heroes[HeroID].ShowAttackBackCmd(skillData);
        }
    }

    //处理人物死亡
    public void HandleUnitDeadCmd(int heroId)
    {
        if (m_heroes.ContainsKey(heroId))
        {
            m_heroes[heroId].HandleUnitDeadCmd();
        }
        else
        {
            EldaRaCore.LogError("Debug  :HandleUnitDeadCmd:  " + heroId);
        }
    }

    public void HandleUnitReviveCmd(int heroId)
    {
        if (m_heroes.ContainsKey(heroId))
        {
            m_heroes[heroId].HandleUnitReviveCmd();
        }
        else
        {
            EldaRaCore.LogError("Debug  :HandleUnitReviveCmd:  " + heroId);
        }
    }

    //移除人物
    public void RemoveClientUnitCmd(int heroID,byte removeType)
    {
        if (m_heroes.ContainsKey(heroID))
        {
            // removeType 1 removes the hero at once, 2 marks it as leaving the field, and any
            // other value marks it for removal. Type 1 changes m_heroes right away, so it must not
            // be called while the dictionary is being enumerated.
            if (removeType == 1)
            {
                ForceRemove(heroID);
            }
            else if (removeType == 2)
            {
                m_heroes[heroID].SetLeaveField();
            }
            else
            {
                m_heroes[heroID].SetNeedRemove();
            }
        }
        else
        {
            EldaRaCore.LogError("Debug  :RemoveClientUnitCmd:  " + heroID);
        }
    }

    private void ForceRemove(int heroID)
    {
        if (m_heroes.ContainsKey(heroID))
        {
			// If the camera is parented to this hero's object, the camera is reset before the hero
			// is torn down.
			if(m_cameraMgr != null && m_cameraMgr.IsParent(m_heroes[heroID].GetGameObject())){
				m_cameraMgr.ResetCameraPara();
			}

            m_heroes[heroID].RemoveClientUnitCmd();
            m_heroes[heroID] = null;
            m_heroes.Remove(heroID);
        }
    }

    //人物技能播放完毕
    public void ShowAttackEndCmd(int srcID, int targetID, SSkillData skillData)
    {
        // The end notice goes to every hero, dead ones included, with the source and target IDs,
        // so each hero can react for itself.
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            hero.Value.ShowAttackEndCmd(srcID, targetID, skillData);
        }
    }

    //初始化人物技能
    public void HandleUnitSkillInitCmd(int unitID, SSkillData[] skills)
    {
        if (m_heroes.ContainsKey(unitID))
        {
            m_heroes[unitID].HandleUnitSkillInitCmd(skills);
        }
    }

    //人物添加状态
    public void HandleAddStateCmd(int srcID, int targetID, SkillState state)
    {
        if (m_heroes.ContainsKey(targetID))
        {
            m_heroes[targetID].HandleAddStateCmd(srcID, state);
        }
        else
        {
            EldaRaCore.LogError("Debug  :targetID:  " + targetID);
        }
    }

    //释放人物状态
    public void HandleRemoveStateCmd(int targetID, int stateID)
    {
        if (m_heroes.ContainsKey(targetID))
        {
            m_heroes[targetID].HandleRemoveStateCmd(stateID);
        }
    }

    //人物技能播放完毕
    public void ShowAttackerEndCmd(int heroID, SSkillData skillData)
    {
        if (m_heroes.ContainsKey(heroID))
        {
            m_heroes[heroID].ShowAttackerEndCmd(skillData);
        }
    }

    public void HandleUnitDisplayStateCmd(int unitID, int stateID, string bodyMaterial)
    {
        if (m_heroes.ContainsKey(unitID))
        {
            m_heroes[unitID].HandleUnitDisplayStateCmd(stateID, bodyMaterial);
        }
    }

    //设置所有的角色回到开机的站立位置
    public void AllHerosSetAtSpawnPosition()
    {
        foreach (KeyValuePair<int, BattleHero> hero in m_heroes)
        {
            hero.Value.SetAtSpawnPosition();
        }
    }

    //播放攻击目标特效
    public void PlayAttackTargetEffect(Vector3 pos)
    {
        // The effect manager is set up in SetSceneMgr and destroyed in UninitiateEntities.
        this.m_attackTarget.Play(pos);
    }
}
