/*
 * Controls the 3D arena scene: it locates the opponent platforms, the local player's platform and
 * a camera rig that moves vertically between two marker heights. Drag input (MouseMoveEvent,
 * advanced by Update) and slider values both end in MoveCameraAndUI. That method clamps the move,
 * shifts the local platform by the same amount, and reports the change to the moveYCall callback.
 * Player models are loaded into the platform slots by index. Platform positions can be projected
 * into UI-camera space so UI can be placed over them. SetSceneGO must run before any other call
 * because it performs the scene lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class ArenaRankSceneMgr
{
    private GameObject m_sceneGO;

    private GameObject m_posParentGO;
    private GameObject m_taiParentGO;

    private Transform m_cameraGO;
    private Camera m_camera;
    private Camera m_uiCamera;
    /// <summary>
    /// World Y of the CameraPosTop and CameraPosBottom markers; every camera move is clamped
    /// between them.
    /// </summary>
    private float m_cameraTopPos = 0;
    private float m_cameraBottomPos = 0;

    private List<ArenaRankPlayerPosBox> m_posList = new List<ArenaRankPlayerPosBox>();
    private ArenaRankPlayerPosBox m_localPlayer;
    private float m_onePixelValue = 0;
    private MouseMoveEvent m_mouseMoveEvent = new MouseMoveEvent();
    private Action<bool> m_moveYCall;

    public ArenaRankSceneMgr()
    {

    }

    /// <summary>
    /// These fields are static, so the local platform's starting local positions survive into later
    /// ArenaRankSceneMgr instances.
    /// </summary>
    private static Vector3 DefaultTaiPosY;
    private static Vector3 DefaultPosY;
    public void SetSceneGO(GameObject sceneGO, Action<bool> moveYCall,bool initLocalPos)
    {
        m_sceneGO = sceneGO;
        m_moveYCall = moveYCall;
        Init(initLocalPos);
    }

    public void ShowScene(bool show)
    {
        if (m_sceneGO != null)
        {
            m_sceneGO.SetActive(show);
        }
    }

    private void Init(bool initLocalPos)
    {
        m_cameraGO = GameObject.Find("CameraParent").transform;
        m_camera = TGCommonFunc.GetComponentByName<Camera>(m_cameraGO.gameObject, "JJC_NpcCamera");
        GameObject cameraTop = GameObject.Find("CameraPosTop");
        m_cameraTopPos = cameraTop.transform.position.y;
        GameObject cameraBottom = GameObject.Find("CameraPosBottom");
        m_cameraBottomPos = cameraBottom.transform.position.y;

        m_taiParentGO = GameObject.Find("TaiParent");
        m_posParentGO = GameObject.Find("PosParent");

        m_posList.Clear();
        // The camera always starts at the bottom marker, whatever height it had before.
        m_cameraGO.position = new Vector3(m_cameraGO.position.x, cameraBottom.transform.position.y, m_cameraGO.position.z);
        //找到所有敌人的位置
        for (int i = 1; i <= m_taiParentGO.transform.childCount; ++i)
        {
            GameObject taiGO = TGCommonFunc.GetGameObjectByName(m_taiParentGO, "Scene_JJC_NO" + i);
            GameObject posGO = TGCommonFunc.GetGameObjectByName(m_posParentGO, "PlayerPos_NO" + i);

            ArenaRankPlayerPosBox posBox = new ArenaRankPlayerPosBox(taiGO, posGO);
            m_posList.Add(posBox);
        }
        //找到本地玩家的位置
        GameObject localTaiGO = GameObject.Find("Scene_JJC_Taizi");
        GameObject localPosGO = GameObject.Find("PlayerPos_Taizi");

        // initLocalPos=true records the local platform's start positions. false restores them,
        // undoing the offsets that earlier MoveY calls left behind.
        if (initLocalPos)
        {
            DefaultTaiPosY = localTaiGO.transform.localPosition;
            DefaultPosY = localPosGO.transform.localPosition;
        }
        else
        {
            localTaiGO.transform.localPosition = DefaultTaiPosY;
            localPosGO.transform.localPosition = DefaultPosY;
        }
        m_localPlayer = new ArenaRankPlayerPosBox(localTaiGO, localPosGO);

        m_mouseMoveEvent.SetWorldCamera(m_camera);
        // The drag scale comes from the camera's travel range divided by 200 pixel units from
        // GetOnePixelY.
        m_mouseMoveEvent.SetMoveYEvent(OnDragCameraMove, (m_cameraTopPos - m_cameraBottomPos) / (200 * m_mouseMoveEvent.GetOnePixelY()));
        m_uiCamera = EldaRaCore.GetIntance().GetUICameraGO().GetComponent<Camera>();
        m_mouseMoveEvent.SetClickUIMove(false, new List<string> { "Btn_Player" }, false);
    }

    public void Update(double time)
    {
        if (m_mouseMoveEvent != null)
        {
            m_mouseMoveEvent.Update();
        }
    }

    public Camera GetSceneCamera()
    {
        return m_camera;
    }

    public void SetAllPlayer(List<PlayerModelInfoData> playerList)
    {
        for (int i = 0; i < playerList.Count; ++i)
        {
            SetPlayer(i, playerList[i]);
        }
    }

    //设置本地玩家
    public void SetLocalPlayer(PlayerModelInfoData localPlayer)
    {        
        m_localPlayer.SetPlayer(localPlayer);
    }

    /// <summary>
    /// An index outside the platform list projects the world origin instead of a platform.
    /// </summary>
    public Vector3 GetPlayerUIPos(int index)
    {
        Vector3 wpos = Vector3.zero;
        if (index >= 0 && index < m_posList.Count)
        {
            wpos = m_posList[index].TaiPos;
        }
        Vector3 vpos = PubMethod.WorldPosToScreenPos(m_camera, m_uiCamera, wpos); 
        return vpos;
    }

    public int MaxPlayerCount
    {
        get { return m_posList.Count; }
    }

    public Vector3 GetLocalPlayerUIPos()
    {
        return PubMethod.WorldPosToScreenPos(m_camera, m_uiCamera, m_localPlayer.TaiPos); 
    }

    //获取相机移动百分比
    public float GetCameraMovePercent()
    {
        float cameraMoveDis = (m_cameraTopPos - m_cameraBottomPos);
        float currentY = m_cameraGO.localPosition.y - m_cameraBottomPos;
        return currentY / cameraMoveDis;
    }
    
    public void SetPlayer(int index, PlayerModelInfoData modelData)
    {
        if (index >= 0 && index < m_posList.Count)
        {
            m_posList[index].SetPlayer(modelData);
        }
    }

    /// <summary>
    /// Maps a 0..1 slider value onto the travel range. Example: bottom 0, top 10, camera at 5 and
    /// value 0.25 gives target 2.5, diffY 2.5, so the camera moves by -2.5.
    /// </summary>
    public void SliderMove(float value)
    {
        float curPosY = m_cameraGO.localPosition.y;
        float y = m_cameraBottomPos + (m_cameraTopPos - m_cameraBottomPos) * value;
        float diffY = curPosY - y;
        MoveCameraAndUI(-diffY, false);
    }

    /// <summary>
    /// The drag delta is scaled by five pixel units and negated, so the camera moves against the
    /// drag direction.
    /// </summary>
    private void OnDragCameraMove(float screeny)
    {
        float ponitDis = m_mouseMoveEvent.GetOnePixelY() * 5;
        float diffY = -screeny * ponitDis;
        MoveCameraAndUI(diffY, true);
    }

    //移动相机
    private void MoveCameraAndUI(float y, bool isOprScene)
    {
        float diffY = y;
        if (m_cameraGO.position.y + y > m_cameraTopPos)
        {
            diffY = m_cameraTopPos - m_cameraGO.position.y;
        }
        else if (m_cameraGO.position.y + y < m_cameraBottomPos)
        {
            diffY = m_cameraBottomPos - m_cameraGO.position.y;
        }

        if (m_localPlayer != null)
        {
            m_localPlayer.MoveY(diffY);
        }
        m_cameraGO.position += new Vector3(0, diffY);

        if (m_moveYCall != null)
        {
            m_moveYCall(isOprScene);
        }
    }

    public void Destroy()
    {
        // Dropping the input handler makes later Update calls do nothing.
        m_mouseMoveEvent = null;
        for (int i = 0; i < m_posList.Count; ++i)
        {
            m_posList[i].DestroyPlayer();
        }
        m_posList.Clear();
        if (m_localPlayer != null)
        {
            m_localPlayer.DestroyPlayer();
            m_localPlayer = null;
        }
    }
}

/// <summary>
/// Holds one platform and its model anchor, and owns at most one loaded character model.
/// </summary>
public class ArenaRankPlayerPosBox
{
    private GameObject m_taiGO;
    private GameObject m_playerPosGO;
    private CharacterAnimPlayer m_player;
    private PlayerModelInfoData m_modelData;

    public ArenaRankPlayerPosBox(GameObject taiGO, GameObject posGO)
    {
        this.m_taiGO = taiGO;
        this.m_playerPosGO = posGO;
        m_player = null;
    }

    public void SetPlayer(PlayerModelInfoData modelData)
    {
        m_modelData = modelData;
        //销毁之前的
        if(m_player != null)
        {
            m_player.UnInstantiate();
            m_player = null;
        }

        m_player = new CharacterAnimPlayer(modelData, "TemplateController");
        m_player.SetAvatarPos(Vector3.zero, Vector3.zero, m_playerPosGO);
    }

    /// <summary>
    /// Moves the platform and the model anchor together, so the model stays on its platform.
    /// </summary>
    public void MoveY(float y)
    {
        m_taiGO.transform.position += new Vector3(0, y);
        m_playerPosGO.transform.position += new Vector3(0, y);
    }

    public Vector3 TaiPos
    {
        get { return m_taiGO.transform.position; }
    }

    public void DestroyPlayer()
    {
        if (m_player != null)
        {
            m_player.UnInstantiate();
            m_player = null;
        }
    }
}
