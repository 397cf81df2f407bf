// Stand-in for NGUI's UIInput: a text field. Its value shows in its label (the label's starting text
// when empty); a change runs onChange and Submit runs onSubmit, with UIInput.current set.
// The host's side (Player and tests): UIInput.Type(go, text, submit) types into the input on go as
// a player would: selects it, sets its value (onChange runs if the text differs) and, when submit
// is true, submits it (onSubmit). It returns false when go has no active input.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public static UIInput current;
    public static UIInput selection;

    public UILabel label;
    // The most characters the value holds; 0 for no limit.
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    [SerializeField] protected string mValue = "";
    string mDefaultText;
    bool mInitDone;

    public string value
    {
        get { return mValue; }
        set
        {
            Init();
            if (value == null) value = "";
            if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
            if (mValue == value) return;
            mValue = value;
            if (label != null) label.text = mValue.Length > 0 ? mValue : mDefaultText;
            if (current != null) return;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    public string text { get { return value; } set { this.value = value; } }

    public bool isSelected
    {
        get { return selection == this; }
        set
        {
            if (value) UICamera.selectedObject = gameObject;
            else if (selection == this) UICamera.selectedObject = null;
        }
    }

    protected void Start() { Init(); }

    void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        if (label == null) label = GetComponentInChildren<UILabel>(true);
        mDefaultText = label != null ? label.text : "";
    }

    protected void OnSelect(bool isSelected)
    {
        if (isSelected) selection = this;
        else if (selection == this) selection = null;
    }

    public void Submit()
    {
        if (current != null) return;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = null;
    }

    public static bool Type(GameObject go, string text, bool submit)
    {
        UIInput input = go != null ? NGUITools.Get<UIInput>(go) : null;
        if (input == null || !input.isActiveAndEnabled) return false;
        input.isSelected = true;
        input.value = text;
        if (submit) input.Submit();
        return true;
    }
}
