// Stand-in for NGUI's UIToggle: an on/off value. Of the enabled toggles that share a non-zero
// group, at most one is on: turning one on turns the others off, and one that is on is only turned
// off by another coming on (unless optionCanBeNone). A click flips it. Every change shows or hides
// activeSprite and runs onChange with UIToggle.current set. Until its Start a toggle only keeps the
// value it is given (startsActive), which Start then sets, as NGUI's does.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
    static readonly List<UIToggle> s_list = new List<UIToggle>();

    public static UIToggle current;

    public int group;
    public UIWidget activeSprite;
    public bool optionCanBeNone;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    public bool startsActive;
    bool mIsActive;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set
        {
            if (!mStarted) startsActive = value;
            else if (group == 0 || value || optionCanBeNone) Set(value);
        }
    }

    protected void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    protected void OnEnable() { s_list.Add(this); }
    protected void OnDisable() { s_list.Remove(this); }

    protected void OnClick()
    {
        if (enabled) value = !value;
    }

    void Set(bool state)
    {
        if (mIsActive == state) return;
        s_list.RemoveAll(t => t == null);
        if (state && group != 0)
            foreach (UIToggle other in s_list.ToArray())
                if (other != this && other.group == group) other.Set(false);
        mIsActive = state;
        if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
        UIToggle before = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = before;
    }
}
