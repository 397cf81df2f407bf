/*
 * Two overlay dialogs for a scene view. UINpcDialog shows text over a target's Point child for
 * five seconds and follows it every frame, while UIFailDialog is placed once over the zhouYu
 * object when shown. Both map a world position to the viewport with the scene camera, then into UI
 * space with the UI camera.
 */
using UnityEngine;
using static GameClient;
public class UINpcDialog
{
    UILabel context;
    GameObject gameObject;
    float m_time;
    float m_lerp;
    GameObject m_target;
    Camera mainCamera;
    Camera uiCamera;
    public UINpcDialog(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("TravelInChinaSys/NpcDialog", parent);
        context = TGCommonFunc.GetComponentByName<UILabel>(gameObject, "Label");
        mainCamera = GameObject.Find("Camera2").GetComponent<Camera>(); 
        uiCamera = GameObject.Find("Camera").GetComponent<Camera>();
    }

    public void Show(string _str,GameObject _target)
    {
        if (null == gameObject)
        {
            return;
        }
        context.text = _str;
        // Show restarts the five-second timer, so showing the dialog again while it is visible
        // extends its display.
        m_target = TGCommonFunc.GetGameObjectByName(_target, "Point");
        m_time = 5.0f;
        m_lerp = 0.0f;
        gameObject.SetActive(true);
    }

    public void Update()
    {
        // m_lerp is reduced by one second each time it passes 1, so each step of m_time lasts a
        // second.
        m_lerp += Time.deltaTime;
        if (m_lerp >= 1.0f)
        {
            m_lerp -= 1.0f;
            m_time--;
            // The dialog is only hidden here; the timer keeps counting down, and Show resets it.
            if(m_time <= 0.0f && null != gameObject)
            {
                gameObject.SetActive(false);
            }
        }

        if (null != gameObject && null != m_target && null != mainCamera && null != uiCamera && gameObject.activeInHierarchy)
        {
            // The viewport depth is dropped before the conversion back, so the dialog lands on the
            // UI camera's plane instead of at the target's distance.
            Vector3 pos_ = mainCamera.WorldToViewportPoint(m_target.transform.position);
            pos_.z = 0;
            gameObject.transform.position = uiCamera.ViewportToWorldPoint(pos_);
        }
        
    }

    public void Destory()
    {
        // Clearing these references makes later Update calls skip positioning through their null
        // checks.
        uiCamera = null;
        mainCamera = null;
        m_target = null;
        context = null;
        if (null != gameObject)
        {
            GameObject.Destroy(gameObject);
        }
        gameObject = null;
    }
}

public class UIFailDialog
{
    GameObject gameObject;
    public UIFailDialog(GameObject parent)
    {
        gameObject = PubMethod.GetInstanceGObyPath("TravelInChinaSys/FailDialog", parent);
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
        Camera mainCamera = GameObject.Find("Camera2").GetComponent<Camera>();
        Vector3 pos_ = mainCamera.WorldToViewportPoint(TravelInChinaSys.GetInstance().zhouYu.transform.position);
        pos_.z = 0;
        Camera uiCamera = EldaRaCore.GetIntance().GetUICameraGO().GetComponent<Camera>();
        // Positioning happens only here, so the dialog does not follow the object while it is
        // open.
        gameObject.transform.position = uiCamera.ViewportToWorldPoint(pos_);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Destory()
    {
        if (null != gameObject)
        {
            GameObject.Destroy(gameObject);
            gameObject = null;
        }
    }
}
