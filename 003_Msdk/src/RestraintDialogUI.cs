/*
 * Instantiates the restraint dialog under the UI camera and closes it with an animation. Tapping
 * the background plays the close clip and calls the hide callback at once. A timer deactivates the
 * dialog once the clip's length has elapsed. The timer id is kept so that Destroy can cancel a
 * pending deactivation before destroying the object.
 */
using UnityEngine;
using System;

public class RestraintDialogUI
{
    public GameObject gameObject;

    private const string CLOSEANIM = "FXU_RestrainDialogClose";
    private Animation m_animation;
    private int m_timerId4Close;
    public RestraintDialogUI(Action HideCall)
    {
        GameObject uiObj = EldaRaCore.GetIntance().GetUICameraGO();
        gameObject = PubMethod.GetInstanceGObyPath("PublicDialog/RestraintDialog", uiObj);

        GameObject bgObj = TGCommonFunc.GetGameObjectByName(gameObject, "Sprite_Bg");
        TGCommonFunc.AddBtnMsg(bgObj, sender =>
        {
            PlayHideAnim();
            if (HideCall != null)
                HideCall();
        });
        m_animation = gameObject.GetComponent<Animation>();
        // -1 marks that no close timer is pending.
        m_timerId4Close = -1;
    }

    void PlayHideAnim()
    {
        // Ignores taps while any clip is playing, so repeated taps neither restart the close
        // animation nor stack timers; the hide callback still runs on each tap.
        if(m_animation.isPlaying == false)
        {
            m_animation.Play(CLOSEANIM);
            m_timerId4Close = TimerHelper.SetTimer(() =>
            {
                Enable(false);
            }, m_animation.GetClip(CLOSEANIM).length);
        }
    }

    public void Enable(bool enable)
    {
        if (gameObject != null)
        {
            gameObject.SetActive(enable);
        }
    }

    public void Destroy()
    {
        TimerHelper.KillTimer(m_timerId4Close);
        m_timerId4Close = -1;
        if (gameObject != null)
        {
            UnityEngine.Object.Destroy(gameObject);
            gameObject = null;
        }
    }
}
