/*
 * Drives an automatic fight loop: it enters a chapter scene, requests a fight node, and re-enters
 * or advances each time the game returns to the fight field map. Start registers this singleton
 * for system-change, server and sound events and makes the first EnterFight call, and Stop
 * unregisters it. In random mode two cursors walk the normal or hard scene list and each scene's
 * field list, while special mode replays one scene and field chosen by SetSpecialState. Server
 * commands drive the steps in between: scene entry requests the node, field creation switches to
 * the field system, and results or close switch back, which fires EnterFight again.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;


public class AutoFightScript:IEventHandler 
{
    private static AutoFightScript m_instance;

    /// <summary>
    /// Set when the difficulty is 3 or higher; while set, the battle UI sound closes the field at
    /// once through the closeField GM command.
    /// </summary>
    private bool m_enterLeave = false;
    private float m_startTime=-1;
    private SSceneData m_current;
    private SFightFieldData m_field;
    /// <summary>
    /// Picks the normal scene table when true and the hard one when false, both for random cycling
    /// and for the special lookup.
    /// </summary>
    public bool m_isNormal = true;
    private bool m_startAuto=false;
    private bool m_fightSpecial=false;
    /// <summary>
    /// Set when the FIELD system is entered from anywhere but the fight field map;
    /// HandleFieldCloseCmd reads it once and clears it.
    /// </summary>
    private bool isBackToFieldMap = false;
    /// <summary>
    /// Cursors into the scene list and the current scene's field list; EnterFight advances them
    /// after each random pick and Stop resets both to 0.
    /// </summary>
    private int m_curSceneIndex = 0;
    private int m_fieldIndex = 0;

    #region interface
    /// <summary>
    /// Returns true for every event; only the three event types given at registration reach this
    /// method, and each branch filters further.
    /// </summary>
    bool IEventHandler.HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.ChangeSysReal)
        {
            ChangeSysPara para = evt.Para as ChangeSysPara;
            // Reaching the fight field map ends the previous fight, so this starts the next one:
            // special mode wins over random mode when both flags are set.
            if (para.m_targetSys == ESubSys.FightFieldMapSys)
            {
                if (m_fightSpecial)
                {
                    EnterFight(false);
                }
                else if (m_startAuto)
                {
                    EnterFight(true);
                }
            }
            else if(para.m_targetSys == ESubSys.FIELD)
            {
                if (para.m_lastSys != ESubSys.FightFieldMapSys)
                {
                    isBackToFieldMap = true;
                }
            }
        }
        else if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData to_server = (FromServerData)evt.Para;
            if (to_server.m_cmd == "HandleCreateFieldCmd")
            {
                // The unboxing casts need an int at index 0 and a byte at index 1 of the list, or
                // they throw.
                HandleCreateFieldCmd((int)to_server.m_paraList[0], (byte)to_server.m_paraList[1]);
                m_startTime = -1;
            }
            else if (to_server.m_cmd == "HandleEnterSceneCmd")
            {
                EnterField();
            }
            else if (to_server.m_cmd == "HandleFieldCloseCmd")
            {
                HandleFieldCloseCmd();
            }
            else if (to_server.m_cmd == "HandleFieldResultsCmd")
            {
                // A result of -1 switches back through HandleFieldCloseCmd directly; any other
                // result waits for the HandleFieldCloseCmd server message.
                int ret = EldaRaCore.GetIntance().requestCloseField();
                if (ret == -1) HandleFieldCloseCmd();
            }
        }
        else if (evt.EvtType == EventMainType.Sound)
        {
            if (m_enterLeave)
            {
                AudioEventData data = (AudioEventData)evt.Para;
                // Only an exact path match with the audio turned on triggers the early close.
                if (data.m_audioSwitch == AudioSwitch.OnByPath && data.m_audioPath == "FieldSys/ui_battle")
                {
                    EldaRaCore.HandleGMCmd("closeField");
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Accepts every event, so the registered type list is the only filter before HandleMessage.
    /// </summary>
    bool IEventHandler.IsHasHandler(GameEvent evt)
    {
        return true;
    }
    #endregion interface end

    #region private methods
    private void EnterField()
    {
        // Uses m_field, which EnterFight or SetSpecialState must have set before the server
        // reports scene entry.
        string cmd = "requestNode " + m_field.scene_node_id_;
        EldaRaCore.HandleGMCmd(cmd);
    }

    private void HandleFieldCloseCmd()
    {
        // The flag is read into the parameter and then cleared, so it affects one close only.
        System.Object para = new SceneSysPara(isBackToFieldMap);
        isBackToFieldMap = false;

        GameEvent to_server = new GameEvent();
        to_server.EvtType = EventMainType.ChangeSys;
        to_server.Para = para; 
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(to_server);
    }
    #endregion

    #region public methodss
    public static AutoFightScript GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new AutoFightScript();
        }
        return m_instance;
    }

    public void Update()
    {
    }

    /// <summary>
    /// A scene change waits for the HandleEnterSceneCmd message before the node is requested; when
    /// no scene change is issued, needEnter requests it directly at the end.
    /// </summary>
    private void EnterFight(bool random)
    {
        bool needEnter = false;//在同场景的时候,是否需要重新进入场景
        if (random)
        {
            Dictionary<int, SSceneData> ret = m_isNormal ? game_client_.getAllNormalSceneDatas() : game_client_.getAllHardSceneDatas();
            // Scene order follows the dictionary's Values enumeration, and the cursor wraps to 0
            // once it passes the end.
            List<SSceneData> sceneList = new List<SSceneData>(ret.Values);
            
            if (m_curSceneIndex >= sceneList.Count)
            {
                m_curSceneIndex = 0;
            }
            int sceneIndex = m_curSceneIndex;
            // First run enters directly, a different scene leaves the old one first, and the same
            // scene issues no entry and relies on needEnter.
            if (m_current == null)
            {
                m_current = sceneList[sceneIndex];
                EldaRaCore.EnterScene(m_current.sceneName_);
            }
            else if (sceneList[sceneIndex].scene_data_id_ != m_current.scene_data_id_)
            {
                m_current = sceneList[sceneIndex];
                EldaRaCore.LeaveScene();
                EldaRaCore.EnterScene(m_current.sceneName_);
            }
            else
            {
                needEnter = true;
            }

            Dictionary<int, SFightFieldData> fieldDatas = game_client_.getFieldDatasOfScene(m_current.scene_data_id_);
            List<SFightFieldData>fieldList = new List<SFightFieldData>(fieldDatas.Values);
            // A nonzero check on the cursor field resets both cursors and re-reads the current
            // scene's fields; if field 0 then checks 0, the whole selection restarts from scene 0
            // by recursion.
            if (game_client_.checkNodeField(fieldList[m_fieldIndex].scene_data_id_, fieldList[m_fieldIndex].scene_node_id_) != 0)
            {
                m_curSceneIndex = 0;
                m_fieldIndex = 0;
                fieldDatas = game_client_.getFieldDatasOfScene(m_current.scene_data_id_);
                fieldList = new List<SFightFieldData>(fieldDatas.Values);
                if (game_client_.checkNodeField(fieldList[m_fieldIndex].scene_data_id_, fieldList[m_fieldIndex].scene_node_id_) == 0)
                {
                    EnterFight(true);
                    return;
                }
            }
           

            int fieldIndex = m_fieldIndex;
            m_field = fieldList[fieldIndex];

            EldaRaCore.LogError("进入章节" + m_current.sceneName_ + "   关卡" + m_field.scene_node_id_);
            // Example with two scenes of 3 fields: picks go (0,0),(0,1),(0,2), then the field
            // cursor hits 3, so the next pick is (1,0); after scene 1 the scene cursor is 2 and
            // wraps to 0.
            m_fieldIndex++;
            if (m_fieldIndex == fieldList.Count)
            {
                m_curSceneIndex++;
                m_fieldIndex = 0;
            }
        }
        else
        {
            // Special mode re-enters the stored scene and requests the stored node immediately.
            if (m_fightSpecial)
            {
                needEnter = true;
                EldaRaCore.EnterScene(m_current.sceneName_);
            }
        }
        m_startTime = Time.time;
        if (needEnter)
        {
            EnterField();
        }


       
    }

    /// <summary>
    /// Acts as a toggle: a running loop is stopped, otherwise random mode starts.
    /// </summary>
    public void SetRandomState()
    {
        m_fightSpecial = false;
        if (IsStart)
        {
            Stop();
        }
        else
        {
            Start(true);               
        }
    }

    public void SetSpecialState(int sceneDataId, int fieldDataId,int diffcult)
    {
        m_fightSpecial = true;
        // Difficulty 1 gives normal, 2 gives hard, 3 gives normal with early close, 4 or more
        // gives hard with early close.
        m_isNormal = diffcult == 1 || diffcult == 3;
        m_enterLeave = diffcult >= 3;

        Dictionary<int, SSceneData> ret = m_isNormal ? game_client_.getAllNormalSceneDatas() : game_client_.getAllHardSceneDatas();
        SSceneData scene = null;
        // Linear search by scene data id, because the table is keyed by something else.
        foreach(var v in ret)
        {
            if (v.Value.scene_data_id_ == sceneDataId)
            {
                scene = v.Value;
                break;
            }
        }
        SFightFieldData field = null;
        if(scene !=null)
        {
            field = game_client_.getNodeField(scene.sceneName_, fieldDataId);            
        }
        // Stored scene and field change only when both lookups succeed; then the call toggles the
        // loop like SetRandomState.
        if(scene !=null && field !=null)
        {
            m_current = scene;
            m_field = field;
            if (IsStart)
            {
                Stop();
            }
            else
            {
                Start(false);
            }
        }
        else
        {
            EldaRaCore.LogError("找不到数据 sceneId " + sceneDataId + "   fieldId " + fieldDataId);
        }
    }

    public void Start(bool random)
    {
        m_startAuto = true;
        // Registration comes before EnterFight so the server replies to the first entry are
        // handled.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]{ EventMainType.ChangeSysReal, EventMainType.FromServer, EventMainType.Sound });
        EnterFight(random);
    }

    public void Stop()
    {
        // Mode flag, current scene and field stay as they are, so a later random run compares
        // against the last scene entered.
        m_enterLeave = false;
        m_startAuto = false;
        EldaRaCore.GetIntance().GetEventMgr().UnregisterHandler(this);
        m_curSceneIndex = 0;
        m_fieldIndex = 0;
    }

    public bool IsStart
    {
        get
        {
            return m_startAuto;
        }
    }
    #endregion

    #region System event handlers
    /// <summary>
    /// Builds the field-system parameter from the created field and team, with ESC_NULL as scene
    /// type when no field data is found, stores both ids in the data manager, then sends the system
    /// change.
    /// </summary>
    private void HandleCreateFieldCmd(int fieldDataID, byte teamID)
    {
        EldaRaCore.Log("进入章节" + m_current.sceneName_ + "   关卡" + m_field.fieldName_);
        SFightFieldData data = game_client_.getFieldData(fieldDataID);
        System.Object para;
        FieldSysPara field_para = new FieldSysPara(true);
        field_para.m_fieldID = fieldDataID;
        field_para.m_teamID = teamID;
        field_para.m_sceneType = ESceneType.ESC_NULL;
        if (data != null)
        {
            field_para.m_sceneType = (ESceneType)data.field_type_;
        }
        field_para.m_getItemId = 0;
        EldaRaCore.GetIntance().GetDataMgr().m_fieldID = fieldDataID;
        EldaRaCore.GetIntance().GetDataMgr().m_localTeamID = teamID;
        para = field_para;

        GameEvent to_server = new GameEvent();
        to_server.EvtType = EventMainType.ChangeSys;
        to_server.Para = para; 
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(to_server);
    }
    #endregion
}
