// Stand-in for NGUI's UIButton: a UIButtonColor that also shows the sprite named for its state on
// its target's UISprite, and runs onClick (with UIButton.current set) when clicked while enabled.
// A disabled button turns its collider off (without one, the component itself), so clicks miss it.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] string mNormalSprite;
    [SerializeField] string mHoverSprite;
    [SerializeField] string mPressedSprite;
    [SerializeField] string mDisabledSprite;

    UISprite mSprite;

    public string normalSprite { get { return Sprite(ref mNormalSprite); } set { SetSprite(ref mNormalSprite, value, State.Normal); } }
    public string hoverSprite { get { return Sprite(ref mHoverSprite); } set { SetSprite(ref mHoverSprite, value, State.Hover); } }
    public string pressedSprite { get { return Sprite(ref mPressedSprite); } set { SetSprite(ref mPressedSprite, value, State.Pressed); } }
    public string disabledSprite { get { return Sprite(ref mDisabledSprite); } set { SetSprite(ref mDisabledSprite, value, State.Disabled); } }

    string Sprite(ref string field)
    {
        if (!mInitDone) OnInit();
        return field;
    }

    void SetSprite(ref string field, string value, State state)
    {
        if (!mInitDone) OnInit();
        field = value;
        if (mState == state) ShowSprite();
    }

    public override bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider col = NGUITools.Get<Collider>(gameObject);
            return col == null || col.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider col = NGUITools.Get<Collider>(gameObject);
            if (col != null) col.enabled = value;
            else enabled = value;
            SetState(value ? State.Normal : State.Disabled, false);
        }
    }

    // The target's sprite name becomes the normal sprite unless one is set.
    protected override void OnInit()
    {
        base.OnInit();
        mSprite = NGUITools.Get<UISprite>(tweenTarget);
        if (mSprite != null && string.IsNullOrEmpty(mNormalSprite)) mNormalSprite = mSprite.spriteName;
    }

    public override void SetState(State state, bool instant)
    {
        base.SetState(state, instant);
        ShowSprite();
    }

    // The sprite for the state, else the normal one.
    void ShowSprite()
    {
        if (mSprite == null) return;
        string name = mState == State.Hover ? mHoverSprite : mState == State.Pressed ? mPressedSprite : mState == State.Disabled ? mDisabledSprite : null;
        if (string.IsNullOrEmpty(name)) name = mNormalSprite;
        if (!string.IsNullOrEmpty(name)) mSprite.spriteName = name;
    }

    protected virtual void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}
