using UnityEngine;

/// <summary>
/// One handler on a UI object, added by TGCommonFunc.AddBtnMsg: NGUI sends OnClick and OnPress(bool)
/// to the object, and the handler runs on its trigger (OnClick on a click, OnPress on a press,
/// OnRelease when the press ends). Each AddBtnMsg adds a component of its own, so an object can hold
/// several (a press and a release handler) and a repeated AddBtnMsg stacks handlers.
/// The sound is kept with the handler in m_audioType.
/// </summary>
public class UIButtonMsg : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnPress,
        OnRelease,
    }

    public Trigger m_trigger = Trigger.OnClick;

    public UIMsgDelegate m_msgDelegate;

    public AudioType m_audioType = AudioType.BtnClick;

    void OnClick()
    {
        if (m_trigger == Trigger.OnClick)
        {
            Fire();
        }
    }

    void OnPress(bool isPressed)
    {
        if (m_trigger == (isPressed ? Trigger.OnPress : Trigger.OnRelease))
        {
            Fire();
        }
    }

    void Fire()
    {
        if (m_msgDelegate != null)
        {
            m_msgDelegate(gameObject);
        }
    }
}
