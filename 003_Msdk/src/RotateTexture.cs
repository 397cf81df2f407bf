/*
 * Forwards only the horizontal part of each drag delta to whatever handler OnDragAction holds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class RotateTexture : MonoBehaviour {

    public Action<float> OnDragAction;
    void OnDrag( Vector2 delta )
    {
        if( OnDragAction != null )
        {
            OnDragAction( delta.x );
        }
    }
}
