/*
 * Attaches screen-space labels to lobby characters and reports trigger contacts. LobbyNpc builds a
 * name and info label under the UI camera when it has none yet. Once set up, each LateUpdate
 * projects the head point captured at Init through the scene camera to the screen and back through
 * the UI camera, so the label follows that point. LobbyPawn remembers the last NPC-layer collider
 * it entered. When any handler is registered, it sends a hit event carrying that name on entry, or
 * an empty name on exit.
 */
using UnityEngine;
using static GameClient;


public class LobbyNpc : MonoBehaviour
{
    Camera m_scenceCam = null;
    public GameObject m_uiGo;
    UISprite m_nameSprite;
    GameObject m_markSprite;
    UILabel m_infoLabel;
    
    /// <summary>
    /// Captured once in Init from the POSITION_BLOOD child; without that child it stays at (0,
    /// 1000, 0).
    /// </summary>
    Vector3 m_headPos;
    UILabel m_dialogLabel;
    GameObject m_uiCamera;
    GameObject m_uiAttack;
    bool m_isDisplayDouble = true;

    public void Init(string txt, Camera cam, string info)
    {
        m_scenceCam = cam;
        // If a label object already exists, Init only updates the camera and reactivates it; the
        // text, name sprite and head point keep the values they had.
        if (m_uiGo != null)
        {
            m_uiGo.SetActive(true);
            return;
        }
        m_uiCamera = EldaRaCore.GetIntance().GetUICameraGO();
        Object obj = EldaRaCore.GetIntance().GetResourceMgr().GetResourceByPath<Object>("LobbySys/LobbyNpcNames");

        GameObject go = Instantiate(obj) as GameObject; ;
        m_uiGo = go;

        m_uiGo.name = "LobbyNpcNames_" + txt;

        if (m_uiCamera != null)
        {
            m_uiGo.transform.parent = m_uiCamera.transform;
        }
        // Set after reparenting, because assigning parent keeps world scale and so changes the
        // local scale.
        m_uiGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        m_nameSprite = TGCommonFunc.GetComponentByName<UISprite>(go, "Sprite_Name");
        m_nameSprite.spriteName = txt;
        m_nameSprite.MakePixelPerfect();

        m_markSprite = TGCommonFunc.GetGameObjectByName(go, "Sprite_Mark");
        ShowWarning(false, false);
        m_infoLabel = TGCommonFunc.GetComponentByName<UILabel>(go, "Label_Info");
        m_infoLabel.text = info;

        Transform trans = transform.FindChild("POSITION_BLOOD");
        m_headPos = new Vector3(0, 1000, 0);
        if (trans != null)
        {
            m_headPos = trans.position;
        }
    }

    public void SetPosition(Vector3 pos)
    {
        if (m_scenceCam != null && m_nameSprite != null && m_uiCamera != null)
        {
            // World point to screen pixels, then into UI-camera world space; z is set to 0 so the
            // label lies on the UI plane.
            pos = m_scenceCam.WorldToScreenPoint(pos);
            pos = m_uiCamera.camera.ScreenToWorldPoint(pos);
            pos.z = 0.0f;

            if (m_uiGo != null)
            {
                m_uiGo.transform.position = pos;
            }
        }
    }

    public void ShowWarning(bool show,bool showAttack = false)
    {
        if (m_markSprite != null)
        {
            m_markSprite.SetActive(show);
        }
        if (m_uiGo != null)
        {
            // The attack picture is created under the label only on the first request to show it;
            // hiding never creates it.
            if (showAttack&&m_uiAttack == null)
            {
                m_uiAttack = PubMethod.GetInstanceGObyPath("LobbySys/AttackPic", m_uiGo);
            }
            if (m_uiAttack != null)
            {
                m_uiAttack.SetActive(showAttack);
            }
        }
    }
    public void SetWarningOffsetAndSize(Vector3 offset, Vector3 scale)
    {
        // A zero scale vector becomes (1, 1, 1). The offset accumulates: two calls with (0, 10, 0)
        // raise the picture by 20.
        if (Vector3.Distance(scale, Vector3.zero) <= 0.0f)
        {
            scale = Vector3.one;
        }
        if (m_uiAttack != null)
        {
            m_uiAttack.transform.localScale = scale;
            m_uiAttack.transform.localPosition += offset;
        }

    }

    public void ShowUiObj(bool show)
    {
        m_uiGo.SetActive(show);
    }

    public void SetLabelColor(Color color)
    {
        if (m_infoLabel != null)
        {
            m_infoLabel.color = Color.white;
            m_infoLabel.color = color;
        }
    }
    public void Destroy()
    {
        if (m_uiGo != null)
        {
            UnityEngine.Object.Destroy(m_uiGo);
            m_uiGo = null;
        }
    }

    void LateUpdate()
    {
        SetPosition(m_headPos);
    }

    public void DestroyAll()
    {
        if (m_uiGo != null)
        {
            UnityEngine.Object.Destroy(m_uiGo);
            m_uiGo = null;
        }
        if (m_nameSprite != null)
        {
            UnityEngine.Object.Destroy(m_nameSprite);
            m_nameSprite = null;
        }
        if (m_markSprite != null)
        {
            UnityEngine.Object.Destroy(m_markSprite);
            m_markSprite = null;
        }
        if (m_infoLabel != null)
        {
            UnityEngine.Object.Destroy(m_infoLabel);
            m_infoLabel = null;
        }
        if (m_dialogLabel != null)
        {
            UnityEngine.Object.Destroy(m_dialogLabel);
            m_dialogLabel = null;
        }
        if (m_uiAttack != null)
        {
            UnityEngine.Object.Destroy(m_uiAttack);
            m_uiAttack = null;
        }
    }

    public bool IsDisplayDouble
    {
        get { return m_isDisplayDouble; }
    }

    public void SetDisplayDoubleStatu(bool isDisplayDouble)
    {
        m_isDisplayDouble = isDisplayDouble;
    }
}


public class LobbyPawn : MonoBehaviour {

    string m_colliderName = string.Empty;
    /// <summary>
    /// Used only to ask whether any handler exists; the event actually sent is a new one carrying
    /// the collider name.
    /// </summary>
    GameEvent m_testHitEvent = new GameEvent { EvtType = EventMainType.HitLocalPlayerEvent, Para = null };

    public string ColliderName
    {
        set{m_colliderName = value;}
    }

    void OnTriggerEnter(Collider other)
    {
        // Entering another NPC replaces the stored name, with no exit event for the previous one.
        if (LayerMask.LayerToName(other.gameObject.layer) == "NPC")
        {
            m_colliderName = other.name;
            SendTriggerEvent();
        }
    }

    void SendTriggerEvent()
    {
        if (EldaRaCore.GetIntance().GetEventMgr().IsHasHandler(m_testHitEvent))
        {
            GameEvent gameEvt = new GameEvent { EvtType = EventMainType.HitLocalPlayerEvent, Para = m_colliderName };
            EldaRaCore.GetIntance().GetEventMgr().SendEvent(gameEvt);
        }
    }
    void OnTriggerExit(Collider other)
    {
        // A mismatch changes nothing. For example, leaving an earlier NPC after entering a newer
        // one does not clear the name.
        if (m_colliderName == other.name)
        {
            m_colliderName = string.Empty;
            SendTriggerEvent();
        }
    }
}
