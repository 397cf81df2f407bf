/*
 * Runs the valley sub-system. EnterSys loads the secret-area scenes, reorders them with open
 * scenes first, builds the UI and a render camera, and shows the scene and field panels in an
 * order that depends on the previous system. Scene and field clicks arrive through
 * IMysteryValleySys: a scene click checks IsActivityOpen and switches to that scene's fields, and
 * a field click checks the player's level and sends a ChangeSys event. m_isField tracks which
 * panel is current and decides what Back does.
 */
using Client_SceneData;
using static GameClient;
using ProtoTable;
using System.Collections.Generic;
using UnityEngine;

public class MysteryValleySys : SubSysBase, IMysteryValleySys
{    
    private const string m_atlas = "Dungeon_Atlas";

    /// <summary>
    /// Starts at 401 and is assigned only when an open scene is clicked, so it is kept between
    /// entries into the system.
    /// </summary>
    private int m_curSceneID = 401;
    private GameObject m_camera = null;
    private MysteryValleySysUI m_subSysUI = null;
    private Dictionary<int, SSceneData> m_allSceneData = null;
    private Dictionary<int, string> m_avatarNameDic = null;
    private List<CharacterAnimPlayer> m_player;
    private int m_curGroupIndex;
    private bool m_isField = false;
    private bool m_is = false;
    private bool m_canChange = false;

    /// <summary>
    /// Set from the chosen field just before the ChangeSys event is sent, and exposed through the
    /// read-only properties below.
    /// </summary>
    private static int m_requestSceneID = 0;
    private static int m_requestNodeID = 0;
    private CharacterAnimPlayer m_scenePlayer;

    public static int RequestSceneID
    {
        get { return m_requestSceneID; }
    }

    public static int RequestNodeID
    {
        get { return m_requestNodeID; }
    }

    /// <summary>
    /// Maps an activity's act type to the limit-system entry that gates it. IsActivityOpen treats
    /// any type missing here as closed and logs an error.
    /// </summary>
    static Dictionary<int, ELimitSystemType> m_toLimitDic = new Dictionary<int, ELimitSystemType>()
    {
        {(int)ESkillActType.JiaXu,ELimitSystemType.MYSTERY_VALLEY_LEVEL_1},
        {(int)ESkillActType.KongChengJi,ELimitSystemType.SecretArea},
        {(int)ESkillActType.LvBu,ELimitSystemType.MYSTERY_VALLEY_LEVEL_2},
        {(int)ESkillActType.NvMeng,ELimitSystemType.MYSTERY_VALLEY_LEVEL_3},
    };

    #region switch

    public MysteryValleySys() : base(ESubSys.MysteryValley)
    {
        m_player = new List<CharacterAnimPlayer>();
    }

    #endregion

    #region implement IMysteryValleySys

    /// <summary>
    /// A closed scene only flashes the reason text from IsActivityOpen. An open scene becomes
    /// current, is stored in the data manager and entered by its scene name, and then the field
    /// panel is rebuilt. The guide advances in both cases.
    /// </summary>
    void IMysteryValleySys.OnEnterScene(int sceneID)
    {
        bool open = false;
        string str = string.Empty;
        IsActivityOpen(sceneID, out open, out str);
        if (!open)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(str);
        }
        else
        {
            m_curSceneID = sceneID;

            EldaRaCore.GetIntance().GetDataMgr().secretValleyEnterSceneID = sceneID;

            EldaRaCore.EnterScene(m_allSceneData[m_curSceneID].sceneName_);

            ShowFieldPanel();
        }

        GuideSys.GetInstance().ExcuteNextGuide();
    }

    /// <summary>
    /// Does nothing when the field is unknown or the current scene is not in m_allSceneData. The
    /// level check lets a player in at exactly the required level; for example, need 30 with level
    /// 30 passes.
    /// </summary>
    void IMysteryValleySys.OnEnterField(int fieldID)
    {
        SFightFieldData fieldData = game_client_.getFieldData(fieldID);
        if (fieldData != null && m_allSceneData.ContainsKey(m_curSceneID))
        {
            if (fieldData.need_level_ <= game_client_.player_.player_level_)
            {
                m_requestSceneID = fieldData.scene_data_id_;
                m_requestNodeID = fieldData.scene_node_id_;

                // Carries the current scene, the chosen field and the MysteryValley enter type;
                // the remaining arguments are fixed values.
                PrepareSysPara prepareSysPara = new PrepareSysPara(
                    true, m_allSceneData[m_curSceneID], fieldData, -1, 1, FieldEnterType.MysteryValley);

                GameEvent evt = new GameEvent { EvtType = EventMainType.ChangeSys, Para = prepareSysPara };
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
            else
            {
                PublicDialogSys.GetInstance().ShowFlashDialog("等级不够，无法进入!");
            }
        }
    }

    /// <summary>
    /// From the field panel, Back returns to the scene list. From the scene list it leaves the
    /// SecretArea check, stops coroutines and goes back to the previous system.
    /// </summary>
    void IMysteryValleySys.OnBakcToLastSys()
    {
        if (m_isField)
        {

            ShowScenePanel();
        }
        else
        {

            EldaRaCore.LeaveCheckSys(ELimitSystemType.SecretArea);
            EldaRaCore.GetIntance().StopAllCoroutine();

        

            PubMethod.NormalBackToLastSysCall();
        }
    }

    /// <summary>
    /// For a left move, the index is lowered unless it would drop below zero; in that case
    /// canChange becomes true and nothing is redrawn. For example, index 2 gives 1, canChange stays
    /// false and ShowScenePanel redraws. For a right move, count is 0, so the index stays the same
    /// and canChange is true.
    /// </summary>
    void IMysteryValleySys.OnLeftRightBtn(bool left)
    {
        bool canChange = false;
        if (left)
        {
            canChange = (m_curGroupIndex-1) < 0?true:false;
            m_curGroupIndex = (m_curGroupIndex-1) < 0 ? m_curGroupIndex : m_curGroupIndex-1;
        }
        else
        {
            int count=0;
            canChange = (m_curGroupIndex + 1) >= count ? true : false;
            m_curGroupIndex = (m_curGroupIndex + 1) >= count ? m_curGroupIndex : m_curGroupIndex+1;
        }
        if (!canChange)
            ShowScenePanel();
    }

    #endregion

    /// <summary>
    /// Returns true as soon as any open secret-area scene has a field whose count from
    /// GetUserFieldInfo is above zero. It returns false when the system is locked, no scene is
    /// open, or every count is zero. A null result from CheckOpen is taken as open.
    /// </summary>
    public static bool CheckShowRedTips()
    {
        // 检查是否开启
        // 检查是否有次数
        bool isShow = false;
        bool isOpen = NewSysOpenDialog.GetInstance().CheckOpen(ELimitSystemType.SecretArea) == null;
        if (isOpen)
        {
            var allSceneDatas = game_client_.getAllActivitySceneDatas(ESceneType.secret_area);

            foreach (var item in allSceneDatas)
            {
                bool open = false;
                string str = string.Empty;
                IsActivityOpen(item.Value.scene_data_id_, out open, out str);
                if (!open)
                    continue;
                var fieldDatas = game_client_.getFieldDatasOfScene(item.Value.scene_data_id_);
                byte count = 0;
                byte countDaily = 0;
                foreach (var key in fieldDatas.Keys)
                {
                    EldaRaCore.GetUserFieldInfo(fieldDatas[key].field_id_, ref countDaily, ref count);
                    if (count > 0)
                    {
                        isShow = true;
                        break;
                    }
                }
                if (isShow)
                {
                    break;
                }
            }
        }
        return isShow;
    }

    #region implement SubSysBase

    protected override void RegisterHandler()
    {
        Debug.Log(">>");
        base.RegisterHandler();
    }


    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // A null parameter returns right after the base call, before any UI or camera is created.
        if (changeSysPara == null)
            return;

        m_curGroupIndex = 0;
        // The avatar table is built once per system instance. Two act types use the same fashion
        // entry, and Undefine uses the player's own profession model.
        if (m_avatarNameDic == null)
        {
            m_avatarNameDic = new Dictionary<int, string>();
            m_avatarNameDic.Add((int)ESkillActType.JiaXu, PubMethod.GetRealModelRes(PlayerBaseData.GetInstance().fashionResDic[(int)EPlayerProfession.JiaXu]));
            m_avatarNameDic.Add((int)ESkillActType.LvBu, PubMethod.GetRealModelRes(PlayerBaseData.GetInstance().fashionResDic[(int)EPlayerProfession.LvBu]));
            m_avatarNameDic.Add((int)ESkillActType.KongChengJi, PubMethod.GetRealModelRes(PlayerBaseData.GetInstance().fashionResDic[(int)EPlayerProfession.DiaoChan]));
            m_avatarNameDic.Add((int)ESkillActType.NvMeng, PubMethod.GetRealModelRes(PlayerBaseData.GetInstance().fashionResDic[(int)EPlayerProfession.DiaoChan]));
            m_avatarNameDic.Add((int)ESkillActType.Undefine, PubMethod.GetPlayerResByProfession((EPlayerProfession)game_client_.player_.player_pro_id_));
        }

        GameObject parent = EldaRaCore.GetIntance().GetUICameraGO();

        m_camera = PubMethod.GetInstanceGObyPath("SharePrefab/NormalRenderCamera");
        m_subSysUI = new MysteryValleySysUI(parent, null, this);

        m_allSceneData = game_client_.getAllActivitySceneDatas(ESceneType.secret_area);
        List<SSceneData> showSceneDataList = new List<SSceneData>();
        List<SSceneData> unShowSceneDataList = new List<SSceneData>();

        foreach (var item in m_allSceneData)
        {
            bool open = false;
            string str = string.Empty;
            IsActivityOpen(item.Key, out open, out str);
            if (open)
            {
                showSceneDataList.Add(m_allSceneData[item.Key]);
            }
            else
            {
                unShowSceneDataList.Add(m_allSceneData[item.Key]);
            }
        }
        m_canChange = true;

        // The same dictionary is cleared and refilled, with open scenes added before closed ones.
        m_allSceneData.Clear();
        for (int i = 0; i < showSceneDataList.Count; i++)
        {
            m_allSceneData.Add(showSceneDataList[i].scene_data_id_, showSceneDataList[i]);
        }
        for (int i = 0; i < unShowSceneDataList.Count; i++)
        {
            m_allSceneData.Add(unShowSceneDataList[i].scene_data_id_, unShowSceneDataList[i]);
        }

        // Coming back from FIELD shows the field panel last, so m_isField ends true and the field
        // view stays current. From any other system the order is reversed and the scene list ends
        // current.
        if (changeSysPara.m_lastSys == ESubSys.FIELD)
        {
            ShowScenePanel();
            ShowFieldPanel();
        }
        else
        {
            ShowFieldPanel();
            ShowScenePanel();
        }

        GuideSys.GetInstance().CheckGuide(ESubSys.MysteryValley, null, true);


        // Paired with LeaveCheckSys in the Back handler.
        EldaRaCore.EnterCheckSys(ELimitSystemType.SecretArea);
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);
        // Only the current scene model is advanced each frame, and only when one exists.
        if (m_scenePlayer != null)
        {
            m_scenePlayer.Update();
        }
    }

    /// <summary>
    /// Releases, in order, the coroutines, the model players, the camera, the UI and the formation
    /// dialog. The fields are set to null so a later exit skips the destroy calls.
    /// </summary>
    public override void ExitSys()
    {
        base.ExitSys();

        EldaRaCore.GetIntance().StopAllCoroutine();
        DestroyPlayerGo();
        m_scenePlayer = null;
        if (m_camera != null)
        {
            GameObject.Destroy(m_camera);
            m_camera = null;
        }
        if (m_subSysUI!=null)
        {
            m_subSysUI.DestroyUI();
            m_subSysUI = null;
        }
        RecommendFormationDialogMgr.GetInstance().Destroy();
    }

    #endregion

    /// <summary>
    /// Builds one MysterySceneInfoData per scene, in m_allSceneData order. The role path is the act
    /// type name, with the profession ID appended for Undefine; for example, Undefine with
    /// profession 3 gives "MysteryValleyTexture/Undefine3". A scene without activity data gets the
    /// bare folder path.
    /// </summary>
    public void ShowScenePanel()
    {
        m_isField = false;
        string str = string.Empty;
        List<MysterySceneInfoData> dataList = new List<MysterySceneInfoData>();
        foreach (var item in m_allSceneData)
        {
            MysterySceneInfoData sceneInfoData;
            sceneInfoData = new MysterySceneInfoData();
            sceneInfoData.m_sceneID = item.Value.scene_data_id_;

            SActivtyData activityData = game_client_.getActivtyData(item.Value.scene_data_id_);
            string modelName = string.Empty;
            if(activityData!=null)
            {
                sceneInfoData.m_openLabel = activityData.timeDesc_;
                modelName = ((ESkillActType)activityData.act_type_).ToString();
            }
            if (modelName == ((ESkillActType.Undefine)).ToString())
                modelName += game_client_.player_.player_pro_id_.ToString();
            sceneInfoData.m_role =  "MysteryValleyTexture/"+modelName;
            
            bool open = false;
            IsActivityOpen(item.Value.scene_data_id_, out open, out str);
            sceneInfoData.m_open = open;

            dataList.Add(sceneInfoData);
        }
        bool hideLeft = false;
        bool hideRight = false;
        m_subSysUI.ShowSceneUI(dataList, m_canChange, hideLeft, hideRight);


        // The count text comes from the last field of m_curSceneID, and the field entries added
        // below stay empty. With no fields the count text stays null.
        MysterySceneFieldPanelData panelData = new MysterySceneFieldPanelData();

        SActivtyData fieldActivityData = game_client_.getActivtyData(m_curSceneID);
        if(fieldActivityData!=null)
        {
            panelData.m_sceneDes = fieldActivityData.adviceDesc_;
        }

        var fieldDatas = game_client_.getFieldDatasOfScene(m_curSceneID);
        panelData.m_fieldDataList = new List<MysterySceneFieldData>();
        byte count = 0;
        byte countDaily = 0;
        foreach (var item in fieldDatas)
        {
            MysterySceneFieldData fieldData = new MysterySceneFieldData();
            SFightFieldData fightFieldData = fieldDatas[item.Key];
            EldaRaCore.GetUserFieldInfo(fightFieldData.field_id_, ref countDaily, ref count);

            // The text is the count, a slash and the daily maximum; for example, 2 and 5 give
            // "2/5".
            panelData.m_challegeCountVal = count.ToString() + "/" + EldaRaCore.GetIntance().GetAddTimesDailyMax(fightFieldData).ToString();

            panelData.m_fieldDataList.Add(fieldData);
         
        }
        
        m_subSysUI.m_sceneUI.GetResidue_Degree(panelData);

        RecommendFormationDialogMgr.GetInstance().Enable(false);
    }

    /// <summary>
    /// Sets m_isField, rebuilds the 3D model for the current scene, then fills the field cards.
    /// Title, strength and count are overwritten for each field, so the panel shows the last
    /// field's values.
    /// </summary>
    public void ShowFieldPanel()
    {
        m_isField = true;
        DestroyPlayerGo();
        InitFieldPlayerGo();
        MysterySceneFieldPanelData panelData = new MysterySceneFieldPanelData();

        byte count = 0;
        byte countDaily = 0;
        SActivtyData activityData = game_client_.getActivtyData(m_curSceneID);
        if(activityData!=null)
        {
            panelData.m_sceneDes = activityData.adviceDesc_;
            panelData.RewardArr = activityData.show_icon_;
        }
        var fieldDatas = game_client_.getFieldDatasOfScene(m_curSceneID);
        panelData.m_fieldDataList = new List<MysterySceneFieldData>();
        foreach (var item in fieldDatas)
        {
            MysterySceneFieldData fieldData = new MysterySceneFieldData();
            SFightFieldData fightFieldData = fieldDatas[item.Key];
            EldaRaCore.GetUserFieldInfo(fightFieldData.field_id_, ref countDaily, ref count);

            panelData.m_labelTitle = fightFieldData.fieldName_;
            // Strength is the sum of the start and end play points; for example, 5 and 1 give "6".
            panelData.m_strengthPointVal = (fightFieldData.start_play_point_ + fightFieldData.end_play_point_).ToString();
            panelData.m_challegeCountVal = count.ToString() + "/" + EldaRaCore.GetIntance().GetAddTimesDailyMax(fightFieldData).ToString();

            fieldData.m_fieldID = fightFieldData.field_id_;
			
			// A locked field gets its required level followed by a suffix, and an unlocked field
			// gets an empty string, which MysteryFieldInfoUI treats as open. The same level
			// comparison picks the atlas variant below.
			fieldData.m_openInfo = game_client_.player_.player_level_ < fightFieldData.need_level_ ? fightFieldData.need_level_.ToString()+ "级开启" : string.Empty;
            
            fieldData.m_atlas = PubMethod.GetAtlasByAtlasName(m_atlas, false, game_client_.player_.player_level_ < fightFieldData.need_level_);
            fieldData.m_fieldFg = fightFieldData.icon_.ToString();

            panelData.m_fieldDataList.Add(fieldData);
        }

        m_subSysUI.ShowFieldUI(panelData);

        // Shown here with the current scene's name; ShowScenePanel disables it again.
        RecommendFormationDialogMgr.GetInstance().Show(m_allSceneData[m_curSceneID].sceneName_);
    }

    #region private

    /// <summary>
    /// Un-instantiates every model and empties the list. m_scenePlayer keeps its reference until
    /// ExitSys or the next InitFieldPlayerGo.
    /// </summary>
    private void DestroyPlayerGo()
    {
        for (int i = 0; i < m_player.Count; i++)
        {
            m_player[i].UnInstantiate();
        }
        m_player.Clear();
    }

    /// <summary>
    /// Creates nothing when the scene or its activity data is missing. The fixed model name is used
    /// only when the avatar table is absent; otherwise the act type must be a key of
    /// m_avatarNameDic.
    /// </summary>
    private void InitFieldPlayerGo()
    {
        if (m_allSceneData.ContainsKey(m_curSceneID))
        {
            SSceneData sceneData = m_allSceneData[m_curSceneID];
            SActivtyData activityData = game_client_.getActivtyData(sceneData.scene_data_id_);
            if(activityData!=null)
            {
                ESkillActType actType = (ESkillActType)activityData.act_type_;
                List<AnimationClip> clipList = new List<AnimationClip>();

                string modelName = "Player_Boy01";
                if (m_avatarNameDic != null)
                {
                    modelName = m_avatarNameDic[(int)actType];
                }
                AnimationClip clip = PubMethod.GetSystemCommonAnimClip(modelName,"_Panel_Idle");
                

                clipList.Add(clip);
                // Builds a player with a single idle clip and the "RenderTexture" target, placed
                // at the origin with the camera made in EnterSys.
                m_scenePlayer = new CharacterAnimPlayer(modelName, clipList, null, 0, 0, 0, "RenderTexture");
                m_scenePlayer.SetAvatarPos(Vector3.zero, Vector3.zero, m_camera);
                m_player.Add(m_scenePlayer);
            }

        }
    }

    /// <summary>
    /// Reports closed with an empty text when there is no activity data or the act type is
    /// unmapped. A locked limit system gives its warning text. open_flag_ 1 means open all day.
    /// Otherwise the scene is open only while the remaining seconds are positive, and the text is
    /// that time, formatted.
    /// </summary>
    private static void IsActivityOpen(int sceneId,out bool open, out string remainTime)
    {
        remainTime = string.Empty;
        open = false;
        SActivtyData data = game_client_.getActivtyData(sceneId);
        if (data != null)
        {
            ESkillActType actType = (ESkillActType)data.act_type_;
            if (m_toLimitDic.ContainsKey((int)actType) == false)
            {
                EldaRaCore.LogError("Debug 不存在此类型的副本  " + actType);
                return;
            }
            if (!PubMethod.CheckSysOpen(m_toLimitDic[(int)actType]))
            {
                remainTime = PubMethod.GetUnOpenWarningString(m_toLimitDic[(int)actType]);
                return;
            }

            if (data.open_flag_ == 1)
            {
                remainTime = "[00fff6]全天开启[-]";
                open = true;
            }
            else
            {
                int remaintTime = data.getRemainTime(EldaRaCore.GetIntance().local_client_id_);
                if (remaintTime <= 0)
                {
                    remainTime = "当前关卡未开启！";
                }
                else
                {
                    Debug.Log("ActId:" + data.scene_data_id_ + " RemainTime:" + remaintTime + ";");
                    remainTime = "[00ff24]" + PubMethod.GetRemainTimeFromSeconds(data.getRemainTime(EldaRaCore.GetIntance().local_client_id_)) + "[-]";
                    open = true;
                }
            }
        }
    }


    private void HandleCreateSceneCmd(int sceneID, SSceneData sceneData)
    {
        // Stores the scene data in the data manager, then redraws the field panel for
        // m_curSceneID.
        EldaRaCore.GetIntance().GetDataMgr().m_sceneData=sceneData;

         ShowFieldPanel();


    }

    #endregion
}
