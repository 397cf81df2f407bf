/*
 * Keyboard and mouse polling through Unity's Input for each code in _keyCodes; unpressed keys get
 * no callback that frame.
 */
using UnityEngine;

public class KeyboardInputMgr : InputMgrBase
{
    public KeyboardInputMgr(IInputEventListener clientinputEventListener)
        : base(clientinputEventListener)
    {

    }

    protected override void DoUpdataInput(float fTime)
    {
        for (int i = 0; i < _keyCodes.Count; i++)
        {
            // GetKeyDown is tested before GetKey because GetKey is also true on the press frame,
            // so that frame reports DOWN, not PRESS.
            if (Input.GetKeyDown(_keyCodes[i]))
            {
                _keyCallbacks[i](BtnState.DOWN);
            }
            else if (Input.GetKeyUp(_keyCodes[i]))
            {
                _keyCallbacks[i](BtnState.UP);
            }
            else if (Input.GetKey(_keyCodes[i]))
            {
                _keyCallbacks[i](BtnState.PRESS);
            }
        }
    }
}
