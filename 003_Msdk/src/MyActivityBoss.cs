/*
 * Runs the activity boss screen for one of two fixed groups of scene IDs: it loads the group's
 * scene and field config, spawns a 3D backdrop, a camera and the boss model, and passes the
 * view-model classes declared here to ActivitySceneSysUI. EnterSys chooses the current scene,
 * fills m_sceneDataDic and starts the boss enter clip, and a timer then switches the boss to its
 * idle clip. The IActivitySceneSys handlers react to UI clicks by switching scenes, opening a
 * field panel or going back. m_curUIType records which panel is showing so OnBackBtn knows what to
 * undo. ExitSys destroys what EnterSys created and remembers the UI's selected scene for the next
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.RunTime;
using Games.LogicObj;
using ScriptTable = GameClient;
using static GameClient;
using ProtoTable;
using Games.Events;
using System.Linq;

public class ActivityBossStateData
{
    public string m_bossState;
    public List<ActivityBossSkillData> m_skilllist ;
}

public class ActivityBossDesData
{
    public string m_enterBtnBg;
    public string m_lastCount;
    public List<ActivityBossStateData> m_bossStateList;

}

public class ActivityStateOneData
{
    public int m_sceneID;
    public bool m_open;
    public string m_heroIcon;
    public string m_heroName;
    public string m_state;
}

public class ActivityStateFirstStateData
{
    public ActivityBossDesData m_bosDesData;
    public List<ActivityStateOneData> m_stateOneList;
}

public class ActivityStateTwoData
{
    public int m_fieldID;
    public string m_difficult;
    public string m_openLevel;
    public string m_cost;
    public bool m_kaiQi;
}

public class ActivityStateSecondStateData
{
    public string m_bossName;
    public List<ActivityStateTwoData> m_stateTwoList;

}


/// <summary>
/// One reward entry in the drop info dialog, built by GetDropInfoData for each positive reward hint
/// ID whose drop-tip lookup returns data.
/// </summary>
public class ActivitySysDropItemData
{
    public int m_id;
    public string m_box;
    public string m_icon;
    public UIAtlas m_iconAtlas;
	public UIAtlas m_leftNumAtlas;
    public string m_leftNumSprit;
}

/// <summary>
/// Per-scene drop info shown by OnInfoBtn; when the scene has no activity data GetDropInfoData
/// returns it with every field left null.
/// </summary>
public class ActivitySceneSysDropInfoData
{
    public string m_sceneName;
    public string m_openTime;
    public List<ActivitySysDropItemData> m_dataList;
}

/// <summary>
/// One entry in the scene list, built by SetScenePanel for every scene in m_sceneDataDic, whether
/// it is open or not.
/// </summary>
public class ActivityBossData
{
    public int m_sceneID;
    /// <summary>
    /// Set to the scene ID as text, so scene 301 uses sprite "301".
    /// </summary>
    public string spriteName;
    public UIAtlas atlas;
    public string m_bossName;
    /// <summary>
    /// Holds the "N级开启" (opens at level N) text only while the player is below the first field's
    /// need_level_; otherwise it is empty.
    /// </summary>
    public string m_openTime;
    public bool  m_open;
}

/// <summary>
/// One boss skill icon in the field panel; m_active is false when the skill lookup failed, and then
/// m_skillID and m_skillIcon keep their defaults of 0 and null.
/// </summary>
public class ActivityBossSkillData
{
    public bool m_active;
    public string m_skillIcon;
    public int m_skillID;
}

public class ActivityFieldPanelData
{
    public int m_fieldID;
    public string m_bossName;
    /// <summary>
    /// Filled by SetFieldPanel as the sum of the field's start and end play points.
    /// </summary>
    public string m_strengthCount;
    /// <summary>
    /// Formatted as "challenge/finish" from the scene's daily counts.
    /// </summary>
    public string m_challegeCount;
    /// <summary>
    /// One skill list per boss section, but only for sections whose skill lookup succeeded, so an
    /// index here need not equal section minus one.
    /// </summary>
    public List<List<ActivityBossSkillData>> m_bossStateList;
}
 public  class ActivitySceneSys : SubSysBase, IActivitySceneSys
{
     public ActivitySceneSys()
        : base(ESubSys.ActivityScene)
    {
    }

     /// <summary>
     /// Maps an ActivitySceneType cast to int onto the scene IDs of that group; only keys 0 and 1
     /// exist, so a lookup for any other type value throws KeyNotFoundException.
     /// </summary>
     static  Dictionary<int, List<int>> m_activitySceneTypeDic;

     /// <summary>
     /// Created fresh on every EnterSys that receives an ActivitySceneSysPara and destroyed in
     /// ExitSys.
     /// </summary>
     private ActivitySceneSysUI m_sceneSysUI;
     /// <summary>
     /// Holds only the scenes of the current group, in any open state; SetScenePanel, OnInfoBtn and
     /// the index lookups in OnClickScene and EnterSys all depend on it.
     /// </summary>
     private Dictionary<int, ScriptTable.SSceneData> m_sceneDataDic;
     private GameObject m_createRoleScene;
     private GameObject m_camera;
     private GameObject m_bossObj;
     private Animation m_animation;
     private TGAnimatorController m_animatorController;
     /// <summary>
     /// Changed only on a forward entry, so a back entry reuses the type from the previous visit.
     /// </summary>
     private ActivitySceneType m_sceneType;
     /// <summary>
     /// Zero means no scene chosen yet; EnterSys and OnClickScene set it, and ExitSys copies the
     /// UI's selection into it so a later back entry restores the same scene.
     /// </summary>
     private int m_currentSceneID;
     private int m_curFieldID;
     /// <summary>
     /// 0 while the scene panel is showing and 1 while the field panel is showing; SetScenePanel
     /// and SetFieldPanel set it.
     /// </summary>
     private int m_curUIType;
     /// <summary>
     /// Timer that switches the boss from its enter clip to its idle clip; it is killed whenever
     /// the animator controller is replaced and in ExitSys.
     /// </summary>
     private int m_playerIdleAnimID;

     /// <summary>
     /// Runs once before first use; the order of each list matters because EnterSys falls back to
     /// index 0 when the chosen scene has no boss info.
     /// </summary>
     static ActivitySceneSys()
     {
         m_activitySceneTypeDic = new Dictionary<int, List<int>>();
         m_activitySceneTypeDic.Add(0, new List<int> { 301,302,303  });
         m_activitySceneTypeDic.Add(1, new List<int> { 304, 305, 306 });
     }

    #region Ixxxx接口方法
     /// <summary>
     /// Switches the displayed boss when the player picks another scene. Re-clicking the current
     /// scene, or picking a scene with no boss info, does nothing.
     /// </summary>
     void IActivitySceneSys.OnClickScene(int sceneID)
     {
         if(m_currentSceneID == sceneID)
         {
             return;
         }
         TGActivityBossInfoMap activityBossInfoMap = TGLocalDataManager.GetLocalDataMap<TGActivityBossInfoMap>();
         if (!activityBossInfoMap.m_bossInfoDic.ContainsKey(sceneID))
         {
             return;
         }
         // The previous ID is saved before the overwrite so the panel tween can animate from the
         // old scene to the new one, for example 301 to 302.
         int lastSceneID = m_currentSceneID;
         // Must be assigned before InstantiateBoss, which reads m_currentSceneID for the spawn
         // position and scale.
         m_currentSceneID = sceneID;
         InstantiateBoss(activityBossInfoMap.m_bossInfoDic[m_currentSceneID].m_prefabName);
         // Releasing the old controller and killing its timer stops a pending idle switch from
         // firing against the new boss.
         if(null != m_animatorController)
         {
             m_animatorController.ReleaseAnimatorController();
             m_animatorController = null;
             TimerHelper.KillTimer(m_playerIdleAnimID);
         }
         TGTGActivityBossInfo currentBossInfo = activityBossInfoMap.m_bossInfoDic[sceneID];
         List<AnimationClip> clips = new List<AnimationClip>();
         AnimationClip clip = null;
         // The list is built as idle then enter, so clip ends up as the enter clip; if the boss
         // info were null the list stays empty, PlayClip gets null and no idle timer is set.
         if (null != currentBossInfo)
         {
             clip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(currentBossInfo.m_idleAnimName);
             clips.Add(clip);
             clip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(currentBossInfo.m_enterAnimName);
             clips.Add(clip);
         }
         m_animatorController = new TGAnimatorController(m_bossObj.GetComponent<Animator>(), clips
             , "TemplateController");
         m_animatorController.PlayClip(clip);
         if (null != clip)
         {
             // After the enter clip's length in seconds, OnEnterAnimEndToIdleAnim switches the
             // boss to idle.
             m_playerIdleAnimID = TimerHelper.SetTimer(OnEnterAnimEndToIdleAnim, clip.length);
         }
         m_sceneSysUI.PlayScenePanelTween(lastSceneID, m_currentSceneID);
         SetScenePanel();
         BossIntroduceDialogMgr.GetInstance().RefreshData(m_currentSceneID);
         // Indexing m_sceneDataDic throws if the clicked scene has boss info but is not in the
         // current group.
         RecommendFormationDialogMgr.GetInstance().Show(m_sceneDataDic[m_currentSceneID].sceneName_);
     }

     /// <summary>
     /// Enters a field only when its config exists and the player's level meets need_level_;
     /// otherwise it shows a "level too low, cannot enter" flash message.
     /// </summary>
     void IActivitySceneSys.OnClickField(int field)
     {
        SFightFieldData fightFieldData =game_client_.getFieldData(field);
        if(null != fightFieldData &&game_client_.player_.player_level_ >=fightFieldData.need_level_)
        {
            EldaRaCore.EnterScene(m_sceneDataDic[m_currentSceneID].sceneName_);
            // Set before SetFieldPanel, which reads m_curFieldID.
            m_curFieldID = field;
            m_sceneSysUI.HideActivityScenePanel();
            // Plays the camera clip forward from its start; OnBackBtn plays the same clip in
            // reverse.
            m_animation["ActivityAnim02"].speed = 1;
            m_animation["ActivityAnim02"].time = 0;
            m_animation.Play("ActivityAnim02");
            // SetFieldPanel ends by calling OnChallegeBtn, so a successful click both fills the
            // field panel and sends the ChangeSys event.
            SetFieldPanel();
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("等级不足，无法进入！");
        }
    }

    /// <summary>
    /// Builds one drop info entry per scene in m_sceneDataDic, including empty entries for scenes
    /// with no activity data.
    /// </summary>
    void IActivitySceneSys.OnInfoBtn()
     {
         List<ActivitySceneSysDropInfoData> dataList = new List<ActivitySceneSysDropInfoData>();
         foreach (var sceneData in m_sceneDataDic)
         {
             ActivitySceneSysDropInfoData data = GetDropInfoData(sceneData.Key, sceneData.Value);
             dataList.Add(data);
         }
         m_sceneSysUI.ShowDialog(dataList); 
     }

     void IActivitySceneSys.OnHideBossSkillTips()
     {
         m_sceneSysUI.HideSkillTips();
     }

     /// <summary>
     /// On the scene panel this leaves the limit-check system that EnterSys entered for this scene
     /// type and returns to the previous system; on the field panel it rewinds the camera and shows
     /// the scene panel again.
     /// </summary>
     void IActivitySceneSys.OnBackBtn(GameObject go)
     {
         if(0 == m_curUIType)
         {
            if(m_sceneType == ActivitySceneType.RuneActivityScene)
            {
               EldaRaCore.LeaveCheckSys(ELimitSystemType.ELST_RichActivity_ActRuneInscription);
            }
            else
            {
               EldaRaCore.LeaveCheckSys(ELimitSystemType.ELST_RichActivity_ActEquipGet);
            }
             PubMethod.NormalBackToLastSysCall();
            BossIntroduceDialogMgr.GetInstance().ClearData();
         }
        else
         {
             m_sceneSysUI.HideFieldPanelData();
             // A speed of -1 with time set to the clip length makes ActivityAnim02 run from its
             // end back to its start, undoing the move played in OnClickField.
             m_animation["ActivityAnim02"].speed = -1;
             m_animation["ActivityAnim02"].time = m_animation["ActivityAnim02"].length;
             m_animation.Play("ActivityAnim02");
             // SetScenePanel also resets m_curUIType to 0, so the next back press leaves the
             // system.
             SetScenePanel();
         }
     }

     void IActivitySceneSys.OnShowItemTips(Vector3 position,int itemID)
     {
         // Uses the same PubMethod.GetDropInfoData call that GetDropInfoData uses for each reward
         // hint.
         DropTipsInfoData dropTipData = PubMethod.GetDropInfoData(itemID,ERewardType.ERT_Item,string.Empty,0);
         m_sceneSysUI.ShowDropTips(position, dropTipData);
     }

     void IActivitySceneSys.OnHideItemTips()
     {
         m_sceneSysUI.HideDropTips();
     }

     void IActivitySceneSys.OnShowBossSkillTips(int skillID, Vector3 position)
     {
         // Uses the same 255 argument that SetFieldPanel passes; if the skill is not found, no tip
         // is shown.
         SSkillData skillData =game_client_.getSkillData(skillID,255);
         if(null == skillData)
         {
             return;
         }
         string name = skillData.skillName_;
         string skillDesc = skillData.getSkillDesc(EldaRaCore.GetIntance().local_client_id_, skillID);
         m_sceneSysUI.ShowSkillTips(name, skillDesc ,position);
     }

    #endregion


    #region 静态接口


     /// <summary>
     /// Returns true when the red-dot hint should show for a scene group. It takes the first scene
     /// of the group, in dictionary order, whose activity is open; if none is open, showSceneId
     /// stays 0 and the daily count is queried for 0.
     /// </summary>
     public static bool CheckShowRedTips(ActivitySceneType _type)
     {
         Dictionary<int, GameClient.SSceneData> m_sceneDic = game_client_.getAllActivitySceneDatas(ESceneType.Mystery);
         int showSceneId = 0;
         bool bOpen = false;
         string remainTime = string.Empty;
         bool bFind = false;
         foreach (var item in m_sceneDic)
         {
             if( m_activitySceneTypeDic[(int)_type].Contains(item.Key) != true )
             {
                 continue;
             }
             IsActivityOpen(item.Key, out bOpen, out remainTime);
             // bFind keeps only the first open scene; later open scenes are checked but ignored.
             if (bOpen&&bFind==false)
             {
                 showSceneId = item.Key;
                 bFind = true;
             }
         }
         if (_type == ActivitySceneType.ItemActivityScene) 
         {
            //受功能开关控制
            bool unLock = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_RichActivity_ActEquipGet) == null;
         
              //判断活动场景逻辑
            int playerPoint = (int)EldaRaCore.GetIntance().player_.play_point_;
            //玩家当前活动场景次数
            int challengeCount = 0;
            int fineshCount = 0;
            game_client_.getSceneDailyCount(
                showSceneId, ref challengeCount, ref fineshCount,
                game_client_.GetAddTimesActivityState);
            // For example, with 6 play points, a challenge count of 1 and the system unlocked
            // (CheckOpen returned null) this returns true; with 5 points it returns false.
            if (playerPoint >= 6 && challengeCount > 0 && unLock == true)
            {
                return true;
            }
         }
         else if (_type == ActivitySceneType.RuneActivityScene)
         {
             //受功能开关控制
             bool unLock = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.ELST_RichActivity_ActRuneInscription) == null;
         
             //判断活动场景逻辑
             int playerPoint = (int)EldaRaCore.GetIntance().player_.play_point_;
             //玩家当前活动场景次数
             int challengeCount = 0;
             int fineshCount = 0;
             game_client_.getSceneDailyCount(
                 showSceneId, ref challengeCount, ref fineshCount,
                 game_client_.GetAddTimesActivityState);
             if (playerPoint >= 6 && challengeCount > 0 && unLock == true)
             {
                 return true;
             }
         }
         // Reached for both types when any condition fails, and for any other type value that gets
         // past the group lookup.
         return false;
     }
    #endregion


    #region 继承方法

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // The new dictionary replaces whatever the field held after the base call. The lottery
        // result handler is registered but does nothing.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>
        {
          
            {"HandleLotteryResultCmd", (FromServerData data) => 
                {
                }
            },
            {"HandleCreateSceneCmd",(FromServerData serverData)
                =>
            {
                // Expects m_paraList[0] to be an int scene ID and m_paraList[1] an SSceneData; the
                // casts throw otherwise.
                HandleCreateSceneCmd((int)serverData.m_paraList[0],(SSceneData)serverData.m_paraList[1]);
            }},

        };

    }

    /// <summary>
    /// Builds the whole screen only when the parameter is an ActivitySceneSysPara; the guide check,
    /// limit-check entry and data manager type at the end run either way.
    /// </summary>
    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);
        ActivitySceneSysPara activityScenePara = changeSysPara as ActivitySceneSysPara;
        if (null != changeSysPara && changeSysPara is ActivitySceneSysPara)
        {
            GameObject uiRoot =  EldaRaCore.GetIntance().GetUICameraGO() ;
            m_sceneSysUI = new ActivitySceneSysUI(uiRoot,this) ;
            if (changeSysPara.m_bForward)
            {
                m_sceneType = (ActivitySceneType)((byte)activityScenePara.m_childSysType);
            }
           
            m_sceneDataDic = new System.Collections.Generic.Dictionary<int, ScriptTable.SSceneData>();
            Dictionary<int, SSceneData> dataDic = game_client_.getAllActivitySceneDatas(ESceneType.Mystery);
            bool IsOpen =false;
            string remainTime = string.Empty;
            bool isFirstOpen = false;
            int defaultOpenSceneId = -1;
            // Chooses the starting scene on a forward entry. defaultOpenSceneId holds the previous
            // scene of the group. Any scene that is both open and level-unlocked becomes current,
            // and a later one overwrites an earlier one. When a scene is closed or locked and the
            // previous one is usable, the previous one is kept and the loop stops. For example,
            // with 301 and 302 usable and 303 closed, 302 becomes current and the loop stops at
            // 303.
            foreach (var activitySceneData in dataDic)
            {
                if (m_activitySceneTypeDic[(int)m_sceneType].Contains(activitySceneData.Key) != true)
                {
                    continue;
                }
            
                Dictionary<int, SFightFieldData>
                    fightFieldDataDic = game_client_.getFieldDatasOfScene(activitySceneData.Key);
                // First() throws on an empty field dictionary; the null check covers only a null
                // first value.
                SFightFieldData fightFieldData = fightFieldDataDic.First().Value;
                if (null == fightFieldData)
                {
                    continue;
                }
                bool isOpenByPlayerLevel = game_client_.player_.player_level_ >= fightFieldData.need_level_;
                IsActivityOpen(activitySceneData.Key, out IsOpen, out remainTime);
                if (defaultOpenSceneId != -1)
                {
                    bool bDefaultOpenSceneOpen = false;
                    IsActivityOpen(defaultOpenSceneId, out bDefaultOpenSceneOpen, out remainTime);
                    if (!IsOpen || isOpenByPlayerLevel == false)
                    {
                        Dictionary<int, SFightFieldData>
                            fightFieldDatasOfOpenDefaultScene =
                                game_client_.getFieldDatasOfScene(defaultOpenSceneId);
                        bool defaultOpenSceneOpenByPlayerLv = game_client_.player_.player_level_ >= fightFieldDatasOfOpenDefaultScene.First().Value.need_level_;
                        if (bDefaultOpenSceneOpen && defaultOpenSceneOpenByPlayerLv)
                        {
                            if (changeSysPara.m_bForward)
                            {
                                m_currentSceneID = defaultOpenSceneId;
                                break;
                            }
                        }
                    }
                }

                if (isOpenByPlayerLevel && IsOpen)
                {
                    if (changeSysPara.m_bForward)
                    {
                        m_currentSceneID = activitySceneData.Key;
                    }
                }
                defaultOpenSceneId = activitySceneData.Key;
            }
            // Adds every scene of the group to m_sceneDataDic, whether or not it is open.
            foreach (var activitySceneData in dataDic)
            {
                if (m_activitySceneTypeDic[(int)m_sceneType].Contains(activitySceneData.Key))
                {
                    m_sceneDataDic.Add(activitySceneData.Key, activitySceneData.Value);
                }
            }
           UnityEngine.GameObject createRoleScenePrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UnityEngine.GameObject>("ActivitySceneSysPrefab/ActivityScenePrefab");
            m_createRoleScene  = GameObject.Instantiate(createRoleScenePrefab) as GameObject;
            if (m_createRoleScene != null)
            {
                m_createRoleScene.name = "ActivityScenePrefab";
            }
            
            createRoleScenePrefab = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<UnityEngine.GameObject>("ActivitySceneSysPrefab/ActivitySceneCamera");
            // The camera is placed at a fixed position and rotation rather than taken from the
            // prefab.
            m_camera = GameObject.Instantiate(createRoleScenePrefab, 
                new UnityEngine.Vector3(-1.08f,1.374f,15.306f), 
                UnityEngine.Quaternion.Euler(new UnityEngine.Vector3(2.33f,180f,0f))) as GameObject;
            if (m_camera == null)
            {
                // Returning here skips the guide check, the limit-check entry and the recommended
                // formation call at the end of the method.
                return;
            }
            m_camera.name = "ActivitySceneCamera";
            m_animation = m_camera.GetComponent<Animation>();
            if (m_animation != null)
            {
                m_animation.playAutomatically = false;
            }

            // Releases a controller left from an earlier entry before a new one is created.
            if (null != m_animatorController)
            {
                m_animatorController.ReleaseAnimatorController();
                m_animatorController = null;
                TimerHelper.KillTimer(m_playerIdleAnimID);
            }

            TGActivityBossInfoMap  activityBossInfoMap = TGLocalDataManager.GetLocalDataMap<TGActivityBossInfoMap>();
            // Falls back to the group's first ID only on a forward entry; a back entry keeps the
            // scene that ExitSys saved.
            if (!activityBossInfoMap.m_bossInfoDic.ContainsKey(m_currentSceneID)&&changeSysPara.m_bForward )
            {
                m_currentSceneID = m_activitySceneTypeDic[(int)m_sceneType][0];
            }
             // Throws if the chosen scene still has no boss info, for example when the fallback ID
             // is also missing from the map.
             TGTGActivityBossInfo bossInfo = activityBossInfoMap.m_bossInfoDic[m_currentSceneID];
             List<AnimationClip> clips = new List<AnimationClip>();
             AnimationClip idleclip=   EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(bossInfo.m_idleAnimName);
             clips.Add(idleclip);
             AnimationClip enterclip = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<AnimationClip>(bossInfo.m_enterAnimName);
             clips.Add(enterclip);
             InstantiateBoss(activityBossInfoMap.m_bossInfoDic[m_currentSceneID].m_prefabName);
             if(null != m_bossObj)
             {
                 m_animatorController = new TGAnimatorController(m_bossObj.GetComponent<Animator>(), clips
                 , "TemplateController");
                 m_animatorController.PlayClip(enterclip);
             }
            
             if (null != enterclip)
             {
                 m_playerIdleAnimID = TimerHelper.SetTimer(OnEnterAnimEndToIdleAnim, enterclip.length);
             }
            SetScenePanel();
            // 0 as the previous scene means there is no old panel to tween from.
            m_sceneSysUI.PlayScenePanelTween(0, m_currentSceneID);
        }
        GuideSys.GetInstance().CheckGuide(ESubSys.ActivityScene, null, false);
        if(m_sceneType == ActivitySceneType.RuneActivityScene)
		{
			EldaRaCore.EnterCheckSys(ELimitSystemType.ELST_RichActivity_ActRuneInscription);
            EldaRaCore.GetIntance().GetDataMgr().type = ActivitySceneType.RuneActivityScene;
		}
        else
        {
            EldaRaCore.EnterCheckSys(ELimitSystemType.ELST_RichActivity_ActEquipGet);
            EldaRaCore.GetIntance().GetDataMgr().type = ActivitySceneType.ItemActivityScene;
        }
        BossIntroduceDialogMgr.GetInstance().RefreshData(m_currentSceneID);

      
        //推荐阵型
        if (m_sceneDataDic != null)
        {
            // Throws if m_currentSceneID is not in m_sceneDataDic; the dictionary may also come
            // from an earlier entry when this entry did not rebuild it.
            RecommendFormationDialogMgr.GetInstance().Show(m_sceneDataDic[m_currentSceneID].sceneName_);
        }
    }



/// <summary>
/// Reads the UI's scene before the UI is destroyed. The timer is killed before the controller is
/// released so OnEnterAnimEndToIdleAnim cannot run against a null controller.
/// </summary>
public override void ExitSys()
    {
        if (null != m_sceneSysUI && 0 != m_sceneSysUI.getCurrentSceneID())
        {
            m_currentSceneID = m_sceneSysUI.getCurrentSceneID();
        }
        base.ExitSys();
        TimerHelper.KillTimer(m_playerIdleAnimID);
        if (null != m_sceneSysUI)
        {
            m_sceneSysUI.Destroy();
            m_sceneSysUI = null;
        }
        if (null != m_createRoleScene)
        {
            GameObject.Destroy(m_createRoleScene);
            m_createRoleScene = null;
        }

        if (null != m_animatorController)
        {
            m_animatorController.ReleaseAnimatorController();
            m_animatorController = null;
        }
        if (null != m_bossObj)
        {
            GameObject.Destroy(m_bossObj);
            m_bossObj = null;
        }
        if (null != m_camera)
        {
            GameObject.Destroy(m_camera);
            m_camera = null;
        }

        RecommendFormationDialogMgr.GetInstance().Destroy();
    }

    #endregion




    /// <summary>
    /// Fills the scene panel. Every scene gets a boss entry, but field entries are built only for
    /// the current scene, and only when its activity is open.
    /// </summary>
    void SetScenePanel()
     {
         m_curUIType = 0;
         List<ActivityBossData> activityBossDataList = new List<ActivityBossData>();
         List<MysterySceneFieldData> fieldsDataList = new List<MysterySceneFieldData>();
         foreach (var scenedata in m_sceneDataDic)
         {
             ActivityBossData data = new ActivityBossData();
             data.m_sceneID = scenedata.Key;
             data.m_bossName = scenedata.Value.sceneTitle_;
             data.spriteName = scenedata.Key.ToString();

             bool open = false;
             string sceneRemainTime = string.Empty;
             // Only the open flag is used here; the remaining-time text is discarded.
             ActivitySceneSys.IsActivityOpen(scenedata.Key, out open, out sceneRemainTime);
             Dictionary<int, SFightFieldData> fightFieldDataDic = game_client_.getFieldDatasOfScene(scenedata.Key);
             SFightFieldData fightFieldData = fightFieldDataDic.First().Value;
             data.m_openTime = game_client_.player_.player_level_ < fightFieldData.need_level_ ? fightFieldData.need_level_ + "级开启" : string.Empty;
             // The last argument is true when the player is below the first field's need_level_,
             // the same condition that fills m_openTime.
             data.atlas = PubMethod.GetAtlasByAtlasName("ActivitySceneSys/ActivitySceneSys_Atlas",
                 false, game_client_.player_.player_level_ < fightFieldData.need_level_);
             data.m_open = open;
             activityBossDataList.Add(data);
             if (m_currentSceneID == scenedata.Key && open == true)
             {
                 List<int> fieldIdList = new List<int>(fightFieldDataDic.Keys);
                 for (int i = 0; i < fieldIdList.Count; i++)
                 {
                     MysterySceneFieldData mysterySceneFieldData = new MysterySceneFieldData();
                     SFightFieldData fightfieldData = fightFieldDataDic[fieldIdList[i]];
                     mysterySceneFieldData.m_fieldID = fightfieldData.field_id_;
                     // For example, with need_level_ 30 and player level 25 this becomes "30级开启";
                     // at level 30 or above it is empty.
                     mysterySceneFieldData.m_openInfo = game_client_.player_.player_level_ < fightfieldData.need_level_
                         ? fightfieldData.need_level_.ToString() + "级开启" : string.Empty;
                     mysterySceneFieldData.m_atlas = PubMethod.GetAtlasByAtlasName("Dungeon_Atlas",
                         false, game_client_.player_.player_level_ < fightfieldData.need_level_);
                     mysterySceneFieldData.m_fieldFg = fightfieldData.icon_.ToString();
                     fieldsDataList.Add(mysterySceneFieldData);
                 }
             }
         }

         SActivtyData activtyData =game_client_.getActivtyData(m_currentSceneID);
         string remainTime = string.Empty;
         if(null != activtyData)
         {
             // The remaining-time text is shown only when no field entries were built, which means
             // the current scene is closed or has no fields.
             remainTime = fieldsDataList.Count == 0 ? activtyData.timeDesc_ : string.Empty;
         }
         
         // The count uses the first field of the first scene in m_sceneDataDic, not the current
         // scene; for example, 2 strong uses out of a maximum of 5 gives "2/5".
         SFightFieldData firstFightFieldData = game_client_.getFieldDatasOfScene(m_sceneDataDic.First().Key).First().Value;
         byte fieldStrong = 0, fieldChallenge = 0;
         EldaRaCore.GetUserFieldInfo(firstFightFieldData.field_id_, ref fieldChallenge, ref fieldStrong);
         int dailyCountMax = firstFightFieldData.daily_count_max_;
         string strCount = fieldStrong + "/" + dailyCountMax;
         m_sceneSysUI.SetActivityScenePanel(fieldsDataList,activityBossDataList, remainTime,strCount);
     }

     /// <summary>
     /// Fills the field panel for m_curFieldID with daily counts, the strength cost and the boss
     /// skills per section, then sends the challenge event.
     /// </summary>
     void SetFieldPanel()
     {
         m_curUIType = 1;
         ActivityFieldPanelData panelData = new ActivityFieldPanelData();
         panelData.m_bossName = m_sceneDataDic[m_currentSceneID].sceneTitle_;
        
         int challengeCount= 0;
         int finishCount = 0;

         game_client_.getSceneDailyCount(
             m_currentSceneID, 
             ref challengeCount,
             ref finishCount, 
             game_client_.GetAddTimesActivityState);
         panelData.m_challegeCount = challengeCount.ToString() + "/" + finishCount.ToString();
         panelData.m_fieldID = m_curFieldID;
         SFightFieldData fightfieldData =game_client_.getFieldData(m_curFieldID);
         if(null != fightfieldData)
         {
             // For example, 3 start points and 2 end points give "5"; if the field is missing, the
             // value stays null.
             panelData.m_strengthCount = (fightfieldData.start_play_point_ + fightfieldData.end_play_point_).ToString();
         }
         
         panelData.m_bossStateList = new List<List<ActivityBossSkillData>>();
         int bossID = 0;
         int sectionCount = 0;
         bool get = game_client_.getFieldBossId(m_curFieldID,ref bossID,ref sectionCount);
         if(get)
         {
             // Sections are numbered from 1 to sectionCount inclusive, so a count of 3 queries
             // sections 1, 2 and 3.
             for (int section = 1;  section <= sectionCount; section++)
             {
                 // A buffer of five slots is filled by getFieldBossSkills, and zero entries are
                 // skipped as empty slots.
                 int[] skills = new int[5];
                 get =game_client_.getFieldBossSkills(m_curFieldID, section, skills);
                 if (get)
                 {
                     List<ActivityBossSkillData> skilllist = new List<ActivityBossSkillData>();
                     for (int i = 0; i < skills.Length; i++)
                     {
                         if(skills[i] == 0)
                         {
                             continue;
                         }
                         SSkillData skillData =game_client_.getSkillData(skills[i], 255);
                         ActivityBossSkillData bossSkillData = new ActivityBossSkillData();
                         bossSkillData.m_active = null == skillData ? false : true;
                         if (null != skillData)
                         {
                           
                             bossSkillData.m_skillID = skillData.skill_id_;
                             bossSkillData.m_skillIcon = skillData.skillIcon_;
                         }
                         skilllist.Add(bossSkillData);
                     }
                     panelData.m_bossStateList.Add(skilllist);
                 }
             }
         }

         OnChallegeBtn(m_curFieldID);

    }


    /// <summary>
    /// Builds the drop info for one scene from its activity data. Only positive reward hint IDs
    /// that yield drop-tip data become entries.
    /// </summary>
    public ActivitySceneSysDropInfoData GetDropInfoData(int sceneID, SSceneData sceneData)
    {
        ActivitySceneSysDropInfoData data = new ActivitySceneSysDropInfoData();
        SActivtyData activtyData =game_client_.getActivtyData(sceneID);
        if (null == activtyData)
        {
            return data;
        }
        data.m_openTime = activtyData.timeDesc_;
        data.m_sceneName = sceneData.sceneTitle_;
        data.m_dataList = new List<ActivitySysDropItemData>();
        for (int i = 0; i < activtyData.reward_hint_.Length; i++)
        {
            if (activtyData.reward_hint_[i] > 0)
            {
                DropTipsInfoData dropTipsInfoData = PubMethod.GetDropInfoData(activtyData.reward_hint_[i], ERewardType.ERT_Item, string.Empty, 0);
                if (dropTipsInfoData != null)
                {
                    ActivitySysDropItemData dropItemData = new ActivitySysDropItemData();
                    dropItemData.m_id = activtyData.reward_hint_[i];
                    dropItemData.m_iconAtlas = dropTipsInfoData.NormalData.UseAtlas;
                    dropItemData.m_icon = dropTipsInfoData.NormalData.ItemIcon;
                    dropItemData.m_box = dropTipsInfoData.NormalData.QualityBgName;
                    dropItemData.m_leftNumAtlas = dropTipsInfoData.NormalData.m_leftNumAtlas;
                    dropItemData.m_leftNumSprit = dropTipsInfoData.NormalData.m_leftNumSprit;
                    data.m_dataList.Add(dropItemData);
                }

            }

        }
        return data;
    }



     /// <summary>
     /// Reports whether a scene's activity is open, and the time text to show, wrapped in NGUI
     /// colour tags. open_flag_ 1 means open all day ("全天开启"). Otherwise the activity is open only
     /// while its remaining seconds are above zero. Missing activity data leaves the defaults of
     /// closed and empty.
     /// </summary>
     static void IsActivityOpen(int sceneId, out bool open, out string remainTime)
     {
         remainTime = string.Empty;
         open = false;
         SActivtyData activtyData =game_client_.getActivtyData(sceneId);
         if (activtyData == null)
         {
             return;
         }

         if (1 == activtyData.open_flag_)
         {
             remainTime = "[00fff6]全天开启[-]";
             open = true;
         }
         else if (0 < activtyData.getRemainTime(EldaRaCore.GetIntance().local_client_id_)
             )
         {
             remainTime = "[00ff24]" + PubMethod.GetRemainTimeFromSeconds(activtyData.getRemainTime(EldaRaCore.GetIntance().local_client_id_)) + "[-]";
             open = true;
         }
     }
    /// <summary>
    /// Replaces the boss model, loading it by name rather than by path. Position and scale come
    /// from the boss info of m_currentSceneID, so callers must set that ID first, and a missing
    /// entry throws.
    /// </summary>
    void InstantiateBoss(string bossName)
    {
        if(null != m_bossObj)
        {
            GameObject.Destroy(m_bossObj);
            m_bossObj = null;
        }
        GameObject obj = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByName<UnityEngine.GameObject>(bossName);
        TGActivityBossInfoMap activityBossInfoMap = TGLocalDataManager.GetLocalDataMap<TGActivityBossInfoMap>();
        m_bossObj = GameObject.Instantiate(obj, activityBossInfoMap.m_bossInfoDic[m_currentSceneID].m_pos, Quaternion.identity) as GameObject;
        m_bossObj.name = bossName;
        m_bossObj.transform.localScale = activityBossInfoMap.m_bossInfoDic[m_currentSceneID].m_scale;
    }

    /// <summary>
    /// Timer callback. It kills its own timer ID and plays the idle clip only if the current scene
    /// still has boss info.
    /// </summary>
    public void OnEnterAnimEndToIdleAnim()
    {
        TimerHelper.KillTimer(m_playerIdleAnimID);
        TGActivityBossInfoMap activityBossInfoMap = TGLocalDataManager.GetLocalDataMap<TGActivityBossInfoMap>();
        if (activityBossInfoMap.m_bossInfoDic.ContainsKey(m_currentSceneID))
        {
            m_animatorController.play(activityBossInfoMap.m_bossInfoDic[m_currentSceneID].m_idleAnimName);
        }
    }

    /// <summary>
    /// Stores the scene data from the server in the data manager for later use.
    /// </summary>
    void HandleCreateSceneCmd(int sceneID, SSceneData sceneData)
    {
        EldaRaCore.GetIntance().GetDataMgr().m_sceneData = sceneData;
    }

    /// <summary>
    /// Sends a ChangeSys event with a PrepareSysPara for the current scene and the given field. It
    /// does nothing when either the field or the scene is missing, and shows the "level too low"
    /// message when the player's level is under need_level_.
    /// </summary>
    public void OnChallegeBtn(int fieldID)
    {
        SFightFieldData fightField =game_client_.getFieldData(fieldID);
        Dictionary<int, GameClient.SSceneData> mysterySceneData =game_client_.getAllActivitySceneDatas(ESceneType.Mystery);
        if (null != fightField && mysterySceneData.ContainsKey(m_currentSceneID))
        {
            if (game_client_.player_.player_level_ >= fightField.need_level_)
            {
                PrepareSysPara prepareSysPara = new PrepareSysPara(true, mysterySceneData[m_currentSceneID], fightField, -1, 1, FieldEnterType.FinalBoss);
                GameEvent evt = new GameEvent();
                evt.EvtType = EventMainType.ChangeSys;
                evt.Para = prepareSysPara;
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("等级不足，无法进入！");
            }
        }
    }
}
