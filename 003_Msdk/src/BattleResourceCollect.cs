/*
 * Gathers, for preloading, every asset a battle is expected to need. This covers hero prefabs,
 * skill icons, state and skill effect prefabs, camera clips, audio, face materials, and the
 * leader's fashion, wing and weapon assets. InitResList is the entry point;
 * PreInitResByFormationId feeds it a fixed formation. InitResList walks each unit through
 * InitUnitInfo, which loads fashion data, pushes skill effects through AddPreloadEffect and
 * recurses into dependent heroes. It then expands the event effects of every hero recorded in
 * m_probableHeros, plus the "AllHeros" entry. Every result lands in the static collections through
 * AddToMap or the effect lists. These only grow until Clear is called, so successive calls
 * accumulate.
 */
using System.Collections.Generic;

public class BattleResourceCollect
{
	public static List<string> m_passitiveSkill = new List<string>();
    
    /// <summary>
    /// Distinct effect prefab paths, added by AddPreloadEffect for AT_Effect entries and by
    /// InitUnitInfo for Prefab state effects.
    /// </summary>
    public static List<string> m_prefabEffects = new List<string>();
    /// <summary>
    /// Distinct audio source names taken from Audio skill effects.
    /// </summary>
    public static List<string> m_audioEffects = new List<string>();
	
	/// <summary>
	/// Keyed by asset path; AddToMap keeps the first ResTypeInfo seen for a path, so a later entry
	/// with the same path but another AssetType is not stored.
	/// </summary>
	public static Dictionary<string, ResTypeInfo> m_preloadResources = new Dictionary<string, ResTypeInfo>();

    /// <summary>
    /// Maps a hero name to the first unit id that referenced it; InitResList later uses each name
    /// as a key into the skill-type event table and passes the id on as the cache owner.
    /// </summary>
    public static Dictionary<string, int> m_probableHeros = new Dictionary<string, int>();
    /// <summary>
    /// 战斗关闭时回收
    /// </summary>
	public static void Clear()
	{
        // Every collector in this class only appends, so without this the previous battle's
        // resources would still be queued.
        m_preloadResources.Clear();
        m_passitiveSkill.Clear();
        m_prefabEffects.Clear();
        m_audioEffects.Clear();
        m_probableHeros.Clear();
	}
	
	public static bool IsBundleRes(string resPath)
	{
		// A plain substring test on four markers, so a marker anywhere in the path counts; a null
		// resPath throws.
		return resPath.Contains("/RResources/") || resPath.Contains(BundlePath.AtlasLoadPath) || resPath.Contains(BundlePath.CommonLoadPath) || resPath.Contains(BundlePath.ModelLoadPath);
	}
	
    /// <summary>
    /// 野外战斗前资源预加载
    /// </summary>
	public static void InitFieldMapStartRes()
	{		
		// Uses the formation stored under the Fixed id; no enemy side or field skills are
		// included.
		PreInitResByFormationId(GameClient.EArmyForm.Fixed);
    }
    /// <summary>
    /// 野外战斗预加载
    /// </summary>
    public static void PreInitResByFormationId(GameClient.EArmyForm formationId)
    {
        // Null means no formation exists for this id, and nothing is collected.
        Dictionary<int, GameCard> fixed_cards = GameClient.game_client_.getArmyFormation((byte)formationId);
        if (fixed_cards == null)
        {
            return;
        }

        // Reduces the formation to distinct card ids, e.g. slots {1:101, 2:205, 3:101} give [101,
        // 205], so a card in two slots is processed once.
        var enumerator = fixed_cards.GetEnumerator();
        List<int> selfList = new List<int>();
        while (enumerator.MoveNext())
        {
            int cardId = enumerator.Current.Value.card_data_.card_sid_;
            if (!selfList.Contains(cardId))
            {
                selfList.Add(cardId);
            }
        }
        // Field id 0 skips field-skill icons; the empty lists mean no enemy units and no extra
        // preload entries.
        InitResList(0, selfList, new List<int>(), new List<ResTypeInfo>(), GameClient.ESceneType.ESC_TD);
    }
	
	private static void AddToMap(List<ResTypeInfo> resList)
	{
		for(int i=0; i<resList.Count; ++i)
		{
			if(!string.IsNullOrEmpty(resList[i].Path) && !m_preloadResources.ContainsKey(resList[i].Path))
			{
				if(!string.IsNullOrEmpty(resList[i].Path))
				{
					m_preloadResources.Add(resList[i].Path, resList[i]);
				}
			}
		}
	}

    /// <summary>
    /// Seeds the icon list with the caller's preLoadOp entries and adds field-skill icons. It then
    /// processes self units before other units and expands the probable heroes' event effects. The
    /// icon list goes into the map last.
    /// </summary>
    public static void InitResList(int fieldSId, List<int> self, List<int> other, List<ResTypeInfo> preLoadOp, GameClient.ESceneType sceneType)
    {
        List<ResTypeInfo> preloadSkillIcon = new List<ResTypeInfo>();
        preloadSkillIcon.AddRange(preLoadOp);
        // A field id of 0 means the battle has no field skills.
        if (0 != fieldSId)
        {
            // getFieldSkills fills a ten-slot buffer; the loop walks all ten slots and treats a
            // zero id as an empty slot.
            int[] skillIds = new int[10];
            int skillCount = EldaRaCore.GetIntance().getFieldSkills(fieldSId, skillIds);
            for (int i = 0; i < skillIds.Length; i++)
            {
                if (0 != skillIds[i])
                {
                    // Field skills are looked up under the PASSIVE_SKILL1 index.
                    GameClient.SSkillData data = EldaRaCore.GetIntance().getSkillDataByRawId(skillIds[i], GameClient.SSkillData.SKILL_INDEX.PASSIVE_SKILL1);
                    if (null != data)
                    {
                        // An icon "abc" becomes the material path "SkillIcon/abc".
                        string iconPath = string.Format("SkillIcon/{0}", data.skillIcon_);
                        ResTypeInfo info;
                        info = new ResTypeInfo();
                        info.Path = iconPath; info.Type = AssetType.AT_Material;
                        preloadSkillIcon.Add(info);
                    }
                }
            }
        }

        // isSelf decides whether InitFashionData reads the local player's appearance or the
        // opponent's.
        for (int i = 0; i < self.Count; i++)
        {
            InitUnitInfo(true, self[i], ref preloadSkillIcon, sceneType);
        }
        for (int i = 0; i < other.Count; i++)
        {
            InitUnitInfo(false, other[i], ref preloadSkillIcon, sceneType);
        }

        FingureMap fingureMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
        // Returning here skips AddToMap at the end, so the icons and preLoadOp entries gathered
        // above are not recorded. Hero prefabs and effects already entered the map inside
        // InitUnitInfo.
        if (null == fingureMap)
        {
            return;
        }

        TGSkillTypeEventInfoContainer typeEvent = TGLocalDataManager.GetLocalDataMap<TGSkillTypeEventInfoContainer>();
        if (typeEvent != null)
        {
            // Covers heroes from this call and from any earlier call since the last Clear; the
            // finally block disposes the struct enumerator even if an effect lookup throws.
            var enumator = m_probableHeros.GetEnumerator();
            try
            {
                string skillID = string.Empty;
                while (enumator.MoveNext())
                {
                    skillID = enumator.Current.Key;
                    if (typeEvent.m_skillInfoMap.ContainsKey(skillID))
                    {
                        var map = typeEvent.m_skillInfoMap[skillID];
                        var mapEnumator = map.GetEnumerator();
                        // The unit id first recorded for this hero, under which FieldResCacheMgr
                        // files the effect paths.
                        int id = enumator.Current.Value;
                        while (mapEnumator.MoveNext())
                        {
                            // The hero name is passed as prefabName, which AddPreloadEffect uses
                            // to build face material names.
                            AddPreloadEffect(mapEnumator.Current.Value.m_effectList, skillID, id);
                        }
                    }
                }
            }
            finally
            {
                enumator.Dispose();
            }

            // The "AllHeros" entry is expanded in every battle, with cache owner id 0.
            if (typeEvent.m_skillInfoMap.ContainsKey("AllHeros"))
            {
                var map = typeEvent.m_skillInfoMap["AllHeros"];
                foreach (var pair in map)
                {
                    AddPreloadEffect(pair.Value.m_effectList, "AllHeros", 0);
                }
            }
        }

        AddToMap(preloadSkillIcon);
    }

    /// <summary>
    /// For each effect, the switch picks a path and asset type from the effect type. Non-empty
    /// AT_Effect and AT_Audio paths then join the distinct prefab and audio lists. Every entry is
    /// queued for the map and registered with FieldResCacheMgr under id.
    /// </summary>
    public static void AddPreloadEffect(List<EffectInfoBase> effectList, string prefabName, int id)
    {
        List<ResTypeInfo> preloadSkillIcon = new List<ResTypeInfo>();
        ResTypeInfo info;
        EffectInfoBase effectInfoBase;
        // path and assetType are not reset per effect. When the switch sets neither, the previous
        // effect's values are used again, and for the first effect they stay empty and AT_None.
        // The duplicate checks below absorb the repeat.
        string path = string.Empty;
        AssetType assetType = AssetType.AT_None;
        for (int i = 0; i < effectList.Count; i++)
        {
			effectInfoBase = effectList[i];
            // Each cast assumes the concrete class matches m_effectType; a mismatch throws
            // InvalidCastException.
            switch(effectInfoBase.m_effectType)
            {
                case TGSkillEffectType.Flying:
                    FlyingEffectInfo flyEffect = (FlyingEffectInfo)effectInfoBase;
                    path = flyEffect.m_resourceName;
                    assetType = AssetType.AT_Effect;
                    break;
                case TGSkillEffectType.Flash:
                    FlashEffectInfo flashEffect = (FlashEffectInfo)effectInfoBase;
                    path = flashEffect.m_resourceName;
                    assetType = AssetType.AT_Effect;
                    break;
                case TGSkillEffectType.Continuous:
                    ContinuousEffectInfo cEffect = (ContinuousEffectInfo)effectInfoBase;
                    path = cEffect.m_resourceName;
                    assetType = AssetType.AT_Effect;
                    break;
                // Camera effects contribute animation clips rather than prefabs.
                case TGSkillEffectType.CameraZero:
                    CameraZeroAnimationEffectInfo CameraZeroEffect = (CameraZeroAnimationEffectInfo)effectInfoBase;
                    assetType = AssetType.AT_Clip;
                    path = CameraZeroEffect.m_animationName;
                    break;
                case TGSkillEffectType.CameraAnimation:
                    CameraAnimationEffectInfo cameraEffect = (CameraAnimationEffectInfo)effectInfoBase;
                    assetType = AssetType.AT_Clip;
                    path = cameraEffect.m_animationName;
                    break;
                case TGSkillEffectType.CameraParentAnim:
                    CameraParentAnimEffectInfo cameraParentAnimEffect = (CameraParentAnimEffectInfo)effectInfoBase;
                    assetType = AssetType.AT_Clip;
                    path = cameraParentAnimEffect.m_animationName;
                    break;
                case TGSkillEffectType.CameraHeroAnim:
                    CameraHeroAnimEffectInfo cameraHeroAnimEffect = (CameraHeroAnimEffectInfo)effectInfoBase;
                    assetType = AssetType.AT_Clip;
                    path = cameraHeroAnimEffect.m_animationName;
                    break;
                case TGSkillEffectType.Audio:
                    AudioEffectInfo audioEffect = (AudioEffectInfo)effectInfoBase;
                    assetType = AssetType.AT_Audio;
                    path = audioEffect.m_audioSourceName;
                    break;
                case TGSkillEffectType.Position:
                    PositionEffectInfo posEffect = (PositionEffectInfo)effectInfoBase;
                    path = posEffect.m_prefabName;
                    assetType = AssetType.AT_Effect;
                    break;
                case TGSkillEffectType.ChangeFace:
                    {
                        // When hero operations are skipped, ChangeFace contributes nothing new.
                        bool skip = EldaRaCore.GetIntance().GetDataMgr().GetSkipHeroOp();
                        if (!skip)
                        {
                            ChangeFaceEffectInfo changeEffect = (ChangeFaceEffectInfo)effectInfoBase;
                            if (FaceMap.m_faceMap.ContainsKey((int)changeEffect.m_face))
                            {
                                // With prefabName "HeroA" and a FaceMap entry "2" for this face,
                                // the material path is "HeroA_Face2".
                                string str = prefabName + "_Face" + FaceMap.m_faceMap[(int)changeEffect.m_face];

                                assetType = AssetType.AT_Material;
                                path = str;

                                FieldResCacheMgr.getInstance().AddCachePath(id, str);

                                // Also preloads the face stored under key 0; FaceMap must contain
                                // key 0 or this indexer throws.
                                string defaultFacePath = prefabName + "_Face" + FaceMap.m_faceMap[0];
                                info = new ResTypeInfo(); info.Type = AssetType.AT_Material; info.Path = defaultFacePath;
                                preloadSkillIcon.Add(info);

                                FieldResCacheMgr.getInstance().AddCachePath(id, defaultFacePath);
                            }
                        }
                    }
                    break;
                case TGSkillEffectType.Chain:
                    ChainEffectInfo chainEffect = (ChainEffectInfo)effectInfoBase;
                    path = chainEffect.m_resourceName;
                    assetType = AssetType.AT_Effect;
                    break;
                case TGSkillEffectType.MultiConnect:
                    MultiConnectEffectInfo multiConnectEffect = (MultiConnectEffectInfo)effectInfoBase;
                    path = multiConnectEffect.m_resourceName;
                    assetType = AssetType.AT_Effect;
                    break;
                // A camera mask resolves to a material, not an effect prefab.
                case TGSkillEffectType.CameraMask:
                    CameraMaskEffectInfo maskCameraEffect = (CameraMaskEffectInfo)effectInfoBase;
                    assetType = AssetType.AT_Material;
                    path = maskCameraEffect.m_resourceName;
                    break;
                case TGSkillEffectType.CameraPrefab:
                    CameraPrefabEffectInfo cameraPrefabEffect = (CameraPrefabEffectInfo)effectInfoBase;
                    path = cameraPrefabEffect.m_resourceName;
                    assetType = AssetType.AT_Effect;
                    break;

            }
            // Empty paths never enter the prefab or audio lists.
            if (!string.IsNullOrEmpty(path) && assetType == AssetType.AT_Effect && !m_prefabEffects.Contains(path))
            {
                m_prefabEffects.Add(path);
            }

            if (!string.IsNullOrEmpty(path) && assetType == AssetType.AT_Audio && !m_audioEffects.Contains(path))
            {
                m_audioEffects.Add(path);
            }
            // The entry is queued even with an empty path; AddToMap then skips it.
            info = new ResTypeInfo(); info.Type = assetType; info.Path = path;
            preloadSkillIcon.Add(info);

            // Registered under the owning unit id; the path may be empty here.
            FieldResCacheMgr.getInstance().AddCachePath(id, path);
        }
        AddToMap(preloadSkillIcon);
    }

    public static string GetRealStr(string _str)
    {
        // Removes every "_ANIM" and "_TX" occurrence first. It then strips only the first
        // BundlePath prefix found in the order below, with all occurrences of that prefix removed.
        // A path containing both the common and UI prefixes therefore loses only the common one.
        string str = _str.Replace("_ANIM", string.Empty);
        str = str.Replace("_TX", string.Empty);
        string pre = string.Empty;
        if (str.Contains(BundlePath.AtlasLoadPath))
        {
            pre = BundlePath.AtlasLoadPath;
        }
        else if (str.Contains(BundlePath.CommonLoadPath))
        {
            pre = BundlePath.CommonLoadPath;
        }
        else if (str.Contains(BundlePath.ControllerPath))
        {
            pre = BundlePath.ControllerPath;
        }
        else if (str.Contains(BundlePath.MaterialPath))
        {
            pre = BundlePath.MaterialPath;
        }
        else if (str.Contains(BundlePath.ModelLoadPath))
        {
            pre = BundlePath.ModelLoadPath;
        }
        else if (str.Contains(BundlePath.ModelPath))
        {
            pre = BundlePath.ModelPath;
        }
        else if (str.Contains(BundlePath.NpcPath))
        {
            pre = BundlePath.NpcPath;
        }
        else if (str.Contains(BundlePath.OperaPath))
        {
            pre = BundlePath.OperaPath;
        }
        else if (str.Contains(BundlePath.UiPath))
        {
            pre = BundlePath.UiPath;
        }
        else if (str.Contains(BundlePath.WeaponPath))
        {
            pre = BundlePath.WeaponPath;
        }
        else if (str.Contains(BundlePath.WingPath))
        {
            pre = BundlePath.WingPath;
        }
        else if (str.Contains(BundlePath.effectPath))
        {
            pre = BundlePath.effectPath;
        }

        if (pre != string.Empty)
        {
            str = str.Replace(pre, string.Empty);
        }

        return str;
    }

    /// <summary>
    /// Loads fashion data first, since the leader card can have no dependency entry yet still needs
    /// appearance assets. The hero prefab, skill icons, Prefab state effects and skill effects
    /// follow. Dependent heroes are then processed the same way. m_dependHeros is followed with no
    /// visited check, so the dependency data must not contain a cycle.
    /// </summary>
    private static void InitUnitInfo(bool isSelf, int unitID, ref List<ResTypeInfo> preloadSkillIcon, GameClient.ESceneType sceneType)
    {
        InitFashionData(isSelf, unitID, sceneType);

        FingureMap fingureMap = TGLocalDataManager.GetLocalDataMap<FingureMap>();
        StateEffectMap stateEveneMap = TGLocalDataManager.GetLocalDataMap<StateEffectMap>();

        TGSkillInfoContainer skillMap = TGLocalDataManager.GetLocalDataMap<TGSkillInfoContainer>();
        BattleResourceDependency dependency = TGLocalDataManager.GetLocalDataMap<BattleResourceDependency>();

        string prefabName = string.Empty;

        if (dependency != null && dependency.m_heroMap.ContainsKey(unitID))
        {
            BattleDependency heroData = dependency.m_heroMap[unitID];
            string hero = heroData.m_hero;
            string str = hero;
            if (fingureMap != null && fingureMap.m_finfureMapDataDic.ContainsKey(hero))
            {
                // Falls back to the raw hero name when FingureMap has no real prefab name for it.
                str = fingureMap.m_finfureMapDataDic[hero].RealPrefabName;
            }
            ResTypeInfo info;

            info = new ResTypeInfo(); info.Path = str; info.Type = AssetType.AT_Player;
            List<ResTypeInfo> infos = new List<ResTypeInfo>();
            infos.Add(info);
            AddToMap(infos);

            // The first unit to reference a hero keeps it; later units with the same hero do not
            // replace the id.
            if(!m_probableHeros.ContainsKey(heroData.m_hero))
            {
                m_probableHeros.Add(heroData.m_hero, unitID);
            }

            int[] skillsId = new int[10];
            // getCardSkills returns the count of filled slots, and only those are read.
            int skillCount = EldaRaCore.GetIntance().getCardSkills(unitID, skillsId);
            for (int j = 0; j < skillCount; j++)
            {
                // Card skills are looked up under the COUNT index.
                GameClient.SSkillData data = EldaRaCore.GetIntance().getSkillData(skillsId[j], GameClient.SSkillData.SKILL_INDEX.COUNT);
                if (null != data)
                {
                    string iconPath = string.Format("SkillIcon/{0}", data.skillIcon_);
                    ResTypeInfo skillInfo;
                    skillInfo = new ResTypeInfo();
                    skillInfo.Path = iconPath; skillInfo.Type = AssetType.AT_Material;
                    preloadSkillIcon.Add(skillInfo);
                }
            }

            for (int i = 0; i < heroData.m_states.Count; i++)
            {
                string state = heroData.m_states[i];
                if (stateEveneMap != null && stateEveneMap.m_effects.ContainsKey(state))
                {
                    List<StateEffectInfoBase> stateEvent = stateEveneMap.m_effects[state];
                    for (int j = 0; j < stateEvent.Count; ++j)
                    {

                        StateEffectInfoBase stateEffectInfoBase = stateEvent[j];
                        TGStateEffectType _enum = stateEffectInfoBase.m_stateEffectType;
                        // Only Prefab state effects add resources; other state effect types are
                        // ignored.
                        switch (_enum)
                        {
                            case TGStateEffectType.Prefab:
                                PrefabStateEffectInfo prefabStateEffectInfo = (PrefabStateEffectInfo)stateEffectInfoBase;
                                if (prefabStateEffectInfo != null)
                                {
                                    ResTypeInfo stateInfo;
                                    stateInfo = new ResTypeInfo();
                                    stateInfo.Path = prefabStateEffectInfo.m_prefabName;
                                    stateInfo.Type = AssetType.AT_Player;
                                    infos = new List<ResTypeInfo>();
                                    infos.Add(stateInfo);
                                    AddToMap(infos);
                                    if (!m_prefabEffects.Contains(prefabStateEffectInfo.m_prefabName))
                                    {
                                        m_prefabEffects.Add(prefabStateEffectInfo.m_prefabName);
                                    }
                                    // Filed in the cache under this unit's id.
                                    FieldResCacheMgr.getInstance().AddCachePath(unitID, prefabStateEffectInfo.m_prefabName);
                                }
                                break;
                        }
                    }
                }
            }
            for (int i = 0; i < heroData.m_skillIDs.Count; i++)
            {
                string skill = heroData.m_skillIDs[i];
                if (skillMap != null && skillMap.m_skillInfoMap.ContainsKey(skill))
                {   
                    TGSkillEventInfo skillEvent = skillMap.m_skillInfoMap[skill];
                    // Passes the hero name rather than the FingureMap prefab name, so face
                    // materials are built from the hero name.
                    AddPreloadEffect(skillEvent.m_effectList, hero, unitID);
                }
            }

            for (int i = 0; i < heroData.m_dependHeros.Count; i++)
            {
                // Dependent heroes share this unit's side and append to the same icon list.
                InitUnitInfo(isSelf, heroData.m_dependHeros[i], ref preloadSkillIcon, sceneType);
            }
        }
        else
        {
            // A unit with no dependency entry contributes only its fashion data.
            EldaRaCore.LogError("Debug  :unitID:  " + unitID);
        }
    }

    /// <summary>
    /// Returns unless the card is the leader card. For the own side it reads the local player's
    /// fashion, wing, profession, display flag and artifact level. For the other side it reads the
    /// PvE target before ESC_PVPSTART and the PvP target otherwise. Missing target data leaves
    /// every value at zero.
    /// </summary>
    private static void InitFashionData(bool isSelf, int cardSid, GameClient.ESceneType sceneType)
    {
        if (!GameClient.game_client_.isLeaderCard(cardSid))
        {
            return;
        }
        PlayerFashion cur_fashion = null;
        int wingId = 0;
        int proId = 0;
        byte show_appearace = 0;
        int weapon_lv = 0;

        if (isSelf)
        {
            cur_fashion = PubMethod.GetLocalPlayerFashionData();
            wingId = PubMethod.GetLocalPlayerWingId();
            proId = EldaRaCore.GetIntance().player_.player_pro_id_;
            show_appearace = EldaRaCore.GetIntance().player_.show_appearace_;
            weapon_lv = ArtifactSys.GetMyArtifactLv();
        }
        else
        {
            GameClient.Locate_PlayerInfo_Pack playerInfo = null;
            if ((int)sceneType < (int)GameClient.ESceneType.ESC_PVPSTART)
                playerInfo = GameClient.game_client_.getPveTargetData();
            else
                playerInfo = GameClient.game_client_.getPvpTargetData();
            if (playerInfo != null)
            {
                cur_fashion = new PlayerFashion();
                // A fashion id of zero or below falls back to the global default fashion.
                cur_fashion.guid_ = playerInfo.fashioId_ > 0 ? playerInfo.fashioId_ : (int)EldaRaCore.GetIntance().getGlobalVar("GV_DefaultFashionGuid");
                cur_fashion.hair_plant_id_ = playerInfo.hair_plant_id_;
                cur_fashion.custom_hair_color_ = playerInfo.custom_hair_color_;
                cur_fashion.body_plant_id_ = playerInfo.body_plant_id_;
                cur_fashion.custom_body_color_ = playerInfo.custom_body_color_;
                wingId = playerInfo.wingId_;
                proId = playerInfo.prof_;
                show_appearace = playerInfo.show_appearace_;
                weapon_lv = playerInfo.weapon_level_;

            }
        }

        List<ResTypeInfo> infos = new List<ResTypeInfo>();
        //打包模型纹理资源
        if (1 == show_appearace)
        {
            List<PlayerModelData> modeLData = PubMethod.GetRemoteModelDatas(cur_fashion.guid_, (byte)proId, (byte)cur_fashion.body_plant_id_, cur_fashion.custom_body_color_
                , (byte)cur_fashion.hair_plant_id_, cur_fashion.custom_hair_color_);
            if (null != modeLData)
            {
                for (int i = 0; i < modeLData.Count; ++i)
                {
                    ResTypeInfo modelData;
                    modelData = new ResTypeInfo();
                    // Each model entry yields two assets: its replacement mesh and its material.
                    modelData.Path = modeLData[i].ReplaceMeshModelPah;
                    modelData.Type = AssetType.AT_Fxb;
                    infos.Add(modelData);

                    modelData = new ResTypeInfo();
                    modelData.Path = modeLData[i].MaterailPath;
                    modelData.Type = AssetType.AT_Material;
                    infos.Add(modelData);
                }
            }

            GameClient.SWingsData wingData = EldaRaCore.GetIntance().getWingsData(wingId);
            if (null != wingData)
            {
                // Wing id w with res_ "x" resolves to "WingsPrefab/x"; no wing data adds nothing.
                string path = "WingsPrefab/" + wingData.res_;
                ResTypeInfo info;
                info = new ResTypeInfo(); info.Path = path; info.Type = AssetType.AT_Wings;
                infos.Add(info);
            }
        }
        //打包武器资源
        List<string> pathes = Artifact.GetResPath(proId, weapon_lv);
        for (int i = 0; i < pathes.Count; i++)
        {
            ResTypeInfo weaponInfo;
            weaponInfo = new ResTypeInfo();
            weaponInfo.Path = pathes[i]; weaponInfo.Type = AssetType.AT_Weapon;
            infos.Add(weaponInfo);
        }

        AddToMap(infos);
    }
}
