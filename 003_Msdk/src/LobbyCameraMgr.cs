/*
 * Owns the 3D lobby camera. It creates it with a bloom adapter and places it relative to a
 * followed point inside a per-level rectangle. Zoom changes the field of view and tilts the pitch.
 * It also maps world points onto the UI camera. Zoom and position are linked through m_dur, the
 * zoom fraction that SetFov and SetFollowPos each recompute. The default constructor sets the
 * lobby offsets; the parameterised one leaves them zero, so its camera neither shifts nor tilts
 * with zoom.
 */
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The object owns the created camera GameObject; Uninitiate destroys it.
/// </summary>
public class LobbyCameraMgr {

    // 相机转动数据
    private Vector3 m_initiatePosition;
    /// <summary>
    /// Offset from the followed point, and the pitch/yaw/roll used at the widest zoom.
    /// </summary>
    private Vector3 m_initiateRotation;

    // 家族相机
    private Vector3 m_familyPos;
    private Vector3 m_familyRot;

    // 用于摄像机插值
    private Vector3 m_lerpPos;
    /// <summary>
    /// Full offsets applied at the narrowest field of view, scaled by 1 - m_dur. Both stay zero in
    /// the parameterised constructor.
    /// </summary>
    private Vector3 m_lerpRot;

    private Camera m_camera;
    private UICamera m_uiCamera;
    private GameObject m_cameraGO;

    /// <summary>
    /// When false, SetFollowPos and SetPVPFollowPos leave the camera where it is.
    /// </summary>
    private bool m_followPlayer = true;
    private Vector3 m_startPos;
    private Vector3 m_startMousePos;

    // 缩放灵敏度
    private float m_sensitivityFov;
    // 范围
    private Vector3 m_rangeFov;
    // 锁定缩放
    private bool m_lockFov;

    private Vector3 m_followPos;
    /// <summary>
    /// Zoom fraction: 0 at the minimum FOV, 1 at the maximum.
    /// </summary>
    private float m_dur;

    /// <summary>
    /// Lobby setup: the field-of-view range runs 20 to 50, and the camera starts fully zoomed out
    /// at 50.
    /// </summary>
    public LobbyCameraMgr() {

        m_cameraGO = CreateCamera("Looby3DCamera");
        m_camera = m_cameraGO.GetComponent<Camera>();
        m_uiCamera = EldaRaCore.GetIntance().GetUICameraGO().GetComponent<UICamera>();

        // 初始化
        const float MaxFov = 50;
        // x is the minimum FOV and z the maximum; y is the fallback in SetFov.
        m_rangeFov = new Vector3(20, 45, MaxFov);
        m_camera.fieldOfView = m_rangeFov.z;
        m_camera.clearFlags = CameraClearFlags.Skybox;

        Color color = new Color32(216, 159, 137, 5);
    
        // The culling mask hides layer 5, Unity's built-in UI layer, from this camera.
        m_camera.backgroundColor = color;
        // 设置不渲染对象
        m_camera.cullingMask = ~(1 << 5);

        // 相机位置
        m_initiatePosition = new Vector3(0, 4, 11);
        m_initiateRotation = new Vector3(15, -180, 0);

        // 家族相机
        m_familyPos = new Vector3(0, 8, 8);
        m_familyRot = new Vector3(35, -180, 0);

        Vector3 centerPos = m_initiatePosition;
        Vector3 centerRot = m_initiateRotation;

        // Gives m_lerpPos (0, -0.5, 2.3) and m_lerpRot (-6, 0, 0).
        m_lerpPos = centerPos - new Vector3(0, 4.5f, 8.7f);
        m_lerpRot = centerRot - new Vector3(21, -180, 0);

        m_cameraGO.transform.position = centerPos;
        m_cameraGO.transform.rotation = Quaternion.Euler(centerRot);

        // The far plane is 1000 in the lobby level and 500 elsewhere.
        m_camera.farClipPlane = LobbySceneMgr.m_curIdx == LevelIdx.LOBBY ? 1000 : 500;

        m_sensitivityFov = 2.0f;
        m_followPlayer = true;
        m_lockFov = false;
    }
    /// <summary>
    /// 创建指定相机
    /// </summary>
    /// <param name="cameraName">相机名</param>
    /// <param name="rangeFov">相机视野范围填充的东西</param>
    /// <param name="initPos">初始化时的位置</param>
    /// <param name="initRot">初始化时的朝向</param>
    /// <param name="color">平铺颜色</param>
    public LobbyCameraMgr(string cameraName, Vector3 rangeFov, Vector3 initPos, Vector3 initRot, Color color) {

        m_cameraGO = CreateCamera(cameraName);
        m_camera = m_cameraGO.GetComponent<Camera>();
        // 设置平铺颜色
        m_camera.backgroundColor = color;

        GameObject UICameraGO = EldaRaCore.GetIntance().GetUICameraGO();
        m_uiCamera = TGCommonFunc.GetComponentByName<UICamera>(UICameraGO, "Camera");

        // 初始化
        m_rangeFov = rangeFov;
        // Starts at the maximum field of view. The clear mode ends as solid black whatever color
        // was passed.
        m_camera.fieldOfView = m_rangeFov.z;
        m_camera.clearFlags = CameraClearFlags.SolidColor;
        m_camera.backgroundColor = Color.black;
        // 设置不渲染对象
        m_camera.cullingMask = ~(1 << 5);

        // 相机位置
        m_initiatePosition = initPos;
        m_initiateRotation = initRot;

        // Placed directly at the given pose; later following offsets from initPos.
        m_cameraGO.transform.position = m_initiatePosition;
        m_cameraGO.transform.rotation = Quaternion.Euler(m_initiateRotation);

        m_camera.farClipPlane = 1000;
        m_sensitivityFov = 2.0f;
    }

    // bool 是否跟据玩家消息
    public bool FllowPlayer {
        get
        {
            return m_followPlayer;
        }

        set
        {
            m_followPlayer = value;
        }
    }

    /// <summary>
    /// Every camera this class creates carries CameraAdapter with fast bloom.
    /// </summary>
    private GameObject CreateCamera(string name) {
        GameObject camera = new GameObject();
        camera.name = name;
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraAdapter>();
        // 添加fast bloom(模糊)效果
        CameraAdapter.AddFastBloom(camera);
        return camera;
    }

    public Camera GetCameraComponent() {
        return m_camera;
    }

    public void ShowCamera(bool show) {
        if (m_camera != null) {
            m_cameraGO.SetActive(show);
        }
    }

    /// <summary>
    /// 根据跟随点对摄像机位置进行更新
    /// </summary>
    /// <param name="followPos">跟随点(玩家自己位置)</param>
    public void SetFollowPos(Vector3 followPos) {
        // Position = follow + initPos - m_lerpPos*(1 - m_dur). For example, following (0,0,0) at
        // FOV 20 gives (0, 4.5, 8.7); at FOV 50 it gives (0, 4, 11).
        if (m_cameraGO != null && m_followPlayer) {

            m_followPos = followPos;

            // 因为第三方震进行了插值，需要使用插值补偿做效果
            // 按照当前演示效果,如果跟随y轴的话则会看到镜头上下晃动，去掉插值影响
            m_dur = (m_camera.fieldOfView - m_rangeFov.x) / (m_rangeFov.z - m_rangeFov.x);
            // Uses the FOV range, so a zero-width range divides by zero.
            Vector3 lerp = m_lerpPos * (1 - m_dur);

            Vector3 center = m_initiatePosition;

            // Clamped to the level rectangle afterwards, so this is only the target position.
            m_cameraGO.transform.position = new Vector3(
                m_followPos.x + center.x - lerp.x, m_followPos.y + center.y - lerp.y, m_followPos.z + center.z - lerp.z);
            rectCamera();
        }
    }

    /// <summary>
    /// Clamps x to leftEdge..rightEdge and z to bottomEdge..topEdge for the loaded level; y is
    /// untouched. It does nothing without a map or a row for the level.
    /// </summary>
    private void rectCamera() {
        SceneRectDataMap map = TGLocalDataManager.getInstance().GetDataMap<SceneRectDataMap>();
        if (map != null) {
            SceneRectData data = map.getDataByName(
                EldaRaCore.GetIntance().GetLevelMgr().loadedLevelName);
            if (data != null) {
                // Only one clamp per axis applies, so each edge pair must be ordered.
                if (m_cameraGO.transform.position.x < data.leftEdge) {
                    m_cameraGO.transform.position = new Vector3(
                        data.leftEdge, m_cameraGO.transform.position.y, m_cameraGO.transform.position.z);
                }
                else if (m_cameraGO.transform.position.x > data.rightEdge) {
                    m_cameraGO.transform.position = new Vector3(
                        data.rightEdge, m_cameraGO.transform.position.y, m_cameraGO.transform.position.z);
                }
                if (m_cameraGO.transform.position.z < data.bottomEdge) {
                    m_cameraGO.transform.position = new Vector3(
                        m_cameraGO.transform.position.x, m_cameraGO.transform.position.y, data.bottomEdge);
                }
                else if (m_cameraGO.transform.position.z > data.topEdge) {
                    m_cameraGO.transform.position = new Vector3(
                        m_cameraGO.transform.position.x, m_cameraGO.transform.position.y, data.topEdge);
                }
            }
        }
    }

    public void SetPVPFollowPos(Vector3 followPos) {
        if (m_cameraGO != null && m_followPlayer) {

            m_followPos = followPos;

            // z stays fixed, x is offset 3 to the right of the target, and no level rectangle is
            // applied.
            Vector3 cameraPos = new Vector3(followPos.x + m_initiatePosition.x + 3,
                followPos.y + m_initiatePosition.y, m_initiatePosition.z);

            // Caps x at -4. For example, a target at x 0 would give 3 and is held at -4.
            if (cameraPos.x >= -4.0f) {
                cameraPos.x = -4.0f;
            }

            m_camera.transform.position = cameraPos;
        }
    }

    /// <summary>
    /// Steps the FOV by m_sensitivityFov (2) and retilts the camera; does nothing while locked.
    /// </summary>
    public void SetFov(float mouseRoll) {
        if (m_cameraGO != null && !m_lockFov) {
            float fov = m_rangeFov.y;
            // Only a positive roll zooms in; zero or negative zooms out.
            if (mouseRoll > 0) {
                fov = m_camera.fieldOfView - m_sensitivityFov;
            }
            else {
                fov = m_camera.fieldOfView + m_sensitivityFov;
            }

            // Clamped to 20..50 in the lobby setup, so repeated scrolling stops at the ends.
            m_camera.fieldOfView = Mathf.Clamp(fov, m_rangeFov.x, m_rangeFov.z);

            // Also used by the next SetFollowPos, so position follows the new zoom once the
            // followed point updates.
            m_dur = (m_camera.fieldOfView - m_rangeFov.x) / (m_rangeFov.z - m_rangeFov.x);
            Vector3 lerp = m_lerpRot * (1 - m_dur);

            Vector3 origin = m_initiateRotation;
            // Pitch = 15 - (-6)*(1 - m_dur): 21 degrees at FOV 20 and 15 at FOV 50.
            m_cameraGO.transform.rotation = Quaternion.Euler(origin.x - lerp.x, origin.y - lerp.y, origin.z - lerp.z);
        }
    }

    public void LockFov(bool lockFov) {
        m_lockFov = lockFov;
    }

    /// <summary>
    /// Converts a 3D world point into a position in the UI camera's world space.
    /// </summary>
    public Vector3 WorldToScreenPos(Vector3 position) {
        Vector3 pos = m_camera.WorldToScreenPoint(position);
        pos = m_uiCamera.camera.ScreenToWorldPoint(pos);
        // Depth is zeroed so the point lies on the UI plane.
        pos.z = 0;
        return pos;
    }

    public void Uninitiate() {
        Object.Destroy(m_cameraGO);
    }

}
