/*
 * Drives the farm's 3D camera from a component on the same GameObject as a Camera and a
 * FarmCameraTween. Awake finds the camera anchors, clickable scene colliders and land plots by
 * name, and Init must then supply the UI camera, the UI markers and the callback. Clicks go from
 * Update through Raycast. In the overview scene they start a camera tween to one of four
 * locations, and in the land scene they report a land id. The RefreshCropModel overloads place
 * pooled crop models and particles under each land's anchor, and SetUiPosition moves the UI
 * markers over those lands.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 具体显示在场景的类
/// 拆分出来的好处:
/// 方便异步加载.所有的UI加载完
/// 异步加载场景
/// 隔离显示
/// </summary>
public class FarmSysScene : MonoBehaviour
{
    /// <summary>
    /// Land ids start here, so child Land0 gets id 1, Land1 gets id 2, and so on.
    /// </summary>
    private const int m_startId = 1;
    private IFarmSysCallback m_callback;
    private Camera m_uiCamera;
    /// <summary>
    /// UI markers moved by SetUiPosition, matched to the data list by index rather than by land id.
    /// </summary>
    private List<Transform> m_uiTransforms;

    private Camera m_camera;
    private FarmCameraTween m_tween;
    // 存放作物的位置
    private Dictionary<int, Transform> m_cropParent;
    // ui显示的位置
    private Dictionary<int, Transform> m_uiLocation;
    // 相机的位置
    private List<Transform> m_cameraLocation;

    private List<Collider> m_sceneColliders;
    /// <summary>
    /// Maps each land's collider GameObject to its land id, so a raycast hit can be turned into the
    /// id passed to OnClickLand.
    /// </summary>
    private Dictionary<GameObject, int> m_landColliders;

    private FarmCropPool m_cropPool;
    // 模型数据
    private Dictionary<int, GameObject> m_cropModels;
    // 粒子效果
    private Dictionary<int, GameObject> m_particle;

    private GameObject m_wishTreeFxu;
    private GameObject m_wishingFxu;
    public FarmSceneType CurScene { get; private set; }
    /// <summary>
    /// Set to true when SetTween starts a tween and back to false in the tween's finish handler.
    /// </summary>
    private bool m_isPlayTween;

    /// <summary>
    /// Expects the scene to contain CameraLocation_0..3 and Collider0..3, and a LandList whose
    /// children are named Land0 to Land(n-1). The land loop counts children but finds them by name,
    /// so the names must be consecutive.
    /// </summary>
    private void Awake()
    {
        m_camera = this.gameObject.GetComponent<Camera>();
        m_tween = this.gameObject.GetComponent<FarmCameraTween>();
        GameObject cameraLocation = GameObject.Find("CameraLocation");
        this.m_cameraLocation = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            Transform cameralocation = TGCommonFunc.GetComponentByName<Transform>(cameraLocation, "CameraLocation_" + i);
            m_cameraLocation.Add(cameralocation);
        }

        this.m_sceneColliders = new List<Collider>();
        GameObject colliders = GameObject.Find("Colliders");
        for (int i = 0; i < 4; i++)
        {
            Collider collider = TGCommonFunc.GetComponentByName<Collider>(colliders, "Collider" + i);
            m_sceneColliders.Add(collider);
        }

        m_cropParent = new Dictionary<int, Transform>();
        m_uiLocation = new Dictionary<int, Transform>();
        this.m_landColliders = new Dictionary<GameObject,int>();
        GameObject landList = GameObject.Find("LandList");
        for (int i = 0; i < landList.transform.childCount; i++)
        {
            GameObject landItem = TGCommonFunc.GetGameObjectByName(landList, "Land" + i);
            m_cropParent.Add(m_startId + i, TGCommonFunc.GetComponentByName<Transform>(landItem, "Crop"));
            m_uiLocation.Add(m_startId + i, TGCommonFunc.GetComponentByName<Transform>(landItem, "UILocation"));
            m_landColliders.Add(TGCommonFunc.GetGameObjectByName(landItem, "Collider"), m_startId + i);
        }

        this.m_isPlayTween = false;
        CurScene = FarmSceneType.Default;

        this.m_cropPool = new FarmCropPool();
        this.m_cropModels = new Dictionary<int, GameObject>();
        this.m_particle = new Dictionary<int, GameObject>();

        // Both effects start hidden if they are found. ShowWishTreeFxu and ShowWishingFxu check
        // for null because either may be missing.
        this.m_wishTreeFxu = GameObject.Find("FX_S_UpGrade");
        if (m_wishTreeFxu != null)
        {
            m_wishTreeFxu.SetActive(false);
        }

        this.m_wishingFxu = GameObject.Find("FX_S_TreeEffect");
        if (m_wishingFxu != null)
        {
            this.m_wishingFxu.SetActive(false);
        }
    }

    /// <summary>
    /// Must run before any tween finishes, because the finish handler calls m_callback without a
    /// null check and reports the scene the camera moved to.
    /// </summary>
    public void Init(List<Transform> trans, Camera uiCamera, IFarmSysCallback callback)
    {
        this.m_callback = callback;
        this.m_uiTransforms = trans;
        this.m_uiCamera = uiCamera;
        m_tween.AddOnFinished(() => { this.m_isPlayTween = false; m_callback.OnShowScene(CurScene); });
    }

    /// <summary>
    /// Returns null when UICamera.Raycast returns true, so a click that hits the UI does not reach
    /// the 3D scene behind it.
    /// </summary>
    private GameObject Raycast(Vector3 pos)
    {
        if (!UICamera.Raycast(pos))
        {
            Ray ray = m_camera.ScreenPointToRay(pos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                return hit.transform.gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// Only a left-button press is handled. In Default a hit on scene collider i starts
    /// SetTween(i), in Land a hit on a land collider reports its id, and other scenes ignore
    /// clicks.
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            GameObject target = Raycast(Input.mousePosition);

            if (target != null)
            {
                if (CurScene == FarmSceneType.Default)
                {
                    for (int i = 0; i < m_sceneColliders.Count; i++)
                    {
                        if (m_sceneColliders[i] != null && m_sceneColliders[i].gameObject == target)
                        {
                            SetTween(i);
                            break;
                        }
                    }
                }
                else
                {
                    if (CurScene == FarmSceneType.Land)
                    {
                        int land;
                        if (m_landColliders.TryGetValue(target, out land))
                        {
                            if (m_callback != null)
                            {
                                m_callback.OnClickLand(land);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The index selects both the camera location and the new CurScene. Indexes past the anchor
    /// list do nothing.
    /// </summary>
    private void SetTween(int index)
    {
        if (m_cameraLocation.Count > index)
        {
            switch (index)
            {
                case 0:
                    break;
                case 1:
                    break;
                case 2:
                    // A non-empty status string means the destination is not available. The
                    // message is flashed and the method returns before the scene, the camera or
                    // the colliders change.
                    string wishTreeStatue = WishTreeSys.getinstance().GetWishTreeStatue();
                    if (!string.IsNullOrEmpty(wishTreeStatue))
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(wishTreeStatue);
                        return;
                    }
                    break;
                case 3:
                    string fishStatue = FishingSys.GetInstance().CheckFishingOpen();
                    if (!string.IsNullOrEmpty(fishStatue))
                    {
                        PublicDialogSys.GetInstance().ShowFlashDialog(fishStatue);
                        return;
                    }
                    break;
                default:
                    break;
            }
            // CurScene switches right away, but the callback only hears OnShowScene when the tween
            // finishes.
            this.m_isPlayTween = true;
            CurScene = (FarmSceneType)index;
            Transform target = this.m_cameraLocation[index];
            float from = 0, to = 0;
            if (m_camera != null)
            {
                from = m_camera.fieldOfView;
                // The land view zooms to a field of view of 45 and every other view uses 60.
                // SetCameraPos uses the same values, so the tweened and the instant positions
                // match.
                to = CurScene == FarmSceneType.Land ? 45 : 60;
            }
            FarmCameraTween.CameraData fromData = new FarmCameraTween.CameraData()
            {
                Position = this.transform.localPosition,
                Quaternion = this.transform.localRotation,
                FieldOfView = from
            };
            FarmCameraTween.CameraData toData = new FarmCameraTween.CameraData()
            {
                Position = target.localPosition,
                Quaternion = target.localRotation,
                FieldOfView = to
            };

            m_tween.from = fromData;
            m_tween.to = toData;
            // The tween is rewound before it plays, so a second zoom always starts from the
            // fromData captured here.
            m_tween.ResetToBeginning();
            m_tween.PlayForward();
            
            if (m_callback != null)
            {
                m_callback.OnPlayCameraTween();     
            }

            // 这里让碰撞器回调为0,即使放大了也不让其触发事件
            for (int i = 0; i < m_sceneColliders.Count; i++)
            {
                if (m_sceneColliders[i] != null)
                {
                    m_sceneColliders[i].enabled = false;
                }
            }
        }
    }


    public void ResetCamera()
    {
        this.SetCameraPos(FarmSceneType.Default);
    }

    /// <summary>
    /// Jumps the camera to the anchor with no tween and no callback. It uses world position and
    /// rotation, while SetTween uses local ones.
    /// </summary>
    public void SetCameraPos(FarmSceneType type)
    {
        CurScene = type;
        Transform target = this.m_cameraLocation[(int)CurScene];
        this.transform.position = target.position;
        this.transform.rotation = target.rotation;
        this.m_camera.fieldOfView = CurScene == FarmSceneType.Land ? 45 : 60;

        // Scene colliders are clickable only in the overview.
        bool colliderEnable = CurScene == FarmSceneType.Default;
        for (int i = 0; i < m_sceneColliders.Count; i++)
        {
            if (m_sceneColliders[i] != null)
            {
                m_sceneColliders[i].enabled = colliderEnable;
            }
        }
    }

    /// <summary>
    /// Refreshes a single land. The old model and particle go back to the pool and their entries
    /// become null before anything new is placed.
    /// </summary>
    public void RefreshCropModel(FarmLandData data)
    {
        GameObject oldEffect;
        int id = data.Info.m_ucID;
        if (m_cropModels.TryGetValue(id,out oldEffect))
        {
            if (oldEffect != null)
            {
                m_cropPool.ReCycle(oldEffect);
            }
            m_cropModels[id] = null;
        }

        if (m_particle.TryGetValue(id, out oldEffect))
        {
            if (oldEffect != null)
            {
                m_cropPool.ReCycle(oldEffect);
            }
            m_particle[id] = null;
        }

        // If the land id has no crop anchor, both entries stay null.
        Transform parent;
        if (m_cropParent.TryGetValue(id, out parent))
        {
            if (parent != null)
            {
                string cropModelName, particleName;
                data.GetCropModelName(out cropModelName, out particleName);

                // An empty model name records null, so the next refresh finds an entry but has
                // nothing to recycle.
                if (string.IsNullOrEmpty(cropModelName))
                {
                    m_cropModels[id] = null;
                }
                else
                {
                    GameObject effect = m_cropPool.GetCrop(cropModelName);
                    if (effect != null)
                    {
                        // The pooled model keeps its own scale and rotation after it is
                        // reparented, and only its position is reset to the anchor.
                        Vector3 preScale = effect.transform.localScale;
                        Quaternion preQuaternion = effect.transform.localRotation;
                        effect.transform.parent = parent;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localScale = preScale;
                        effect.transform.localRotation = preQuaternion;
                    }
                    m_cropModels[id] = effect;
                }

                // With no particle name, m_particle keeps the null set above, or has no entry at
                // all for this land.
                if (!string.IsNullOrEmpty(particleName))
                {
                    GameObject effect = m_cropPool.GetCrop(particleName);
                    
                    if (effect != null)
                    {
                        Quaternion preQuaternion = effect.transform.localRotation;
                        effect.transform.parent = parent;
                        // Unlike the crop model, the particle's scale is forced to one.
                        effect.transform.localScale = Vector3.one;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localRotation = preQuaternion;
                    }

                    m_particle[id] = effect;
                }
           }
        }
    }

    /// <summary>
    /// Rebuilds every land from scratch. Both dictionaries are emptied first, so the Add calls
    /// below cannot hit a duplicate key.
    /// </summary>
    public void RefreshCropModel(List<FarmLandData> datas)
    {
        // 回收旧的资源,bundle回池,效果回池
        foreach (var model in m_cropModels)
        {
            m_cropPool.ReCycle(model.Value);
        }
        m_cropModels.Clear();
        foreach (var model in m_particle)
        {
            m_cropPool.ReCycle(model.Value);
        }
        m_particle.Clear();

        foreach (var parent in m_cropParent)
        {
            Transform target = parent.Value;
            FarmLandData data = null;

            // A linear search for the data whose id matches this anchor. The cost is lands ×
            // datas, and only the first match is used.
            for (int i = 0; i < datas.Count; i++)
            {
                if (datas[i].Info.m_ucID == parent.Key)
                {
                    data = datas[i];
                    break;
                }
            }

            if (data != null)
            {
                string cropModelName, particleName;
                data.GetCropModelName(out cropModelName, out particleName);
                if (string.IsNullOrEmpty(cropModelName))
                {
                    m_cropModels.Add(parent.Key, null);
                }
                else
                {
                    GameObject effect = m_cropPool.GetCrop(cropModelName);
                    
                    if (effect != null)
                    {
                        Vector3 pre = effect.transform.localScale;
                        Quaternion preQuaternion = effect.transform.localRotation;
                        effect.transform.parent = target;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localScale = pre;
                        effect.transform.localRotation = preQuaternion;
                    }
                    m_cropModels.Add(parent.Key, effect);
                }

                if (!string.IsNullOrEmpty(particleName))
                {
                    GameObject effect = m_cropPool.GetCrop(particleName);
                    
                    if (effect != null)
                    {
                        Quaternion preQuaternion = effect.transform.localRotation;
                        effect.transform.parent = target;
                        effect.transform.localScale = Vector3.one;
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localRotation = preQuaternion;
                    }
                    m_particle.Add(parent.Key, effect);
                }
            }
            else
            {
                // Lands with no data get a placeholder model. It is stored in m_cropModels so the
                // next full refresh recycles it.
                GameObject effect = m_cropPool.GetCrop("Scene_HomeFarm_PaiZi");
                if (effect != null)
                {
                    effect.transform.parent = parent.Value;
                    effect.transform.localPosition = Vector3.zero;
                }
                m_cropModels.Add(parent.Key, effect);
            }
        }
        // Runs after the models are placed so the UI markers follow the same data list.
        this.SetUiPosition(datas);
    }

    /// <summary>
    /// Projects each land's UILocation from world space to the screen through the scene camera,
    /// then back into the UI camera's world space. For example, if datas[0] has id 3, the
    /// UILocation under Land2 positions m_uiTransforms[0].
    /// </summary>
    public void SetUiPosition(List<FarmLandData> datas)
    {
        if (this.m_uiLocation != null)
        {
            for (int i = 0; i < datas.Count; i++)
            {
                int land = datas[i].Info.m_ucID;
                Transform location;
                if (m_uiLocation.TryGetValue(land, out location))
                {
                    Vector3 world = location.position;
                    Vector3 screen = this.m_camera.WorldToScreenPoint(world);
                    Vector3 res = this.m_uiCamera.ScreenToWorldPoint(screen);
                    // Data entries past the number of UI markers are skipped.
                    if (m_uiTransforms.Count > i)
                    {
                        m_uiTransforms[i].position = res;
                    }
                }
            }
        
        }   
    }

    /// <summary>
    /// 许愿树的烟雾
    /// </summary>
    public void ShowWishTreeFxu()
    {
        // The closure reads wishId when the timer fires, so it sees the id SetTimer returned and
        // can kill its own timer.
        int wishId = -1;
        if (m_wishTreeFxu != null)
        {
            m_wishTreeFxu.SetActive(true);
            // The effect hides itself after 3 seconds. Each call starts a separate timer.
            wishId = TimerHelper.SetTimer(() =>
                {
                    if (m_wishTreeFxu != null)
                    {
                        m_wishTreeFxu.SetActive(false);
                    }
                    TimerHelper.KillTimer(wishId);
                }, 3.0f);
        }
    }

    /// <summary>
    /// Shows or hides the wishing effect with no timer. If the effect was not found in Awake,
    /// nothing happens.
    /// </summary>
    public void ShowWishingFxu(bool active)
    {
        if (null != m_wishingFxu)
        {
            m_wishingFxu.SetActive(active);
        }
    }

}
