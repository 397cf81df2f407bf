/*
 * Controls the camera of a star-map scene. Update passes the first touch to a press, drag and
 * release handler. A drag pans the camera within clamped borders. A tap raycasts, then tweens the
 * camera to a star collider or back to its start position and reports through
 * IPlayerStarSysCallBack. The four level panels named in m_starNames are instantiated lazily by
 * InitStarPanel. Each panel holds five stars (select, light, dark, collider and particle objects)
 * and four line renderers, stored in per-level lists. Init must run before the level methods
 * because those lists stay null until then. m_isPlayTween blocks input while a camera tween runs,
 * and the tween's finish handler clears it.
 */
using static GameClient;
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerStarScene : MonoBehaviour
{
    /// <summary>
    /// Compared with a running sum of squared pixel steps, not a distance. Example: steps of 3 and
    /// 4 px add 9 + 16 = 25, still below 40. Panning begins on the first move after the sum reaches
    /// 40.
    /// </summary>
    private const float m_dragThresholds = 40f;

    private Camera m_camera;
    private Transform m_cameraTrans;
    private GameObject m_bgCollider;
    private TweenPosition m_tween;
    /// <summary>
    /// Camera start position captured in Awake; MoveToBg tweens back to it.
    /// </summary>
    private Vector3 m_cameraPos;
    /// <summary>
    /// The extra finish callback added by StarMoveToStar. Every other move removes it, so it fires
    /// only for the tween it was attached to.
    /// </summary>
    private EventDelegate m_tempDelegate;
    
    /// <summary>
    /// True while the camera is focused on a star. It selects StarBorder and StarMoveSpeed for
    /// panning and makes panning move the UI with the star.
    /// </summary>
    public bool ShowStar { get; private set; }
    private bool m_isPlayParticle;
    private bool m_press;
    private bool m_isPlayTween;
    private bool m_isMove;
    private Vector3 m_lastPosition;

    private GameObject m_curStar;
    /// <summary>
    /// Clamp ranges for the camera: x is kept in [x, y] and y is kept in [z, w].
    /// </summary>
    public Vector4 BgBorder;
    public Vector4 StarBorder;
    public float BgMoveSpeed;
    public float StarMoveSpeed;
    public Camera UiCamera;
    public Transform UiTransform;
    private float m_totalDrag;
   

    private IPlayerStarSysCallBack m_callBack;

    /// <summary>
    /// Outer index is the level (same order as m_starNames); a null entry means that level's panel
    /// is not loaded yet.
    /// </summary>
    private List<GameObject> m_starPanel;
    private List<List<GameObject>> m_starSelect;
    private List<List<GameObject>> m_starLight;
    private List<List<GameObject>> m_starDark;
    private List<List<GameObject>> m_starCollider;
    private List<List<ParticleSystem>> m_starParticles;
    private List<List<MeshRenderer>> m_starLines;

    private readonly List<string> m_starNames;


    /// <summary>
    /// Fixes the level order: level 0 to 3 map to these prefab paths in this order.
    /// </summary>
    public PlayerStarScene()
    {
        List<string> temp = new List<string>();
        temp.Add("XxSystem_QingLong");
        temp.Add("XxSystem_BaiHu");
        temp.Add("XxSystem_XuanWu");
        temp.Add("XxSystem_ZhuQue");
        m_starNames = temp;
    }
	
	void Awake () 
    {
        // Needs a child Camera carrying a TweenPosition. The start position is cached before any
        // pan can move the camera.
        m_camera = gameObject.GetComponentInChildren<Camera>();
        m_cameraTrans = m_camera.transform;
        m_cameraPos = m_cameraTrans.position;
        m_tween = m_camera.gameObject.GetComponent<TweenPosition>();
        m_tween.from = m_cameraPos;
        m_tween.to = m_cameraPos;
        // The only place m_isPlayTween is cleared, which re-enables input after each camera tween.
        m_tween.AddOnFinished(()=>
        {
            m_isPlayTween = false;
        });

        m_bgCollider = TGCommonFunc.GetGameObjectByName(gameObject,"BGCollider");

        m_isPlayParticle = false;
        m_press = false;
        m_isPlayTween = false;
        ShowStar = false;
        m_isMove = false;
	}
	
	void Start () 
    {
	}

    /// <summary>
    /// Adds one empty slot per level. Panels are loaded later by InitStarPanel, so calling Init
    /// again discards the loaded panels from these lists.
    /// </summary>
    public void Init(IPlayerStarSysCallBack callBack)
    {
        m_callBack = callBack;

        m_starPanel = new List<GameObject>(m_starNames.Count);
        m_starSelect = new List<List<GameObject>>(m_starNames.Count);
        m_starLight = new List<List<GameObject>>(m_starNames.Count);
        m_starDark = new List<List<GameObject>>(m_starNames.Count);
        m_starCollider = new List<List<GameObject>>(m_starNames.Count);
        m_starParticles = new List<List<ParticleSystem>>(m_starNames.Count);
        m_starLines = new List<List<MeshRenderer>>(m_starNames.Count);
        for (int i = 0; i < m_starNames.Count; i++)
        {
            m_starPanel.Add(null);
            m_starSelect.Add(new List<GameObject>());
            m_starLight.Add(new List<GameObject>());
            m_starDark.Add(new List<GameObject>());
            m_starCollider.Add(new List<GameObject>());
            m_starParticles.Add(new List<ParticleSystem>());
            m_starLines.Add(new List<MeshRenderer>());
        }
    }

    #region Init

    private void InitStarPanel(int index)
    {
        // Loads a level only once and only for a valid index. If instantiation returns null, the
        // slot stays null and the next call retries.
        if (index >= 0 && m_starNames.Count > index && m_starPanel.Count > index && m_starPanel[index] == null)
        {
            GameObject go = PubMethod.GetInstanceGObyPath(m_starNames[index], gameObject);
            if (go != null)
            {
                m_starPanel[index] = go;
                // Expects children StarList0 to StarList4 and Line0 to Line3, so a loaded level
                // always has 5 star entries and 4 line entries.
                for (int j = 0; j < 5; j++)
                {
                    GameObject starList = TGCommonFunc.GetGameObjectByName(go, "StarList" + j);
                    m_starSelect[index].Add(TGCommonFunc.GetGameObjectByName(starList, "Star_Select"));
                    m_starLight[index].Add(TGCommonFunc.GetGameObjectByName(starList, "Star_Light"));
                    m_starCollider[index].Add(TGCommonFunc.GetGameObjectByName(starList, "Star_Collider"));
                    m_starDark[index].Add(TGCommonFunc.GetGameObjectByName(starList, "Star_Dark"));
                    ParticleSystem particle = TGCommonFunc.GetComponentByName<ParticleSystem>(starList, "Star_Activation_Single");
                    // The particle object is switched on here; it plays only when
                    // PlayStarActivateParticle calls Play.
                    particle.gameObject.SetActive(true);
                    m_starParticles[index].Add(particle);
                }
                for (int j = 0; j < 4; j++)
                {
                    MeshRenderer line = TGCommonFunc.GetComponentByName<MeshRenderer>(go, "Line" + j);
                    m_starLines[index].Add(line);
                }

                // A new panel stays hidden until Refresh activates its level.
                go.SetActive(false);
            }
        }
    }
    #endregion

    public void Show(bool show)
    {
        gameObject.SetActive(show);
    }

    #region Script

    /// <summary>
    /// Returns null when the point is over an NGUI widget or when the scene camera's ray hits no
    /// collider.
    /// </summary>
    private GameObject Raycast(Vector3 pos)
    {
        if (UICamera.Raycast(pos) == false)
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

    private void ProcessMouse(Vector3 mousePos)
    {
        if (m_isPlayTween == false)
        {
            if (Input.GetMouseButtonDown(0))
            {
                ProcessStart(mousePos);
            }
            else if (Input.GetMouseButton(0))
            {
                if (m_press == false)
                {
                    ProcessStart(mousePos);
                }
                else
                {
                    Processing(mousePos);
                }
            }
            else if (Input.GetMouseButtonUp(0))
            {
                ProcessEnd(mousePos);
            }
        }
    }
    /// <summary>
    /// Starts a press. It resets the drag sum, pauses the countdown through the callback and stops
    /// every activation particle once any were played. m_isPlayParticle is not cleared here.
    /// </summary>
    private void ProcessStart(Vector3 mousePos)
    {
        m_press = true;
        m_lastPosition = mousePos;
        m_isMove = false;
        m_totalDrag = 0f;

        if (m_callBack != null)
        {
            m_callBack.EndCountDown();
        }
        if (m_isPlayParticle)
        {
            for (int i = 0; i < m_starParticles.Count; i++)
            {
                for (int j = 0; j < m_starParticles[i].Count; j++)
                {
                    if (m_starParticles[i][j] != null)
                    {
                        m_starParticles[i][j].Stop();
                    }
                   
                }
            }
        }
    }
    /// <summary>
    /// The pan uses the world-space difference between the current and last pointer positions at
    /// depth 10, scaled by speed. It is subtracted so the scene follows the finger. x and y are
    /// clamped to the border, and z is kept.
    /// </summary>
    private void Processing(Vector3 mousePos)
    {
        if (m_totalDrag < m_dragThresholds)
        {
            m_totalDrag += (mousePos - m_lastPosition).sqrMagnitude;
        }
        else
        {
            m_isMove = true;
            Vector4 border = ShowStar ? StarBorder : BgBorder;
            float speed = ShowStar ? StarMoveSpeed : BgMoveSpeed;
            Vector3 pos = m_cameraTrans.position - (m_camera.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, 10))
                                                        - m_camera.ScreenToWorldPoint(new Vector3(m_lastPosition.x, m_lastPosition.y, 10))) * speed;
            m_cameraTrans.position = new Vector3(Mathf.Clamp(pos.x, border.x, border.y), Mathf.Clamp(pos.y, border.z, border.w), m_cameraTrans.position.z);
            if (ShowStar)
            {
                // While a star is focused, the UI panel follows the star's screen position.
                SetUiPosition();
            }
        }
        m_lastPosition = mousePos;
    }
    /// <summary>
    /// A release without panning counts as a tap and is raycast. A release after panning restarts
    /// the countdown instead.
    /// </summary>
    private void ProcessEnd(Vector3 mousePos)
    {
        m_press = false;
        if (m_isMove == false)
        {
            GameObject go = Raycast(mousePos);
            if (go != null)
            {
                Notify(go);
            }
        }
        else
        {
            if (m_callBack != null)
            {
                m_callBack.StarCountDown();
            }
        }
    }

    /// <summary>
    /// A Moved touch with no press recorded starts one, covering a missed Began. Stationary and
    /// Canceled phases are ignored, so a canceled touch leaves m_press set.
    /// </summary>
    private void ProcessTouch(Touch touch)
    {
        if (m_isPlayTween == false)
        {
            if (touch.phase == TouchPhase.Began)
            {
                ProcessStart(touch.position);
            }
            if (touch.phase == TouchPhase.Moved)
            {
                if (m_press == false)
                {
                    ProcessStart(touch.position);
                }
                else
                {
                    Processing(touch.position);
                }
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                ProcessEnd(touch.position);
            }
        }
    }

    /// <summary>
    /// Maps the star from world to screen through the scene camera, then from screen to world
    /// through the UI camera. The screen z (depth from the scene camera) is reused as the UI camera
    /// depth.
    /// </summary>
    void SetUiPosition()
    {
        if (UiCamera != null && UiTransform != null && m_curStar != null)
        {
            Vector3 star = m_camera.WorldToScreenPoint(m_curStar.transform.position);
            Vector3 pos = UiCamera.ScreenToWorldPoint(star);
            UiTransform.position = pos;
        }
    }

    #endregion

    void Update()
    {
        // Only the first touch is handled. A touch over NGUI is skipped in every phase, so a press
        // that ends over the UI is never finished here.
        if (Input.touchCount > 0)
        {
            Touch t = Input.GetTouch(0);
            if (UICamera.Raycast(t.position) == false)
            {
                ProcessTouch(t);
            }

        }
    }
    /// <summary>
    /// Any hit other than the background collider is treated as a star.
    /// </summary>
    void Notify(GameObject go)
    {
        if (go == m_bgCollider)
        {
            MoveToBg();
        }
        else
        {
            MoveToStar(go);
        }
    }
    /// <summary>
    /// Does nothing unless a star is focused.
    /// </summary>
    void MoveToBg()
    {
        if (ShowStar)
        {
            m_isPlayTween = true;
            ShowStar = false;
            SetTween(m_cameraPos);
            // Removed so a StarMoveToStar callback does not fire when this tween finishes.
            m_tween.RemoveOnFinished(m_tempDelegate);
            if (m_callBack != null)
            {
                m_callBack.OnClickBg();
            }
        }
    }
    /// <summary>
    /// Tweens to the object's x and y at z -7 and resets the UI offset. It reports the index within
    /// the level (j, not the level) of the first collider equal to go; a non-matching object still
    /// moves the camera but reports nothing.
    /// </summary>
    public void MoveToStar(GameObject go)
    {
        m_isPlayTween = true;
        ShowStar = true;
        SetTween(new Vector3(go.transform.position.x, go.transform.position.y, -7f));
        m_tween.RemoveOnFinished(m_tempDelegate);
        m_curStar = go;
        if (UiTransform != null)
        {
            UiTransform.localPosition = Vector3.zero;
        }
        if (m_callBack != null)
        {
            for (int i = 0, count = m_starCollider.Count; i < count; i++)
            {
                for (int j = 0, jCount = m_starCollider[i].Count; j < jCount; j++)
                {
                    if (go == m_starCollider[i][j])
                    {
                        m_callBack.OnClickStar(j);
                        return;
                    }
                }
            }
        }

    }
    private void SetTween(Vector3 to)
    {
        m_tween.to = to;
        m_tween.from = m_cameraTrans.position;
        m_tween.ResetToBeginning();
        m_tween.PlayForward();
    }

    /// <summary>
    /// Loads the level lazily, then moves only if both indices are in range.
    /// </summary>
    public void MoveToStar(int level,int index)
    {
        InitStarPanel(level);
        if (m_starCollider.Count > level && level >= 0 && m_starCollider[level].Count > index && index >= 0)
        {
            MoveToStar(m_starCollider[level][index]);
        }
    }
    /// <summary>
    /// Only tweens when a star is already focused; otherwise the callback runs at once. The
    /// callback runs when the tween finishes, and OnClickStar and m_curStar are left unchanged. If
    /// ShowStar is true but an index is out of range, the callback is never called.
    /// </summary>
    public void StarMoveToStar(int level ,int index,EventDelegate.Callback callback)
    {
        if (ShowStar)
        {
            InitStarPanel(level);
            if (m_starCollider.Count > level && level >= 0 && m_starCollider[level].Count > index && index >= 0)
            {
                GameObject go = m_starCollider[level][index];
                m_isPlayTween = true;
                ShowStar = true;
                SetTween(new Vector3(go.transform.position.x, go.transform.position.y, -7f));
                m_tween.RemoveOnFinished(m_tempDelegate);
                m_tempDelegate = new EventDelegate(callback);
                m_tween.AddOnFinished(m_tempDelegate);
            }
        }
        else
        {
            if (callback != null)
            {
                callback();
            }
        }
    }
    
    /// <summary>
    /// Shows only the star whose index equals select; an out-of-range value such as -1 hides every
    /// selection marker.
    /// </summary>
    public void SetSelect(int level,int select)
    {
        InitStarPanel(level);
        if (m_starSelect.Count > level && level >= 0)
        {
            for (int i = 0, count = m_starSelect[level].Count; i < count; i++)
            {
                m_starSelect[level][i].SetActive(i == select);
            }
        }
    }
    public void Refresh(int activateIndex,int level ,int select)
    {
        InitStarPanel(level);
        for (int i = 0; i < m_starPanel.Count; i++)
        {
            if (m_starPanel[i] != null)
            {
                m_starPanel[i].SetActive(i == level);
            }
        }
        if (m_starLight.Count > level && level >= 0)
        {
            for (int i = 0, count = m_starLight[level].Count; i < count; i++)
            {
                m_starLight[level][i].SetActive(i < activateIndex);
                m_starDark[level][i].SetActive(i >= activateIndex);
            }
        }
        if (m_starLines.Count > level && level >= 0)
        {
            for (int i = 0, count = m_starLines[level].Count; i < count; i++)
            {
                // Materials are looked up by path for each line on every refresh.
                Material mat = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>(i < (activateIndex - 1) ? "FX_S_PannerTileable02" : "FX_S_PannerTileable01");
                m_starLines[level][i].material = mat;
            }

        }
        SetSelect(level,select);
    }
    public void PlayStarActivateParticle(int level, int index)
    {
        InitStarPanel(level);
        if (level >= 0 && index >= 0)
        {

            if (m_starParticles.Count > level && m_starParticles[level].Count > index)
            {
                m_isPlayParticle = true;
                m_starParticles[level][index].Play();
            }
            if (m_starLight.Count > level && m_starLight[level].Count > index)
            {
                m_starLight[level][index].SetActive(true);
                m_starDark[level][index].SetActive(false);
            }
            if (index - 1 >= 0 && m_starLines.Count > level && m_starLines[level].Count > (index - 1))
            {
                m_starLines[level][index - 1].material = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Material>("FX_S_PannerTileable02");
            }
        }
    }
}
