/*
 * Keeps one shared manager for lobby, family and mine scenes that spawns avatars for the local
 * player and for other players, steers the local avatar from mouse, keyboard and virtual-stick
 * input, and exchanges position commands with the server through EldaRaCore.HandleGMCmd. Player
 * data lives in two nested dictionaries keyed first by scene type and then by player ID: one holds
 * player info, and the other holds the avatar objects actually spawned, which the per-frame Update
 * and LateUpdate drive. Server events arriving through HandleMessage add, move or re-state other
 * players. The chosen scene type in currentPlayerType gates spawning, click lookups and which
 * moves are sent. setSecneData must run before any input or camera call, because it creates the
 * camera and input managers that those calls dereference.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Mgr类：小游戏通用类
/// 功能：创建或显示：场景，玩家，相机
/// </summary>
public class CommonBuildingsMgr : IEventHandler,IInputEventListener,IMouseInputCallBack
{
    #region 输入
    /// <summary>
    /// The input managers are created in setSecneData and set to null in Uninitiate; Update checks
    /// each one for null before using it.
    /// </summary>
    private MouseMgr m_mouseMgr;
    private InputMgrBase m_inputMgr;
    /// <summary>
    /// Replaced on every setSecneData call and null after Uninitiate. Get3DCamera, LockFov,
    /// SetFollowPlayer, OnMouseRoll and Update (when an avatar exists) use it without a null check.
    /// </summary>
    private LobbyCameraMgr m_lobbyCameraMgr;
    private EasyTouchMgr m_easyTouchMgr;
    /// <summary>
    /// One hit record is shared by both raycasts in OnMouseDown, so the second raycast overwrites
    /// the result of the first.
    /// </summary>
    private RaycastHit m_hitInfo;
    /// <summary>
    /// When true, clicking the ground does not move the local avatar; movement then comes from
    /// OnEasyTouchEvent instead.
    /// </summary>
    private bool m_useEasyTouch;
    /// <summary>
    /// A click first ends any auto-run. It then raycasts with the "NPC" filter to raise
    /// ClickFuncModelEvent carrying the hit object's name. Finally it does an unfiltered raycast,
    /// which can walk the avatar to the hit point and report clicks on other players.
    /// </summary>
    void IMouseInputCallBack.OnMouseDown()
    {
        UserOprMoveEvent();

        Camera renCamera = m_lobbyCameraMgr.GetCameraComponent();
        if (renCamera != null)
        {
            if (TGCommonFunc.GetCameraHitInfo(renCamera, out m_hitInfo, new string[] { "NPC" }))
            {
                // m_testHitEvent is only a probe for IsHasHandler; a fresh event is built for
                // sending, so nothing is raised when no listener is registered.
                if (EldaRaCore.GetIntance().GetEventMgr().IsHasHandler(m_testHitEvent))
                {
                    if (m_hitInfo.transform != null)
                    {
                        GameEvent evt = new GameEvent();
                        evt.EvtType = EventMainType.ClickFuncModelEvent;
                        evt.Para = m_hitInfo.transform.name;
                        EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                    }
                }
            }

            if (TGCommonFunc.GetCameraHitInfo(renCamera, out m_hitInfo))
            {
                if (m_hitInfo.transform != null)
                {
                    // m_maskName2 is a single space, so any hit object whose name contains a space
                    // is ignored here, as is every hit when EasyTouch is in use.
                    if (!m_useEasyTouch && !m_hitInfo.transform.name.Contains(m_maskName2))
                    {
                        if (m_hitInfo.transform.gameObject.layer != LayerMask.NameToLayer("UI"))
                        {
                            // The move is issued before the OtherPlayer layer check, so clicking
                            // another player also walks the avatar toward that hit point.
                            SetMyPlayerPos(m_hitInfo.point, string.Empty);
                        }

                        if (m_hitInfo.transform.gameObject.layer == LayerMask.NameToLayer("OtherPlayer") )
                        {
                            // The player info is looked up by object name in the current scene
                            // type only; when no stored info has that ObjName, the event carries a
                            // null playerInfo.
                            GameEvent evt = new GameEvent();
                            evt.EvtType = EventMainType.MultiplayerEvent;
                            evt.Para = new MultiplayerEventData();
                            (evt.Para as MultiplayerEventData).opreateType = TGEnum.OpreatePlayerEnum.ClickScenePlayer;
                            (evt.Para as MultiplayerEventData).playerInfo = GetOtherPlayerInfo(m_hitInfo.transform.gameObject.name, currentPlayerType);
                            //玩家类型
                            EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
                        }
                    }
                } 
            }
        }
    }
    void IMouseInputCallBack.OnMouseUp()
    {
        
    }
    /// <summary>
    /// Dragging reruns the full click handling on each callback where the pointer has moved, so the
    /// walk target and NPC hits follow the drag.
    /// </summary>
    void IMouseInputCallBack.OnMouseDownMove(Vector3 downPos, Vector3 curPos)
    {
        if (downPos != curPos)
        {
            ((IMouseInputCallBack)this).OnMouseDown();
        }
    }
    /// <summary>
    /// Scroll zoom is ignored while the UI camera reports a hovered object, so scrolling over UI
    /// does not change the field of view.
    /// </summary>
    void IMouseInputCallBack.OnMouseRoll(float mouseRoll)
    {
        if (UICamera.hoveredObject == null)
            m_lobbyCameraMgr.SetFov(mouseRoll);
    }

    void IMouseInputCallBack.OnLongPress(Vector3 pos)
    {

    }

    void IMouseInputCallBack.OnShortPress()
    {

    }

    /// <summary>
    /// Any key except the two mouse-button-down types ends auto-run, so clicks handled elsewhere
    /// don't cancel it. The raw input is then forwarded to the local avatar if one exists.
    /// </summary>
    void IInputEventListener.OnInputKeysEvent(GameBtnDatas btnDatas) //输入管理事件
    {
        if (btnDatas.m_btnType != BtnType.Mouse0Down && btnDatas.m_btnType != BtnType.Mouse1Down)
        {
            UserOprMoveEvent();
        }

        if (myPlayer != null)
        {
            myPlayer.SetPlayerInput(btnDatas);
        }
    }
    #endregion

    #region 初始化和实例
    public CommonBuildingsMgr()
    {
        // If a singleton already exists, this object is left without dictionaries and without an
        // event registration, so only the instance made by getInstance is usable.
        if (instance != null)
        {
            return;
        }
        m_AllPlayersInfo = new Dictionary<int, Dictionary<int, LobbyPlayerInfo>>();
        m_AllPlayers = new Dictionary<int, Dictionary<int, LobbyPlayerBase>>();
        // An empty dictionary is made for every defined scene type, so indexing by a defined enum
        // value never misses a key.
        foreach (TGEnum.PlayerSceneEnum sceneType in Enum.GetValues(typeof(TGEnum.PlayerSceneEnum)))
        {
            m_AllPlayersInfo[(int)sceneType] = new Dictionary<int, LobbyPlayerInfo>();
            m_AllPlayers[(int)sceneType] = new Dictionary<int, LobbyPlayerBase>();
        }
        // Field initializers run before the constructor body, so this setting always replaces the
        // default of 5 declared on the field.
        requestMinNum = PreserveSetting.GetInstance().LobbyPlayerNum;
        RegisterHandler();
    }

    /// <summary>
    /// Created lazily on first call; later calls return the same object.
    /// </summary>
    public static CommonBuildingsMgr getInstance() {
        if (instance == null) {
            instance = new CommonBuildingsMgr();
        }
        return instance;
    }
    //单例模式 在这里实例化
    private static CommonBuildingsMgr instance;
    
    private void RegisterHandler()
    {
        // All four types are subscribed, but HandleMessage only acts on FromServer and
        // ChangeSysReal; the other two fall through.
        EldaRaCore.GetIntance().GetEventMgr().RegisterHandler(this, new EventMainType[]{ EventMainType.CommonEvent ,EventMainType.FromServer ,EventMainType.GuideEvent,EventMainType.ChangeSysReal});
    }

    /// <summary>
    /// Always returns false, whatever the event.
    /// </summary>
    public bool HandleMessage(GameEvent evt)
    {
        if (evt.EvtType == EventMainType.FromServer)
        {
            FromServerData serverData = evt.Para as FromServerData;
            // Expected parameters: [0] the scene as an int, [1] the player info, [2] and [3] x and
            // z as floats. The position callback only runs if the avatar is actually spawned; if
            // the scene value is 0, addPlayerInfo removes the player instead and the callback
            // never runs.
            if (serverData.m_cmd == "handleLocatePlayerGoto")//移动
            {
                // Server moves are dropped outside the Family, Lobby and TeamPve scene types;
                // canSendMove is reused here as a receive gate.
                if (!canSendMove()) {
                    return false;
                }
                LobbyPlayerInfo theIfno = serverData.m_paraList[1] as LobbyPlayerInfo;
                addPlayerInfo((TGEnum.PlayerSceneEnum)(int)serverData.m_paraList[0], theIfno, false, true, delegate()
                {
                    Vector3 pos = new Vector3((float)serverData.m_paraList[2], 0, (float)serverData.m_paraList[3]);
                    setOtherPlayerPos(theIfno.m_playerID, pos,true);
                });
                
            }
            else if (serverData.m_cmd == "handleLocatePlayerSync")//位置同步
            {

                if (!canSendMove()) {
                    return false;
                }
                // Expected parameters: [0] the player info and [1] a Vector3. The state is updated
                // first, and the avatar then walks only if it is more than 1 m away (see
                // setOtherPlayerPos).
                LobbyPlayerInfo theIfno = serverData.m_paraList[0] as LobbyPlayerInfo;
                Vector3 pos = (Vector3)serverData.m_paraList[1];

                refreshPlayerState(theIfno.m_playerID, theIfno.state);
                setOtherPlayerPos(theIfno.m_playerID, pos);
            }
            else if (serverData.m_cmd == "handleLocatePlayerGotoRsp") {     //移动回包
                // For any scene value other than 3, the confirmed x and z are stored. Update
                // compares this stored position against the avatar's position to decide whether to
                // resync.
                if ((int)serverData.m_paraList[0] != 3){ //本地场景
                    serverPlayerPos = new Vector3((float)serverData.m_paraList[2], 0, (float)serverData.m_paraList[3]);
                }
            }
        }
        else if (evt.EvtType == EventMainType.ChangeSysReal) { //系统变化之后，隐藏自己的角色
            ChangeSysPara para = evt.Para as ChangeSysPara;
            // InFight also makes showPlayerByInfo skip all spawning until the state changes back.
            if (para.m_targetSys == ESubSys.FIELD)
            {
                SetMyPlayerState(TGEnum.PlayerStateEnum.InFight);
            }
            else {
                SetMyPlayerState(TGEnum.PlayerStateEnum.InScene);
            }
        }

        return false;
    }

    public bool IsHasHandler(GameEvent evt)
    {
        // Always false, so the event manager never learns of any specific event this object
        // handles.
        return false;
    }


    public void loacteMyPlayerScene(TGEnum.PlayerSceneEnum sceneType ,Vector2 pos) {
        // The Vector2 is sent as the x and z ground coordinates. For example, scene 2 with pos
        // (1.5, 3) sends "locatePlayerGoto 2 1.5 3".
        EldaRaCore.HandleGMCmd("locatePlayerGoto "+(int)sceneType+" "+pos.x+" "+pos.y);
    }

    public void SetCurSceneEnum(TGEnum.PlayerSceneEnum sceneType) {
        currentPlayerType = sceneType;
    }

    public void requestFreshPlayer(bool isAuto = false) {
        // Only manual requests restart the 60-second cooldown read by canRefresh; automatic ones
        // leave it untouched.
        if(isAuto == false)
            lastRequestTime = Time.time;
        EldaRaCore.HandleGMCmd("locateFreshNearby");
    }
    #endregion

    #region 功能：实现基类接口
    public void setSecneData(bool useEasyTouch,GameObject sceneGO,LevelIdx leveIdx = LevelIdx.TypeMax, string sceneName = "")
    {
        // Every call resets the label flag to true and tears down the previous camera manager
        // before building a new one.
        m_useEasyTouch = useEasyTouch;
        m_hideCharLabel = true;
        UninitiateCameraMgr();

        // LOBBY and FAMILY both load walk-path nodes into the static list shared by all
        // LobbyPlayerInfo. Any other level clears that list and uses the mine camera settings.
        if (leveIdx == LevelIdx.LOBBY)
        {
            m_lobbyCameraMgr = new LobbyCameraMgr();
            CommonBuilding common = new CommonBuilding(sceneGO);
            LobbyPlayerInfo.m_playerAINode = common.GetPathNodes();

            //邮件
            GameObject go_temp = GameObject.Find("FX_S_Emaill");
            // The mail effect starts hidden and is shown if at least one mail has state_ 0; the
            // loop stops at the first such mail.
            if (go_temp != null)
            {
                go_temp.SetActive(false);
                foreach (var mail in GameClient.game_client_.mail_bag_.game_mails_)
                {
                    if (mail.Value.state_ == 0)
                    {
                        go_temp.SetActive(true);
                        break;
                    }
                }
            }
        }
        else if (leveIdx == LevelIdx.FAMILY)
        {
            m_lobbyCameraMgr = new LobbyCameraMgr("Looby3DCamera",new Vector3(20,45,60), new Vector3(0,8,8),new Vector3(35,-180,0) ,Color.black);
            CommonBuilding common = new CommonBuilding(sceneGO);
            LobbyPlayerInfo.m_playerAINode = common.GetPathNodes();
        }
        else
        {
            LobbyPlayerInfo.m_playerAINode.Clear();
            m_lobbyCameraMgr = new LobbyCameraMgr("Mine3DCamera", MineCameraInfo.PlunderPlaceInfo().m_fov,
                MineCameraInfo.PlunderPlaceInfo().m_pos, MineCameraInfo.PlunderPlaceInfo().m_rot,new Color32(216,159,137,5));
        }

        // The keyboard and mouse managers are always rebuilt here. The EasyTouch manager is built
        // only when requested and when a UI camera object exists.
        m_inputMgr = new KeyboardInputMgr(this);
        if (m_useEasyTouch)
        {
            GameObject goTemp = EldaRaCore.GetIntance().GetUICameraGO();
            if (goTemp != null)
            {
                m_easyTouchMgr = new EasyTouchMgr(goTemp, goTemp.GetComponent<Camera>(), OnEasyTouchEvent);
            }
        }
        

        m_mouseMgr = new MouseMgr(this);
    }
    /// <summary>
    /// Needs setSecneData first; m_lobbyCameraMgr is null before that call and after Uninitiate.
    /// </summary>
    public Camera Get3DCamera()
    {
        return m_lobbyCameraMgr.GetCameraComponent();
    }

    public void ShowCamera(bool show)
    {
        if (m_lobbyCameraMgr != null)
        {
            m_lobbyCameraMgr.ShowCamera(show);
        }
    }
    #endregion





    #region 功能：设置自己人物
    /// <summary>
    /// The local avatar, kept outside m_AllPlayers. While it is null, showPlayerByInfo treats a
    /// matching ID as a request to create it.
    /// </summary>
    LocalLobbyPlayer myPlayer;
    /// <summary>
    /// Set whenever SetMyPlayerPos issues a move; UserOprMoveEvent clears it and raises one
    /// UserOprMoveEvent.
    /// </summary>
    private bool m_autoRun;

    public static string m_maskName2 = " ";
    /// <summary>
    /// Despite its name, this value is passed straight to ShowPlayerAndUI as the show flag. When it
    /// is false, newly spawned lobby AI players have their AI stopped.
    /// </summary>
    private bool m_hideCharLabel;                   //隐藏玩家名+公会名

    /// <summary>
    /// The avatar position at the last report made by SetMyPlayerPos, used as the reference point
    /// for the 2 m reporting threshold.
    /// </summary>
    private Vector3 lastPostion;//上一次发送服务器的位置，用于身边范围判断
    /// <summary>
    /// Set only from handleLocatePlayerGotoRsp; Update resyncs when the avatar drifts more than 1 m
    /// from it.
    /// </summary>
    Vector3 serverPlayerPos; //服务器的位置
    /// <summary>
    /// Accumulates the frame time passed to Update; it triggers the periodic resync and is then
    /// zeroed.
    /// </summary>
    float syncPosTimer;


    /// <summary>
    /// For example, with the last report at (0,0,0), a click while the avatar stands at (1.5,0,0)
    /// is not reported, but one at (3,0,0) is.
    /// </summary>
    private const float moveDistance = 2f; //方圆2米吗
    public void SetPlayerNoPass(bool noPass,Vector2 areaX,Vector2 areaY)
    {
        // Has no effect until the local avatar exists; the flags are not stored for later.
        if(myPlayer != null)
        {
            myPlayer.NoPassAreaX = areaX;
            myPlayer.NoPassAreaY = areaY;

            myPlayer.NoPass = noPass;    
        }
    }

    public void LockFov(bool lockFov)
    {
        m_lobbyCameraMgr.LockFov(lockFov);
    }

    public void SetFollowPlayer(bool follow)
    {
        m_lobbyCameraMgr.FllowPlayer = follow;
    }

    public void SetPlayerHeadUIActive(bool active)
    {
        // Covers only avatars stored in m_AllPlayers; the local avatar in myPlayer is not
        // included.
        var sceneEnumerator = m_AllPlayers.GetEnumerator();

        while (sceneEnumerator.MoveNext())
        {
            if(sceneEnumerator.Current.Value != null)
            {
                if(sceneEnumerator.Current.Value.Count > 0)
                {
                    var playerEnumerator = sceneEnumerator.Current.Value.GetEnumerator();
                    while (playerEnumerator.MoveNext())
                    {
                        sceneEnumerator.Current.Value[playerEnumerator.Current.Key].SetHeadUIActive(active);
                    }
                }
            }
            
        }
    }

    /// <summary>
    /// Setting currentPlayerType before spawning matters, because showPlayerByInfo refuses any type
    /// other than the current one.
    /// </summary>
    public void addMyPlayer(TGEnum.PlayerSceneEnum type,LobbyPlayerInfo playerInfo = null)
    {
        // The server is told about the scene before the null check, so the request goes out even
        // when playerInfo is null. Here type is sent as its number, like the other
        // locatePlayerGoto calls.
        EldaRaCore.HandleGMCmd("locatePlayerGoto " + (int)type + " " + 0 + " " + 0);
        m_hideCharLabel = true;
        currentPlayerType = type; 
        if (playerInfo == null)
        {
            return;
        }
        myPlayerInfo = playerInfo;
        // If the avatar already exists, only its info is swapped and nothing is respawned or shown
        // again.
        if (myPlayer != null)
        {
            myPlayer.m_playerInfo = myPlayerInfo;
        }
        else
        {
            showPlayerByInfo(myPlayerInfo, type,null);
        }
        
    }
    #endregion

    #region 功能：设置多个角色并显示到场景中去
    /// <summary>
    /// 玩家角色和类型对应的事件NPC添加到manager中
    /// 如果当前场景只显示某一类型的角色，则NPC会自动显示到该场景
    /// 例如：三国场景只会显示标记为三国的NPC
    /// </summary>
    Dictionary<int, Dictionary<int, LobbyPlayerInfo>> m_AllPlayersInfo;
    /// <summary>
    /// May hold fewer players than m_AllPlayersInfo, because info is stored even when spawning is
    /// refused by the cap, a scene mismatch or the InFight state.
    /// </summary>
    Dictionary<int, Dictionary<int, LobbyPlayerBase>> m_AllPlayers;
    /// <summary>
    /// Set after any showPlayerByInfo call that gets past its checks, and never cleared here.
    /// Uninitiate uses it to decide whether to stop all coroutines.
    /// </summary>
    bool m_continueFinish;
    public void addPlayerInfo(TGEnum.PlayerSceneEnum type, LobbyPlayerInfo playerInfo,bool isMyself,bool charLabelActive = true, VoidDelegate _cb = null)
    {
        // Scene value 0 means the player left: the player is removed from every scene and a
        // refresh is broadcast, and the callback is not invoked.
        if (type == 0)
        {
            deleteSmomePlayer(playerInfo.m_playerID);
            broadcastPlayerChange();
            return;
        }
        
        // The cap counts the current scene type but evicts only one entry per call, the first the
        // dictionary enumerates. For example, with 21 stored, one is removed before the new one is
        // added.
        if (m_AllPlayersInfo[(int)currentPlayerType].Count > 20) //不要超过20个人
        {
            foreach (var item in m_AllPlayersInfo[(int)currentPlayerType])
            {
                int playerID = item.Value.m_playerID;
                deleteSmomePlayer(playerID);
                break;
            }
        }

        m_hideCharLabel = charLabelActive;
        // The local player is spawned and then the start position (x, z) is reported; this info is
        // not stored in m_AllPlayersInfo.
        if (isMyself)
        {
            currentPlayerType = type;
            myPlayerInfo = playerInfo;
            showPlayerByInfo(myPlayerInfo, type, _cb);
            loacteMyPlayerScene(currentPlayerType, new Vector2(playerInfo.startPos.x, playerInfo.startPos.z));
        }
        else
        {
            // Deleting first means a re-sent player replaces its old avatar, destroying it, rather
            // than duplicating it.
            deleteSmomePlayer(playerInfo.m_playerID);
            m_AllPlayersInfo[(int)type][playerInfo.m_playerID] = playerInfo;
            showPlayerByInfo(playerInfo, type, _cb);
            broadcastPlayerChange();
        }
    }


    /// <summary>
    /// Raises a RefreshList MultiplayerEvent so listeners can rebuild their player lists.
    /// </summary>
    private void broadcastPlayerChange() {
        GameEvent event_temp = new GameEvent();
        event_temp.EvtType = EventMainType.MultiplayerEvent;
        event_temp.Para = new MultiplayerEventData();
        (event_temp.Para as MultiplayerEventData).opreateType = TGEnum.OpreatePlayerEnum.RefreshList;
        EldaRaCore.GetIntance().GetEventMgr().SendEvent(event_temp);
    }

    /// <summary>
    /// Searches every scene type and updates both the stored info and the spawned avatar's info.
    /// </summary>
    public void refreshPlayerState(int playerId, TGEnum.PlayerStateEnum state)
    {
        Array array = Enum.GetValues(typeof(TGEnum.PlayerSceneEnum));
        for (int i = 0; i < array.Length; i++)
        {
            TGEnum.PlayerSceneEnum item = (TGEnum.PlayerSceneEnum)(int)array.GetValue(i);
            if (m_AllPlayersInfo[(int)item].ContainsKey(playerId))
            {
                m_AllPlayersInfo[(int)item][playerId].state = state;
            }
            if (m_AllPlayers[(int)item].ContainsKey(playerId))
            {
                m_AllPlayers[(int)item][playerId].m_playerInfo.state = state;
            }
        }
    }

    /// <summary>
    /// Searches every scene type, destroys any avatar found and decrements currentPlayerNum once
    /// for each avatar removed.
    /// </summary>
    private void deleteSmomePlayer(int playerId) {

        Array array = Enum.GetValues(typeof(TGEnum.PlayerSceneEnum));
        for (int i = 0; i < array.Length; i++)
        {
            TGEnum.PlayerSceneEnum item = (TGEnum.PlayerSceneEnum)(int)array.GetValue(i);
            if (m_AllPlayersInfo[(int)item].ContainsKey(playerId))
            {
                m_AllPlayersInfo[(int)item].Remove(playerId);
            }
            if (m_AllPlayers[(int)item].ContainsKey(playerId)) {
                m_AllPlayers[(int)item][playerId].DestroyLobbyPlayer();
                m_AllPlayers[(int)item].Remove(playerId);
                currentPlayerNum--;
            }

        }

    }

    /// <summary>
    /// Attempts to show each stored info for the type; the cap and scene checks in showPlayerByInfo
    /// still apply.
    /// </summary>
    public void showPlayersByType(TGEnum.PlayerSceneEnum type)
    {
        foreach (var item in m_AllPlayersInfo[(int)type])
        {
            showPlayerByInfo(item.Value, type, null);
        }
    }

    /// <summary>
    /// Counts only avatars in m_AllPlayers. It is incremented inside spawn callbacks, so the cap
    /// sees only avatars already delivered.
    /// </summary>
    private int currentPlayerNum;//当前显示的人数
    public void showPlayerByInfo(LobbyPlayerInfo playerInfo, TGEnum.PlayerSceneEnum type, VoidDelegate _cb)
    {
        // Mine players bypass the cap and the scene check. Other types spawn only when fewer than
        // requestMinNum are shown and the type is the current one; for example, with a limit of 5,
        // a sixth player stays as info only.
        if (type != TGEnum.PlayerSceneEnum.MinePlayer)
        {
            if (currentPlayerNum >= requestMinNum || type != currentPlayerType)
            {
                return;
            }
        }
        if (myPlayer != null && myPlayer.m_playerInfo.state == TGEnum.PlayerStateEnum.InFight) {
            //战斗界面不需要显示
            return;
        }

        // Requires myPlayerInfo to be set, since its ID is read here to recognise the local
        // player.
        if (myPlayer == null && playerInfo.m_playerID == myPlayerInfo.m_playerID)//显示自己
        {
            myPlayer = new LocalLobbyPlayer(playerInfo, m_lobbyCameraMgr.GetCameraComponent(), playerInfo.startPos, delegate(object[] _list)
            {
                // An empty or null result still runs the callback but leaves the avatar unshown.
                if (_list == null || _list.Length == 0)
                {
                    if (_cb != null)
                    {
                        _cb();
                    }
                    return;
                }

                if (myPlayer == null)
                {
                   myPlayer = _list[0] as LocalLobbyPlayer;
                }

                // Reads the label flag at callback time, not at the time of the call.
                myPlayer.ShowPlayerAndUI(m_hideCharLabel); //根据UI需要显示玩家角色真模型 
                if (_cb != null)
                {
                    _cb();
                }
            });
        }
        else//显示其他人
        {
            if (type == TGEnum.PlayerSceneEnum.MinePlayer)
            {
                // Mine players get the OtherPlayer layer but no ShowPlayerAndUI call. Both
                // dictionary writes target the MinePlayer slot, because type is MinePlayer on this
                // path.
                new AIMinePlayer(playerInfo, m_lobbyCameraMgr.GetCameraComponent(), delegate(object[] _list)
                {
                    if (_list != null && _list.Length > 0)
                    {
                        LobbyPlayerBase player = _list[0] as LobbyPlayerBase;
                        if (player != null)
                        {
                            m_AllPlayers[(int)TGEnum.PlayerSceneEnum.MinePlayer][player.m_playerInfo.m_playerID] = player;
                            player.gameObject.layer = LayerMask.NameToLayer("OtherPlayer");

                            m_AllPlayers[(int)type][player.m_playerInfo.m_playerID] = player;

                            currentPlayerNum++;
                        }
                    }

                    if (_cb != null)
                    {
                        _cb();
                    }
                });
            }
            else
            {
                new AILobbyPlayer(playerInfo, m_lobbyCameraMgr.GetCameraComponent(), delegate(object[] _list)
                {
                    if (_list != null && _list.Length > 0)
                    {
                        LobbyPlayerBase player = _list[0] as LobbyPlayerBase;
                        if (player != null)
                        {
                            player.ShowPlayerAndUI(m_hideCharLabel);
                            if (m_hideCharLabel == false)
                            {
                                (player as AILobbyPlayer).StopAI();//停止其他人AI
                            }
                            // This layer is what OnMouseDown tests to recognise clicks on other
                            // players.
                            player.gameObject.layer = LayerMask.NameToLayer("OtherPlayer");

                            m_AllPlayers[(int)type][player.m_playerInfo.m_playerID] = player;
                            currentPlayerNum++;
                        }
                    }

                    if (_cb != null)
                    {
                        _cb();
                    }
                });
            }
            
        }
        m_continueFinish = true;
        
    }

    /// <summary>
    /// Gates spawning, the eviction cap, move sending and click lookups; Uninitiate resets it to
    /// None.
    /// </summary>
    TGEnum.PlayerSceneEnum currentPlayerType;
    public TGEnum.PlayerSceneEnum getCurrentSceneType() {
        return currentPlayerType;
    }
    float lastRequestTime;
    public Boolean canRefresh {
        get {
            // Example: with a last request at 100 s, this is true once Time.time passes 160 s.
            // Since lastRequestTime starts at 0, it is also true 60 s after startup.
            return (Time.time - lastRequestTime) > requestInterval;
        }
    }
    private float requestInterval = 60;
    public int canRefreshNeedSecond()
    {
        // The result is truncated toward zero, for example 100 s and 130.7 s give 29, and it goes
        // negative once the cooldown has passed.
        float refreshCoolTime = requestInterval - (Time.time - lastRequestTime);
        return (int)refreshCoolTime;
    }

    public LobbyPlayerBase getMyPlayer()
    {
        return myPlayer;
    }

    public void RefreshMyHeadUI(LobbyPlayerInfo playerInfo)
    {
        // If the IDs match but no avatar exists yet, nothing changes, so the new info is dropped.
        if (myPlayer != null && myPlayerInfo.m_playerID == playerInfo.m_playerID)
        {
            myPlayer.RefreshHeadUI(playerInfo);
            myPlayerInfo = playerInfo;
        }
        else if(myPlayerInfo.m_playerID != playerInfo.m_playerID)
        {
            EldaRaCore.LogError("刷新信息和本地信息不一致  本地Id :" +myPlayerInfo.m_playerID + " 刷新Id : " + playerInfo.m_playerID);
        }
    }

    public LobbyPlayerInfo getMyPlayerInfo() {
        return myPlayerInfo;
    }
    /// <summary>
    /// 点击地板或者按键走路
    /// </summary>
    /// <returns></returns>
    /// 
    LobbyPlayerInfo myPlayerInfo;
    public void SetMyPlayerPos(Vector3 pos, string posMark)
    {
        // Auto-run is flagged even when no avatar exists, so the next user input still raises
        // UserOprMoveEvent.
        m_autoRun = true;
        if (myPlayer != null)
        {
            // The server receives the target position, but lastPostion records where the avatar
            // stood, so reports happen only after 2 m of actual travel.
            if (Vector3.Distance(lastPostion, myPlayer.GetPlayerPos()) > moveDistance)//超出当前范围才发送到服务器同步位置
            {
                lastPostion = myPlayer.GetPlayerPos();
                if (canSendMove())
                {
                    EldaRaCore.HandleGMCmd("locatePlayerGoto " + (int)currentPlayerType + " " + pos.x + " " + pos.z);
                }
            }
            myPlayer.SetPlayerPos(pos);
        }
    }

    /// <summary>
    /// Only the avatar's info changes; stored info in m_AllPlayersInfo is untouched.
    /// </summary>
    public void SetMyPlayerState(TGEnum.PlayerStateEnum state) {
        if(myPlayer != null)
            myPlayer.m_playerInfo.state = state;
    }

    public void SetLocalPlayerPosNoMove(Vector3 pos)
    {
        if (myPlayer != null)
        {
            myPlayer.SetLocalPlayerPosNoMove(pos);
        }
        if (m_lobbyCameraMgr != null && myPlayer != null)
        {
            m_lobbyCameraMgr.SetFollowPos(myPlayer.GetPlayerPos());
        }
        // Sent unconditionally, even without an avatar and outside the scene types that
        // canSendMove allows.
        EldaRaCore.HandleGMCmd("locatePlayerGoto " + (int)currentPlayerType + " " + pos.x + " " + pos.z);
    }

    public void ResetPlayerPawnColliderName()
    {
        if (myPlayer != null)
        {
            myPlayer.GetLobbyPawn().ColliderName = string.Empty;
        }
    }

    public Vector3 GetLocalPlayerPos(Vector3 defaultPos)
    {
        if (myPlayer != null)
        {
            return myPlayer.GetPlayerPos();
        }
        return defaultPos;
    }

    /// <summary>
    /// 设置其他人的同步位置
    /// </summary>
    /// <param name="playerId"></param>
    /// <param name="pos"></param>
    public void setOtherPlayerPos(int playerId, Vector3 pos,bool noMove = false)
    {
        // Scene types are searched in enum order and the search stops at the first match. A noMove
        // request teleports; otherwise the avatar walks only when more than 1 m away and no level
        // is loading.
        Array array = Enum.GetValues(typeof(TGEnum.PlayerSceneEnum));
        for (int i = 0; i < array.Length; i++) {
            TGEnum.PlayerSceneEnum item = (TGEnum.PlayerSceneEnum)(int)array.GetValue(i);
            if (m_AllPlayers[(int)item].ContainsKey(playerId)) {
                if (noMove)
                {
                    m_AllPlayers[(int)item][playerId].SetLocalPlayerPosNoMove(pos);
                }
                else if (!Application.isLoadingLevel &&
                         Vector3.Distance(m_AllPlayers[(int)item][playerId].GetPlayerPos(), pos) > 1) //距离大于一米同步服务器位置且非加载场景中
                {
                    m_AllPlayers[(int)item][playerId].DoSetPlayerPos(pos);
                }
                break;  //说明其他玩家找到了  只能出现在一个场景
            }
        }
    }

    public LobbyPlayerBase GetOtherPlayerBase(long playerID, TGEnum.PlayerSceneEnum type)
    {
        // The long ID is cast to int to match the dictionary keys.
        if (m_AllPlayers[(int)type].ContainsKey((int)playerID))
        {
            return m_AllPlayers[(int)type][(int)playerID];
        }
        return null;
    }

    public LobbyPlayerBase GetOtherPlayerBase(string name,TGEnum.PlayerSceneEnum type)
    {
        // A linear scan by ObjName within one scene type; it returns null when nothing matches.
        foreach (var item in m_AllPlayers[(int)type])
        {
            if (item.Value.ObjName == name)
            {
                return item.Value;
            }
        }
        return null;
    }

    public LobbyPlayerInfo GetOtherPlayerInfo(string name, TGEnum.PlayerSceneEnum type)
    {
        foreach (var item in m_AllPlayersInfo[(int)type])
        {
            if (item.Value.ObjName == name)
            {
                return item.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the live dictionary, so callers that change it change this manager's state.
    /// </summary>
    public Dictionary<int, LobbyPlayerInfo> getPlayerInfosByType(TGEnum.PlayerSceneEnum type)
    {
        return m_AllPlayersInfo[(int)type];
    }


    public Dictionary<int, LobbyPlayerBase> getPlayersByType(TGEnum.PlayerSceneEnum type)
    {
        return m_AllPlayers[(int)type];
    }
    #endregion

    #region 功能：更新逻辑和清理相关对象
    public void ShowEasyTouch(bool show)
    {
        if (m_easyTouchMgr != null)
        {
            m_easyTouchMgr.ShowEasyTouch(show);
        }
    }
    /// <summary>
    /// The last x and z sent by the periodic resync, so an unchanged position is not sent again.
    /// </summary>
    Vector2 lastUpdateSyncPosition;
    private float syncPosInterval = 2f;
    public void Update(double time)
    {
        syncPosTimer += (float)time;
        // The timer is zeroed rather than reduced, so overshoot is dropped; the resync runs
        // roughly every interval plus one frame.
        if (syncPosTimer > syncPosInterval) {
            syncPosTimer = 0;
            if (myPlayer != null)
            {
                if (myPlayer.gameObject != null)
                {
                    UnityEngine.Vector3 currentPosition = myPlayer.GetPlayerPos();
                    // Example: with the server at (0,0,0), the avatar standing at (1.5,0,0) and
                    // not running, in an allowed scene and at a new spot, its position is sent.
                    if (myPlayer.CurrentSkillID != LobbyPlayerInfo.PlayerSkill.Run && Vector3.Distance(currentPosition, serverPlayerPos) > 1f && canSendMove() && lastUpdateSyncPosition != new Vector2(currentPosition.x, currentPosition.z))
                    {
                        string strGMForSyncPosition = string.Format("locatePlayerGoto {0} {1} {2}", (int)currentPlayerType, currentPosition.x, currentPosition.z);
                        EldaRaCore.HandleGMCmd(strGMForSyncPosition);

                        lastUpdateSyncPosition.x = currentPosition.x;
                        lastUpdateSyncPosition.y = currentPosition.z;
                    }
                }
            }

        }
        

        if (m_easyTouchMgr != null)
        {
            m_easyTouchMgr.Update(time);
        }
        if (m_mouseMgr != null)
        {
            m_mouseMgr.Update(time);
        }
        if (m_inputMgr != null)
        {
            // Receives Time.time, not the delta the other managers get.
            m_inputMgr.UpdateInputMgr(Time.time);
        }

        if (myPlayer != null)
        {
            myPlayer.UpdatePlayer(time);
        }

        // Indexes directly, so every integer from None up to TypeNum minus one must be a defined
        // enum member, since only those got dictionaries; LateUpdate uses TryGetValue instead.
        for (TGEnum.PlayerSceneEnum i = TGEnum.PlayerSceneEnum.None; i < TGEnum.PlayerSceneEnum.TypeNum; ++i)
        {
            var info = m_AllPlayers[(int)i];
            var iter = info.GetEnumerator();
            while(iter.MoveNext())
            {
                iter.Current.Value.UpdatePlayer(time);
            }
        }

        if (myPlayer == null)
        {
            return;
        }
        // The camera follows after all avatars have moved this frame, and is skipped when there is
        // no local avatar.
        m_lobbyCameraMgr.SetFollowPos(myPlayer.GetPlayerPos());
    }
    public void LateUpdate(double time)
    {
        if (myPlayer != null)
        {
            myPlayer.LateUpdatePlayer(time);
        }
        for (TGEnum.PlayerSceneEnum i = TGEnum.PlayerSceneEnum.None; i < TGEnum.PlayerSceneEnum.TypeNum; ++i)
        {
            Dictionary<int, LobbyPlayerBase> info;
            if (m_AllPlayers.TryGetValue((int)i, out info))
            {
                var iter = info.GetEnumerator();
                while (iter.MoveNext())
                {
                    iter.Current.Value.LateUpdatePlayer(time);
                }   
            }
            
        }
    }

    /// <summary>
    /// myPlayerInfo is kept, so a later showPlayerByInfo with the same ID recreates the avatar.
    /// </summary>
    public void DestroyMyPlayer()
    {
        if (myPlayer != null)
        {
            myPlayer.DestroyLobbyPlayer();
            myPlayer = null;
        }
    }

    public void DestroyPlayerByType(TGEnum.PlayerSceneEnum type)
    {
        if (m_AllPlayers[(int)type] != null)
        {
            foreach (var item in m_AllPlayers[(int)type])
            {
                item.Value.DestroyLobbyPlayer();
            }
            m_AllPlayers[(int)type].Clear();
        }
        if (m_AllPlayersInfo[(int)type] != null)
        {
            m_AllPlayersInfo[(int)type].Clear();
        }
        
        // Zeroes the shown count even though other scene types may still hold avatars.
        currentPlayerNum = 0;
    }

    /// <summary>
    /// Info dictionaries survive, so showPlayersByType can respawn players later.
    /// </summary>
    public void DestroyAllPlayer()
    {
        if (myPlayer != null)
        {
            myPlayer.DestroyLobbyPlayer();
        }
        myPlayer = null;

        var iter = m_AllPlayers.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current.Value != null)
            {
                var subIter = iter.Current.Value.GetEnumerator();
                while (subIter.MoveNext())
                {
                    subIter.Current.Value.DestroyLobbyPlayer();
                }
                iter.Current.Value.Clear();
            }
        }
        currentPlayerNum = 0;
    }

    /// <summary>
    /// Clears info only; spawned avatars stay in m_AllPlayers.
    /// </summary>
    public void DestroyAllPlayerInfo()
    {
        Array array = Enum.GetValues(typeof(TGEnum.PlayerSceneEnum));
        for (int i = 0; i < array.Length; i++) {
            TGEnum.PlayerSceneEnum item = (TGEnum.PlayerSceneEnum)(int)array.GetValue(i);
            m_AllPlayersInfo[(int)item].Clear();
        }
    }

    public void SetMyPlayerShow(bool show)
    {
        if (myPlayer != null)
        {
            myPlayer.ShowPlayerAndUI(show);
        }
    }

    /// <summary>
    /// Showing restarts lobby AI paths and hiding stops them. The flag is stored for later spawns
    /// and ShowPlayerAndUI calls.
    /// </summary>
    public void SetAllPlayer(bool show)
    {
        var iter = m_AllPlayers.GetEnumerator();
        while (iter.MoveNext())
        {
            if (iter.Current.Value != null)
            {
                var subIter = iter.Current.Value.GetEnumerator();
                while (subIter.MoveNext())
                {
                    subIter.Current.Value.ShowPlayerAndUI(show);
                    if (subIter.Current.Value is AILobbyPlayer)
                    {
                        if (show)
                        {
                            (subIter.Current.Value as AILobbyPlayer).ResetAINode();
                        }
                        else
                        {
                            (subIter.Current.Value as AILobbyPlayer).StopAI();
                        }
                    }
                }
            }
        }
        m_hideCharLabel = show;
    }

    public void Uninitiate()
    {
        // Coroutines are stopped only if some showPlayerByInfo call has passed its checks.
        if (m_continueFinish)
            EldaRaCore.GetIntance().StopAllCoroutine();
        if (m_easyTouchMgr != null)
        {
            m_easyTouchMgr.Uninitiate();
            m_easyTouchMgr = null;
        }

        m_mouseMgr = null;
        m_inputMgr = null;
        UninitiateCameraMgr();
        DestroyAllPlayer();
        currentPlayerNum = 0;
        // With the scene set to None, canSendMove is false and non-mine spawns are refused until a
        // scene is chosen again.
        SetCurSceneEnum(TGEnum.PlayerSceneEnum.None);
    }
    #endregion

    private void UninitiateCameraMgr()
    {
        if (m_lobbyCameraMgr != null)
        {
            m_lobbyCameraMgr.Uninitiate();
            m_lobbyCameraMgr = null;
        }
    }

    private void UserOprMoveEvent()
    {
        // Raises at most one event per auto-run, and only if a listener exists.
        if (m_autoRun)
        {
            m_autoRun = false;
            GameEvent evt = new GameEvent();
            evt.EvtType = EventMainType.UserOprMoveEvent;
            if (EldaRaCore.GetIntance().GetEventMgr().IsHasHandler(evt))
            {
                EldaRaCore.GetIntance().GetEventMgr().SendEvent(evt);
            }
        }
    }

    private void OnEasyTouchEvent(Vector2 movePos)
    {
        UserOprMoveEvent();
        // Both stick axes are negated and mapped to the x and z plane.
        Vector3 easyMovePos = new Vector3(-movePos.x, 0, -movePos.y);
        float easyMoveSqrLen = easyMovePos.sqrMagnitude;
        float fMin = 0.1f;
        // This is a squared-length dead zone. For example, (0.2,0.2) gives 0.08 and becomes zero,
        // while (0.3,0.2) gives 0.13 and passes.
        if (easyMoveSqrLen <= fMin)
        {
            easyMovePos = Vector3.zero;
        }
        if (myPlayer != null)
        {
            myPlayer.SetEasyTouchInput(easyMovePos);
        }
    }

    private bool canSendMove() {
        // Only the Family, Lobby and TeamPve scene types exchange moves with the server.
        return currentPlayerType == TGEnum.PlayerSceneEnum.FamilyPlayer || currentPlayerType == TGEnum.PlayerSceneEnum.LobbyPlayer || currentPlayerType == TGEnum.PlayerSceneEnum.TeamPve; 
    }
    /// <summary>
    /// Used as an upper limit on shown players, and replaced in the constructor.
    /// </summary>
    private int requestMinNum = 5;

    /// <summary>
    /// Used only as a probe for IsHasHandler in OnMouseDown and is never sent.
    /// </summary>
    GameEvent m_testHitEvent = new GameEvent() { EvtType = EventMainType.ClickFuncModelEvent, Para = null };
}
