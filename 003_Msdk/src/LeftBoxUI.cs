/*
 * Drives one portrait box in a battle side list. SetData fills it with a team-coloured background,
 * a head icon and an optional state tag. The box can slide with a TweenPosition or fade with a
 * coroutine, and each calls a finish callback. m_parent is either a separate holder transform or
 * the box's own transform. Hide, the x setter and Destroy act on that parent, and Destroy returns
 * its x to DefaultX, captured at construction.
 */
using System;
using System.Collections;
using UnityEngine;

public class LeftBoxUI
{
    private Transform m_parent = null;
    private GameObject m_boxGO = null;
    private UISprite m_bgSprite = null;
    private UISprite m_headSprite = null;
    private UISprite m_tagSprite = null;
    private TweenPosition m_tweenPos = null;
    private GameObject m_selectGO = null;
    private Action m_onFinish = null;
    private bool m_showAlways = false;

    public int Id = 0;
    public float DefaultX = 0;

    /// <summary>
    /// The parent argument is only stored, not applied to the transform hierarchy; with no parent
    /// the box acts as its own parent.
    /// </summary>
    public LeftBoxUI(GameObject boxGO, Transform parent = null)
    {
        m_boxGO = boxGO;
        if (parent != null)
        {
            m_boxGO.transform.localPosition = Vector3.zero;
            SetParent(parent);
        }
        else
        {
            SetParent(m_boxGO.transform);
        }

        m_bgSprite = m_boxGO.GetComponent<UISprite>();

        m_tweenPos = m_boxGO.GetComponent<TweenPosition>();
        if (m_tweenPos != null)
        {
            m_tweenPos.ResetToBeginning();
            m_tweenPos.enabled = false;
        }

        // Since m_parent is always set above, DefaultX ends up as the parent's local x.
        DefaultX = m_boxGO.transform.localPosition.x;
        if (m_parent != null)
        {
            DefaultX = m_parent.localPosition.x;
        }

        m_onFinish = null;
        m_selectGO = TGCommonFunc.GetGameObjectByName(m_boxGO, "SelectBox");

        m_headSprite = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Head");
        m_tagSprite = TGCommonFunc.GetComponentByName<UISprite>(m_boxGO, "Sprite_Tag");
    }

    /// <summary>
    /// Does nothing, not even storing onFinish, when the box has no TweenPosition; otherwise slides
    /// over 1 s with no delay.
    /// </summary>
    public void PlayTween(Vector3 from, Vector3 to, bool move, Action onFinish)
    {
        if (m_tweenPos == null)
        {
            return;
        }

        m_onFinish = onFinish;
        m_tweenPos.ResetToBeginning();
        m_tweenPos.enabled = true;

        m_tweenPos.delay = 0f;
        m_tweenPos.duration = 1f;

        Vector3 oftenTag = Vector3.zero;

        // When move is false both ends are lifted by 50 on y, so (0,0) to (0,-80) becomes (0,50)
        // to (0,-30).
        if (!move)
        {
            oftenTag = new Vector3(0, 50);
        }

        m_tweenPos.from = from + oftenTag;

        m_tweenPos.to = to + oftenTag;

        m_tweenPos.SetOnFinished((new EventDelegate.Callback(OnTweenFinish)));
        m_tweenPos.PlayForward();
    }

    public void PlayTweenAlpha(Action finishCall)
    {
        m_onFinish = finishCall;

        // Stopping first keeps two fades from running on the sprite at once.
        m_bgSprite.StopAllCoroutines();
        m_bgSprite.StartCoroutine(PlayerAlpha());
    }
    
    private IEnumerator PlayerAlpha()
    {
        // Ten steps of -0.1 every 0.1 s take alpha from 1 to 0 over about a second; yield return 1
        // then waits a frame before alpha snaps back to 1.
        for (int i = 0; i < 10; i++)
        {
            m_bgSprite.alpha -= 0.1f;
            yield return new WaitForSeconds(0.1f);
        }
        
        yield return 1;
        m_bgSprite.alpha = 1f;

        if (m_onFinish != null)
        {
            m_onFinish();
        }
    }

    private void OnTweenFinish()
    {
        // Puts the box back at its parent's origin after the slide, then invokes the callback once
        // and clears it.
        m_boxGO.transform.localPosition = Vector3.zero;

        if (!m_showAlways)
        {
            m_tagSprite.gameObject.SetActive(false);
        }

        if (m_onFinish != null)
        {
            m_onFinish();
            m_onFinish = null;
        }
    }

    public void SetParent(Transform parent)
    {
        m_parent = parent;
    }

    public Transform GetParent()
    {
        return m_parent;
    }

    public void SetData(LeftBoxUIData boxData)
    {
        // 防止头像出问题
        m_bgSprite.StopAllCoroutines();
        m_bgSprite.alpha = 1;
        if (m_tweenPos != null)
        {
            m_tweenPos.ResetToBeginning();
            m_tweenPos.enabled = false;
        }

        // A box that is its own parent keeps its position.
        if (m_boxGO.transform != m_parent)
        {
            m_boxGO.transform.localPosition = Vector3.zero;
        }

        if (boxData != null)
        {
            m_showAlways = boxData.ShowAlways;

            this.Id = boxData.Id;

            m_parent.gameObject.SetActive(true);
            m_boxGO.SetActive(true);
            m_bgSprite.spriteName = boxData.MyTeam ? "landui" : "hongdui";
            m_headSprite.atlas = boxData.HeadAtlas;
            m_headSprite.spriteName = boxData.HeadIcon;
            m_tagSprite.gameObject.SetActive(!string.IsNullOrEmpty(boxData.StateIcon));
            m_tagSprite.spriteName = boxData.StateIcon;
        }
        else
        {
            Hide();
        }
    }

    public void ShowSelectBox(bool show)
    {
        m_selectGO.SetActive(show);
    }

    public void Hide()
    {
        m_boxGO.SetActive(false);
        m_parent.gameObject.SetActive(false);
    }

    public Vector3 GetLocalPos()
    {
        return m_boxGO.transform.localPosition;
    }

    public Vector3 GetParentLocalPos()
    {
        return m_parent.localPosition;
    }

    public void SerLocalParentPosX(float x)
    {
        // The two-argument Vector3 sets z to 0, so this also resets the parent's z.
        m_parent.transform.localPosition = new Vector3(x, m_parent.transform.localPosition.y);
    }

    public bool Active
    {
        get
        {
            return m_boxGO.activeSelf;
        }
    }
    
    /// <summary>
    /// Restores the parent's original x before the references are dropped.
    /// </summary>
    public void Destroy()
    {
        SerLocalParentPosX(DefaultX);

        m_boxGO = null;
        m_bgSprite = null;
        m_headSprite = null;
    }
}

public class LeftBoxUIData
{
    public int Id = 0;
    public bool MyTeam = false;
    public string HeadIcon = null;
    public UIAtlas HeadAtlas = null;
    public string StateIcon = null;
    public bool ShowAlways = false;
}
