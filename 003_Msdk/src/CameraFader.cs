/*
 * Fades a white full-screen sprite between two alpha values with a TweenAlpha and runs an optional
 * callback when the fade finishes.
 */
using UnityEngine;
using System;

public class CameraFader : MonoBehaviour {

    private TweenAlpha m_tweenAlpha;
    private UISprite m_fadeSprite;
    private System.Action m_callBack;
    EventDelegate m_del;

	// Use this for initialization
	void Awake () 
    {
        m_fadeSprite = gameObject.GetComponent<UISprite>();
        // Starts fully transparent so nothing covers the view until a fade plays.
        m_fadeSprite.color = new Color(Color.white.r, Color.white.g, Color.white.b, 0f);
        m_tweenAlpha = gameObject.GetComponent<TweenAlpha>();
        if (m_tweenAlpha == null)
        {
            m_tweenAlpha = gameObject.AddComponent<TweenAlpha>();
        }
        // The tween is configured as a single idle run from 0 to 0 and left disabled, so it does
        // nothing until PlayCameraFade.
        m_tweenAlpha.style = UITweener.Style.Once;
        m_tweenAlpha.from = 0;
        m_tweenAlpha.to = 0;
        m_tweenAlpha.enabled = false;
	}

    void Start()
    { 
        
    }

    public void PlayCameraFade(float fadeFrom, float fadeTo, float duration,Action callBack = null)
    {
        if (m_tweenAlpha != null)
        {
            // The sprite jumps to the start alpha before the reset, so the fade never begins from
            // a leftover value.
            m_fadeSprite.color = new Color(Color.white.r, Color.white.g, Color.white.b, fadeFrom);
            m_tweenAlpha.ResetToBeginning();
            m_tweenAlpha.from = fadeFrom;
            m_tweenAlpha.to = fadeTo;
            m_tweenAlpha.duration = duration;
            m_tweenAlpha.enabled = true;
            m_tweenAlpha.PlayForward();  
            m_tweenAlpha.AddOnFinished(TweenEnd);
            // A new call replaces any callback still pending from an earlier fade.
            m_callBack = callBack;
        }       
    }

    private void TweenEnd()
    {
        // Disabling before the callback leaves the sprite at the final alpha, and a fade that the
        // callback starts still plays.
        m_tweenAlpha.enabled = false;
        if (m_callBack != null)
        {
            m_callBack();
        }
    }
}
