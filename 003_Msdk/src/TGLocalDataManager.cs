using System.Collections.Generic;
using System.Collections;
using System;
using System.IO;
using LuaInterface;
using System.Text;
using UnityEngine;

public class TGLocalDataManager
{
    static TGLocalDataManager instance;

    public static readonly Dictionary<string, Type> m_fileNameToTypeDic;

    public static readonly Dictionary<string, Type> m_artfileNameToTypeDic;

    /// <summary>
    /// 启动时需要加载的文件 fileName--type
    /// </summary>
    public static readonly Dictionary<string, Type> m_startLoadFileDic;

    static TGLocalDataManager()
    {
        m_startLoadFileDic = new Dictionary<string, Type>() { 
            { "LoadingTips" , typeof(LoadingTipsDataMap) },
            { "LoadingGeneral" , typeof(LoadingGeneralDataMap) },
            { "NetServerLocation" , typeof(NetServerLocation) },
        };

        m_fileNameToTypeDic = new Dictionary<string, Type>() { 
                        { "unit_depends" , typeof(BattleResourceDependency) },
                        { "DialogEditor" , typeof(DialogMap) },
                        { "Language" , typeof(LanguageMap) },
                        { "GuideBtn" , typeof(GuideBtnDataMap) },
                        { "GuideConfig" , typeof(GuideConfigData) },
                        { "AutoGuideOpenConfig" , typeof(AutoGuideOpenConfig) },
                        { "TGActivitySysBossMap" , typeof(TGActivityBossInfoMap) },
                        { "FamilySysInfoConfig" , typeof(FamilySysInfoConfig) },                        
                        { "CommonWindowTips" , typeof(CommonWindowTipsDataMap) },
                        { "HeroSpeakMap" , typeof(HeroSpeakMap) },
                        { "PVPMatchingText" , typeof(PVPMatchingTextMap) },
                        { "FamilyLogData" , typeof(FamilySysLogDataMap) },
                        { "RoleFunction" , typeof(RoleFunctionDataMap) },
                        { "NPCWordInstruction" , typeof(NPCWordInstruction) },
                        { "TGPropIconConfig" , typeof(TGPropIconDataMap) },
                        { "FuWenDataConfig" , typeof(FuWenSysConfigDataMap) },
                        { "FightFieldMap" , typeof(FightFieldMapDataMap) },
                        { "FightFieldChapters" , typeof(FightFieldChapterDataMap) },
                        { "FightFields" , typeof(FightFieldDataMap) },
                        { "PVPUiInfo" , typeof(PVPUiInfoMap) },
                        { "LeadLevelUpConfig" , typeof(LeadLevelUpConfigMap) },
                        { "FormationSlotOpen" , typeof(FormationSlotOpenMap) },
                        { "LazyUpConfig" , typeof(LazyUpConfigMap) },
                        { "LobbyTipsConfig" , typeof(LobbyTipsConfigMap) },
                        { "HeroSoundMap" , typeof(HeroSoundDataMap) },
                        { "HeadIconData" , typeof(HeadIconDataMap) },
                        { "FamilyHistroyLogConfig" , typeof(FamilySysHistroyLogConfig) },
                        { "FamilyLevelUpDataConfig" , typeof(FamilyLevelUpDataMap) },
                        { "FamilySysRankLimitDataMap" , typeof(FamilySysRankLimitDataMap) },
                        { "FamilyGiftDataMap" , typeof(FamilyGiftDataMap) },
                        { "PvpRecordText" , typeof(PvpRecordTextMap) },
                                                                    
						{ "FamilyFeteConfigMap" , typeof(FamilyFeteConfigMap) },
                        { "RewardSpeciallShowConfig" , typeof(RewardSpecialShowConfigMap) },
                        { "SpecialSysEnterConfig" , typeof(SpecialSysEnterConfigMap) },
                        { "double_drop_reward_item" , typeof(RewardDoubleItemsDataMap) }, 
                        { "treasure_chests_config" , typeof(LotteryBoxConfigDataMap) },  
                        { "FamilySysGodBlessEnemyInfo" , typeof(FamilyGodBlessConfigMap) },
                        { "ChatConfig" , typeof(ChatConfigDataMap) },
                        { "ChatLinkTextDataMap" , typeof(ChatLinkTextDataMap) },
                        { "team_scenes" , typeof(TeamDataMap) },
                        { "ShowModelFieldConfig" , typeof(ShowModelFieldDataMap) }, 
                        { "SceneRect" , typeof(SceneRectDataMap) },
                        { "FamilyBulidWelfare" , typeof(FamilyBulidWelfareMap) },
                        {"LotteryCardReward" , typeof(LotteryCardRewardMap)  },
                        {"BossIntroduceDataMap"   , typeof(BossIntroduceDataMap)  },

                        { "SwearingCard"   , typeof(SwearingCardDataMap)  },
                        { "SwearingAngry"   , typeof(SwearingAngryDataMap)  },
                        { "SwearingConfig"   , typeof(SwearingConfigDataMap)  },
                        { "RecommendFormationDataMap"   , typeof(RecommendFormationDataMap)  },
                        { "FieldWarnningDataMap"   , typeof(FieldWarnningDataMap)  },
                        { "month_card_data"   , typeof(MonthCardConfigDataMap)  },
                       { "redpacket_rebate_config" , typeof(RedPacketRebatConfigDataMap) },
						{ "enhance_promotion_config" , typeof(EnhanceConfigDataMap) },

                        { "BulletinDataMap" , typeof(BulletinDataMap) },
                        { "SwearingDescriptionDataMap" , typeof(SwearingDescriptionDataMap) },

                        { "LobbyBeautyDataMap" , typeof(LobbyBeautyDataMap) },
                        { "millionaire" , typeof(MillionaireDataMap) },
                        { "EquipMasterData" , typeof(EquipMasterGameDataMap) },
                        { "CookingWineData" , typeof(CookingWineGameMap) },
                        { "FAQData" , typeof(FAQGameDataMap) },
                        { "expend_point_act_reward" , typeof(PlayPointItemDataMap) },
                        { "LuaModel", typeof(LuaModelMap)},   //LuaModel
                        {"SpecialItemInfoDataMap",typeof(SpecialItemInfoDataMap)},
						{"Secretary",typeof(SecretaryDataMap)},
                        {"Secretary_TitleItems",typeof(SecretaryTitleDataMap)},
                        {"Secretary_ListItems",typeof(SecretaryItemDataMap)},
                        {"AssetBundleLoadPathPool",typeof(AssetBundleLoadPathMap)},
                        {"PhoneEffectLevelConfig",typeof(PhoneEffectLevelConfigMap)},
                        {"FestivalResDataMap",typeof(FestivalResDataMap)},
                        {"PingPongTimeConfig",typeof(PingPongTimeDataMap)},
                        {"AppRateConfig", typeof(AppRateDataMap)},
                        {"ServerRangeConfig", typeof(ServerRangeConfig)},
                        {"MatchName", typeof(MatchNameDataMap)},
        };

         m_artfileNameToTypeDic = new Dictionary<string, Type>() {
		                { "ResoucesStore", typeof(ResourcePathStore) },
                        {"FingureMap" , typeof(FingureMap)},

                        { "SkillEditor" , typeof(TGSkillMap)},
                        { "FX_SkillEditor" , typeof(TGSkillInfoContainer)},
                        { "FX_AnimEditor" , typeof(TGSkillTypeEventInfoContainer) },   
                        { "TGCameraParaMap" , typeof(TGCameraParaMap) },
                        { "TGFormationMap" , typeof(TGFormationMap) }, 
                        { "AnimationID" , typeof(AnimationIDMap) },
                        { "StateEditor" , typeof(StateEffectMap) },   
                        
                        { "PrefabMaxCount" , typeof(PrefabMaxCount) },                    
                        
                        { "CreateRoleEditor", typeof(TGCreateRoleInfoContainer) },

                        { "OpreaInfo" , typeof(TGOperaInfoMap) },

        };
    }

    public AllConfigLoaded m_callBack = null;
     
    private Dictionary<Type, LocalDataMapBase> m_mapDataDic = new Dictionary<Type, LocalDataMapBase>();
    //总的文件数量-已经加载完的数量=还需等待加载完成的数量，为0时 认为加载完成
    static int m_configLoadedCount;
    //是否已经开始加载配置文件(避免重复加载)
    bool m_startLoad = false;

    public static TGLocalDataManager getInstance()
    {
        if (instance == null)
        {
            instance = new TGLocalDataManager();
        }
        return instance;
    }

    public static int ConfigLoadedCount { get { return m_configLoadedCount; } }
    /// <summary>
    /// 开始加载csv配置文件
    /// </summary>
    /// <param name="resourceMgr">资源管理器</param>
    /// <param name="callBack">加载完成回调</param>
    public void StartLoadConfig(GameResourceMgr resourceMgr, AllConfigLoaded callBack)
    {
        if (!m_startLoad)
        {
            m_callBack = callBack;
            m_startLoad = true;
            m_configLoadedCount = MaxLoadCount;
            EldaRaCore.GetIntance().StartCoroutine(LoadAllConfigFilesFromCsv());
        }
    }

    public int MaxLoadCount { get { return m_fileNameToTypeDic.Count + m_artfileNameToTypeDic.Count; } }
            
    /// <summary>
    /// 不同平台取相应的后缀名
    /// </summary>
    /// <returns></returns>
    string GetExtension()
    {
        string extName = ".assetbundle";
#if (UNITY_ANDROID && !DISABLE_ASSETBUNDLE) || UNITY_STANDALONE_WIN || UNITY_EDITOR || !DISABLE_ASSETBUNDLE
        extName = ".csv";
#else
        extName = ".csv";
#endif
        return extName;
    }

    /// <summary>
    /// 只加载启动文件配置
    /// </summary>
    /// <param name="callBack"></param>
    public void LoadStartConfig(AllConfigLoaded callBack)
    {
        m_callBack = callBack;
        m_configLoadedCount = m_startLoadFileDic.Count;
        foreach (string file in m_startLoadFileDic.Keys)
        {
            string filePath = StreamingAssetUrl.GetFileReadPath(file + GetExtension(),true);
            EldaRaCore.GetIntance().GetResourceMgr().LoadText(filePath, file, OnTextFileLoaded);
        }
    }

    /// <summary>
    /// 重新加载客户端文件-只重新加载处理的
    /// </summary>
    /// <param name="clentFiles"></param>
    /// <param name="finishCall"></param>
    public void ReloadAllClientFile(List<string> clentFiles, AllConfigLoaded finishCall)
    {
        m_callBack = finishCall;
        if (clentFiles != null && clentFiles.Count > 0)
        {
            m_configLoadedCount = clentFiles.Count;
            for (int i = 0; i < clentFiles.Count; i++)
            {
                string file = clentFiles[i];
                string filePath = StreamingAssetUrl.GetPersistentServerPath(file, true);
                ReLoadFile(Path.GetFileNameWithoutExtension(file), filePath);
            }
        }
        else
        {
            if (m_callBack != null)
                m_callBack();
        }
    }

    private void ReLoadFile(string fileName,string filePath)
    {
        EldaRaCore.GetIntance().GetResourceMgr().LoadText(filePath, fileName, OnTextFileLoaded);
    }

    public bool IsClientReLoadFile(string fileName)
    {
        bool isLoad = m_startLoadFileDic.ContainsKey(fileName) || m_fileNameToTypeDic.ContainsKey(fileName);
        return isLoad;
    }
    /// <summary>
    /// 加载所有csv格式的配置文件
    /// </summary>
    /// <returns></returns>
    IEnumerator LoadAllConfigFilesFromCsv()
    {
        if (true)
        {
            yield return 1;
            //加载app
            foreach (string fileName in m_fileNameToTypeDic.Keys)
            {
                string filePath = StreamingAssetUrl.GetFileReadPath(fileName + GetExtension(), true);
                EldaRaCore.GetIntance().GetResourceMgr().LoadText(filePath, fileName, OnTextFileLoaded);
                yield return 1;
            }
            //加载 art
            string artPath = "ArtData/";
            foreach (string fileName in m_artfileNameToTypeDic.Keys)
            {
                string filePath = Path.Combine(artPath, fileName);
                UnityEngine.Object res = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UnityEngine.Object>(filePath + "_ScriptObject");
                OnObjectLoaded(fileName, res);
                yield return 1;
            }
            yield return 1;
        }
    }

    /// <summary>
    /// 加载art资源完成后回调
    /// </summary>
    /// <param name="fileName">文件名</param>
    /// <param name="obj">加载的对象</param>
    void OnObjectLoaded(string fileName, UnityEngine.Object obj)
    {
        Type mapType = null;

        if (m_startLoadFileDic.ContainsKey(fileName))
        {
            mapType = m_startLoadFileDic[fileName];
        }
        else if (m_fileNameToTypeDic.ContainsKey(fileName))
        {
            mapType = m_fileNameToTypeDic[fileName];
        }
        else if (m_artfileNameToTypeDic.ContainsKey(fileName))
        {
            mapType = m_artfileNameToTypeDic[fileName];
        }
       
        if (mapType != null && obj != null)
        {
            m_mapDataDic[mapType] = obj as LocalDataMapBase;
        }
        m_configLoadedCount--;
        if (m_configLoadedCount == 0)
        {
            m_callBack();
        }
    }

    void OnTextFileLoaded(string fileName, byte[] text)
    {
        if (text != null && text.Length > 0)
        {
            string bytes = Encoding.UTF8.GetString(text);
            //去掉文件末尾容易多出的一个换行字符
            if (bytes.EndsWith("\n"))bytes=bytes.Substring(0, bytes.Length - 1);
            string[] rows = bytes.Split('\n');
            Type mapType = null;

            if (m_startLoadFileDic.ContainsKey(fileName))
            {
                mapType = m_startLoadFileDic[fileName];
            }
            else if (m_fileNameToTypeDic.ContainsKey(fileName))
            {
                mapType = m_fileNameToTypeDic[fileName];
            }
            else if (m_artfileNameToTypeDic.ContainsKey(fileName))
            {
                mapType = m_artfileNameToTypeDic[fileName];
            }

            if (mapType != null)
            {
				Type type = mapType;
	            LocalDataMapBase map;
	            if ((type.BaseType == typeof(ScriptableObject)) || (type.BaseType.BaseType == typeof(ScriptableObject)))  
	            { 
	                map = ScriptableObject.CreateInstance(type) as LocalDataMapBase;
	            }
	            else
	            {
	                map = type.Assembly.CreateInstance(type.ToString()) as LocalDataMapBase;
	            }
				try{
	                map.SetMapCsv(rows);
	                m_mapDataDic[type] = map;
				} catch (Exception e)
				{
					EldaRaCore.LogError(e.ToString());
				}
            }
        }

        m_configLoadedCount--;
        if (m_configLoadedCount == 0)
        {
            m_callBack();
        }
    }
    /// <summary>
    /// 得到数据map对象
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetDataMap<T>() where T :class, LocalDataMapBase
    {
        
        if (m_mapDataDic != null && m_mapDataDic.ContainsKey(typeof(T)) && m_mapDataDic[typeof(T)] != null)
        {
            return (T)m_mapDataDic[typeof(T)];
        }
        return null;
    }

    public static T GetLocalDataMap<T>() where T :class ,LocalDataMapBase
    {
        return getInstance().GetDataMap<T>();
    }
}
