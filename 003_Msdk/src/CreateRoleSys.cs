/*
 * Runs the role-creation screen. On entry it loads one model per profession in
 * PubMethod.m_playerInfoDic, shows the selection UI, and chains idle animations for the chosen
 * profession with timers. The UI calls back through ICreateUICallBack to switch profession,
 * request a random name or submit. A submit checks the name locally and sends a createPlayer
 * command, and the server replies through the handlers set up in RegisterHandler. A successful
 * reply plays the final animation, whose timer calls ToLobby; UpdateSys then drives the loading
 * bar until the lobby level loads. m_timerID holds the one live animation timer and is killed
 * before each new one and on exit.
 */
using UnityEngine;
using System.Collections.Generic;
using static GameClient;

/// <summary>
/// Marks a system change into role creation; EnterSys builds the scene only when its parameter is
/// of this type.
/// </summary>
public class CreateRoleSysPara : ChangeSysPara
{
    public CreateRoleSysPara(bool forward)
        : base(forward, ESubSys.CREATE_ROLE)
    {
    }
}



public class CreateRoleSys : SubSysBase, ICreateUICallBack
{
    /// <summary>
    /// Index of the animation played after a successful creation; idle animations use indices 0 to
    /// 2.
    /// </summary>
    const int m_endAnimCount = 3;
    /// <summary>
    /// Seconds over which the loading bar goes from 0 to 1 after ToLobby.
    /// </summary>
    const double EXIT_LOADINT_TIME_LENGTH = 1.0f;

    CreateRoleSysUI m_createRoleUI;
    CRCharacterMgr m_characterMgr;
    /// <summary>
    /// Built once from CreateRoleTexture values; OnCreateRoleRequest looks up the selected panel's
    /// name in it.
    /// </summary>
    Dictionary<string, EPlayerProfession> m_playerNameDic;

    /// <summary>
    /// One CRCharacterMgr per profession whose model loaded, keyed by the profession's int value;
    /// m_characterMgr is the entry for m_currentPlayer.
    /// </summary>
    Dictionary<int, CRCharacterMgr> m_playerAvatar;
    EPlayerProfession m_currentPlayer;

    
    int m_playAnimCount; // 播放动画次数
    Camera m_camera;
    /// <summary>
    /// Set once the server confirms creation; from then on selection is ignored and the next
    /// animation is the final one.
    /// </summary>
    bool m_submit;
    string m_majorName;
    int m_timerID;
    /// <summary>
    /// True when no random-name request is outstanding; RandomName clears it, and HandleRandomName
    /// or a profession switch sets it again.
    /// </summary>
    bool m_canRandomName;
    byte m_result;
    /// <summary>
    /// Time at which ToLobby started, or -1 while no lobby load is running.
    /// </summary>
    double m_exitLoadingStartTime;
    
    public CreateRoleSys()
        : base(ESubSys.CREATE_ROLE)
    {

    }

    /// <summary>
    /// Ignored after a successful submit, for names not in m_playerNameDic, and for the profession
    /// already shown. Otherwise the running timer is killed and only the new profession's model is
    /// left active. Its idle cycle then restarts at index 0 because the count is set to -1. Random
    /// names are allowed again, but none is requested.
    /// </summary>
    void ICreateUICallBack.OnCreateRoleRequest(string majorRoleName)
    {
        if (m_submit) return;

        if (m_playerNameDic.ContainsKey(majorRoleName) && m_currentPlayer != m_playerNameDic[majorRoleName])
        {
            m_currentPlayer = m_playerNameDic[majorRoleName];
            TimerHelper.KillTimer(m_timerID);
            m_createRoleUI.SetSelectHero(majorRoleName);
            foreach (var item in m_playerAvatar)
            {
                item.Value.SetCRCMgrActive(m_currentPlayer == (EPlayerProfession)item.Key);
            }
            m_canRandomName = true;
            if (m_playerAvatar.TryGetValue((int)m_currentPlayer, out m_characterMgr))
            {
                m_playAnimCount = -1;
                CreateRolePlayAnim();
            }
        }
    }

    void ICreateUICallBack.OnSubmit()
    {
        m_majorName = m_createRoleUI.RoleName;
        // Each check that fails shows a message and stops, in this order: special characters,
        // empty, over 12 units from GetStringUtf8Len, then the client filter. A name that passes
        // all of them is sent with the profession number, e.g. "createPlayer abc 2" for a
        // profession whose value is 2.
        string resutStr = PubMethod.CheckNameSpecialChar(m_majorName);
        if (!string.IsNullOrEmpty(resutStr))
        {
            PublicDialogSys.GetInstance().ShowFlashDialog(resutStr);
            return;
        }
        var len = GetStringUtf8Len(m_majorName);
        if (len == 0)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("名字不能为空");
            return;
        }
        if (len > 12)
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("名字长度超过上限");
            return;
        }

        if (Checkname(m_majorName))
        {
            EldaRaCore.HandleGMCmd("createPlayer " + m_majorName+" "+(int)m_currentPlayer);
        }
        else
        {
            PublicDialogSys.GetInstance().ShowFlashDialog("包含非法字符,请重新输入");
        }
    }
    void ICreateUICallBack.OnRandomName()
    {
        RandomName();
    }

    protected override void RegisterHandler()
    {
        base.RegisterHandler();
        // Assigns a new dictionary after the base call. A creation reply must carry the name as a
        // string at index 0 and the result as a byte at index 1, or the casts throw.
        m_msgHandlerDic = new Dictionary<string, ServerMsgHandlerDelegate>()
        {
            {
                "HandleCreatePlayerCmd", (serverData) => HandleCreatePlayerCmd((string)serverData.m_paraList[0],(byte)serverData.m_paraList[1])
            },
            {
                "HandleRandomName", (serverData) => HandleRandomName((string)serverData.m_paraList[0])
            }
        };
    }

    public override void EnterSys(double time, ChangeSysPara changeSysPara)
    {
        base.EnterSys(time, changeSysPara);

        // Built on first entry only; Add throws if two professions share a CreateRoleTexture.
        if (m_playerNameDic == null)
        {
            m_playerNameDic = new Dictionary<string, EPlayerProfession>(); 
            foreach (var item in PubMethod.m_playerInfoDic)
            {
                m_playerNameDic.Add(item.Value.CreateRoleTexture, (EPlayerProfession)item.Key);
            }
        }
        
        // Settings go back to default here, before ResetAudioSetting turns audio and music on at
        // the end of entry.
        PreserveSetting.GetInstance().SetToDefault();

        // Per-entry state is reset on every entry, even when the scene itself is not rebuilt.
        m_submit = false;
        m_majorName = string.Empty;
        m_timerID = -1;
        m_exitLoadingStartTime = -1;        
        // The camera, UI and models are built only for a CreateRoleSysPara; any other parameter
        // leaves this system without a scene.
        if (changeSysPara != null && changeSysPara is CreateRoleSysPara)
        {
            CreateCamera();
            // Role2 is selected on entry, and the UI gets its CreateRoleTexture so that panel
            // starts selected.
            m_currentPlayer = EPlayerProfession.EPP_Role2;
            m_createRoleUI = new CreateRoleSysUI(this ,PubMethod.m_playerInfoDic[(int)m_currentPlayer].CreateRoleTexture);
            m_playerAvatar = new Dictionary<int, CRCharacterMgr>();
            int _index = 0;

            foreach (EPlayerProfession type in PubMethod.m_playerInfoDic.Keys)
            {
                // A copy per iteration, so each load callback records its own profession.
                EPlayerProfession _type = type;
                EldaRaCore.GetIntance().GetCharacterFactory().CreateCharacter(AssetType.AT_Player, PubMethod.m_playerInfoDic[(int)type].PrefabName, null, 0, 0, 0, -1, true, true, new ObjectCallback((_obj) =>
                {
                    // Counts every returned load, failed or not, so the setup below runs once,
                    // when the last one arrives, in whatever order they come.
                    _index++;

                    if (null != _obj)
                    {
                        GameObject playerGO = _obj as GameObject;
                        CRCharacterMgr mgr = new CRCharacterMgr(_type, playerGO);
                        m_playerAvatar.Add((int)_type, mgr);
                    }
                    // Setup waits for every load to return; if a load failed the current
                    // profession may have no entry and no animation is started for it.
                    if (_index == PubMethod.m_playerInfoDic.Count)
                    {
                        // The random name is requested only after all models are back; setting the
                        // flag first lets RandomName send it.
                        m_canRandomName = true;
                        RandomName();
                        foreach (var item in m_playerAvatar)
                        {
                            item.Value.SetCRCMgrActive(m_currentPlayer == (EPlayerProfession)item.Key);
                        }
                        if (m_playerAvatar.TryGetValue((int)m_currentPlayer, out m_characterMgr))
                        {
                            m_playAnimCount = -1;
                            CreateRolePlayAnim(); 
                        }
                    }
                }));
            }
        } 
        ResetAudioSetting();
    }

    public override void UpdateSys(double time)
    {
        base.UpdateSys(time);

        // Progress is elapsed time over one second, e.g. 0.25 s after ToLobby gives 0.25; values
        // past 1 are passed on as is.
        if (m_exitLoadingStartTime > 0)
        {
            LoadingUIMgr.GetInstance().SetLoadingProgress((float)((time - m_exitLoadingStartTime) / EXIT_LOADINT_TIME_LENGTH));
        }
        // Only the current profession's manager is updated each frame.
        if (m_characterMgr != null)
        {
            m_characterMgr.UpdatePlayer(time);
        }
    }

    public override void ExitSys()
    {
        base.ExitSys();
        // Killing the timer first keeps both the idle chain and ToLobby from firing after exit.
        TimerHelper.KillTimer(m_timerID);
        if (m_camera != null)
        {
            MonoBehaviour.DestroyImmediate(m_camera.gameObject);
            m_camera = null;
        }
        if (m_createRoleUI != null)
        {
            m_createRoleUI.UnInstantiate();
            m_createRoleUI = null;
        }
        if (m_playerAvatar != null && m_playerAvatar.Count > 0)
        {
            foreach (var item in m_playerAvatar)
            {
                item.Value.ReleaseCRCMgr();
            }
            m_playerAvatar.Clear();
        }
        // Hides the loading screen that ToLobby showed.
        LoadingUIMgr.GetInstance().ShowLoading(false, true);
    }

    void ResetAudioSetting()
    {
        EldaRaCore.GetIntance().GetAudioMgr().EnableAudio(true);
        PreserveSetting.GetInstance().GameAudioOpen = true;
        EldaRaCore.GetIntance().GetAudioMgr().EnableMusic(true);
        PreserveSetting.GetInstance().GameMusicOpen = true;
    }

    /// <summary>
    /// Called when the lobby level finishes loading; it requests activity data and then sends the
    /// ChangeSys event that moves to the lobby.
    /// </summary>
    void OnLobbyLevelLoaded(int levelIdx)
    {
        ActivityConfigUpdataManager.GetInstance().requestAvtivityConfigVersion();
        EldaRaCore.HandleGMCmd("reqActivitSortIndex");

        GameEvent evt = new GameEvent() { EvtType = EventMainType.ChangeSys };
        evt.Para = new LobbySysPara(false);
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
    }

    /// <summary>
    /// Server reply to RandomName; it puts the name into the input field, where the player can edit
    /// it, and allows another request.
    /// </summary>
    void HandleRandomName(string randName)
    {
        m_canRandomName = true;
        m_majorName = randName;
        if (m_createRoleUI != null)
        {
            m_createRoleUI.RoleName = m_majorName;
        }
    }


    /// <summary>
    /// A non-success result is reported as a duplicate name and leaves the screen usable. On
    /// success, a client in CLIENT_MIX mode stops here. Otherwise m_submit is set, so
    /// CreateRolePlayAnim picks the final animation and chains to ToLobby.
    /// </summary>
    void HandleCreatePlayerCmd(string leaderName,byte result)
    {
        if (result != (byte)ECreatePlayerResult.PCR_Success)
        {            
            PublicDialogSys.GetInstance().ShowFlashDialog("姓名重复,请重新创建！");
            return;
        }
        else
        {
            //多修检查,如果是多修客户端 则不允许往下走流程
            if (game_client_.client_mode_ == EClientMode.CLIENT_MIX)
                return;
        }

        m_submit = true;
        TimerHelper.KillTimer(m_timerID);
        CreateRolePlayAnim(); 
    }

    public void ToLobby()
    {
        LoadingUIMgr.GetInstance().ShowLoading(true, true);
        // m_stateTime is the base system's clock, so UpdateSys measures loading progress from this
        // moment.
        m_exitLoadingStartTime = m_stateTime;
        LobbySceneMgr.LoadLobbyLevel(new OnLevelLoaded(OnLobbyLevelLoaded));
    }

    /// <summary>
    /// On submit the count jumps to 3; otherwise it rises by one and stops at 2. Starting from -1
    /// the idle sequence is 0, 1, 2, 2, 2, so the third idle animation repeats once reached.
    /// </summary>
    int GetAnimIndex(bool submit)
    {
        int index = 0;
        if (submit)
        {
            m_playAnimCount = m_endAnimCount;
            index = m_playAnimCount;
        }
        else
        {
            if (m_playAnimCount < 2)
            {
                m_playAnimCount++;
            }
            index = m_playAnimCount;
        }
        return index;
    }
    /// <summary>
    /// Plays the animation that GetAnimIndex picks and schedules the next step after its length:
    /// another idle step, or ToLobby after the final animation. An index outside AnimNameList, or a
    /// zero length, skips playing; after submit that goes straight to the lobby.
    /// </summary>
    void CreateRolePlayAnim()
    {
        int index = GetAnimIndex(m_submit);
        float animLength = 0;

        string animName = string.Empty;
        if (m_characterMgr != null && index >= 0 && index < m_characterMgr.AnimNameList.Count)
        {
            animName = m_characterMgr.AnimNameList[index];
            animLength = m_characterMgr.GetAnimLength(animName);
        }
        else
        {
            EldaRaCore.LogError("Debug  : 找不到动画,索引值" + index);
        }
      
        if (animLength > 0)
        {
            m_characterMgr.PlayAnim(animName, m_camera);
            // Only one timer is live at a time, so a profession switch or server reply can stop
            // the chain by killing m_timerID.
            TimerHelper.KillTimer(m_timerID);
            if (m_submit)
            {
                m_timerID = TimerHelper.SetTimer(ToLobby, animLength);
            }
            else
            {
                m_timerID = TimerHelper.SetTimer(CreateRolePlayAnim, animLength);
            }           
        }
        else if (m_submit)
        {
            ToLobby();
        }
        else
        {
            // With no usable idle animation this calls itself again at once; if no index ever has a
            // positive length it recurses without end.
            CreateRolePlayAnim();
        }
    }

    bool Checkname(string name)
    {
        // A nonzero result from the client filter rejects the name.
        if (game_client_.stringFilter(ref name)!=0)
            return false;

        return true;
    }

    /// <summary>
    /// Instantiates the role-creation camera prefab at a fixed pose and attaches a child prefab at
    /// a fixed local offset. It then sets the camera up as a perspective camera that clears to
    /// transparent black.
    /// </summary>
    void CreateCamera()
    {
        GameObject Camera = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<GameObject>("CreateRoleSystemPrefab/CreateRoleCamera");
        Camera = MonoBehaviour.Instantiate(Camera, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

        Camera.transform.position = new Vector3(-0.758f, 0.041f, 14);
        Camera.transform.rotation = Quaternion.Euler(new Vector3(-3.55f, -178.9f, 0.079f));
        Camera.name = "CreateRoleCamera";

        GameObject material = PubMethod.GetInstanceGObyPath("CreateRoleSystemPrefab/xiugaidenglu", Camera);
        material.transform.localPosition = new Vector3(-0.63f, -0.93f, 14.1f);
        material.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));

        // The Camera component is looked up inside the instance by the name assigned just above.
        m_camera = TGCommonFunc.GetComponentByName<UnityEngine.Camera>(Camera, Camera.name);
        m_camera.backgroundColor = new Color(0, 0, 0, 0);
        m_camera.orthographic = false;
        m_camera.fieldOfView = 15;
        m_camera.nearClipPlane = 0.3f;
        m_camera.farClipPlane = 4000;

        m_camera.clearFlags = CameraClearFlags.SolidColor;
    }

    void RandomName()
    {
        // Only one request is outstanding at a time, and further clicks do nothing until
        // HandleRandomName or a profession switch sets the flag again. The request carries the
        // current profession's RoleSex as a byte.
        if (m_canRandomName)
        {
            m_canRandomName = false;
            EldaRaCore.HandleGMCmd("randomName " + (byte)PubMethod.m_playerInfoDic[(int)m_currentPlayer].RoleSex);
        }
    }
    /// <summary>
    /// Counts a character as 2 if encoding it alone with the platform's default encoding takes more
    /// than one byte, else as 1. For example, two Latin letters plus two CJK characters give
    /// 1+1+2+2 = 6 when those characters encode to several bytes. OnSubmit allows at most 12.
    /// </summary>
    int GetStringUtf8Len(string str)
    {
        int len = 0; //记录char长度
        for (int i = 0; i < str.Length; i++)
        {
            System.Byte[] bytestr = System.Text.Encoding.Default.GetBytes(str.Substring(i, 1));

            //如果字符的字节数大于1 则是汉字 长度计为2
            if (bytestr.Length > 1)
            {
                len += 2;
            }
            else //否则为字母 长度计为1
            {
                len++;
            }
        }
        return len;
    }

}
